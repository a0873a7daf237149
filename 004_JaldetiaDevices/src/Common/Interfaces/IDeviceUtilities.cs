using System;
using System.Collections.Generic;
using System.IO;
using Jaldetia.Common.Utilities.Win32.NativeStructs;
using Jaldetia.Devices.Ports;
using Microsoft.Win32.SafeHandles;

namespace Jaldetia.Devices.Common.Interfaces;

/// <summary>
/// Operating system calls for device paths, handles, HID devices and ports.
/// </summary>
public interface IDeviceUtilities
{
    /// <summary>
    /// The four hex digits after VID_ in the path, in upper case; empty when the path has none.
    /// </summary>
    string GetVendorIdFromDevicePath(string devicePath);

    /// <summary>
    /// The four hex digits after PID_ in the path, in upper case; empty when the path has none.
    /// </summary>
    string GetProductIdFromDevicePath(string devicePath);

    SafeFileHandle CreateDeviceHandle(string devicePath, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

    FileStream CreateDeviceFileStream(SafeFileHandle deviceHandle, FileAccess access, int bufferSize, bool isOverlappedOperation);

    IList<PortInformation> GetConnectedPorts();

    void FlushHidDeviceReportQueue(SafeFileHandle deviceHandle);

    void SetHidDeviceInputReportBufferCount(SafeFileHandle deviceHandle, int reportBufferCount);

    string GetHidDeviceSerialNumber(SafeFileHandle deviceHandle);

    int GetHidDeviceInputReportBufferSize(SafeFileHandle deviceHandle);

    HIDP_CAPS GetHidDeviceCapabilities(SafeFileHandle deviceHandle);
}
