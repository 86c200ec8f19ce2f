/*
 * Menu entry with a title, image and target page name, plus a loading flag exposed in both senses
 * for binding.
 */
using Controls.Models;
using SYRINOR.Mobile.ViewModels;

namespace SYRINOR.Mobile.Models
{
    public class MenuNavigationItem : BaseViewModel
    {
        public MenuNavigationItem()
        {
            IsLoading = false;
        }

        public string Title { get; set; }
        public string ImageSource { get; set; }
        public string NavigationPage { get; set; }

        private bool isLoading { get; set; }

        public bool IsLoading
        {
            get { return isLoading; }
            set
            {
                isLoading = value;
                Changed("IsLoading");
                // IsNotLoading is computed from isLoading. Assigning it only raises its change
                // notification, whatever value is passed.
                IsNotLoading = !value;
            }
        }
        public bool IsNotLoading
        {
            get { return !isLoading; }
            set
            {
                Changed("IsNotLoading");
            }
        }
    }
}
