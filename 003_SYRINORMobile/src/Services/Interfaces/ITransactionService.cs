/*
 * Declares transaction calls shaped like the routing contract: list transactions, load a
 * TransactionViewModel for a TransactionAndWorkflowModel, submit a TransactionSaveRequest for an
 * int result, and sync variants. Here the save-request sync takes a form id where routing takes a
 * process id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SYRINOR.Core.ViewModels;
using SYRINOR.Core.DTO;
using SYRINOR.Mobile.Models;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface ITransactionService
    {
        /// <summary>
        /// Unlike the routing list call, isInbox has no default here, so every caller must pass it.
        /// </summary>
        Task<ServiceResult<List<TransactionAndWorkflowModel>>> GetTransactionListAsync(bool isInbox);

        Task<ServiceResult<TransactionViewModel>> GetTransactionViewModelAsync(
            TransactionAndWorkflowModel model);

        Task<ServiceResult<int>> ActionTransactionAsync(
            TransactionSaveRequest transactionSaveRequest);

        Task<ServiceResult<TransactionViewModel>> GetTransactionSyncViewModelAsync(
            TransactionAndWorkflowModel model);

        Task<ServiceResult<int>> SyncTransactionSaveRequest(long parent, int number,
            int formId);

        Task<ServiceResult<TransactionViewModel>> SyncTransactionAndWorkflowModel(
            TransactionAndWorkflowModel model);
    }
}
