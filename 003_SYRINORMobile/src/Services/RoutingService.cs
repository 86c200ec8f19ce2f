/*
 * Fetches workflow lists, routing view models and ad hoc users through the workflow query handler
 * and copies each successful response into CacheService, so callers get the cached copy back even
 * when a request fails. Workflow lists and routing view models are keyed by an inbox flag. View
 * models are further keyed by RoutingId for inbox entries and by ProcessId otherwise.
 * RouteActionAsync posts a routing save, refreshes the inbox list and preloads the new routing's
 * view model. SyncRoutingSaveRequest replays a queued save after uploading its files. The sync
 * methods refresh cached forms whose timestamps differ and re-request inbox view models. Most
 * methods log exceptions and return them as error results.
 */
using SYRINOR.Core.DTO;
using SYRINOR.Mobile.CacheModels;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using LitJson;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TransactionViewModel = SYRINOR.Core.ViewModels.TransactionViewModel;

namespace SYRINOR.Mobile.Services
{
    public class RoutingService : ServiceBase, IRoutingService
    {
        /// <summary>
        /// Every request in this class goes through this one handler, each with a GetWorkflowResult
        /// constructed from different arguments.
        /// </summary>
        private IQueryHandler<GetWorkflowResult, string> GetWorkflowResult { get; set; }
        private IQueryService QueryService { get; }
        private IFormService FormService { get; }
        private IFileStoreService FileStoreService { get; }

        public RoutingService()
        {
            GetWorkflowResult = App.GetService<IQueryHandler<GetWorkflowResult, string>>();
            QueryService = App.GetService<IQueryService>();
            FormService = App.GetService<IFormService>();
            FileStoreService = App.GetService<IFileStoreService>();
        }

        public async Task<ServiceResult<List<TransactionAndWorkflowModel>>> GetWorkflowListAsync(bool isInbox = false)
        {
            try
            {
                var result = await GetWorkflowResult.Handle(new GetWorkflowResult(isInbox));
                if (result.IsSuccess)
                {
                    // The response is parsed twice, once as a LitJson tree and once as typed
                    // models. Item i is then given the raw node at index i under the lowercase
                    // "data" key, which assumes both lists have the same order and count.
                    var jsonData = JsonMapper.ToObject(result.Value);
                    var wrapper = JsonConvert.DeserializeObject<ApiWrapper<List<TransactionAndWorkflowModel>>>(result.Value);
                    for (int i = 0; i < wrapper.Data.Count; i++)
                    {
                        wrapper.Data[i].SetModel(jsonData["data"][i]);
                    }
                    // The cached list for this inbox flag is replaced wholesale and persisted
                    // before it is returned.
                    CacheService.CacheTransactions.WorkflowList[isInbox] = wrapper.Data;
                    await CacheService.SaveCacheTransactions();
                }
                else
                {
                    // On failure, the cached items are kept but each gets SetModel(default) in
                    // place of a raw JSON node.
                    foreach (var item in CacheService.CacheTransactions.WorkflowList[isInbox])
                    {
                        item.SetModel(default);
                    }
                }
                // Both branches return the cached list for the flag. The caller cannot tell fresh
                // data from stale data.
                return new ServiceResult<List<TransactionAndWorkflowModel>>() { Value = CacheService.CacheTransactions.WorkflowList[isInbox] };
            }
            catch (Exception ex)
            {
                App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                return new ServiceResult<List<TransactionAndWorkflowModel>>(ex.Message);
            }
        }

        public async Task<ServiceResult<RoutingViewModel<TransactionViewModel>>> GetRoutingViewModelAsync(TransactionAndWorkflowModel model)
        {
            // A positive RoutingId selects the inbox. For example, RoutingId 12 with ProcessId 7
            // requests (0, 12) and caches under key 12 in the inbox map. RoutingId 0 requests (7,
            // 0) and caches under key 7 in the non-inbox map.
            var processId = model.RoutingId > 0 ? 0 : model.ProcessId;
            var isInbox = model.RoutingId > 0;
            var keyId = model.RoutingId > 0 ? model.RoutingId : model.ProcessId;

            try
            {
                var result = await GetWorkflowResult.Handle(new GetWorkflowResult(processId, model.RoutingId));
                if (result.IsSuccess)
                {
                    var wrapper = JsonConvert.DeserializeObject<ApiWrapper<RoutingViewModel<TransactionViewModel>>>(result.Value);
                    // The stored model takes its WhenUpdated from the list item passed in, not
                    // from the server response.
                    wrapper.Data.WhenUpdated = model.WhenUpdated;
                    if (CacheService.CacheTransactions.RoutingViewModels[isInbox].ContainsKey(keyId))
                    {
                        CacheService.CacheTransactions.RoutingViewModels[isInbox][keyId] = wrapper.Data;
                    }
                    else
                    {
                        CacheService.CacheTransactions.RoutingViewModels[isInbox].Add(keyId, wrapper.Data);
                    }

                    await CacheService.SaveCacheTransactions();
                    // Queries for the returned form are loaded only after the view model has been
                    // cached and saved.
                    await QueryService.GetQueriesFromForm(wrapper.Data.TransactionViewModel.Form);

                }
                else if (result.Error.Contains("has no form specified for activity"))
                {
                    return new ServiceResult<RoutingViewModel<TransactionViewModel>>("ApRecon");
                }
                // If the request failed and nothing is cached under this key, the lookup throws.
                // The catch then logs both ids with the message.
                return new ServiceResult<RoutingViewModel<TransactionViewModel>>()
                {
                    Value = CacheService.CacheTransactions.RoutingViewModels[isInbox][keyId]
                };
            }
            catch (Exception ex)
            {
                App.Log(MethodBase.GetCurrentMethod(), $"processId:{processId}\r\nroutingId:{model.RoutingId}\r\n{ex.Message}", true);
                return new ServiceResult<RoutingViewModel<TransactionViewModel>>(ex.Message);
            }
        }

        public async Task<ServiceResult<List<AdhocUser>>> GetAdhocUsersAsync()
        {
            try
            {
                // Ad hoc users are requested for the user id held in the cached data, so
                // CacheData.User has to be loaded first.
                var result = await GetWorkflowResult.Handle(new GetWorkflowResult(CacheService.CacheData.User.UserId));
                if (result.IsSuccess)
                {
                    var wrapper = JsonConvert.DeserializeObject<ApiWrapper<List<AdhocUser>>>(result.Value);

                    CacheService.CacheData.AdhocUsers = wrapper.Data;
                    await CacheService.SaveCacheData();
                }
                // On a failed request, the previously cached list is returned unchanged.
                return new ServiceResult<List<AdhocUser>>()
                {
                    Value = CacheService.CacheData.AdhocUsers
                };
            }
            catch (Exception ex)
            {
                App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                return new ServiceResult<List<AdhocUser>>(ex.Message);
            }
        }

        public async Task<ServiceResult<int>> RouteActionAsync(RoutingSaveRequest<TransactionViewModel> routingSaveRequest)
        {
            try
            {
                // On success, the response's Data is treated as the RoutingId of the resulting
                // inbox item.
                var result = await GetWorkflowResult.Handle(new GetWorkflowResult(routingSaveRequest));
                if (result.IsSuccess)
                {
                    var wrapper = JsonConvert.DeserializeObject<ApiWrapper<int>>(result.Value);
                    // The inbox list is refreshed so the new routing can be found. Its view model
                    // is then fetched and cached, and that result is ignored.
                    var serviceResult = await GetWorkflowListAsync(true);
                    if (serviceResult.IsSuccess)
                    {
                        var newModel = serviceResult.Value.Find(obj => obj.RoutingId == wrapper.Data);
                        if (newModel != default)
                        {
                            _ = await GetRoutingViewModelAsync(newModel);
                            return new ServiceResult<int>() { Value = wrapper.Data };
                        }
                    }
                    // The id is returned whether or not the list refresh or the lookup succeeded.
                    return new ServiceResult<int>() { Value = wrapper.Data };
                }

                // A failed save returns the handler's error, and neither the list nor the cache is
                // touched.
                return new ServiceResult<int>(result.Error);
            }
            catch (Exception ex)
            {
                App.Log(MethodBase.GetCurrentMethod(), "", true);
                return new ServiceResult<int>(ex.Message);
            }
        }

          public async Task<ServiceResult<int>> SyncRoutingSaveRequest(long parent, int number, int processId)
          {
              try
              {
                  // The queued request is addressed by parent and number. Its view model is read
                  // from the non-inbox map by processId, so it must already be cached there.
                  var saveRequest = CacheService.CacheTransactions.RoutingSaveRequests[parent][number];
                  var result = await FileStoreService.UploadTransactionViewModelFiles(CacheService.CacheTransactions.RoutingViewModels[false][processId].TransactionViewModel, saveRequest.TransactionData.TransactionData);
                  if (result.IsSuccess)
                  {
                      // The uploaded-file result replaces the request's transaction data before
                      // the save is posted, so the post carries what the upload returned.
                      saveRequest.TransactionData.TransactionData = result.Value;
                      var saveResult = await RouteActionAsync(saveRequest);
                      if (saveResult.IsSuccess)
                      {
                          // DidSync is set and persisted only after a successful post. A failed
                          // upload or post leaves the request unmarked.
                          CacheService.CacheTransactions.RoutingSaveRequests[parent][number].DidSync = true;
                          await CacheService.SaveCacheTransactions();
                          return saveResult;
                      }
                      return new ServiceResult<int>(saveResult.Error);
                  }
                  return new ServiceResult<int>(result.Error);
              }
              catch (Exception ex)
              {
                  App.Log(MethodBase.GetCurrentMethod(), "", true);
                  return new ServiceResult<int>(ex.Message);
              }
          }

          public async Task<ServiceResult<RoutingViewModel<TransactionViewModel>>> SyncTransactionAndWorkflowModel(TransactionAndWorkflowModel model)
          {
              // Only process entries already in the non-inbox map are synced here. Any timestamp
              // difference between the list item and the cached form triggers a refetch of that
              // form by FormId.
              if (CacheService.CacheTransactions.RoutingViewModels[false].ContainsKey(model.ProcessId))
              {
                  if (model.WhenUpdated != CacheService.CacheTransactions.RoutingViewModels[false][model.ProcessId].TransactionViewModel.Form.WhenUpdated)
                  {
                      var result = await FormService.GetFormByIdAsync(CacheService.CacheTransactions.RoutingViewModels[false][model.ProcessId].TransactionViewModel.Form.FormId);
                      if (result.IsSuccess)
                      {
                          CacheService.CacheTransactions.RoutingViewModels[false][model.ProcessId].TransactionViewModel.Form = result.Value;
                          // The new form is copied into every cached inbox view model whose form
                          // has the same FormId, and these are saved together with the process
                          // entry.
                          foreach (var item in CacheService.CacheTransactions.RoutingViewModels[true].Values.Where(x => x.TransactionViewModel.Form.FormId == result.Value.FormId))
                          {
                              if (CacheService.CacheTransactions.RoutingViewModels[true].ContainsKey(item.Routing.RoutingId))
                              {
                                  CacheService.CacheTransactions.RoutingViewModels[true][item.Routing.RoutingId].TransactionViewModel.Form = result.Value;
                              }
                          }
                          await CacheService.SaveCacheTransactions();
                      }
                  }

                  // When the timestamps match or the form fetch fails, the existing cached entry
                  // is returned as it is.
                  return new ServiceResult<RoutingViewModel<TransactionViewModel>>
                  {
                      Value = CacheService.CacheTransactions.RoutingViewModels[false][model.ProcessId]
                  };
              }
              // An uncached model is fetched and cached through GetRoutingViewModelAsync. The
              // method still returns an error result with the text "No syncing needed".
              await GetRoutingViewModelAsync(model);
              return new ServiceResult<RoutingViewModel<TransactionViewModel>>("No syncing needed");
          }

          public async Task<ServiceResult<RoutingViewModel<TransactionViewModel>>> GetRoutingSyncViewModelAsync(TransactionAndWorkflowModel model)
          {
              try
              {
                  // Only inbox view models that are already cached are synced. The request carries
                  // the cached form, its id and the routing id.
                  if (CacheService.CacheTransactions.RoutingViewModels[true].ContainsKey(model.RoutingId))
                  {
                      var formSyncModel = new SYRINOR.Core.ViewModels.FormSyncModel()
                      {
                          Form = CacheService.CacheTransactions.RoutingViewModels[true][model.RoutingId].TransactionViewModel.Form,
                          FormId = CacheService.CacheTransactions.RoutingViewModels[true][model.RoutingId].TransactionViewModel.Form.FormId,
                          RoutingId = model.RoutingId
                      };
                      var result = await GetWorkflowResult.Handle(new GetWorkflowResult(formSyncModel));
                      if (result.IsSuccess)
                      {
                          var wrapper = JsonConvert.DeserializeObject<ApiWrapper<RoutingViewModel<TransactionViewModel>>>(result.Value);
                          wrapper.Data.WhenUpdated = model.WhenUpdated;
                          // The cached entry is replaced by the server's response, stamped with
                          // the list item's WhenUpdated.
                          CacheService.CacheTransactions.RoutingViewModels[true][model.RoutingId] = wrapper.Data;
                          await CacheService.SaveCacheTransactions();
                          return new ServiceResult<RoutingViewModel<TransactionViewModel>>() { Value = wrapper.Data };
                      }
                      // The error result is returned when the sync request fails.
                      return new ServiceResult<RoutingViewModel<TransactionViewModel>>(result.Error);
                  }
              }
              catch (Exception)
              {
              }

              // This is reached when the routing is not cached or when an exception was thrown.
              // Exceptions are swallowed here without being logged.
              return new ServiceResult<RoutingViewModel<TransactionViewModel>>("Method Not Completed");
          }
    }
}
