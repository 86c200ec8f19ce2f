using System.Collections.Generic;
using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class DashboardViewModel

    /// <summary>
    /// Dashboard editor data with the queries and the groups, roles and users it can be shared
    /// with.
    /// </summary>
    public class DashboardViewModel
    {
        #region Public Properties

        /// <summary>
        /// Dashboard.
        /// </summary>
        public Dashboard Dashboard { get; set; }

        /// <summary>
        /// List of User Dashboards.
        /// </summary>
        public IEnumerable<UserDashboard> UserDashboardList { get; set; }

        /// <summary>
        /// List of Queries.
        /// </summary>
        public IEnumerable<Query> QueryList { get; set; }

        /// <summary>
        /// List of Security Groups.
        /// </summary>
        public IEnumerable<SecurityGroup> SecurityGroupList { get; set; }

        /// <summary>
        /// List of Roles.
        /// </summary>
        public IEnumerable<Models.Workflow.Role> RoleList { get; set; }

        /// <summary>
        /// List of Users.
        /// </summary>
        public IEnumerable<User> UserList { get; set; }

        #endregion
    }

    #endregion
}
