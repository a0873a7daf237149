namespace Jaldetia.Devices.Common;

public partial class DeviceMonitor
{
    /// <summary>
    /// Releases the monitor. It holds no window registration, so nothing is freed.
    /// </summary>
    public void Dispose()
    {
    }
}
