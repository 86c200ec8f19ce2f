/*
 * Virtual data set entity whose key is held in VirtualDataId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Virtual data set.
    /// </summary>
    public class VirtualData : ModelAuditBase<int>
    {
        /// <summary>
        /// Id is an alias of VirtualDataId: getting or setting one touches the other.
        /// </summary>
        public override int Id {
            get {
                return VirtualDataId;
            }
            set {
                VirtualDataId = value;
            }
        }
        public int VirtualDataId { get; set; }
    }
}
