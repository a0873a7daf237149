/*
 * Reports a firmware update's progress as a single FirmwareUpdateStatus value set at construction.
 */
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
  public class FirmwareUpdateResource : Resource, IFirmwareUpdateResource
  {
    public FirmwareUpdateResource(FirmwareUpdateStatus status)
    {
      Status = status;
    }

    public FirmwareUpdateStatus Status { get; private set; }
  }
}
