/*
 * Dropdown option wrapping a site, whose selection state drives a bound opacity.
 */
using Controls.Models.Interfaces;
using Controls.ViewModel.Common;


namespace SYRINOR.Mobile.Models.DropDownModels
{
    public class SiteOption : BaseViewModel, IDropdownOption
    {
        public SiteOption(SYRINOR.Core.Models.Workflow.Site site)
        {
            // The site is dereferenced at once, so it must not be null. Its id is stored as text.
            Id = site.Id.ToString();
            SiteName = site.SiteName;
            SiteDescription = site.SiteDescription;
            Site = site;
            // Going through the setter makes Opacity start at 0.7 rather than 0.
            IsSelected = false;
        }

        public string Id { get; set; }
        public Xamarin.Forms.Command Command { get; set; }
        public IDropdownOption CommandParameter { get; set; }
        public SYRINOR.Core.Models.Workflow.Site Site { get; set; }
        public string SiteName { get; set; }
        public string SiteDescription { get; set; }


        private double opacity { get; set; }

        public double Opacity
        {
            get { return opacity; }
            set
            {
                opacity = value;
                this.Changed("Opacity");
            }
        }


        private bool isSelected { get; set; }

        /// <summary>
        /// Every assignment raises IsSelected, then Opacity, even when the value is unchanged. True
        /// sets Opacity to 1; false sets it to 0.7.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                this.Changed("IsSelected");
                if (value)
                {
                    Opacity = 1;
                }
                else
                {
                    Opacity = 0.7;
                }
            }
        }


        /// <summary>
        /// Select and Deselect both go through IsSelected, so the opacity follows.
        /// </summary>
        public void Deselect()
        {
            IsSelected = false;
        }

        public void Select()
        {
            IsSelected = true;
        }
    }
}
