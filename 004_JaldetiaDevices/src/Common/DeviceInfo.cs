namespace Jaldetia.Devices.Common;

using Interfaces;
using Jaldetia.Common.Utilities.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

/// <summary>
/// Represents device information.
/// </summary>
public class DeviceInfo : IDeviceInfo
{
    public DeviceInfo(Guid classId, NativeEnums.DeviceType deviceType, string friendlyName, string description, IList<string> hardwareIds, string devicePath)
    {
        if (hardwareIds == null)
            throw new ArgumentNullException(nameof(hardwareIds));

        DeviceClassId = classId;
        DeviceType = deviceType;
        FriendlyName = friendlyName;
        Description = description;
        // The list is wrapped rather than copied, so later changes by the caller to hardwareIds
        // still show through HardwareIds.
        HardwareIds = new ReadOnlyCollection<string>(hardwareIds);
        WindowsDevicePath = devicePath;
    }

    /// <summary>
    /// The device class id.
    /// </summary>
    public Guid DeviceClassId { get; private set; }

    /// <summary>
    /// The type of device.
    /// </summary>
    public NativeEnums.DeviceType DeviceType { get; private set; }

    /// <summary>
    /// The friendly name for the device.  This is usually the port number for Serial or PS2 devices.
    /// </summary>
    public string FriendlyName { get; private set; }

    /// <summary>
    /// The device description.
    /// </summary>
    public string Description { get; private set; }

    /// <summary>
    /// the hardware IDs for the device.
    /// </summary>
    public IEnumerable<string> HardwareIds { get; private set; }

    /// <summary>
    /// The windows device path.
    /// </summary>
    public string WindowsDevicePath { get; private set; }

    public override int GetHashCode()
    {
        unchecked
        {
            // Uses only the class id and path, the same fields Equals compares, so equal instances
            // hash alike; 397 spreads the class-id bits before the XOR.
            return (DeviceClassId.GetHashCode() * 397) ^ (WindowsDevicePath != null ? WindowsDevicePath.GetHashCode() : 0);
        }
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // An exact type match is required, so a derived type never equals a base DeviceInfo even
        // with the same fields.
        if (obj.GetType() != GetType())
            return false;

        return Equals((DeviceInfo)obj);
    }

    protected bool Equals(IDeviceInfo other)
    {
        // Friendly name, description and hardware ids are ignored; two infos are equal when their
        // class id and path are equal, and the path comparison is ordinal and case-sensitive.
        return
            DeviceClassId.Equals(other.DeviceClassId) &&
            string.Equals(WindowsDevicePath, other.WindowsDevicePath);
    }
}
