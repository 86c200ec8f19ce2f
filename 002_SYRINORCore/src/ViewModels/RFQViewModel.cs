using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;
using SYRINOR.Core.Models.RFQ;
using SYRINOR.Core.Models.Workflow;
using System.Collections.Generic;

namespace SYRINOR.Core.ViewModels
{
    /// <summary>
    /// RFQ list; TransactionIdActivityIdMap gives each transaction's current activity id.
    /// </summary>
    public class RFQViewModel
    {
        /// <summary>
        /// List of RFQ Transactions.
        /// </summary>
        public IEnumerable<RFQTransaction> RFQTransactionList { get; set; }
        /// <summary>
        /// List of Sources
        /// </summary>
        public IEnumerable<Source> SourceList { get; set; }

        /// <summary>
        /// List of RFQ Statuses
        /// </summary>
        public IEnumerable<RFQStatus> RFQStatusList { get; set; }

        /// <summary>
        /// List of RFQ Vendor Types
        /// </summary>
        public IEnumerable<RFQVendorType> RFQVendorTypeList { get; set; }

        /// <summary>
        /// Map of Transaction IDs to Activity IDs.
        /// </summary>
        public IDictionary<long, int> TransactionIdActivityIdMap { get; set; }

        /// <summary>
        /// List of ActivityPropertyMappings.
        /// </summary>
        public IEnumerable<ActivityPropertyMapping> ActivityPropertyMap { get; set; }

        /// <summary>
        /// List of ActivityActions.
        /// </summary>
        public IEnumerable <ActivityAction> ActivityActionList { get; set; }
    }
}
