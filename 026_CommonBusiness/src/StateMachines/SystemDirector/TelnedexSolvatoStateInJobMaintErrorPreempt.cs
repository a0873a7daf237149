/*
 * Preempt error state that supplies InJobMaintError as its preempt end state.
 */
namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateInJobMaintErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
{
    protected override TelnedexSolvatoStateId AfterErrorPreemptEndState() => TelnedexSolvatoStateId.InJobMaintError;
}
