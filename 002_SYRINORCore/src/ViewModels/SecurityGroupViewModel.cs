/*
 * Inherits SecurityGroup, so one object carries every group field plus a menu tree, the
 * permissions and a mobile menu model. Each property it adds is null until it is set.
 */
using System.Collections.Generic;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models.Policy;
using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class SecurityGroupViewModel

    /// <summary>
    /// Security Group ViewModel.
    /// </summary>
    public class SecurityGroupViewModel : SecurityGroup
    {
        #region Public Properties
        public IEnumerable<MenuItemTree> MenuTree { get; set; }
        public IEnumerable<Permission> Permissions { get; set; }
        public MobileMenuItemsViewModel MobileMenuItemsViewModel { get; set; }
        #endregion
    }

    #endregion
}
