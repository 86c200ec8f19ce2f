/*
 * Base view model for a map-based location-picker popup, to be subclassed. Text, colour and list
 * properties raise change notifications. Setting SearchString also calls SearchLocation with the
 * new text, and setting a non-null SelectedItem calls SelectAddress. A TaskCompletionSource typed
 * to LocationModel is created per instance so a chosen location can be handed to an awaiting
 * caller. Assigning Map subscribes the MapReady and MapLongClicked hooks to that map's events.
 */
using Controls.Interfaces;
using Controls.Models;
using Controls.ViewModel.Common;
using Controls.Views.Popups;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Controls.ViewModelParameters
{
    public class HuaweiLocationParameter : BaseViewModel
    {
        public HuaweiLocationParameter()
        {
            ClosePopupCommand = new Command(ClosePoup);

            SelectLocationCommand = new Command(SelectLocation);

            // A completion source can be completed only once, so each picking session needs a
            // fresh one.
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

                // Called on every assignment, even of the same or empty text, before the setter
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
                // Assigning an equal colour is dropped without a notification.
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
                // Null is ignored, so clearing a list selection keeps the previous item and does
                // not call SelectAddress; assigning the same item again does call it.
                if (value != null)
                {
                    selectedItem = value;

                    Changed("SelectedItem");

                    SelectAddress();
                }
            }
        }

        public TaskCompletionSource<LocationModel> Task { get; set; }

        public IControlMap Map
        {
            get => map;

            set
            {
                map = value;

                // The hooks are subscribed as method groups, so a subclass's overrides receive the
                // map's ready and long-click events.
                value.MapReadyEvent += MapReady;

                value.MapLongClickedEvent += MapLongClicked;
            }
        }
        #endregion

        #region Properties
        string okText { get; set; }

        string cancelText { get; set; }

        string searchString { get; set; }

        bool displayListView { get; set; }

        Xamarin.Forms.Color color { get; set; }

        List<LocationModel> itemSource { get; set; }

        LocationModel selectedItem { get; set; }

        IControlMap map { get; set; }
        #endregion

        #region Commands

        public Command ClosePopupCommand { get; }

        public Command SelectLocationCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Empty hooks for the commands, setters and map events above; a subclass supplies the
        /// behaviour.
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

        public virtual void MapReady(object sender, Boolean e)
        {

        }

        public virtual void MapLongClicked(object sender, Pin e)
        {

        }

        #endregion
    }
}
