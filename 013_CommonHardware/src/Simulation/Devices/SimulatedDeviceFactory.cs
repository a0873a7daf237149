/*
 * Supplies simulated device objects for running without attached hardware. In the factory only
 * CreateDeviceUtilities returns an object. Its SimulatedDeviceUtilities answers vendor and product
 * ID lookups by searching a device path for the main board IDs from HardwareConstants.
 * SimulatedDeviceInfo describes a fixed HID-type device whose Windows path carries those IDs and
 * the main board class GUID. The remaining members throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using Jaldetia.Common.Utilities.Threading;
using Jaldetia.Common.Utilities.Win32.NativeStructs;
using Jaldetia.Devices;
using Jaldetia.Devices.Common;
using Jaldetia.Devices.Common.Interfaces;
using Jaldetia.Devices.Common.Interfaces.PacketTransforms;
using Jaldetia.Devices.Ports.Interfaces;

namespace Common.Hardware.Simulation.Devices
{
        public class SimulatedDeviceFactory : IDeviceFactory
    {
        /// <summary>
        /// Throwing here means any simulated startup that asks this factory for a serial port,
        /// device monitor, port manager or CAN transform fails at that call.
        /// </summary>
        public IPollingSerialPort CreatePollingSerialPort(string portName, int baudRate)
        {
            throw new NotImplementedException();
        }

        public IDeviceMonitor CreateDeviceMonitor(IntPtr windowHandle)
        {
            throw new NotImplementedException();
        }

        public IDeviceMonitor CreateDeviceMonitor()
        {
            throw new NotImplementedException();
        }

        public IDeviceMonitor CreateDeviceMonitor(IDeviceUtilities deviceUtilities)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns a fresh instance on each call; the utilities hold no state, so instances are
        /// interchangeable.
        /// </summary>
        public IDeviceUtilities CreateDeviceUtilities()
        {
            return new SimulatedDeviceUtilities();
        }

        public ISystemPortManager CreateSystemPortManager(IDeviceMonitor deviceMonitor)
        {
            throw new NotImplementedException();
        }

        public ISystemPortManager CreateSystemPortManager(IDeviceMonitor deviceMonitor, IDeviceUtilities deviceUtilities)
        {
            throw new NotImplementedException();
        }

        public IPacketTransform CreateCanInterfaceSendTransform()
        {
            throw new NotImplementedException();
        }

        public IPacketTransform CreateCanInterfaceReceiveTransform()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Reports a fixed identity; every property returns constants, with DeviceClassId and
    /// HardwareIds built anew on each read.
    /// </summary>
    class SimulatedDeviceInfo : IDeviceInfo
    {
        public string Description => "SolvatoSimulated";
        /// <summary>
        /// This class GUID differs from HardwareConstants.MainBoardClassId, which appears instead
        /// inside WindowsDevicePath.
        /// </summary>
        public Guid DeviceClassId => new Guid( "745a17a0-74d3-11d0-b6fe-00a0c90f57da" );

        /// <summary>
        /// The type is the HID value, in line with the HID entries in HardwareIds, even though
        /// WindowsDevicePath is a USB path.
        /// </summary>
        public Jaldetia.Common.Utilities.Win32.NativeEnums.DeviceType DeviceType => Jaldetia.Common.Utilities.Win32.NativeEnums.DeviceType.HumanInterfaceDeviceValue;

        /// <summary>
        /// FriendlyName and Description return the same text.
        /// </summary>
        public string FriendlyName => "SolvatoSimulated";

        /// <summary>
        /// A new list is created on each access, so a caller can change the returned list without
        /// affecting later reads.
        /// </summary>
        public IEnumerable<string> HardwareIds => new List<string> { @"HID\VID_0529&PID_0003&REV_0454", @"HID\VID_0529&PID_0003", @"HID\VID_0529&UP:FF00_U:0001", @"HID_DEVICE_UP:FF00_U:0001", @"HID_DEVICE_UPR:FF00-FFFF", @"HID_DEVICE" };

        /// <summary>
        /// This path contains 1fc9 and fff0 only in lowercase, which the ID helpers below match
        /// without regard to case.
        /// </summary>
        public string WindowsDevicePath => @"\\?\usb#vid_1fc9&pid_fff0#1801701:#{a5dcbf10-6530-11d2-901f-00c04fb951ed}";
    }

        /// <summary>
        /// Holds no state; each ID lookup depends only on its argument.
        /// </summary>
        class SimulatedDeviceUtilities : IDeviceUtilities
    {
        public void ThrowNativeException()
        {
            throw new NotImplementedException();
        }

        public int GetIntFromThreeBytes(byte[] bytes, int offset, bool littleEndian)
        {
            throw new NotImplementedException();
        }

        public int GetIntFromBytes(byte[] bytes, int offset, bool littleEndian)
        {
            throw new NotImplementedException();
        }

        public uint GetUintFromBytes(byte[] bytes, int offset, bool littleEndian)
        {
            throw new NotImplementedException();
        }

        public short GetShortFromBytes(byte[] bytes, int offset, bool littleEndian)
        {
            throw new NotImplementedException();
        }

        public string GetVendorIdFromDevicePath(string devicePath)
        {
            if (devicePath.IndexOf("1FC9", StringComparison.OrdinalIgnoreCase) >= 0)
                return "1FC9";
            // Any other path gives an empty string, not null, so a caller has to test for empty.
            return string.Empty;
        }

        public string GetProductIdFromDevicePath(string devicePath)
        {
            // Same substring rule as the vendor lookup: a path with FFF0 in any case returns
            // "FFF0", equal to HardwareConstants.MainBoardProductId, and FFF0 appearing outside
            // the PID field also matches.
            if (devicePath.IndexOf("FFF0", StringComparison.OrdinalIgnoreCase) >= 0)
                return "FFF0";
            return string.Empty;
        }

        public IntPtr RegisterForInterfaceDeviceNotifications(IntPtr windowHandle)
        {
            throw new NotImplementedException();
        }

        public void UnregisterForInterfaceDeviceNotifications(IntPtr registrationHandle)
        {
            throw new NotImplementedException();
        }

        public System.IO.FileStream CreateDeviceFileStream(Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandle, System.IO.FileAccess access, int bufferSize, bool isAsync)
        {
            throw new NotImplementedException();
        }

        public Microsoft.Win32.SafeHandles.SafeFileHandle CreateDeviceHandle(string devicePath, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile)
        {
            throw new NotImplementedException();
        }

        public Microsoft.Win32.SafeHandles.SafeFileHandle CreateDeviceHandle(string devicePath)
        {
            throw new NotImplementedException();
        }

        public IList<Jaldetia.Devices.Ports.PortInformation> GetConnectedPorts()
        {
            throw new NotImplementedException();
        }

        public string GetDosDevicePath(string deviceName)
        {
            throw new NotImplementedException();
        }

        public void RemoveDosDevice(string deviceName, string devicePath)
        {
            throw new NotImplementedException();
        }

        public bool ResetComPort(string portName)
        {
            throw new NotImplementedException();
        }

        public Guid GetHidGuid()
        {
            throw new NotImplementedException();
        }

        public IList<string> GetAllConnectedHidDevicePaths()
        {
            throw new NotImplementedException();
        }


        public IList<string> GetConnectedHidDevicePaths(ushort vendorId, ushort productId)
        {
            throw new NotImplementedException();
        }

        public void FlushHidDeviceReportQueue(Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandle)
        {
            throw new NotImplementedException();
        }

        public void SetHidDeviceInputReportBufferCount(Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandle, int reportBufferCount)
        {
            throw new NotImplementedException();
        }

        public string GetHidDeviceSerialNumber(Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandle)
        {
            throw new NotImplementedException();
        }

        public int GetHidDeviceInputReportBufferSize(Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandle)
        {
            throw new NotImplementedException();
        }

        public HIDP_CAPS GetHidDeviceCapabilities(Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandle)
        {
            throw new NotImplementedException();
        }
    }
}
