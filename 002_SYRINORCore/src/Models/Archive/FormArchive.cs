/*
 * Audited archive row holding a payload string for one form; Id forwards to the long
 * FormArchiveId.
 */
using SYRINOR.Core.Common;
namespace SYRINOR.Core.Models.Archive
{
    public class FormArchive : ModelAuditBase<long>
    {
        public override long Id { get => FormArchiveId; set => FormArchiveId = value; }

        public long FormArchiveId { get; set; }

        public int FormId { get; set; }

        public string Payload { get; set; }
    }
}
