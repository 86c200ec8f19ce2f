/*
 * Supplies fixed label font sizes, from 10 for Small up to 18 for Title, on every platform, plus
 * the label text colour.
 */
using Xamarin.Forms;

namespace SYRINOR.Mobile.Helpers
{
    public static class LableHelper
    {
        public static double Small
        {
            get
            {
                bool iOS = (Device.RuntimePlatform == Device.iOS);

                return 10;
            }
        }

        public static double Medium
        {
            get
            {
                bool iOS = (Device.RuntimePlatform == Device.iOS);

                return 12;
            }
        }

        public static double Body
        {
            get
            {
                bool iOS = (Device.RuntimePlatform == Device.iOS);

                return 14;
            }
        }

        public static double Subtitle
        {
            get
            {
                bool iOS = (Device.RuntimePlatform == Device.iOS);

                return 16;
            }
        }

        public static double Title
        {
            get
            {
                bool iOS = (Device.RuntimePlatform == Device.iOS);

                return 18;
            }
        }

        /// <summary>
        /// Unlike Colors.PrimaryColor this has no fallback, so a missing PrimaryColor key or no
        /// current application throws, and the cast fails if the resource is not a Color.
        /// </summary>
        public static Color TextColor => (Color)Application.Current.Resources["PrimaryColor"];
    }
}
