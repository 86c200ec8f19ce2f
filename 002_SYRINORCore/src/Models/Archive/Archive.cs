/*
 * Audited archive of a payload string with a long PayloadId and a type, held both as ArchiveTypeId
 * and as the ArchiveType navigation property.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.Models.Archive
{
    public class Archive : ModelAuditBase<long>
    {
        public override long Id { get => ArchiveId; set => ArchiveId = value; }

        public long ArchiveId { get; set; }

        public long PayloadId { get; set; }

        public string Payload { get; set; }

        public int ArchiveTypeId { get; set; }

        public virtual ArchiveType ArchiveType { get; set; }
    }
}
