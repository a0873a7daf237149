using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateMaint : TelnedexSolvatoStateErrorProneSeqBase
{
    /// <summary>
    /// Set by PrimitiveRunPrintJob and kept until the next Entry; while set, this state cannot
    /// complete to Idle.
    /// </summary>
    private bool _isRunPrintJob;
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // Swallowed with null so neither this state nor the base class acts on it.
        if (newTrigger == TelnedexSolvatoTriggerId.PrimitiveRunPrintJob)
        {
            // seeing this means ApplicationManager is trying to cancel a Rotate at postprint,
            // because it's printing a job we are going to ignore most errors. 
            // we are above Idle in ApplicationManager, so we're consider an idle cancel request to be a request to cancel Maint to print a job
            // and we should wait for the end of that job to return to Idle.
            // it would be possible to send some kind of backup trigger and we could print,
            // but we need to go to the InJobMaint states, and that requires recording things that MaintenanceManager needs to know,
            // because MaintenanceManager makes sequences and sub-machines in ApplicationManager react to it's sequences.
            _isRunPrintJob = true;
            return null;
        }
        else if (!IsExpectingCancel() && IsTargetState(newTrigger))
            return AfterCompleteSuccessfullyState();
        else if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePrePrint)
            return TelnedexSolvatoStateId.MaintPreprint;
        
        return base.AcceptTrigger(newTrigger);
    }

    protected override TelnedexSolvatoStateId AfterErrorState() => TelnedexSolvatoStateId.MaintError;

    public override void Entry()
    {
        // Reset before base.Entry, which clears the shared flags; both must run on every entry.
        _isRunPrintJob = false;
        Logger.Log(LogLevel.Trace, "///");
        base.Entry();
    }

    protected override TelnedexSolvatoStateId AfterCompleteSuccessfullyState() => TelnedexSolvatoStateId.Idle;
    protected override bool IsTargetState(TelnedexSolvatoTriggerId trig) => trig == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle;
    /// <summary>
    /// Once a print job is seen, completion is blocked and only errors or preprint can move the
    /// state.
    /// </summary>
    protected override bool IsExpectingCancel() => _isRunPrintJob;
}
