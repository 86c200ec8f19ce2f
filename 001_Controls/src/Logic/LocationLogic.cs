/*
 * Turns a free-text address into map-ready LocationModel entries. It forward geocodes the address
 * with Xamarin.Essentials, then reverse geocodes each resulting coordinate into placemarks.
 * GetLocationModelsFromAddressAsync feeds its locations into GetLocationModelFromLocationsAsync,
 * which is also public for callers that already hold Location objects. Every model built in one
 * call carries the colour passed in. Failures are written to the console and yield an empty or
 * partial list rather than an exception.
 */
using Controls.Helpers;
using Controls.Interfaces;
using Controls.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(Controls.Logic.LocationLogic))]

namespace Controls.Logic
{
    public class LocationLogic : ILocationLogic
    {
        public async Task<IEnumerable<LocationModel>> GetLocationModelsFromAddressAsync(string addressString, Xamarin.Forms.Color color)
        {
            // Created before the try so that a geocoding failure still returns an empty list, not
            // null.
            List<LocationModel> locationModels = new List<LocationModel>();

            try
            {
                IEnumerable<Location> locations = await Geocoding.GetLocationsAsync(addressString);

                if (locations != null)
                {
                    IEnumerable<LocationModel> tempLocationModels = await GetLocationModelFromLocationsAsync(locations, color);

                    if (tempLocationModels != null)
                     locationModels = tempLocationModels.ToList();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }

            return locationModels;
        }

        public async Task<IEnumerable<LocationModel>> GetLocationModelFromLocationsAsync(IEnumerable<Location> locations, Xamarin.Forms.Color color)
        {
            // Remembers locations already looked up in this call; an input location equal to one
            // seen earlier is skipped.
            List<Location> existing = new List<Location>();

            List<LocationModel> locationModels = new List<LocationModel>();

            foreach (var location in locations)
            {
                try
                {
                    if (!existing.Contains(location))
                    {
                        existing.Add(location);

                        // Each distinct location costs one reverse-geocoding call, made one after
                        // another because each is awaited before the next starts.
                        IEnumerable<Placemark> placemarks = await Geocoding.GetPlacemarksAsync(location.Latitude, location.Longitude);

                        if (placemarks != null)
                        {
                            foreach (var placemark in placemarks)
                            {
                                // Every placemark of a location gets the input location's
                                // coordinates as its Position; only Address differs between them.
                                LocationModel locationModel = new LocationModel()
                                {
                                    Address = Permute.PlaceMarkToString(placemark),

                                    Position = new Xamarin.Forms.GoogleMaps.Position(location.Latitude, location.Longitude),

                                    Color = color
                                };

                                if (!locationModels.Contains(locationModel))
                                {
                                    locationModels.Add(locationModel);
                                }
                            }

                            continue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An error for one location is logged and the loop continues, so models
                    // already built for other locations stay in the result.
                    Console.WriteLine(ex.Message ?? "");
                }
            }

            return locationModels;
        }
    }
}
