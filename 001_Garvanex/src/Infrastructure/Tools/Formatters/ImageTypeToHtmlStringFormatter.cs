/*
 * Turns an ImageType into an HTML image tag built by DxHtmlTools and aligned to the bottom; a
 * non-ImageType argument counts as enum value 0.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.ComponentModel;

    public class ImageTypeToHtmlStringFormatter : Utililities.Formatter
    {
        public override String Format([Localizable(false)] String format, object arg, IFormatProvider formatProvider)
        {
            return DxHtmlTools.AppendImageTag(null, GetBuiltInImageTag((arg as ImageType?).GetValueOrDefault()),
                DxHtmlTools.ImageVerticalAlignment.Bottom);
        }

        public static String GetBuiltInImageTag(ImageType imageType)
        {
            // The tag is an underscore plus the enum's integer value, e.g. value 3 gives "_3".
            return String.Format("_{0}", (Int32)imageType);
        }
    }
}
