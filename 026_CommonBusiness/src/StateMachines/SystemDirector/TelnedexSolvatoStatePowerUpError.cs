/*
 * Error state during power-up. It returns to PowerUp only when the maintenance application state
 * follows an error-manager resume within the same visit. All other triggers, including the resume
 * itself, go to the base error class.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePowerUpError : TelnedexSolvatoStateErrorBase
    {
        /// <summary>
        /// Cleared by Entry, so the resume must come before the maintenance trigger after each
        /// entry.
        /// </summary>
        private bool _wasResumeFromError;

        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
                _wasResumeFromError = true;

            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateMaintenance && _wasResumeFromError)
                return TelnedexSolvatoStateId.PowerUp;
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
