namespace Common.Business.StateMachines.SystemDirector;

// A preempt version adds conditions to the Error state to go back to whatever
//  interrupt we were started for, when the system is handling it 
internal class TelnedexSolvatoStateMaintPostprintErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
{
    /// <summary>
    /// When the preempt ends, control goes to MaintPostprintError.
    /// </summary>
    protected override TelnedexSolvatoStateId AfterErrorPreemptEndState() => TelnedexSolvatoStateId.MaintPostprintError;
}
