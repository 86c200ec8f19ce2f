/*
 * Adds a bindable TapCommand to the prompt option parameters; assigning it raises a change
 * notification, so a bound view picks up the new command.
 */
using Controls.Common;
using Controls.ViewModelParameters;
using Xamarin.Forms;

namespace Controls.ViewModel.Popups
{
    public class PromptOptionViewModel : PromptOptionParameters
    {
        private Command tapCommand { get; set; }

        public Command TapCommand
        {
            get { return tapCommand; }
            set
            {
                tapCommand = value;
                Changed();
            }
        }

        public PromptOptionViewModel() : base()
        {
        }
    }
}
