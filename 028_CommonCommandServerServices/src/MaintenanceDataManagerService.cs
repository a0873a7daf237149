/*
 * Exposes the maintenance data manager over gRPC. A time-period request is converted into two
 * DateTime values, the manager returns the records for that range, and ClassToMessage packs them
 * into an array message.
 */
using System;
using System.Threading.Tasks;
using Common.Business.Interfaces.Managers;
using Common.CommandServer.Utilities;
using Common.Services.Interfaces;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using GalleNo;
using static GalleNo.MaintenanceDataManagerService;

namespace Common.CommandServer.Services
{
    public class MaintenanceDataManagerService : MaintenanceDataManagerServiceBase
    {
        #region Private  members

        private IMaintenanceDataManager _maintenanceDataManager;

        #endregion Private  members

        #region Constructors

        /// <summary>
        /// The manager is looked up in InterfaceRepository instead of being passed in, so it must
        /// be registered before this service is constructed; otherwise the constructor throws.
        /// </summary>
        public MaintenanceDataManagerService()
        {
            _maintenanceDataManager = InterfaceRepository.Get<IMaintenanceDataManager>();
            if (_maintenanceDataManager == null)
                throw new ArgumentNullException(nameof(_maintenanceDataManager));
        }

        #endregion Constructors

        #region Service interface methods

        public override Task<MaintenanceDataArrayMessage> GetMaintenanceRecords(TimePeriodMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC MaintenanceDataManager_GetMaintenanceRecords");

            // Start and end come from the request unchanged apart from conversion, so which
            // records fall inside the range is decided entirely by the manager's
            // GetMaintenanceRecords.
            var maintenanceDataRecords = _maintenanceDataManager
                .GetMaintenanceRecords(MessageToClass.BuildDateTime(request.StartTime), MessageToClass.BuildDateTime(request.EndTime));

            return Task.FromResult(ClassToMessage.BuildMaintenanceDataArrayMessage(maintenanceDataRecords));
        }

        #endregion Service interface methods
    }
}
