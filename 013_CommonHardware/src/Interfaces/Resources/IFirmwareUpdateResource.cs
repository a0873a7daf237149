/*
 * A firmware update status plus the Error code inherited from IResource.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface IFirmwareUpdateResource : IResource
    {
        FirmwareUpdateStatus Status { get; }
    }
}
