/*
 * Adapts delegates to the formatter base: one form passes the format and argument through, the
 * other casts the argument to T and passes only that.
 */
using System;
using System.ComponentModel;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Tools.Formatters
{
    public class DelegateFormatter : Formatter
    {
        private readonly Func<string, object, string> _formatFunc;

        public DelegateFormatter(Func<string, object, string> formatFunc)
        {
            _formatFunc = formatFunc;
        }

        public override string Format([Localizable(false)] string format, object arg, IFormatProvider formatProvider)
        {
            return _formatFunc(format, arg);
        }
    }

    public class DelegateFormatter<T> : Formatter
    {
        private readonly Func<T, string> _formatFunc;

        public DelegateFormatter(Func<T, string> formatFunc)
        {
            _formatFunc = formatFunc;
        }

        public override String Format([Localizable(false)] String format, object arg, IFormatProvider formatProvider)
        {
            // arg must be a T, or null when T is a reference type, because the cast is unchecked;
            // the format argument is not used here.
            return _formatFunc((T)arg);
        }
    }
}
