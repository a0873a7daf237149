/*
 * A director state that moves to Service only on the ApplicationManagerStateService trigger and
 * returns null, meaning no move, for every other trigger. Its entry and exit only write a log
 * line, and it reports no properties.
 */
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Interfaces.StateMachines;
using Common.UniLogger.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    class TelnedexSolvatoStateClientPreemption : ITelnedexSolvatoState
    {
        public TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStateService)
                return TelnedexSolvatoStateId.Service;

            return null;
        }

        public void Entry()
        {
            Logger.Log(LogLevel.Error, "///");
        }

        public void Exit()
        {
            Logger.Log(LogLevel.Error, "///");
        }

        public TelnedexSolvatoStateProperty GetProperties()
        {
            return TelnedexSolvatoStateProperty.None;
        }
    }
}
