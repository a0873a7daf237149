/*
 * Preempt error state that supplies MaintPreprintSeqError as its preempt end state.
 */
namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateMaintPreprintSeqErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
{
    protected override TelnedexSolvatoStateId AfterErrorPreemptEndState() => TelnedexSolvatoStateId.MaintPreprintSeqError;
}
