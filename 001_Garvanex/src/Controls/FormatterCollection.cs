/*
 * Builds a fixed set of IFormatter instances once, in the constructor, and exposes each through a
 * property with a private setter, so callers can read them but not replace them. All eleven
 * properties are assigned before the constructor returns.
 */
namespace Garvanex.Controls
{
	using Garvanex.Infrastructure.Tools.Formatters;
	using Garvanex.Infrastructure.Utililities;

	public class FormatterCollection : IFormatterCollection
	{
		public FormatterCollection()
		{
			EnumDisplayNameFormatter = new EnumDisplayNameFormatter();
			// The same BoolFormatter type serves both true/false word pairs; only the two strings
			// passed in differ.
			EnabledDisabledFormatter = new BoolFormatter("enabled", "disabled");
			YesNoFormatter = new BoolFormatter("yes", "no");
			ImageTypeToHtmlStringFormatter = new ImageTypeToHtmlStringFormatter();
			// "{0:G}" is a .NET composite format that uses the general date/long time pattern.
			GeneralDateTimeFormatter = new UniversalDateTimeFormatter("{0:G}");
			HexFormatter = new HexFormatter();
			// ResultFormatter and Default are two separate DefaultFormatter instances, not one
			// shared object.
			ResultFormatter = new DefaultFormatter();
			HtmlToPlainTextFormatter = new HtmlToPlainTextFormatter();
			ColorToHtmlStringFormatter = new ColorToHtmlStringFormatter();
			BinaryBytesFormatter = BytesFormatter.CreateBinaryByteFormatter();
			Default = new DefaultFormatter();
		}

		public IFormatter EnabledDisabledFormatter { get; private set; }

		public IFormatter EnumDisplayNameFormatter { get; private set; }

		public IFormatter ColorToHtmlStringFormatter { get; private set; }

		public IFormatter GeneralDateTimeFormatter { get; private set; }

		public IFormatter HexFormatter { get; private set; }

		public IFormatter HtmlToPlainTextFormatter { get; private set; }

		public IFormatter ImageTypeToHtmlStringFormatter { get; private set; }

		public IFormatter ResultFormatter { get; private set; }

		public IFormatter YesNoFormatter { get; private set; }

		public IFormatter BinaryBytesFormatter { get; private set; }

		public IFormatter Default { get; private set; }
	}
}
