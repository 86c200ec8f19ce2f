/*
 * Map control contract that exposes the map height and a zoom switch, raises ready and long-click
 * events, and adds pins.
 */
using System;
using Xamarin.Forms.GoogleMaps;

namespace Controls.Interfaces
{
    public interface IControlMap
    {
        double MapHeight { get; }
        bool EnableZoom { set; get; } 
        event EventHandler<bool> MapReadyEvent;
        event EventHandler<Pin> MapLongClickedEvent;
        void AddPin(Pin pin);
    }
}
