/*
 * Counts connected clients in a single integer that only the increment and decrement methods
 * change, each under a private lock. Every actual change is reported twice: through the base
 * class's NotifyPropertyChanged and through WithValuePropertyChanged, whose arguments carry the
 * property name and the new count.
 */
using System;
using Common.Services;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.CommandServer.Services
{
    public class GRPCMonitorClientConnections : ModelBase, IMonitorClientConnections
    {
        #region Class Events and Delegates

        public event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        #endregion Class Events and Delegates

        #region Private Data Members

        private readonly object _sync;
        private int _numClientsConnected;

        #endregion Private Data Members

        public GRPCMonitorClientConnections()
        {
            _sync = new object();
        }

        public int NumClientsConnected
        {
            get => _numClientsConnected;
            private set
            {
                // Assigning the current value again returns early, so neither notification fires
                // unless the count really moves.
                if (value == _numClientsConnected) return;
                _numClientsConnected = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(NumClientsConnected), _numClientsConnected));
            }
        }

        #region Public Methods

        public void IncrementClientConnections()
        {
            // The lock makes the read-add-write of ++ atomic across threads, and both
            // notifications are raised while it is still held.
            lock (_sync)
            {
                NumClientsConnected++;
            }
        }

        public void DecrementClientConnections()
        {
            lock (_sync)
            {
                NumClientsConnected--;
            }
        }

        #endregion Public Methods
    }
}
