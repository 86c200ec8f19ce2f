/*
 * Contract for pluggable activities. Read-only properties describe the activity's category,
 * interaction, batching, linking, result type, help text, actions and parameters. Three async
 * methods receive RoutingInfo to prepare, execute and check completion. The category and result
 * type are exposed as plain ints.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SYRINOR.Core.DTO;

namespace SYRINOR.Core.Interfaces
{
    public interface IActivityPlugin
    {
        string ActivityName { get; }
        int ActivityCategoryId { get; }
        bool CanInteract { get; }
        bool IsCreate { get; }
        bool IsBatch { get; }
        bool AllowMultipleLinksFrom { get; }
        int ResultDataTypeId { get; }
        bool RequireResult { get; }
        string HelpHtml { get; }
        List<int> RoutingActions { get; }
        List<string> ActivityActionTypes { get; }
        List<ActivityParameterTypeWithData> ActivityParameters {get;}
        Task PreExecute(RoutingInfo routingInfo);
        Task<object> Execute(RoutingInfo routingInfo);
        Task<object> IsComplete(RoutingInfo routingInfo);
    }
}
