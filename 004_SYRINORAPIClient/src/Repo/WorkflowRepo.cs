/*
 * Drives routing under the api/v2/Routing extension: GETs list routable transactions and load
 * routing view models by process or routing id, and one Routing call either creates or updates a
 * routing. Sync view models come from posting a FormSyncModel.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using SYRINOR.Core.ViewModels;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class WorkflowRepo : RepoBase
    {
        public WorkflowRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => "api/v2/Routing";

        public async Task<HttpResponseMessage> GetNewRoutableTransactions()
        {
            return await RestService.Get("GetNewRoutableTransactions");
        }

        public async Task<HttpResponseMessage> GetRoutableTransactions()
        {
            return await RestService.Get("GetRoutableTransactions");
        }

        public async Task<HttpResponseMessage> GetNewRoutingViewModel(long id)
        {
            // The id is sent as processId here but as routingId in GetRoutingViewModel, so the two
            // calls key on different server parameters.
            return await RestService.Get($"GetNewRoutingViewModel?processId={id}");
        }

        public async Task<HttpResponseMessage> GetRoutingViewModel(long id)
        {
            return await RestService.Get($"GetRoutingViewModel?routingId={id}");
        }

        public async Task<HttpResponseMessage> Routing(RoutingSaveRequest<TransactionViewModel> routingSaveRequest)
        {
            // A RoutingId of 0 marks a routing not yet saved, so it is POSTed to create it; any
            // other id is PUT to update, both to the bare extension.
            if (routingSaveRequest.RoutingId == 0)
            {
                return await RestService.Post(string.Empty, routingSaveRequest);
            }
            return await RestService.Put(string.Empty, routingSaveRequest);
        }

        public async Task<HttpResponseMessage> GetAdhocUsers(int userId)
        {
            // userId goes to the server under the parameter name forUserId.
            return await RestService.Get($"GetAdhocUsers?forUserId={userId}");
        }

        public async Task<HttpResponseMessage> GetSyncVieModelFromForm(FormSyncModel formSyncModel)
        {
            return await RestService.Post("GetSyncVieModelFromForm", formSyncModel);
        }
    }
}
