/*
 * Id-and-name lookup for transaction statuses; Id reads and writes TransactionStatusId, so both
 * stay equal.
 */
using SYRINOR.Core.Common;
namespace SYRINOR.Core.Models.Global
{
    public class TransactionStatus : ModelBase<int>
    {
        public override int Id { get => TransactionStatusId; set => TransactionStatusId = value; }

        public int TransactionStatusId { get; set; }

        public string TransactionStatusName { get; set; }
    }
}
