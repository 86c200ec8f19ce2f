/*
 * Event envelope with lowercase property names for topic, subject, id, type and time, all strings,
 * and an untyped data payload.
 */
namespace SYRINOR.Core.DTO
{
    public class Event
    {
        public string topic { get; set; }
        public string subject { get; set; }
        public string id { get; set; }
        public string eventType { get; set; }
        public string eventTime { get; set; }
        public object data { get; set; }
    }
}
