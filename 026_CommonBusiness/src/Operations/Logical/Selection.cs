/*
 * Lets the user choose a branch by label and turns that choice into the index of the next
 * operation. The constructor rejects a null or invalid configuration and keeps its label-to-index
 * pairs. Run offers the labels as a string array in the prompt and waits on DoWork.
 * HandleUserResponse maps the chosen label back to its index, stores it in NextOperationIndex and
 * sets the completion signals, and Run then returns that index with a success result.
 */
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Services;

namespace Common.Business.Operations.Logical
{
    public class Selection : PromptUser
    {
        private readonly IList<KeyValuePair<string, int>> _labels;

        public Selection(ISelectionConfiguration configuration, IErrorHandler errorHandler,
            IParameterManager parameterManager) :
            base(OperationPrimitive.SelectFromList, configuration, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");
            _labels = configuration.Labels;
        }

        public override void HandleUserResponse(UserResponse response, object parameter = null)
        {
            if (response != UserResponse.SelectFromList)
            {
                throw new InvalidOperationException("Selection only handles SelectFromList");
            }

            var selection = parameter as string;

            if (selection == null)
            {
                throw new InvalidOperationException("Selection requires string parameter");
            }

            // FirstOrDefault returns a pair with a null key when no label matches, and because
            // selection is non-null, the key check below catches that case. With duplicate labels
            // the first one wins. For example, labels (Retry, 2) and (Abort, 5) with selection
            // Abort give NextOperationIndex 5.
            var selectedBranch = _labels.FirstOrDefault(i => i.Key == selection);
            if (selectedBranch.Key != selection)
            {
                throw new InvalidOperationException("Branch selection not valid!");
            }

            NextOperationIndex = selectedBranch.Value;

            OperationCompleteEvent.Set();
            ContinueSignal.Set();
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, "Running operation Select From Branch");
            var selections = _labels.Select(i => i.Key).ToArray();

            RaiseRequestPromptEvent(this, Prompt, UserAction.SelectFromList, selections);

            if (Timeout > TimeSpan.Zero)
            {
                Logger.Log(LogLevel.Info, $"Timeout of operation {DisplayName} is set to {Timeout} sec");
                Task.WaitAny(DoWork(cancellationToken), TimeoutTask(cancellationToken));
            }
            else
            {
                await DoWork(cancellationToken);
            }

            return new OperationResult(true, NextOperationIndex);
        }
    }
}
