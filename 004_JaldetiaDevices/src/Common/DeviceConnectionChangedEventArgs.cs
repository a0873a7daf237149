using System;

namespace Jaldetia.Devices.Common;

/// <summary>
/// Represents information for the <see cref="IDeviceMonitor.DeviceConnectionChanged"/> event.
/// </summary>
public class DeviceConnectionChangedEventArgs : EventArgs
{
    /// <summary>
    /// Values are stored exactly as given; DeviceMonitor passes a path with any trailing null
    /// characters already removed.
    /// </summary>
    public DeviceConnectionChangedEventArgs(DeviceEventType eventType, string devicePath, Guid classId)
    {
        EventType = eventType;
        DevicePath = devicePath;
        ClassId = classId;
    }

    /// <summary>
    /// Determines whether the device was arrived or removed.
    /// </summary>
    public DeviceEventType EventType { get; private set; }

    /// <summary>
    /// The target device path.
    /// </summary>
    public string DevicePath { get; private set; }

    /// <summary>
    /// The class guid for the device.
    /// </summary>
    public Guid ClassId { get; private set; }
}
