/*
 * Pre-print error state with two separate resume paths. ErrorManagerResume arms a return to
 * Preprint on the pre-print application state. ErrorManagerResumeIdle arms a return to Idle on the
 * idle state. Both flags are cleared on Entry, and every unmatched trigger reaches the base error
 * class.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePreprintError : TelnedexSolvatoStateErrorBase
    {
        /// <summary>
        /// Armed only by ErrorManagerResumeIdle. Both flags can be set in the same visit.
        /// </summary>
        private bool _isResumeIdle;
        private bool _isResumePreprint;

        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            // Example: after Entry and then ErrorManagerResumeIdle, an
            // ApplicationManagerStatePrePrint trigger goes to the base, because only the idle path
            // is armed.
            if (_isResumePreprint && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePrePrint)
                return TelnedexSolvatoStateId.Preprint;
            else if (_isResumeIdle && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle)
                return TelnedexSolvatoStateId.Idle;
            else
            {
                // The flags are set only when no armed exit matched. The resume triggers still
                // continue on to the base.
                if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
                {
                    _isResumePreprint = true;
                }

                if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResumeIdle)
                {
                    _isResumeIdle = true;
                }

                return base.AcceptTrigger(newTrigger);
            }
        }

        public override void Entry()
        {
            _isResumeIdle = false;
            _isResumePreprint = false;
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        public override void Exit()
        {
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        public override TelnedexSolvatoStateProperty GetProperties()
        {
            // Combines CanHandleError with PreprintBeforeSeq.
            return TelnedexSolvatoStateProperty.CanHandleError | TelnedexSolvatoStateProperty.PreprintBeforeSeq;
        }
    }
}
