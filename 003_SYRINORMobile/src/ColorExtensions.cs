using System;
using Xamarin.Forms;

namespace SYRINOR.Mobile
{
    internal static class ColorExtensions
    {
        /// <summary>
        /// Gives six uppercase hex digits with no '#' and no alpha, e.g. R=1, G=0.5, B=0 gives
        /// FF8000, since 0.5*255=127.5 rounds to 128.
        /// </summary>
        internal static string ToRgbHex(this Color color)
        {
            //convert float red to an int from 0 - 255
            //     float * 255 = (0 - 255)
            //then convert int to hexadecimal value (base 16)
            var red = ((byte)Math.Round(color.R * 255)).ToString("X2");
            var green = ((byte)Math.Round(color.G * 255)).ToString("X2");
            var blue = ((byte)Math.Round(color.B * 255)).ToString("X2");
            return string.Format("{0}{1}{2}", red, green, blue);
        }
    }
}
