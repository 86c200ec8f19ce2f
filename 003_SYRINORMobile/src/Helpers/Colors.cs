/*
 * Exposes the app's theme colours as static properties, each read fresh on every access from the
 * current application's resource dictionary by a fixed key. Each getter first sets a hard-coded
 * hex fallback and then tries the lookup inside a try block. Any exception, such as a missing key,
 * no current application or a value that is not a Color, leaves the fallback in place. The SK
 * variants return the same colours as SkiaSharp SKColor values for drawing code, converting the
 * resource Color to a hex string and parsing it again.
 */
using SkiaSharp;
using System;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Helpers
{
    /// <summary>
    /// Nothing is cached, so a resource changed at runtime is seen on the next read of the
    /// property.
    /// </summary>
    public static class Colors
    {
        public static Color BaseColor
        {
            get
            {
                // BaseColor and PrimaryColor share this same fallback, so both return the same
                // colour when neither key resolves.
                Color result = Color.FromHex("#071E55");
                try
                {
                    // The explicit cast throws if the resource under this key is not a
                    // Xamarin.Forms Color, and the catch then returns the fallback.
                    result = (Color)Application.Current.Resources["BaseColor"];
                }
                catch(Exception ex)
                {

                }

                return result;
            }
        }

        public static Color PrimaryColor
        {
            get
            {
                Color result = Color.FromHex("#071E55");
                try
                {
                    result = (Color)Application.Current.Resources["PrimaryColor"];
                }
                catch (Exception ex)
                {

                }

                return result;
            }
        }

        public static Color SecondaryColor
        {
            get
            {
                Color result = Color.FromHex("#31467E");
                try
                {
                    result = (Color)Application.Current.Resources["SecondaryColor"];
                }
                catch (Exception ex)
                {

                }

                return result;
            }
        }

        /// <summary>
        /// DisabledColor and SecondaryColor are the pair that ControlHelper assigns to every
        /// control it wraps.
        /// </summary>
        public static Color DisabledColor
        {
            get
            {
                Color result = Color.FromHex("#C7C7C7");
                try
                {
                    result = (Color)Application.Current.Resources["DisabledColor"];
                }
                catch (Exception ex)
                {

                }

                return result;
            }
        }

        public static Color SideBarColor
        {
            get
            {
                Color result = Color.FromHex("#143074");
                try
                {
                    result = (Color)Application.Current.Resources["SideBarColor"];
                }
                catch (Exception ex)
                {

                }

                return result;
            }
        }

        public static SKColor BaseColorSK
        {
            get
            {
                // Parsed before the try, so this fallback is returned when the resource lookup,
                // cast, hex conversion or parse fails.
                SKColor result = SKColor.Parse("#071E55");
                try
                {
                    // Round-trips through ToHex because SKColor and the Xamarin.Forms Color are
                    // separate types; the key matches the one read by BaseColor.
                    result = SKColor.Parse(((Color)Application.Current.Resources["BaseColor"]).ToHex());
                }
                catch (Exception ex)
                {

                }

                return result;
            }
        }

        public static SKColor PrimaryColorSK
        {
            get
            {
                SKColor result = SKColor.Parse("#071E55");
                try
                {
                    result = SKColor.Parse(((Color)Application.Current.Resources["PrimaryColor"]).ToHex());
                }
                catch (Exception ex)
                {

                }

                return result;
            }
        }

        public static SKColor SecondaryColorSK
        {
            get
            {
                SKColor result = SKColor.Parse("#31467E");
                try
                {
                    result = SKColor.Parse(((Color)Application.Current.Resources["SecondaryColor"]).ToHex());
                }
                catch (Exception ex)
                {

                }

                return result;
            }
        }

        public static SKColor DisabledColorSK
        {
            get
            {
                SKColor result = SKColor.Parse("#C7C7C7");
                try
                {
                    result = SKColor.Parse(((Color)Application.Current.Resources["DisabledColor"]).ToHex());
                }
                catch (Exception ex)
                {

                }

                return result;
            }
        }

        public static SKColor SideBarColorSK
        {
            get
            {
                SKColor result = SKColor.Parse("#143074");
                try
                {
                    // Same pattern as the other SK properties; keep this key and fallback in step
                    // with SideBarColor above.
                    result = SKColor.Parse(((Color)Application.Current.Resources["SideBarColor"]).ToHex());
                }
                catch (Exception ex)
                {

                }

                return result;
            }
        }
    }
}
