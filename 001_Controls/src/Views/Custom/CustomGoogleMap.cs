using System;
using Controls.Helpers;
using Controls.Interfaces;
using Xamarin.Forms.GoogleMaps;

namespace Controls.Views.Custom
{
    /// <summary>
    ///     Classe che implementa l'interfaccia IControlMap
    /// </summary>
    public class CustomGoogleMap : IControlMap
    {
        public CustomGoogleMap(Map map)
        {
            Map = map;
            // Handlers are attached for the life of the map and never detached.
            Map.MapLongClicked += MapLongClicked;
            Map.SizeChanged += SizeChanged;
        }

        public Map Map { get; }
        public event EventHandler<bool> MapReadyEvent;
        public event EventHandler<Pin> AddPinEvent;
        public event EventHandler<Pin> MapLongClickedEvent;

        /// <summary>
        ///     Gets the map height.
        /// </summary>
        /// <value>The height of the map.</value>
        public double MapHeight => Map.Height;

        /// <summary>
        ///     Gets or sets a value indicating whether the zoom controls of the map are enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool EnableZoom
        {
            get => Map.UiSettings.ZoomControlsEnabled;
            set => Map.UiSettings.ZoomControlsEnabled = value;
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this <see cref="CustomGoogleMap" /> is waiting.
        /// </summary>
        /// <value><c>true</c> if waiting; otherwise, <c>false</c>.</value>
        public bool IsWaiting { get; set; }

        /// <summary>
        ///     Replaces all pins with the given one and moves the map to it.
        /// </summary>
        /// <param name="pin">Pin.</param>
        public void AddPin(Pin pin)
        {
            // Clearing first keeps at most one pin on the map.
            Map.Pins.Clear();
            Map.Pins.Add(pin);
            // Animated move centered on the pin, with a 300 m radius around it.
            Map.MoveToRegion(MapSpan.FromCenterAndRadius(pin.Position, Distance.FromMeters(300)), true);
        }

        /// <summary>
        ///     Maps the long clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The e.</param>
        private void MapLongClicked(object sender, MapLongClickedEventArgs e)
        {
            // The pin is only reported to subscribers; it is not added to the map, so callers must
            // pass it to AddPin.
            MapLongClickedEvent?.Invoke(this, new Pin
            {
                Position = new Position(e.Point.Latitude, e.Point.Longitude),
                Label = string.Empty,
                Type = PinType.Place
            });
        }

        /// <summary>
        ///     Sizes the changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The e.</param>
        private async void SizeChanged(object sender, EventArgs e)
        {
            Console.WriteLine($"{e}");
            // IsWaiting is never reset here, so MapReadyEvent fires at most once unless a caller
            // sets IsWaiting back to false.
            if (!IsWaiting)
            {
                // Set before the await so size changes during the 500 ms delay do not start a
                // second ready signal.
                IsWaiting = true;
                // Waits 500 ms after the first size change before signalling readiness.
                await Processor.Delay(500);
                MapReadyEvent?.Invoke(this, true);
            }
        }
    }
}
