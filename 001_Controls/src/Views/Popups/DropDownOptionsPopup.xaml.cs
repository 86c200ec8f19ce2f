/*
 * Shows a popup list of dropdown options and returns the user's choice through an awaitable
 * result. The constructor sizes the layout and creates the result source. SetBindingContext<T>
 * then builds the view model from the page's text box and list view and subscribes to its
 * ItemsSelected event, which completes that source. Without this call, nothing here ever completes
 * the result.
 */
using Controls.ViewModel.Popups;
using Controls.Models.Interfaces;
using Controls.Models;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using Controls.VisualModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DropDownOptionsPopup : PopupPage
    {
        public DropDownOptionsPopup(Size size)
        {
            InitializeComponent();
            PopupWidth.Width = new Xamarin.Forms.GridLength(size.Width);
            PopupHeigth.Height = new Xamarin.Forms.GridLength(size.Height);
            Frame.WidthRequest = size.Width;
            Frame.HeightRequest = size.Height;
            // The list is 10 units smaller than the frame on each axis, so a 300x400 size gives a
            // 290x390 list.
            Listview.HeightRequest = size.Height - 10;
            Listview.WidthRequest = size.Width - 10;
            Task = new TaskCompletionSource<List<IDropdownOption>>();
        }
        public TaskCompletionSource<List<IDropdownOption>> Task { get; }


        public void SetBindingContext<T>(ListOptionsPopupSettings dropDownPopupSettings)
        {
            var viewModel = new DropDownOptionsViewModel<T>(
                new DropDownOptionsVisualModel<T>
                {
                    DropDownPopupSettings = dropDownPopupSettings,
                    TextBox = TextBox,
                    ListView = Listview
                });

            Heading.Text = dropDownPopupSettings.PopupHeading;
            Heading.TextColor = dropDownPopupSettings.SearchBarColor;  
            CloseLabel.TextColor = dropDownPopupSettings.SearchBarColor;
            // The select controls are shown only for multi-select popups.
            SelectStack.IsVisible = dropDownPopupSettings.IsMultiSelect;
            SelectButton.BackgroundColor = dropDownPopupSettings.SearchBarColor;
            SelectLabel.Text = dropDownPopupSettings.SelectText;
            viewModel.ItemsSelected += ViewModel_ItemSelected;  
            BindingContext = viewModel;
        }

        private void ViewModel_ItemSelected(List<IDropdownOption> selectedItems)
        {
            // TrySetResult keeps the first selection; any later event is ignored instead of
            // throwing.
            Task.TrySetResult(selectedItems);
        }

        void Listview_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection removes the row highlight after each tap.
            Listview.SelectedItem = null;
        }
    }
}
