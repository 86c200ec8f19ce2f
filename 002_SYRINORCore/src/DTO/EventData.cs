/*
 * Describes one event occurrence: its id, the payload it carries with that payload's id and name,
 * the archive area and the event type.
 */
using SYRINOR.Core.Enums;

namespace SYRINOR.Core.DTO
{
    public class EventData
    {
        public long EventId { get; set; }
        public long PayloadId { get; set; }
        public string PayloadName { get; set; }
        public object Payload { get; set; }
        public ArchiveType Area { get; set; }
        public EventTypeEnum Type { get; set; }
    }
}
