/*
 * Holds the popup settings, text box and list view that a drop-down of options uses together.
 */
using Controls.Models;
using Controls.Views;
using Xamarin.Forms;

namespace Controls.VisualModels
{
    public class DropDownOptionsVisualModel<T>
    {
        public ListOptionsPopupSettings DropDownPopupSettings;

        public TextBox TextBox { get; set; }

        public ListView ListView { get; set; }
    }
}
