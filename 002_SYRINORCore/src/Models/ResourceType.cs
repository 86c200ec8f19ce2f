/*
 * Named resource type; the inherited Id reads and writes ResourceTypeId, so both give the same
 * value.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class ResourceType : ModelBase<int>
    {
        public override int Id {
            get {
                return ResourceTypeId;
            }
            set {
                ResourceTypeId = value;
            }
        }
        public int ResourceTypeId { get; set; }
        public string ResourceTypeName { get; set; }
    }
}
