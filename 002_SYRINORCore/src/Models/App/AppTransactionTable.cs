/*
 * Joins an app to a transaction table by int ids; Id reads and writes AppTransactionTableId for
 * base-class code.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppTransactionTable : ModelBase<int>
    {
        public override int Id { get => AppTransactionTableId; set => AppTransactionTableId = value; }

        public int AppTransactionTableId { get; set; }

        public int AppId { get; set; }

        public int TransactionTableId { get; set; }
    }
}
