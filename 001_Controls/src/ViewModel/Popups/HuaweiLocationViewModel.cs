/*
 * Drives a map popup for choosing a location. Typed text is searched after a short wait, and
 * selecting an address fills in a missing position and address and drops a pin on the map. The
 * result goes through the Task from the base class: null on close, or SelectedItem on selection.
 * TrySetResult keeps only the first of these. A position of exactly (0, 0) is treated as unset.
 */
using Controls.Common;
using Controls.Helpers;
using Controls.Interfaces;
using Controls.Models;
using Controls.ViewModelParameters;
using System;
using System.Linq;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Controls.ViewModel.Popups
{
    public class HuaweiLocationViewModel : HuaweiLocationParameter
    {
        public HuaweiLocationViewModel()
        {
            PermissionsLogic = DependencyService.Get<IPermissions>();
            LocationLogic = DependencyService.Get<ILocationLogic>();
        }

        private int Counter { get; set; }

        private IPermissions PermissionsLogic { get; }
        private ILocationLogic LocationLogic { get; }

        public override void ClosePoup()
        {
            base.ClosePoup();
            Task.TrySetResult(null);
        }

        public override void SelectLocation()
        {
            base.SelectLocation();
            Task.TrySetResult(SelectedItem);
        }

        public override async void SearchLocation(string address)
        {
            base.SearchLocation(address);
            // Counter is shared by overlapping searches. A new call restarts it at 2, and every
            // running wait loop decrements the same value, so with overlapping calls the waits
            // don't last exactly two seconds.
            if (Counter > 0)
            {
                Counter = 0;
            }

            // Only text longer than three characters is searched: "abcd" waits and then looks up,
            // while "abc" clears the list.
            if (SearchString.Length > 3)
            {
                Counter = 2;

                while (Counter > 0)
                {
                    await Processor.Delay(1000);
                    Counter--;
                }

                // After the wait, the lookup runs only if address still equals SearchString. A
                // call whose text has since changed drops its lookup and only re-evaluates the
                // list visibility.
                if (address == SearchString)
                {
                    try
                    {
                        // A null result leaves the previous ItemSource in place; errors are only
                        // logged.
                        var list = await LocationLogic.GetLocationModelsFromAddressAsync(SearchString, Color);
                        if (list != null)
                        {
                            ItemSource = list.ToList();
                        }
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

        public override async void SelectAddress()
        {
            base.SelectAddress();
            // An exact (0, 0) position is replaced. With permission, a high-accuracy fix is
            // requested and cancelled after 4 seconds; without permission, a fixed fallback
            // position is used.
            if (SelectedItem.Position.Latitude == 0.0)
            {
                if (SelectedItem.Position.Longitude == 0.0)
                {
                    var status = await PermissionsLogic.GetLocationPermissions();
                    if (status == PermissionStatus.Granted)
                    {
                        try
                        {
                            var tokenSource = new CancellationTokenSource();
                            tokenSource.CancelAfter(4000);
                            var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.High), tokenSource.Token);
                            if (location != null)
                            {
                                SelectedItem.Position = new Position(location.Latitude, location.Longitude);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Location services off or no fix: the position stays unset.
                            Console.WriteLine(ex.Message ?? "");
                        }
                    }
                    else
                    {
                        SelectedItem.Position = new Position(51.528308, -0.3817765);//Default location London
                    }
                }
            }
            // The address is reverse-geocoded from the first placemark only when none is set, as
            // after a long press, which supplies only a position.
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
            // The pin is added even when no fix was obtained; in that case it sits at (0, 0).
            Map.AddPin(new Pin
            {
                Position = SelectedItem.Position,
                Label = string.Empty,
                Type=PinType.SearchResult
            });
        }

        public override void MapReady(object sender, bool e)
        {
            base.MapReady(sender, e);
            // Resolves the initial SelectedItem as soon as the map is ready.
            SelectAddress();
        }

        public override void MapLongClicked(object sender, Xamarin.Forms.GoogleMaps.Pin e)
        {
            base.MapLongClicked(sender, e);
            // Replaces the selection with a model that carries only the pressed position; no
            // address is set here.
            SelectedItem = new LocationModel
            {
                Position = e.Position
            };
        }
    }
}
