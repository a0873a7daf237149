/*
 * Client-side contract for firmware updates: progress and capability properties, Update taking an
 * upgrade code and file path and returning a package state, cancellation, and an event carrying
 * update manager notifications.
 */
using System;
using System.ComponentModel;
using Common.Business;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// Client side of the back end's firmware update manager.
    /// </summary>
    public interface IFirmwareUpdateManagerAdapter : INotifyPropertyChanged
    {
        uint CompletedPackages { get; }
        bool IsUpdatingSecondaryboardFpga { get; }
        bool CanUpdate { get; }
        FirmwarePackageState Update(uint upgradeCode, string filePath);
        void CancelUpdate();
        event EventHandler<FirmwareUpdateManagerEventArgs> FirmwareUpdateManagerEventHandler;
    }
}
