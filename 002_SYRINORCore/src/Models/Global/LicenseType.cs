/*
 * License type id and name, where Id is overridden to read and write LicenseTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class LicenseType : ModelBase<int>
    {
        public override int Id
        {
            get { return LicenseTypeId; }
            set { LicenseTypeId = value; }
        }

        public int LicenseTypeId { get; set; }
        public string LicenseTypeName { get; set; }
    }
}
