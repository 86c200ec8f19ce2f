/*
 * Declares workflow routing calls. They list workflows, build a routing view model for a
 * TransactionAndWorkflowModel, list ad hoc users and submit a routing save request. They also
 * declare sync variants that take the same model, or a parent, a number and a process id. Every
 * call returns a ServiceResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Models;
using TransactionViewModel = SYRINOR.Core.ViewModels.TransactionViewModel;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface IRoutingService
    {
        /// <summary>
        /// isInbox is false when the caller omits it.
        /// </summary>
        Task<ServiceResult<List<TransactionAndWorkflowModel>>> GetWorkflowListAsync(bool isInbox = false);

        Task<ServiceResult<RoutingViewModel<TransactionViewModel>>> GetRoutingViewModelAsync(TransactionAndWorkflowModel model);
        Task<ServiceResult<List<AdhocUser>>> GetAdhocUsersAsync();
        Task<ServiceResult<int>> RouteActionAsync(
            RoutingSaveRequest<TransactionViewModel> routingSaveRequest);

        Task<ServiceResult<int>> SyncRoutingSaveRequest(long parent, int number, int processId);

        Task<ServiceResult<RoutingViewModel<TransactionViewModel>>> SyncTransactionAndWorkflowModel(
            TransactionAndWorkflowModel model);

        Task<ServiceResult<RoutingViewModel<TransactionViewModel>>> GetRoutingSyncViewModelAsync(
            TransactionAndWorkflowModel model);
    }
}
