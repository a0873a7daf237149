/*
 * The state the system director starts from. A power-up trigger leads to PowerUp, a ReportUpgrade
 * trigger leads to Upgrade, and all other triggers return null. Entry and Exit only write a trace
 * line.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    using Common.Business.Interfaces.StateMachines;
    using Jaldetia.Common.Utilities.Logging;

    /// <summary>
    /// System director - начальное состояние системы
    /// </summary>
    class TelnedexSolvatoStateSetUp : ITelnedexSolvatoState
    {
        #region Methods

        public TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (TelnedexSolvatoTriggerId.ApplicationManagerStatePowerUp == newTrigger)
                return TelnedexSolvatoStateId.PowerUp;
            else if (newTrigger == TelnedexSolvatoTriggerId.ReportUpgrade)
                return TelnedexSolvatoStateId.Upgrade;

            // Triggers other than power-up and upgrade leave the director in this state.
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
            // No capability flags are reported here, unlike the error and service states.
            return TelnedexSolvatoStateProperty.None;
        }

        #endregion Methods
    }
}
