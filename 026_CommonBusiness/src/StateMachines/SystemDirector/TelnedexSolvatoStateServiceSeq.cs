/*
 * State for a running service sequence. Only the Service application-state trigger leads anywhere,
 * to Service, and every other trigger returns null. Entry and Exit only write a trace line.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    using Common.Business.Interfaces.StateMachines;
    using Jaldetia.Common.Utilities.Logging;

    /// <summary>
    /// System director - состояние выполнения сервисной последовательности
    /// </summary>
    class TelnedexSolvatoStateServiceSeq : ITelnedexSolvatoState
    {
        #region Properties

        #endregion Properties

        #region Methods

        public TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateService)
                return TelnedexSolvatoStateId.Service;

            // Any trigger other than the service-state one yields no target.
            return null;
        }

        public void Entry()
        {
            Logger.Log(LogLevel.Trace, $"///");
        }

        public void Exit()
        {
            Logger.Log(LogLevel.Trace, $"///");
        }
        public virtual TelnedexSolvatoStateProperty GetProperties()
        {
            // The flags are combined with OR, so a caller can test for either maintenance or error
            // handling.
            return TelnedexSolvatoStateProperty.CanRunMaintenance | TelnedexSolvatoStateProperty.CanHandleError;
        }
        #endregion Methods
    }
}
