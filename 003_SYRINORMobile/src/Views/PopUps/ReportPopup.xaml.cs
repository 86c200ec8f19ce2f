/*
 * Shows a report's data as a table, but only when its report type is 4; for any other type no
 * content is set. The data is serialized and parsed back as a list of rows keyed by column name. A
 * header row is built from the first row's keys, and each data row fills the grid rows below it. A
 * "HIDE_ME" key ends the visible columns, both in the header and in each row. Errors are logged or
 * printed rather than thrown.
 */
using SYRINOR.Core.DTO;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Services.Interfaces;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.PopUps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportPopup : PopupPage
    {
        public ReportPopup(ReportData reportData)
        {
            InitializeComponent();

            ReportData = reportData;

            // Runs after ReportData is assigned because it reads ReportData.ReportTypeId and
            // ReportData.Data.
            Init();
        }

        ReportData ReportData { get; set; }
        List<Dictionary<string, object>> GridData { get; set; }

        private async void Init()
        {
            if (ReportData.ReportTypeId == 4)
            {
                try
                {
                    // Round-tripping through JSON turns Data, whatever its runtime shape, into
                    // rows of name/value pairs. Null Data serializes to "null" and parses to null.
                    // An empty list has no GridData[0]. Either way GetGridHeading throws, the
                    // exception is logged, and nothing is shown.
                    var response = JsonConvert.SerializeObject(ReportData.Data);
                    GridData = JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(response);
                    StackLayout gridList = new StackLayout();
                    // The heading must be built first, since it creates the column definitions
                    // that AssignGridData places cells into.
                    Grid headingGrid = this.GetGridHeading();
                    headingGrid = AssignGridData(headingGrid);
                    gridList.Children.Add(headingGrid);
                    MainScrollView.Content = gridList;
                }
                catch (Exception ex)
                {
                    App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                }
            }
        }

        private Grid AssignGridData(Grid headingGrid)
        {
            // Hands the parsed rows to the file-sharing service before any cells are built; the
            // returned task is not awaited, so rendering goes on.
            App.GetService<IFileSharingService>().ShareFileAsync("reportData", GridData);
            for (int row = 0; row < GridData.Count; row++)
            {
                int column = 0;
                try
                {
                    foreach (var h in GridData[row].Keys)
                    {
                        // Stopping at "HIDE_ME" matches the header's cut-off, so cells line up
                        // with header columns as long as every row lists its keys in the first
                        // row's order.
                        if (h == "HIDE_ME")
                        {
                            break;
                        }

                        try
                        {
                            var itemFrame = new Frame
                            {
                                Padding = new Thickness(10, 0, 0, 0),
                                BorderColor = Colors.PrimaryColor,
                                CornerRadius = 0,
                                BackgroundColor = Color.White,
                                HasShadow = false,
                            };

                            var itemLabel = new Label
                            {
                                HorizontalOptions = LayoutOptions.StartAndExpand,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                Margin = new Thickness(0, 10, 0, 10),
                                TextColor = Colors.PrimaryColor,
                            };

                            // A null value leaves the frame empty, but the frame is still placed
                            // so later cells stay in their columns.
                            if (GridData[row][h] != default)
                            {
                                itemLabel.Text = GridData[row][h].ToString();
                                itemFrame.Content = itemLabel;
                            }

                            // Grid row 0 holds the header, so data row 0 goes to grid row 1, row 1
                            // to grid row 2, and so on.
                            headingGrid.Children.Add(itemFrame, column, row + 1);
                            column++;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message ?? "");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message ?? "");
                }
            }

            return headingGrid;
        }

        private Grid GetGridHeading()
        {
            // Negative spacing makes neighbouring frames overlap by two units, so their borders
            // sit on each other.
            Grid headingGrid = new Grid()
            { ColumnSpacing = -2, RowSpacing = -2, Margin = new Thickness(0, 0, 0, 100), BackgroundColor = Colors.PrimaryColor };

            int column = 0;

            foreach (var firstItem in GridData[0].Keys)
            {
                if (firstItem == "HIDE_ME")
                {
                    break;
                }

                // Each visible column is 170 units wide; three keys before "HIDE_ME" give a
                // 510-unit-wide table.
                headingGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = (double)170 });
                headingGrid.Children.Add(new Frame()
                {
                    Content = new Label
                    {
                        Text = firstItem,
                        FontAttributes = FontAttributes.Bold,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Margin = new Thickness(0, 10, 0, 10),
                        TextColor = Color.White,
                    },
                    Padding = new Thickness(10, 0, 0, 0),
                    BorderColor = Colors.SecondaryColor,
                    BackgroundColor = Colors.PrimaryColor,
                    HasShadow = false
                }, column, 0);
                column++;
            }
            return headingGrid;
        }

        void ClosePopup(object sender, EventArgs e)
        {
            // Removes the popup by its type rather than by this instance.
            App.PopPopup(typeof(ReportPopup));
        }
    }
}
