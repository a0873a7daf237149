/*
 * Exposes a scale wrapper, taken from InterfaceRepository, as a gRPC service. The unary calls log
 * the request, call the wrapper synchronously and wrap its result with Task.FromResult.
 * PropertyChangedSubscribe streams change notifications: it attaches handlers to two wrapper
 * events, waits until either the client cancels or Dispose cancels the shared token source, and
 * then detaches them. Each handler turns an event into a PropertyChangedResponseMessage through
 * WritePropertyChangedAsync.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business;
using Common.Business.Interfaces.Wrappers;
using Common.Protos.Utilities;
using Common.Services;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using GalleNo;

namespace Common.CommandServer.Services
{
  public class ScaleWrapperService : GalleNo.ScaleWrapperService.ScaleWrapperServiceBase
  {
    /// <summary>
    /// Resolved once in the constructor and used by every call.
    /// </summary>
    private IScaleWrapper _scaleWrapper;

    /// <summary>
    /// Shared by all subscriptions of this instance; cancelling it in Dispose releases every
    /// subscription's cancellation wait at the same moment.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource;

    
    public ScaleWrapperService()
    {
      _scaleWrapper = InterfaceRepository.Get<IScaleWrapper>();
      // Construction fails when no IScaleWrapper is registered, so later calls never see a null
      // wrapper.
      if (_scaleWrapper is null) throw new ArgumentNullException(nameof(_scaleWrapper));
      _cancellationTokenSource = new CancellationTokenSource();
    }


    #region Ancestor Overrides

    public override Task<ScaleWrapperAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
    {
      Logger.Log(LogLevel.Information, "GRPC ScaleWrapper_GetAllValues");
      // Only the connection flag is reported; no weight is included.
      return Task.FromResult(new ScaleWrapperAllValuesMessage
      {
        IsConnected = _scaleWrapper.IsConnected
      });

    }

    /// <summary>
    /// Turns a token into a task that completes, with a null result, once the token is cancelled.
    /// If the token is already cancelled, Register runs the callback at once and the task is
    /// complete on return.
    /// </summary>
    private static Task AwaitCancellation(CancellationToken token)
    {
      var completion = new TaskCompletionSource<object>();
      token.Register(() => completion.SetResult(null));
      return completion.Task;
    }

    public override async Task PropertyChangedSubscribe(VoidMessage request,
      IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
    {
      // Cancels when either the client call ends or the service is disposed; the using disposes it
      // only after the handlers below have been detached.
      using var linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token);
      var responseStreamWrapper = new StreamWriterWrapper<PropertyChangedResponseMessage>(responseStream , linkedCancellationToken.Token);
      
      //--------------------------------------------------------------------------------------
      // Setup event handlers

      EventHandler<PropertyChangedWithValueEventArgs> handlerWithValuePropertyChanged = async (sender, args) => await WritePropertyChangedAsync(responseStreamWrapper, args.PropertyName, args.Value);
      // ScaleChanged has no property name of its own, so it is sent under the fixed name
      // "ScaleChanged" with its IsConnect flag as the value, matching the second case in
      // WritePropertyChangedAsync.
      EventHandler<ScaleEventArgs> handlerScaleChanged = async (sender, args) => await WritePropertyChangedAsync(responseStreamWrapper, "ScaleChanged", args.IsConnect);

      _scaleWrapper.WithValuePropertyChanged += handlerWithValuePropertyChanged;
      _scaleWrapper.ScaleChanged += handlerScaleChanged;

      //--------------------------------------------------------------------------------------
      // Start the write task
      Logger.Log(LogLevel.Information, "GRPC ScaleWrapper_PropertyChangedSubscription started.");
      // The returned task is kept but never awaited; how long the call lasts depends only on the
      // cancellation wait below.
      var writeResponsesToStreamTask = responseStreamWrapper.WriteMessageSafe("ScaleWrapper" , linkedCancellationToken.Token);
      
      
      //--------------------------------------------------------------------------------------
      // await the test for cancellation
      await AwaitCancellation(linkedCancellationToken.Token).ConfigureAwait(false);


      //--------------------------------------------------------------------------------------
      // cancellation has been requested, disconnect the event handler
      _scaleWrapper.WithValuePropertyChanged -= handlerWithValuePropertyChanged;
      // Detaching here means later wrapper events no longer reach the stream of a call that has
      // finished.
      _scaleWrapper.ScaleChanged -= handlerScaleChanged;
      
      Logger.Log(LogLevel.Information, "GRPC ScaleWrapper_PropertyChangedSubscription finished.");
      
      // Checked in this order, so if both tokens are cancelled the client is named as the cause.
      if (context.CancellationToken.IsCancellationRequested)
        Logger.Log(LogLevel.Information,
          "GRPC ScaleWrapper_PropertyChangedSubscription - Subscription finished by gRPC client");
      else if (_cancellationTokenSource.Token.IsCancellationRequested)
        Logger.Log(LogLevel.Information,
          "GRPC ScaleWrapper_PropertyChangedSubscription - Subscription finished, because gRPC service terminated");
    }
    
    /// <summary>
    /// Only the names IsConnected and ScaleChanged produce a message; any other property name is
    /// dropped without a log. A value that is not a bool throws on the cast and ends up in the
    /// catch, so no exception reaches the code that raised the event.
    /// </summary>
    private async Task WritePropertyChangedAsync(StreamWriterWrapper<PropertyChangedResponseMessage> responseStream,
      string propertyName, object value)
    {
      try
      {
        switch (propertyName)
        {
          case nameof(IScaleWrapper.IsConnected):
            await responseStream.WriteAsync(new PropertyChangedResponseMessage
            {
              PropertyName = propertyName,
              BoolValue = (bool) value
            });
            break;

          case "ScaleChanged":
            await responseStream.WriteAsync(new PropertyChangedResponseMessage
            {
              PropertyName = propertyName,
              BoolValue = (bool) value
            });
            break;
        }
      }
      catch (Exception e)
      {
        // Only the exception message is logged; the subscription keeps running.
        Logger.Log(LogLevel.Error, "GRPC Error: failed to write ScaleWrapper_PropertyChanged message to gRPC client: " +
                                   e.Message);
      }
    }


    public override Task<BoolMessage> Connect(VoidMessage request, ServerCallContext context)
    {
      Logger.Log(LogLevel.Information,
        "GRPC Received Connect command");
      return Task.FromResult(new BoolMessage
      {
        Message = _scaleWrapper.Connect()
      });
    }
    
    public override Task<BoolMessage> ResetScale(VoidMessage request, ServerCallContext context)
    {
      Logger.Log(LogLevel.Information,
        "GRPC Received ResetScale command");
      return Task.FromResult(new BoolMessage
      {
        Message = _scaleWrapper.ResetScale()
      });
    }
    
    public override Task<BoolMessage> TareScale(VoidMessage request, ServerCallContext context)
    {
      Logger.Log(LogLevel.Information,
        "GRPC Received TareScale command");
      return Task.FromResult(new BoolMessage
      {
        Message = _scaleWrapper.TareScale()
      });
    }
    
    
    /// <summary>
    /// Reads value from scale buffer
    /// </summary>
    public override Task<ScaleWeightMessage> ReadFromScale(VoidMessage request, ServerCallContext context)
    {
      Logger.Log(LogLevel.Information,
        "GRPC Received ReadFromScale command");
      // A failed reading may leave NaN; the status flag, not the weight, tells the client whether
      // the reading is valid.
      float weight = float.NaN;
      // The wrapper fills weight through the ref argument; status reports whether that value can
      // be used.
      bool status = _scaleWrapper.ReadFromScale(ref weight);
      return Task.FromResult(new ScaleWeightMessage
      {
        IsStatusOK = status,
        Weight = weight
      });
    }
    
    /// <summary>
    /// Asks scale dirctly for weight
    /// </summary>
    public override Task<ScaleWeightMessage> ReadImmediatelyFromScale(VoidMessage request, ServerCallContext context)
    {
      Logger.Log(LogLevel.Information,
        "GRPC Received ReadImmediatelyFromScale command");
      float weight = float.NaN;
      // Same NaN default and status rule as ReadFromScale, but through the wrapper's immediate
      // read.
      bool status = _scaleWrapper.ReadImmediatelyFromScale(ref weight);
      return Task.FromResult(new ScaleWeightMessage
      {
        IsStatusOK = status,
        Weight = weight
      });
    }
    
    
    public override Task<VoidMessage> Close(VoidMessage request, ServerCallContext context)
    {
      Logger.Log(LogLevel.Information,
        "GRPC Received Close command");
      // Closes the wrapper only; open subscriptions keep waiting until their own cancellation.
      _scaleWrapper.Close();
      return Task.FromResult(new VoidMessage());
    }
    
    #endregion

    #region Local Methods

    public void Dispose()
    {
      // Ends every subscription waiting at that moment. A subscription started afterwards links to
      // an already cancelled token, so it finishes straight away.
      _cancellationTokenSource.Cancel();
    }

    #endregion
  }
}
