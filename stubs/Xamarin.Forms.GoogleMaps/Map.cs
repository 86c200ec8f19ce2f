// Stand-in for the Xamarin.Forms.GoogleMaps package (not served here): a map view that keeps its pins and draws nothing; the host's screen hands it a long press at a position.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.GoogleMaps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public struct Distance
    {
        Distance(double meters) => Meters = meters;

        public double Meters { get; }

        public static Distance FromMeters(double meters) => new Distance(meters);
    }

    public class MapSpan
    {
        MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        public Position Center { get; }
        public Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }

    public enum PinType { Place, SearchResult }

    public class Pin
    {
        public Position Position { get; set; }
        public string Label { get; set; }
        public PinType Type { get; set; }
    }

    public class UiSettings
    {
        public bool ZoomControlsEnabled { get; set; }
    }

    public class MapLongClickedEventArgs : EventArgs
    {
        public MapLongClickedEventArgs(Position point) => Point = point;

        public Position Point { get; }
    }

    public class Map : View
    {
        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public UiSettings UiSettings { get; } = new UiSettings();

        public event EventHandler<MapLongClickedEventArgs> MapLongClicked;

        // A finger held on the map at that point.
        public void SendMapLongClicked(Position point) => MapLongClicked?.Invoke(this, new MapLongClickedEventArgs(point));

        /// <summary>
        /// MoveToRegion does nothing in this stub, unlike Xamarin.Forms.GoogleMaps, where it moves
        /// the map's camera to the given span.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan, bool animate = true)
        {
        }
    }
}
