using Controls.ViewModel.Common;
using Xamarin.Forms;

namespace Controls.ViewModel
{
    /// <summary>
    /// View model for a drop-down field: a tap turns the spinner on and raises DropDownTriggered.
    /// </summary>
    public class DropDownViewModel : SelectionViewModel
    {
        public DropDownViewModel()
        {
            this.DropDownClickedCommand = new Command(this.DropDownClicked);
        }

        public delegate void DropDownTriggerEventHandler(global::Controls.Views.DropDown dropDown);

        /// <summary>
        /// Raised with no view; the DropDown control passes itself on as DropDownClicked.
        /// </summary>
        public event DropDownTriggerEventHandler DropDownTriggered;

        public Command DropDownClickedCommand { get; }

        private void DropDownClicked()
        {
            if (this.StartLoading())
            {
                this.DropDownTriggered?.Invoke(null);
            }
        }
    }
}
