/*
 * Preempt error state that supplies MaintInJobMaintSeqError as its preempt end state.
 */
namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateMaintInJobMaintSeqErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
{
    protected override TelnedexSolvatoStateId AfterErrorPreemptEndState() => TelnedexSolvatoStateId.MaintInJobMaintSeqError;
}
