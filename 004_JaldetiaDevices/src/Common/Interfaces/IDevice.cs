namespace Jaldetia.Devices.Common.Interfaces;

/// <summary>
/// A device that can be connected and disconnected.
/// </summary>
public interface IDevice
{
    /// <summary>
    /// The Windows device path, or the port name for serial ports.
    /// </summary>
    string DevicePath { get; }

    /// <summary>
    /// Identifies the device within the system.
    /// </summary>
    string SerialNumber { get; }

    /// <summary>
    /// True while the device is open.
    /// </summary>
    bool IsConnected { get; }

    void Connect();
    void Disconnect();
}
