/*
 * Shared base for pre-print states. The pre-print sequence and in-maintenance triggers move to the
 * end state the subclass names, and other triggers go to the error-prone base. Entry and Exit are
 * trace-logged, and the PreprintBeforeSeq property is reported.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal abstract class TelnedexSolvatoStatePreprintBase : TelnedexSolvatoStateErrorProneBase
    {
        /// <summary>
        /// TelnedexSolvatoStatePreprint returns PreprintSeq here.
        /// </summary>
        protected abstract TelnedexSolvatoStateId AfterPreprintEndState();

        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequencePrePrint ||
                newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyInMaintenanceTrue)
            {
                return AfterPreprintEndState();
            }
            else
                return base.AcceptTrigger(newTrigger);
        }

        public override void Entry()
        {
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        public override void Exit()
        {
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        public override TelnedexSolvatoStateProperty GetProperties()
        {
            // The same flag that PreprintError combines with CanHandleError.
            return TelnedexSolvatoStateProperty.PreprintBeforeSeq;
        }
    }
}
