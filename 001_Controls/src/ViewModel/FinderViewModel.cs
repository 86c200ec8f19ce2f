using Controls.ViewModel.Common;
using Xamarin.Forms;

namespace Controls.ViewModel
{
    /// <summary>
    /// View model for a finder field: the finder button turns the spinner on and raises
    /// FinderTriggered; a tap on the text opens the barcode scanner of a scan field.
    /// </summary>
    public class FinderViewModel : SelectionViewModel
    {
        public FinderViewModel()
        {
            this.FinderClickedCommand = new Command(this.FinderClicked);
            this.DisplayScannerCommand = new Command(this.DisplayScanner);
        }

        public delegate void FinderTriggerEventHandler(global::Controls.Views.Finder finder);

        /// <summary>
        /// Raised with no view; the Finder control passes itself on as FinderClicked.
        /// </summary>
        public event FinderTriggerEventHandler FinderTriggered;

        public Command FinderClickedCommand { get; }

        public Command DisplayScannerCommand { get; }

        private void FinderClicked()
        {
            if (this.StartLoading())
            {
                this.FinderTriggered?.Invoke(null);
            }
        }

        private void DisplayScanner()
        {
            if (this.IsScanField)
            {
                this.ScanCommand.Execute(null);
            }
        }
    }
}
