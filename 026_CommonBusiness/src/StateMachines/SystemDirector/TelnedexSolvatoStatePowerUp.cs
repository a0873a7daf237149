/*
 * Power-up state. The first-sequence maintenance trigger starts PowerUpSeq, ReportUpgrade switches
 * to Upgrade, and every other trigger goes to the error-prone base. AfterErrorState names
 * PowerUpError as this state's error target. Entry and Exit only write trace logs, and no
 * properties are reported.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal class TelnedexSolvatoStatePowerUp : TelnedexSolvatoStateErrorProneBase
    {
        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.MaintenanceManagerPropertyCurrentSequenceFirst)
                return TelnedexSolvatoStateId.PowerUpSeq;
            else if (newTrigger == TelnedexSolvatoTriggerId.ReportUpgrade)
                return TelnedexSolvatoStateId.Upgrade;
            else
                return base.AcceptTrigger(newTrigger);
        }

        /// <summary>
        /// Maps errors raised while powering up to PowerUpError.
        /// </summary>
        public override TelnedexSolvatoStateId? AfterErrorState()
        {
            return TelnedexSolvatoStateId.PowerUpError;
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
            return TelnedexSolvatoStateProperty.None;
        }
    }
}
