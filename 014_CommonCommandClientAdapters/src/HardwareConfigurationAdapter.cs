/*
 * Loads the printer hardware type and the door and fan configuration lists from the server once at
 * construction. The message lists are converted through MessageToClass, and the adapter is then
 * registered under IHardwareConfigurationAdapter. The values are snapshots: nothing updates them
 * later.
 */
using System;
using System.Collections.Generic;
using Common.CommandClient.Interfaces;
using Common.CommandServer.Utilities;
using Common.Hardware;
using Common.Hardware.Configuration;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using GalleNo;

namespace Common.CommandClient.Adapters
{
    public class HardwareConfigurationAdapter : DisposableModelBase, IHardwareConfigurationAdapter
    {
        private HardwareConfigurationService.HardwareConfigurationServiceClient _stub;

        //////////////////////////////////////////////////////////////////////////////
        #region================ Creation

        public HardwareConfigurationAdapter(Channel channel) 
        {

            _stub = new HardwareConfigurationService.HardwareConfigurationServiceClient(channel);

            InitValues();

            InterfaceRepository.Add(typeof(IHardwareConfigurationAdapter), this);
        }

        private void InitValues()
        {
            try
            {
                HardwareConfigurationAllValuesMessage storeAllValues = _stub.GetAllValues(new VoidMessage());
                Logger.Log(LogLevel.Debug, "GRPC Received HardwareConfiguration_GetAllValues");

                PrinterHardwareType = (HardwareType)storeAllValues.PrinterHardwareType;
                // Each list is built from its message collection. If either build throws, the
                // catch below replaces both lists with empty ones, so a partial result is never
                // kept.
                DoorConfigurations = MessageToClass.BuildDoorConfigurationsList(storeAllValues.DoorConfigurations);
                FanConfigurations = MessageToClass.BuildFanConfigurationsList(storeAllValues.FanConfigurations);
            }
            catch (RpcException exception)
            {
                Logger.Log(LogLevel.Error, $"GRPC Get HardwareConfiguration_GetAllValues - gRPC exception: {exception}");
                // On failure both lists become new empty lists rather than staying unassigned.
                // PrinterHardwareType keeps whatever was set before the error, or the enum default
                // if the RPC itself failed.
                DoorConfigurations = new List<DoorConfiguration>();
                FanConfigurations = new List<FanConfiguration>();
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in HardwareConfiguration_GetAllValues");
                Logger.Log(e);
                DoorConfigurations = new List<DoorConfiguration>();
                FanConfigurations = new List<FanConfiguration>();
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Properties

        public HardwareType PrinterHardwareType { get; private set; }

        /// <summary>
        /// Assigned on every path through InitValues: built from the reply, or an empty list on
        /// error.
        /// </summary>
        public IList<DoorConfiguration> DoorConfigurations { get; private set; }

        public IList<FanConfiguration> FanConfigurations { get; private set; }

        #endregion
    }
}
