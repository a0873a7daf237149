using System;

namespace Jaldetia.Common.Utilities.Helpers
{
    /// <summary>Comparisons and formatting of numbers.</summary>
    public static class NumericExtensions
    {
        public static bool Equals3DigitPrecision(this float value, float other) => EqualsToDigits(value, other, 3);

        public static bool Equals5DigitPrecision(this float value, float other) => EqualsToDigits(value, other, 5);

        public static bool Equals5DigitPrecision(this double value, double other) => EqualsToDigits(value, other, 5);

        public static bool Equals7DigitPrecision(this float value, float other) => EqualsToDigits(value, other, 7);

        /// <summary>True when min &lt;= value &lt;= max.</summary>
        public static bool InRange<T>(this T value, T min, T max) where T : IComparable<T>
        {
            return value.CompareTo(min) >= 0 && value.CompareTo(max) <= 0;
        }

        /// <summary>Eight lowercase hex digits with a 0x prefix, for example 255 gives "0x000000ff".</summary>
        public static string ToHex(this uint value)
        {
            return $"0x{value:x8}";
        }

        /// <summary>
        /// Equal when the difference is at most 10^-digits, taken relative to the larger magnitude
        /// once that exceeds 1: decimals near zero, significant digits for large values.
        /// </summary>
        private static bool EqualsToDigits(double value, double other, int digits)
        {
            var scale = Math.Max(1d, Math.Max(Math.Abs(value), Math.Abs(other)));
            return Math.Abs(value - other) <= Math.Pow(10, -digits) * scale;
        }
    }
}
