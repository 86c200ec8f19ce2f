/*
 * A multi-line text field that uses ControlBaseViewModel's behaviour and adds none of its own.
 */
using Controls.ViewModel.Common;

namespace Controls.ViewModel
{
    public class TextAreaViewModel : ControlBaseViewModel
    {
        public TextAreaViewModel()
        {
        }

    }
}
