/*
 * Holds the identity and API base addresses as strings.
 */
namespace SYRINOR.Mobile.Models
{
    public class UrlSettingsModel
    {
        public string IdentityUri { get ;set ; }
        public string ApiUri { get ;set ; }
    }
}
