/*
 * Reports whether a firmware update is pending.
 */
namespace Common.Business.Interfaces.StateMachines;

public interface IFirmwareUpdatePending
{
    bool FirmwareUpdatePending { get; }
}
