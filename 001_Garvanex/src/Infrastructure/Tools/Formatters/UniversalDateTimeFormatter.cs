/*
 * Formats a nullable DateTime with a fixed format string and no conversion step.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;

    public class UniversalDateTimeFormatter : UniversalFormatterWithConversion<DateTime?>
    {
        public UniversalDateTimeFormatter(String formatString)
            : base(formatString)
        {
        }
    }
}
