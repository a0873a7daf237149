/*
 * Implements IDeviceUtilities over Windows native calls. It opens device handles and streams,
 * queries HID queues, buffers, serial numbers and capabilities, reads vendor and product ids from
 * device paths, and lists ports through SetupAPI. When a native call reports failure, the code
 * throws a Win32Exception that carries the last error. Serial number and property reads return an
 * empty string on failure instead of throwing. Native SetupAPI lists and HID preparsed data are
 * freed in finally blocks.
 */
using Jaldetia.Common.Utilities.Win32.NativeStructs;
using Jaldetia.Devices.Common.Interfaces;
using Jaldetia.Devices.Ports;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Jaldetia.Devices
{
    /// <summary>
    /// Windows implementation of <see cref="IDeviceUtilities"/> (kernel32, hid.dll, SetupAPI).
    /// </summary>
    public class DeviceUtilities : IDeviceUtilities
    {
        /// <summary>
        /// Class GUID of the device setup class that GetConnectedPorts enumerates;
        /// GetConnectedPorts copies it to a local because SetupDiGetClassDevs takes it by ref.
        /// </summary>
        private static readonly Guid PortsClassId = new Guid("4D36E978-E325-11CE-BFC1-08002BE10318");
        /// <summary>
        /// Win32 flag values passed to the SetupAPI and registry calls below; DIGCF_PRESENT limits
        /// the device set to devices currently attached.
        /// </summary>
        private const uint DIGCF_PRESENT = 0x2;
        private const uint SPDRP_HARDWAREID = 0x1;
        private const uint SPDRP_FRIENDLYNAME = 0xC;
        private const uint DICS_FLAG_GLOBAL = 0x1;
        private const uint DIREG_DEV = 0x1;
        private const int KEY_READ = 0x20019;
        /// <summary>
        /// INVALID_HANDLE_VALUE, which SetupDiGetClassDevs and SetupDiOpenDevRegKey return on
        /// failure.
        /// </summary>
        private static readonly IntPtr InvalidHandleValue = new IntPtr(-1);

        public string GetVendorIdFromDevicePath(string devicePath)
        {
            return GetIdFromDevicePath(devicePath, "VID_");
        }

        public string GetProductIdFromDevicePath(string devicePath)
        {
            return GetIdFromDevicePath(devicePath, "PID_");
        }

        public SafeFileHandle CreateDeviceHandle(string devicePath, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile)
        {
            // CreateFile reports failure through an invalid handle, not an exception, so the
            // result is checked before it is returned.
            var handle = CreateFile(devicePath, desiredAccess, shareMode, securityAttributes, creationDisposition, flagsAndAttributes, templateFile);
            if (handle.IsInvalid)
                ThrowNativeException();

            return handle;
        }

        public FileStream CreateDeviceFileStream(SafeFileHandle deviceHandle, FileAccess access, int bufferSize, bool isOverlappedOperation)
        {
            // isOverlappedOperation should match whether flagsAndAttributes opened the handle for
            // overlapped I/O.
            return new FileStream(deviceHandle, access, bufferSize, isOverlappedOperation);
        }

        public void FlushHidDeviceReportQueue(SafeFileHandle deviceHandle)
        {
            // HID calls return a one-byte BOOLEAN, marshalled as U1; false becomes a
            // Win32Exception.
            if (!HidD_FlushQueue(deviceHandle))
                ThrowNativeException();
        }

        public void SetHidDeviceInputReportBufferCount(SafeFileHandle deviceHandle, int reportBufferCount)
        {
            if (!HidD_SetNumInputBuffers(deviceHandle, reportBufferCount))
                ThrowNativeException();
        }

        public int GetHidDeviceInputReportBufferSize(SafeFileHandle deviceHandle)
        {
            if (!HidD_GetNumInputBuffers(deviceHandle, out var numberOfBuffers))
                ThrowNativeException();

            return numberOfBuffers;
        }

        /// <summary>
        /// The device's serial number string, or an empty string when it has none.
        /// </summary>
        public string GetHidDeviceSerialNumber(SafeFileHandle deviceHandle)
        {
            // A 256-byte buffer holds 128 UTF-16 characters. The driver writes a null-terminated
            // string, so the whole buffer is decoded and only the text before the first '\0' is
            // kept: bytes 41 00 42 00 00 00 ... give "AB". A false return gives an empty string.
            var buffer = new byte[256];
            return HidD_GetSerialNumberString(deviceHandle, buffer, buffer.Length)
                ? Encoding.Unicode.GetString(buffer).Split('\0')[0]
                : string.Empty;
        }

        public HIDP_CAPS GetHidDeviceCapabilities(SafeFileHandle deviceHandle)
        {
            // The preparsed data is allocated by hid.dll and must be handed back to
            // HidD_FreePreparsedData, which the finally block does even if reading the
            // capabilities throws.
            if (!HidD_GetPreparsedData(deviceHandle, out var preparsedData))
                ThrowNativeException();

            try
            {
                HidP_GetCaps(preparsedData, out var capabilities);
                return capabilities;
            }
            finally
            {
                HidD_FreePreparsedData(preparsedData);
            }
        }

        /// <summary>
        /// The present devices of the Ports class that have a port name (COM1, LPT1, ...).
        /// </summary>
        public IList<PortInformation> GetConnectedPorts()
        {
            var ports = new List<PortInformation>();
            var classId = PortsClassId;
            var deviceInfoSet = SetupDiGetClassDevs(ref classId, null, IntPtr.Zero, DIGCF_PRESENT);
            if (deviceInfoSet == InvalidHandleValue)
                ThrowNativeException();

            try
            {
                // cbSize must be set to the managed size of the struct before enumeration. The
                // same struct is reused for each index, and the loop stops at the first index for
                // which SetupDiEnumDeviceInfo returns false.
                var deviceInfo = new SP_DEVINFO_DATA { cbSize = (uint)Marshal.SizeOf(typeof(SP_DEVINFO_DATA)) };
                for (uint index = 0; SetupDiEnumDeviceInfo(deviceInfoSet, index, ref deviceInfo); index++)
                {
                    var portName = GetPortName(deviceInfoSet, ref deviceInfo);
                    // Devices whose registry key has no PortName string value are left out of the
                    // list.
                    if (string.IsNullOrEmpty(portName))
                        continue;

                    // The friendly name is a single string, so only its null terminator is
                    // trimmed. The hardware ids form a multi-string, where each entry ends in '\0'
                    // and an extra '\0' ends the list, so "A\0B\0\0" splits into "A" and "B".
                    ports.Add(new PortInformation
                    {
                        ClassId = PortsClassId,
                        PortName = portName,
                        FriendlyName = GetDeviceProperty(deviceInfoSet, ref deviceInfo, SPDRP_FRIENDLYNAME).TrimEnd('\0'),
                        HardwareIds = GetDeviceProperty(deviceInfoSet, ref deviceInfo, SPDRP_HARDWAREID).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries),
                    });
                }
            }
            finally
            {
                // Runs even when a property read throws, so the device list is always released.
                SetupDiDestroyDeviceInfoList(deviceInfoSet);
            }

            return ports;
        }

        private static string GetIdFromDevicePath(string devicePath, string prefix)
        {
            // Takes the first place where the prefix is followed by four hex digits, ignoring
            // case. For example, "vid_03eb" gives "03EB" after upper-casing, and a path such as
            // "COM3" gives an empty string.
            var match = Regex.Match(devicePath, prefix + "([0-9A-F]{4})", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value.ToUpperInvariant() : string.Empty;
        }

        private static string GetPortName(IntPtr deviceInfoSet, ref SP_DEVINFO_DATA deviceInfo)
        {
            // Opens the device's hardware registry key for reading; a failure returns null, and
            // GetConnectedPorts then skips the device.
            var key = SetupDiOpenDevRegKey(deviceInfoSet, ref deviceInfo, DICS_FLAG_GLOBAL, 0, DIREG_DEV, KEY_READ);
            if (key == InvalidHandleValue)
                return null;

            // The handle is marked as owned, so disposing the RegistryKey closes the native key.
            // The "as string" cast yields null when the value is missing or is not a string.
            using (var registryKey = RegistryKey.FromHandle(new SafeRegistryHandle(key, true)))
                return registryKey.GetValue("PortName") as string;
        }

        private static string GetDeviceProperty(IntPtr deviceInfoSet, ref SP_DEVINFO_DATA deviceInfo, uint property)
        {
            // Only the size bytes reported as written are decoded. A false return, for example
            // when the property is absent, gives an empty string, which leaves FriendlyName empty
            // and HardwareIds an empty array.
            var buffer = new byte[2048];
            return SetupDiGetDeviceRegistryProperty(deviceInfoSet, ref deviceInfo, property, out _, buffer, (uint)buffer.Length, out var size)
                ? Encoding.Unicode.GetString(buffer, 0, (int)size)
                : string.Empty;
        }

        private static void ThrowNativeException()
        {
            // Reads the error saved by the most recent P/Invoke declared with SetLastError = true.
            throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        /// <summary>
        /// Must match the native SP_DEVINFO_DATA layout. Reserved is pointer-sized, so the struct
        /// size differs between 32-bit and 64-bit processes, which is why cbSize comes from
        /// Marshal.SizeOf at run time.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SP_DEVINFO_DATA
        {
            public uint cbSize;
            public Guid ClassGuid;
            public uint DevInst;
            public IntPtr Reserved;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("hid.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool HidD_FlushQueue(SafeFileHandle hidDeviceObject);

        [DllImport("hid.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool HidD_SetNumInputBuffers(SafeFileHandle hidDeviceObject, int numberBuffers);

        [DllImport("hid.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool HidD_GetNumInputBuffers(SafeFileHandle hidDeviceObject, out int numberBuffers);

        [DllImport("hid.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool HidD_GetSerialNumberString(SafeFileHandle hidDeviceObject, byte[] buffer, int bufferLength);

        [DllImport("hid.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool HidD_GetPreparsedData(SafeFileHandle hidDeviceObject, out IntPtr preparsedData);

        [DllImport("hid.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool HidD_FreePreparsedData(IntPtr preparsedData);

        /// <summary>
        /// Returns an NTSTATUS code rather than a BOOLEAN, so it has no U1 marshalling.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        private static extern int HidP_GetCaps(IntPtr preparsedData, out HIDP_CAPS capabilities);

        [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr SetupDiGetClassDevs(ref Guid classGuid, string enumerator, IntPtr hwndParent, uint flags);

        /// <summary>
        /// SetupAPI functions return a four-byte BOOL, which the default bool marshalling handles.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiEnumDeviceInfo(IntPtr deviceInfoSet, uint memberIndex, ref SP_DEVINFO_DATA deviceInfoData);

        [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetupDiGetDeviceRegistryProperty(IntPtr deviceInfoSet, ref SP_DEVINFO_DATA deviceInfoData, uint property, out uint propertyRegDataType, byte[] propertyBuffer, uint propertyBufferSize, out uint requiredSize);

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern IntPtr SetupDiOpenDevRegKey(IntPtr deviceInfoSet, ref SP_DEVINFO_DATA deviceInfoData, uint scope, uint hwProfile, uint keyType, int samDesired);

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);
    }
}
