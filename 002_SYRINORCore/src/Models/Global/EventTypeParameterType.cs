/*
 * Describes one event type parameter type: data and control type ids, a required flag, a default
 * value string, minimum and maximum lengths and an input pattern string. Id forwards to
 * EventTypeParameterTypeId for get and set.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class EventTypeParameterType : ModelBase<int>
    {
        public override int Id
        {
            get { return EventTypeParameterTypeId; }
            set { EventTypeParameterTypeId = value; }
        }

        public int EventTypeParameterTypeId { get; set; }
        public string EventTypeParameterTypeName { get; set; }
        public int DataTypeId { get; set; }
        public int ControlTypeId { get; set; }
        public bool IsRequired { get; set; }
        public string DefaultValue { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public string InputRegex { get; set; }
    }
}
