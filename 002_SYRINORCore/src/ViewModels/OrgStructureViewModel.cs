/*
 * Holds one org structure together with the roles, users and user-role links needed to show which
 * user holds which role in it.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.ViewModels
{
    #region class OrgStructureViewModel

    /// <summary>
    /// Org Structure ViewModel.
    /// </summary>
    public class OrgStructureViewModel
    {
        #region Properties
        
        public OrgStructure OrgStructure { get; set; }
        public IEnumerable<Models.Workflow.Role> RoleList { get; set; }
        public IEnumerable<User> UserList { get; set; }
        public IEnumerable<UserRole> UserRoleList { get; set; }
        
        #endregion
    }

    #endregion
}
