/*
 * Wraps a single Notification and adds no other data or logic.
 */
using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class NotificationViewModel

    /// <summary>
    /// Notification ViewModel.
    /// </summary>
    public class NotificationViewModel
    {
        #region Properties
        
        public Notification Notification { get; set; }

        #endregion
    }

    #endregion
}
