/*
 * Named setting whose value is stored as a string, with DataTypeId and DataType giving its type.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.Models
{
    public class Setting : ModelBase<int>
    {
        public override int Id {
            get {
                return SettingId;
            }
            set {
                SettingId = value;
            }
        }
        public int SettingId { get; set; }
        public string SettingName { get; set; }
        /// <summary>
        /// Held as text whatever the data type is.
        /// </summary>
        public string SettingValue { get; set; }
        public int DataTypeId { get; set; }
        public virtual DataType DataType { get; set; }
    }
}
