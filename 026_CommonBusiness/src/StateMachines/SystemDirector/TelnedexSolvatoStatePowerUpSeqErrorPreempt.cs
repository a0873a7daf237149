/*
 * Tells the error-preempt base to go to PowerUpSeqError once an error preemption in this state
 * ends.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePowerUpSeqErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
    {
        protected override TelnedexSolvatoStateId AfterErrorPreemptEndState()
        {
            return TelnedexSolvatoStateId.PowerUpSeqError;
        }
    }
}
