/*
 * Error state for the power-up sequence. It returns to PowerUpSeq only when the maintenance
 * application state arrives after an ErrorManagerResume in the current visit. Any other trigger,
 * including the resume itself, goes to the base error class.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePowerUpSeqError : TelnedexSolvatoStateErrorBase
    {
        /// <summary>
        /// Cleared by Entry and set by ErrorManagerResume, so a resume from an earlier visit is
        /// never reused.
        /// </summary>
        private bool _wasResumeFromError;


        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
                _wasResumeFromError = true;

            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateMaintenance && _wasResumeFromError)
                return TelnedexSolvatoStateId.PowerUpSeq;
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
