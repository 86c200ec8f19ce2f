/*
 * Drives a dashboard with three charts whose ChartView controls are passed in by the view. Before
 * Init is called, ContentLayout and Containers must be assigned, because both are used without
 * checks. Init sends the cached user on the "userdata" message, lets LandingLogic set up the
 * content layout and translates the labels. It then loads the charts twice: first with download
 * false and awaited, then with download true and not awaited. Each chart is filled in its own try
 * block, so one failure shows a toast without stopping the others.
 */
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using Microcharts.Forms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lottie.Forms;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels
{
    public class LandingViewModel : BaseViewModel
    {
        public LandingViewModel(ChartView chart1, ChartView chart2, ChartView chart3)
        {
            LandingLogic = new LandingLogic();
            ChartLogic = new ChartLogic();
            Chart1 = chart1;
            Chart2 = chart2;
            Chart3 = chart3;            
        }


        public LandingLogic LandingLogic { get; set; }
        public ChartView Chart1 { get; set; }
        public ChartView Chart2 { get; set; }
        public ChartView Chart3 { get; set; }

        public ChartLogic ChartLogic { get; set; }
        

        /// <summary>
        /// Must hold at least three layouts, one per chart in the same order, and each layout needs
        /// at least three children, because DisplayData indexes positions 1 and 2 directly.
        /// </summary>
        public StackLayout[] Containers { get; set; }
        public StackLayout SyncLayout { get; set; }
        public StackLayout ContentLayout { get; set; }
        public ScrollView ChartLayout { get; set; }

        public AnimationView AnimationView { get; set; }


        private string labelTitle { get; set; }

        public string LabelTitle
        {
            get { return labelTitle; }
            set
            {
                labelTitle = value;
                Changed("LabelTitle");
            }
        }

        public string LabelTransactionsActioned
        {
            get
            {
                return labelTransactionsActioned;
            }
            set
            {
                labelTransactionsActioned = value;
                Changed("LabelTransactionsActioned");
            }
        }

        public string LabelUserActionPerformance
        {
            get
            {
                return labelUserActionPerformance;
            }
            set
            {
                labelUserActionPerformance = value;
                Changed("LabelUserActionPerformance");
            }
        }

        public string LabelMyActions
        {
            get
            {
                return labelMyActions;
            }
            set
            {
                labelMyActions = value;
                Changed("LabelMyActions");
            }
        }
        
        private string labelTransactionsActioned { get; set; }
        private string labelUserActionPerformance { get; set; }        
        private string labelMyActions { get; set; }

        public async Task Init()
        {            
            MessagingCenter.Send<object, User>(this, "userdata", ChartLogic.CacheService.CacheData.User);
            await LandingLogic.Init(this.ContentLayout);
            TranslateTexts();

            await DisplayData(false);
            // This second pass is not awaited, so Init completes before it finishes, and any
            // exception it throws outside its try blocks never reaches Init's caller.
            DisplayData(true);
            
        }

        public void TranslateTexts()
        {
            LabelTitle = ValueHelper.Translate(null, "home", AppResources.menu_Home);
            LabelTransactionsActioned = ValueHelper.Translate("dashboard", "transactions", "Transactions Actioned");
            LabelMyActions = ValueHelper.Translate("dashboard", "actions", "My Actions");
            LabelUserActionPerformance = ValueHelper.Translate("dashboard", "performance", "User Action Performance");

        }

        private async Task DisplayData(bool download)
        {
            // One variable is reused for all three fetches. A failed fetch throws before
            // assignment, so no chart receives another chart's rows.
            List<Dictionary<string, object>> data = null;
            try
            {
                data = await ChartLogic.GetChartDataByIdAsync(StaticValues.UserActionPerformance, download);
                // Each chart passes the names of two fields from its rows. The two true flags are
                // the same for all three charts.
                this.Chart1.Chart.Entries = this.ChartLogic.GenerateChartEntries(data, true, true,
                    "Series1", "Series2");
            } catch (Exception e)
            {
                VisualHelper.Toast($"UserActionPerformance: {e.Message}", "syrinor_icon.png", false, 4);
            }

            // Child 1 is shown and child 2 hidden whether the fetch succeeded or failed. This
            // happens on both passes, so the swap is already done when the download pass runs.
            Containers[0].Children[1].IsVisible = true;
            Containers[0].Children[2].IsVisible = false;

            try
            {
                data = await ChartLogic.GetChartDataByIdAsync(StaticValues.TransactionsActioned, download);
                var v = this.ChartLogic.GenerateChartEntries(data, true, true,
                    "Series", "Labels");
                this.Chart2.Chart.Entries = v;
            }
            catch (Exception e)
            {
                VisualHelper.Toast($"TransactionsActioned: {e.Message}", true);
            }
            Containers[1].Children[1].IsVisible = true;
            Containers[1].Children[2].IsVisible = false;
                       
            try
            {
                data = await ChartLogic.GetChartDataByIdAsync(StaticValues.MyActions, download);
                this.Chart3.Chart.Entries = this.ChartLogic.GenerateChartEntries(data, true, true,
                    "Series2", "MonthLabel");
            }
            catch (Exception e)
            {
                VisualHelper.Toast($"MyActions: {e.Message}", true);
            }
            Containers[2].Children[1].IsVisible = true;
            Containers[2].Children[2].IsVisible = false;
            

        }


    }
}
