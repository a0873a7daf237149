using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

// We are stuck in this error until we can clear error or we need another
// state added to allow further transition out of error
//  new ideas #1 like above, accept triggers for other things that might be able to clear in their states
// we don't have a way to clear this purepurpose internal error
// (Test Move or Rotate in debugging situation) due to prints,
// so we're stuck in here we need another plan
internal class TelnedexSolvatoStateMaintPostprintSeqError : TelnedexSolvatoStateErrorBase
{
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // The only way out: postprint restarts the sequence with no resume needed.
        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePostPrint)
            return TelnedexSolvatoStateId.MaintPostprintSeq;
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
