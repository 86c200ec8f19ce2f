/*
 * Draws the leading cell of a grid row. For header rows it shows a "+" cell that passes "Add" to
 * AddCommand when tapped. HighLight flashes the cell's frame from the primary colour to white.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SYRINOR.Mobile.Helpers;

namespace SYRINOR.Mobile.Views.MFGrid
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MFGridFirstColumn : ContentView
    {
        public MFGridFirstColumn(bool isHeader, Command AddCommand = null,bool canAddRow = true)
        {
            InitializeComponent();
            if(isHeader == true)
            {
                Label label = new Label();
                label.Text = "+";
                label.TextColor = Color.White;
                label.InputTransparent = true;
                label.HorizontalOptions = LayoutOptions.CenterAndExpand;
                label.VerticalOptions = LayoutOptions.CenterAndExpand;
                Frame.BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryColor"];
                Frame.BorderColor = Color.Black;
                Frame.Content = label;

                // Gray only marks adding as unavailable; the tap below is still attached whenever
                // AddCommand is given.
                if(canAddRow == false)
                {
                    Frame.BackgroundColor = Color.Gray;
                }
                if (AddCommand != null)
                {
                    // Existing recognizers are removed so this tap is the only one.
                    if (Frame.GestureRecognizers.Any())
                    {
                        Frame.GestureRecognizers.Clear();
                    }
                    TapGestureRecognizer tap = new TapGestureRecognizer();
                    tap.NumberOfTapsRequired = 1;
                    tap.Command = AddCommand;
                    tap.CommandParameter = "Add";
                    Frame.GestureRecognizers.Add(tap);
                }
            }
        }

        public async Task HighLight()
        {
            Color color = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryColor"];
            Frame.BackgroundColor = color;
            // The same colour at half opacity (alpha 0.5 on a 0–1 scale) is passed with white and
            // 1000 to VisualHelper.ColorTo, and each colour it reports is applied to the frame.
            Color to = Color.FromRgba(color.R, color.G, color.B, .5);
            await VisualHelper.ColorTo(Frame, to, Color.White, (c) => { Frame.BackgroundColor = c; }, 1000, null);
        }
    }
}
