/*
 * Declares the factory that creates the library's polling serial ports, device monitors, device
 * utilities, system port managers and CAN interface packet transforms, each returned through its
 * interface.
 */
using System;
using Jaldetia.Devices.Common.Interfaces.PacketTransforms;
using Jaldetia.Devices.Ports.Interfaces;

namespace Jaldetia.Devices.Common.Interfaces;

/// <summary>
/// Creates the ports, monitors, utilities and packet transforms of the devices library.
/// </summary>
public interface IDeviceFactory
{
    IPollingSerialPort CreatePollingSerialPort(string portName, int baudRate);
    IDeviceMonitor CreateDeviceMonitor(IntPtr windowHandle);
    IDeviceMonitor CreateDeviceMonitor();
    IDeviceMonitor CreateDeviceMonitor(IDeviceUtilities deviceUtilities);
    IDeviceUtilities CreateDeviceUtilities();
    /// <summary>
    /// Both overloads take a monitor; the second also takes the utilities to use, while the first
    /// leaves that choice to the implementation.
    /// </summary>
    ISystemPortManager CreateSystemPortManager(IDeviceMonitor deviceMonitor);
    ISystemPortManager CreateSystemPortManager(IDeviceMonitor deviceMonitor, IDeviceUtilities deviceUtilities);
    /// <summary>
    /// The send and receive transforms work as a pair: HdlcFramingTests expect receive to return
    /// the exact packet that send was given.
    /// </summary>
    IPacketTransform CreateCanInterfaceSendTransform();
    IPacketTransform CreateCanInterfaceReceiveTransform();
}
