/*
 * Drives a role-picking popup and returns the chosen role id through a TaskCompletionSource.
 * Picking a role or running CloseCommand completes the task with SelectedRoleId, which stays -1
 * when nothing was picked.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Models.DropDownModels;
using SYRINOR.Mobile.Views.ViewCells;
using Controls.Models;
using Xamarin.Forms;
using Preferences = Xamarin.Essentials.Preferences;

namespace SYRINOR.Mobile.ViewModels
{
    public class RolesListViewModel : BaseViewModel
    {
        public RolesListViewModel()
        {
            this.TaskCompletionSource = new TaskCompletionSource<int>();
            this.CloseCommand = new Command(Close);

            this.SelectedRoleId = -1;
        }

        public TaskCompletionSource<int> TaskCompletionSource { get; set; }
        public int SelectedRoleId { get; set; }

        private List<Role> roleList { get; set; }
        public List<Role> RoleList
        {
            get => roleList; set
            {
                roleList = value;
                this.Changed("RoleList");
            }
        }

        private Role selectedRole { get; set; }
        public Role SelectedRole
        {
            get => selectedRole; 
            // A non-null role records its id and closes at once; clearing the selection only
            // raises the change.
            set
            {
                selectedRole = value;
                this.Changed("SelectedRole");
                if(value != null)
                {
                    this.SelectedRoleId = value.RoleId;
                    Close();
                }
            }
        }

        /// <summary>
        /// Click command for OK button in list popup
        /// </summary>
        public Command CloseCommand { get; }

        private void Close()
        {
            // SetResult can complete a source only once; a second Close on the same instance
            // throws InvalidOperationException.
            this.TaskCompletionSource.SetResult(this.SelectedRoleId);
        }
    }
}
