/*
 * Reads a single flag, IsSimulated, from the server once at construction and registers the adapter
 * in InterfaceRepository under IGmApiWrapperAdapter. There is no subscription, so the value never
 * changes after construction.
 */
using System;
using Common.CommandClient.Interfaces;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using GalleNo;

namespace Common.CommandClient.Adapters
{
    public class GmApiWrapperAdapter : DisposableModelBase, IGmApiWrapperAdapter
    {
        private GmApiWrapperService.GmApiWrapperServiceClient _stub;

        //////////////////////////////////////////////////////////////////////////////
        #region================ Creation

        public GmApiWrapperAdapter(Channel channel)
        {
            _stub = new GmApiWrapperService.GmApiWrapperServiceClient(channel);

            InitValues();

            // Registration happens even when InitValues failed, so lookups still find the adapter
            // with its default values.
            InterfaceRepository.Add(typeof(IGmApiWrapperAdapter), this);
        }

        private void InitValues()
        {
            try
            {
                GmApiWrapperAllValuesMessage storeAllValues = _stub.GetAllValues(new VoidMessage());
                Logger.Log(LogLevel.Debug, "GRPC Received GmApiWrapper_AllValues");

                IsSimulated = storeAllValues.IsSimulated;
            }
            catch (RpcException exception)
            {
                // Errors are logged and swallowed. If the call fails, IsSimulated keeps its
                // default of false.
                Logger.Log(LogLevel.Error, $"GRPC Get GmApiWrapper_AllValues - gRPC exception: {exception}");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in GmApiWrapper_AllValues");
                Logger.Log(e);
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Properties

        public bool IsSimulated { get; private set; }

        #endregion
    }
}
