/*
 * Implements a yes/no prompt whose answer chooses the operation index the sequence moves to next,
 * using the prompt and wait handling it inherits.
 */
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Services.Interfaces.Errors;

using System;

namespace Common.Business.Operations.Logical
{
    public class PromptYesNo : PromptToContinue, IPromptYesNo
    {
        #region FIELDS

        /// <summary>
        /// Operation indexes taken from configuration for the Yes and No answers; the chosen one
        /// replaces NextOperationIndex when the user replies.
        /// </summary>
        protected readonly int YesOperationIndex;
        protected readonly int NoOperationIndex;

        #endregion

        #region CONSTRUCTOR

        public PromptYesNo(OperationPrimitive primitive, IPromptYesNoConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager, Common.Services.IMachineConfiguration machineConfiguration)
            : base(primitive, configuration, errorHandler, parameterManager, machineConfiguration)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");

            YesOperationIndex = configuration.YesOperationIndex;
            NoOperationIndex = configuration.NoOperationIndex;
            Prompt = configuration.Prompt;
        }
        #endregion

        #region METHODS

        public override void HandleUserResponse(UserResponse response, object parameter = null)
        {
            // Any response other than Yes or No throws before either event is set, so the pending
            // wait keeps blocking.
            switch (response)
            {
                case UserResponse.Yes:
                    NextOperationIndex = YesOperationIndex;
                    break;
                case UserResponse.No:
                    NextOperationIndex = NoOperationIndex;
                    break;
                default:
                    throw new InvalidOperationException("PromptYesNo only handles Yes/No");
            }
            // Sets both events so that whichever wait is active ends: the untimed ContinueSignal
            // wait or the timed OperationCompleteEvent wait.
            OperationCompleteEvent.Set();
            ContinueSignal.Set();
        }
        #endregion
    }
}
