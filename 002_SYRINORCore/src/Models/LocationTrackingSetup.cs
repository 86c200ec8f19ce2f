/*
 * Named location tracking setup with a must-track flag and a schedule picked by ScheduleId; Id
 * aliases LocationTrackingSetupId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class LocationTrackingSetup: ModelAuditBase<int>
    {
        public override int Id {
            get {
                return LocationTrackingSetupId;
            }
            set {
                LocationTrackingSetupId = value;
            }
        }
        public int LocationTrackingSetupId { get; set; }
        public string SetupName { get; set; }
        public bool MustTrack { get; set; }
        public int ScheduleId { get; set; }
    }
}
