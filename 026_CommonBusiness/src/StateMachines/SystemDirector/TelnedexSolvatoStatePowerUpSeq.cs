/*
 * Power-up sequence state on the user-cancellable sequence base. Errors go to PowerUpSeqError,
 * successful completion goes to Idle, and ApplicationManagerStateIdle is the trigger the base
 * treats as reaching the target.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePowerUpSeq : TelnedexSolvatoStateSeqUserCancellableBase
    {
        protected override TelnedexSolvatoStateId AfterErrorState()
        {
            return TelnedexSolvatoStateId.PowerUpSeqError;
        }

        protected override TelnedexSolvatoStateId AfterCompleteSuccessfullyState()
        {
            return TelnedexSolvatoStateId.Idle;
        }

        protected override bool IsTargetState(TelnedexSolvatoTriggerId trig)
        {
            return (trig == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle);
        }
    }
}
