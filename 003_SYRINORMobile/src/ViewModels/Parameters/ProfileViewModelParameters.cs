/*
 * Holds the shared state for a profile screen's view model: bindable theme colours, picture and
 * signature sources, user data, visibility flags and localized captions, plus settable command
 * properties that are not assigned here. Every notifying setter calls BaseViewModel.Changed. The
 * setters for user data, the theme colours and the two image sources also set
 * ProfileLogic.DidChange, so ProfileLogic must be assigned before any of them runs. Assigning
 * Signature or DropDown subscribes the virtual Value_Signed or Value_DropDownClicked handler; both
 * are empty here so that a subclass can override them.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using SYRINOR.Core.Models;
using Controls.Views;
using SYRINOR.Mobile.Logic;

namespace SYRINOR.Mobile.ViewModels.Parameters
{
    /// <summary>
    /// Derives from BaseViewModel, whose Changed method each notifying setter calls with its own
    /// property name.
    /// </summary>
    public class ProfileViewModelParameters : BaseViewModel
    {
        #region Commands
        /// <summary>
        /// All command properties have public setters and none is assigned in this class, so each
        /// stays null until outside code sets it.
        /// </summary>
        public Command PickColorCommand { get; set; }
        public Command SaveChangesCommand { get; set; }
        public Command ChooseProfilePictureCommand { get; set; }
        public Command AssignSignatureCommand { get; set; }
        public Command CancelignatureCommand { get; set; }
        public Command SelectColorCommand { get; set; }
        public Command AboutCommand { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// Starts as an empty list so bindings see no options instead of null before
        /// LanguageOptions is set.
        /// </summary>
        List<Language> languageOptions = new List<Language>();
        /// <summary>
        /// editedColor is the only colour field whose public setter does not touch DidChange; see
        /// EditedColor.
        /// </summary>
        private Color editedColor;
        private Color baseColor { get; set; }
        private Color primaryColor { get; set; }
        private Color secondaryColor { get; set; }
        private Color disabledColor { get; set; }
        private Color sideBarColor { get; set; }
        /// <summary>
        /// The save button starts visible, and its setter only notifies without changing any other
        /// flag.
        /// </summary>
        private bool saveButtonVisibile = true;
        /// <summary>
        /// showMain and showIndicator both default to false until ShowMain is first assigned, so
        /// the main content and the indicator both start hidden.
        /// </summary>
        private bool showMain { get; set; }
        private bool showIndicator { get; set; }
        /// <summary>
        /// Both image sources start at bundled default file names until a picture or signature is
        /// assigned.
        /// </summary>
        private string signatureSrc = "DefaultSignature.png";
        private string profilePictureSrc = "DefaultProfilePicture.png";
        /// <summary>
        /// Starts false, so the activity indicator is hidden until set.
        /// </summary>
        private bool activityIndicatorVisibile;

        #region Labels
        /// <summary>
        /// Backing fields for the localized captions; each matching public Label property only
        /// stores the value and notifies.
        /// </summary>
        private string labelAccountDetails { get; set; }
        private string labelPersonalDetails { get; set; }
        private string labelContactDetails { get; set; }
        private string labelThemeColors { get; set; }
        private string labelAbout { get; set; }
        private string labelEmail { get; set; }
        private string labelLanguage { get; set; }
        private string labelFirstName { get; set; }
        private string labelSecondName { get; set; }
        private string labelLastName { get; set; }
        private string labelIdNumber { get; set; }
        private string labelSignature { get; set; }
        private string labelWorkPhone { get; set; }
        private string labelExtension { get; set; }
        private string labelMobilePhone { get; set; }
        private string labelHomePhone { get; set; }
        private string labelSave { get; set; }
        private string labelCancel { get; set; }
        private string labelBaseColor { get; set; }
        private string labelPrimaryColor { get; set; }
        private string labelSecondaryColor { get; set; }
        private string labelSideBarColor { get; set; }
        private string labelPrivacyPolilcy { get; set; }
        private string labelTermsOfUse { get; set; }
        private string labelTitle { get; set; }
        private string labelBack { get; set; }
        #endregion

        /// <summary>
        /// Backing fields for the wired controls; reading Signature or DropDown before assignment
        /// returns null.
        /// </summary>
        private User userData { get; set; }
        private DropDown dropDown { get; set; }
        private Signature signature { get; set; }
        public Signature Signature
        {
            get => signature;
            set
            {
                signature = value;
                // The handler is added on every assignment and never removed here, so setting the
                // same Signature twice subscribes Value_Signed twice.
                value.Signed += Value_Signed;
            }
        }
        public DropDown DropDown
        {
            get => dropDown;
            set
            {
                dropDown = value;
                // Same pattern as Signature: the virtual Value_DropDownClicked is attached to
                // DropDownClicked on each assignment.
                value.DropDownClicked += Value_DropDownClicked;
            }
        }
        /// <summary>
        /// Plain auto-property with no change notification, so views bound to it are not refreshed
        /// when it changes.
        /// </summary>
        public string SelectedColor { get; set; }
        public User UserData
        {
            get => userData;
            set
            {
                // No setter in this class compares old and new values, so assigning the same User
                // again still notifies and marks the profile changed.
                userData = value;
                Changed(nameof(UserData));
                // Runs after the notification, and ProfileLogic must already be set or this line
                // throws.
                ProfileLogic.DidChange = true;
            }
        }

        public Color EditedColor
        {
            get => editedColor;
            set
            {
                // Only notifies; changing EditedColor alone does not mark the profile as modified.
                editedColor = value;
                Changed(nameof(EditedColor));
            }
        }
        public Color BaseColor
        {
            get => baseColor;
            set
            {
                baseColor = value;
                Changed(nameof(BaseColor));
                // DidChange is only ever set to true by this class and is never reset or read
                // here.
                ProfileLogic.DidChange = true;
            }
        }
        public Color PrimaryColor
        {
            get => primaryColor;
            set
            {
                primaryColor = value;
                Changed(nameof(PrimaryColor));
                ProfileLogic.DidChange = true;
            }
        }
        public Color SecondaryColor
        {
            get => secondaryColor;
            set
            {
                secondaryColor = value;
                Changed(nameof(SecondaryColor));
                ProfileLogic.DidChange = true;
            }
        }
        public Color DisabledColor
        {
            get => disabledColor;
            set
            {
                disabledColor = value;
                Changed(nameof(DisabledColor));
                ProfileLogic.DidChange = true;
            }
        }
        public Color SideBarColor
        {
            get => sideBarColor;
            set
            {
                sideBarColor = value;
                Changed(nameof(SideBarColor));
                ProfileLogic.DidChange = true;
            }
        }
        public bool ShowMain
        {
            get => showMain;
            set
            {
                showMain = value;
                Changed(nameof(ShowMain));
                // ShowIndicator is kept opposite, e.g. ShowMain = false gives ShowIndicator =
                // true; setting ShowIndicator directly does not update ShowMain.
                ShowIndicator = !value;
            }
        }
        public bool ShowIndicator
        {
            get => showIndicator;
            set
            {
                showIndicator = value;
                Changed(nameof(ShowIndicator));
            }
        }
        /// <summary>
        /// Only replacing the whole list raises a notification; adding items to the existing list
        /// raises none.
        /// </summary>
        public List<Language> LanguageOptions
        {
            get => languageOptions;
            set
            {
                languageOptions = value;
                Changed(nameof(LanguageOptions));
            }
        }
        public string ProfilePictureSrc
        {
            get => profilePictureSrc;
            set
            {
                profilePictureSrc = value;
                Changed(nameof(ProfilePictureSrc));
                // The image sources mark the profile changed in the same way as the colours.
                ProfileLogic.DidChange = true;
            }
        }
        public string SignatureSrc
        {
            get => signatureSrc;
            set
            {
                signatureSrc = value;
                Changed(nameof(SignatureSrc));
                ProfileLogic.DidChange = true;
            }
        }
        public bool SaveButtonVisibile
        {
            get => saveButtonVisibile;
            set
            {
                saveButtonVisibile = value;
                Changed(nameof(SaveButtonVisibile));
            }
        }
        /// <summary>
        /// Independent of ShowIndicator; neither setter updates the other.
        /// </summary>
        public bool ActivityIndicatorVisibile
        {
            get => activityIndicatorVisibile;
            set
            {
                activityIndicatorVisibile = value;
                Changed(nameof(ActivityIndicatorVisibile));
            }
        }
        /// <summary>
        /// The captions have no fallback text here, so bound labels stay empty until a caller
        /// assigns them.
        /// </summary>
        public string LabelAccountDetails
        {
            get => labelAccountDetails;
            set
            {
                labelAccountDetails = value;
                Changed(nameof(LabelAccountDetails));
            }
        }
        public string LabelPersonalDetails
        {
            get => labelPersonalDetails;
            set
            {
                labelPersonalDetails = value;
                Changed(nameof(LabelPersonalDetails));
            }
        }
        public string LabelContactDetails
        {
            get => labelContactDetails;
            set
            {
                labelContactDetails = value;
                Changed(nameof(LabelContactDetails));
            }
        }
        public string LabelThemeColors
        {
            get => labelThemeColors;
            set
            {
                labelThemeColors = value;
                Changed(nameof(LabelThemeColors));
            }
        }
        public string LabelAbout
        {
            get => labelAbout;
            set
            {
                labelAbout = value;
                Changed(nameof(LabelAbout));
            }
        }
        public string LabelEmail
        {
            get => labelEmail;
            set
            {
                labelEmail = value;
                Changed(nameof(LabelEmail));
            }
        }
        public string LabelLanguage
        {
            get => labelLanguage;
            set
            {
                labelLanguage = value;
                Changed(nameof(LabelLanguage));
            }
        }
        public string LabelFirstName
        {
            get => labelFirstName;
            set
            {
                labelFirstName = value;
                Changed(nameof(LabelFirstName));
            }
        }
        public string LabelSecondName
        {
            get => labelSecondName;
            set
            {
                labelSecondName = value;
                Changed(nameof(LabelSecondName));
            }
        }
        public string LabelLastName
        {
            get => labelLastName;
            set
            {
                labelLastName = value;
                Changed(nameof(LabelLastName));
            }
        }
        public string LabelIdNumber
        {
            get => labelIdNumber;
            set
            {
                labelIdNumber = value;
                Changed(nameof(LabelIdNumber));
            }
        }
        public string LabelSignature
        {
            get => labelSignature;
            set
            {
                labelSignature = value;
                Changed(nameof(LabelSignature));
            }
        }
        public string LabelWorkPhone
        {
            get => labelWorkPhone;
            set
            {
                labelWorkPhone = value;
                Changed(nameof(LabelWorkPhone));
            }
        }
        public string LabelExtension
        {
            get => labelExtension;
            set
            {
                labelExtension = value;
                Changed(nameof(LabelExtension));
            }
        }
        public string LabelMobilePhone
        {
            get => labelMobilePhone;
            set
            {
                labelMobilePhone = value;
                Changed(nameof(LabelMobilePhone));
            }
        }
        public string LabelHomePhone
        {
            get => labelHomePhone;
            set
            {
                labelHomePhone = value;
                Changed(nameof(LabelHomePhone));
            }
        }
        public string LabelSave
        {
            get => labelSave;
            set
            {
                labelSave = value;
                Changed(nameof(LabelSave));
            }
        }
        public string LabelCancel
        {
            get => labelCancel;
            set
            {
                labelCancel = value;
                Changed(nameof(LabelCancel));
            }
        }
        public string LabelBaseColor
        {
            get => labelBaseColor;
            set
            {
                labelBaseColor = value;
                Changed(nameof(LabelBaseColor));
            }
        }
        public string LabelPrimaryColor
        {
            get => labelPrimaryColor;
            set
            {
                labelPrimaryColor = value;
                Changed(nameof(LabelPrimaryColor));
            }
        }
        public string LabelSecondaryColor
        {
            get => labelSecondaryColor;
            set
            {
                labelSecondaryColor = value;
                Changed(nameof(LabelSecondaryColor));
            }
        }
        public string LabelSideBarColor
        {
            get => labelSideBarColor;
            set
            {
                labelSideBarColor = value;
                Changed(nameof(LabelSideBarColor));
            }
        }
        public string LabelPrivacyPolilcy
        {
            get => labelPrivacyPolilcy;
            set
            {
                labelPrivacyPolilcy = value;
                Changed(nameof(LabelPrivacyPolilcy));
            }
        }
        public string LabelTermsOfUse
        {
            get => labelTermsOfUse;
            set
            {
                labelTermsOfUse = value;
                Changed(nameof(LabelTermsOfUse));
            }
        }
        public string LabelTitle
        {
            get => labelTitle;
            set
            {
                labelTitle = value;
                Changed(nameof(LabelTitle));
            }
        }
        public string LabelBack
        {
            get => labelBack;
            set
            {
                labelBack = value;
                Changed(nameof(LabelBack));
            }
        }
        #endregion

        /// <summary>
        /// The setters above share this object through its DidChange flag; this class only writes
        /// that flag.
        /// </summary>
        public ProfileLogic ProfileLogic { get; set; }
        #region Event Triggers
        /// <summary>
        /// Empty virtual handler that the DropDown setter attaches to DropDownClicked; a subclass
        /// overrides it to react to clicks.
        /// </summary>
        public virtual void Value_DropDownClicked(DropDown dropDown)
        {
            // Intentionally Empty //
        }

        /// <summary>
        /// Empty virtual handler that the Signature setter attaches to the Signed event; a subclass
        /// overrides it to react.
        /// </summary>
        public virtual void Value_Signed(Signature signature)
        {
            // Intentionally Empty //
        }
        #endregion
    }
}
