/*
 * Device type id and name, with Id overridden as a direct alias for DeviceTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class DeviceType : ModelBase<int>
    {
        public override int Id
        {
            get { return DeviceTypeId; }
            set { DeviceTypeId = value; }
        }

        public int DeviceTypeId { get; set; }
        public string DeviceTypeName { get; set; }
    }
}
