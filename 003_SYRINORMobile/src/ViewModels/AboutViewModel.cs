/*
 * Backs an About screen with two tabs, about and licensing, where the licensing tab lists licenses
 * for either the tenant or the portal. Init fills every heading and text through
 * Helpers.ValueHelper.Translate, loads product data and the first license list from AboutLogic,
 * and selects the about and tenant tabs. SwitchCommand and RefreshCommand then drive SwitchLicense
 * and RefreshList, which share SelectedLiceseType to reload LicenseList. WeblinkCommands opens the
 * policy links taken from the product data that Init loaded. Each public property raises Changed
 * after storing its value, so bound views update.
 */
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace SYRINOR.Mobile.ViewModels
{
    /// <summary>
    /// Each bindable property below keeps its value in a private auto-property with the lower camel
    /// case name and raises Changed with its own name after storing it.
    /// </summary>
    public class AboutViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region  Property Binding
        private string heading_About {get;set;}
        public string Heading_About 
        {
            get { return heading_About; }
            set { heading_About = value; Changed(nameof(Heading_About)); }
        }
        private string heading_Licensing { get; set; }
        public string Heading_Licensing 
        {
            get { return heading_Licensing; }
            set { heading_Licensing = value; Changed(nameof(Heading_Licensing)); }
        }

        private string heading_Tenant {get;set;}
        public string Heading_Tenant 
        {
            get { return heading_Tenant; }
            set { heading_Tenant = value; Changed(nameof(Heading_Tenant)); } 
        }

        private string heading_Portal {get;set;}
        public string Heading_Portal 
        {
            get { return heading_Portal; }
            set { heading_Portal = value; Changed(nameof(Heading_Portal)); }
        }

        private string description_About {get;set;}

        public string Description_About 
        {
            get { return description_About; }
            set { description_About = value; Changed(nameof(Description_About)); }
        }

        private string privacyPolicy { get; set; }
        public string PrivacyPolicy
        {
            get { return privacyPolicy; }
            set { privacyPolicy = value;  Changed(nameof(PrivacyPolicy)); }
        }

        private string termsOfUse {get;set;}

        public string TermsOfUse 
        {
            get { return termsOfUse; }
            set { termsOfUse = value; Changed(nameof(TermsOfUse)); }
        }

        private string copyRight { get; set; }
        public string CopyRight 
        { 
            get { return copyRight; }
            set { copyRight = value; Changed(nameof (CopyRight)); }
        }

        private bool showTenant {get; set;}
        /// <summary>
        /// Setting this also sets ShowPortal to the opposite value and swaps the two tab colors, so
        /// the shown tab gets PrimaryColor; for example, false gives ShowPortal true,
        /// ShowPortalColor primary and ShowTenantColor secondary.
        /// </summary>
        public bool ShowTenant 
        {
            get { return showTenant; }
            set
            {
                showTenant = value; Changed(nameof(ShowTenant));
                ShowPortal = !value;
                if (value)
                {
                    ShowTenantColor = Helpers.Colors.PrimaryColor;
                    ShowPortalColor = Helpers.Colors.SecondaryColor;
                    
                }
                else
                {
                    ShowTenantColor = Helpers.Colors.SecondaryColor;
                    ShowPortalColor = Helpers.Colors.PrimaryColor;
                    

                }
            }
        }

        private bool showPortal { get; set; }
        public bool ShowPortal 
        {
            get { return showPortal; }
            set { showPortal = value; Changed(nameof(ShowPortal)); }
        }

        private bool showAboutMenu { get; set; }
        /// <summary>
        /// Works like ShowTenant for the about and licensing tabs: ShowLicenseMenu gets the
        /// opposite value, and the shown tab's color becomes PrimaryColor.
        /// </summary>
        public bool ShowAboutMenu 
        {
            get { return showAboutMenu; }
            set
            {
                showAboutMenu = value; Changed(nameof(ShowAboutMenu));
                ShowLicenseMenu = !value;
                if (value)
                {
                    AboutMenuColor = Helpers.Colors.PrimaryColor;
                    LicenseMenuColor = Helpers.Colors.SecondaryColor;
                }
                else
                {
                    AboutMenuColor = Helpers.Colors.SecondaryColor;
                    LicenseMenuColor = Helpers.Colors.PrimaryColor;
                }
            }
        }
       
        private bool showLicenseMenu { get; set; }
        public bool ShowLicenseMenu 
        {
            get { return showLicenseMenu; }
            set { showLicenseMenu = value; Changed(nameof(ShowLicenseMenu)); }
        }
        private bool isRefreshing { get; set; }
        /// <summary>
        /// RefreshList sets this true for the length of a full reload and false once it ends.
        /// </summary>
        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set { isRefreshing = value; Changed(nameof(IsRefreshing)); }
        }

        private Color showTenantColor { get; set; }
        public Color ShowTenantColor 
        {
            get { return showTenantColor; }
            set { showTenantColor = value; Changed(nameof(ShowTenantColor)); }
        }

        private Color showPortalColor { get; set; }
        public Color ShowPortalColor 
        {
            get { return showPortalColor; }
            set { showPortalColor = value; Changed(nameof(ShowPortalColor)); }
        }

        private Color aboutMenuColor { get; set; }
        public Color AboutMenuColor 
        {
            get { return aboutMenuColor; }
            set { aboutMenuColor = value; Changed(nameof(AboutMenuColor)); }
        }

        private Color licenseMenuColor { get; set; }
        public Color LicenseMenuColor 
        {
            get { return licenseMenuColor; }
            set { licenseMenuColor = value; Changed(nameof(LicenseMenuColor)); }
        }

        /// <summary>
        /// Product data loaded by Init; it stays null until that await completes, and OpenLinks
        /// does nothing while it is null.
        /// </summary>
        private SYRINOR.Core.ViewModels.AboutViewModel AboutViewModelObject { get; set; }

        private List<LicenseListModel> licenseList  { get; set; }
        public List<LicenseListModel> LicenseList 
        {
            get { return licenseList; }
            set { licenseList = value; Changed(nameof(LicenseList)); }
        }


        private Dictionary<bool, string> ValidImage { get; set; }

        /// <summary>
        /// Holds the translated Tenant or Portal heading text rather than a fixed key and is passed
        /// as is to GetLicenseListView, so the list requested follows the current translation of
        /// those words.
        /// </summary>
        private string SelectedLiceseType { get; set; }


        private LicenseListModel selectedModel { get; set; }
        public LicenseListModel SelectedModel 
        { 
            get { return selectedModel; }
            set { selectedModel = value; Changed(nameof(SelectedModel)); }
        }

        private AboutLogic AboutLogic { get; set; }

        private string appVersion { get; set; }
        public string AppVersion 
        {
            get { return appVersion; }
            set { appVersion = value; Changed(nameof(AppVersion)); }
        }
         #endregion

        /// <summary>
        /// The base constructor runs first and creates BackButtonCommand; this one wires the three
        /// commands to their handlers and creates the AboutLogic that Init and RefreshList use.
        /// </summary>
        public AboutViewModel()
        {

            
            this.WeblinkCommands = new Command<string>(OpenLinks);
            this.SwitchCommand = new Command(SwitchLicense);
            this.RefreshCommand = new Command<string>(RefreshList);
            this.AboutLogic = new AboutLogic();







        }

        #region Command Bindings
        public Command<string> WeblinkCommands { get; }
        public Command SwitchCommand { get; }
        public Command<string> RefreshCommand { get; }
        #endregion
        #region Methods


        /// <summary>
        /// Nothing is loaded in the constructor, so this must be called before the links or the
        /// license list are used; the properties fill in as each await completes.
        /// </summary>
        public async void Init()
        {


            AppVersion = VersionTracking.CurrentVersion;

            // Built only once, so repeated Init calls keep the same map from validity to image
            // file name.
            if (ValidImage == null)
            {
                ValidImage = new Dictionary<bool, string>
                {
                    {true, "about_IsValid.png" },
                    {false, "about_IsNotValid.png" }
                };
            }

            AppVersion = VersionTracking.CurrentVersion;
            // Passes false here, while RefreshList passes true on a full refresh.
            AboutViewModelObject = await AboutLogic.GetAboutViewModel(false);
            // Each text is looked up by key in the general section, with its English wording given
            // as the last argument.
            Heading_About = Helpers.ValueHelper
                .Translate("general","About", "About");
            Heading_Licensing = Helpers.ValueHelper
                .Translate("general","Licensing", "Licensing");
            Heading_Tenant = Helpers.ValueHelper
                .Translate("general","Tenant", "Tenant");
            Heading_Portal = Helpers.ValueHelper
                .Translate("general","Portal", "Portal");

            Description_About = Helpers.ValueHelper
                .Translate("general","AboutText", "valnolio is a process automation application designed to support operations management in which people use various methods to discover, model, analyze, measure, improve, optimize, and automate business processes.");

            PrivacyPolicy = Helpers.ValueHelper
                .Translate("general","PrivacyPolicy", "Privacy Policy");
            TermsOfUse = Helpers.ValueHelper
                .Translate("general","TermsOfUse", "Terms of Use");

            if (AboutViewModelObject != null)
            {
                CopyRight = $"{Helpers.ValueHelper.Translate("general", "Version", "Version")} - {AboutViewModelObject.ProductVersion} | "
                            + $"© {DateTime.Now.Year} {AboutViewModelObject.Copyright}";
            }

            // These setters also set ShowPortal, ShowLicenseMenu and all four tab colors, so the
            // screen opens on about with tenant selected.
            ShowTenant = true;
            ShowAboutMenu = true;

            // Matches the tenant tab chosen above, so the first list fits the selected tab.
            SelectedLiceseType = Helpers.ValueHelper
                .Translate("general","Tenant", "Tenant");

            LicenseList = await this.AboutLogic.GetLicenseListView(SelectedLiceseType);
            
            




        }

        /// <summary>
        /// Any type other than privacypolicy, including null, opens the terms of use link; new Uri
        /// throws if the stored link is null or not an absolute URI.
        /// </summary>
        public void OpenLinks(string type)
        {
            if (AboutViewModelObject == null)
            {
                return;
            }
            if (type == "privacypolicy")
            {               
                Launcher.OpenAsync(new Uri(AboutViewModelObject.PrivacyPolicy));
            }
            else
            {
                Launcher.OpenAsync(new Uri(AboutViewModelObject.TermsOfUse));
            }
        }

        /// <summary>
        /// Receives the SwitchCommand parameter: about and licensing only switch tabs, while tenant
        /// and portal switch the license tab, store its translated name and reload the list; any
        /// other value does nothing.
        /// </summary>
        public void SwitchLicense(object type)
        {
            if (type.ToString() == "about")
            {
                this.ShowAboutMenu = true;
            }
            else if(type.ToString() == "licensing")
            {
                this.ShowAboutMenu = false;
            }
            else if(type.ToString() == "tenant")
            {
                this.ShowTenant = true;
                SelectedLiceseType = Helpers.ValueHelper
                    .Translate("general","Tenant", "Tenant");
                // The "_" argument makes RefreshList reload only the list, without the full
                // refresh.
                RefreshList("_");
            }
            else if(type.ToString() == "portal")
            {
                this.ShowTenant = false;
                SelectedLiceseType = Helpers.ValueHelper
                    .Translate("general","Portal", "Portal");
                RefreshList("_");
            }
        }

        /// <summary>
        /// The "_" marker from SwitchLicense reloads only LicenseList for SelectedLiceseType. Any
        /// other value, as sent by RefreshCommand, first reloads product data with true, not
        /// keeping the result here, then reloads the list while IsRefreshing is true.
        /// </summary>
        public async void RefreshList(string type)
        {
            if (type == "_")
            {
                LicenseList = await this.AboutLogic.GetLicenseListView(SelectedLiceseType);
            }
            else
            {
                IsRefreshing = true;
                await AboutLogic.GetAboutViewModel(true);
                LicenseList = await this.AboutLogic.GetLicenseListView(SelectedLiceseType);
                IsRefreshing = false;
            }
        }


        #endregion
    }
}
