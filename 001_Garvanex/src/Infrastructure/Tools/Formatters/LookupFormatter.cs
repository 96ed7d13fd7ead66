/*
 * Maps a key to display text through a list of lookup entries, with fixed texts for a null key and
 * for keys not in the list.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Utililities;

    public class LookupFormatter : Formatter
    {
        private readonly IEnumerable<ILookupEntry> _lookup;
        private readonly String _notInList;
        private readonly String _nullText;

        public LookupFormatter(IEnumerable<ILookupEntry> lookup, String notInListText, String nullText)
        {
            _lookup = lookup;
            _notInList = notInListText;
            _nullText = nullText;
        }

        public override String Format([Localizable(false)] String format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
                return _nullText;

            // Linear scan with object.Equals, so with duplicate keys the first entry wins, and a
            // boxed int key does not match a boxed long argument.
            ILookupEntry lookupEntry = _lookup.FirstOrDefault(x => Equals(x.Key, arg));
            if (lookupEntry != null)
                return lookupEntry.Text;
            return _notInList;
        }
    }
}
