using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// Formatting of single values and of lookup lists through a formatter.
    /// </summary>
    public static class FormatterExtensions
    {
        /// <summary>
        /// Passes the value and format to the formatter. Without a formatter the value's own text
        /// is used (through the composite format when one is given), and null stays null.
        /// </summary>
        public static string FormatWith(this object value, ICustomFormatter formatter, string format = null)
        {
            if (formatter != null)
                return formatter.Format(format, value, CultureInfo.CurrentCulture);
            if (value == null)
                return null;
            return format == null ? value.ToString() : string.Format(format, value);
        }

        /// <summary>
        /// The two-argument form of ICustomFormatter.Format, with the current culture as provider.
        /// </summary>
        public static string Format(this ICustomFormatter formatter, string format, object arg)
        {
            return formatter.Format(format, arg, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A snapshot of the entries whose texts are their keys formatted with the given
        /// formatter, so a formatter chosen after the entries were added still applies.
        /// </summary>
        public static List<ILookupEntry> ToLookupEntryList(this IEnumerable<ILookupEntry> entries, IFormatter formatter)
        {
            return entries
                .Select(x => (ILookupEntry)new LookupEntry<object>(x.Key, x.Key.FormatWith(formatter)))
                .ToList();
        }
    }
}
