/*
 * Tests the DateTime and Unix timestamp extensions in both directions, using the epoch and one
 * fixed instant. That instant's timestamp appears in both test classes, so each conversion is
 * checked against the same pair.
 */
using System;
using FluentAssertions;
using JobManager.SlicerWrapper.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace JobManager.SlicerWrapper.Tests.Utils
{
    [TestClass]
    public class DateTimeExtensionsTest
    {
        [TestClass]
        public class WhenConvertingDateTimeToTimestamp
        {
            [TestMethod]
            public void ShouldConvertCorrectly()
            {
                // Arrange
                // Act
                // Assert
                new DateTime(1970, 1, 1).ToUnixTimestamp().Should().Be(0);
                // The same DateTime and number pair is asserted in reverse below, so the two
                // extensions must agree on it.
                new DateTime(2012, 12, 21, 23, 59, 59).ToUnixTimestamp().Should().Be(1356134399);
            }

            [TestClass]
            public class AndValueIsLessThan19700101
            {
                [TestMethod]
                public void ShouldThrowArgumentOutOfRangeException()
                {
                    // Arrange
                    // Act
                    // Assert
                    Func<ulong> act = () => new DateTime(1970, 1, 1).AddTicks(-1).ToUnixTimestamp();

                    // ToUnixTimestamp returns an unsigned ulong, so one tick before the epoch must
                    // be rejected with ArgumentOutOfRangeException.
                    act.Should().Throw<ArgumentOutOfRangeException>();
                }
            }
        }

        [TestClass]
        public class WhenConvertingFromTimestamp
        {
            [TestMethod]
            public void ShouldConvertCorrectly()
            {
                // Arrange
                // Act
                // Assert
                0UL.FromUnixTimestamp().Should().Be(new DateTime(1970, 1, 1));
                // This mirrors the pair from the ToUnixTimestamp test, so converting this value
                // back gives the same DateTime.
                1356134399UL.FromUnixTimestamp().Should().Be(new DateTime(2012, 12, 21, 23, 59, 59));
            }
        }
    }
}
