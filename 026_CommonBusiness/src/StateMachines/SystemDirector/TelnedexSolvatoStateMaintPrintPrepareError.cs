/*
 * Error state for maintenance print preparation. It leaves to Idle, or back to MaintPrintPrepare,
 * only after the error manager has signalled a resume during the current visit.
 * Application-manager state triggers that arrive before the resume fall through to the base error
 * class.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStateMaintPrintPrepareError : TelnedexSolvatoStateErrorBase
    {
        /// <summary>
        /// Set by ErrorManagerResume and cleared in Entry, so a resume from an earlier visit cannot
        /// open an exit now.
        /// </summary>
        private bool _wasResumeFromError;

        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            // The flag is latched before the checks below. The resume trigger matches neither
            // check, so it is still passed on to the base class.
            if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
                _wasResumeFromError = true;

            if (_wasResumeFromError && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle)
                return TelnedexSolvatoStateId.Idle;
            else if (_wasResumeFromError && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePrePrint)
                return TelnedexSolvatoStateId.MaintPrintPrepare;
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
