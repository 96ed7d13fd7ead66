/*
 * Names a DayOfWeek in the current UI culture's language; the argument must be a boxed DayOfWeek.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.Globalization;

    public class WeekDayFormatter : Utililities.Formatter
    {
        public override String Format(String format, Object arg, IFormatProvider formatProvider)
        {
            var dayOfWeek = (DayOfWeek)arg;
            return CultureInfo.CurrentUICulture.DateTimeFormat.GetDayName(dayOfWeek);
        }
    }
}
