/*
 * Formats a nullable boolean as one of three fixed texts chosen at construction.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.ComponentModel;
    using Utililities;

    public class BoolFormatter : Formatter
    {
        private readonly String _falseText;
        private readonly String _nullText;
        private readonly String _trueText;

        public BoolFormatter(String trueText, String falseText, String nullText = "")
        {
            _trueText = trueText;
            _falseText = falseText;
            _nullText = nullText;
        }

        public override String Format([Localizable(false)] String format, object arg, IFormatProvider formatProvider)
        {
            // A non-null arg must be a boxed bool, since it is unboxed directly; the format
            // argument is ignored.
            return arg == null ? _nullText : (bool)arg ? _trueText : _falseText;
        }
    }
}
