/*
 * Base view model for a signature-pad popup whose clear, OK and close commands call empty virtual
 * methods for a subclass to override. Size, colour and button texts raise change notifications;
 * UniqueId and MediaFile, a LocalMediaFile, are plain properties.
 */
using Controls.Common;
using Controls.Helpers;
using Controls.Interfaces;
using Controls.Models;
using Controls.ViewModel.Common;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Controls.ViewModelParameters
{
    public class SignPadParameters : BaseViewModel
    {
        public SignPadParameters()
        {
            ClearSignatureCommand = new Command(ClearSignature);

            OkCommand = new Command(Ok);

            ClosePopupCommand = new Command(ClosePopup);

            // Defaults to a 300 by 600 area; the height goes through its setter and notifies,
            // while the width is written to the backing value directly, so no ScreenWidth
            // notification is raised here.
            ScreenHeight = 600;

            screenWidth = 300;
        }

        #region Properties
        public double ScreenHeight
        {
            get => screenHeight;

            set
            {
                screenHeight = value;

                Changed("ScreenHeight");
            }
        }

        public double ScreenWidth
        {
            get => screenWidth;

            set
            {
                screenWidth = value;

                Changed("ScreenWidth");
            }
        }

        public Xamarin.Forms.Color Color
        {
            get => color;

            set
            {
                color = value;

                Changed("Color");
            }
        }

        public string ClearText
        {
            get => clearText;

            set
            {
                clearText = value;

                Changed("ClearText");
            }
        }

        public string OkText
        {
            get => okText;

            set
            {
                okText = value;

                Changed("OkText");
            }
        }

        public string UniqueId { get; set; }

        public LocalMediaFile MediaFile { get; set; }
        #endregion

        #region Properties

        double screenHeight { get; set; }

        double screenWidth { get; set; }

        Xamarin.Forms.Color color { get; set; }

        string clearText { get; set; }

        string okText { get; set; }

        #endregion

        #region Commnads

        public Command ClearSignatureCommand { get; }

        public Command OkCommand { get; }

        public Command ClosePopupCommand { get; }

        #endregion

        #region Methods
        /// <summary>
        /// Empty hooks; without an override these commands do nothing.
        /// </summary>
        public virtual void ClearSignature()
        {

        }

        public virtual void Ok()
        {

        }

        public virtual void ClosePopup()
        {
        
        }
        #endregion
    }
}
