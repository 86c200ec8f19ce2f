/*
 * Plain description and selection colour for a multi-toggle option, with no notifications.
 */
namespace Controls.Models
{
    public class MultiToggleOption
    {
        #region Properties
        public string Description { get; set; }

        public Xamarin.Forms.Color SelectColor { get; set; }
        #endregion
    }
}
