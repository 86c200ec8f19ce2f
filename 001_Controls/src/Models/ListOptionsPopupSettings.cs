using Controls.Common;
using Controls.Models.Interfaces;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Controls.Models
{
    /// <summary>
    /// Settings for the list options popup, defaulting to single select and a 300 by 600 size.
    /// </summary>
    public class ListOptionsPopupSettings
    {
        #region Constructor
        public ListOptionsPopupSettings()
        {
            IsMultiSelect = false;

            SearchPlaceHolder = "Search";

            SearchBarColor = Xamarin.Forms.Color.Default;

            PopupSize = new Xamarin.Forms.Size(300, 600);

            OptionList = new List<IDropdownOption>();

            SelectText = "Select";
        }

        /// <summary>
        /// Takes its colour and current value from the control; controlView must not be null.
        /// </summary>
        public ListOptionsPopupSettings(ControlView controlView)
        {
            IsMultiSelect = false;

            SearchPlaceHolder = "Search";

            SearchBarColor = controlView.NormalColor;

            PopupSize = new Xamarin.Forms.Size(300, 600);

            OptionList = new List<IDropdownOption>();

            Value = controlView.Value;

            SelectText = "Select";
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the option list.
        /// </summary>
        /// <value>The option list.</value>
        public List<IDropdownOption> OptionList { get; set; }

        /// <summary>
        /// Gets or sets the data template.
        /// </summary>
        /// <value>The data template.</value>
        public DataTemplate DataTemplate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is multi select.
        /// </summary>
        /// <value><c>true</c> if this instance is multi select; otherwise, <c>false</c>.</value>
        public bool IsMultiSelect { get; set; }

        /// <summary>
        /// Gets or sets the popup heading.
        /// </summary>
        /// <value>The popup heading.</value>
        public string PopupHeading { get; set; }

        /// <summary>
        /// Gets or sets the search place holder.
        /// </summary>
        /// <value>The search place holder.</value>
        public string SearchPlaceHolder { get; set; }

        /// <summary>
        /// Gets or sets the text to display on the select button.
        /// </summary>
        /// <value>The select text.</value>
        public string SelectText { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the color of the search bar.
        /// </summary>
        /// <value>The color of the search bar.</value>
        public Color SearchBarColor { get; set; }

        /// <summary>
        /// Gets or sets the size of the popup.
        /// </summary>
        /// <value>The size of the popup.</value>
        public Size PopupSize { get; set; }
        #endregion
    }
}
