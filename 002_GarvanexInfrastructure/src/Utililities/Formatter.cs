using System;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// Base of the formatters. Each derived formatter decides what the format argument means
    /// (a composite format such as "{0:G}", a separator, or nothing) and how null is shown.
    /// </summary>
    public abstract class Formatter : IFormatter
    {
        public abstract string Format(string format, object arg, IFormatProvider formatProvider);

        /// <summary>
        /// As a format provider the formatter offers itself as the custom formatter, so
        /// string.Format(formatter, "{0}", value) formats through it.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }
    }
}
