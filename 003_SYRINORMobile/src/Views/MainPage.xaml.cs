/*
 * Hosts the app's master-detail shell and drives offline-data synchronisation. The menu page's
 * view model is handed to a MainLogic instance, which resolves named pages that NavigateFromMenu
 * places in the detail pane. SyncOfflineDataAsync runs a fixed sequence of sync steps and checks
 * SyncLogic.CancelSyncing before each one. Meanwhile, a sync bar placed in ContentLayout shows
 * progress and offers a tap target that sets that flag. IsSyncing is shared state: it stops a
 * second sync from starting, and it makes a newly assigned ContentLayout rebuild the bar so a
 * running sync stays visible.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.ViewModels;
using Lottie.Forms;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(false)]
    public partial class MainPage : MasterDetailPage
    {
        public MainPage(string page = null)
        {
            InitializeComponent();
            // The command is created before Init runs because BuildSyncBar wires it to the cancel
            // image.
            CancelSyncCommand = new Command(CancelSync);
            // Init is async void, so the constructor returns before MainLogic.Init and any
            // requested navigation have finished, although MainLogic itself is assigned before the
            // first await.
            Init(page);
        }

        #region Properties

        public MainLogic MainLogic { get; set; }
        /// <summary>
        /// Assigning a layout while a sync is running adds a fresh sync bar to it; assigning a
        /// layout when no sync is running just stores it.
        /// </summary>
        public StackLayout ContentLayout { get { return contentLayout; } set { contentLayout = value; if (value != null && IsSyncing) { BuildSyncBar(); } } }
        private StackLayout contentLayout { get; set; }
        private bool IsSyncing { get; set; }
        public Label SyncLabel { get; set; }
        public Image CancelSyncImage { get; set; }
        #endregion

        #region Methods
        private async void Init(string page = null)
        {
            // Makes this page the application's root if it isn't already.
            if (Application.Current.MainPage != this)
            {
                Application.Current.MainPage = this;
            }

            MasterBehavior = MasterBehavior.SplitOnPortrait;

            MainLogic = new MainLogic((MenuViewModel)MenuPage.BindingContext);
            await MainLogic.Init();


            // Navigation happens only when a non-empty page name was passed.
            if (!string.IsNullOrEmpty(page))
            {
                await NavigateFromMenu(page);
            }
        }

        private Command CancelSyncCommand { get; }
        public async Task NavigateFromMenu(string navigationPage)
        {
            try
            {
                // The toast is only a warning, and navigation still goes ahead without internet.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    VisualHelper.Toast(ValueHelper.Translate("toast", "noInternet", AppResources.toast_NoInternet), "nointernet.png", false, 4);
                }
                var page = await MainLogic.GetNavigationPage(navigationPage);

                if (page != null)
                {
                    // The title comes from the menu item whose NavigationPage equals the requested
                    // name.
                    page.Title = MainLogic.MenuViewModel.NavigationItems.Find(item => item.NavigationPage == navigationPage).Title;

                    // The detail is replaced only when the resolved page differs from the current
                    // one. On Android, this is followed by a 100 ms wait.
                    if (page != null && page != Detail)
                    {
                        Detail = page;
                        if (Device.RuntimePlatform == Device.Android)
                        {
                            await MainPageHelper.Wait(100);
                        }
                    }

                    // The menu closes even when the requested page was already showing.
                    IsPresented = false;
                }
            }
            catch (Exception e)
            {
                // Failures are only written to the console, so the returned task still completes
                // normally.
                Console.WriteLine(e.Message ?? "");
            }
        }


        public async void Back()
        {
            await NavigateFromMenu("LandingPage");
        }

        /// <summary>
        /// Evaluate the JavaScript of the current webview.
        /// </summary>
        /// <param name="calculation">Javascript that needs to be calculated</param>
        /// <returns>Sting value of the JavaScript return</returns>
        public async Task<string> EvaluateJavaScript(string calculation)
        {
            // A null or empty script returns "true" without touching the WebView.
            return string.IsNullOrEmpty(calculation) ? "true" : await MainLogic.MenuViewModel.WebView.EvaluateJavaScriptAsync(calculation);
        }

        /// <summary>
        /// The bar is appended to ContentLayout, and SyncOfflineDataAsync assumes it sits at index
        /// 0. Each build replaces SyncLabel and CancelSyncImage, so later label updates and
        /// CancelSync act on the newest bar.
        /// </summary>
        public void BuildSyncBar()
        {
            if (ContentLayout != null)
            {
                var stackLayout = new StackLayout
                {
                    BackgroundColor = Colors.SecondaryColor,
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0, 10, 0, 10)
                };
                stackLayout.Children.Add(new Frame()
                {
                    HeightRequest = 60,
                    WidthRequest = 60,
                    Padding = -5,
                    Margin = new Thickness(20, 0, 0, 0),
                    BackgroundColor = Color.Transparent,
                    BorderColor = Color.Transparent,
                    HasShadow = false,
                    Content = new AnimationView
                    {
                        Animation = "SyncingApp.json",
                        Loop = true,
                        IsPlaying = true,
                        HeightRequest = 150,
                        WidthRequest = 150
                    }
                });

                stackLayout.Children.Add(SyncLabel = new Label { Text = MainLogic.SyncLogic.SyncingProgress, FontSize = LableHelper.Body, TextColor = Color.White, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.Center });

                CancelSyncImage = new Image
                {
                    Source = "about_IsNotValid.png",
                    HeightRequest = 20,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                // Tapping the image runs CancelSyncCommand, which calls CancelSync.
                GuestureHelper.GetSetTapGuestureRecognizer(CancelSyncImage, CancelSyncCommand, string.Empty);

                stackLayout.Children.Add(CancelSyncImage);

                ContentLayout.Children.Add(stackLayout);
            }
        }

        public async void SyncOfflineDataAsync()
        {

            if (!IsSyncing)
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    IsSyncing = true;

                    // A bar is built only when the layout is empty; otherwise the existing bar,
                    // for example one added by the ContentLayout setter, is reused.
                    if (ContentLayout.Children.Count < 1)
                    {
                        BuildSyncBar();

                        SyncLabel.Text = "Getting things ready...";
                        var item = ContentLayout.Children[0];
                        // The bar starts collapsed at zero height and bounces open over 1000 ms.
                        item.ScaleY = 0;
                        await item.ScaleYTo(1, 1000, Easing.BounceOut);
                    }
                    else
                    {
                        SyncLabel.Text = "Getting things ready...";
                    }

                    // After Init, each of the four steps runs only while CancelSyncing is false,
                    // so a cancel lets the current step finish and skips the rest.
                    await MainLogic.SyncLogic.Init();

                    //Sync Transactions
                    if (!MainLogic.SyncLogic.CancelSyncing)
                    {
                        await MainLogic.SyncLogic.SyncTransactionSaveRequests();
                    }
                    if (!MainLogic.SyncLogic.CancelSyncing)
                        await MainLogic.SyncLogic.SyncTransactionViewModels();

                    //Sync Workflows
                    if (!MainLogic.SyncLogic.CancelSyncing)
                        await MainLogic.SyncLogic.SyncRoutingSaveRequest();
                    if (!MainLogic.SyncLogic.CancelSyncing)
                        await MainLogic.SyncLogic.SyncWorkflowViewModels();
                    //Hide SyncBar
                    var stack = ContentLayout.Children[0];
                    // The bar collapses over 1000 ms before the first child is removed.
                    await stack.ScaleYTo(0, 1000, Easing.BounceIn);
                    ContentLayout.Children.RemoveAt(0);

                    // The flag is reset so the next sync isn't skipped, and IsSyncing is cleared
                    // last so a new sync can start.
                    MainLogic.SyncLogic.CancelSyncing = false;
                    IsSyncing = false;
                }
                else
                {
                    // When offline, IsSyncing is left false and nothing is built.
                    VisualHelper.Toast(ValueHelper.Translate("toast", "noInternet", AppResources.toast_NoInternet), "nointernet.png", false, 4);
                }
            }
        }

        /// <summary>
        /// Cancelling only sets the flag, so the work stops at the next step boundary. The image is
        /// hidden and the label shows "Canceling..." until the bar is removed.
        /// </summary>
        private void CancelSync(object obj)
        {
            MainLogic.SyncLogic.CancelSyncing = true;
            CancelSyncImage.IsVisible = false;
            SyncLabel.Text = "Canceling...";
        }
        #endregion
    }
}
