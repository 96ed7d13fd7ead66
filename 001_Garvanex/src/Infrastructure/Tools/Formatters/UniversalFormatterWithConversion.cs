/*
 * Base for formatters that cast the argument to T, optionally transform it with a delegate, and
 * then apply a composite format string.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.ComponentModel;
    using Utililities;

    public abstract class UniversalFormatterWithConversion<T> : Formatter
    {
        public readonly Func<T, T> ConversionDelegate;
        public readonly String FormatString;

        protected UniversalFormatterWithConversion(String formatString, Func<T, T> conversionDelegate)
        {
            if (formatString == null)
                throw new ArgumentNullException("formatString");
            FormatString = formatString;
            ConversionDelegate = conversionDelegate;
        }

        protected UniversalFormatterWithConversion(String formatString)
            : this(formatString, null)
        {
        }

        public override String Format([Localizable(false)] String format, object arg, IFormatProvider formatProvider)
        {
            var v = (T)arg;
            if (ConversionDelegate != null)
                v = ConversionDelegate(v);

            // A format passed by the caller overrides FormatString; for a nullable T, a null
            // argument fills the slot with an empty string, e.g. "{0:d}" gives "".
            return String.Format(format ?? FormatString, v);
        }
    }
}
