/*
 * Builds a selectable list cell. A checkbox bound to IsChecked sits on the left, and twelve labels
 * bound to Name[0] through Name[11] are laid out in three rows of four. The labels alternate
 * between bold and regular, so columns one and three are bold and columns two and four are not.
 */
using Xamarin.Forms;
using SYRINOR.Mobile.Helpers;

namespace SYRINOR.Mobile.GridView
{
    public class SelectorGridView : ViewCell
    {
        public SelectorGridView()
        {
            var frame = new Frame
            {
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(10, 10, 10, 0),
                HeightRequest = 140,
                BorderColor = (Color) Application.Current.Resources["PrimaryColor"],
                Margin = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.White
            };

            var content = new Grid();

            // Only the checkbox column gets a fixed width of 30. Columns one to four are created
            // implicitly when the labels are added to them.
            content.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition {Width = 30}
            };


            var cbSelected = new CheckBox
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Color = (Color) Application.Current.Resources["PrimaryColor"]
            };

            cbSelected.SetBinding(CheckBox.IsCheckedProperty, "IsChecked");
            content.Children.Add(cbSelected);
            // Spanning three rows keeps the checkbox beside all three rows of labels.
            Grid.SetRowSpan(cbSelected, 3);

            var isBold = true;
            var gridIndex = 1;
            var rowCounter = 0;

            for (var i = 0; i < 12; i++)
            {
                var lblTitle = new Label
                {
                    Text = string.Empty,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    FontSize = LableHelper.Small,
                    TextColor = LableHelper.TextColor
                };

                if (isBold)
                    lblTitle.FontAttributes = FontAttributes.Bold;
                isBold = !isBold;
                lblTitle.SetBinding(Label.TextProperty, $"Name[{i}]");
                content.Children.Add(lblTitle, gridIndex, rowCounter);
                gridIndex += 1;

                // Wraps after column four. For example, i=3 lands at column 4, row 0; i=4 starts
                // column 1, row 1; and i=11 ends at column 4, row 2.
                if (gridIndex == 5)
                {
                    gridIndex = 1;
                    rowCounter += 1;
                }
            }

            frame.Content = content;
            View = frame;
        }
    }
}
