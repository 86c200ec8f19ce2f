/*
 * Abstract base for an option prompt: subclasses implement SelectOption and Cancel, which the
 * constructor binds to SelectOptionCommand and CancelCommand, so a prompt view only binds
 * commands. The heading starts as "Select an option." and, like colour and grid height, raises a
 * change notification when set.
 */
using Controls.ViewModel.Common;
using Xamarin.Forms;

namespace Controls.ViewModelParameters
{
    public abstract class PromptParamters : BaseViewModel
    {
        public abstract void SelectOption(string selectedOption);

        public abstract void Cancel();

        public PromptParamters()
        {
            PropmtHeading = "Select an option.";

            // The delegate dispatches to the subclass override when invoked, although the subclass
            // constructor has not run yet at this point.
            SelectOptionCommand = new Command<string>(SelectOption);

            CancelCommand = new Command(Cancel);
        }

        #region Properties
        public Xamarin.Forms.Color Color 
        {
            get => color;

            set
            {
                color = value;

                Changed("Color");
            }
        }

        public string PropmtHeading
        {
            get => promptHeading;

            set
            {
                promptHeading = value;

                Changed("PropmtHeading");
            }
        }

        public double GridHeight
        {
            get => gridHeight;

            set
            {
                gridHeight = value;

                Changed("GridHeight");
            }
        }
        #endregion

        #region Properties

        Xamarin.Forms.Color color { get; set; }

        string promptHeading { get; set; }

        double gridHeight { get; set; }

        #endregion

        #region Commands

        public Command<string> SelectOptionCommand { get; }

        public Command CancelCommand { get; }

        #endregion
    }
}
