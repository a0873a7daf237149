/*
 * Preempting error state for the shutdown sequence; the only thing it adds is that
 * ShutdownSeqError is reached when preemption ends.
 */
namespace Common.Business.StateMachines.SystemDirector
{
    using Common.Business.Interfaces.StateMachines;
    using Jaldetia.Common.Utilities.Logging;

    /// <summary>
    /// System director - состояние ошибки процедуры выключения с прерыванием
    /// </summary>
    class TelnedexSolvatoStateShutdownSeqErrorPreempt : TelnedexSolvatoStateErrorPreemptBase
    {
        #region Methods

        protected override TelnedexSolvatoStateId AfterErrorPreemptEndState()
        {
            return TelnedexSolvatoStateId.ShutdownSeqError;
        }
        #endregion Methods
    }
}
