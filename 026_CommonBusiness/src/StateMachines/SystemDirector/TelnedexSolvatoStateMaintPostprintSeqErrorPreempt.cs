/*
 * Preempt error state that supplies MaintPostprintSeqError as its preempt end state.
 */
namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateMaintPostprintSeqErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
{
    protected override TelnedexSolvatoStateId AfterErrorPreemptEndState() => TelnedexSolvatoStateId.MaintPostprintSeqError;
}
