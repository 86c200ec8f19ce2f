/*
 * Assigns a user to a tracking setup by UserId and SetupId, and also stores the username; it is
 * keyed by a long id.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class LocationTrackingUser : ModelAuditBase<long>
    {
        public override long Id {
            get {
                return LocationTrackingUserId;
            }
            set {
                LocationTrackingUserId = value;
            }
        }

        public long LocationTrackingUserId { get; set;}
        public int UserId { get; set;}
        public int SetupId { get; set;}
        public string UserName { get; set; }
    }
}
