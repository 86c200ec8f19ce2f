/*
 * Wraps a drop-down view model taken from the binding context: the view model's trigger event is
 * re-raised as DropDownClicked, and a list-selection popup from the dependency service is awaited
 * before the loading flag is cleared.
 */
using System;
using Controls.Common;
using Controls.Models;

namespace Controls.Views
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class DropDown : ControlView, Interfaces.ISelectionControl
    {
        public event ViewModel.DropDownViewModel.DropDownTriggerEventHandler DropDownClicked;

        public DropDown()
        {
            InitializeComponent();
            Init();
            // The DropDownViewModel cast throws if BindingContext is not that type by this point.
            DropDownViewModel.DropDownTriggered += DropDownTriggered;
        }

        public bool IsLoading
        {
            get => DropDownViewModel.IsLoading;
            set => DropDownViewModel.IsLoading = value;
        }

        ViewModel.DropDownViewModel DropDownViewModel => (ViewModel.DropDownViewModel)BindingContext;



        public async System.Threading.Tasks.Task<System.Collections.Generic.List<T>> InvokeSelectionPopupAsync<T>(ListOptionsPopupSettings dropDownPopupSettings)
        {
            System.Collections.Generic.List<T> popupResultAsync = await Xamarin.Forms.DependencyService.Get<Controls.Interfaces.IPopups>().GetListOptionsResultAsync<T>(dropDownPopupSettings);
            // Runs only after the popup returns; if the popup throws, IsLoading stays true.
            DropDownViewModel.IsLoading = false;
            return popupResultAsync;
        }

        public void Cancel()
        {
            DropDownViewModel.CancelLoading();
        }

        void DropDownTriggered(ControlView controlView)
        {
            // Sends this DropDown to subscribers rather than the controlView the view model passed
            // in.
            DropDownClicked?.Invoke(this);
        }
    }
}
