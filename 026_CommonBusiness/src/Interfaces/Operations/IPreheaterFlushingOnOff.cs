/*
 * A settable flag that turns preheater flushing on or off.
 */
namespace Common.Business.Interfaces.Operations;

public interface IPreheaterFlushingOnOff
{
    bool TurnOn { get; set; }
}
