/*
 * Named location; Id is an alias that reads and writes LocationId, so the two always match.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class Location : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return LocationId;
            }
            set {
                LocationId = value;
            }
        }
        public int LocationId { get; set; }
        public string LocationName { get; set; }
    }
}
