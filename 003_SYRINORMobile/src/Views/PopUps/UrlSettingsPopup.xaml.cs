/*
 * Shows a popup where the user edits, scans or, in developer mode, presets the identity and API
 * addresses, which are kept in Preferences. The constructor loads the stored values, falling back
 * to StaticValues defaults, and wires the buttons to their handlers. Save stores the values only
 * when both fields are valid; otherwise it re-runs validation. Closing completes the optional
 * TaskCompletionSource so an awaiting caller resumes, then removes the popup. A scanned barcode is
 * parsed as JSON into UrlSettingsModel and fills both fields.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.PopUps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UrlSettingsPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        #region Public Properties
        /// <summary>
        /// A caller may set this before showing the popup and await its Task. It is completed with
        /// true when the popup closes through Save or Cancel.
        /// </summary>
        public TaskCompletionSource<bool> TaskCompletionSource { get; set; }
        #endregion

        #region Private Properties

        private Color PrimaryColor { get; set; }
        private Controls.Interfaces.IPopups PopupService { get; }
        #endregion

        public UrlSettingsPopup()
        {
            InitializeComponent();
            PopupService = DependencyService.Get<Controls.Interfaces.IPopups>();

            // These keys must match the ones written in Save. On first run, when nothing is stored
            // yet, the StaticValues defaults are shown.
            IdentityUrl.Value = Preferences.Get("IdentityUri", StaticValues.IdentityUri);
            ApiUrl.Value = Preferences.Get("ApiUri",StaticValues.ApiUri);
            PrimaryColor = (Color)Application.Current.Resources["PrimaryColor"];

            SaveButton.Command = new Command(Save);
            CancelButton.Command = new Command(Cancel);
            BarcodeScanner.Command = new Command(ScanUrlValues);

            Cons.Clicked += But_Clicked;
            Mod.Clicked += But_Clicked;

            if(StaticValues.DeveloperMode)
                DebugGrid.IsVisible = true; 

            // Until the addresses have been verified, the cancel button is hidden, so the user has
            // to close the popup through Save.
            if (!StaticValues.VerifiedUrl)
            {
                Heading.Text = "Please verify website URLs";
                CancelButton.IsVisible = false;
            }
        }

        /// <summary>
        /// Save after link button pressed
        /// </summary>
        private void Save()
        {
            if (IdentityUrl.IsValid && ApiUrl.IsValid)
            {
                Preferences.Set("ApiUri", ApiUrl.Value);
                Preferences.Set("IdentityUri", IdentityUrl.Value);

                StaticValues.VerifiedUrl = true;

                // Cancel is reused here so the saved path also signals the waiting caller and
                // removes the popup.
                Cancel();
            }
            else
            {
                VerifyUris("both");
            }
        }

        /// <summary>
        /// Close pop up page Command
        /// </summary>
        private void Cancel()
        {
            // TrySetResult does not throw if the task was already completed, so closing twice is
            // harmless.
            if (TaskCompletionSource != null)
                TaskCompletionSource.TrySetResult(true);

            StaticValues.VerifiedUrl = true;

            App.PopPopup(typeof(UrlSettingsPopup));
        }

        /// <summary>
        /// Verify Uri's the user enter is correct
        /// </summary>
        /// <param name="type"></param>
        public async void VerifyUris(string type)
        {
            await MainPageHelper.Wait(250);

            if (!IdentityUrl.Value.Contains("http"))
            {
                IdentityUrl.IsValid = false;
            }
            else
                IdentityUrl.IsValid = true;

            if (!ApiUrl.Value.Contains("http"))
            {
                ApiUrl.IsValid = false;
            }
            else
                ApiUrl.IsValid = true;
        }

        /// <summary>
        /// DEV MODE
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void But_Clicked(object sender, EventArgs e)
        {
            // The two buttons are told apart by their displayed text. "cons" selects the first
            // pair of addresses, and any other text selects the second.
            if (((Button)sender).Text == "cons")
            {
                ApiUrl.Value = "https://api-cons.example";
                IdentityUrl.Value = "https://identity-cons.example";
                return;
            }

            ApiUrl.Value = "https://api.hosted.example";
            IdentityUrl.Value = "https://identity.hosted.example";
            return;
        }

        /// <summary>
        /// Handle the url result scanned
        /// </summary>
        /// <param name="model">Uri Model</param>
        public void HandleScanResult(UrlSettingsModel model)
        {
            ApiUrl.Value = model.ApiUri;
            IdentityUrl.Value = model.IdentityUri;
        }

        /// <summary>
        /// Scaned barcode from camera
        /// </summary>
        private async void ScanUrlValues()
        {
            try
            {
                string result = await PopupService.GetBarcodeScannerResultAsync("");

                // A null or empty result means nothing was scanned, so both fields keep their
                // current values.
                if (!string.IsNullOrEmpty(result))
                {
                    try
                    {
                        // The scanned text must be JSON that maps to UrlSettingsModel. If it
                        // cannot be parsed, the exception is swallowed and the fields stay as they
                        // were.
                        UrlSettingsModel values = JsonConvert.DeserializeObject<UrlSettingsModel>(result);
                        HandleScanResult(values);
                    }
                    catch (Exception)
                    {
                        return;
                    }

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Triggered when a URL value changes
        /// </summary>
        /// <param name="value">Changed value</param>
        private void ValueChanged(string value)
        {
            // Both fields are revalidated no matter which value changed.
            VerifyUris(value);
        }
    }
}
