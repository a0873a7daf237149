/*
 * Tells the error-preempt base to go to PostprintSeqError once an error preemption in this state
 * ends.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePostprintSeqErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
    {
        protected override TelnedexSolvatoStateId AfterErrorPreemptEndState()
        {
            return TelnedexSolvatoStateId.PostprintSeqError;
        }
    }
}
