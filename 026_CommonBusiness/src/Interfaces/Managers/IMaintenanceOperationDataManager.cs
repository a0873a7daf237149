/*
 * Declares a disposable holder of maintenance operation data with change notification. The data
 * can be cleared, read as an IMaintenanceOperationData object, or read as a string.
 */
using Common.Services;
using Common.Services.Interfaces;
using System;
using System.ComponentModel;

namespace Common.Business.Interfaces.Managers;

public interface IMaintenanceOperationDataManager : IDisposable, INotifyPropertyChanged
{
    void ClearMaintenanceOperationData();

    /// <summary>
    /// Set information to maintenance operation data
    /// </summary>
    string UpdateMaintenanceOperationData { get; }

    IMaintenanceOperationData GetMaintenanceOperationData();
}
