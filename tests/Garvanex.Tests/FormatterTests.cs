/*
 * Checks the formatters of FormatterCollection and the standalone ones through the FormatWith
 * extension. It covers the text each gives for typical values and what each gives for null,
 * missing or out-of-range input: some give null, others an empty string or a set placeholder. It
 * also checks which wrong types make a formatter throw, and the DxHtmlTools helpers that build and
 * escape the markup some formatters return. The weekday check switches the thread's UI culture and
 * restores it afterwards.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Globalization;
using System.Threading;
using Garvanex.Controls;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Tools.Formatters;
using Garvanex.Infrastructure.Utililities;
using Xunit;

namespace Garvanex.Tests
{
    public class FormatterTests
    {
        /// <summary>
        /// Fast has a Display name and Slow has none, so the enum formatter is tested with both the
        /// attribute's name and the bare member name.
        /// </summary>
        private enum Speed
        {
            [Display(Name = "Very fast")] Fast,
            Slow
        }

        [Fact]
        public void J27_FormattersFormatTheirValues()
        {
            var c = new FormatterCollection();
            var date = new DateTime(2020, 1, 2, 3, 4, 5);
            // Binary units divide by 1024: 1536 / 1024 = 1.50 KiB and 512 / 1024 = 0.50 KiB, while
            // 3000000 / 1048576 is about 2.861, shown as 2.86 MiB.
            Assert.Equal("1.50 KiB", 1536.FormatWith(c.BinaryBytesFormatter));
            Assert.Equal("0.50 KiB", 512L.FormatWith(c.BinaryBytesFormatter));
            Assert.Equal("2.86 MiB", 3000000.FormatWith(c.BinaryBytesFormatter));
            // Decimal units divide by 1000, and the bit formatter first multiplies by 8: 1000
            // bytes a second is 8000 bits, shown as 8.00 kb/s, and 2500000 / 1000000 gives 2.50
            // MB/s.
            Assert.Equal("8.00 kb/s", 1000.FormatWith(BytesFormatter.CreateDecimalBitPerSecondFormatter()));
            Assert.Equal("2.50 MB/s", 2500000.0.FormatWith(BytesFormatter.CreateDecimalBytePerSecondFormatter()));
            Assert.Equal("0xFF", 255.FormatWith(c.HexFormatter));
            Assert.Equal("yes", true.FormatWith(c.YesNoFormatter));
            Assert.Equal("disabled", false.FormatWith(c.EnabledDisabledFormatter));
            Assert.Equal("Very fast", Speed.Fast.FormatWith(c.EnumDisplayNameFormatter));
            Assert.Equal("Slow", Speed.Slow.FormatWith(c.EnumDisplayNameFormatter));
            Assert.Equal(string.Format("{0:G}", date), date.FormatWith(c.GeneralDateTimeFormatter));
            Assert.Equal("Hello world", "<b>Hello</b> <color=red>world</color>".FormatWith(c.HtmlToPlainTextFormatter));
            // The colour swatch is the same image tag that BlackSquare gives, wrapped in a color
            // tag naming the value.
            Assert.Equal("<color=Red><image=_125;align=center></color>", Color.Red.FormatWith(c.ColorToHtmlStringFormatter));
            Assert.Equal("<image=_125;align=bottom>", ImageType.BlackSquare.FormatWith(c.ImageTypeToHtmlStringFormatter));
            Assert.Equal("42", 42.FormatWith(c.Default));
            Assert.Equal("8080", 8080.FormatWith(new PortFormatter()));
            Assert.Equal("0x1; 0xA", new[] { 1, 10 }.FormatWith(new ListFormatter(new HexFormatter()), "; "));
            // The display index is one more than the value, so 2 shows as 3.
            Assert.Equal("3", 2.FormatWith(new DisplayIndexFormatter()));
            Assert.Equal("<5>", 5.FormatWith(new UniversalFormatter("<{0}>", "none")));
            Assert.Equal("n5", 5.FormatWith(new DelegateFormatter<int>(x => "n" + x)));
            // The untyped DelegateFormatter gets the format string passed to FormatWith as its
            // first argument.
            Assert.Equal("G:5", 5.FormatWith(new DelegateFormatter((f, x) => f + ":" + x), "G"));
            var lookup = new LookupFormatter(new ILookupEntry[] { new LookupEntry<int>(5, "five") }, "?", "-");
            Assert.Equal("five", 5.FormatWith(lookup));

            // WeekDayFormatter names follow CurrentUICulture, so the test sets de-DE to get a
            // known name. It restores the old culture in finally, because the thread may run other
            // tests afterwards.
            var culture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("Montag", DayOfWeek.Monday.FormatWith(new WeekDayFormatter()));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void Formatters_BlanksNullsAndRefusals()
        {
            var c = new FormatterCollection();
            var lookup = new LookupFormatter(new ILookupEntry[] { new LookupEntry<int>(5, "five") }, "?", "-");

            // Blank or null texts for missing values, unknown keys and values out of range.
            Assert.Null(0.FormatWith(new PortFormatter()));
            Assert.Null(((object)null).FormatWith(new PortFormatter()));
            Assert.Equal("", ((object)null).FormatWith(c.YesNoFormatter));
            Assert.Equal("", ((object)null).FormatWith(c.Default));
            Assert.Equal("none", ((object)null).FormatWith(new UniversalFormatter("<{0}>", "none")));
            Assert.Equal("-", ((object)null).FormatWith(lookup));
            // The lookup is keyed by the int 5; the long 5L is expected not to match and gets the
            // unknown-key text, while null gets the missing-value text.
            Assert.Equal("?", 5L.FormatWith(lookup));
            // Transparent and a value that is not a colour both give an empty string instead of a
            // tag.
            Assert.Equal("", Color.Transparent.FormatWith(c.ColorToHtmlStringFormatter));
            Assert.Equal("", "x".FormatWith(c.ColorToHtmlStringFormatter));
            // Formatters that cannot use a value return null instead of throwing: a plain object
            // for bytes, null for hex, a string for enums, a single int for the list formatter and
            // an int for HTML text.
            Assert.Null(new object().FormatWith(c.BinaryBytesFormatter));
            Assert.Null(((object)null).FormatWith(c.HexFormatter));
            Assert.Null("text".FormatWith(c.EnumDisplayNameFormatter));
            Assert.Null(5.FormatWith(new ListFormatter(c.Default)));
            Assert.Null(5.FormatWith(c.HtmlToPlainTextFormatter));
            Assert.Equal("1", "x".FormatWith(new DisplayIndexFormatter()));

            // Values of the wrong type are refused.
            Assert.Throws<InvalidCastException>(() => "x".FormatWith(new PortFormatter()));
            Assert.Throws<InvalidCastException>(() => "x".FormatWith(c.YesNoFormatter));
            Assert.Throws<InvalidCastException>(() => 1.FormatWith(c.GeneralDateTimeFormatter));
            // WeekDayFormatter does not guard null; it throws NullReferenceException, unlike the
            // formatters above that return a blank.
            Assert.Throws<NullReferenceException>(() => ((object)null).FormatWith(new WeekDayFormatter()));
            Assert.Throws<ArgumentNullException>(() => new UniversalDateTimeFormatter(null));
        }

        [Fact]
        public void J28_HtmlToolsBuildMarkup()
        {
            // Escaping doubles each angle bracket, and the plain-text formatter turns the doubled
            // brackets back into single ones.
            Assert.Equal("a <<b>> c", "a <b> c".EscapeHtmlTags());
            Assert.Equal("a <b> c", "a <b> c".EscapeHtmlTags().FormatWith(new FormatterCollection().HtmlToPlainTextFormatter));
            Assert.Null(((string)null).EscapeHtmlTags());
            // Each helper wraps the whole string it gets, so the last call gives the outermost
            // tag.
            Assert.Equal("<b><i><u>x</u></i></b>", "x".Underline().Italize().Bold());
            Assert.Equal("<href=\"http://h\">home</href>", "http://h".Link("home"));
            Assert.Equal("<href=\"http://h\">http://h</href>", "http://h".Link());
            // A colour without a name comes out as hex RGB: 16, 32, 48 become #102030.
            Assert.Equal("<color=#102030>x</color>", "x".Color(Color.FromArgb(16, 32, 48)));
            Assert.Equal("<backcolor=Yellow>x</backcolor>", "x".BackColor(Color.Yellow));
            Assert.Equal("<size=12>x</size>", "x".Size(12));
            // Relative sizes carry an explicit sign, and a SizeKind outside the enum's members
            // throws ArgumentOutOfRangeException.
            Assert.Equal("<size=+2>x</size>", "x".Size(2, DxHtmlTools.SizeKind.Relative));
            Assert.Equal("<size=-2>x</size>", "x".Size(-2, DxHtmlTools.SizeKind.Relative));
            Assert.Throws<ArgumentOutOfRangeException>(() => "x".Size(1, (DxHtmlTools.SizeKind)5));
            Assert.Equal("a<image=pic;size=16,8;align=top>", "a".AppendImageTag("pic", DxHtmlTools.ImageVerticalAlignment.Top, new Size(16, 8)));
            Assert.Equal("a<image=_125;align=bottom>", "a".AppendImageTag(ImageType.BlackSquare));
        }
    }
}
