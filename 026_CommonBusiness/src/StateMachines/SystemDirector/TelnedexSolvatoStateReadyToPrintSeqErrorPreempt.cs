/*
 * Tells the error-preempt base to go to ReadyToPrintSeqError once an error preemption in this
 * state ends.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStateReadyToPrintSeqErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
    {
        protected override TelnedexSolvatoStateId AfterErrorPreemptEndState()
        {
            return TelnedexSolvatoStateId.ReadyToPrintSeqError;
        }
    }
}
