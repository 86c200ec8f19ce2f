using System.Collections.Generic;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Payment;

namespace SYRINOR.Core.ViewModels
{
    /// <summary>
    /// Payment batches with the property mappings and sources used to show them.
    /// </summary>
    public class PaymentBatchViewModel
    {
        #region Public Properties
        
        /// <summary>
        /// List of Payment Batches.
        /// </summary>
        public IEnumerable<PaymentBatch> PaymentBatchList { get; set; }

        /// <summary>
        /// List of Activity Property Mappings.
        /// </summary>
        public IEnumerable<ActivityPropertyMapping> ActivityPropertyMappingList { get; set; }

        /// <summary>
        /// List of Sources
        /// </summary>
        public IEnumerable<Source> SourceList { get; set; }

        #endregion
    }
}
