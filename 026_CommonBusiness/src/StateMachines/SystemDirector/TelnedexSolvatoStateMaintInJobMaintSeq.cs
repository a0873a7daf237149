namespace Common.Business.StateMachines.SystemDirector;

// Per QA-442
// MaintenanceManager knows about InJobMaint because it needs to affect 
// the MaintenanceDirector's maint sequences to keep the platter spinning.
// name like Maint only because Maint is the only workable super state.
// in Print the changes are too complicated to convey with one or two triggers,
// so I used and told Maintenance Manager to use the ApplicationManager printing state system.
internal class TelnedexSolvatoStateMaintInJobMaintSeq : TelnedexSolvatoStateInJobMaintSeqBase
{
    /// <summary>
    /// Errors go to MaintInJobMaintSeqError.
    /// </summary>
    protected override TelnedexSolvatoStateId AfterErrorState() => TelnedexSolvatoStateId.MaintInJobMaintSeqError;

    /// <summary>
    /// Completion goes to MaintPrintPrepare, so a job started from Maint stays in the Maint chain.
    /// </summary>
    protected override TelnedexSolvatoStateId AfterCompleteSuccessfullyState() => TelnedexSolvatoStateId.MaintPrintPrepare;
}
