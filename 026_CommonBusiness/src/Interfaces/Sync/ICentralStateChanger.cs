namespace Common.Business.Interfaces.Sync;

/// <summary>
/// Local temp provides have work dispatched out to a abstract fsm operator that
/// in turn runs it on the idle thread.
/// </summary>
public interface ICentralStateChanger
{
    /// <summary>
    /// Hands work to the operator, along with the original sender and args; returns whether it was
    /// dispatched.
    /// </summary>
    bool Dispatch(EventHandler work, object originalSender, EventArgs originalArgs);
}
