/*
 * Exposes one read-only string, UsbDrive, to callers of the peripherals manager.
 */
namespace Common.Business.Interfaces.Managers
{
    public interface IPeripheralsManager
    {
        string UsbDrive { get; }
    }
}
