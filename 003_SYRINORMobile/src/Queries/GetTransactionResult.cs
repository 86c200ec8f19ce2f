/*
 * Sends transaction requests to the API and returns the raw response body. The constructors fill
 * different subsets of fields. The handler's GetRepoResultAsync reads them in a fixed priority to
 * choose one repository call: form sync, save, load by id, new view model for a form, or a list.
 * The repository gets its base URI and token before each request, and non-success statuses go
 * through ReturnFailure.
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
    public class GetTransactionResult : IQuery<string>
    {
        /// <summary>
        /// With no arguments every selector keeps its default, so the handler lists new
        /// transactions for mobile; isInbox: true lists inbox transactions instead.
        /// </summary>
        public GetTransactionResult(bool isInbox = false, int formId = 0, long transactionId = 0, TransactionSaveRequest transactionSaveRequest = null)
        {
            IsInbox = isInbox; FormId = formId; TransactionId = transactionId;
        }
        /// <summary>
        /// Here IsInbox chooses between putting an existing transaction and posting a new one.
        /// </summary>
        public GetTransactionResult(TransactionSaveRequest transactionSaveRequest, bool isInbox)
        {
            TransactionSaveRequest = transactionSaveRequest; IsInbox = isInbox;
        }

        public GetTransactionResult(FormSyncModel formSyncModel)
        {
            FormSyncModel = formSyncModel;
        }

        public bool IsInbox { get; }
        public bool GetTransactionData { get; }
        public int FormId { get; }
        public long TransactionId { get; }
        public TransactionSaveRequest TransactionSaveRequest { get; }
        public FormSyncModel FormSyncModel { get; }

        internal sealed class TransactionResultHandler : BaseQueryHandler, IQueryHandler<GetTransactionResult, string>
        {
            private readonly TransactionRepo transactionRepo;
            public TransactionResultHandler()
            {
                transactionRepo = new TransactionRepo(new RestApiSettings());
            }

            public async Task<Result<string>> Handle(GetTransactionResult query)
            {
                transactionRepo.RestService.RestApiSettings.BaseUri = Preferences.Get("ApiUri", ApiUri);
                transactionRepo.RestService.RestApiSettings.OAthToken = await SecureStorage.GetAsync(AccessToken);

                var response = await GetRepoResultAsync(query);

                return response.IsSuccessStatusCode
                       ? Result.Success(await response.Content.ReadAsStringAsync())
                       : await ReturnFailure<string>(response);
            }

            private async Task<System.Net.Http.HttpResponseMessage> GetRepoResultAsync(GetTransactionResult query)
            {
                // The first match wins: FormSyncModel, then TransactionSaveRequest (Put if
                // IsInbox, else Post), then TransactionId > 0, then FormId > 0 with transaction id
                // 0, and last the IsInbox list choice. E.g. FormId 4 with TransactionId 9 loads
                // (4, 9), while FormId 4 with TransactionId 0 loads (4, 0).
                return query.FormSyncModel != null
                           ? await transactionRepo.GetSyncViewModelFromForm(query.FormSyncModel)
                           : query.TransactionSaveRequest != null
                               ? query.IsInbox
                                   ? await transactionRepo.PutTransaction(query.TransactionSaveRequest)
                                   : await transactionRepo.PostNewTransaction(query.TransactionSaveRequest)
                               : query.TransactionId > 0
                                   ? await transactionRepo.GetViewModelByIdDeepAsync(query.FormId, query.TransactionId)
                                   : query.FormId > 0
                                       ? await transactionRepo.GetViewModelByIdDeepAsync(query.FormId, 0)
                                       : query.IsInbox
                                           ? await transactionRepo.GetTransactions()
                                           : await transactionRepo.GetNewTransactionsForMobile();
            }
        }
    }
}
