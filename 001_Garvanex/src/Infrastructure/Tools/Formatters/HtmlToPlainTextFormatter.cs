/*
 * Strips markup from a string by letting the DevExpress string parser split it into blocks and
 * keeping only the text; a non-string argument yields null.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using DevExpress.Utils.Text;
    using DevExpress.Utils.Text.Internal;

    public class HtmlToPlainTextFormatter : Utililities.Formatter
    {
        public override string Format(string format, object arg, IFormatProvider formatProvider)
        {
            var s = arg as String;
            if (s == null)
                return null;

            try
            {
                List<StringBlock> blocks = StringParser.Parse(Color.Empty, Color.Empty, new HyperlinkSettings(), 10, s, true);
                // Non-empty text blocks are joined with single spaces; if parsing throws, the
                // input string is returned unchanged.
                return String.Join(" ", blocks.Where(x => x.Type == StringBlockType.Text && !x.IsEmpty).Select(x => x.Text));
            }
            catch
            {
                return s;
            }
        }
    }
}
