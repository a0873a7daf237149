/*
 * Error state after post-printing. It returns to PostprintSeq or Postprint only after
 * ErrorManagerResume has been seen. The flag is reset on every Entry, so each visit needs a fresh
 * resume, and all other triggers go to the base error class.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePostprintError : TelnedexSolvatoStateErrorBase
    {
        /// <summary>
        /// True once ErrorManagerResume has arrived since the last Entry.
        /// </summary>
        private bool _wasResumeFromError;

        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
                _wasResumeFromError = true;

            // Example: a post-print sequence trigger that arrives before any resume goes to the
            // base. The same trigger after a resume yields PostprintSeq.
            if (newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequencePostPrint && _wasResumeFromError)
                return TelnedexSolvatoStateId.PostprintSeq;
            else if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePostPrint && _wasResumeFromError)
                return TelnedexSolvatoStateId.Postprint;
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
