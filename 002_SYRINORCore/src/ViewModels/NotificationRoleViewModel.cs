/*
 * Links one NotificationRole to the notification templates and workflow roles that can be chosen
 * for it. It carries data only.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class NotificationRoleViewModel

    /// <summary>
    /// Notification Role ViewModel.
    /// </summary>
    public class NotificationRoleViewModel
    {
        #region Properties
        
        public NotificationRole NotificationRole { get; set; }
        public IEnumerable<NotificationTemplate> NotificationTemplates { get; set; }
        public IEnumerable<Models.Workflow.Role> Roles { get; set; }

        #endregion
    }

    #endregion
}
