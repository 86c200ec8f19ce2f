using System.Globalization;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Xamarin.Forms.Material.Android;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Droid
{
    public class NumericEntry : MaterialEntryRenderer
    {
        public NumericEntry(Context context) : base(context)
        {

        }
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // Set up only on first attach; re-parenting or detaching leaves the listener as it is.
            if (e.OldElement != null || Element == null)
            {
                return;
            }

            if (((InputView)Element).Keyboard == Keyboard.Numeric)
            {
                // The input type flags permit a sign and a decimal point on the numeric keyboard.
                // Set first, because setting a number input type replaces the key listener.
                Control.EditText.InputType = InputTypes.NumberFlagDecimal | InputTypes.ClassNumber | InputTypes.NumberFlagSigned;
                // Allowed characters follow the current culture, so a comma decimal separator is
                // accepted where the locale uses one.
                Control.EditText.KeyListener = DigitsKeyListener.GetInstance($"1234567890{CultureInfo.CurrentCulture.NumberFormat.NegativeSign}{CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator}");
            }
        }
    }
}
