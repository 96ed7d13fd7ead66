/*
 * Formats an enum value through GetEnumDisplayName; any argument that is not an enum, including
 * null, yields null.
 */
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;

    public class EnumDisplayNameFormatter : Utililities.Formatter
    {
        public override String Format(String format, Object arg, IFormatProvider formatProvider)
        {
            var e = arg as Enum;
            if (!(arg is Enum))
                return null;
            return e.GetEnumDisplayName();
        }
    }
}
