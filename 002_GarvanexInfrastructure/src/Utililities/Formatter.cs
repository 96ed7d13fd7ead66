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
    }
}
