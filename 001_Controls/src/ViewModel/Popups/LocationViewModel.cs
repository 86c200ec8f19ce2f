/*
 * Drives a map popup for choosing a location and keeps the returned selection in step with
 * asynchronous address lookups. SearchingAddressTask acts as a gate: SelectAddress and
 * MapLongClicked complete it once their reverse geocoding finishes or fails. MapLongClicked first
 * replaces it with a fresh gate. SelectLocation awaits the gate before completing the inherited
 * Task with SelectedItem, while ClosePoup completes Task with null. Searches wait briefly before
 * calling the location service and flag SearchBox as busy during the lookup.
 */
using Controls.Common;
using Controls.Helpers;
using Controls.Interfaces;
using Controls.Models;
using Controls.ViewModelParameters;

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Xamarin.Forms.GoogleMaps;

namespace Controls.ViewModel.Popups
{
    public class LocationViewModel : LocationParameters
    {
        public LocationViewModel()
        {
            PermissionsLogic = Xamarin.Forms.DependencyService.Get<IPermissions>();
            LocationLogic = Xamarin.Forms.DependencyService.Get<ILocationLogic>();
            // The gate starts uncompleted, so SelectLocation waits until a first SelectAddress or
            // long-press lookup completes it.
            SearchingAddressTask = new TaskCompletionSource<bool>();
        }

        private int Counter { get; set; }
       
        private IPermissions PermissionsLogic { get; }
        private ILocationLogic LocationLogic { get; }
        private TaskCompletionSource<bool> SearchingAddressTask { get; set; }
       
        public override void ClosePoup()
        {
            base.ClosePoup();
            Task.TrySetResult(null);
        }

        public override async void SelectLocation()
        {
            base.SelectLocation();
            // If an address lookup is still running, the result is held back until it finishes, so
            // the selection includes its address.
            if (SearchingAddressTask != null)
            {
                if (!SearchingAddressTask.Task.IsCompleted)
                {
                    await SearchingAddressTask.Task;
                }
            }
            // TrySetResult keeps only the first result if close and select both fire.
            Task.TrySetResult(SelectedItem);
        }

        public override async void SearchLocation(string address)
        {
            base.SearchLocation(address);
            try
            {
                // Counter is shared between overlapping calls and each wait loop decrements it.
                // After the wait, only a call whose address still equals SearchString performs the
                // lookup.
                if (Counter > 0)
                {
                    Counter = 0;
                }

                // Texts of four or more characters are searched; shorter ones empty the list.
                if (SearchString.Length > 3)
                {
                    Counter = 2;

                    while (Counter > 0)
                    {
                        await Processor.Delay(1000);
                        Counter--;
                    }
                    if (address == SearchString)
                    {
                        try
                        {
                            // SearchBox is flagged as busy for the duration of the service call.
                            SearchBox.IsSearching = true;
                            var list = await LocationLogic.GetLocationModelsFromAddressAsync(SearchString, Color);
                            if (list != null)
                            {
                                ItemSource = list.ToList();
                            }
                            SearchBox.IsSearching = false;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message ?? "");
                        }
                    }
                }
                else
                {
                    ItemSource = new System.Collections.Generic.List<LocationModel>();
                }

                if (ItemSource.Count > 0)
                {
                    DisaplayListView = true;
                }
                else
                {
                    DisaplayListView = false;
                }
            }
            catch (Exception ex)
            {
                // Failures while waiting or while updating the list are only logged.
                Console.WriteLine(ex.Message ?? "");
            }
        }
        
        public override async void SelectAddress()
        {
            base.SelectAddress();
            try
            {
                // A position of exactly (0, 0) is treated as unset. With location permission, a
                // high-accuracy fix is requested with a 4-second cancellation; otherwise the fixed
                // fallback below is used. If the fix returns null, the position stays (0, 0).
                if (SelectedItem.Position.Latitude == 0.0)
                {
                    if (SelectedItem.Position.Longitude == 0.0)
                    {
                        if (await PermissionsLogic.GetLocationPermissions() == PermissionStatus.Granted)
                        {
                            var tokenSource = new CancellationTokenSource();
                            tokenSource.CancelAfter(4000);

                            var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.High), tokenSource.Token);
                            if (location != null)
                            {
                                SelectedItem.Position = new Position(location.Latitude, location.Longitude);
                            }
                        }
                        else
                        {
                            SelectedItem.Position = new Position(51.528308, -0.3817765);//Default location London
                        }
                    }
                }
                // Only a missing address is reverse-geocoded, using the first placemark.
                if (string.IsNullOrEmpty(SelectedItem.Address))
                {
                    try
                    {
                        var placemarks = await Geocoding.GetPlacemarksAsync(SelectedItem.Position.Latitude, SelectedItem.Position.Longitude);
                        SelectedItem.Address = Permute.PlaceMarkToString(placemarks.FirstOrDefault());
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message ?? "");
                    }
                }

                SearchString = string.Empty;

                // The pin is skipped when no Map is attached.
                Map?.AddPin(new Pin
                {
                    Position = SelectedItem.Position,
                    Label = string.Empty,
                    Type = PinType.SearchResult
                });

                // Completed even when geocoding failed, so SelectLocation does not wait forever;
                // an exception before this point completes it in the catch.
                SearchingAddressTask?.TrySetResult(true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
                SearchingAddressTask?.TrySetResult(true);
            }
        }

        /// <summary>
        /// Runs synchronously and only replaces SelectedItem with a model carrying the popup's
        /// Color and the given position; no address is set.
        /// </summary>
        public void SetMapReadyAsync(Position position)
        {
            SelectedItem = new LocationModel
            {
                Color = Color,
                Position = position
            };
        }

        public async void MapLongClicked(object sender, Pin e)
        {
            // A new gate is installed before awaiting, so a SelectLocation made during this lookup
            // waits for its address.
            SearchingAddressTask = new TaskCompletionSource<bool>();
            try
            {
                // On failure SelectedItem is left unchanged, but the gate is still completed
                // below.
                var placemarks = await Geocoding.GetPlacemarksAsync(e.Position.Latitude, e.Position.Longitude);
                string address = Permute.PlaceMarkToString(placemarks.FirstOrDefault());
                var model = new LocationModel
                {
                    Position = e.Position,
                    Address = address
                };
                SelectedItem = model;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
            SearchingAddressTask.TrySetResult(true);
        }

    }
}
