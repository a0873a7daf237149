/*
 * Tells the error-preempt base to go to MaintPrintError once an error preemption in this state
 * ends.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal partial class TelnedexSolvatoStateMaintPrintErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
    {
        protected override TelnedexSolvatoStateId AfterErrorPreemptEndState()
        {
            return TelnedexSolvatoStateId.MaintPrintError;
        }
    }
}
