/*
 * Keeps a location field's Value and its LocationModel in step in both directions. Setting
 * LocationModel pins the location and writes it into Value. DisplayValue works the other way: it
 * parses coordinates, or looks up an address through ILocationLogic. It assigns the backing field,
 * so Value is not written again. SearchLocation gets a location from the map popup, with IsLoading
 * blocking a second popup. PinLocation pins only once Map is set, and SetMapReadyAsync pins again
 * when the map is ready.
 */
using System;
using System.Linq;
using Controls.Helpers;
using Controls.Interfaces;
using Controls.Models;
using Controls.ViewModel.Common;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Controls.ViewModel
{
    /// <summary>
    /// View model for a location field with an optional map. Value holds the address when
    /// ValueIsAddress is set, otherwise "latitude longitude"; a tap opens the location popup.
    /// </summary>
    public class LocationViewerViewModel : ControlBaseViewModel
    {
        public LocationViewerViewModel()
        {
            this.SearchLocationCommand = new Command(this.SearchLocation);
            // Starting with a model means Position and Address can be read without a null check.
            this.locationModel = new LocationModel();
            this.PopupSelectLocationText = "Select location";
            this.PopupCancelText = "Cancel";
            this.PopupSearchText = "Search";
            this.ShowMap = true;
        }

        public bool ValueIsAddress { get; set; }

        /// <summary>
        /// The map row is 300 high while shown and collapsed otherwise.
        /// </summary>
        public bool ShowMap
        {
            get => this.showMap;
            set
            {
                this.showMap = value;
                Changed();
                // ViewHeight is always 60 more than MapHeight: 360 with the map and 60 without.
                this.MapHeight = new GridLength(value ? 300 : 0);
                this.ViewHeight = new GridLength(value ? 360 : 60);
            }
        }

        public GridLength MapHeight
        {
            get => this.mapHeight;
            set
            {
                this.mapHeight = value;
                Changed();
            }
        }

        public GridLength ViewHeight
        {
            get => this.viewHeight;
            set
            {
                this.viewHeight = value;
                Changed();
            }
        }

        public bool IsLoading
        {
            get => this.isLoading;
            set
            {
                this.isLoading = value;
                Changed();
                Changed(nameof(IsNotLoading));
            }
        }

        public bool IsNotLoading => !this.IsLoading;

        public string PopupSelectLocationText { get; set; }
        public string PopupCancelText { get; set; }
        public string PopupSearchText { get; set; }

        /// <summary>
        /// Setting a location pins it on the map and writes it into Value.
        /// </summary>
        public LocationModel LocationModel
        {
            get => this.locationModel;
            set
            {
                // Null becomes an empty model, so the backing field never holds null.
                this.locationModel = value ?? new LocationModel();
                Changed();
                this.PinLocation();
                // With ValueIsAddress off, a location at 12.5, 4.25 gives Value "12.5 4.25",
                // written with the current culture's number format.
                this.Value = this.ValueIsAddress
                    ? this.locationModel.Address
                    : $"{this.locationModel.Position.Latitude} {this.locationModel.Position.Longitude}";
            }
        }

        public IControlMap Map { get; set; }

        public Command SearchLocationCommand { get; }

        private bool showMap { get; set; }
        private GridLength mapHeight { get; set; }
        private GridLength viewHeight { get; set; }
        private bool isLoading { get; set; }
        private LocationModel locationModel { get; set; }

        /// <summary>
        /// Its signature fits EventHandler&lt;bool&gt;, so it can handle the map's ready event. It
        /// pins the current location again once the map can show it.
        /// </summary>
        public void SetMapReadyAsync(object sender, bool e)
        {
            this.PinLocation();
        }

        /// <summary>
        /// A Value that is not the current location is read as an address (looked up) or as
        /// coordinates.
        /// </summary>
        public override async void DisplayValue()
        {
            // The base call runs on every path, before the early return and before any await.
            base.DisplayValue();
            string current = this.ValueIsAddress
                ? this.locationModel.Address
                : $"{this.locationModel.Position.Latitude} {this.locationModel.Position.Longitude}";
            // A Value that LocationModel just wrote matches here, so it is not parsed again.
            if (string.IsNullOrEmpty(this.Value) || this.Value == current)
            {
                return;
            }
            if (!this.ValueIsAddress)
            {
                // The backing field is set rather than the property, so Value keeps the text as
                // typed. The model has no Address, so the pin label is empty.
                this.locationModel = new LocationModel { Position = Permute.StringToPosition(this.Value), Color = this.NormalColor };
                this.PinLocation();
                return;
            }
            string address = this.Value;
            try
            {
                var found = await Xamarin.Forms.DependencyService.Get<ILocationLogic>().GetLocationModelsFromAddressAsync(address, this.NormalColor);
                // Value can change while the lookup is awaited, so a stale result is dropped
                // rather than replacing a newer address.
                if (this.Value == address)
                {
                    this.locationModel = found.FirstOrDefault() ?? new LocationModel();
                    // Keeping the typed address makes the comparison above match on the next call.
                    // If nothing was found, the empty model keeps the address but gets no pin when
                    // its position is 0, 0.
                    this.locationModel.Address = address;
                    this.PinLocation();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
        }

        private void PinLocation()
        {
            // A position of exactly 0, 0 counts as no location and is never pinned.
            if (this.locationModel.Position.Latitude != 0 || this.locationModel.Position.Longitude != 0)
            {
                this.Map?.AddPin(new Pin
                {
                    Position = this.locationModel.Position,
                    Label = this.locationModel.Address ?? string.Empty,
                    Type = PinType.Place
                });
            }
        }

        /// <summary>
        /// A cancelled popup gives null and leaves the location as it was.
        /// </summary>
        private async void SearchLocation()
        {
            if (this.IsReadOnly || this.IsLoading)
            {
                return;
            }
            this.IsLoading = true;
            try
            {
                LocationModel result = await this.PopupLogic.GetMapResultAsync(this.NormalColor, this.PopupSelectLocationText, this.PopupCancelText, this.PopupSearchText, this.locationModel.Position);
                if (result != null)
                {
                    // The property is used so the pin and Value follow the result.
                    this.LocationModel = result;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
            // This is reached after a caught failure too, so the search can be used again.
            this.IsLoading = false;
        }
    }
}
