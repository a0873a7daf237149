namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the UsbDriveAvailable step.
/// </summary>
public interface IUsbDriveAvailable
{
}
