namespace Jaldetia.Devices.Common;

using Interfaces;
using System;

/// <summary>
/// A device monitor for a simulated device: it raises the arrival or removal of the one device
/// given at construction when asked to.
/// </summary>
public class SimulatedDeviceMonitor : DeviceMonitor
{
    private readonly string _devicePath;
    private readonly Guid _classId;

    /// <param name="devicePath">The path reported for the simulated device, e.g. USB\VID_1FC9&amp;PID_FFF0.</param>
    public SimulatedDeviceMonitor(IDeviceUtilities utilities, string devicePath, Guid classId)
        : base(utilities)
    {
        _devicePath = devicePath;
        _classId = classId;
    }

    public void FireDeviceConnectedEvent()
    {
        OnDeviceConnectionChanged(new DeviceConnectionChangedEventArgs(DeviceEventType.DeviceArrival, _devicePath, _classId));
    }

    public void FireDeviceDisconnectedEvent()
    {
        OnDeviceConnectionChanged(new DeviceConnectionChangedEventArgs(DeviceEventType.DeviceRemoveComplete, _devicePath, _classId));
    }
}
