/*
 * Formats each item of a sequence with a given formatter and joins the results.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.Collections;
    using System.Linq;
    using Utililities;

    public class ListFormatter : Formatter
    {
        private readonly ICustomFormatter _formatter;

        public ListFormatter(ICustomFormatter formatter)
        {
            _formatter = formatter;
        }

        public override String Format(String format, Object arg, IFormatProvider formatProvider)
        {
            var ie = arg as IEnumerable;
            if (ie == null)
                return null;

            // The format argument serves as the separator and defaults to ", "; OfType skips null
            // items, and a non-enumerable argument yields null.
            return String.Join(format ?? ", ", ie.OfType<Object>().Select(x => x.FormatWith(_formatter)));
        }
    }
}
