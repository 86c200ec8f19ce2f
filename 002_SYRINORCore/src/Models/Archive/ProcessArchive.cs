/*
 * Audited archive row holding a payload string for one process, keyed by a long ProcessArchiveId
 * that Id forwards to.
 */
using SYRINOR.Core.Common;
namespace SYRINOR.Core.Models.Archive
{
    public class ProcessArchive : ModelAuditBase<long>
    {
        public override long Id { get => ProcessArchiveId; set => ProcessArchiveId = value; }

        public long ProcessArchiveId { get; set; }

        public int ProcessId { get; set; }

        public string Payload { get; set; }
    }
}
