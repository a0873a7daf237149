/*
 * Tells the error-preempt base to go to MaintPrintPrepareError once an error preemption in this
 * state ends.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStateMaintPrintPrepareErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
    {
        protected override TelnedexSolvatoStateId AfterErrorPreemptEndState()
        {
            return TelnedexSolvatoStateId.MaintPrintPrepareError;
        }
    }
}
