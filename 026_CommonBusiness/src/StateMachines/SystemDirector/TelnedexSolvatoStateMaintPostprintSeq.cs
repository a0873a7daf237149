/*
 * Maintenance sequence after a Maint print, finishing in Maint and erroring to
 * MaintPostprintSeqError.
 */
namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateMaintPostprintSeq : TelnedexSolvatoStateErrorProneSeqBase
{
    protected override TelnedexSolvatoStateId AfterErrorState() => TelnedexSolvatoStateId.MaintPostprintSeqError;
    protected override TelnedexSolvatoStateId AfterCompleteSuccessfullyState() => TelnedexSolvatoStateId.Maint;
    /// <summary>
    /// Example: once InMaintenanceFalse clears the running flag that Entry set, StateMaintenance
    /// with no error in process returns Maint.
    /// </summary>
    protected override bool IsTargetState(TelnedexSolvatoTriggerId trig) => trig == TelnedexSolvatoTriggerId.ApplicationManagerStateMaintenance;
}
