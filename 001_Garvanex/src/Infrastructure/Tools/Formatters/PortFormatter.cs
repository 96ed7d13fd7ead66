/*
 * Shows a port number as text and returns null for port 0 and for null; a non-null argument must
 * be a boxed int.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.ComponentModel;
    using Utililities;

    public class PortFormatter : Formatter
    {
        public override String Format([Localizable(false)] String format, object arg, IFormatProvider formatProvider)
        {
            if (arg != null && (int)arg != 0)
                return arg.ToString();
            return null;
        }
    }
}
