/*
 * Adds attached data to event type parameter types; the abstract non-generic base lets callers
 * hold any variant without naming its item type.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.DTO
{
    public abstract class EventTypeParameterTypeWithData : EventTypeParameterType
    {

    }

    public class EventTypeParameterTypeWithData<T> : EventTypeParameterTypeWithData
    {
        public IEnumerable<T> Data { get; set; }
    }

    public class EventTypeParameterTypeDropdown : EventTypeParameterTypeWithData<KeyValuePair<int, string>>
    {
        /// <summary>
        /// Presets the control and data type ids so every dropdown instance starts with the same
        /// pair; its data items are int-keyed string pairs.
        /// </summary>
        public EventTypeParameterTypeDropdown()
        {
            ControlTypeId = 4;
            DataTypeId = 2;
        }
    }
}
