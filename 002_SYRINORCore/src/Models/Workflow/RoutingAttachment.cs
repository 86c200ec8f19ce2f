/*
 * Attaches a stored file to a routing at a given activity, so one routing can hold files for each
 * step. FileStore navigates to the stored file, and Id maps to RoutingAttachmentId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class RoutingAttachment : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RoutingAttachmentId; }
            set { RoutingAttachmentId = value; }
        }
        public long RoutingAttachmentId { get; set; }
        public long RoutingId { get; set; }
        public int ActivityId { get; set; }
        public long FileStoreId { get; set; }
        #endregion

        #region Navigation Properties
        public virtual FileStore FileStore { get; set; }
        #endregion
    }
}
