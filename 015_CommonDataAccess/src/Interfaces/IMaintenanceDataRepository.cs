/*
 * Declares the store of maintenance records, with lookups by id, by alert code and status, by time
 * span, and by action and status, plus saving singly or in bulk, updating, closing, deleting and
 * clearing. Subscribers to the update event receive MaintenanceDataEventArgs.
 */
using System;
using System.Collections.Generic;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Maintenance records (alerts, print jobs and other actions) with their status.
    /// </summary>
    public interface IMaintenanceDataRepository
    {
        event EventHandler<MaintenanceDataEventArgs> MaintenanceDataUpdate;
        IMaintenanceData GetMaintenanceData(long id);
        IMaintenanceData GetMaintenanceData(uint alert, MaintenanceDbStatus status);
        IMaintenanceData[] GetMaintenanceData(DateTime start, DateTime end);
        /// <summary>
        /// The alert-and-status lookup above returns one record, but the action-and-status lookups
        /// return a list, narrowed here by an optional alert code.
        /// </summary>
        IList<IMaintenanceData> GetMaintenanceData(MaintenanceDbAction searchAction, MaintenanceDbStatus searchStatus);
        IList<IMaintenanceData> GetMaintenanceData(MaintenanceDbAction searchAction, MaintenanceDbStatus searchStatus, uint alertCode);
        IMaintenanceData GetLastMaintenanceData(MaintenanceDbAction action, MaintenanceDbStatus status);
        IMaintenanceData GetLastMaintenanceData(MaintenanceDbAction action);
        /// <summary>
        /// Saving one record returns a long, while the bulk form returns nothing.
        /// </summary>
        long SaveMaintenanceData(IMaintenanceData maintenanceData);
        void SaveBulkMaintenanceData(IMaintenanceData[] maintenanceDataArray);
        void UpdateMaintenanceData(IMaintenanceData maintenanceData);
        void CloseRecord(long id, MaintenanceDbStatus status);
        void DeleteMaintenanceData(long id);
        /// <summary>
        /// Clearing is the only member here that reports a ResponseCode.
        /// </summary>
        ResponseCode ClearMaintenanceData();
    }
}
