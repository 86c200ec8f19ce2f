/*
 * Reads and saves transactions under api/v2/Transaction. Reads are GETs on named actions; a new
 * transaction is POSTed and a changed one PUT, both as the same TransactionSaveRequest to the bare
 * extension, and sync view models are requested by posting a FormSyncModel.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using SYRINOR.Core.ViewModels;
using SYRINOR.Core.Models;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class TransactionRepo : RepoBase
    {
        public TransactionRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => $"api/v2/Transaction";

        public async Task<HttpResponseMessage> GetNewTransactionsForMobile()
        {
            return await RestService.Get("GetNewTransactionsForMobile");
        }

        public async Task<HttpResponseMessage> GetTransactions()
        {
            return await RestService.Get("GetTransactions");
        }

        /// <summary>
        /// transactionId defaults to 0 and is always sent, e.g. formId 12 alone gives
        /// GetViewModelByIdDeepAsync?formId=12&amp;transactionId=0.
        /// </summary>
        public async Task<HttpResponseMessage> GetViewModelByIdDeepAsync(long formId, long transactionId = 0)
        {
            return await RestService.Get($"GetViewModelByIdDeepAsync?formId={formId}&transactionId={transactionId}");
        }

        public async Task<HttpResponseMessage> PostNewTransaction(TransactionSaveRequest transactionSaveRequest)
        {
            // string.Empty makes SetUri return just the extension, so the verb, not the path,
            // picks the server action.
            return await RestService.Post(string.Empty, transactionSaveRequest);
        }

        public async Task<HttpResponseMessage> PutTransaction(TransactionSaveRequest transactionSaveRequest)
        {
            return await RestService.Put(string.Empty, transactionSaveRequest);
        }

        public async Task<HttpResponseMessage> GetSyncViewModelFromForm(FormSyncModel formSyncModel)
        {
            return await RestService.Post("GetSyncViewModelFromForm", formSyncModel);
        }
    }
}
