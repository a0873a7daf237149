namespace Jaldetia.Devices.Common;

/// <summary>
/// Whether a device arrived or was removed; the values are the WM_DEVICECHANGE event codes.
/// </summary>
public enum DeviceEventType
{
    DeviceArrival = 0x8000,
    DeviceRemoveComplete = 0x8004,
}
