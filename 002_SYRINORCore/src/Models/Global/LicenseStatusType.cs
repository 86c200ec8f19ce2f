/*
 * License status type id with a name held in LicenseTypeName; Id forwards to LicenseStatusTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class LicenseStatusType : ModelBase<int>
    {
        public override int Id
        {
            get { return LicenseStatusTypeId; }
            set { LicenseStatusTypeId = value; }
        }

        public int LicenseStatusTypeId { get; set; }
        public string LicenseTypeName { get; set; }
    }
}
