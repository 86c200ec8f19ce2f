/*
 * Attaches a stored file to one recurring billing allocation through RecurringBillingAllocationId
 * and FileStoreId, with Id mapped to RecurringBillingAttachmentId. It derives from ModelBase, not
 * ModelAuditBase, and it gets the file's display data through the FileStoreUIDisplay DTO.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.DTO;

namespace SYRINOR.Core.Models.RecurringBilling
{
    public class RecurringBillingAttachment : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RecurringBillingAttachmentId; }
            set { RecurringBillingAttachmentId = value; }
        }
        public long RecurringBillingAttachmentId { get; set; }
        public long RecurringBillingAllocationId { get; set; }
        public long FileStoreId { get; set; }

        #endregion

        #region Navigation Properties
        public virtual FileStoreUIDisplay FileStoreUIDisplay { get; set; }
        #endregion
    }
}
