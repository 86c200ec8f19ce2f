/*
 * One geocoded place for a map: formatted address, Google Maps position, display colour.
 */
using Controls.ViewModel.Common;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Controls.Models
{
    public class LocationModel
    {
        public string Address { get; set; }   

        public Position Position { get; set; }

        public Xamarin.Forms.Color Color { get; set; }
    }
}
