using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

// A preempt version adds conditions to the Error state to go back to whatever
//  interrupt we were started for, when the system is handling it 
internal partial class TelnedexSolvatoStateMaintPrintErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
{
    /// <summary>
    /// Set by ErrorManagerAddErrorInProcess and cleared only on Entry; it gates only the
    /// wait-for-cleanup triggers.
    /// </summary>
    private bool _isErrorInProcess;
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess) _isErrorInProcess = true;
        // Service is checked first and always wins.
        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateService) return TelnedexSolvatoStateId.Service;
        // && binds tighter than ||: ResumePrintError leaves without any error in process, but
        // AfterResumeWaitForCleanup needs one.
        if (_isErrorInProcess
            && newTrigger == TelnedexSolvatoTriggerId.ErrorManagerAfterResumeWaitForCleanup
            || newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResumePrintError)
        {
            // ResumePrintError goes to MaintPrintError; a wait-for-cleanup resume goes to
            // MaintError.
            var resumeTo = newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResumePrintError
                ? TelnedexSolvatoStateId.MaintPrintError : TelnedexSolvatoStateId.MaintError;
            // The UI dialog may already have told Application to do something, it's too confusing
            // to send the triggers back to the UI, so Application's error dialog trigs are handled here.
            Logger.Log(LogLevel.Warning, ()=> $@"In Error while doing a print to cleanup the print. 
Unable to cleanup the print. Restart inkdotcom. 
The next print may be poor quality or stuck. Popping back up 
to state {resumeTo} to prevent further error.");
            return resumeTo;
        }
        // Same grouping: CancelPrintError always leaves, and the cleanup-then-Idle trigger only
        // after an error was added.
        if (_isErrorInProcess 
            && newTrigger == TelnedexSolvatoTriggerId.ErrorManagerAfterResumeWaitForCleanupThenIdle
            || newTrigger == TelnedexSolvatoTriggerId.ErrorManagerCancelPrintError)
        {
            // A cancel skips the Maint error states and goes straight to Idle.
            var resumeTo = TelnedexSolvatoStateId.Idle;
            // The UI dialog may already have told Application to do something, it's too confusing
            // to send the triggers back to the UI, so Application's error dialog trigs are handled here.
            Logger.Log(LogLevel.Warning, () => $@"In Error while doing a print to cleanup the print, and user canceled print.
Unable to cleanup the print. Restart inkdotcom. 
The next print may be poor quality or stuck. Popping back up 
to state {resumeTo} to prevent further error.");

            return resumeTo;
        }
        return base.AcceptTrigger(newTrigger);
    }

    public override void Entry()
    {
        _isErrorInProcess = false;
        Logger.Log(LogLevel.Debug, "///");
    }

    public override void Exit()   
    {
        Logger.Log(LogLevel.Debug, "///");
    }

    /// <summary>
    /// Unlike the other error states, this one keeps CanRunMaintenance and PlatterIsSpinning so
    /// cleanup can keep running.
    /// </summary>
    public override TelnedexSolvatoStateProperty GetProperties()  => TelnedexSolvatoStateProperty.CanRunMaintenance | TelnedexSolvatoStateProperty.PlatterIsSpinning;
}
