/*
 * Mirrors the server's simulated GM API wrapper on the client. One blocking GetAllValues call
 * fills IsSimulated, the channel count and the cartridge info array. The count and the array are
 * only taken from the reply when the server reports simulation. For each cartridge object, the
 * constructor attaches a PropertyChanged handler that sends that whole cartridge back to the
 * server, so local edits go from client to server. The handlers are stored by index so Dispose can
 * detach the same delegates.
 */
using Common.Business.Interfaces.Wrappers;
using Common.CommandClient.Interfaces;
using Common.CommandServer.Utilities;
using Common.Utilities;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System.ComponentModel;
using JaldetiaCommon = Jaldetia.Common.Utilities;
using GalleNo;
using static GalleNo.GmApiWrapperService;

namespace Common.CommandClient.Adapters;

/// <summary>
/// Represents the C# proxy to the gRPC calls to/from ISimulatedGmApiWrapper instance at the server.
/// </summary>
public class SimulatedGmApiWrapperAdapter : DisposableModelBase,
    ISimulatedGmApiWrapperAdapter
{
    #region Private Attributes

    /// <summary>
    /// The calls point to the service at the server.
    /// </summary>
    private GmApiWrapperServiceClient _stub;

    /// <summary>
    /// The GM cartridges.
    /// </summary>
    private ICartridgeGmInfo[] _cartridgesGmInfo;

    /// <summary>
    /// The handlers for GM cartridge property changed.
    /// </summary>
    private PropertyChangedEventHandler[] _handlersCartridgesGmInfoPropertyChanged;

    #endregion

    #region Constructor, destructor

    /// <summary>
    /// Class constructor.
    /// </summary>
    public SimulatedGmApiWrapperAdapter(Channel channel)
    {
        _stub = new GmApiWrapperServiceClient(channel);
        InitValues();

        // Each cartridgeInGmInfo subscription
        if (GmCartridges != null)
        {
            // The handler array uses the same index as the cartridge array, which Dispose relies
            // on to pair each cartridge with its own delegate.
            _handlersCartridgesGmInfoPropertyChanged = new PropertyChangedEventHandler[_cartridgesGmInfo.Length];
            for (int gmInfoIndex = 0; gmInfoIndex < _cartridgesGmInfo.Length; gmInfoIndex++)
            {
                // A for-loop variable is shared by all iterations, so each delegate needs its own
                // copy: with three cartridges, capturing gmInfoIndex directly would give every
                // handler the value 3 and an out-of-range index.
                int gmInfoIndexParam = gmInfoIndex;
                PropertyChangedEventHandler handlerCartridgeGmInfoPropertyChanged =
                    delegate (object? sender, PropertyChangedEventArgs args)
                    {
                        OnCartridgeGmInfoChanged(gmInfoIndexParam, args.PropertyName);
                    };
 
                _cartridgesGmInfo[gmInfoIndex].PropertyChanged += handlerCartridgeGmInfoPropertyChanged;
                // The exact delegate instance is kept because an anonymous delegate can only be
                // unsubscribed with the same instance.
                _handlersCartridgesGmInfoPropertyChanged[gmInfoIndex] = handlerCartridgeGmInfoPropertyChanged;
            }
        }

        InterfaceRepository.Add(typeof(ISimulatedGmApiWrapperAdapter), this);
    }

    private void InitValues()
    {
        try
        {
            var response = _stub.GetAllValues(new VoidMessage());
            Logger.Log(LogLevel.Debug, "GRPC Received SimulatedGmApiWrapperAdapter_AllValues");

            // Members

            IsSimulated = response.IsSimulated;
            // When the server is not simulated, the count is forced to 0 and the cartridges to
            // null whatever the reply holds, and the constructor then attaches no handlers.
            GetChannelCount = !IsSimulated ? 0 : response.ChannelCount;
            GmCartridges = !IsSimulated ? null :
                MessageToClass.BuildCartridgeGmInfoArray(response.GmCartridgesArrayMessage);
        }
        catch (RpcException rpcEx)
        {
            // After a failure, IsSimulated stays false and GmCartridges stays null, so the adapter
            // behaves as not simulated.
            Logger.Log(LogLevel.Error, "GRPC Get SimulatedGmApiWrapperAdapter_AllValues - " + $"gRPC exception: {rpcEx}");
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, "Exception in SimulatedGmApiWrapperAdapter_AllValues");
            Logger.Log(ex);
        }
    }

    #endregion

    #region Members from IGmApiWrapper or ISimulatedGmApiWrapper

    /// <inheritdoc />
    public ICartridgeGmInfo[] GmCartridges
    {
        get => _cartridgesGmInfo;
        private set
        {
            _cartridgesGmInfo = value;
            Logger.Log(LogLevel.Debug, "GRPC SimulatedGmApiWrapperAdapter GmCartridges changed");
        }
    }

    /// <inheritdoc />
    public int GetChannelCount { get; private set; }

    #endregion

    #region Members from ISimulatedGmApiWrapper

    /// <inheritdoc />
    public bool IsSimulated { get; private set; }

    /// <summary>
    /// Called when property changed at client to notifies to gRPC server.
    /// </summary>
    /// <param name="cartridge">The cartridge.</param>
    /// <param name="propertyName">The property name changed.</param>
    private void OnCartridgeGmInfoChanged(int cartridge, string propertyName)
    {
        try
        {
            Logger.Log(LogLevel.Debug,
                $"GRPC Called GmApiWrapper_SetCartridgeGmInfo (simulated) for cartridge = {cartridge}, propertyName = {propertyName} changed");
            // The whole current state of the cartridge at that index is sent, not just the changed
            // property; propertyName only appears in the log.
            _stub.SetCartridgeGmInfo(ClassToMessage.BuildCartridgeGmInfoMessage(cartridge, _cartridgesGmInfo[cartridge]));
        }
        catch (RpcException rpcEx)
        {
            Logger.Log(LogLevel.Error, $"GRPC GmApiWrapper_SetCartridgeGmInfo (simulated) for cartridge = {cartridge} - " +
                $"gRPC exception: {rpcEx}");
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, $"Exception in GmApiWrapper_SetCartridgeGmInfo (simulated) for cartridge = {cartridge}");
            Logger.Log(ex);
        }
    }
    #endregion

    #region DisposableModelBase members

    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {
        // GmCartridges is set only in InitValues, before the constructor builds the handler array,
        // so a non-null value means that array exists with matching length.
        if (disposing && GmCartridges != null)
        {
            for (int gmInfoIndex = 0; gmInfoIndex < _cartridgesGmInfo.Length; gmInfoIndex++)
            {
                // Detaches each stored delegate from the cartridge at the same index.
                _cartridgesGmInfo[gmInfoIndex].PropertyChanged -= _handlersCartridgesGmInfoPropertyChanged[gmInfoIndex];
            }
        }

        base.Dispose(disposing);
    }

    #endregion
}
