/*
 * Formats a color as a DevExpress HTML swatch: a centered black-square built-in image wrapped in a
 * color tag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Tools.Formatters
{
    public class ColorToHtmlStringFormatter : Formatter
    {
        public override string Format([Localizable(false)] string format, object arg, IFormatProvider formatProvider)
        {
            // A non-Color argument, or a color with alpha 0, gives an empty string.
            var value = (arg as Color?) ?? Color.Transparent;
            if (value.A == 0)
            {
                return "";
            }

            return DxHtmlTools.Color("".AppendImageTag(GetBuiltInImageTag(ImageType.BlackSquare), DxHtmlTools.ImageVerticalAlignment.Center), value);
        }

        public static string GetBuiltInImageTag(ImageType imageType)
        {
            // Prefixes the enum's number with an underscore, so the value 3 gives "_3".
            return string.Format("_{0}", (int)imageType);
        }
    }
}
