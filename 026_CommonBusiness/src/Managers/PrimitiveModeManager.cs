/*
 * Mirrors the print manager's state as a three-valued enter/leave readiness status and drives
 * entry to and exit from maintenance. The constructor seeds the status from the print manager,
 * subscribes to its property changes and registers the instance in InterfaceRepository. Each later
 * change recomputes the status under a lock, and a real change raises both the base notification
 * and WithValuePropertyChanged. Enter and leave requests check the print manager's live status,
 * not the cached one, and Dispose drops the subscription.
 */
using Common.Business.Interfaces.Managers;
using Common.Hardware;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.ComponentModel;

namespace Common.Business.Managers
{
    public class PrimitiveModeManager : ManagerBase, IPrimitiveModeManager
    {
        private IPrintManager _printManager;
        /// <summary>
        /// Cached result of the last mapping, written only through Status so that change events
        /// stay in step with it.
        /// </summary>
        private PrimitiveModeManagerStatus _status;

        /// <summary>
        /// Serializes status recomputation, which is triggered from the constructor and from each
        /// print manager event.
        /// </summary>
        private readonly object _lock;

        public event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        public PrimitiveModeManager(IPrintManager printManager, IErrorHandler errorHandler) : base(errorHandler)
        {
            if (printManager == null)
                throw new ArgumentNullException(nameof(printManager));

            _lock = new object();

            _printManager = printManager;
            UpdatePrintManagerStatus(_printManager.Status);

            _printManager.PropertyChanged += OnPrintManagerPropertyChanged;

            InterfaceRepository.Add(typeof(IPrimitiveModeManager), this);
        }

        public PrimitiveModeManagerStatus Status
        {
            get => _status;
            private set
            {
                // Equal values return early, so repeated print manager events with no effective
                // change raise nothing.
                if (value == _status)
                    return;

                _status = value;
                NotifyPropertyChanged(string.Empty, nameof(Status));
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(Status), value));
            }
        }

        private void UpdatePrintManagerStatus(PrintManagerStatus status)
        {
            lock (_lock)
            {
                switch (status)
                {
                    case PrintManagerStatus.Ready:
                        Status = PrimitiveModeManagerStatus.ReadyToEnter;
                        break;
                    case PrintManagerStatus.Maintenance:
                        Status = PrimitiveModeManagerStatus.ReadyToLeave;
                        break;
                    // Every other print manager status, including Idle and MaintenanceFault, maps
                    // to NotReady, even though CanEnterPrimitiveMode accepts those two.
                    default:
                        Status = PrimitiveModeManagerStatus.NotReady;
                        break;
                }
            }
        }

        private void OnPrintManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Logging is limited to Status changes, but the status is recomputed for every
            // property name.
            if(e.PropertyName == nameof(PrintManager.Status))
                Logger.Debug($"PropertyChanged; PrintManagerStatus = {_printManager.Status}; PrimitiveModeManagerStatus = {Status}");
            
            UpdatePrintManagerStatus(_printManager.Status);
        }

        public bool CanEnterPrimitiveMode()
        {
            return (_printManager.Status == PrintManagerStatus.Ready) ||
                   (_printManager.Status == PrintManagerStatus.Idle) ||
                   (_printManager.Status == PrintManagerStatus.MaintenanceFault);
        }

        public bool CanLeavePrimitiveMode()
        {
            return (_printManager.Status == PrintManagerStatus.Maintenance) ||
                   (_printManager.Status == PrintManagerStatus.Pausing) ||
                   (_printManager.Status == PrintManagerStatus.Idle) ||
                   (_printManager.Status == PrintManagerStatus.Processing) ||
                   (_printManager.Status == PrintManagerStatus.Error);
        }

        public void EnterPrimitiveMode()
        {
            // Being in maintenance or pausing already counts as entered, so the call returns
            // quietly instead of throwing.
            if (_printManager.Status == PrintManagerStatus.Maintenance ||
                _printManager.Status == PrintManagerStatus.Pausing)
                return;

            if (!CanEnterPrimitiveMode())
                throw new Exception("Can't enter maintenance state!");

            _printManager.EnterMaintenance();
        }

        public void LeavePrimitiveMode()
        {
            // Ready already counts as left, so the call returns without asking the print manager
            // to leave.
            if (_printManager.Status == PrintManagerStatus.Ready)
                return;

            if (!CanLeavePrimitiveMode())
                throw new Exception("Can't leave maintenance state!");

            _printManager.LeaveMaintenance();
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops the print manager from calling into this instance, and nulling
            // the field makes a second Dispose skip this block.
            if (disposing)
            {
                if (_printManager != null)
                {                  
                    _printManager.PropertyChanged -= OnPrintManagerPropertyChanged;
                    _printManager = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
