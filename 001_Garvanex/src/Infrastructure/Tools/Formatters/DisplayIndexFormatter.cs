/*
 * Shows a zero-based int as a one-based number: 0 becomes "1", and null or a non-int also gives
 * "1".
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.ComponentModel;
    using Utililities;

    public class DisplayIndexFormatter : Formatter
    {
        public override string Format([Localizable(false)] string format, object arg, IFormatProvider formatProvider)
        {
            return (arg as int?).GetValueOrDefault() + 1 + "";
        }
    }
}
