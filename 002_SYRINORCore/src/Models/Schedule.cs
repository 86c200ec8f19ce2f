using System;
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Schedule that starts at StartDateTime while it is active; a tracked device reports its position every IntervalMinutes.
    /// </summary>
    public class Schedule : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return ScheduleId;
            }
            set {
                ScheduleId = value;
            }
        }
        public int ScheduleId { get; set; }
        public bool IsActive { get; set; }
        public DateTime StartDateTime { get; set; }
        public int IntervalMinutes { get; set; }
    }
}
