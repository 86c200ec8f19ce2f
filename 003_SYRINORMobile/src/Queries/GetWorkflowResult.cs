/*
 * Sends workflow and routing requests to the API and returns the raw response body. Each
 * constructor fills one group of fields, and GetRepoResultAsync checks them in a fixed order to
 * pick a single repository call. The handler sets the base URI and token first and routes
 * non-success statuses to ReturnFailure.
 */
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.Core.DTO;
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Xamarin.Essentials;
using static SYRINOR.Mobile.Helpers.StaticValues;

namespace SYRINOR.Mobile.Queries
{
    public class GetWorkflowResult : IQuery<string>
    {
        public GetWorkflowResult(bool isInbox = false)
        {
            IsInbox = isInbox;
        }
        /// <summary>
        /// If both ids are above zero, RoutingId wins in the handler. A long argument such as 5L
        /// binds to this constructor.
        /// </summary>
        public GetWorkflowResult(long processid = 0, long routingId = 0)
        {
            ProcessId = processid; RoutingId = routingId;
        }

        /// <summary>
        /// A plain int argument such as 7 binds here rather than to the long overload, so it
        /// selects ad hoc users.
        /// </summary>
        public GetWorkflowResult(int userId = 0)
        {
            UserId = userId;
        }

        public GetWorkflowResult(RoutingSaveRequest<TransactionViewModel> routingSaveRequest)
        {
            RoutingSaveRequest = routingSaveRequest;
        }

        public GetWorkflowResult(FormSyncModel formSyncModel)
        {
            FormSyncModel = formSyncModel;
        }

        public bool IsInbox { get; }
        public long ProcessId { get; }
        public long RoutingId { get; }
        public int UserId { get; }

        public FormSyncModel FormSyncModel { get; }
        /// <summary>
        /// This has a public setter, so it can be added after construction; the handler checks it
        /// after FormSyncModel and UserId.
        /// </summary>
        public RoutingSaveRequest<TransactionViewModel> RoutingSaveRequest { get; set; }

        internal sealed class WorkflowResultHandler : BaseQueryHandler, IQueryHandler<GetWorkflowResult, string>
        {
            private readonly WorkflowRepo workflowRepo;
            public WorkflowResultHandler()
            {
                workflowRepo = new WorkflowRepo(new RestApiSettings());
            }

            public async Task<Result<string>> Handle(GetWorkflowResult query)
            {
                workflowRepo.RestService.RestApiSettings.BaseUri = Preferences.Get("ApiUri", ApiUri);
                workflowRepo.RestService.RestApiSettings.OAthToken = await SecureStorage.GetAsync(AccessToken);

                var response = await GetRepoResultAsync(query);

                return response.IsSuccessStatusCode
                       ? Result.Success(await response.Content.ReadAsStringAsync())
                       : await ReturnFailure<string>(response);
            }

            private async Task<System.Net.Http.HttpResponseMessage> GetRepoResultAsync(GetWorkflowResult query)
            {
                // The order is FormSyncModel, then UserId > 0 for ad hoc users, then
                // RoutingSaveRequest, then RoutingId > 0 for an existing routing view model, then
                // ProcessId > 0 for a new one, and last IsInbox to choose between routable and new
                // routable transactions. E.g. processid 3 with routingId 0 gets a new routing
                // model for process 3.
                return query.FormSyncModel != null
                           ? await workflowRepo.GetSyncVieModelFromForm(query.FormSyncModel)
                           : query.UserId > 0
                               ? await workflowRepo.GetAdhocUsers(query.UserId)
                               : query.RoutingSaveRequest != null
                                   ? await workflowRepo.Routing(query.RoutingSaveRequest)
                                   : query.RoutingId > 0
                                       ? await workflowRepo.GetRoutingViewModel(query.RoutingId)
                                       : query.ProcessId > 0
                                           ? await workflowRepo.GetNewRoutingViewModel(query.ProcessId)
                                           : query.IsInbox
                                               ? await workflowRepo.GetRoutableTransactions()
                                               : await workflowRepo.GetNewRoutableTransactions();
            }
        }
    }
}
