/*
 * Backs a login screen with commands for logging in, verifying settings and enabling developer
 * mode, and with flags the view binds to show or hide controls. Init waits 250 ms, sets
 * ShowSettings and the screen size, and then sets IsActive from the result of LoginLogic.Init.
 * IsNotActive and SettingsLoaderVisible have no store of their own. Each always returns the
 * inverse of its partner, and its setter only raises the notification. Assigning IsActive or
 * SettingsVisible therefore notifies both properties of the pair.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts true, and the constructor assigns it again through IsActive so that both paired
        /// notifications are raised.
        /// </summary>
        private bool isActive { get; set; } = true;       

        public LoginViewModel()
        {
            this.LoginCommand = new Command(this.Login);
            this.ChangeSettingsCommand = new Command(this.ChangeSettings);
            this.EnableDeveloperModeCommand = new Command(this.EnableDeveloperMode);
            this.IsActive = true;
            this.SettingsVisible = true;

            colorNames = new string[] { "BaseColor", "PrimaryColor", "SecondaryColor", "DisabledColor", "SideBarColor"};
            imageSource = string.Empty;
            this.LoginLogic = new LoginLogic();
            this.DeveloperModeLogic = new DeveloperModeLogic();

        }
        public string[] colorNames { get; set; }
        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
                Changed("IsActive");
                IsNotActive = !value;
            }
        }
        public bool IsNotActive
        {
            get
            {
                return !IsActive;
            }
            // The assigned value is ignored. Assigning this property only raises the notification,
            // and the getter keeps deriving the result from IsActive.
            set
            {
                Changed("IsNotActive");
            }
        }

        public bool SettingsVisible { 
            get
            {
                return settingsVisible;
            }
            set
            {
                settingsVisible = value;
                Changed("SettingsVisible");
                SettingsLoaderVisible = !value;
                
            }
        }

        public bool SettingsLoaderVisible
        {
            get
            {
                return !settingsVisible;
            }
            // The value is ignored here too, and the getter reads settingsVisible, so only
            // SettingsVisible changes the result.
            set
            {
                Changed("SettingsLoaderVisible");
            }
        }
        public bool ShowSettings
        {
            get
            {
                return showSettings;
            }
            set
            {
                showSettings = value;
                Changed("ShowSettings");
            }
        }
        public string ImageSource {
            get
            {
                return imageSource;
            }
            set
            {
                imageSource = value;
                Changed("ImageSource");
            }
        }
        public string[] EntryFields
        {
            get
            {
                return entryFields;
            }
            set
            {
                entryFields = value;
                Changed("EntryFields");
            }
        }

        public double WidthRequest
        {
            get
            {
                return widthRequest;
            }
            set
            {
                widthRequest = value;
                Changed("WidthRequest");
            }
        }
        public double HeightRequest
        {
            get
            {
                return heightRequest;
            }
            set
            {
                heightRequest = value;
                Changed("HeightRequest");
            }
        }

        private bool showSettings { get; set; }
        private bool settingsVisible { get; set; }
        private string imageSource { get; set; }     
        private string[] entryFields { get; set; }
        private double widthRequest { get; set; }
        private double heightRequest { get; set; }
        private LoginLogic LoginLogic { get; set; }
        private DeveloperModeLogic DeveloperModeLogic { get; set; }

        public Command LoginCommand { get; }
        public Command ChangeSettingsCommand { get; }
        public Command EnableDeveloperModeCommand { get; }

        

        public async Task Init()
        {
            // The 250 ms wait happens before any property is set, so the first bindings see the
            // constructor's values.
            await MainPageHelper.Wait(250);
            this.ShowSettings = true;
            this.WidthRequest = StaticValues.ScreenWidth;
            this.HeightRequest = StaticValues.ScreenHeight;
            bool result = await LoginLogic.Init();
            this.IsActive = result;
        }

        /// <summary>
        /// IsActive is set true before the 500 ms wait so the view reflects it during the login
        /// call, and it is set false again after LoginAsync returns. As an async void command
        /// handler, an exception here does not reach the Command's caller.
        /// </summary>
        private async void Login()
        {
            this.IsActive = true;            
            await MainPageHelper.Wait(500);
            await this.LoginLogic.LoginAsync();
            this.IsActive = false;
        }

        /// <summary>
        /// SettingsVisible is false while VerifyUrl runs, so SettingsLoaderVisible reads true
        /// during that time. If VerifyUrl throws, the last line is skipped and the pair stays in
        /// that state.
        /// </summary>
        private async void ChangeSettings(object obj)
        {
            this.IsActive = false;
            this.SettingsVisible = false;
            await VisualHelper.VerifyUrl();
            this.SettingsVisible = true;
            
        }

        /// <summary>
        /// Copies LoginLogic.IsLoggingIn into IsActive, which also updates IsNotActive through the
        /// setter.
        /// </summary>
        public void CheckLoginResult()
        {
            this.IsActive = LoginLogic.IsLoggingIn;
        }

        private void EnableDeveloperMode()
        {
            this.DeveloperModeLogic.EnableDeveloperMode();
        }

    }
}
