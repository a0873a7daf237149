using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

// assuming I can clear the error - this state is designed for interventions that
// I haven't built because there hasn't been a need yet.
internal class TelnedexSolvatoStateInJobMaintSeqError : TelnedexSolvatoStateErrorBase
{
    private bool _isResumePrinting;

    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // Printing leads to Print only after a Resume from an earlier trigger, since the flag is
        // set below this check.
        if (_isResumePrinting && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePrinting)
            return TelnedexSolvatoStateId.Print;

        if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
            _isResumePrinting = true;
            
        // application could go right back in because InJobMaint is an ongoing state (to the Platter in InJobMaint)
        // until MaintenanceManager is what says it's not
        // so until the print is over
        if (_isResumePrinting && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateInJobMaintenance)
            return TelnedexSolvatoStateId.InJobMaintSeq; // application thinks we are still InJobMaint, so go back to that until it changes
        return base.AcceptTrigger(newTrigger);
    }

    public override void Entry()
    {
        // Cleared on entry so neither exit is open until ErrorManagerResume arrives.
        _isResumePrinting = false;
        Logger.Log(LogLevel.Trace, "///");
    }

    public override void Exit()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    public override TelnedexSolvatoStateProperty GetProperties()  => TelnedexSolvatoStateProperty.CanHandleError;
}
