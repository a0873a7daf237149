/*
 * Error state for the post-print sequence. ApplicationManagerStatePostPrint returns to
 * PostprintSeq whether or not a resume has happened. The maintenance and idle application states
 * lead out, to PostprintSeq and Idle, only after ErrorManagerResume in the current visit.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePostprintSeqError : TelnedexSolvatoStateErrorBase
    {
        /// <summary>
        /// Cleared in Entry and set by ErrorManagerResume, which still falls through to the base
        /// afterwards.
        /// </summary>
        private bool _isResumeMaint;

        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            // The resume-gated checks come first. The resume trigger itself cannot match them, so
            // it reaches the else branch, where the flag is latched.
            if (_isResumeMaint && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateMaintenance)
                return TelnedexSolvatoStateId.PostprintSeq;
            else if (_isResumeMaint && newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle)
                return TelnedexSolvatoStateId.Idle;
            else
            {
                if (newTrigger == TelnedexSolvatoTriggerId.ErrorManagerResume)
                {
                    _isResumeMaint = true;
                }

                if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePostPrint)
                    return TelnedexSolvatoStateId.PostprintSeq;
                else
                    return base.AcceptTrigger(newTrigger);
            }
        }

        public override void Entry()
        {
            _isResumeMaint = false;
            // Logs without the explicit trace level that the other states pass.
            Logger.Log(Routine.Main);
        }

        public override void Exit()
        {
            Logger.Log(Routine.Main);
        }

        public override TelnedexSolvatoStateProperty GetProperties()
        {
            return TelnedexSolvatoStateProperty.CanHandleError;
        }
    }
}
