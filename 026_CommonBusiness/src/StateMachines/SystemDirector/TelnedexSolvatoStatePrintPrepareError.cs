/*
 * Error state for normal print preparation. After an error-manager resume within the current
 * visit, it goes to Idle on the idle application state or back to PrintPrepare on the pre-print
 * application state. Before a resume, those triggers fall through to the base error class.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePrintPrepareError : TelnedexSolvatoStateErrorBase
    {
        /// <summary>
        /// Reset on every Entry and set by ErrorManagerResume, so each visit needs its own resume.
        /// </summary>
        private bool _wasResumeFromError;

        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            // Latched first. The resume trigger matches neither check below, so it is still passed
            // on to the base class.
            if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
                _wasResumeFromError = true;

            if (_wasResumeFromError && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle)
                return TelnedexSolvatoStateId.Idle;
            else if (_wasResumeFromError && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePrePrint)
                return TelnedexSolvatoStateId.PrintPrepare;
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
