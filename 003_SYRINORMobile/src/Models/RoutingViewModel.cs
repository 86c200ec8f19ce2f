/*
 * Bundles everything for one routing step: the routing itself, the candidate next activities,
 * action types, routing actions, urgencies, roles and users, the global query parameters and the
 * transaction view model.
 */
using System;
using System.Collections.Generic;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Mobile.Models
{
    public class RoutingViewModel<T>
    {
        public Routing Routing { get; set; }
        public bool IsReview { get; set; }
        public IEnumerable<Activity> NextActivityList { get; set; }
        public IEnumerable<ActivityActionType> ActivityActionTypeList { get; set; }
        public IEnumerable<RoutingAction> RoutingActionList { get; set; }
        public IEnumerable<Urgency> UrgencyList { get; set; }
        public IEnumerable<Role> RoleList { get; set; }
        public IEnumerable<User> UserList { get; set; }
        public IEnumerable<QueryParameter> GlobalQueryParameters { get; set; }
        /// <summary>
        /// T is chosen by the caller and holds the transaction's own view model.
        /// </summary>
        public T TransactionViewModel { get; set; }
        public DateTime WhenUpdated { get; set; }
    }
}
