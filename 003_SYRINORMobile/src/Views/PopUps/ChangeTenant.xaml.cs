/*
 * Code-behind for a tenant-picking popup. The constructor sizes the layout, optionally assigns a
 * user to the view model's logic, then hands the search box to the view model. Search edits and
 * item taps are forwarded to the view model held in BindingContext.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.ViewModels;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.PopUps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeTenant
    {
        public ChangeTenant(Core.Models.User user = null)
        {
            InitializeComponent();

            VisualHelper.SetPageSize(MainStackLayout);

            if (user != null)
            {
                // Assigned before Init runs, so Init sees the passed user.
                ChangeTenantViewModel.ChangeTenantLogic.User = user;
                CancelLayout.IsVisible = false;
            }

            ChangeTenantViewModel.Init(searchBox);
        }


        /// <summary>
        /// A direct cast, so a BindingContext of another type throws InvalidCastException.
        /// </summary>
        ChangeTenantViewModel ChangeTenantViewModel => (ChangeTenantViewModel)BindingContext;

        private async void ClosePopup(object sender, EventArgs e)
        {
            await App.PopPopup(typeof(ChangeTenant));
        }

        private void searchBox_ValueChanged(string value)
        {
            ChangeTenantViewModel.SearchField = value;
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var item = ((TappedEventArgs)e);
            // Matches by comparing string forms of TenantId and the tap parameter. With no match,
            // SelectedItem stays unchanged.
            var result = this.ChangeTenantViewModel.DisplayList.Find(
                x => x.TenantId.ToString()
                == item.Parameter.ToString());
            
            if (result != null)
            {
                this.ChangeTenantViewModel.SelectedItem = result;
            }
        }
    }
}
