/*
 * Writes an integral value as uppercase hexadecimal with a 0x prefix, e.g. 255 becomes "0xFF";
 * null yields null.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.ComponentModel;
    using Utililities;

    public class HexFormatter : Formatter
    {
        public override String Format([Localizable(false)] String format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
                return null;

            return String.Format("0x{0:X}", arg);
        }
    }
}
