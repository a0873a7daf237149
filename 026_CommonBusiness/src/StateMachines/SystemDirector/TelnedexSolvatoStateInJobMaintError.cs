using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

// ApplicationManager's InJobMaintenance is only at Printing 
// so enter back into Printing sequence after error
// assuming I can clear the error - this state is designed for interventions that
// I haven't built because there hasn't been a need yet.
internal class TelnedexSolvatoStateInJobMaintError : TelnedexSolvatoStateErrorBase
{
    private bool _isResumePrinting;

    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // Checked before the resume flag is set, so a Resume and Printing in the same trigger
        // cannot both count; Printing must come after Resume.
        if (_isResumePrinting && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePrinting)
            return TelnedexSolvatoStateId.Print;

        if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
            _isResumePrinting = true;

        // These two re-enter in-job maintenance without needing a resume first.
        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateInJobMaintenance)
            return TelnedexSolvatoStateId.InJobMaint;
        if (newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceInJobMaintenance)
            return TelnedexSolvatoStateId.InJobMaintSeq;

        return base.AcceptTrigger(newTrigger);
    }

    public override void Entry()
    {
        // Reset on entry so a resume from an earlier visit cannot send the state straight to
        // Print.
        _isResumePrinting = false;
        Logger.Log(LogLevel.Trace, "///");
    }

    public override void Exit()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    public override TelnedexSolvatoStateProperty GetProperties()  => TelnedexSolvatoStateProperty.CanHandleError;
}
