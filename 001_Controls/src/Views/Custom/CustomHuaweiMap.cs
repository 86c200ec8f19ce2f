using System;
using Controls.Interfaces;
using Controls.Views.Custom;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Hauwei
{
    /// <summary>
    /// The map view used on Huawei devices; it holds its own map and raises the IControlMap events
    /// with itself as sender.
    /// </summary>
    public class CustomHuaweiMap : ContentView, IControlMap
    {
        public CustomHuaweiMap()
        {
            var map = new Map();
            Content = map;
            controlMap = new CustomGoogleMap(map);
            controlMap.MapReadyEvent += (sender, e) => MapReadyEvent?.Invoke(this, e);
            controlMap.MapLongClickedEvent += (sender, pin) => MapLongClickedEvent?.Invoke(this, pin);
        }

        public event EventHandler<bool> MapReadyEvent;
        public event EventHandler<Pin> MapLongClickedEvent;

        public double MapHeight => controlMap.MapHeight;

        public bool EnableZoom
        {
            get => controlMap.EnableZoom;
            set => controlMap.EnableZoom = value;
        }

        public void AddPin(Pin pin)
        {
            controlMap.AddPin(pin);
        }

        private readonly CustomGoogleMap controlMap;
    }
}
