/*
 * Base view model for a location-search popup whose behaviour comes from a subclass overriding the
 * empty virtual hooks. Setting SearchString notifies and then calls SearchLocation with the new
 * text. Setting a non-null SelectedItem notifies and calls SelectAddress. The close and select
 * commands call ClosePoup and SelectLocation. Unlike HuaweiLocationParameter, Map here is a plain
 * property with no event wiring. A TaskCompletionSource per instance carries the chosen
 * LocationModel.
 */
using Controls.Interfaces;
using Controls.Logic;
using Controls.Models;
using Controls.ViewModel.Common;
using Controls.Views;
using Controls.Views.Popups;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Controls.ViewModelParameters
{
    public class LocationParameters : BaseViewModel
    {
        public LocationParameters()
        {
            ClosePopupCommand = new Command(ClosePoup);

            SelectLocationCommand = new Command(SelectLocation);

            // Can be completed only once, so reusing this instance for another pick needs a new
            // source.
            Task = new TaskCompletionSource<LocationModel>();
        }

        #region Properties

        public string OkText
        {
            get => okText;

            set
            {
                okText = value;

                Changed("OkText");
            }
        }

        public string CancelText
        {
            get => cancelText;

            set
            {
                cancelText = value;

                Changed("CancelText");
            }
        }

        public string SearchString
        {
            get => searchString;

            set
            {
                searchString = value;

                Changed("SearchString");

                // Runs on every assignment, including the same or empty text, before the setter
                // returns.
                SearchLocation(value);
            }
        }

        public bool DisaplayListView
        {
            get => displayListView;

            set
            {
                displayListView = value;

                Changed("DisaplayListView");
            }
        }

        public Xamarin.Forms.Color Color 
        { 
            get => color;

            set
            {
                // Assigning an equal colour raises no notification.
                if (value != color)
                {
                    color = value;

                    Changed("Color");
                }
            }
        }

        public List<LocationModel> ItemSource
        { 
            get => itemSource;

            set
            {
                itemSource = value;

                Changed("ItemSource");
            } 
        }

        public LocationModel SelectedItem
        {
            get => selectedItem;

            set
            {
                // Null is ignored, so clearing a selection keeps the last item and does not call
                // SelectAddress.
                if (value != null)
                {
                    selectedItem = value;

                    Changed("SelectedItem");

                    SelectAddress();
                }
            }
        }

        public TaskCompletionSource<LocationModel> Task { get; set; }

        /// <summary>
        /// Setting this subscribes to no map events; any handlers must be attached elsewhere.
        /// </summary>
        public IControlMap Map { get; set; }
        #endregion

        #region Viariables
        /// <summary>
        /// Reference to the search text box view, held for subclasses; it raises no change
        /// notification.
        /// </summary>
        public TextBox SearchBox { get; set; }

        #endregion

        #region Properties

        string okText { get; set; }

        string cancelText { get; set; }

        string searchString { get; set; }

        bool displayListView { get; set; }

        Xamarin.Forms.Color color { get; set; }

        List<LocationModel> itemSource { get; set; }

        LocationModel selectedItem { get; set; }

        #endregion

        #region Commands

        public Command ClosePopupCommand { get; }

        public Command SelectLocationCommand{ get; }

        #endregion

        #region Methods

        /// <summary>
        /// Empty hooks; without an override the commands and setters above trigger nothing.
        /// </summary>
        public virtual void ClosePoup() 
        { 
        
        }

        public virtual void SelectLocation()
        {

        }

        public virtual void SearchLocation(string address)
        {

        }

        public virtual void SelectAddress()
        { 
        
        }
        #endregion
    }
}
