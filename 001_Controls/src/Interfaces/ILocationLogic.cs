/*
 * Asynchronously turns an address string, or a set of Essentials locations, into location models
 * that each carry the given color.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Controls.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Controls.Interfaces
{
    public interface ILocationLogic
    {
        Task<IEnumerable<LocationModel>> GetLocationModelsFromAddressAsync(string addressString, Color color);
        Task<IEnumerable<LocationModel>> GetLocationModelFromLocationsAsync(IEnumerable<Location> locations, Color color);
    }
}
