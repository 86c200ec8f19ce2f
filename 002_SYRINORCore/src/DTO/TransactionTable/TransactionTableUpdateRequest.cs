using System.Collections.Generic;

namespace SYRINOR.Core.DTO.TransactionTable
{
    /// <summary>
    /// The fields of an existing transaction table.
    /// </summary>
    public class TransactionTableUpdateRequest
    {
        public int TransactionTableId { get; set; }
        public IEnumerable<TransactionFieldUpdateRequest> TransactionFields { get; set; }
    }
}
