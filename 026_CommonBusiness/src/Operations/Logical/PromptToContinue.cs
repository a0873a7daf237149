/*
 * Shows a prompt to the user and waits for the user to continue, for a fixed delay, or for a
 * timeout, depending on the configured blocking type. The prompt text comes either from the
 * configuration at construction or from the maintenance operation data at each run. It can be
 * parsed as a UserPrompts name to build dynamic arguments through a helper. HandleUserResponse
 * accepts only Continue, and it signals both completion events.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Helpers;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Logical
{
    public class PromptToContinue : PromptUser, IPromptToContinue
    {
        private readonly IPromptToContinueArgsHelper _promptToContinueArgsHelper;
        private readonly IMachineConfiguration _machineConfiguration;

        public PromptToContinue(OperationPrimitive primitive, IPromptToContinueConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager, IMachineConfiguration machineConfiguration)
            : base(primitive, configuration, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));

            _machineConfiguration = machineConfiguration;
            // The args helper is created once per operation and reuses the parameter manager's
            // storage API and the machine configuration.
            _promptToContinueArgsHelper = new PromptToContinueArgsHelper(parameterManager, parameterManager.HaspDataStorageApi, _machineConfiguration);
            RequiredAction = configuration.RequiredAction;
            ReadDisplayDataFromDb = configuration.ReadDisplayDataFromDb;
            GenerateDynamicArguments = configuration.GenerateDynamicArguments;
            PromptToContinueBlockingType = configuration.PromptToContinueBlockingType;
            Timeout = configuration.Timeout;

            // When display data comes from the database, Prompt is left unset here and is assigned
            // at the start of each Run.
            if (!ReadDisplayDataFromDb)
                Prompt = configuration.Prompt;
        }

        public override void HandleUserResponse(UserResponse response, object parameter = null)
        {
            // Any response other than Continue throws, and in that case neither event is set.
            if (response != UserResponse.Continue)
                throw new InvalidOperationException("PromptUser only handles Continue");

            OperationCompleteEvent.Set();
            ContinueSignal.Set();
        }

        public bool ReadDisplayDataFromDb { get; set; }
        public bool GenerateDynamicArguments { get; set; }
        public PromptToContinueBlockingType PromptToContinueBlockingType { get; set; }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, $"Running operation {DisplayName}; ReadDisplayDataFromDb = {ReadDisplayDataFromDb}; GenerateDynamicArguments = {GenerateDynamicArguments}");

            if (ReadDisplayDataFromDb)
            {
                Prompt = MaintenanceOperationData.DisplayData;
            }

            string[] dynamicArgs = null;
            if( GenerateDynamicArguments )
            {
                // Prompt must be the exact name of a UserPrompts member. If it is not, the error
                // is logged and the prompt is still raised, with null arguments.
                var success = Enum.TryParse(Prompt, out UserPrompts enumPrompt);
                if( success )
                {
                    dynamicArgs = _promptToContinueArgsHelper.GenerateArgs(enumPrompt);
                    Logger.Log(LogLevel.Debug,$"Args for Prompt: {Prompt}; {String.Join(", ", dynamicArgs)}");
                }
                else
                {
                    Logger.Log(LogLevel.Error,$"Unable to parse Prompt: {Prompt}");
                }
            }

            RaiseRequestPromptEvent(this, Prompt, RequiredAction, dynamicArgs);


            // In non-blocking mode, give the UI time to update its view.
            if(      PromptToContinueBlockingType == Common.Business.PromptToContinueBlockingType.NonBlockingNoOkNoCancel
                  || PromptToContinueBlockingType == Common.Business.PromptToContinueBlockingType.NonBlockingOkOnly
                  || PromptToContinueBlockingType == Common.Business.PromptToContinueBlockingType.NonBlockingCancelOnly )
            {
                // The three non-blocking types do not wait for the user. They hold the thread for
                // a fixed 2 seconds and then return.
                Task.Delay(2000).Wait();
            }
            else if (Timeout > TimeSpan.Zero)
            {
                Logger.Log(
                    LogLevel.Debug,
                    $"Timeout of operation {DisplayName} is set to {Timeout} sec"
                );
                // When a positive timeout is set, the operation waits synchronously for the user's
                // work or the timeout task, whichever finishes first. A zero or negative timeout
                // falls through to an unbounded await.
                Task.WaitAny(DoWork(cancellationToken),
                             TimeoutTask(cancellationToken));
            }
            else
            {
                await DoWork(cancellationToken);
            }

            return new OperationResult(true, NextOperationIndex);
        }
    }
}
