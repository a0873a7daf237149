/*
 * Error state for Maint postprint: only after ErrorManagerResume does it go back, to
 * MaintPostprintSeq or MaintPostprint depending on which side reports postprint; other triggers go
 * to the error base.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

// if received under conditions other than those explicitly stated
// this is in the wrong state, try to get back to Idle (appropriate Idle).
internal class TelnedexSolvatoStateMaintPostprintError : TelnedexSolvatoStateErrorBase
{
    private bool _wasResumeFromError;

    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // The flag is set before the checks below, so the Resume trigger itself falls through them
        // and reaches the base.
        if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
            _wasResumeFromError = true;
        if (newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequencePostPrint
            && _wasResumeFromError)
            return TelnedexSolvatoStateId.MaintPostprintSeq;
        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePostPrint
            && _wasResumeFromError)
            return TelnedexSolvatoStateId.MaintPostprint;
        return base.AcceptTrigger(newTrigger);
    }

    public override void Entry()
    {
        // Reset on entry so a resume must be seen again on each visit.
        _wasResumeFromError = false;
        Logger.Log(LogLevel.Trace, "///");
    }

    public override void Exit()   
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    public override TelnedexSolvatoStateProperty GetProperties()  
    {
        return TelnedexSolvatoStateProperty.CanHandleError;   
    }
}
