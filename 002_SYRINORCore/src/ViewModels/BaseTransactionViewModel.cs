using System.Collections.Generic;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.ViewModels
{
    /// <summary>
    /// Base for transaction screens; each subclass must define how its document number is
    /// formatted.
    /// </summary>
    public abstract class BaseTransactionViewModel
    {
        /// <summary>
        /// Document Number on Transaction.
        /// </summary>
        public abstract string DocumentNumberFormatted { get; }

        /// <summary>
        /// List of Transaction Statuses.
        /// </summary>
        public IEnumerable<TransactionStatus> TransactionStatusList { get; set; }

        /// <summary>
        /// List of related Transaction Archives.
        /// </summary>
        public IEnumerable<object> TransactionArchiveList { get; set; }

        /// <summary>
        /// Used to map Global Parameters to Mobile View.
        /// </summary>
        public IEnumerable<DTO.QueryParameter> GlobalParameterList { get; set; }
    }
}
