using System;
using System.Drawing;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// Colour arithmetic for row and cell back colours.
    /// </summary>
    public static class ColorTools
    {
        /// <summary>
        /// Mixes amount of the overlay into the colour, all four channels alike: 0 keeps the
        /// colour, 1 gives the overlay, 0.3 takes 30% of the overlay.
        /// </summary>
        public static Color Blend(this Color color, Color overlay, float amount)
        {
            return Color.FromArgb(
                Mix(color.A, overlay.A, amount),
                Mix(color.R, overlay.R, amount),
                Mix(color.G, overlay.G, amount),
                Mix(color.B, overlay.B, amount));
        }

        /// <summary>
        /// A negative correction darkens by that fraction (-0.05 takes 5% off each channel), a
        /// positive one lightens by that fraction of the distance to white. Alpha is kept.
        /// </summary>
        public static Color ChangeColorBrightness(this Color color, float correctionFactor)
        {
            float red = color.R;
            float green = color.G;
            float blue = color.B;

            if (correctionFactor < 0)
            {
                correctionFactor = 1 + correctionFactor;
                red *= correctionFactor;
                green *= correctionFactor;
                blue *= correctionFactor;
            }
            else
            {
                red = (255 - red) * correctionFactor + red;
                green = (255 - green) * correctionFactor + green;
                blue = (255 - blue) * correctionFactor + blue;
            }

            return Color.FromArgb(color.A, ToByte(red), ToByte(green), ToByte(blue));
        }

        /// <summary>
        /// The same colour made fully opaque, so nothing painted beneath shows through.
        /// </summary>
        public static Color RemoveAlpha(this Color color)
        {
            return Color.FromArgb(255, color);
        }

        /// <summary>
        /// Black or white, whichever reads better on the colour (by its perceived brightness).
        /// </summary>
        public static Color CalculateContrastingBlackOrWhiteColor(this Color color)
        {
            return (color.R * 299 + color.G * 587 + color.B * 114) / 1000 >= 128 ? Color.Black : Color.White;
        }

        private static int Mix(int from, int to, float amount)
        {
            return ToByte(from + (to - from) * amount);
        }

        private static int ToByte(float value)
        {
            return (int)Math.Round(Math.Max(0, Math.Min(255, value)));
        }
    }
}
