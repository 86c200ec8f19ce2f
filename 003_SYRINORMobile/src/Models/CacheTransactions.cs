/*
 * Holds cached transaction and workflow data: lists and view models split by a bool key, pending
 * save requests keyed by long id, local media, and query results keyed by int. The constructor
 * seeds every bool-keyed dictionary with both a false and a true entry, so code can index by
 * either flag directly without a KeyNotFoundException.
 */
using System.Collections.Generic;
using SYRINOR.Core.ViewModels;
using SYRINOR.Core.DTO;

namespace SYRINOR.Mobile.Models
{
    public class CacheTransactions
    {
        public CacheTransactions()
        {
            // Both keys are added up front; dropping either Add would make indexing by that flag
            // throw.
            TransactionList = new Dictionary<bool, List<TransactionAndWorkflowModel>>();
            TransactionList.Add(false, new List<TransactionAndWorkflowModel>());
            TransactionList.Add(true, new List<TransactionAndWorkflowModel>());

            TransactionViewModels = new Dictionary<bool, Dictionary<long, TransactionViewModel>>();
            TransactionViewModels.Add(false, new Dictionary<long, TransactionViewModel>());
            TransactionViewModels.Add(true, new Dictionary<long, TransactionViewModel>());

            // Unlike the bool-keyed maps, this starts with no entries, so a list must be added for
            // an id before indexing it, or TryGetValue used.
            TransactionSaveRequests = new Dictionary<long, List<TransactionSaveRequest>>();

            WorkflowList = new Dictionary<bool, List<TransactionAndWorkflowModel>>();
            WorkflowList.Add(false, new List<TransactionAndWorkflowModel>());
            WorkflowList.Add(true, new List<TransactionAndWorkflowModel>());

            RoutingViewModels = new Dictionary<bool, Dictionary<long, RoutingViewModel<TransactionViewModel>>>();
            RoutingViewModels.Add(false, new Dictionary<long, RoutingViewModel<TransactionViewModel>>());
            RoutingViewModels.Add(true, new Dictionary<long, RoutingViewModel<TransactionViewModel>>());

            RoutingSaveRequests = new Dictionary<long, List<RoutingSaveRequest<TransactionViewModel>>>();

            LocalMediaList = new LocalMediaList();
            // Starts empty; an int key must be added before it can be indexed.
            QueryResults = new Dictionary<int, QueryResult>();
        }

        public Dictionary<bool, List<TransactionAndWorkflowModel>> TransactionList { get; set; }
        public Dictionary<bool, Dictionary<long, TransactionViewModel>> TransactionViewModels { get; set; }
        public Dictionary<long, List<TransactionSaveRequest>> TransactionSaveRequests { get; set; }
        public Dictionary<bool, List<TransactionAndWorkflowModel>> WorkflowList { get; set; }
        public Dictionary<bool, Dictionary<long, RoutingViewModel<TransactionViewModel>>> RoutingViewModels { get; set; }
        public Dictionary<long, List<RoutingSaveRequest<TransactionViewModel>>> RoutingSaveRequests { get; set; }
        public LocalMediaList LocalMediaList { get; set; }
        public Dictionary<int, QueryResult> QueryResults { get; set; }
    }
}
