/*
 * Carries an IMaintenanceData object to event handlers; its property has a public setter, so
 * handlers can replace it.
 */
using System;
using Common.Services.Interfaces;

namespace Common.DataAccess
{
    public class MaintenanceDataEventArgs : EventArgs
    {
        public MaintenanceDataEventArgs(IMaintenanceData maintenanceData)
        {
            MaintenanceData = maintenanceData;
        }

        public IMaintenanceData MaintenanceData { get; set; }
    }
}
