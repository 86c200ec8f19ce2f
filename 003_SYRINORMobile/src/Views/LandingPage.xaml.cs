/*
 * Builds the landing page's three charts with flat placeholder data and hands the chart views,
 * container stacks and layouts to a LandingViewModel, which becomes the binding context. The
 * constructor sizes the charts and then calls the view model's Init.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Interfaces;
using SYRINOR.Mobile.ViewModels;
using Microcharts;
using Microcharts.Forms;

using System.Collections.Generic;
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Entry = Microcharts.Entry;

namespace SYRINOR.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandingPage : ContentPage, ITranslate
    {
        public LandingPage()
        {
            InitializeComponent();
            var colorP = Colors.PrimaryColorSK;
            List<Entry> entries = new List<Entry>();


            // Eight zero-valued entries give a flat placeholder, and all three charts share this
            // one list instance.
            for (int i = 0; i < 8; i++)
            {
                entries.Add(new Entry(0) {Color = colorP });
            }

            Chart1.Chart = new LineChart { Entries = entries, LineMode = LineMode.Straight };
            Chart2.Chart = new BarChart { Entries = entries, };
            Chart3.Chart = new LineChart { Entries = entries, LineMode = LineMode.Spline};


            LandingViewModel = new LandingViewModel(Chart1, Chart2, Chart3);
            LandingViewModel.Containers = new StackLayout[] { Container1, Container2, Container3 };
            LandingViewModel.ChartLayout = ChartLayout;
            LandingViewModel.ContentLayout = ContentLayout;
            BindingContext = LandingViewModel;
            // Main page height 900 gives (900 - 180) / 3 = 240 per chart.
            var height = (Application.Current.MainPage.Height - 180) / 3;
            Chart1.HeightRequest = height;
            Chart2.HeightRequest = height;
            Chart3.HeightRequest = height;
            // Init runs last, after the charts, containers, layouts and binding context are
            // assigned.
            LandingViewModel.Init();
        }

        public LandingViewModel LandingViewModel { get; set; }

        public void TranslateTexts()
        {
            LandingViewModel.TranslateTexts();
        }
    }
}
