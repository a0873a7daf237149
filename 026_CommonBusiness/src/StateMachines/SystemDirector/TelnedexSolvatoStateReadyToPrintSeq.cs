/*
 * Sequence state that leads to ReadyToPrint. It first maps three triggers directly: the
 * ready-to-print state goes to ReadyToPrint, a user cancel goes to SeqUserCancel and the idle
 * state goes to Idle. It then supplies the base's hooks: ReadyToPrintSeqError on error,
 * ReadyToPrint on success, and the ready-to-print trigger as the target.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStateReadyToPrintSeq : TelnedexSolvatoStateErrorProneSeqBase
    {
        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            // These three triggers are answered here, so only other triggers reach the sequence
            // base.
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateReadyToPrint)
                return TelnedexSolvatoStateId.ReadyToPrint;
            else if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerRequestUserCancel)
                return TelnedexSolvatoStateId.SeqUserCancel;
            else if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle)
                return TelnedexSolvatoStateId.Idle;
            else
                return base.AcceptTrigger(newTrigger);
        }

        protected override TelnedexSolvatoStateId AfterErrorState()
        {
            return TelnedexSolvatoStateId.ReadyToPrintSeqError;
        }

        protected override TelnedexSolvatoStateId AfterCompleteSuccessfullyState()
        {
            return TelnedexSolvatoStateId.ReadyToPrint;
        }

        /// <summary>
        /// The same trigger that the first check above already maps to ReadyToPrint.
        /// </summary>
        protected override bool IsTargetState(TelnedexSolvatoTriggerId trig)
        {
            return (trig == TelnedexSolvatoTriggerId.ApplicationManagerStateReadyToPrint);
        }
    }
}
