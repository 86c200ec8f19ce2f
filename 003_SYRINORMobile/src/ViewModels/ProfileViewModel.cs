/*
 * Backs the profile page: it loads the current user, the language list, theme colors, profile
 * picture and signature into bindable state, lets the user edit them, and passes the result to
 * ProfileLogic for saving. Init fills the page and then clears ProfileLogic.DidChange. The color
 * commands work in pairs: DisplayColorPicker records which color slot is being edited, and
 * SelectColor applies EditedColor and rebuilds the ThemeColors string. Picture and signature
 * choices only update ProfilePictureSrc and SignatureSrc, and SaveChanges later hands these on
 * together with UserData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models.DropDownModels;
using SYRINOR.Mobile.ViewModels.Parameters;
using SYRINOR.Mobile.Views.PopUps;
using SYRINOR.Mobile.Views.ViewCells;
using Controls.Models;
using Controls.Models.Interfaces;
using Controls.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Preferences = Xamarin.Essentials.Preferences;

namespace SYRINOR.Mobile.ViewModels
{
    public class ProfileViewModel : ProfileViewModelParameters
    {
        /// <summary>
        /// The constructor only wires the commands; no data is loaded until Init runs.
        /// </summary>
        public ProfileViewModel()
        {
            PickColorCommand = new Command(DisplayColorPicker);
            SaveChangesCommand = new Command(SaveChanges);
            ChooseProfilePictureCommand = new Command(ChooseProfilePicture);
            SelectColorCommand = new Command(SelectColor);
            AssignSignatureCommand = new Command(AssignSignature);
            AboutCommand = new Command(About);

            ProfileLogic = new ProfileLogic();
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it and any exception is only logged by the
        /// catch. ShowMain is set true as soon as UserData is assigned, before translation and the
        /// media lookups finish.
        /// </summary>
        public async void Init(bool resetUser = false)
        {
            try
            {
                // hide main view, while it gets ready
                ShowMain = false;

                //  set style and colors
                this.BaseColor = Colors.BaseColor;
                this.PrimaryColor = Colors.PrimaryColor;
                this.SecondaryColor = Colors.SecondaryColor;
                this.DisabledColor = Colors.DisabledColor;
                this.SideBarColor = Colors.SideBarColor;

                // get source from location and asign to sync
                ProfilePictureSrc = StaticValues.ProfilePictureSource;
                SignatureSrc = StaticValues.SignatureSource;

                // get language options
                LanguageOptions = await ProfileLogic.GetAllLanguagesAsync();

                // get user
                var langauge = LanguageOptions.Find(x => x.LanguageId == ProfileLogic.User.Language.LanguageId);
                if(langauge != null)
                {
                    ProfileLogic.User.Language = langauge;
                }

                UserData = ProfileLogic.User;

                // enable main view
                ShowMain = true;

                //translate
                TranslateTexts();

                // change sets back to false
                ProfileLogic.DidChange = false;

                // set entries not connected to the viewmodel
                this.DropDown.Value = ProfileLogic.User.Language.LanguageName;

                // get media files
                var profilePicture = await ProfileLogic.GetProfilePictureSource();
                // When no picture is stored, the source falls back to the default that was already
                // assigned at the start of Init.
                if (profilePicture.Exists)
                {
                    ProfilePictureSrc = profilePicture.FilePath;
                }
                else
                {
                    ProfilePictureSrc = StaticValues.ProfilePictureSource;
                }

                var signature = await ProfileLogic.GetSignatureSource();
                // The signature control receives the media file id, not a path; with no stored
                // signature it keeps its existing value.
                if (signature.Exists)
                {
                    this.Signature.Value = signature.MediaFileId;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
        }

        /// <summary>
        /// The command parameter is compared by its string form, so only the text "true" saves; any
        /// other value sends the ReloadApp message for the profile page instead. During the awaited
        /// save the button is hidden and the indicator shown, and the app style is reapplied from
        /// UserData only after the save completes.
        /// </summary>
        public async void SaveChanges(object str)
        {
            if(str.ToString() == "true")
            {
                // make save button invisible and enable activity indicator
                this.SaveButtonVisibile = false;
                this.ActivityIndicatorVisibile = true;

                // updates user information
                await ProfileLogic.SaveUserChanges(this.UserData, this.ProfilePictureSrc, this.SignatureSrc);
                
                // disable activitiy indicator and enable save button
                this.SaveButtonVisibile = true;
                this.ActivityIndicatorVisibile = false;
                
                MainPageHelper.SetAppStyle(UserData, "ProfilePage");
            }
            else
            {
                MessagingCenter.Send<object, string>(this, StaticValues.ReloadApp, "ProfilePage");
            }
        }

        /// <summary>
        /// Applies EditedColor to the slot that DisplayColorPicker stored in SelectedColor, and
        /// sets DidChange only when the value actually differs. An unrecognised SelectedColor
        /// leaves every color untouched, but ThemeColors is still rebuilt.
        /// </summary>
        public void SelectColor()
        {
            switch(this.SelectedColor)
            {
                case "BaseColor":
                    if(this.BaseColor != this.EditedColor)
                    {
                        ProfileLogic.DidChange = true;
                        this.BaseColor = this.EditedColor;
                    }
                    break;
                case "PrimaryColor":
                    if (this.PrimaryColor != this.EditedColor)
                    {
                        ProfileLogic.DidChange = true;
                        this.PrimaryColor = this.EditedColor;
                    }
                    break;
                case "SecondaryColor":
                    if (this.SecondaryColor != this.EditedColor)
                    {
                        ProfileLogic.DidChange = true;
                        this.SecondaryColor = this.EditedColor;
                    }
                    break;
                case "SideBarColor":
                    if (this.SideBarColor != this.EditedColor)
                    {
                        ProfileLogic.DidChange = true;
                        this.SideBarColor = this.EditedColor;
                    }
                    break;

            }

            // Color.ToHex returns #AARRGGBB, so Substring(3) drops the # and the alpha pair;
            // opaque red #FFFF0000 becomes FF0000. Five colors are joined in a fixed order (base,
            // primary, secondary, disabled, sidebar), giving for example
            // #FF0000-#00FF00-#0000FF-#808080-#000000. DisabledColor passes through unchanged
            // because no case above edits it.
            this.UserData.UserPersonal.ThemeColors = "#" + this.BaseColor.ToHex().Substring(3) + "-#" + this.PrimaryColor.ToHex().Substring(3) + "-#" + this.SecondaryColor.ToHex().Substring(3) + "-#" + this.DisabledColor.ToHex().Substring(3) + "-#" + this.SideBarColor.ToHex().Substring(3);
        }

        /// <summary>
        /// Must run before SelectColor. It stores the slot key and seeds EditedColor with that
        /// slot's current color so the popup starts from it. An unknown key keeps the previous
        /// EditedColor, and the popup still opens with this view model.
        /// </summary>
        public void DisplayColorPicker(object selectedColor)
        {
            this.SelectedColor = selectedColor.ToString();

            switch (this.SelectedColor)
            {
                case "BaseColor":
                    this.EditedColor = this.BaseColor;
                    break;
                case "PrimaryColor":
                    this.EditedColor = this.PrimaryColor;
                    break;
                case "SecondaryColor":
                    this.EditedColor = this.SecondaryColor;
                    break;
                case "SideBarColor":
                    this.EditedColor = this.SideBarColor;
                    break;

            }

            App.PushPopup(new ColorPickerPopupView(this));
        }

        public async void ChooseProfilePicture()
        {
            // Only the source is replaced here; the picture reaches the user record when
            // SaveChanges passes ProfilePictureSrc on.
            this.ProfilePictureSrc = await ProfileLogic.GetProfilePictureAsync();
        }

        /// <summary>
        /// Checks the storage-write permission without requesting it; when the permission is not
        /// granted, no popup is shown.
        /// </summary>
        public async void AssignSignature()
        {
            var storageStatus = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
            if (storageStatus == PermissionStatus.Granted)
            {
                App.PushPopup(new SignaturePopup(this));
            }
        }

        public void SaveSignature(Stream image)
        {
            // The value SaveUserSignature returns becomes SignatureSrc, which SaveChanges later
            // sends with the user data.
            this.SignatureSrc = ProfileLogic.SaveUserSignature(image);
        }

        public void About(object type)
        {
            // The parameter is compared by its string form: "privacypolicy" opens the privacy
            // policy page, and any other value opens the terms of use. OpenAsync is not awaited.
            if (type.ToString() == "privacypolicy")
            {
                Launcher.OpenAsync(new Uri("https://software.example/services/privacy/policy"));
            }
            else
            {
                Launcher.OpenAsync(new Uri("https://software.example/services/terms/of/use"));
            }
        }

        public void TranslateTexts()
        {
            // An exception stops at the failing label, so the labels after it keep their previous
            // values.
            try
            {
                // title
                this.LabelTitle = ValueHelper.Translate("navbar", "editProfile", AppResources.home_Profile);

                //headings
                this.LabelAccountDetails = ValueHelper.Translate("user", "accountDetails", AppResources.profile_Details);
                this.LabelPersonalDetails = ValueHelper.Translate("user", "personalDetails", AppResources.profile_Personal);
                this.LabelContactDetails = ValueHelper.Translate("user", "contactDetails", AppResources.profile_Contact);
                this.LabelThemeColors = ValueHelper.Translate("color", "themeColors", AppResources.profile_Colors);
                this.LabelAbout = ValueHelper.Translate(null, "appActivateAboutLabel", AppResources.profile_About);

                // entry and button labels
                this.LabelEmail = ValueHelper.Translate(null, "email", AppResources.entry_Email);
                this.LabelLanguage = ValueHelper.Translate(null, "language", AppResources.entry_Language);
                this.LabelFirstName = ValueHelper.Translate(null, "firstName", AppResources.entry_FirstName);
                this.LabelSecondName = ValueHelper.Translate(null, "secondName", AppResources.entry_SecondName);
                this.LabelLastName = ValueHelper.Translate(null, "lastName", AppResources.entry_LastName);
                this.LabelIdNumber = ValueHelper.Translate(null, "identificationNumber", AppResources.entry_IDNumber);
                this.LabelSignature = ValueHelper.Translate(null, "signature", AppResources.button_Signature);
                this.LabelWorkPhone = ValueHelper.Translate(null, "workPhone", AppResources.entry_Workphone);
                this.LabelExtension = ValueHelper.Translate(null, "extension", AppResources.entry_Extension);
                this.LabelMobilePhone = ValueHelper.Translate(null, "mobilePhone", AppResources.entry_Mobile);
                this.LabelHomePhone = ValueHelper.Translate(null, "homePhone", AppResources.entry_Home);
                this.LabelSave = ValueHelper.Translate(null, "save", AppResources.button_Save);
                this.LabelCancel = ValueHelper.Translate(null, "cancel", AppResources.button_Cancel);
                this.LabelBaseColor = ValueHelper.Translate("color", "base", AppResources.color_Base);
                this.LabelPrimaryColor = ValueHelper.Translate("color", "primary", AppResources.color_Primary);
                this.LabelSecondaryColor = ValueHelper.Translate("color", "secondary", AppResources.color_Secondary);
                this.LabelSideBarColor = ValueHelper.Translate("color", "sidebar", AppResources.color_Sidebar);
                this.LabelPrivacyPolilcy = ValueHelper.Translate(null, "PrivacyPolicy", AppResources.profile_PrivacyPolicy);
                this.LabelTermsOfUse = ValueHelper.Translate(null, "TermsOfUse", AppResources.profile_TermsOfUse);

                // set back label
                this.LabelBack = ValueHelper.Translate(null, "back", "Back");

                // set labels not connected to the viewmodel
                this.DropDown.PlaceHolder = this.LabelLanguage;
                this.Signature.PlaceHolder = this.LabelSignature;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
        }

        /// <summary>
        /// Needs LanguageOptions to be loaded by Init first. Each language is wrapped as a
        /// ProfileLanguage and shown full-screen with LanguageViewCell. Only the first selected
        /// entry is used; a null or empty result leaves both the shown name and the user's language
        /// unchanged.
        /// </summary>
        public override async void Value_DropDownClicked(DropDown dropDown)
        {
            var popUpSettings = new ListOptionsPopupSettings();
            var options = new List<IDropdownOption>();

            foreach (var language in LanguageOptions)
            {
                options.Add(new ProfileLanguage(language));
            }

            popUpSettings.OptionList = options;
            popUpSettings.DataTemplate = new DataTemplate(typeof(LanguageViewCell));
            popUpSettings.PopupSize = new Size(StaticValues.ScreenWidth, StaticValues.ScreenHeight);
            popUpSettings.SearchBarColor = Colors.PrimaryColor;

            var selectedOptions = await this.DropDown.InvokeSelectionPopupAsync<ProfileLanguage>(popUpSettings);

            if (selectedOptions != null && selectedOptions.Count > 0)
            {
                this.DropDown.Value = selectedOptions[0].Language.LanguageName;
                ProfileLogic.User.Language = selectedOptions[0].Language;
            }
        }

        public override void Value_Signed(Signature signature)
        {
            // The whole file is read into memory, so the stream that is passed on does not hold
            // the file open.
            Stream fileStream = new MemoryStream(File.ReadAllBytes(signature.MediaFile.FilePath));
            SaveSignature(fileStream);
        }

        
    }
}
