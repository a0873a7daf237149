/*
 * Shared base for print-preparation states. The printing application state ends preparation at the
 * state the subclass names, and other triggers go to the error-prone base. Entry and Exit are
 * trace-logged, and no properties are reported.
 */
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector
{
    internal abstract class TelnedexSolvatoStatePrintPrepareBase : TelnedexSolvatoStateErrorProneBase
    {
        /// <summary>
        /// Print for the normal variant, MaintPrint for the maintenance one.
        /// </summary>
        protected abstract TelnedexSolvatoStateId AfterPrintPrepareEndState();

        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerStatePrinting)
                return AfterPrintPrepareEndState();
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
            return TelnedexSolvatoStateProperty.None;
        }
    }
}
