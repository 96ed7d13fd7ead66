/*
 * Checks utility extensions against fixed inputs and expected outputs: formatting through a custom
 * formatter, turning lookup entries into a list, colour arithmetic, picking a unit prefix
 * multiplier, and per-object attached values. Each test builds its own inputs. AttachedProperty
 * values, however, persist between separate static calls, keyed by owner object and key name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Xunit;
using static Garvanex.Infrastructure.Utililities.Conversion;

namespace Garvanex.Tests
{
    public class UtilitiesRulesTests
    {
        /// <summary>
        /// Returns the format and the argument joined by a colon, with "null" for a missing
        /// argument, so each assertion shows exactly which format and value reached the formatter.
        /// </summary>
        private class EchoFormatter : Formatter
        {
            public override string Format(string format, object arg, IFormatProvider formatProvider)
            {
                return format + ":" + (arg ?? "null");
            }
        }

        [Fact]
        public void FormatWith_PassesValueAndFormatToFormatter_OrFallsBackToValueText()
        {
            // Held as ICustomFormatter, whose own Format takes three arguments. The two-argument
            // call below therefore comes from the imported helpers and must forward to this
            // override, as "G:5" shows.
            ICustomFormatter formatter = new EchoFormatter();
            // With a formatter, the optional second argument becomes the format: ";" and 7 give
            // ";:7". A null value with no format reaches the formatter with no format text and
            // gives ":null".
            Assert.Equal(";:7", 7.FormatWith(formatter, ";"));
            Assert.Equal(":null", ((object)null).FormatWith(formatter));
            Assert.Equal("G:5", formatter.Format("G", 5));

            // Without a formatter the value's own text is used, and a format string acts as a
            // composite pattern: "[{0}]" wraps 7 as "[7]". A null value stays null rather than
            // becoming text.
            Assert.Equal("7", 7.FormatWith(null));
            Assert.Equal("[7]", 7.FormatWith(null, "[{0}]"));
            Assert.Null(((object)null).FormatWith(null));
        }

        [Fact]
        public void ToLookupEntryList_FormatsEachKeyWithTheGivenFormatter()
        {
            // The "old" texts are replaced: each key goes through the formatter, and the keys come
            // back boxed as object.
            var entries = new[] { new LookupEntry<int>(1, "old"), new LookupEntry<int>(2, "old") };

            var list = entries.ToLookupEntryList(new EchoFormatter());

            Assert.Equal(new object[] { 1, 2 }, list.ConvertAll(x => x.Key));
            Assert.Equal(new[] { ":1", ":2" }, list.ConvertAll(x => x.Text));
        }

        [Fact]
        public void ColorTools_BlendsDarkensLightensAndMakesOpaque()
        {
            // Blending by 0.3 moves each channel 30% of the way to the second colour: red
            // 0+0.3*100=30, green 100+0.3*100=130, blue 200+0.3*(0-200)=140.
            var blended = Color.FromArgb(255, 0, 100, 200).Blend(Color.FromArgb(255, 100, 200, 0), 0.3f);
            Assert.Equal(Color.FromArgb(255, 30, 130, 140).ToArgb(), blended.ToArgb());

            // A negative factor scales each channel down by that fraction: 200*0.95=190 and
            // 100*0.95=95. Alpha 128 is kept, since ToArgb compares it too.
            var darker = Color.FromArgb(128, 200, 100, 0).ChangeColorBrightness(-0.05f);
            Assert.Equal(Color.FromArgb(128, 190, 95, 0).ToArgb(), darker.ToArgb());

            // A positive factor moves each channel toward 255 by that fraction of the gap:
            // 55+(255-55)*0.5=155, 155+50=205, and 255 stays 255.
            var lighter = Color.FromArgb(255, 55, 155, 255).ChangeColorBrightness(0.5f);
            Assert.Equal(Color.FromArgb(255, 155, 205, 255).ToArgb(), lighter.ToArgb());

            // RemoveAlpha sets alpha to 255 and leaves the colour channels unchanged.
            Assert.Equal(Color.FromArgb(255, 245, 251, 247).ToArgb(), Color.FromArgb(100, 245, 251, 247).RemoveAlpha().ToArgb());
        }

        [Fact]
        public void Multiplier_PicksTheLargestPrefixWithinBounds()
        {
            // Binary steps are powers of 1024, and the last two arguments bound the allowed steps.
            // 1536 falls in step 1, so it is divided by 1024 to give 1.5 with prefix "Ki".
            var kibi = Multiplier.GetMultiplier(1536, MultiplierType.Binary, 1, 6);
            Assert.Equal(1.5, kibi.Calculate(1536));
            Assert.Equal("Ki", kibi.GetUnit(UnitType.Bytes));

            // Decimal steps are powers of 1000: 8000/1000 gives 8 with prefix "k".
            var kilo = Multiplier.GetMultiplier(8000, MultiplierType.Decimal, 1, 6);
            Assert.Equal(8.0, kilo.Calculate(8000));
            Assert.Equal("k", kilo.GetUnit(UnitType.Bytes));

            // The step is chosen by magnitude, so -2500000 picks "M" and keeps its sign when
            // scaled to -2.5.
            var mega = Multiplier.GetMultiplier(-2500000, MultiplierType.Decimal, 0, 6);
            Assert.Equal("M", mega.GetUnit(UnitType.Bytes));
            Assert.Equal(-2.5, mega.Calculate(-2500000));

            // Below the lowest allowed step the value is still scaled by it; above the highest it
            // stays at the highest.
            Assert.Equal(0.5, Multiplier.GetMultiplier(512, MultiplierType.Binary, 1, 6).Calculate(512));
            // 5e6 would need "M", but the upper bound 1 holds it at "k": 5e6/1000 gives 5000.
            var capped = Multiplier.GetMultiplier(5e6, MultiplierType.Decimal, 0, 1);
            Assert.Equal("k", capped.GetUnit(UnitType.Bytes));
            Assert.Equal(5000.0, capped.Calculate(5e6));
        }

        [Fact]
        public void AttachedProperty_KeepsValuesPerOwnerAndKey()
        {
            var first = new object();
            var second = new object();

            // The second WindowState set replaces the first for the same owner and key, and
            // "Other" is stored beside it.
            AttachedProperty.SetAttachedProperty(first, "WindowState", FormWindowState.Maximized);
            AttachedProperty.SetAttachedProperty(first, "Other", 1);
            AttachedProperty.SetAttachedProperty(first, "WindowState", FormWindowState.Minimized);

            Assert.Equal(FormWindowState.Minimized, AttachedProperty.GetAttachedProperty(first, "WindowState"));
            Assert.Equal(1, AttachedProperty.GetAttachedProperty(first, "Other"));
            // A key never set, or an owner that has no values, reads as null rather than throwing.
            Assert.Null(AttachedProperty.GetAttachedProperty(first, "Missing"));
            Assert.Null(AttachedProperty.GetAttachedProperty(second, "WindowState"));
        }
    }
}
