/*
 * Time management entry for a user over a span from FromDate to ToDate, with comments, a manual
 * flag, and flag and id pairs for a query, an org structure and a schedule.
 */
using System;

namespace SYRINOR.Core.NotificationAreaModels
{
    public class TimeManagementNotificationAreaModel : BaseNotificationAreaModel
    {
        public int TimeManagementId { get; set; }
        public int UserId { get; set; }
        public string Comments { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public bool IsManual { get; set; }
        public bool IsQuery { get; set; }
        public int QueryId { get; set; }
        public bool IsOrgStructure { get; set; }
        public int OrgStructureId { get; set; }
        public bool IsSchedule { get; set; }
        public int ScheduleId { get; set; }

    }
}
