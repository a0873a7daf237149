using System;

namespace Jaldetia.Devices.Common.Interfaces;

/// <summary>
/// Reports devices that arrive in or leave the system.
/// </summary>
public interface IDeviceMonitor
{
    /// <summary>
    /// Occurs when the device connected state changes on any device.
    /// </summary>
    event EventHandler<DeviceConnectionChangedEventArgs> DeviceConnectionChanged;
}
