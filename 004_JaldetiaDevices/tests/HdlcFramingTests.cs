/*
 * Tests the CAN interface send and receive transforms from DeviceFactory. They check the framing,
 * the escaping, the CRC byte order and the round trip, and that receive rejects a frame with a
 * changed byte or a missing closing flag.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Jaldetia.Devices.Tests
{
    [TestClass]
    public class HdlcFramingTests
    {
        private readonly DeviceFactory _factory = new DeviceFactory();

        [TestMethod]
        public void SendFrame_IsFlaggedEscapedAndCrcd_AndReceiveGivesThePacketBack()
        {
            var packet = new byte[] { 0x01, 0x7E, 0x02, 0x7D, 0x03 };

            var frame = _factory.CreateCanInterfaceSendTransform().Transform(packet);

            frame.First().Should().Be(0x7E);
            frame.Last().Should().Be(0x7E);
            frame.Skip(1).Take(frame.Count - 2).Should().NotContain(0x7E);
            // 0x7E inside the frame becomes 7D 5E (0x7E XOR 0x20), and 0x7D becomes 7D 5D.
            frame.Take(7).Should().Equal(0x7E, 0x01, 0x7D, 0x5E, 0x02, 0x7D, 0x5D);
            _factory.CreateCanInterfaceReceiveTransform().Transform(frame).Should().Equal(packet);
        }

        [TestMethod]
        public void Crc_IsX25LowByteFirst()
        {
            var frame = _factory.CreateCanInterfaceSendTransform().Transform(Encoding.ASCII.GetBytes("123456789"));

            // Nine data bytes plus the opening flag make 10 bytes. The X.25 check value of
            // "123456789" is 0x906E, which is sent low byte first as 6E 90, and neither byte needs
            // escaping.
            frame.Skip(10).Should().Equal(0x6E, 0x90, 0x7E);
        }

        [TestMethod]
        public void Receive_RejectsCorruptedOrUnflaggedFrames()
        {
            var receive = _factory.CreateCanInterfaceReceiveTransform();
            var frame = _factory.CreateCanInterfaceSendTransform().Transform(new byte[] { 0x10, 0x20, 0x30 }).ToArray();

            var corrupted = (byte[])frame.Clone();
            // frame[2] is the data byte 0x20, which becomes 0x21, so the CRC no longer matches.
            corrupted[2] ^= 0x01;
            var unflagged = frame.Take(frame.Length - 1).ToArray();

            ((Action)(() => receive.Transform(corrupted))).Should().Throw<InvalidDataException>();
            ((Action)(() => receive.Transform(unflagged))).Should().Throw<InvalidDataException>();
        }
    }
}
