/*
 * Preempt error state that supplies InJobMaintSeqError as its preempt end state.
 */
namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateInJobMaintSeqErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
{
    protected override TelnedexSolvatoStateId AfterErrorPreemptEndState() => TelnedexSolvatoStateId.InJobMaintSeqError;
}
