/*
 * Bindable data for one prompt option: image, description, colour and the value passed to its
 * command. Setting Description also copies it into CommandParameter, so the command receives the
 * description unless CommandParameter is set afterwards.
 */
using Controls.ViewModel.Common;
using Xamarin.Forms;

namespace Controls.ViewModelParameters
{
    public class PromptOptionParameters : BaseViewModel
    {
        #region Properties
        public string ImageSource
        {
            get => imageSource;
            set
            {
                // Null or empty values are ignored, so once set these text properties cannot be
                // cleared back to empty.
                if (!string.IsNullOrEmpty(value))
                {
                    imageSource = value;

                    Changed("ImageSource");
                }
            }
        }

        public string Description
        {
            get => description;
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    description = value;

                    Changed("Description");

                    CommandParameter = value;
                }
            }
        }

        public string CommandParameter
        {
            get => commandParameter;
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    commandParameter = value;

                    Changed("CommandParameter");
                }
            }
        }

        public Xamarin.Forms.Color Color 
        { 
            get 
            {
                return color;
            }

            set
            {
                // Unlike the text properties, any colour is accepted, including the default.
                color = value;

                Changed("Color");
            }
        }
        #endregion

        #region Properties

        Xamarin.Forms.Color color { get; set; }

        string imageSource { get; set; }

        string description { get; set; }

        string commandParameter { get; set; }

        #endregion
    }
}
