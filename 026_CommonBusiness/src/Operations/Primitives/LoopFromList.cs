using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations.Logical;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// Shows the user a list of labelled branches, then jumps to each chosen branch once per pass.
    /// After the last choice it jumps to the default label.
    /// </summary>
    public class LoopFromList : PromptUser, ILoopFromList
    {
        /// <summary>
        /// <see cref="IList{T}"/> of key value pairs where the key is the name of the option available to the Loop and
        /// the value is the operation index.
        /// </summary>
        private readonly IList<KeyValuePair<string, int>> _labels;

        /// <summary>
        /// The default key and value whose operation index is used once all user selections have been processed.
        /// </summary>
        private readonly KeyValuePair<string, int> _defaultLabel;

        /// <summary>
        /// A stack of strings to represent user selections from a multi-option prompt.
        /// The selections are pushed on to the stack in the order they are received.
        /// Each time the loop iterates, the top item from the stack is popped and associated to its destination.
        /// When the stack is empty, the loop is completed and control is passed to another operation specified by the default destination label.
        /// </summary>
        private Stack<string> _userSelections;

        /// <summary>
        /// A boolean representing whether we have yet to enter the Loop.
        /// When this is set to true in <see cref="Run(System.Threading.CancellationToken)"/>, we show the multi-option prompt to the user and let them make a selection.
        /// When this is set to false, <see cref="Run(System.Threading.CancellationToken)"/> will call <see cref="updateNextOperationIndex"/>.
        /// </summary>
        private bool _isFirst;

        public LoopFromList(ILoopFromListConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager)
            : base(OperationPrimitive.LoopFromList, configuration, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null)
                throw new ArgumentNullException(nameof(printManager));
            _labels = configuration.Labels;
            _isFirst = true;
            _userSelections = new Stack<string>();
            _defaultLabel = configuration.DefaultLabel;
        }

        /// <inheritdoc />
        public override void Initialize(string sequenceName, Guid guid,
            CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData,
            IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData, errorStatus);
            // A reused instance must show the prompt again on its next run. The signals are reset
            // so the wait in DoWork does not finish at once from a previous run.
            _isFirst = true;
            ContinueSignal.Reset();
            OperationCompleteEvent.Reset();
        }

        /// <inheritdoc />
        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, "Running " + DisplayName + " ");
            if (_isFirst)
            {
                // The prompt options follow the order of the configured labels.
                string[] optionsList = _labels.Select(i => i.Key).ToArray();
                RaiseRequestPromptEvent(this, Prompt, UserAction.LoopFromList, optionsList);
                // Waiting for outcome
                if (Timeout > TimeSpan.Zero)
                {
                    Logger.Log(LogLevel.Debug, $"Timeout of operation {DisplayName} is set to {Timeout} sec");
                    // When a timeout is set, whichever finishes first ends the wait, the user's
                    // answer or the timeout. The result is not awaited here.
                    Task.WaitAny(DoWork(cancellationToken), TimeoutTask(cancellationToken));
                }
                else
                    await DoWork(cancellationToken);
                // All later runs pop one stored selection each, until the stack is empty.
                _isFirst = false;
            }
            else
            {
                updateNextOperationIndex();
            }

            return new OperationResult(true, NextOperationIndex);
        }

        /// <summary>
        /// Uses a stack of user selections to determine the next operation in the sequence that should be run.
        /// </summary>
        private void updateNextOperationIndex()
        {
            // Selections are pushed in the order received, so they are used in reverse. For
            // example, ["A","B","C"] runs C first, then B, then A, then the default.
            if (_userSelections != null && _userSelections.Count > 0)
            {
                var selection = _userSelections.Pop();
                // With duplicate keys the first matching label wins. With no match, the default
                // pair has a null key, so the check below throws.
                var label = _labels.FirstOrDefault(i => i.Key == selection);
                if (label.Key != selection)
                {
                    throw new InvalidOperationException("Branch selection not valid!"); //This should never happen, but just in case.
                }

                NextOperationIndex = label.Value;
            }
            else
            {
                // Once we have exhausted all selections, set the next index to the default.
                NextOperationIndex = _defaultLabel.Value;
                // Re-arms the prompt so that the next entry into the loop asks the user again.
                _isFirst = true;
            }

            // Regardless of whether the Loop was finished or iterated, the operation should be complete.
            OperationCompleteEvent.Set();
            // Both signals are set even on the default path, which releases the wait in Run.
            ContinueSignal.Set();
        }


        /// <inheritdoc />
        public override void HandleUserResponse(UserResponse response, object parameter = null)
        {
            if (response != UserResponse.LoopFromList)
            {
                throw new InvalidOperationException("LoopFromlist only handles LoopFromList response");
            }

            // Only a string array is accepted. An empty array goes straight to the default label.
            if (!(parameter is string[] selections))
            {
                throw new InvalidOperationException("LoopFromlist requires string array parameter");
            }

            foreach (string selection in selections)
            {
                _userSelections.Push(selection);
            }

            // The first selection is used at once, here, to release the prompt wait. The remaining
            // ones are used on later runs.
            updateNextOperationIndex();
        }
    }
}
