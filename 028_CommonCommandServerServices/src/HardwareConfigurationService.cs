/*
 * Answers a single gRPC query with a snapshot of the injected hardware configuration. The printer
 * hardware type is sent as an int, and the door and fan configurations are converted through
 * ClassToMessage into array messages, read afresh on every call.
 */
using System;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration;
using Common.CommandServer.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using GalleNo;
using static GalleNo.HardwareConfigurationService;

namespace Common.CommandServer.Services
{
    public class HardwareConfigurationService : HardwareConfigurationServiceBase
    {
        #region Private  members

        private IHardwareConfiguration _hardwareConfiguration;

        #endregion Private  members

        #region Constructors

        /// <summary>
        /// A null configuration is rejected here, so GetAllValues can dereference the field without
        /// further checks.
        /// </summary>
        public HardwareConfigurationService(IHardwareConfiguration hardwareConfiguration)
        {
            _hardwareConfiguration = hardwareConfiguration;
            if (_hardwareConfiguration == null)
                throw new ArgumentNullException(nameof(_hardwareConfiguration));
        }

        #endregion Constructors

        #region Service interface methods

        public override Task<HardwareConfigurationAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC HardwareConfiguration_GetAllValues");

            // The hardware type enum is cast to its int value for the message, so the client has
            // to map the number back to the type itself.
            return Task.FromResult(new HardwareConfigurationAllValuesMessage
            {
                PrinterHardwareType = (int)_hardwareConfiguration.PrinterHardwareType,
                DoorConfigurations = ClassToMessage.BuildDoorConfigurationArrayMessage(_hardwareConfiguration.DoorConfigurations),
                FanConfigurations = ClassToMessage.BuildFanConfigurationArrayMessage(_hardwareConfiguration.FanConfigurations)
            });
        }

        #endregion Service interface methods
    }
}
