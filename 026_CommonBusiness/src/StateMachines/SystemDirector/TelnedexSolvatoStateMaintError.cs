/*
 * Error state reached from Maint: after an ErrorManagerResume it returns to Maint on
 * StateMaintenance, InJobMaintenance leads to MaintInJobMaint without any resume, and other
 * triggers go to the error base.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

// if received under conditions other than those explicitly stated
// this is in the wrong state, try to get back to Idle (appropriate Idle).
internal class TelnedexSolvatoStateMaintError : TelnedexSolvatoStateErrorBase
{
    private bool _isResumeMaint;

    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // Tested before the flag is set, so the resume must arrive on an earlier call;
        // StateMaintenance on its own reaches the base.
        if (_isResumeMaint && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateMaintenance)
            return TelnedexSolvatoStateId.Maint;

        if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
            _isResumeMaint = true;

        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateInJobMaintenance)
            return TelnedexSolvatoStateId.MaintInJobMaint;
        
        return base.AcceptTrigger(newTrigger);
    }

    public override void Entry()
    {
        // Reset on entry so a resume from an old visit does not carry over.
        _isResumeMaint = false;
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
