/*
 * Error state of the shutdown sequence. A Maintenance application-state trigger returns the
 * director to ShutdownSeq, and every other trigger is left to the error base class. Entry and Exit
 * are overridden only to write a trace line.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    using Jaldetia.Common.Utilities.Logging;

    /// <summary>
    /// System director - шибка последовательности системы
    /// </summary>
    class TelnedexSolvatoStateShutdownSeqError : TelnedexSolvatoStateErrorBase
    {
        #region Methods

        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            //ошибка последовательности при выключении и Обслуживании
            //TelnedexSolvatoStateId.ShutdownSeq - состояние выполнения последовательности выключения
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateMaintenance)
                return TelnedexSolvatoStateId.ShutdownSeq;

            // Triggers other than Maintenance get the shared error-state handling.
            return base.AcceptTrigger(newTrigger);
        }

        public override void Entry()
        {
            Logger.Log(LogLevel.Trace, $"///");
        }

        public override void Exit()
        {
            Logger.Log(LogLevel.Trace, $"///");
        }
        public override TelnedexSolvatoStateProperty GetProperties()
        {
            // Reports only CanHandleError.
            return TelnedexSolvatoStateProperty.CanHandleError;
        }
        #endregion Methods
    }
}
