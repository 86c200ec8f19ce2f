/*
 * Status message for a license: title and message text, with record, license type and status type
 * ids; keyed by a long id.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class LicenseStatus : ModelAuditBase<long>
    {
        public override long Id {
            get {
                return LicenseStatusId;
            }
            set {
                LicenseStatusId = value;
            }
        }
        /// <summary>
        /// The id is a long, while the linked LicenseRecordId is an int.
        /// </summary>
        public long LicenseStatusId { get; set; }
        public int LicenseRecordId { get; set; }
        public int LicenseTypeId { get; set; }
        public int LicenseStatusTypeId { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
    }
}
