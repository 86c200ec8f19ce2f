/*
 * One named entry of a data filter, linked by DataFilterId and carrying a TenantId as well; Id
 * reads and writes DataFilterItemId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class DataFilterItem : ModelBase<int>
    {
        public override int Id {
            get {
                return DataFilterItemId;
            }
            set {
                DataFilterItemId = value;
            }
        }
        public int DataFilterItemId { get; set; }
        public string DataFilterItemName { get; set; }
        public int DataFilterId { get; set; }
        public int TenantId { get; set; }
    }
}
