/*
 * Error state for the ready-to-print sequence. After an ErrorManagerResume in the current visit,
 * the idle application state leads to Idle and the prepare-for-ready state restarts
 * ReadyToPrintSeq. Before a resume, both triggers go to the base error class, and ReadyToPrint
 * also uses this state as its error target.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStateReadyToPrintSeqError : TelnedexSolvatoStateErrorBase
    {
        /// <summary>
        /// Cleared on Entry and set by ErrorManagerResume.
        /// </summary>
        private bool _wasResumeFromError;

        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            // Latched before the checks, so the resume trigger itself still continues on to the
            // base.
            if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
                _wasResumeFromError = true;

            if (_wasResumeFromError && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle)
                return TelnedexSolvatoStateId.Idle;
            else if (_wasResumeFromError && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePrepareForReady)
                return TelnedexSolvatoStateId.ReadyToPrintSeq;
            else
                return base.AcceptTrigger(newTrigger);
        }

        public override void Entry()
        {
            _wasResumeFromError = false;
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        public override void Exit()
        {
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        public override TelnedexSolvatoStateProperty GetProperties()
        {
            return TelnedexSolvatoStateProperty.CanHandleError;
        }
    }
}
