/*
 * Shows a role list in a popup and waits for the user's choice. The list's view model exposes a
 * TaskCompletionSource, and its result becomes the returned value once the popup is closed. If the
 * view has no view model, -1 is returned without showing anything.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SYRINOR.Core.Common;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Views;
using SYRINOR.Mobile.Views.Custom;
using SYRINOR.Mobile.Views.PopUps;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Image = Xamarin.Forms.Image;

namespace SYRINOR.Mobile.Helpers
{
    public static class PopupHelper
    {

        /// <summary>
        /// Open a pop up to select a role to reply from
        /// </summary>
        /// <param name="rolesToSelect"></param>
        /// <returns></returns>
        public static async Task<int> ChooseRoleFromList(List<Role> rolesToSelect)
        {
            int result = -1;
            var rolesListView = new RolesList();
            var viewModel = rolesListView.GetViewModel();
            if (viewModel != null)
            {
                viewModel.RoleList = rolesToSelect;
            
                // The popup is shown first, and the following await then waits until the view
                // model completes its task. The view model's CloseCommand is passed to the popup.
                await App.PushPopup(new CommonPopup(rolesListView, "Select a Role", viewModel.CloseCommand, true));
                result = await viewModel.TaskCompletionSource.Task;
                // The popup is removed by its type after the result arrives.
                await App.PopPopup(typeof(CommonPopup));
            }
            return result;
        }
    }
}
