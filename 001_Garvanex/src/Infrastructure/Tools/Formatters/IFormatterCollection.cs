/*
 * Groups shared IFormatter instances, one read-only property per conversion: enabled/disabled,
 * yes/no, enum display names, image types and colors to HTML, general dates, hex, results, HTML to
 * plain text and binary bytes, plus a Default formatter.
 */
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Tools.Formatters {
    public interface IFormatterCollection {
        IFormatter EnabledDisabledFormatter { get; }
        IFormatter EnumDisplayNameFormatter { get; }
        IFormatter YesNoFormatter { get; }
        IFormatter ImageTypeToHtmlStringFormatter { get; }
        IFormatter ColorToHtmlStringFormatter { get; }
        IFormatter GeneralDateTimeFormatter { get; }
        IFormatter HexFormatter { get; }
        IFormatter ResultFormatter { get; }
        IFormatter HtmlToPlainTextFormatter { get; }
        IFormatter BinaryBytesFormatter { get; }
        IFormatter Default { get; }
    }
}
