/*
 * Formats a numeric byte count or rate as a scaled value with a unit prefix. Format converts the
 * argument to double and optionally transforms it with the stored delegate. It then lets
 * Multiplier pick a binary or decimal scale for that number and fills a format string whose slot 0
 * takes the scaled value and slot 1 the unit text.
 */
namespace Garvanex.Infrastructure.Tools.Formatters
{
    using System;
    using System.ComponentModel;
    using Utililities;
    using static Utililities.Conversion;

    public class BytesFormatter : Formatter
    {
        private readonly String _format;
        private readonly Func<double, double> _func;
        private readonly MultiplierType _multiplierType;
        private readonly UnitType _unitType;

        public BytesFormatter(MultiplierType multiplierType, UnitType unitType, String format, Func<double, double> func)
        {
            _multiplierType = multiplierType;
            _unitType = unitType;
            _format = format;
            _func = func;
        }

        public static BytesFormatter CreateBinaryByteFormatter()
        {
            return new BytesFormatter(MultiplierType.Binary, UnitType.Bytes, "{0:0.00} {1}B", null);
        }

        public static BytesFormatter CreateDecimalBitPerSecondFormatter()
        {
            return new BytesFormatter(MultiplierType.Decimal,
                                      UnitType.Bytes,
                                      "{0:0.00} {1}b/s",
                                      x => x * 8);
        }

        public static BytesFormatter CreateDecimalBytePerSecondFormatter()
        {
            return new BytesFormatter(MultiplierType.Decimal, UnitType.Bytes, "{0:0.00} {1}B/s", null);
        }

        public override String Format([Localizable(false)] String format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
                return null;

            // A non-empty format passed by the caller replaces the stored one.
            if (String.IsNullOrEmpty(format))
                format = _format;

            // Arguments without IConvertible yield null, just like a null argument.
            if (!(arg is IConvertible))
                return null;

            double decimalByteRate = Convert.ToDouble(arg);

            if (_func != null)
                decimalByteRate = _func(decimalByteRate);

            Multiplier multiplier = Multiplier.GetMultiplier(decimalByteRate, _multiplierType, 1, 6);

            return String.Format(format,
                                 multiplier.Calculate(decimalByteRate),
                                 multiplier.GetUnit(_unitType));
        }
    }
}
