/*
 * The constructor fills the two private setters from one blocking snapshot call, then opens a
 * server stream whose updates a background reader feeds into the same setters, which raise
 * PropertyChanged and, on entering FatalError, the FatalError event. ResetErrorState only forwards
 * a blocking call; any resulting values arrive over the stream. Dispose cancels the shared token,
 * blocks until the reader ends, then disposes the stream call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using GalleNo;

namespace Common.CommandClient.Adapters
{
    /// <summary>
    /// Client-side mirror of the state machine service: state and current error are read at
    /// construction and kept current from the server's property-changed stream until disposal.
    /// </summary>
    public class StateMachineAdapter : DisposableModelBase, IStateMachineAdapter
    {
        /// <summary>
        /// Shared between the reader loop and Dispose: cancelling it is what ends the reader.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        private StateMachineService.StateMachineServiceClient _stub;

        private AsyncServerStreamingCall<PropertyChangedResponseMessage> _propertyChangedCall;

        private Task _propertyChangedResponsesTask;

        //////////////////////////////////////////////////////////////////////////////
        #region================ Creation

        public StateMachineAdapter(Channel channel)
        {
            _cancellationTokenSource = new CancellationTokenSource();

            _stub = new StateMachineService.StateMachineServiceClient(channel);

            // Runs before the subscription so the getters hold server values as soon as the
            // constructor returns; no handler can be attached yet, so these first assignments
            // raise nothing a caller sees.
            InitValues();

            _propertyChangedCall = _stub.PropertyChangedSubscribe(new VoidMessage());
            // Not awaited: the method runs until its first pending read, then the constructor
            // continues while the rest of the loop runs on another thread.
            _propertyChangedResponsesTask = HandlePropertyChangedResponsesAsync();

            InterfaceRepository.Add(typeof(IStateMachineAdapter), this);
        }

        private void InitValues()
        {
            // Any failure is logged and swallowed; the properties then keep their defaults, the
            // enum's zero value and 0, until the stream sends values.
            try
            {
                StateMachineAllValuesMessage storeAllValues = _stub.GetAllValues(new VoidMessage());
                Logger.Log(LogLevel.Debug, "GRPC Received StateMachine_AllValues");

                // Casts by number, so ApplicationState and the message enum must keep matching
                // values.
                State = (ApplicationState)storeAllValues.ApplicationStateMessage.EState;
                CurrentError = storeAllValues.CurrentError.Message;
            }
            catch (RpcException exception)
            {
                Logger.Log(LogLevel.Error, $"GRPC Get StateMachine_AllValues - gRPC exception: {exception}");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in StateMachine_AllValues");
                Logger.Log(e);
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Properties Changed Methods

        private async Task HandlePropertyChangedResponsesAsync()
        {
            IAsyncStreamReader<PropertyChangedResponseMessage> stream = _propertyChangedCall.ResponseStream;
            try
            {
                // With ConfigureAwait(false) the setters, and so PropertyChanged and FatalError,
                // run on whatever thread resumes the loop; listeners tied to a UI thread must
                // marshal. The loop ends normally when the server closes the stream.
                await foreach (PropertyChangedResponseMessage notificationMessage in stream.ReadAllAsync(_cancellationTokenSource.Token).ConfigureAwait(false))
                {
                    // Names other than these two are ignored.
                    switch (notificationMessage.PropertyName)
                    {
                        case nameof(State):
                            State = (ApplicationState)notificationMessage.EApplicationStateValue;
                            break;

                        case nameof(CurrentError):
                            CurrentError = notificationMessage.UintValue;
                            break;
                    }
                }
            }
            catch (RpcException exception)
            {
                // Cancelling the token can surface as an RpcException with Cancelled or as
                // OperationCanceledException; both are logged at debug as a normal end.
                if (exception.StatusCode == StatusCode.Cancelled)
                {
                    Logger.Log(LogLevel.Debug, $"StateMachine_PropertyChanged - gRPC Cancelled: e.StatusCode = {exception.StatusCode}");
                }
                else
                {
                    Logger.Log(LogLevel.Error, $"StateMachine_PropertyChanged - gRPC exception: e.StatusCode = {exception.StatusCode} (NotCancelled)");
                }
            }
            catch (OperationCanceledException)
            {
                Logger.Log(LogLevel.Debug, "StateMachine_PropertyChanged subscription finished.");
            }
            catch (Exception e)
            {
                // No path rethrows or resubscribes, so after any error the local values stop
                // updating.
                Logger.Log(LogLevel.Error, "Exception in StateMachine_PropertyChanged");
                Logger.Log(e);
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Properties

        public event EventHandler FatalError;

        private ApplicationState _state;

        /// <summary>
        /// Entering FatalError also raises FatalError.
        /// </summary>
        public ApplicationState State
        {
            get => _state;
            private set
            {
                // Equal values return early, so a repeated State update raises neither
                // PropertyChanged nor a second FatalError.
                if (_state == value) return;
                _state = value;
                Logger.Log(LogLevel.Debug, $"GRPC StateMachine State changed to {_state}");
                NotifyPropertyChanged();
                // Checked after PropertyChanged, so FatalError listeners already see State as
                // FatalError.
                if (_state == ApplicationState.FatalError)
                    FatalError?.Invoke(this, EventArgs.Empty);
            }
        }

        private uint _currentError;

        public uint CurrentError
        {
            get => _currentError;
            private set
            {
                if (_currentError == value) return;
                _currentError = value;
                NotifyPropertyChanged();
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Methods

        public void ResetErrorState()
        {
            try
            {
                // Blocking unary call; only RpcException is caught and logged, so callers get no
                // failure signal from it.
                _stub.ResetErrorState(new VoidMessage());
                Logger.Log(LogLevel.Debug, "GRPC Performed StateMachine_ResetErrorState - OK");
            }
            catch (RpcException exception)
            {
                Logger.Log(LogLevel.Error, $"GRPC StateMachine_ResetErrorState - gRPC exception: {exception}");
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region=============== Task and Class Termination

        private async Task WaitForTasksTermination()
        {
            try
            {
                await _propertyChangedResponsesTask.ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in WaitForTasksTermination");
                Logger.Log(e);
            }
            finally
            {
                // Runs even if awaiting fails; disposing the call also ends it on the server if it
                // is still open.
                _propertyChangedCall.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancel first so the reader stops; waiting before cancelling would block until
                // the server closed the stream.
                _cancellationTokenSource.Cancel();
                // Blocks the disposing thread; the awaits inside use ConfigureAwait(false), so no
                // continuation needs that thread back.
                WaitForTasksTermination().Wait();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
