/*
 * A text input view that keeps its state in a view model taken from its binding context and
 * toggles number formatting as focus changes. On focus it marks the model as editing and strips
 * thousands separators from integer or decimal text. On unfocus it raises Unfocused, clears the
 * editing flag and puts the separator-formatted display value back.
 */
using Controls.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextBox : Controls.Common.ControlView
    {
        public TextBox()
        {
            InitializeComponent();
            Init();
            // The cast throws unless BindingContext is a TextBoxViewModel, and every property and
            // handler below relies on this reference.
            TextBoxViewModel = (TextBoxViewModel)BindingContext;
        }
        public bool IsSearch
        {
            get
            {
                return TextBoxViewModel.ShowSearch;
            }

            set
            {
                TextBoxViewModel.ShowSearch = value;
            }
        }
        public bool IsSearching
        {
            get
            {
                return TextBoxViewModel.ShowWhenSearching;
            }

            set
            {
                TextBoxViewModel.ShowWhenSearching = value;
            }
        }
        private TextBoxViewModel TextBoxViewModel { get; set; }
        void Entry_Unfocused(object sender, FocusEventArgs e)
        {
            Unfocused(this);
            TextBoxViewModel.IsEditing = false;
            // Not Long: TextBoxViewModel formats only Int and Double, so a Long field's text would be wiped here.
            if (TextBoxViewModel.DataType == (int)Controls.Enums.DataType.Integer || TextBoxViewModel.DataType == (int)Controls.Enums.DataType.Decimal)
            {
                // Restores the grouped display form after editing, undoing the separator removal
                // done on focus.
                TextBoxViewModel.StringValue = TextBoxViewModel.ThousandSeperator.DisplayValue;
            }
        }
        void Entry_Focused(object sender, FocusEventArgs e)
        {
            TextBoxViewModel.IsEditing = true;
            if (TextBoxViewModel.DataType == (int)Controls.Enums.DataType.Integer || TextBoxViewModel.DataType == (int)Controls.Enums.DataType.Decimal)
            {
                // Null text is skipped because Replace would throw on it.
                if (!string.IsNullOrEmpty(TextBoxViewModel.StringValue))
                {
                    TextBoxViewModel.StringValue = TextBoxViewModel.StringValue.Replace(Helpers.StaticValues.ThousandSeperator, string.Empty);
                }
            }
        }
    }
}
