namespace Common.Business.StateMachines.SystemDirector
{
    /// <summary>
    /// Tells the error-preempt base to go to PowerUpError once an error preemption in this state
    /// ends.
    /// </summary>
    internal class TelnedexSolvatoStatePowerUpErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
    {
        protected override TelnedexSolvatoStateId AfterErrorPreemptEndState()
        {
            return TelnedexSolvatoStateId.PowerUpError;
        }
    }
}
