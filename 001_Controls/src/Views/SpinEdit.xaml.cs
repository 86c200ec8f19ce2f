/*
 * Switches a numeric entry between display and edit text: focusing strips thousand separators from
 * the view model's string, and losing focus restores its formatted display value.
 */
using Controls.Common;
using Controls.Helpers;
using Controls.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SpinEdit : ControlView
{
	public SpinEdit()
	{
		InitializeComponent();
        Init();
    }

	private SpinEditViewModel SpinEditViewModel => (SpinEditViewModel)BindingContext;

    private void Entry_Unfocused(object sender, FocusEventArgs e)
    {
		Unfocused(this);
        SpinEditViewModel.IsEditing = false;
		SpinEditViewModel.StringValue = SpinEditViewModel.ThousandSeperator.DisplayValue;
    }

    private void Entry_Focused(object sender, FocusEventArgs e)
    {
        SpinEditViewModel.IsEditing = true;
        // Calling Replace on null text would throw, so a null or empty value is left unchanged.
        if (string.IsNullOrEmpty(SpinEditViewModel.StringValue))
			return;
		SpinEditViewModel.StringValue = SpinEditViewModel.StringValue.Replace(StaticValues.ThousandSeperator, string.Empty);
    }
}
