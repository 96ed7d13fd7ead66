using System;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// Unit scaling with multiplier prefixes: decimal steps of 1000 (k, M, G, ...) or binary
    /// steps of 1024 (Ki, Mi, Gi, ...).
    /// </summary>
    public static class Conversion
    {
        public enum MultiplierType
        {
            Binary,
            Decimal
        }

        public enum UnitType
        {
            Bytes
        }

        /// <summary>
        /// One prefix step: exponent 0 is the plain unit, 1 is kilo (or kibi), up to 6, exa (or
        /// exbi).
        /// </summary>
        public class Multiplier
        {
            private static readonly string[] DecimalPrefixes = { "", "k", "M", "G", "T", "P", "E" };
            private static readonly string[] BinaryPrefixes = { "", "Ki", "Mi", "Gi", "Ti", "Pi", "Ei" };

            private readonly MultiplierType _type;
            private readonly int _exponent;
            private readonly double _factor;

            private Multiplier(MultiplierType type, int exponent)
            {
                _type = type;
                _exponent = exponent;
                _factor = Math.Pow(type == MultiplierType.Binary ? 1024 : 1000, exponent);
            }

            /// <summary>
            /// Picks the largest exponent within the bounds whose factor does not exceed the size
            /// of the value, so the scaled value is at least 1 unless minExponent forbids a
            /// smaller step: with bounds 1 and 6, 1536 bytes gives 1.5 Ki and 512 bytes 0.5 Ki.
            /// </summary>
            public static Multiplier GetMultiplier(double value, MultiplierType type, int minExponent, int maxExponent)
            {
                var exponent = minExponent;
                var step = type == MultiplierType.Binary ? 1024 : 1000;
                var size = Math.Abs(value);
                while (exponent < maxExponent && size >= Math.Pow(step, exponent + 1))
                    exponent++;
                return new Multiplier(type, exponent);
            }

            public double Calculate(double value)
            {
                return value / _factor;
            }

            /// <summary>
            /// The prefix to write before the unit symbol, for example "Ki" before "B".
            /// </summary>
            public string GetUnit(UnitType unitType)
            {
                return (_type == MultiplierType.Binary ? BinaryPrefixes : DecimalPrefixes)[_exponent];
            }
        }
    }
}
