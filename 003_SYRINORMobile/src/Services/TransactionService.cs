/*
 * Loads transaction lists and transaction view models from the server through one query handler
 * and keeps them in the shared transaction cache, which is saved after each change. View models
 * sit in two maps chosen by a bool: false holds entries keyed by form id, true holds inbox entries
 * keyed by transaction id. Submissions go through the same handler, and a successful one reloads
 * the inbox list and the affected view model. The sync methods upload files for queued save
 * requests before submitting them, and refetch cached forms whose update time differs from the
 * list model's.
 */
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using LitJson;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SYRINOR.Mobile.Utils;

namespace SYRINOR.Mobile.Services
{
	public class TransactionService : ServiceBase, ITransactionService
	{
		public TransactionService()
		{
			GetTransactionResult = App.GetService<IQueryHandler<GetTransactionResult, string>>();
			QueryService = App.GetService<IQueryService>();
			ReportService = App.GetService<IReportService>();
			FileStoreService = App.GetService<IFileStoreService>();
			FormService = App.GetService<IFormService>();
		}

		private IQueryHandler<GetTransactionResult, string> GetTransactionResult { get; }
		private IQueryService QueryService { get; }
		private IReportService ReportService { get; }
		private IFileStoreService FileStoreService { get; }
		private IFormService FormService { get; }
		/// <summary>
		/// Parses the same JSON twice: Newtonsoft builds the typed list and LitJson gives raw
		/// nodes, and item i's SetModel receives element i of the "data" array, so both parses must
		/// keep the server's order.
		/// </summary>
		public async Task<ServiceResult<List<TransactionAndWorkflowModel>>> GetTransactionListAsync(bool isInbox)
		{
			try
			{
				var result = await GetTransactionResult.Handle(new GetTransactionResult(isInbox));
				if (result.IsSuccess)
				{
				JsonData jsonData = JsonMapper.ToObject(result.Value);

				ApiWrapper<List<TransactionAndWorkflowModel>> wrapper =
					JsonConvert.DeserializeObject<ApiWrapper<List<TransactionAndWorkflowModel>>>(result.Value);

				for(int i = 0; i < wrapper.Data.Count; i++)
                {
					wrapper.Data[i].SetModel(jsonData["data"][i]);
				}

					// The list is cached per inbox flag; the return reads the cache, so a failed
					// query returns the previous list for that flag.
					CacheService.CacheTransactions.TransactionList[isInbox] = wrapper.Data;
					await CacheService.SaveCacheTransactions();
				}

				return new ServiceResult<List<TransactionAndWorkflowModel>>(null)
				{
					Value = CacheService.CacheTransactions.TransactionList[isInbox]
				};
			}
			catch (Exception ex)
			{
				App.Log(MethodInfo.GetCurrentMethod(), ex.Message ?? "", true);
				return new ServiceResult<List<TransactionAndWorkflowModel>>(ex.Message);
			}
		}

		public async Task<ServiceResult<TransactionViewModel>> GetTransactionViewModelAsync(TransactionAndWorkflowModel model)
		{
			try
			{
				// The inbox flag comes from the model and the ids from its link. Example: a link
				// yielding form 7 and transaction 0 keys the cache by 7, while one yielding form 7
				// and transaction 42 keys it by 42.
				var isInbox = model.TransactionId > 0;
				var ids = RegexHelper.GetTransactionIds(model.Link.ToString());

				var keyId = ids.transactionId > 0 ? ids.transactionId : ids.formId;

                GetTransactionResult getTransactionResult;
                if (isInbox)
                {
					getTransactionResult = new GetTransactionResult(isInbox, ids.formId, ids.transactionId);
                }
				else
                {
					getTransactionResult = new GetTransactionResult(isInbox, ids.formId, 0);
				}
				
				var result = await GetTransactionResult.Handle(getTransactionResult);
				if (result.IsSuccess)
				{
					ApiWrapper<TransactionViewModel> wrapper = JsonConvert.DeserializeObject<ApiWrapper<TransactionViewModel>>(result.Value);
					wrapper.Data.WhenUpdated = model.WhenUpdated;

					// Inserts or replaces the entry and saves before loading the form's queries,
					// so the view model stays cached even if the query step throws.
					if (CacheService.CacheTransactions.TransactionViewModels[isInbox].ContainsKey(keyId))
					{
						CacheService.CacheTransactions.TransactionViewModels[isInbox][keyId] = wrapper.Data;
					}
					else
					{
						CacheService.CacheTransactions.TransactionViewModels[isInbox].Add(keyId, wrapper.Data);
					}

					await CacheService.SaveCacheTransactions();

					//Get and Save Form Queries to Cache
					await QueryService.GetQueriesFromForm(wrapper.Data.Form);
				}

				return new ServiceResult<TransactionViewModel>(null)
				{
					Value = CacheService.CacheTransactions.TransactionViewModels[isInbox][keyId]
				};
			}
			catch (Exception ex)
			{
				App.Log(MethodInfo.GetCurrentMethod(), ex.Message ?? "", true);
				return new ServiceResult<TransactionViewModel>(ex.Message);
			}
		}
		public async Task<ServiceResult<int>> ActionTransactionAsync(TransactionSaveRequest transactionSaveRequest)
		{
			try
			{
				var isInbox = transactionSaveRequest.TransactionId > 0;
				var result = await GetTransactionResult.Handle(new GetTransactionResult(transactionSaveRequest, isInbox));
				if (result.IsSuccess)
				{
					var apiWrapper = JsonConvert.DeserializeObject<ApiWrapper<int>>(result.Value);
					// A positive returned id counts as success: the inbox list is reloaded and, if
					// it contains that transaction, its view model is fetched again so the cache
					// matches the server.
					if (apiWrapper.Data > 0)
					{
						var targetModel = (await GetTransactionListAsync(true)).Value?.Find(obj => obj.TransactionId == apiWrapper.Data);
						if (targetModel != null)
						{
							await GetTransactionViewModelAsync(targetModel);
						}
						return new ServiceResult<int>(null)
						{
							Value = apiWrapper.Data
						};
					}
					// A zero or negative id is reported with the translated no-internet toast text
					// as the error.
					return new ServiceResult<int>(ValueHelper.Translate("toast", "noInternet", AppResources.toast_NoInternet));
				}
				return new ServiceResult<int>(result.Error);
			}
			catch (Exception ex)
			{
				App.Log(MethodInfo.GetCurrentMethod(), "", true);
				return new ServiceResult<int>(ex.Message);
			}
		}
		public async Task<ServiceResult<TransactionViewModel>> GetTransactionSyncViewModelAsync(TransactionAndWorkflowModel model)
		{
			try
			{
				var ids = RegexHelper.GetTransactionIds(model.Link.ToString());
				FormSyncModel formSyncModel = new FormSyncModel()
				{
					FormId = ids.formId,
					TransactionId = ids.transactionId
				};

				// Needs the form's view model already cached in the non-inbox map; if Find returns
				// null, reading Form throws and the catch returns the message.
				TransactionViewModel tVM = CacheService.CacheTransactions.TransactionViewModels[false].Values.ToList().Find(x => x.Form.FormId == ids.formId);
				formSyncModel.Form = tVM.Form;

				var result = await GetTransactionResult.Handle(new GetTransactionResult(formSyncModel));
				if (result.IsSuccess)
				{
					ApiWrapper<TransactionViewModel> wrapper = JsonConvert.DeserializeObject<ApiWrapper<TransactionViewModel>>(result.Value);
					// The server's Form is replaced by the cached one, and the result is stored in
					// the inbox map under the transaction id.
					wrapper.Data.Form = tVM.Form;
					wrapper.Data.WhenUpdated = model.WhenUpdated;

					if (CacheService.CacheTransactions.TransactionViewModels[true].ContainsKey(ids.transactionId))
					{
						CacheService.CacheTransactions.TransactionViewModels[true][ids.transactionId] = wrapper.Data;
					}
					else
					{
						CacheService.CacheTransactions.TransactionViewModels[true].Add(ids.transactionId, wrapper.Data);
					}

					await CacheService.SaveCacheTransactions();

					return new ServiceResult<TransactionViewModel>(null)
					{
						Value = wrapper.Data
					};
				}
				return new ServiceResult<TransactionViewModel>(result.Error);
			}
			catch (Exception ex)
			{
				App.Log(MethodInfo.GetCurrentMethod(), "", true);
				return new ServiceResult<TransactionViewModel>(ex.Message);
			}
		}

		public async Task<ServiceResult<int>> SyncTransactionSaveRequest(long parent, int number, int formId)
		{
			try
			{
				// Picks the queued request by parent and number, uploads its files against the
				// view model cached for formId, and puts the upload result into TransactionData
				// before submitting.
				var saveRequest = CacheService.CacheTransactions.TransactionSaveRequests[parent][number];

				var uploadResult = await FileStoreService.UploadTransactionViewModelFiles(CacheService.CacheTransactions.TransactionViewModels[false][formId], saveRequest.TransactionData);
				if (uploadResult.IsSuccess)
				{
					saveRequest.TransactionData = uploadResult.Value;
					var result = await ActionTransactionAsync(saveRequest);
					if (result.IsSuccess)
					{
						// DidSync is set and saved only after a successful submission, so a failed
						// request stays unsynced.
						CacheService.CacheTransactions.TransactionSaveRequests[parent][number].DidSync = true;
						await CacheService.SaveCacheTransactions();

						return result;
					}
					return new ServiceResult<int>(result.Error);
				}
				return new ServiceResult<int>(uploadResult.Error);
			}
			catch (Exception ex)
			{
				App.Log(MethodInfo.GetCurrentMethod(), "", true);
				return new ServiceResult<int>(ex.Message);
			}
		}

		public async Task<ServiceResult<TransactionViewModel>> SyncTransactionAndWorkflowModel(TransactionAndWorkflowModel model)
		{
			try
			{
				if (CacheService.CacheTransactions.TransactionViewModels[false].ContainsKey(model.FormId))
				{
					//Check if the form model is upto date with cache.

					if (model.WhenUpdated != CacheService.CacheTransactions.TransactionViewModels[false][model.FormId].Form.WhenUpdated)
					{
						var getForm = await FormService.GetFormByIdAsync(model.FormId);
						if (getForm.IsSuccess)
						{
							CacheService.CacheTransactions.TransactionViewModels[false][model.FormId].Form = getForm.Value;

							foreach (var inbox in CacheService.CacheTransactions.TransactionViewModels[true].Values.Where(x => x.Form.FormId == model.FormId))
							{
								if (CacheService.CacheTransactions.TransactionViewModels[true].ContainsKey(inbox.Transaction.TransactionId))
								{
									CacheService.CacheTransactions.TransactionViewModels[true][inbox.Transaction.TransactionId].Form = getForm.Value;
								}
							}

							await CacheService.SaveCacheTransactions();
						}
					}
					return new ServiceResult<TransactionViewModel>(null)
					{
						Value = CacheService.CacheTransactions.TransactionViewModels[false][model.FormId]
					};
				}
				// With no cached entry, the view model is fetched and cached, its result is
				// discarded, and a result carrying the text "No syncing needed" as its error is
				// returned.
				await GetTransactionViewModelAsync(model);

				return new ServiceResult<TransactionViewModel>("No syncing needed");
			}
			catch (Exception ex)
			{
				App.Log(MethodInfo.GetCurrentMethod(), "", true);
				return new ServiceResult<TransactionViewModel>(ex.Message);
			}
		}
	}
}
