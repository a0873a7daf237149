/*
 * Builds port, device monitor, port manager and packet-transform objects and returns them as
 * interfaces. Overloads pass work down to the most specific one: monitor creation ends in the
 * overload that takes utilities, and the port manager gets new utilities when the caller gives
 * none. The two CAN interface transforms are chains built from matching HDLC steps.
 */
using Jaldetia.Devices.Common;
using Jaldetia.Devices.Common.Interfaces;
using Jaldetia.Devices.Common.Interfaces.PacketTransforms;
using Jaldetia.Devices.Common.PacketTransforms;
using Jaldetia.Devices.Common.PacketTransforms.Hdlc;
using Jaldetia.Devices.Ports;
using Jaldetia.Devices.Ports.Interfaces;
using System;

namespace Jaldetia.Devices
{
    public class DeviceFactory : IDeviceFactory
    {
        public IPollingSerialPort CreatePollingSerialPort(string portName, int baudRate)
        {
            return new PollingSerialPort(portName, baudRate, true);
        }

        /// <summary>
        /// The window handle is not used, so this returns the same kind of monitor as the
        /// parameterless overload.
        /// </summary>
        public IDeviceMonitor CreateDeviceMonitor(IntPtr windowHandle)
        {
            return CreateDeviceMonitor();
        }

        public IDeviceMonitor CreateDeviceMonitor()
        {
            return CreateDeviceMonitor(new DeviceUtilities());
        }

        /// <summary>
        /// Rejects null before the monitor is built. The parameterless overload passes a new
        /// DeviceUtilities instance.
        /// </summary>
        public IDeviceMonitor CreateDeviceMonitor(IDeviceUtilities deviceUtilities)
        {
            if (deviceUtilities == null)
                throw new ArgumentNullException();

            return new DeviceMonitor(deviceUtilities);
        }

        public IDeviceUtilities CreateDeviceUtilities()
        {
            return new DeviceUtilities();
        }

        public ISystemPortManager CreateSystemPortManager(IDeviceMonitor deviceMonitor)
        {
            // Each call creates its own DeviceUtilities, so the manager never shares the utilities
            // instance held by the monitor.
            return CreateSystemPortManager(deviceMonitor, CreateDeviceUtilities());
        }

        public ISystemPortManager CreateSystemPortManager(IDeviceMonitor deviceMonitor, IDeviceUtilities deviceUtilities)
        {
            // Null arguments are rejected by the SystemPortManager constructor, which also
            // subscribes to the monitor's connection events and reads an initial port list.
            return new SystemPortManager(deviceMonitor, deviceUtilities);
        }

        public IPacketTransform CreateCanInterfaceSendTransform()
        {
            // The steps are listed as CRC insertion, then marker insertion, then encoding. The
            // receive chain lists the matching removal steps in reverse order.
            return new PacketTransformChain
            (
                new HdlcInsertCrcTransform(new AggregateCrcValidator()),
                new HdlcInsertMarkersTransform(),
                new HdlcEncodeTransform()
            );
        }

        public IPacketTransform CreateCanInterfaceReceiveTransform()
        {
            // Each call builds a new chain with its own AggregateCrcValidator, so no chain shares
            // a validator with another.
            return new PacketTransformChain
            (
                new HdlcDecodeTransform(),
                new HdlcRemoveMarkersTransform(),
                new HdlcRemoveCrcTransform(new AggregateCrcValidator())
            );
        }
    }
}
