/*
 * Attaches a command to a view's tap gesture, reusing the first existing recognizer instead of
 * adding another on repeat calls.
 */
using Xamarin.Forms;

namespace SYRINOR.Mobile.Helpers
{
    public class GuestureHelper
    {
        public GuestureHelper()
        {
        }

        public static void GetSetTapGuestureRecognizer(View view, Command command, string parameter)
        {
            TapGestureRecognizer tap = null;
            if (view.GestureRecognizers.Count > 0)
            {
                // This assumes the first recognizer is a TapGestureRecognizer; any other type
                // throws InvalidCastException.
                tap = (TapGestureRecognizer)view.GestureRecognizers[0];
            }
            else
            {
                tap = new TapGestureRecognizer();
                view.GestureRecognizers.Add(tap);
            }

            if (tap != null)
            {
                tap.Command = command;
                // A null or empty parameter keeps any CommandParameter set earlier.
                if (!string.IsNullOrEmpty(parameter))
                {
                    tap.CommandParameter = parameter;
                }
            }
        }
    }
}
