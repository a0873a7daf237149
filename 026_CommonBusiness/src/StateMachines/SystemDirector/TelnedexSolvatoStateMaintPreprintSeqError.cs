using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

// We are stuck in this error until we can clear error or we need another
// state added to allow further transition out of error
internal class TelnedexSolvatoStateMaintPreprintSeqError : TelnedexSolvatoStateErrorBase
{
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // PrePrint restarts at MaintPreprint, not at the sequence, with no resume needed.
        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePrePrint)
            return TelnedexSolvatoStateId.MaintPreprint;
        return base.AcceptTrigger(newTrigger);
    }

    public override void Entry()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    public override void Exit()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    public override TelnedexSolvatoStateProperty GetProperties()  => TelnedexSolvatoStateProperty.CanHandleError;
}
