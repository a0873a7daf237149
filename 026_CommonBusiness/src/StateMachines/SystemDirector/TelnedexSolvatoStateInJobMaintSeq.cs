namespace Common.Business.StateMachines.SystemDirector;

// Things MaintenanceManager knows about is InJobMaint
// This is a system state for handling sequences requested by outside triggers
// that are in the current print sequence platter's job
// MaintenanceManager is considered to be the master of all considerations
// of job currently printing that can change system behavior while the job is in progress
// Things like user hitting pause button on the platter's current job 
//  Application could know that as transition from Printing to Printing with a break for InJobMaint at first
// Later perhaps allowing user to adjust time? That also would be InJobMaint and MaintenanceManager would
//  know all the details (which subMaint sequences to run)
// UI won't requestStartSequenceById ever, 
//  but user could cancel and maybe later ask if there is a way to "stabilizeSlow" for security
// If a safety gateway opens in the middle of a print, that last preprint 
//  probably won't be aligned and approveprint with InJobMaintSeq1 Move2Loc []
//  but that's not knowable by Application withtout an extra trigger, cause MaintenanceManager makes those determinations
//  all we can do is go back go InJobMaintSeqs until MaintenanceManager says it's done,
//  if the result (restart approveprint) needs i.e, intervention because turntable is not at location
//  then we need more states, like how we are dealing with error at before duringprint.
internal class TelnedexSolvatoStateInJobMaintSeq : TelnedexSolvatoStateInJobMaintSeqBase
{
    public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
    {
        // User cancel is checked before the base class, so it leaves even while an error or
        // maintenance is pending.
        if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerRequestUserCancel)
            return TelnedexSolvatoStateId.InJobMaintSeqUserCancel;
        return base.AcceptTrigger(newTrigger);
    }
    /// <summary>
    /// Errors during the sequence go to InJobMaintSeqError.
    /// </summary>
    protected override TelnedexSolvatoStateId AfterErrorState() => TelnedexSolvatoStateId.InJobMaintSeqError;

    /// <summary>
    /// Completion goes to PrintPrepare. The base IsTargetState is not overridden, so it always
    /// returns true and completion depends only on maintenance ending.
    /// </summary>
    protected override TelnedexSolvatoStateId AfterCompleteSuccessfullyState() => TelnedexSolvatoStateId.PrintPrepare;
}
