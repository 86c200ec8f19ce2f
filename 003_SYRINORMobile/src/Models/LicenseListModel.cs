/*
 * Holds the labels and values of one license entry on the about screen.
 */
namespace SYRINOR.Mobile.Models
{
    public class LicenseListModel
    {
        /// <summary>
        /// Fills in fixed English label texts. CapLeft starts as "-" and LastCheckedDate starts
        /// empty until the values are assigned.
        /// </summary>
        public LicenseListModel()
        {
            LicenseHeading = "User";
            IsValid = "Is valid:";
            IsValidSource = "about_IsValid.png";
            Cap = "Cap: ";
            CapLeft = "-";
            LastChecked = "Last checked:";
            LastCheckedDate = string.Empty;
        }
        public string LicenseHeading { get; set; }
        public string IsValid { get; set; }
        public string IsValidSource { get; set; }
        public string Cap { get; set; }
        public string CapLeft { get; set; }
        public string LastChecked { get; set; }
        public string LastCheckedDate { get; set; }
    }
}
