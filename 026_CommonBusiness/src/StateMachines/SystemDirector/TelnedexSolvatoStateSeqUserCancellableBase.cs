namespace Common.Business.StateMachines.SystemDirector
{
    using Common.Business.Interfaces.StateMachines;

    /// <summary>
    /// System director - состояние выполнения последовательности
    /// </summary>
    abstract class TelnedexSolvatoStateSeqUserCancellableBase : TelnedexSolvatoStateErrorProneSeqBase
    {
        /// <summary>
        /// A user cancel request is checked first, so it takes priority over the error and
        /// completion handling in the base class.
        /// </summary>
        public override TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger)
        {
            //system director переходит в «Seq User Cancel»
            if (newTrigger == TelnedexSolvatoTriggerId.ApplicationManagerRequestUserCancel)
                return TelnedexSolvatoStateId.SeqUserCancel;

            return base.AcceptTrigger(newTrigger);
        }

        #region Methods

        #endregion Methods
    }
}
