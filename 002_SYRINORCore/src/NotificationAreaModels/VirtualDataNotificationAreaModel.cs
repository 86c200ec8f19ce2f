/*
 * Notification area data for virtual data: name, internal table name, query, source and schedule
 * ids, and the time of the last sync.
 */
using System;

namespace SYRINOR.Core.NotificationAreaModels
{
    public class VirtualDataNotificationAreaModel : BaseNotificationAreaModel
    {
        public int VirtualDataId { get; set; }
        public string VirtualDataName { get; set; }
        public string InternalTableName { get; set; }
        public int QueryId { get; set; }
        public int SourceId { get; set; }
        public int ScheduleId { get; set; }
        public DateTime LastSynced { get; set; }
    }
}
