/*
 * Holds one bindable string, seeded in the constructor, whose setter stores the value and raises a
 * change notification through the inherited Changed helper.
 */
namespace SYRINOR.Mobile.ViewModels
{
    public class ControlsPageViewModel : BaseViewModel
    {
        public ControlsPageViewModel()
        {
            Placeholder = "Pinky and the brain";
        }

        public string Placeholder
        {
            get
            {
                return _placeholder;
            }
            set
            {
                _placeholder = value;
                Changed("Placeholder");
            }
        }

        private string _placeholder { get; set; }
    }
}
