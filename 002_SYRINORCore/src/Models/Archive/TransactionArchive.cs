/*
 * Audited archive row keeping a payload string for one transaction; unlike the form and process
 * archives, its TransactionId is a long.
 */
using SYRINOR.Core.Common;
namespace SYRINOR.Core.Models.Archive
{
    public class TransactionArchive : ModelAuditBase<long>
    {
        public override long Id { get => TransactionArchiveId; set => TransactionArchiveId = value; }

        public long TransactionArchiveId { get; set; }

        public long TransactionId { get; set; }

        public string Payload { get; set; }
    }
}
