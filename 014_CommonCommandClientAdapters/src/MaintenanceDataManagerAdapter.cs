/*
 * Queries the server for maintenance records within a time range on each call. Nothing is cached,
 * and there is no initial fetch or subscription. The constructor only builds the stub and
 * registers the adapter under IMaintenanceDataManagerAdapter.
 */
using System;
using Common.CommandClient.Interfaces;
using Common.CommandServer.Utilities;
using Common.Services.Interfaces;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using GalleNo;

namespace Common.CommandClient.Adapters
{
    public class MaintenanceDataManagerAdapter : DisposableModelBase, IMaintenanceDataManagerAdapter
    {
        private MaintenanceDataManagerService.MaintenanceDataManagerServiceClient _stub;

        //////////////////////////////////////////////////////////////////////////////
        #region================ Creation

        public MaintenanceDataManagerAdapter(Channel channel)
        {
            _stub = new MaintenanceDataManagerService.MaintenanceDataManagerServiceClient(channel);

            InterfaceRepository.Add(typeof(IMaintenanceDataManagerAdapter), this);
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Methods

        public IMaintenanceData[] GetMaintenanceRecords(DateTime start, DateTime end)
        {
            try
            {
                Logger.Log(LogLevel.Debug, "GRPC Called MaintenanceDataManager_GetMaintenanceRecords");

                // Both DateTime bounds are converted to protobuf timestamps by ClassToMessage
                // before the request is sent, and MessageToClass turns the reply into domain
                // objects.
                MaintenanceDataArrayMessage storeMaintenanceRecords = _stub.GetMaintenanceRecords(new TimePeriodMessage { StartTime = ClassToMessage.BuildTimestamp(start), EndTime = ClassToMessage.BuildTimestamp(end) });
                return MessageToClass.BuildMaintenanceDataArray(storeMaintenanceRecords);
            }
            catch (RpcException exception)
            {
                // Any failure returns null instead of throwing, so callers must check for null
                // before using the result.
                Logger.Log(LogLevel.Error, $"GRPC MaintenanceDataManager_GetMaintenanceRecords - gRPC exception: {exception}");
                return null;
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in MaintenanceDataManager_GetMaintenanceRecords");
                Logger.Log(e);
                return null;
            }
        }

        #endregion
    }
}
