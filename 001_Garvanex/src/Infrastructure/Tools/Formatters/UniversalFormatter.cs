/*
 * Formats a non-null value with a composite format string and returns a fixed text for null.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.ComponentModel;
    using Utililities;

    public class UniversalFormatter : Formatter
    {
        public readonly String NullString;

        public UniversalFormatter(String formatString, String nullString)
        {
            // A null format string falls back to "{0}", which prints the value as is; a format
            // passed to Format still takes precedence.
            FormatString = formatString ?? "{0}";
            NullString = nullString;
        }

        public UniversalFormatter(String formatString)
            : this(formatString, String.Empty)
        {
        }

        public String FormatString { get; set; }

        public override String Format([Localizable(false)] String format, object arg, IFormatProvider formatProvider)
        {
            return arg != null ? String.Format(format ?? FormatString, arg) : NullString;
        }
    }
}
