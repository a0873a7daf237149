/*
 * Tells the error-preempt base to go to PreprintSeqError once an error preemption in this state
 * ends.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePreprintSeqErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
    {
        protected override TelnedexSolvatoStateId AfterErrorPreemptEndState()
        {
            return TelnedexSolvatoStateId.PreprintSeqError;
        }
    }
}
