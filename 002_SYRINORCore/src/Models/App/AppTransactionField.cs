/*
 * Ties an app to a transaction field; TransactionFieldId is a long while the link's own ids are
 * ints.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppTransactionField : ModelBase<int>
    {
        public override int Id { get => AppTransactionFieldId; set => AppTransactionFieldId = value; }

        public int AppTransactionFieldId { get; set; }

        public int AppId { get; set; }

        public long TransactionFieldId { get; set; }
    }
}
