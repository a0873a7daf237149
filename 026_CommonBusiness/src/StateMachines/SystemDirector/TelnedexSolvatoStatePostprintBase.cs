/*
 * Shared base for post-print states. ApplicationManagerStateIdle goes to Idle, and the post-print
 * sequence and in-maintenance triggers go to whatever state the subclass names. Other triggers
 * reach the error-prone base. Entry and Exit only write trace logs, and the properties report
 * None.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal abstract class TelnedexSolvatoStatePostprintBase : TelnedexSolvatoStateErrorProneBase
    {
        /// <summary>
        /// Subclasses name the state reached when a post-print sequence starts or maintenance is
        /// entered. TelnedexSolvatoStatePostprint returns PostprintSeq here.
        /// </summary>
        protected abstract TelnedexSolvatoStateId AfterPostprintState();

        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateIdle)
                return TelnedexSolvatoStateId.Idle;
            else if (newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequencePostPrint ||
                     newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyInMaintenanceTrue)
            {
                return AfterPostprintState();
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
            // Reports None, not the CanPrint or CanHandleError flags that other states return.
            return TelnedexSolvatoStateProperty.None;
        }
    }
}
