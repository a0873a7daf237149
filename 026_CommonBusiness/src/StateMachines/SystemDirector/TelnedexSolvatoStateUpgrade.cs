/*
 * Upgrade state. The director leaves it only for ShutdownSeq, when the current-sequence-shutdown
 * trigger arrives. Every other trigger returns null, Entry and Exit only write a trace line, and
 * it reports no capability flags.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    using Common.Business.Interfaces.StateMachines;
    using Jaldetia.Common.Utilities.Logging;

    /// <summary>
    /// System director - состояние обновления системы
    /// </summary>
    class TelnedexSolvatoStateUpgrade : ITelnedexSolvatoState
    {
        #region Properties

        #endregion Properties

        #region Methods

        public TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceShutdown)
                return TelnedexSolvatoStateId.ShutdownSeq;
            
            // Every other trigger keeps the director in Upgrade.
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
        public TelnedexSolvatoStateProperty GetProperties()
        {
            return TelnedexSolvatoStateProperty.None;
        }
        #endregion Methods
    }
}
