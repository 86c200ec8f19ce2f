using SYRINOR.Core;

namespace SYRINOR.Core.ViewModels
{
    #region class AboutViewModel

    public class AboutViewModel
    {
        #region Properties

        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public string Copyright { get; set; }
        public string PrivacyPolicy { get; set; }
        public string ReleaseNotes { get; set; }
        public string TermsOfUse { get; set; }
        public string GDPR { get; set; }
        /// <summary>
        /// The nested model reports each license flag as valid when its status list is null, so
        /// leaving it unfilled shows no exceeded limits.
        /// </summary>
        public LicenseStatusViewModel LicenseStatusViewModel { get; set; }

        #endregion
    }
    #endregion
}
