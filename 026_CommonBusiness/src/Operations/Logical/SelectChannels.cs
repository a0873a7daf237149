/*
 * Asks the user to pick channels, either several or a single one according to configuration, and
 * stores the choice in the maintenance data. Run raises the prompt and blocks through the
 * inherited waits until a matching response, cancellation or the optional timeout ends them. It
 * then continues with NextOperationIndex.
 */
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Services;
using Common.Services.Interfaces.Errors;

using Jaldetia.Common.Utilities.Logging;

using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Logical
{
    public class SelectChannels : PromptUser
    {
        private readonly ISelectChannelsConfiguration _configuration;

        public SelectChannels(ISelectChannelsConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.SelectChannels, configuration, errorHandler, parameterManager)
        {
            _configuration = configuration;
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, "Running operation Select Channels");

            // Chosen on every run from SelectSingle, so the prompt shown and the response expected
            // agree.
            RequiredAction = _configuration.SelectSingle ? UserAction.SelectSingleChannel : UserAction.SelectChannels;
            RaiseRequestPromptEvent(this, Prompt, RequiredAction);

            if (Timeout > TimeSpan.Zero)
            {
                Logger.Log(LogLevel.Warn, $"Timeout of operation {DisplayName} is set to {Timeout} sec");
                // Task.WaitAny blocks this thread until either the untimed or the timed wait
                // finishes; a timeout still ends with a success result.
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
            switch (response)
            {
                case UserResponse.SelectChannels:
                    // An answer selecting several channels must carry a bool array; any other type
                    // throws and leaves the wait blocking.
                    var selectedChannels = parameter as bool[];
                    if ( selectedChannels == null)
                        throw new InvalidOperationException("SelectChannels requires a bool array");
                    
                    MaintenanceOperationData.SelectedChannels = selectedChannels;
                    break;

                case UserResponse.SelectSingleChannel:
                    // The as int? conversion is null unless parameter is a boxed int, so only an
                    // int reaches the cast below.
                    if ((parameter as int?) == null)
                        throw new InvalidOperationException("SelectChannels requires a single int");
                    
                    MaintenanceOperationData.SelectedChannelIndex = (int) parameter;
                    break;

                default:
                    throw new InvalidOperationException("SelectChannels only handles UserResponse.SelectChannels and UserResponse.SelectSingleChannel");
            }
            // Both events are set because Run may be waiting on either or both of them.
            OperationCompleteEvent.Set();
            ContinueSignal.Set();
        }
    }
}
