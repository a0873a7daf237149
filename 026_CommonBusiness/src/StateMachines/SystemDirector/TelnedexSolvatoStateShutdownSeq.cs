namespace Common.Business.StateMachines.SystemDirector
{
    using Common.Business.Interfaces.StateMachines;

    /// <summary>
    /// System director - состояние процедуры отключения
    /// </summary>
    class TelnedexSolvatoStateShutdownSeq : TelnedexSolvatoStateErrorProneSeqBase
    {
        #region Methods

        /// <summary>
        /// После состояния завершения ошибки
        /// </summary>
        /// <returns>После состояния завершения ошибки</returns>
        protected override TelnedexSolvatoStateId AfterErrorState()
        {
            // An error during shutdown leads to the shutdown error state, not to a general error
            // state.
            return TelnedexSolvatoStateId.ShutdownSeqError;
        }

        /// <summary>
        /// После состояния завершения выполнения последовательности метода завершения успешно
        /// </summary>
        /// <returns>После состояния завершения выполнения последовательности метода завершения успешно</returns>
        protected override TelnedexSolvatoStateId AfterCompleteSuccessfullyState()
        {
            // A successful step stays in the shutdown sequence, so shutdown runs on until another
            // trigger moves it.
            return TelnedexSolvatoStateId.ShutdownSeq;
        }

        protected override bool IsTargetState(TelnedexSolvatoTriggerId trig)
        {
            // No trigger counts as a target here, so the base class never leaves shutdown through
            // this check.
            return false;
        }

        #endregion Methods
    }
}
