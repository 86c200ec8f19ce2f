/*
 * Cache holder of UserLocation objects keyed by long. Data starts as an empty dictionary, not
 * null.
 */
using SYRINOR.Core.Models;
using System.Collections.Generic;

namespace SYRINOR.Mobile.CacheModels
{
    public class UserLocations
    {
        public UserLocations()
        {
            Data = new Dictionary<long, UserLocation>();
        }

        public Dictionary<long, UserLocation> Data { get; set; }
    }
}
