/*
 * Backs the settings page: it shows the sync options, the API and identity addresses and a
 * page-reload flag, and offers commands that sync offline data and share error logs through
 * SettingsLogic. Several setters do more than notify. SyncAutomatically and ReloadPage copy their
 * value into StaticValues, and AskBeforeSyncing writes to Preferences, so loading these values in
 * Init also writes them back. The two URL properties are read from Preferences but are only held
 * in memory here.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using Lottie.Forms;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace SYRINOR.Mobile.ViewModels
{
    public class SettingsViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Init has no await in its body, so it runs to completion before the commands, layouts and
        /// SettingsLogic are assigned; it must not use any of them.
        /// </summary>
        public SettingsViewModel(StackLayout animLayout, StackLayout menuLayout, AnimationView animationView)
        {
            Init();

            this.SyncNowCommand = new Command(SyncNow);
            this.ShareErrorsCommand = new Command(ShareErrors);

            this.AnimLayout = animLayout;
            this.MenuLayout = menuLayout;
            this.AnimationView = animationView;

            this.SettingsLogic = new SettingsLogic();
        }

        private bool syncAutomatically { get; set; }
        public bool SyncAutomatically
        {
            get => syncAutomatically; set
            {
                this.syncAutomatically = value;
                this.Changed("SyncAutomatically");
                // Copied into StaticValues so that other code reading that static value sees the
                // change immediately.
                StaticValues.SyncAutomatically = value;
            }
        }

        private bool askBeforeSyncing { get; set; }
        public bool AskBeforeSyncing
        {
            get => askBeforeSyncing; set
            {
                this.askBeforeSyncing = value;
                Changed("AskBeforeSyncing");
                // A failed preference write is only logged; the property keeps the new value
                // either way.
                try
                {
                    Preferences.Set(StaticValues.AskBeforeSyncing, value);
                }
                catch(Exception e)
                {
                    Console.WriteLine(e.Message ?? "");
                }
            }
        }

        private string apiUrl { get; set; }
        public string ApiUrl
        {
            get => apiUrl; set
            {
                this.apiUrl = value;
                this.Changed("ApiUrl");
            }
        }

        private string identityUrl { get; set; }
        public string IdentityUrl
        {
            get => identityUrl; set
            {
                this.identityUrl = value;
                this.Changed("IdentityUrl");
            }
        }

        private string syncingProgress { get; set; }
        public string SyncingProgress
        {
            get => syncingProgress; set
            {
                this.syncingProgress = value;
                this.Changed("SyncingProgress");
            }
        }

        /// <summary>
        /// These are handed in by the page and kept for the view model's lifetime.
        /// </summary>
        private StackLayout AnimLayout { get; set; }
        private StackLayout MenuLayout { get; set; }
        private AnimationView AnimationView { get; set; }

        private bool isNotCancelling { get; set; }
        public bool IsNotCancelling
        {
            get => isNotCancelling; set
            {
                this.isNotCancelling = value;
                this.Changed("IsNotCancelling");
                // IsCancelling is kept as the inverse of this property; setting IsCancelling
                // directly does not update this side.
                this.IsCancelling = !value;
            }
        }

        private bool isCancelling { get; set; }
        public bool IsCancelling
        {
            get => isCancelling; set
            {
                this.isCancelling = value;
                this.Changed("IsCancelling");
            }
        }

        private bool reloadPage {get;set;}
        public bool ReloadPage
        {
            get => reloadPage; set
            {
                this.reloadPage = value;
                this.Changed("ReloadPage");
                // As with SyncAutomatically, the flag is mirrored into StaticValues.
                StaticValues.ReloadPage = value;
            }
        }

        private string labelApiUrl { get; set; }
        public string LabelApiUrl
        {
            get => labelApiUrl; set
            {
                this.labelApiUrl = value;
                this.Changed("LabelApiUrl");
            }
        }

        private string labelIdentityUrl { get; set; }
        public string LabelIdentityUrl
        {
            get => labelIdentityUrl; set
            {
                this.labelIdentityUrl = value;
                this.Changed("LabelIdentityUrl");
            }
        }

        private string labelUrlHeading { get; set; }
        public string LabelUrlHeading
        {
            get => labelUrlHeading; set
            {
                this.labelUrlHeading = value;
                this.Changed("LabelUrlHeading");
            }
        }

        private string labelPageHeading { get; set; }
        public string LabelPageHeading
        {
            get => labelPageHeading; set
            {
                this.labelPageHeading = value;
                this.Changed("LabelPageHeading");
            }
        }

        private string labelReload { get; set; }
        public string LabelReload
        {
            get => labelReload; set
            {
                this.labelReload = value;
                this.Changed("LabelReload");
            }
        }

        private string labelTitle { get; set; }
        public string LabelTitle
        {
            get => labelTitle; set
            {
                this.labelTitle = value;
                this.Changed("LabelTitle");
            }
        }

        private string labelSearch { get; set; }
        public string LabelSearch
        {
            get => labelSearch; set
            {
                this.labelSearch = value;
                this.Changed("LabelSearch");
            }
        }
        private string labelBack { get; set; }
        public string LabelBack
        {
            get => labelBack; set
            {
                this.labelBack = value;
                this.Changed("LabelBack");
            }
        }

        private SettingsLogic SettingsLogic { get; set; }
        public Command SyncNowCommand { get; }
        public Command ShareErrorsCommand { get; set; } 

        /// <summary>
        /// The preference keys "IdentityUri" and "ApiUri" fall back to StaticValues defaults when
        /// unset, and AskBeforeSyncing defaults to true. Setting IsNotCancelling to true leaves
        /// IsCancelling false. On an exception, the values after the failing step keep their
        /// defaults.
        /// </summary>
        public async Task Init()
        {
            try
            {
                TranslateText();
                
                this.IdentityUrl = Preferences.Get("IdentityUri", StaticValues.IdentityUri);
                this.ApiUrl = Preferences.Get("ApiUri", StaticValues.ApiUri);
                this.SyncAutomatically = StaticValues.SyncAutomatically;
                this.AskBeforeSyncing = Preferences.Get(StaticValues.AskBeforeSyncing, true);
                this.IsNotCancelling = true;
                this.ReloadPage = StaticValues.ReloadPage;
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }   
        }

        public void SyncNow()
        {
            // The sync is started without being awaited, so the command returns before the sync
            // finishes.
            SettingsLogic.SyncOfflineDataAsync();
        }

        public void TranslateText()
        {
            // Each label takes an optional section, a key and a default given as the third
            // argument.
            this.LabelTitle = ValueHelper.Translate(null, "settings", AppResources.new_NewTransactions);
            this.LabelSearch = ValueHelper.Translate(null, "Search", "Search...");
            this.LabelBack = ValueHelper.Translate(null, "back", "Back");
            this.LabelApiUrl = ValueHelper.Translate(null, "apiUrl", AppResources.url_Api);
            this.LabelIdentityUrl = ValueHelper.Translate(null, "authorityUrl", AppResources.url_Identity);
            this.LabelUrlHeading = ValueHelper.Translate("settings", "urlSettings", AppResources.settings_UrlSettings);
            this.LabelPageHeading = ValueHelper.Translate("settings", "pageSettings", AppResources.settings_Page);
            this.LabelReload = ValueHelper.Translate("settings", "reload", AppResources.settings_ReloadPages);
        }

        /// <summary>
        /// Takes an object so it fits Command's parameter overload; errors from sharing are logged
        /// and go no further.
        /// </summary>
        private async void ShareErrors(object obj)
        {
            try
            {
                await SettingsLogic.ShareErrorsAsync();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
        }
    }
}
