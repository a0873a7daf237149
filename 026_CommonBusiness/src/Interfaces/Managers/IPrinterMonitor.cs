using System;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Managers
{
    /// <summary>
    /// Watches the printer for notifications and keeps the current maintenance info. Disposable, so
    /// the owner must dispose it to release the printer subscriptions.
    /// </summary>
    public interface IPrinterMonitor : IDisposable
    {
        /// <summary>
        /// Registers the notification events from the printer.
        /// </summary>
        void RegisterNotifications();

        /// <summary>
        /// Registers handlers to printer events.
        /// </summary>
        void RegisterToPrinter();

        /// <summary>
        /// Gets a copy of the current maintenance info array
        /// </summary>
        IMaintenanceInfo[] CurrentMaintenanceInfo { get; }

        /// <summary>
        /// Handle that is signalled when the heads are ready. Callers can wait on it rather than
        /// polling.
        /// </summary>
        System.Threading.ManualResetEvent IsHeadsReadyEvent();
    }
}
