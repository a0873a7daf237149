using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    /// <summary>
    /// This class represent the system state where system is 
    /// at maintenance print operation and the state is error.
    /// </summary>
    internal partial class TelnedexSolvatoStateMaintPrintError : TelnedexSolvatoStateErrorBase
    {
        /// <summary>
        /// Accepts the trigger.
        /// </summary>
        /// <param name="newTrigger">The new trigger.</param>
        /// <returns>TelnedexSolvatoStateId.</returns>
        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            // Returns to the maintenance-flavoured print states, not the normal ones, so a
            // maintenance job that errors keeps its maintenance path. Any other trigger goes to
            // the error base.
            if (newTrigger == TelnedexSolvatoTriggerId.PrintManagerRequestJobPrepare)
                return TelnedexSolvatoStateId.MaintPrintPrepare;
            else if (newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequencePostPrint)
                return TelnedexSolvatoStateId.MaintPostprintSeq;
            else if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePostPrint)
                return TelnedexSolvatoStateId.MaintPostprint;
            else
                return base.AcceptTrigger(newTrigger);
        }

        /// <summary>
        /// Entries this instance.
        /// </summary>
        public override void Entry()
        {
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        /// <summary>
        /// Exits this instance.
        /// </summary>
        public override void Exit()
        {
            Logger.Log(LogLevel.Trace, Routine.Main);
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns>TelnedexSolvatoStateProperty.</returns>
        public override TelnedexSolvatoStateProperty GetProperties()
        {
            // Marks this state as one that can take an error hand-off, unlike the print states
            // that lead here.
            return TelnedexSolvatoStateProperty.CanHandleError;
        }
    }
}
