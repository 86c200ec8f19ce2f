/*
 * Builds a list row holding a single label bound to the item's Name[1], the second entry of its
 * Name indexer. The label sits in a white, square-cornered frame 50 units high and 800 wide.
 */
using Xamarin.Forms;
using SYRINOR.Mobile.Helpers;

namespace SYRINOR.Mobile.GridView
{
    public class PickerView : ViewCell
    {
        public PickerView()
        {
            // The bottom margin of -1 makes each row's border overlap the next row's top border.
            // InputTransparent lets touches pass through the frame.
            var frame = new Frame
            {
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(10, 0, 0, 0),
                HeightRequest = 50,
                WidthRequest = 800,
                BorderColor = Color.FromHex("#f1f1f1"),
                Margin = new Thickness(0, 0, 0, -1),
                InputTransparent = true,
                CornerRadius = 0,
                BackgroundColor = Color.White
            };


            var lblTitle = new Label
            {
                FontSize = LableHelper.Small,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = LableHelper.TextColor
            };
            lblTitle.SetBinding(Label.TextProperty, "Name[1]");

            frame.Content = lblTitle;
            View = frame;
        }
    }
}
