/*
 * Shows a location on a map whose control depends on the device maker: Huawei devices get a
 * CustomHuaweiMap built in code and placed in MapFrame, and others get a CustomGoogleMap wrapping
 * the Map element from the XAML. Both maps report readiness through MapReadyEvent, and MapReady
 * passes the map to the view model. Every public property reads and writes the view model held in
 * BindingContext, so that context must be a LocationViewerViewModel before any of them is used.
 */
using Controls.Models;
using Controls.ViewModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Controls.Common;
using System;
using Hauwei;
using Controls.Views.Custom;
using Controls.Views.Common;

namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationViewer : ControlView
    {
        public LocationViewer()
        {
            InitializeComponent();
            Init();

            // Lowercasing makes the match case-insensitive, so "HUAWEI" and "Huawei" both take
            // this branch.
            if (DeviceInfo.Manufacturer.ToLower() == "huawei")
            {
                CustomHuaweiMap map = new CustomHuaweiMap { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
                MapFrame.Content = map;
                map.MapReadyEvent += MapReady;
                map.EnableZoom = false;
            }
            else 
            {
                CustomGoogleMap map = new CustomGoogleMap(Map);
                map.MapReadyEvent+= MapReady;
            }
        }

        public bool ValueIsAddress
        {
            get => LocationViewerViewModel.ValueIsAddress; set => LocationViewerViewModel.ValueIsAddress = value;
        }

        public bool ShowMap
        {
            get => LocationViewerViewModel.ShowMap; set => LocationViewerViewModel.ShowMap = value;
        }

        public string PopupSelectLocationText
        {
            get => LocationViewerViewModel.PopupSelectLocationText; set => LocationViewerViewModel.PopupSelectLocationText = value;
        }

        public string PopupCancelText
        {
            get => LocationViewerViewModel.PopupCancelText; set => LocationViewerViewModel.PopupCancelText = value;
        }

        public string PopupSearchText
        {
            get => LocationViewerViewModel.PopupSearchText; set => LocationViewerViewModel.PopupSearchText = value;
        }

        public LocationModel LocationModel
        {
            get => LocationViewerViewModel.LocationModel; set => LocationViewerViewModel.LocationModel = value;
        }

        /// <summary>
        /// The cast runs on every access, so a BindingContext of another type throws
        /// InvalidCastException.
        /// </summary>
        LocationViewerViewModel LocationViewerViewModel {get => (LocationViewerViewModel)BindingContext;}
        public void SetMapLocation(LocationModel locationModel)
        {
            LocationViewerViewModel.LocationModel = locationModel;
           
        }

        void MapReady(object sender, bool e)
        {
            // This matches the exact runtime type, so any other sender, including a subclass of
            // CustomHuaweiMap, goes to the else branch and is cast to CustomGoogleMap.
            if (sender.GetType() == typeof(CustomHuaweiMap))
            {
                var map = (CustomHuaweiMap)sender;

                LocationViewerViewModel.Map = map;
                LocationViewerViewModel.SetMapReadyAsync(sender, e);
            }
            else
            {
                var map = (CustomGoogleMap)sender;
                LocationViewerViewModel.Map = map;
                LocationViewerViewModel.SetMapReadyAsync(sender, e);
            }

            // Setting opacity to zero hides MapGrid's second child but leaves its layout space in
            // place, and nothing here makes it visible again.
            if (!LocationViewerViewModel.ShowMap)
            {
                MapGrid.Children[1].Opacity = 0;
            }
        }
    }
}
