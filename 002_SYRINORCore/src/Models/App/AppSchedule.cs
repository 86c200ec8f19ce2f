/*
 * Ties an app to a schedule by id; setting Id sets AppScheduleId, and reading Id returns that
 * value.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppSchedule : ModelBase<int>
    {
        public override int Id { get => AppScheduleId; set => AppScheduleId = value; }

        public int AppScheduleId { get; set; }

        public int AppId { get; set; }

        public int ScheduleId { get; set; }
    }
}
