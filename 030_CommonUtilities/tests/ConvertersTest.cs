/*
 * Tests the conversion utilities. Unix time is checked both ways and with local input.
 * Struct-to-byte conversion is checked in both byte orders. The CRC-32 result must match whether
 * computed in one pass or in parts. Signature codes must verify only for their own token.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Common.Utilities.Tests
{
    /// <summary>
    /// Sequential layout pads the int-plus-short struct to eight bytes. That padding is why each
    /// expected array ends with two zeros.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Header
    {
        public int Length;
        public short Code;
    }

    [TestClass]
    public class ConvertersTest
    {
        [TestMethod]
        public void UnixTime_CountsSecondsFromUtcEpoch_BothWays()
        {
            var time = new DateTime(1970, 1, 2, 0, 0, 10, DateTimeKind.Utc);

            // One day (86400 s) plus 10 s gives 86410. The local-time input must give the same
            // count.
            UnixTimeConverter.GetUnixTimestamp(time).Should().Be(86410u);
            UnixTimeConverter.GetUnixTimestamp(time.ToLocalTime()).Should().Be(86410u);
            UnixTimeConverter.GetTimeFromUnixTimestamp(86410u).Should().Be(time);
            UnixTimeConverter.GetTimeFromUnixTimestamp(86410L).Kind.Should().Be(DateTimeKind.Utc);
        }

        [TestMethod]
        public void EndianConverter_SwapsEachFieldForBigEndian_AndLeavesLittleEndianAsIs()
        {
            var header = new Header { Length = 0x01020304, Code = 0x0506 };

            var big = EndianConverter.StructToBytes(header, Endianness.BigEndian);
            // Big endian writes each field most significant byte first: 1,2,3,4 and then 5,6.
            big.Should().Equal(1, 2, 3, 4, 5, 6, 0, 0);
            EndianConverter.BytesToStruct<Header>(big, Endianness.BigEndian).Should().Be(header);
            // Little endian keeps the native order, reversing each field: 4,3,2,1 and 6,5.
            EndianConverter.StructToBytes(header, Endianness.LittleEndian).Should().Equal(4, 3, 2, 1, 6, 5, 0, 0);
        }

        [TestMethod]
        public void Crc32_GivesTheCatalogueCheckValue_AndIncrementalPartsGiveTheSame()
        {
            var data = Encoding.ASCII.GetBytes("123456789");

            // 0xCBF43926 is the standard CRC-32 check value for the ASCII digits 1 to 9.
            new Crc32().CalculateCrc(new MemoryStream(data)).Should().Be(0xCBF43926);
            var incremental = new IncrementalCrc32();
            // Four bytes and then the remaining five must give the same result as one pass.
            incremental.CalculateCrc(data, 0, 4);
            incremental.CalculateCrc(data, 4, 5);
            incremental.GetCalculateCrc().Should().Be(0xCBF43926);
        }

        [TestMethod]
        public void DataSignature_AcceptsTheTokensCodeOnly()
        {
            // The code must verify only for the same token, and only when unaltered: a changed
            // token, a truncated code or an extended code fails.
            var code = "PRINTER-0001".CreateSignature();

            "PRINTER-0001".VerifySignature(code).Should().BeTrue();
            "PRINTER-0002".VerifySignature(code).Should().BeFalse();
            "PRINTER-0001".VerifySignature(code.Substring(0, 5)).Should().BeFalse();
            "PRINTER-0001".VerifySignature(code + "A").Should().BeFalse();
        }
    }
}
