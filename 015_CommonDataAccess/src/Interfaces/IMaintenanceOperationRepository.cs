using System;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Serialized data of the maintenance operation in progress.
    /// </summary>
    public interface IMaintenanceOperationRepository
    {
        event EventHandler<MaintenanceOperationDataEventArgs> MaintenanceOperationDataUpdate;
        string GetMaintenanceOperationData();
        void SaveMaintenanceOperationData(string maintenanceOperationJson, bool raiseEvent = false);
        void ClearMaintenanceOperationData();
    }
}
