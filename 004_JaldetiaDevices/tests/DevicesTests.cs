/*
 * Unit tests for three pieces of the library. The first checks the circular string buffer's
 * capacity, order and argument checks. The second checks that the simulated monitor raises arrival
 * and then removal for its single device path and class id. The third checks that vendor and
 * product ids are read from a lower-case HID path.
 */
using System;
using System.Collections.Generic;
using FluentAssertions;
using Jaldetia.Devices.Common;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Jaldetia.Devices.Tests
{
    [TestClass]
    public class DevicesTests
    {
        [TestMethod]
        public void CircularStringBuffer_DropsTheOldestWhenFull_AndListsNewestFirst()
        {
            // With capacity 3, adding "a" to "d" drops "a", leaving b, c and d from oldest to
            // newest.
            var buffer = new CircularStringBuffer(3);
            foreach (var item in new[] { "a", "b", "c", "d" })
                buffer.AddItem(item);

            buffer.GetItems().Should().Equal("b", "c", "d");
            buffer.GetLastNItems(2).Should().Equal("d", "c");
            // A request for more items than are held returns all of them, newest first.
            buffer.GetLastNItems(10).Should().Equal("d", "c", "b");
            // GetRange indexes from the oldest item, so index 1 with a count of 2 covers c and d.
            buffer.GetRange(1, 2).Should().Equal("c", "d");
            ((Action)(() => new CircularStringBuffer(0))).Should().Throw<ArgumentOutOfRangeException>();
        }

        [TestMethod]
        public void SimulatedDeviceMonitor_RaisesArrivalAndRemovalOfItsDevice()
        {
            var classId = Guid.NewGuid();
            // The utilities are only passed to the base monitor; the events come from
            // FireDeviceConnectedEvent and FireDeviceDisconnectedEvent.
            var monitor = new SimulatedDeviceMonitor(new DeviceUtilities(), @"USB\VID_1FC9&PID_FFF0", classId);
            var events = new List<DeviceConnectionChangedEventArgs>();
            monitor.DeviceConnectionChanged += (sender, e) => events.Add(e);

            monitor.FireDeviceConnectedEvent();
            monitor.FireDeviceDisconnectedEvent();

            events.Should().HaveCount(2);
            events[0].EventType.Should().Be(DeviceEventType.DeviceArrival);
            events[1].EventType.Should().Be(DeviceEventType.DeviceRemoveComplete);
            events.Should().OnlyContain(e => e.DevicePath == @"USB\VID_1FC9&PID_FFF0" && e.ClassId == classId);
        }

        [TestMethod]
        public void DeviceUtilities_ReadsVendorAndProductIdsFromAPath()
        {
            var utilities = new DeviceUtilities();
            const string path = @"\\?\hid#vid_03eb&pid_2423#7&1a2b&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";

            // The path holds "vid_03eb" in lower case, so the constants must equal the upper-cased
            // digits.
            utilities.GetVendorIdFromDevicePath(path).Should().Be(Constants.JaldetiaCanBoardVendorId);
            utilities.GetProductIdFromDevicePath(path).Should().Be(Constants.JaldetiaCanBoardProductId);
            utilities.GetVendorIdFromDevicePath("COM3").Should().BeEmpty();
        }
    }
}
