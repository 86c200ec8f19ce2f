/*
 * Record that ties license data, kept as one string, to an application by AppId; the inherited Id
 * reads and writes AppLicenseId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class AppLicense : ModelBase<int>
    {
        public override int Id {
            get {
                return AppLicenseId;
            }
            set {
                AppLicenseId = value;
            }
        }
        public int AppLicenseId { get; set; }
        public int AppId { get; set; }
        public string LicenseData { get; set; }
    }
}
