namespace Jaldetia.Devices.Common;

using Common.Interfaces;
using Jaldetia.Common.Utilities.Win32;
using NativeStructs = Jaldetia.Common.Utilities.Win32.NativeStructs;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// An object that uses Windows events to monitor the connected state of devices.
/// </summary>
public partial class DeviceMonitor : IDeviceMonitor, IDisposable
{
    /// <summary>
    /// Receives Windows device-change notifications and reraises interface arrivals and removals as
    /// DeviceConnectionChanged.
    /// </summary>
    private IntPtr _registrationHandle;
    private readonly IDeviceUtilities _deviceUtilities;

    /// <summary>
    /// Instantiates a new instance of the <see cref="DeviceMonitor"/> class.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">Thrown if parameter <paramref name="utilities"/> is
    /// null</exception>
    public DeviceMonitor(IDeviceUtilities utilities)
    {
        if (utilities == null)
            throw new ArgumentNullException(nameof(utilities));

        _deviceUtilities = utilities;
    }

    /// <summary>
    /// Occurs when the device connected state changes on any device.
    /// </summary>
    public event EventHandler<DeviceConnectionChangedEventArgs> DeviceConnectionChanged;

    /// <summary>
    /// Raises the <see cref="DeviceConnectionChanged"/> event.
    /// </summary>
    protected void OnDeviceConnectionChanged(DeviceConnectionChangedEventArgs e)
    {
        DeviceConnectionChanged?.Invoke(this, e);
    }

    private void ProcessDeviceEvent(DeviceEventType eventType, IntPtr lParam)
    {
        // The common header is read first because the device type decides which larger structure
        // lParam points to.
        var header = GetHeaderFromLParam(lParam);

        // Only device-interface broadcasts raise the event; any other device type is ignored.
        switch (header.dbch_devicetype)
        {
            case NativeEnums.DeviceType.DBT_DEVTYP_DEVICEINTERFACE:
                {
                    var deviceHeader = (NativeStructs.DEV_BROADCAST_DEVICEINTERFACE)Marshal.PtrToStructure(lParam, typeof(NativeStructs.DEV_BROADCAST_DEVICEINTERFACE));
                    var guid = new Guid(deviceHeader.dbcc_classguid);
                    // The name is a fixed-size character array, so the text after the real path is
                    // padded with null characters.
                    var devicePath = new string(deviceHeader.dbcc_name);

                    // If there are null chars in the device path, strip them off.
                    if (devicePath.Contains("\0"))
                    {
                        // Everything from the first null character onward is cut off, so the path
                        // matches ones built elsewhere; for example "ab\0\0" becomes "ab".
                        devicePath = devicePath.Substring(0, devicePath.IndexOf('\0'));
                    }

                    var eventArgs = new DeviceConnectionChangedEventArgs(
                        eventType: eventType,
                        devicePath: devicePath,
                        classId: guid);

                    Trace.WriteLine($"Got {eventType} event - path = {devicePath}");
                    OnDeviceConnectionChanged(eventArgs);
                }

                break;
        }
    }

    private static NativeStructs.DEV_BROADCAST_HDR GetHeaderFromLParam(IntPtr lParam)
    {
        return (NativeStructs.DEV_BROADCAST_HDR)Marshal.PtrToStructure(lParam, typeof(NativeStructs.DEV_BROADCAST_HDR));
    }
}
