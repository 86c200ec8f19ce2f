/*
 * Pairs an app with a transaction type by id; Id and AppTransactionTypeId are one stored value
 * under two names.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppTransactionType : ModelBase<int>
    {
        public override int Id { get => AppTransactionTypeId; set => AppTransactionTypeId = value; }

        public int AppTransactionTypeId { get; set; }

        public int AppId { get; set; }

        public int TransactionTypeId { get; set; }
    }
}
