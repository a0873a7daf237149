using System;

namespace Jaldetia.Devices.Common.Interfaces;

/// <summary>
/// Describes a device known to the system; two infos are the same device when these match.
/// </summary>
public interface IDeviceInfo
{
    Guid DeviceClassId { get; }
    string WindowsDevicePath { get; }
}
