/*
 * Error state reached from Idle that waits for a trigger showing the application is back at rest,
 * then returns to Idle; every other trigger goes to the error base.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateIdleError : TelnedexSolvatoStateErrorBase
{
    // if we are coming from above (Application) we are done, go
    private bool _wasResumeFromError;
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        if(newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume) _wasResumeFromError = true;
        // && binds tighter than ||, so StateIdle needs an earlier Resume, while PrepareForReady,
        // Service and ResumeIdle return Idle at once.
        if (_wasResumeFromError && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle
            || newTrigger is TelnedexSolvatoTriggerId.ApplicationManagerStatePrepareForReady 
            or TelnedexSolvatoTriggerId.ApplicationManagerStateService 
            or TelnedexSolvatoTriggerId.ErrorManagerResumeIdle)
            return TelnedexSolvatoStateId.Idle;
        return base.AcceptTrigger(newTrigger);
    }

    public override void Entry()
    {
        // Cleared on entry so a Resume from an earlier visit does not count.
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
