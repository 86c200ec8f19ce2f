/*
 * Stores one parameter value, as a string, for an event, identified by the event's id and a
 * parameter type id.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.Models
{
    public class EventTypeParameter : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return EventTypeParameterId;
            }
            set {
                EventTypeParameterId = value;
            }
        }

        public int EventTypeParameterId { get; set; }
        public int EventId { get; set; }
        public int EventTypeParameterTypeId { get; set; }
        /// <summary>
        /// Kept as text whatever EventTypeParameterTypeId says the parameter's type is.
        /// </summary>
        public string ParameterValue { get; set; }

        //To be loaded
        public virtual EventTypeParameterType EventTypeParameterType { get; set; }
    }
}
