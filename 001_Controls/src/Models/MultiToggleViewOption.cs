/*
 * Bindable state for one option of a multi-toggle control. Its text, colours and height each raise
 * a change notification under the property's own name when set, so a bound view redraws.
 * SelectedCommand and CommandParameter are plain properties; CommandParameter has the same type as
 * the command's argument, so a view can pass it straight to SelectedCommand.
 */
using Controls.ViewModel.Common;
using Xamarin.Forms;

namespace Controls.Models
{
    public class MultiToggleViewOption : BaseViewModel
    {
        #region Properties
        public string Description
        {
            get => description;
            set
            {
                description = value;

                Changed("Description");
            }
        }

        public Color DisplayColor
        {
            get => displayColor;
            set
            {
                displayColor = value;

                Changed("DisplayColor");
            }
        }

        public Color TextColor
        {
            get => textColor;
            set
            {
                textColor = value;

                Changed("TextColor");
            }
        }

        public Color BorderColor
        {
            get => borderColor;
            set
            {
                borderColor = value;

                Changed("BorderColor");
            }
        }

        public double Height
        {
            get => height;
            set
            {
                height = value;

                Changed("Height");
            }
        }

        public Command<MultiToggleViewOption> SelectedCommand { get; set; }

        public MultiToggleViewOption CommandParameter { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// Backing values are private auto-properties; writing them directly skips the change
        /// notification.
        /// </summary>
        string description { get; set; }

        Color displayColor { get; set; }

        Color textColor { get; set; }

        Color borderColor { get; set; }

        double height { get; set; }
        #endregion
    }
}
