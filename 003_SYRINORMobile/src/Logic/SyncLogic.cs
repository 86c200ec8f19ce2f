/*
 * Runs offline synchronisation in steps and reports progress as it goes. Init marks syncing as
 * active and clears the counter and the cancel flag, so it needs to run before the step methods,
 * since they all stop early while CancelSyncing is true. Queued transaction and routing save
 * requests are sent one by one and then pruned from the cache so only unsynced ones remain.
 * Transaction and workflow lists are then fetched, and each entry's view model is synced or
 * refreshed. Every progress text goes through SyncingProgress, which also writes it to the main
 * page's sync label.
 */
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using TransactionViewModel = SYRINOR.Core.ViewModels.TransactionViewModel;

namespace SYRINOR.Mobile.Logic
{
    public class SyncLogic : LogicBase
    {
        private int processesCompleted { get; set; }

        /// <summary>
        /// Setting the count rebuilds the progress text from a resource template, replacing {value}
        /// with the new count and {count} with ProcessCount, e.g. 3 and 10. With ProcessCount at
        /// zero a plain description is used instead. Nothing is shown while cancelled, and any
        /// error while building the text is ignored.
        /// </summary>
        public int ProcessesCompleted
        {
            get
            {
                return processesCompleted;
            }
            set
            {
                processesCompleted = value;
                try
                {
                    if (!CancelSyncing)
                    {
                        if (ProcessCount > 0)
                        {
                            var message = AppResources.heading_Syncdescription2.Replace("{value}", value.ToString());
                            SyncingProgress = message.Replace("{count}", ProcessCount.ToString());
                        }
                        else
                        {
                            SyncingProgress = AppResources.heading_Syncdescription1;
                        }
                    }
                }
                catch { }
            }
        }

        private string syncingProgress { get; set; }

        /// <summary>
        /// The label is written only when the main page and its label exist, so progress can be set
        /// before the page is ready.
        /// </summary>
        public string SyncingProgress
        {
            get
            {
                return syncingProgress;
            }
            set
            {
                syncingProgress = value;
                if (MainPage != null && MainPage.SyncLabel != null)
                {
                    MainPage.SyncLabel.Text = value;
                }
            }
        }

        public int ProcessCount { get; set; }

        private bool cancelSyncing { get; set; }

        public bool CancelSyncing
        {
            get
            {
                return cancelSyncing;
            }
            set
            {
                cancelSyncing = value;
                // Only a true value changes the global flag, so cancelling also marks syncing as
                // no longer active.
                if (value)
                {
                    StaticValues.IsSyncing = false;
                }
            }
        }

        public async Task Init()
        {
            StaticValues.IsSyncing = true;

            ProcessesCompleted = 0;
            CancelSyncing = false;
        }

        public async Task SyncTransactionSaveRequests()
        {
            try
            {
                // The counter starts at 1 because the text is shown before the item is processed,
                // so the first request reads as 1 of N.
                var completedCount = 1;
                ProcessCount = 0;
                // ProcessCount is the total of the queued requests across every key, e.g. lists of
                // 2 and 3 give 5.
                foreach (var saveRequest in CacheService.CacheTransactions.TransactionSaveRequests)
                {
                    ProcessCount += saveRequest.Value.Count;
                }


                foreach (var saveRequestList in CacheService.CacheTransactions.TransactionSaveRequests)
                {
                    for (var i = 0; i < saveRequestList.Value.Count; i++)
                    {
                        // This break leaves only the inner loop, but each later list also breaks
                        // on its first item, so no further request is sent.
                        if (CancelSyncing)
                        {
                            break;
                        }
                        SyncingProgress = $"Syncing {completedCount} of {ProcessCount} offline transactions requests";

                        // Requests already marked as synced are skipped but still counted, so the
                        // numbering stays in step with the total. The key, index and form id
                        // identify the queued entry to the service.
                        if (!saveRequestList.Value[i].DidSync)
                            await TransactionService.SyncTransactionSaveRequest(saveRequestList.Key, i, saveRequestList.Value[i].FormId);

                        completedCount++;
                    }
                }
            }
            catch (Exception)
            {
                // A failure stops the remaining steps, but the cleanup below still runs, so
                // requests synced before the error are removed from the queue.
                CancelSyncing = true;
            }

            await ClearOfflineTransactions();
        }

        private async Task ClearOfflineTransactions()
        {
            try
            {
                // A new dictionary is built instead of removing items in place. Only unsynced
                // requests are kept and keys left with none are dropped, e.g. a list of three with
                // two synced leaves one.
                var keys = CacheService.CacheTransactions.TransactionSaveRequests.Keys.ToArray();
                Dictionary<long, List<TransactionSaveRequest>> newTransactionSaveRequest = new Dictionary<long, List<TransactionSaveRequest>>();
                //Clear Synced Transactions
                foreach (var key in keys)
                {
                    List<TransactionSaveRequest> temp = new List<TransactionSaveRequest>();
                    for (var i = 0; i < CacheService.CacheTransactions.TransactionSaveRequests[key].Count; i++)
                    {
                        if (!CacheService.CacheTransactions.TransactionSaveRequests[key][i].DidSync)
                        {
                            temp.Add(CacheService.CacheTransactions.TransactionSaveRequests[key][i]);
                        }
                    }
                    if(temp.Count > 0)
                    {
                        newTransactionSaveRequest.Add(key, temp);
                    }
                }

                CacheService.CacheTransactions.TransactionSaveRequests = newTransactionSaveRequest;

                await CacheService.SaveCacheTransactions();
            }
            catch (Exception)
            {
                CancelSyncing = true;
            }
        }

        public async Task SyncTransactionViewModels()
        {
            SyncingProgress = "Syncing Transactions";
            // Fetching refreshes TransactionList[false] in the cache, which the count and the loop
            // then read; the inbox pass below uses the true key.
            await TransactionService.GetTransactionListAsync(false);

            ProcessCount = CacheService.CacheTransactions.TransactionList[false].Count;


            var completedCount = 0;
            foreach (var transactionAndWorkflow in CacheService.CacheTransactions.TransactionList[false])
            {
                if (CancelSyncing)
                {
                    break;
                }

                var transactionViewModelResult = await TransactionService.SyncTransactionAndWorkflowModel(transactionAndWorkflow);

                // Checked again after the network call, so a cancel during it skips the query
                // fetch and the progress update.
                if (CancelSyncing)
                {
                    break;
                }

                if (transactionViewModelResult.IsSuccess)
                {
                    // On success the queries referenced by the synced form are fetched as well.
                    await QueryService.GetQueriesFromForm(transactionViewModelResult.Value.Form);
                }
                completedCount++;
                SyncingProgress = $"Syncing Transactions: {completedCount} of {ProcessCount}";
            }

            //Inbox Transaction View Models
            SyncingProgress = "Syncing Inbox Transactions";
            await TransactionService.GetTransactionListAsync(true);

            ProcessCount = CacheService.CacheTransactions.TransactionList[true].Count;

            completedCount = 0;
            foreach (var transactionAndWorkflow in CacheService.CacheTransactions.TransactionList[true])
            {
                if (CancelSyncing)
                {
                    break;
                }

                // A cached inbox model is refetched only when its WhenUpdated differs from the
                // list entry. An unknown id gets a full view model fetch, and an unchanged one is
                // counted without a call.
                if (CacheService.CacheTransactions.TransactionViewModels[true].ContainsKey(transactionAndWorkflow.TransactionId))
                {
                    if (transactionAndWorkflow.WhenUpdated != CacheService.CacheTransactions.TransactionViewModels[true][transactionAndWorkflow.TransactionId].WhenUpdated)
                    {
                        await TransactionService.GetTransactionSyncViewModelAsync(transactionAndWorkflow);
                    }
                }
                else
                {
                    await TransactionService.GetTransactionViewModelAsync(transactionAndWorkflow);
                }
                completedCount++;
                SyncingProgress = $"Syncing Inbox Transactions: {completedCount} of {ProcessCount}";
            }
        }

        public async Task SyncRoutingSaveRequest()
        {
            // Follows the same pattern as the transaction save requests: the counter starts at 1
            // because the text comes before the work.
            var completedCount = 1;
            foreach (var saveRequest in CacheService.CacheTransactions.RoutingSaveRequests)
            {
                ProcessCount += saveRequest.Value.Count;
            }


            // Unlike the transaction step this loop has no exception handler, so an exception here
            // propagates and the cleanup below does not run.
            foreach (var saveRequestList in CacheService.CacheTransactions.RoutingSaveRequests)
            {
                for (var i = 0; i < saveRequestList.Value.Count; i++)
                {
                    if (CancelSyncing)
                    {
                        break;
                    }

                    SyncingProgress = $"Syncing {completedCount} of {ProcessCount} offline routing requests";

                    // Synced entries are skipped but counted; the key, index and process id
                    // identify the queued entry.
                    if (!saveRequestList.Value[i].DidSync)
                        await RoutingService.SyncRoutingSaveRequest(saveRequestList.Key, i, saveRequestList.Value[i].ProcessId);

                    completedCount++;
                }
            }

            await ClearOfflineWorkflows();
        }

        private async Task ClearOfflineWorkflows()
        {
            try
            {
                var keys = CacheService.CacheTransactions.RoutingSaveRequests.Keys.ToArray();
                Dictionary<long, List<RoutingSaveRequest<TransactionViewModel>>> newRoutingSaveRequest = new Dictionary<long, List<RoutingSaveRequest<TransactionViewModel>>>();
                //Clear Synced Routing Requests
                foreach (var key in CacheService.CacheTransactions.RoutingSaveRequests)
                {
                    List<RoutingSaveRequest<TransactionViewModel>> TempSaveRequest = new List<RoutingSaveRequest<TransactionViewModel>>();
                    for (var i = 0; i < key.Value.Count; i++)
                    {
                        if (!key.Value[i].DidSync)
                        {
                            TempSaveRequest.Add(key.Value[i]);
                        }
                    }

                    if(TempSaveRequest.Count > 0)
                    {
                        newRoutingSaveRequest.Add(key.Key, TempSaveRequest);
                    }
                }

                CacheService.CacheTransactions.RoutingSaveRequests = newRoutingSaveRequest;
                await CacheService.SaveCacheTransactions();
            }
            catch (Exception e)
            {
                // An exception here is only written to the console and, unlike the transaction
                // cleanup, does not set CancelSyncing.
                Console.WriteLine(e.Message ?? "");
            }
        }

        public async Task SyncWorkflowViewModels()
        {
            SyncingProgress = "Syncing Workflows";
            // Refreshes WorkflowList[false] in the cache before it is read for the count and the
            // loop.
            await RoutingService.GetWorkflowListAsync(false);

            ProcessCount = CacheService.CacheTransactions.WorkflowList[false].Count;



            var completedCount = 0;
            foreach (var transactionAndWorkflow in CacheService.CacheTransactions.WorkflowList[false])
            {
                if (CancelSyncing)
                {
                    break;
                }
                var transactionViewModelResult = await RoutingService.SyncTransactionAndWorkflowModel(transactionAndWorkflow);

                // Rechecked after the await, so a cancel during the call skips the remaining work
                // for this item.
                if (CancelSyncing)
                {
                    break;
                }
                if (transactionViewModelResult.IsSuccess)
                {
                    // Here the form sits inside the result's transaction view model, unlike the
                    // transaction step.
                    await QueryService.GetQueriesFromForm(transactionViewModelResult.Value.TransactionViewModel.Form);
                }
                completedCount++;
                SyncingProgress = $"Syncing Workflows: {completedCount} of {ProcessCount}";
            }

            //Inbox Workflow View Models
            SyncingProgress = "Syncing Inbox Workflows";
            await RoutingService.GetWorkflowListAsync(true);

            ProcessCount = CacheService.CacheTransactions.WorkflowList[true].Count;

            completedCount = 0;
            foreach (var transactionAndWorkflow in CacheService.CacheTransactions.WorkflowList[true])
            {
                if (CancelSyncing)
                {
                    break;
                }

                // Follows the same refresh rule as inbox transactions, keyed by routing id: a
                // differing WhenUpdated triggers a sync fetch and a missing entry triggers a full
                // fetch.
                if (CacheService.CacheTransactions.RoutingViewModels[true].ContainsKey(transactionAndWorkflow.RoutingId))
                {
                    if (transactionAndWorkflow.WhenUpdated != CacheService.CacheTransactions.RoutingViewModels[true][transactionAndWorkflow.RoutingId].WhenUpdated)
                    {
                        await RoutingService.GetRoutingSyncViewModelAsync(transactionAndWorkflow);
                    }
                }
                else
                {
                    await RoutingService.GetRoutingViewModelAsync(transactionAndWorkflow);
                }
                completedCount++;
                SyncingProgress = $"Syncing Inbox Workflows: {completedCount} of {ProcessCount}";
            }
        }
    }
}
