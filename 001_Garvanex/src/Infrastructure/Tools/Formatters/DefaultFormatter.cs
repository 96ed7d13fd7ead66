/*
 * Formats any value with its own ToString, ignoring the format, and turns null into an empty
 * string.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.ComponentModel;
    using Utililities;

    public class DefaultFormatter : Formatter
    {
        public override string Format([Localizable(false)] string format, object arg, IFormatProvider formatProvider)
        {
            return arg != null ? arg.ToString() : string.Empty;
        }
    }
}
