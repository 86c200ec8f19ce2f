/*
 * Notification area data for a source: id, name, description, version text and source type, given
 * both by id and as an object.
 */
using SYRINOR.Core.Models.Global;
using System;

namespace SYRINOR.Core.NotificationAreaModels
{
    public class SourceNotificationAreaModel : BaseNotificationAreaModel
    {
        public int SourceId { get; set; }
        public string SourceName { get; set; }
        public string SourceDescription { get; set; }
        public string Version { get; set; }
        public int SourceTypeId { get; set; }
        public virtual SourceType SourceType { get; set; }
    }
}
