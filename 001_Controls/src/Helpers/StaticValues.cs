/*
 * Keeps number and date formatting settings in Xamarin.Essentials Preferences, so they persist
 * between app runs. Each getter falls back to a default when nothing is stored: a yyyy-MM-dd date,
 * comma grouping, dot decimal separator and two decimals.
 */
using Xamarin.Essentials;

namespace Controls.Helpers
{
    public static class StaticValues
    {
        public static string DateFormat
        {
            get => Preferences.Get(key: nameof(DateFormat), defaultValue: "yyyy-MM-dd");
            // The stored format is whatever Permute.SetDateFormat returns for the given value, not
            // necessarily the value itself.
            set => Preferences.Set(nameof(DateFormat), Permute.SetDateFormat(value));
        }

        public static string ThousandSeperator
        {
            get => Preferences.Get(key: nameof(ThousandSeperator), defaultValue: ",");
            set => Preferences.Set(nameof(ThousandSeperator), value);
        }

        public static string DecimalSeperator
        {
            get => Preferences.Get(key: nameof(DecimalSeperator), defaultValue: ".");
            set => Preferences.Set(nameof(DecimalSeperator), value);
        }

        public static int DecimalCount
        {
            get => Preferences.Get(key: nameof(DecimalCount), defaultValue: 2);
            set => Preferences.Set(nameof(DecimalCount), value);
        }
    }
}
