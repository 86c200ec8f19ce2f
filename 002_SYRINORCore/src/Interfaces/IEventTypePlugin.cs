/*
 * Contract for event-type plugins: a name, a parameter list, an async step that initialises
 * parameter data, and execution by event id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SYRINOR.Core.DTO;

namespace SYRINOR.Core.Interfaces
{
    public interface IEventTypePlugin
    {
        string EventTypeName { get; }
        List<EventTypeParameterTypeWithData> EventTypeParameters { get; }
        Task Execute(int eventId);
        Task InitializeParameterDataAsync();
    }
}
