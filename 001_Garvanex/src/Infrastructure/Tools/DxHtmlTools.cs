/*
 * Extension methods that build DevExpress HTML-formatted markup. They wrap text in italic, bold,
 * underline, link, color, back color and size tags, append image tags, and escape literal angle
 * brackets.
 */
using System;
using System.Drawing;
using Garvanex.Infrastructure.Tools.Formatters;

namespace Garvanex.Infrastructure.Tools
{
    public static class DxHtmlTools
    {
        public enum ImageVerticalAlignment
        {
            Center,
            Top,
            Bottom
        }

        public enum SizeKind
        {
            Absolute,
            Relative
        }

        /// <summary>
        /// Doubles each angle bracket so it shows as text instead of opening a tag. A null source
        /// returns null.
        /// </summary>
        public static string EscapeHtmlTags(this string source)
        {
            return source?.Replace("<", "<<").Replace(">", ">>");
        }

        public static string Italize(this string value)
        {
            return "<i>" + value + "</i>";
        }

        public static string Bold(this string value)
        {
            return "<b>" + value + "</b>";
        }

        public static string Underline(this string value)
        {
            return "<u>" + value + "</u>";
        }

        public static string Link(this string link, string display = null)
        {
            return "<href=\"" + link + "\">" + (display ?? link) + "</href>";
        }

        public static string AppendImageTag(this string value, string image,
                                   ImageVerticalAlignment align = ImageVerticalAlignment.Bottom, Size size = default(Size))
        {
            // A default Size of (0,0) omits the size attribute. For example,
            // "x".AppendImageTag("img", ImageVerticalAlignment.Top, new Size(16, 16)) gives
            // "x<image=img;size=16,16;align=top>".
            var sizeAttr = size == default(Size) ? string.Empty : string.Format(";size={0},{1}", size.Width, size.Height);
            var alignAttr = ";align=" + align.ToString().ToLowerInvariant();
            return value + "<image=" + image + sizeAttr + alignAttr + ">";
        }

        public static string AppendImageTag(this string value, ImageType imageType,
                                   ImageVerticalAlignment align = ImageVerticalAlignment.Bottom, Size size = default(Size))
        {
            return AppendImageTag(value, ImageTypeToHtmlStringFormatter.GetBuiltInImageTag(imageType), align, size);
        }

        public static string Color(this string value, Color color)
        {
            // ColorTranslator.ToHtml yields a name for named colors and #RRGGBB otherwise.
            return "<color=" + ColorTranslator.ToHtml(color) + ">" + value + "</color>";
        }

        public static string BackColor(this string value, Color color)
        {
            return "<backcolor=" + ColorTranslator.ToHtml(color) + ">" + value + "</backcolor>";
        }

        public static string Size(this string text, int size, SizeKind sizeKind = SizeKind.Absolute)
        {
            // Absolute leaves sign null, which formats as nothing, so Size("a", 12) gives
            // "<size=12>a</size>". Relative always writes a sign: 2 gives "<size=+2>a</size>" and
            // -2 gives "<size=-2>a</size>". In the relative case, Math.Abs throws
            // OverflowException for int.MinValue.
            string sign;
            int val;
            switch (sizeKind)
            {
                case SizeKind.Absolute:
                    sign = null;
                    val = size;
                    break;
                case SizeKind.Relative:
                    sign = size >= 0 ? "+" : "-";
                    val = Math.Abs(size);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("sizeKind", sizeKind, null);
            }

            return string.Format("<size={0}{1}>{2}</size>", sign, val, text);
        }
    }
}
