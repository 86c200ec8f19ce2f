/*
 * Shows a popup where the user picks a map location, driven by the LocationViewModel held in
 * BindingContext. The constructor builds a Huawei map when the manufacturer reads "huawei", or
 * otherwise wraps the XAML Map, and hooks both to the same ready and long-click handlers. When the
 * map reports ready, the view model gets the map and the starting position, and callers await the
 * choice through Task.
 */
using Controls.Models;
using Controls.ViewModel.Popups;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
using Controls.Views.Custom;
using Rg.Plugins.Popup.Pages;
using Hauwei;
using Controls.Helpers;

namespace Controls.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationPopup : PopupPage
    {
        public LocationPopup(Color color, string okText, string cancelText, string searchText, Xamarin.Forms.GoogleMaps.Position position)
        {
            InitializeComponent();
            // Lower-casing makes the manufacturer match case-insensitive.
            if (DeviceInfo.Manufacturer.ToLower() == "huawei")
            {
                CustomHuaweiMap map = new CustomHuaweiMap
                {
                    HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                    VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand
                };
                // Only the Huawei map is created here and inserted into MapLayout; the Google
                // branch wraps the Map already declared in XAML.
                this.MapLayout.Content = map;
                map.MapReadyEvent += MapReady;
                map.MapLongClickedEvent += LocationViewModel.MapLongClicked;
            }
            else
            {
                CustomGoogleMap map = new CustomGoogleMap(this.Map);
                map.MapReadyEvent += MapReady;
                map.MapLongClickedEvent += LocationViewModel.MapLongClicked;
            }

            TextBox.NormalColor = color;
            LocationViewModel.Color = color;
            // The starting selection is the passed-in position, before any long-click changes it.
            LocationViewModel.SelectedItem = new LocationModel { Position = position };
            TextBox.PlaceHolder = searchText;
            LocationViewModel.CancelText = cancelText;
            LocationViewModel.OkText = okText;
            LocationViewModel.SearchBox = TextBox;
            this.Position = position;
            // Init is async void, so the constructor returns before sizing finishes.
            Init();
        }
        private async void Init()
        {
            // Polls every 200 ms until layout reports a width of at least 300.
            while (Width < 300)
            {
                await Processor.Delay(200);
            }
            if (Width > 300)
            {
                // Takes 200 units off the page height for the surrounding rows; a height of 800
                // gives a map row of 600.
                double height = Height - 65 - 65 - 70;
                MapHeight.Height = new Xamarin.Forms.GridLength(height);
            }
        }
        public TaskCompletionSource<LocationModel> Task => LocationViewModel.Task;
        private LocationViewModel LocationViewModel => (LocationViewModel)BindingContext;
        private Position Position { get; }
        void SearchValueChanged(string value)
        {
            LocationViewModel.SearchString = value;
        }
        private void MapReady(object sender, bool e)
        {
            // This is an exact type check, so any other sender is cast to CustomGoogleMap.
            if (sender.GetType() == typeof(CustomHuaweiMap))
            {
                var map = (CustomHuaweiMap)sender;
                LocationViewModel.Map = map;
            }
            else
            {
                var map = (CustomGoogleMap)sender;
                LocationViewModel.Map = map;
            }
            // Not awaited; the handler returns while the view model sets up the map.
            LocationViewModel.SetMapReadyAsync(this.Position);
        }
    }
}
