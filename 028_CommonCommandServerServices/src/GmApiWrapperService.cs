/*
 * Serves gRPC requests against an injected GM API wrapper, which exposes cartridge data only when
 * it is also an ISimulatedGmApiWrapper. GetAllValues reports the simulation flag plus the
 * simulated cartridge count and cartridge array. SetCartridgeGmInfo writes one incoming cartridge
 * message into the matching simulated cartridge object.
 */
using System;
using System.Threading.Tasks;
using Common.Business.Interfaces.Wrappers;
using Common.CommandServer.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using GalleNo;
using static GalleNo.GmApiWrapperService;

namespace Common.CommandServer.Services
{
    public class GmApiWrapperService : GmApiWrapperServiceBase
    {
        #region Private  members

        private IGmApiWrapper _gmApiWrapper;

        #endregion Private  members

        #region Constructors

        public GmApiWrapperService(IGmApiWrapper gmApiWrapper)
        {
            _gmApiWrapper = gmApiWrapper ?? throw new ArgumentNullException(nameof(gmApiWrapper));
        }

        #endregion Constructors

        #region Service interface methods

        /// <summary>
        /// When the wrapper is not simulated, or reports simulated but is not an
        /// ISimulatedGmApiWrapper, ChannelCount becomes 0 and null is passed to the cartridge array
        /// builder.
        /// </summary>
        public override Task<GmApiWrapperAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC GmApiWrapper_GetAllValues");

            var response = new GmApiWrapperAllValuesMessage
            {
                IsSimulated = _gmApiWrapper.IsSimulated,
                ChannelCount = _gmApiWrapper.IsSimulated
                    ? (_gmApiWrapper as ISimulatedGmApiWrapper)?.GetCartridgeCount ?? 0
                    : 0,
                GmCartridgesArrayMessage =
                    ClassToMessage.BuildCartridgeGmInfoArrayMessage(_gmApiWrapper.IsSimulated
                        ? (_gmApiWrapper as ISimulatedGmApiWrapper)?.GmCartridges
                        : null)
            };

            return Task.FromResult(response);
        }

        public override Task<VoidMessage> SetCartridgeGmInfo(CartridgeGmInfoMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"GRPC Received SetCartridgeGmInfo command for cartridge = {request.Cartridge}");

            // Rejects the call unless the wrapper is simulated and the index lies between 0 and
            // the cartridge count minus 1. With 4 cartridges, index 4 or -1 is refused and 3 is
            // accepted. A refusal only logs and returns the same empty VoidMessage as a success.
            if (!(_gmApiWrapper is ISimulatedGmApiWrapper iSimulatedGmApiWrapper) ||
                request.Cartridge >= iSimulatedGmApiWrapper.GetCartridgeCount || request.Cartridge < 0)
            {
                Logger.Log(LogLevel.Error, $"GRPC error: cannot perform SetCartridgeGmInfo command for Cartridge = {request.Cartridge}");

                return Task.FromResult(new VoidMessage());
            }

            // Copies the message fields into the existing cartridge object at that index rather
            // than replacing the object.
            MessageToClass.CopyCartridgeGmInfoFromMessage(request, iSimulatedGmApiWrapper.GmCartridges[request.Cartridge]);

            return Task.FromResult(new VoidMessage());
        }

        #endregion Service interface methods
    }
}
