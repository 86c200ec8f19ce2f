using System.Collections.Generic;

namespace SYRINOR.Mobile.Models
{
    /// <summary>
    /// The transaction data of a saved form, keyed by form column id, each holding a list of rows.
    /// </summary>
    public class TransactionSaveData
    {
        public Dictionary<string, List<Dictionary<string, object>>> TransactionData { get; set; }
    }
}
