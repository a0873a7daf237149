/*
 * Pins the numeric helpers down by example: equality to a number of digits both near zero and for
 * large values, InRange with both bounds included, the hex text of an unsigned value, and enum
 * descriptions.
 */
using FluentAssertions;
using Jaldetia.Common.Utilities.Helpers;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Jaldetia.Common.Utilities.Tests
{
    [TestClass]
    public class NumericExtensionsTests
    {
        [TestMethod]
        public void DigitPrecision_IsDecimalsNearZero_AndSignificantDigitsForLargeValues()
        {
            // Near zero the digit count acts as decimal places: at seven digits 1e-8 equals 0 but
            // 1e-6 does not, and at three digits 0.0004 equals 0 but 0.002 does not.
            1e-8f.Equals7DigitPrecision(0f).Should().BeTrue();
            1e-6f.Equals7DigitPrecision(0f).Should().BeFalse();
            0.0004f.Equals3DigitPrecision(0).Should().BeTrue();
            0.002f.Equals3DigitPrecision(0).Should().BeFalse();

            // For large values the count is of significant digits: 100000 and 100000.5 differ in
            // the seventh digit but agree to five.
            100000f.Equals7DigitPrecision(100000.5f).Should().BeFalse();
            100000f.Equals5DigitPrecision(100000.5f).Should().BeTrue();
            (0.1 + 0.2).Equals5DigitPrecision(0.3).Should().BeTrue();
        }

        [TestMethod]
        public void InRange_IncludesBothBounds_AndToHexGivesEightLowercaseDigits()
        {
            5.InRange(1, 5).Should().BeTrue();
            1.InRange(1, 5).Should().BeTrue();
            6.InRange(1, 5).Should().BeFalse();
            (-0.1f).InRange(0f, 1f).Should().BeFalse();

            // 255 becomes 0x followed by eight zero-padded lowercase hex digits.
            255u.ToHex().Should().Be("0x000000ff");
        }

        private enum Method
        {
            [System.ComponentModel.Description("GET")]
            Get,
            Post,
        }

        [TestMethod]
        public void ToDescription_GivesTheDescriptionText_OrTheName()
        {
            Method.Get.ToDescription().Should().Be("GET");
            // Post has no Description attribute, so ToDescription falls back to the member name.
            Method.Post.ToDescription().Should().Be("Post");
        }
    }
}
