/*
 * Fetches the machine type, channel count, default print-head Vpp and default drop weight from the
 * server once at construction and exposes them as read-only properties. The adapter is then
 * registered under IMachineConfigurationAdapter. Nothing refreshes these values afterwards.
 */
using System;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using GalleNo;

namespace Common.CommandClient.Adapters
{
    public class MachineConfigurationAdapter : DisposableModelBase, IMachineConfigurationAdapter
    {
        private MachineConfigurationService.MachineConfigurationServiceClient _stub;

        //////////////////////////////////////////////////////////////////////////////
        #region================ Creation

        public MachineConfigurationAdapter(Channel channel)
        {
            _stub = new MachineConfigurationService.MachineConfigurationServiceClient(channel);

            InitValues();

            // Registered even when the fetch failed.
            InterfaceRepository.Add(typeof(IMachineConfigurationAdapter), this);
        }

        private void InitValues()
        {
            try
            {
                MachineConfigurationAllValuesMessage storeAllValues = _stub.GetAllValues(new VoidMessage());
                Logger.Log(LogLevel.Debug, "GRPC Received MachineConfiguration_GetAllValues");

                // The numeric wire value is cast directly to MachineType, so the client and server
                // enums must share their numbering.
                MachineType = (MachineType)storeAllValues.MachineType;
                NumberOfChannels = storeAllValues.NumberOfChannels;
                DefaultPrintHeadVpp = storeAllValues.DefaultPrintHeadVpp;
                DefaultDropWeight = storeAllValues.DefaultDropWeight;
            }
            catch (RpcException exception)
            {
                // Failures are only logged. The properties then keep their defaults, such as
                // NumberOfChannels 0 and both floats 0, which callers cannot tell apart from real
                // values.
                Logger.Log(LogLevel.Error, $"GRPC Get MachineConfiguration_GetAllValues - gRPC exception: {exception}");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in MachineConfiguration_GetAllValues");
                Logger.Log(e);
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Properties

        public MachineType MachineType { get; private set; }

        public int NumberOfChannels { get; private set; }

        public float DefaultPrintHeadVpp { get; private set; }

        public float DefaultDropWeight { get; private set; }

        #endregion
    }
}
