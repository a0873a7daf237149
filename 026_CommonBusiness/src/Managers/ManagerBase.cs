/*
 * Gives derived managers shared enabled and initialized flags that raise property-change
 * notifications, plus helpers that forward error codes or error data to the injected error
 * handler. Both flags have private setters, so derived classes can change them only through the
 * virtual SetEnabled, Initialize and Uninitialize methods.
 */
using System;
using Common.Business.Interfaces;
using Common.Hardware;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Business.Managers
{
    /// <summary>
    ///     Base class of the managers
    /// </summary>
    public abstract class ManagerBase : PrinterClientBase, IManager
    {
        /// <summary>
        /// Serializes error reports made through the helpers below, so two threads never call the
        /// handler for this instance at the same time.
        /// </summary>
        private readonly object _locker = new object();
        private bool _enabled;
        private bool _initialized;
        protected readonly IErrorHandler ErrorHandler;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="errorHandler"></param>
        protected ManagerBase(IErrorHandler errorHandler)
        {
            // Rejected at construction so the error helpers never need to check for null.
            if (errorHandler == null) throw new ArgumentNullException(nameof(errorHandler));
            ErrorHandler = errorHandler;
        }

        /// <summary>
        ///     Enables or disables the manager
        /// </summary>
        public virtual void SetEnabled(bool enabled)
        {
            IsEnabled = enabled;
        }

        /// <summary>
        ///     Whether the manager is enabled
        /// </summary>
        public bool IsEnabled
        {
            get => _enabled;
            private set
            {
                // Setting the same value again raises no notification.
                if (value == _enabled) return;
                _enabled = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        ///     Initializes the manager
        /// </summary>
        public virtual void Initialize()
        {
            IsInitialized = true;
        }

        /// <summary>
        ///     Whether the manager is initialized
        /// </summary>
        public bool IsInitialized
        {
            get => _initialized;
            private set
            {
                if (value == _initialized) return;
                _initialized = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        ///     Uninitializes the manager
        /// </summary>
        public virtual void Uninitialize()
        {
            IsInitialized = false;
        }

        protected void RaiseErrorEvent(uint errorCode)
        {
            // The handler runs while the lock is held, so a slow handler delays other error
            // reports from this manager.
            lock (_locker)
            {
                ErrorHandler.OnError(this, new ErrorEventArgs(errorCode));
            }
        }

        protected void RaiseErrorEvent(Common.Services.Errors.ErrorData[] errorData)
        {
            lock (_locker)
            {
                var args = new ErrorEventArgs(errorData);
                ErrorHandler.OnError(this, args);
            }
        }
    }
}
