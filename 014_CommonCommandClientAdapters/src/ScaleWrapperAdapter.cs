/*
 * Wraps a remote scale service behind a local object that keeps IsConnected current and raises
 * ScaleChanged. The constructor builds a gRPC client on the given channel and reads the starting
 * IsConnected value with one blocking call. It then opens a server stream whose messages update
 * IsConnected and raise ScaleChanged on a background task. Each command method (read, connect,
 * reset, tare, close) is a single blocking call: gRPC and other exceptions are logged and turned
 * into false or a no-op, not rethrown. Disposing cancels the shared token source, blocks until the
 * reading task ends, and only then disposes the streaming call.
 */
using Common.Business;
using Common.CommandClient.Interfaces;
using Common.CommandServer.Utilities;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using JaldetiaCommon = Jaldetia.Common.Utilities;
using GalleNo;
using static GalleNo.ScaleWrapperService;

namespace Common.CommandClient.Adapters;

/// <summary>
/// Represents the C# proxy to the gRPC calls to/from IScaleWrapper instance at the server.
/// </summary>
public class ScaleWrapperAdapter : DisposableModelBase, IScaleWrapperAdapter
{
    #region Private Attributes

    /// <summary>
    /// The token for cancellation of the async tasks.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource;

    /// <summary>
    /// The calls point to the service at the server.
    /// </summary>
    private ScaleWrapperServiceClient _stub;
    /// <summary>
    /// The open server-streaming call, kept as a field so it can be disposed only after the task
    /// reading its responses has finished.
    /// </summary>
    private AsyncServerStreamingCall<PropertyChangedResponseMessage> _propertyChangedCall;

    /// <summary>
    /// The tasks to read the server responses.
    /// </summary>
    private Task _propertyChangedResponsesTask;

    #endregion

    #region Constructor, destructor

    /// <summary>
    /// Class constructor.
    /// </summary>
    public ScaleWrapperAdapter(Channel channel)
    {
        // Created before the stream task starts because the read loop passes this token to
        // ReadAllAsync, and Dispose cancels it to stop that loop.
        _cancellationTokenSource = new CancellationTokenSource();

        _stub = new ScaleWrapperServiceClient(channel);

        // Runs before subscribing, so IsConnected first holds the server snapshot and stream
        // updates overwrite it afterwards; if the call fails, IsConnected keeps its default of
        // false.
        InitValues();

        // propertyChanged subscription
        _propertyChangedCall = _stub.PropertyChangedSubscribe(new VoidMessage());
            // Not awaited: the loop runs in the background until the stream completes or is
            // cancelled, and the stored task is what WaitForTasksTermination later awaits.
            _propertyChangedResponsesTask = HandlePropertyChangedResponsesAsync();

        InterfaceRepository.Add(typeof(IScaleWrapperAdapter), this);
    }

    /// <summary>
    /// Fetches the starting values in one blocking GetAllValues call; any failure is logged and
    /// leaves the properties at their defaults.
    /// </summary>
    private void InitValues()
    {
        try
        {
            var response = _stub.GetAllValues(new VoidMessage());
            Logger.Log(LogLevel.Debug, "GRPC Received ScaleWrapper_AllValues");

            // Members

            IsConnected = response.IsConnected;
        }
        catch (RpcException rpcEx)
        {
            Logger.Log(LogLevel.Error, "GRPC Get ScaleWrapper_AllValues - " + $"gRPC exception: {rpcEx}");
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, "Exception in ScaleWrapper_AllValues");
            Logger.Log(ex);
        }
    }

    /// <summary>
    /// Handles the PropertyChanged Server responses until stream is complete or canceled.
    /// </summary>
    /// <returns>Task to handle PropertyChangedResponses.</returns>
    private async Task HandlePropertyChangedResponsesAsync()
    {
        // The constructor assigns the call before starting this method, which is why the
        // null-forgiving operator is used here.
        var stream = _propertyChangedCall!.ResponseStream;
        try
        {
            // Because of ConfigureAwait(false), the IsConnected update and ScaleChanged handlers
            // may run on a thread-pool thread rather than the constructing thread; cancelling the
            // token ends the loop with an exception instead of a normal exit.
            await foreach (var notificationMessage in stream.ReadAllAsync(_cancellationTokenSource.Token).ConfigureAwait(false))
            {
                string propertyName = notificationMessage.PropertyName;

                // The incoming names are compared with nameof of this class's members, so renaming
                // IsConnected or ScaleChanged here changes which server messages are recognised.
                switch (propertyName)
                {
                    case nameof(IsConnected):
                        IsConnected = notificationMessage.BoolValue;
                        break;
                    case nameof(ScaleChanged):
                        // The message's BoolValue becomes the event argument, so a notification
                        // named ScaleChanged with BoolValue true raises ScaleChanged with new
                        // ScaleEventArgs(true).
                        ScaleChanged?.RaiseEvent(this, new ScaleEventArgs(notificationMessage.BoolValue));
                        break;
                    // Names this client has no case for are ignored, so the server can send
                    // notifications that are not handled here without breaking the loop.
                    default:
                        // Do nothing
                        break;
                }
            }
        }
        catch (RpcException rex)
        {
            // gRPC exceptions are received when the gRPC subscriptions are stopped normally due to :
            // - server shutdown (operation aborted)

            if (rex.StatusCode == StatusCode.Cancelled)
            {
                Logger.Log(LogLevel.Debug, 
                    $"ScaleWrapper_PropertyChanged - gRPC Cancelled: e.StatusCode = {rex.StatusCode}");
                // Do nothing, it is a cancellation asked by this client or operation aborted by server.
            }
            else
            {
                Logger.Log(LogLevel.Error, 
                    $"ScaleWrapper_PropertyChanged - gRPC exception: e.StatusCode = {rex.StatusCode} (NotCancelled)");
            }
        }
        catch (OperationCanceledException)
        {
            // Reached when the cancellation token from Dispose stops ReadAllAsync, so it is logged
            // as a normal end.
            Logger.Log(LogLevel.Debug, "ScaleWrapper_PropertyChanged subscription finished.");
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, "Exception in ScaleWrapper_PropertyChanged");
            Logger.Log(ex);
        }
    }

    #endregion

    #region Properties

    /// <inheritdoc />
    public event EventHandler<ScaleEventArgs>? ScaleChanged;

    /// <inheritdoc />
    public bool IsConnected { get; private set; }

    #endregion

    #region Public methods

    /// <inheritdoc />
    public bool ReadImmediatelyFromScale(ref float weight)
    {
        // The weight is written only when the server reports IsStatusOK; for example, if the
        // caller passes 0 and the status is not OK, the method returns false and weight stays 0.
        try
        {
            Logger.Log(LogLevel.Debug, "GRPC Called ScaleWrapper_ReadImmediatelyFromScale");
            var message = _stub.ReadImmediatelyFromScale(new VoidMessage());
            if (message.IsStatusOK)
                weight = message.Weight;
            return message.IsStatusOK;
        }
        catch (RpcException rpcEx)
        {
            Logger.Log(LogLevel.Error, $"GRPC ScaleWrapper_ReadImmediatelyFromScale - " +
                $"gRPC exception: {rpcEx}");
            return false;
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, "Exception in ScaleWrapper_ReadImmediatelyFromScale");
            Logger.Log(ex);
            return false;
        }
    }

    /// <inheritdoc />
    public void Close()
    {
        try
        {
            Logger.Log(LogLevel.Debug, "GRPC Called ScaleWrapper_Close");
            // The server reply is discarded and failures are only logged, so the caller cannot
            // tell whether the close succeeded.
            _stub.Close(new VoidMessage());
        }
        catch (RpcException rpcEx)
        {
            Logger.Log(LogLevel.Error, $"GRPC ScaleWrapper_Close - " +
                $"gRPC exception: {rpcEx}");
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, "Exception in ScaleWrapper_Close");
            Logger.Log(ex);
        }
    }

    /// <inheritdoc />
    public bool Connect()
    {
        try
        {
            Logger.Log(LogLevel.Debug, "GRPC Called ScaleWrapper_Connect");
            var message = _stub.Connect(new VoidMessage());
            // The result is the boolean Message field of the reply; a transport or other failure
            // returns false in the same way a negative reply does.
            return message.Message;
        }
        catch (RpcException rpcEx)
        {
            Logger.Log(LogLevel.Error, $"GRPC ScaleWrapper_Connect - " +
                $"gRPC exception: {rpcEx}");
            return false;
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, "Exception in ScaleWrapper_Connect");
            Logger.Log(ex);
            return false;
        }
    }

    /// <inheritdoc />
    public bool ResetScale()
    {
        try
        {
            Logger.Log(LogLevel.Debug, "GRPC Called ScaleWrapper_ResetScale");
            var message = _stub.ResetScale(new VoidMessage());
            // Like Connect, the reply's Message field is returned, and any exception is collapsed
            // into false.
            return message.Message;
        }
        catch (RpcException rpcEx)
        {
            Logger.Log(LogLevel.Error, $"GRPC ScaleWrapper_ResetScale - " +
                $"gRPC exception: {rpcEx}");
            return false;
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, "Exception in ScaleWrapper_ResetScale");
            Logger.Log(ex);
            return false;
        }
    }

    /// <inheritdoc />
    public bool TareScale()
    {
        try
        {
            Logger.Log(LogLevel.Debug, "GRPC Called ScaleWrapper_TareScale");
            var message = _stub.TareScale(new VoidMessage());
            return message.Message;
        }
        catch (RpcException rpcEx)
        {
            Logger.Log(LogLevel.Error, $"GRPC ScaleWrapper_TareScale - " +
                $"gRPC exception: {rpcEx}");
            return false;
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, "Exception in ScaleWrapper_TareScale");
            Logger.Log(ex);
            return false;
        }
    }

    /// <inheritdoc />
    public bool ReadFromScale(ref float weight)
    {
        try
        {
            Logger.Log(LogLevel.Debug, "GRPC Called ScaleWrapper_ReadFromScale");
            // The same pattern as ReadImmediatelyFromScale, calling the server's ReadFromScale
            // instead; weight changes only on an OK status.
            var message = _stub.ReadFromScale(new VoidMessage());
            if (message.IsStatusOK)
                weight = message.Weight;
            return message.IsStatusOK;
        }
        catch (RpcException rpcEx)
        {
            Logger.Log(LogLevel.Error, $"GRPC ScaleWrapper_ReadFromScale - " +
                $"gRPC exception: {rpcEx}");
            return false;
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, "Exception in ScaleWrapper_ReadFromScale");
            Logger.Log(ex);
            return false;
        }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Waits for termination of processing asynchronius tasks.
    /// </summary>
    private async Task WaitForTasksTermination()
    {
        try
        {
            // The read loop catches its own exceptions, so this catch only logs whatever could
            // still escape from awaiting the task.
            await _propertyChangedResponsesTask.ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, "Exception in WaitForTasksTermination");
            Logger.Log(ex);
        }
        finally
        {
            // Disposed in finally, so the call is released even when awaiting fails, and only
            // after the reader has stopped using its response stream.
            _propertyChangedCall.Dispose();
        }
    }

    #endregion

    #region DisposableModelBase members

    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Cancelling first makes the read loop exit; without it, the Wait below would block
            // until the server ended the stream.
            _cancellationTokenSource.Cancel();

            // Blocks the disposing thread until the read loop has ended and the streaming call has
            // been disposed.
            WaitForTasksTermination().Wait();
        }

        base.Dispose(disposing);
    }

    #endregion
}
