/*
 * Builds SkiaSharp colors either from hue, saturation and value or from a Xamarin.Forms Color.
 * Both paths scale channels in the 0 to 1 range to rounded bytes.
 */
using System;
using SkiaSharp;
using Xamarin.Forms;

namespace SYRINOR.Mobile
{
    internal static class SKColorUtil
    {
        internal static SKColor FromHsv(float h, float s, float v, byte a = 255)
        {
            // Hue is taken in degrees (0 to 360) and saturation and value in percent (0 to 100).
            // All three are normalised here to 0 to 1.
            h /= 360;
            s /= 100;
            v /= 100;

            float r = v;
            float g = v;
            float b = v;

            // Near-zero saturation skips the hue math, leaving a grey where every channel equals
            // v.
            if (Math.Abs(s) > 0.001f)
            {
                h *= 6;

                // A hue of 360 degrees scales to 6. It is wrapped to 0 so it lands in the red
                // sector.
                if (Math.Abs(h - 6) < 0.001f)
                {
                    h = 0;
                }

                // i is the 60-degree sector and h - i is the position within it. For example,
                // h=90, s=100, v=100 gives h=1.5 and i=1, so v1=0, v2=0.5 and v3=0.5. Case 1 then
                // yields (128, 255, 0).
                int i = (int)h;
                float v1 = v * (1 - s);
                float v2 = v * (1 - s * (h - i));
                float v3 = v * (1 - s * (1 - (h - i)));

                switch (i)
                {
                    case 0:
                        r = v;
                        g = v3;
                        b = v1;
                        break;

                    case 1:
                        r = v2;
                        g = v;
                        b = v1;
                        break;

                    case 2:
                        r = v1;
                        g = v;
                        b = v3;
                        break;

                    case 3:
                        r = v1;
                        g = v2;
                        b = v;
                        break;

                    case 4:
                        r = v3;
                        g = v1;
                        b = v;
                        break;

                    // The default case handles sector 5, from 300 to 360 degrees.
                    default:
                        r = v;
                        g = v1;
                        b = v2;
                        break;
                }
            }

            r *= 255;
            g *= 255;
            b *= 255;

            return new SKColor((byte)Math.Round(r),(byte)Math.Round(g), (byte)Math.Round(b), a);
        }

        /// <summary>
        /// Forms Color channels, alpha included, are 0 to 1 doubles and are scaled the same way as
        /// in FromHsv.
        /// </summary>
        internal static SKColor ToSKColor(this Color color)
        {
            return new SKColor(
                                (byte)Math.Round(color.R * 255),
                                (byte)Math.Round(color.G * 255),
                                (byte)Math.Round(color.B * 255),
                                (byte)Math.Round(color.A * 255)
                              );
        }
    }
}
