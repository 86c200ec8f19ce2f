/*
 * Notification area data for a schedule: its id and name.
 */
namespace SYRINOR.Core.NotificationAreaModels
{
    public class ScheduleNotificationAreaModel : BaseNotificationAreaModel
    {
        public int ScheduleId { get; set; }
        public string ScheduleName { get; set; }
    }
}
