/*
 * Exposes a view model's loading state and cancellation through a view, and re-raises that view
 * model's trigger event with this view as sender. Selection popups go to a platform popup service
 * resolved through DependencyService.
 */
using Controls.ViewModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Controls.Views.Interfaces;
using Controls.Models;
using Controls.Common;
using Controls.Interfaces;
using Xamarin.Forms.Internals;

namespace Controls.Views
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Finder : ControlView, ISelectionControl
    {
        public Finder()
        {
            InitializeComponent();
            Init();
            // The cast expects a FinderViewModel binding context and throws InvalidCastException
            // for any other type.
            FinderViewModel = (FinderViewModel)BindingContext;
            FinderViewModel.FinderTriggered += FinderTriggered;
        }

        public bool IsLoading { get => FinderViewModel.IsLoading; set => FinderViewModel.IsLoading = value; }
        FinderViewModel FinderViewModel { get; }

        public async Task<List<T>> InvokeSelectionPopupAsync<T>(ListOptionsPopupSettings dropDownPopupSettings)
        {
            return await DependencyService.Get<IPopups>().GetListOptionsResultAsync<T>(dropDownPopupSettings);
        }

        public void Cancel()
        {
            FinderViewModel.CancelLoading();
        }
        public event FinderViewModel.FinderTriggerEventHandler FinderClicked;
        /// <summary>
        /// Ignores the view model's sender and passes this Finder to subscribers.
        /// </summary>
        private void FinderTriggered(ControlView controlView)
        {
            FinderClicked?.Invoke(this);
        }
    }
}
