/*
 * Asks the user to pick printheads, either several as a flag array or one by index, and stores the
 * choice in MaintenanceOperationData. Run raises a prompt whose action depends on the
 * configuration's SelectSingle flag, then waits on DoWork. HandleUserResponse receives the answer,
 * stores it, and sets OperationCompleteEvent and ContinueSignal. Run always reports success with
 * the unchanged NextOperationIndex, so the choice reaches later operations only through the stored
 * data.
 */
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Services;

namespace Common.Business.Operations.Logical
{
    public class SelectPrintheads : PromptUser
    {
        private readonly ISelectPrintheadsConfiguration _configuration;

        public SelectPrintheads(ISelectPrintheadsConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.SelectPrintheads, configuration, errorHandler, parameterManager)
        {

            _configuration = configuration;
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, "Running operation Select Printheads");

            // RequiredAction is set before the prompt is raised, so the prompt carries the right
            // action; for example, SelectSingle true gives SelectSinglePrinhead.
            RequiredAction = _configuration.SelectSingle ? UserAction.SelectSinglePrinhead : UserAction.SelectPrintheads;

            RaiseRequestPromptEvent(this, Prompt, RequiredAction, null);

            if (Timeout > TimeSpan.Zero)
            {
                Logger.Log(LogLevel.Info, $"Timeout of operation {DisplayName} is set to {Timeout} sec");
                // Task.WaitAny blocks the calling thread until DoWork or the timeout task
                // finishes, and its result is ignored, so a timeout still returns success below.
                Task.WaitAny(DoWork(cancellationToken), TimeoutTask(cancellationToken));
            }
            else
            {
                await DoWork(cancellationToken);
            }

            return new OperationResult(true, NextOperationIndex);
        }

        public override void HandleUserResponse(UserResponse response, object parameter = null)
        {
            if (response == UserResponse.SelectHeads)
            {
                var selectedHeads = parameter as bool[];
                if (selectedHeads == null)
                    throw new InvalidOperationException("SelectPrintheads requires a bool array");
                MaintenanceOperationData.SelectedHeads = selectedHeads;
            }
            else if (response == UserResponse.SelectSingleHead)
            {
                // The pattern test rejects null and boxed values of any other type, so the cast
                // below cannot fail.
                if (parameter is not int)
                    throw new InvalidOperationException("SelectPrintheads requires a single int");
                MaintenanceOperationData.SelectedHeadIndex = (int)parameter;
            }
            else
            {
                throw new InvalidOperationException(
                    "SelectPrintheads only handles UserResponse.SelectHeads and UserResponse.SelectSingleHead");
            }
            OperationCompleteEvent.Set();
            ContinueSignal.Set();
        }
    }
}
