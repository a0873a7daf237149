/*
 * Post-print sequence state. Errors go to PostprintSeqError, successful completion goes to Idle,
 * and ApplicationManagerStateIdle is the trigger the base treats as reaching the target.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePostprintSeq : TelnedexSolvatoStateErrorProneSeqBase
    {
        protected override TelnedexSolvatoStateId AfterErrorState()
        {
            return TelnedexSolvatoStateId.PostprintSeqError;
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
