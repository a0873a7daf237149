/*
 * Answers a single gRPC query with a snapshot of the injected machine configuration: machine type
 * as an int, number of channels, DefaultPrintHeadVpp and DefaultDropWeight. The values are read
 * afresh from the configuration object on every call.
 */
using System;
using System.Threading.Tasks;
using Common.Services;
using Common.Services.Interfaces;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using GalleNo;
using static GalleNo.MachineConfigurationService;

namespace Common.CommandServer.Services
{
    public class MachineConfigurationService : MachineConfigurationServiceBase
    {
        #region Private  members

        private IMachineConfiguration _machineConfiguration;

        #endregion Private  members

        #region Constructors

        /// <summary>
        /// Rejects a null configuration up front, since GetAllValues reads its properties without
        /// any guard.
        /// </summary>
        public MachineConfigurationService(IMachineConfiguration machineConfiguration)
        {
            _machineConfiguration = machineConfiguration;
            if (_machineConfiguration == null)
                throw new ArgumentNullException(nameof(_machineConfiguration));
        }

        #endregion Constructors

        #region Service interface methods

        public override Task<MachineConfigurationAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC MachineConfiguration_GetAllValues");

            // Each call builds a new message from the current property values, and MachineType is
            // sent as its int value rather than as the enum.
            return Task.FromResult(new MachineConfigurationAllValuesMessage
            {
                MachineType = (int)_machineConfiguration.MachineType,
                NumberOfChannels = _machineConfiguration.NumberOfChannels,
                DefaultPrintHeadVpp = _machineConfiguration.DefaultPrintHeadVpp,
                DefaultDropWeight = _machineConfiguration.DefaultDropWeight
            });
        }

        #endregion Service interface methods
    }
}
