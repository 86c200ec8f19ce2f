/*
 * Links one RFQ vendor row to a stored file by FileStoreId, with Id mapped to
 * RFQVendorAttachmentId. It derives from ModelBase rather than ModelAuditBase, and its navigation
 * holds a FileStoreUIDisplay DTO instead of a model entity.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.DTO;

namespace SYRINOR.Core.Models.RFQ
{
    public class RFQVendorAttachment : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RFQVendorAttachmentId; }
            set { RFQVendorAttachmentId = value; }
        }
        public long RFQVendorAttachmentId { get; set; }
        public long RFQVendorId { get; set; }
        public long FileStoreId { get; set; }
        #endregion

        #region Navigation Properties
        public virtual FileStoreUIDisplay FileStoreUIDisplay { get; set; }
        #endregion
    }
}
