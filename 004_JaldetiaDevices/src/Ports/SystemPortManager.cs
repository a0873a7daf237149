using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Devices.Common;
using Jaldetia.Devices.Common.Interfaces;
using Jaldetia.Devices.Ports.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Jaldetia.Devices.Ports
{
    /// <summary>
    /// A class that manages plug and play devices connected to a laptop on USB ports
    /// </summary>
    public class SystemPortManager : DisposableModelBase, ISystemPortManager
    {
        private const string ComIdentifier = @"COM";
        private IDeviceMonitor _deviceMonitor;
        private readonly IDeviceUtilities _deviceUtilities;
        private IList<PortInformation> _connectedPorts;
        private IList<PortInformation> _connectedComPorts;

        /// <summary>
        /// Class handling USB plug and play devices
        /// </summary>
        /// <param name="deviceMonitor">A <see cref="IDeviceMonitor"/> built for the operating system.  The <see cref="IDeviceMonitor"/> sends out notifications when USB devices are connected and disconnected</param>
        /// <param name="deviceUtilities">A <see cref="IDeviceUtilities"/> implementation used to enumerate ports</param>
        [ExcludeFromCodeCoverage]
        public SystemPortManager(IDeviceMonitor deviceMonitor, IDeviceUtilities deviceUtilities)
        {
            if (deviceMonitor == null) throw new ArgumentNullException(nameof(deviceMonitor));
            if (deviceUtilities == null) throw new ArgumentNullException(nameof(deviceUtilities));
            
            _deviceMonitor = deviceMonitor;
            // The handler is subscribed before the first port list is loaded, so a change during
            // construction can run against a null list.
            _deviceMonitor.DeviceConnectionChanged += DeviceMonitorDeviceConnectionChanged;
            _deviceUtilities = deviceUtilities;

            _connectedPorts = _deviceUtilities.GetConnectedPorts();
            _connectedComPorts = UpdateComPorts();
        }

        /// <summary>
        /// A complete list of ports currently connected to the system
        /// </summary>
        public IList<PortInformation> ConnectedPorts
        {
            get
            {
                ThrowOnDisposed();

                return _connectedPorts;
            }
            set 
            {
                _connectedPorts = value;
                NotifyPropertyChanged("", "ConnectedPorts");
            }
        }

        /// <summary>
        /// A list of ports whose names contain COM, ordered by port number.
        /// </summary>
        public IList<PortInformation> ConnectedComPorts
        {
            get
            {
                ThrowOnDisposed();

                return _connectedComPorts;
            }
            set
            {
                _connectedComPorts = value;
                NotifyPropertyChanged("", "ConnectedComPorts");
            }
        }

        /// <summary>
        /// Clean up. Remove any event handlers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_deviceMonitor != null)
            {
                _deviceMonitor.DeviceConnectionChanged -= DeviceMonitorDeviceConnectionChanged;
                _deviceMonitor = null;
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// Event handler for device connects and disconnects.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [ExcludeFromCodeCoverage]
        private void DeviceMonitorDeviceConnectionChanged(object sender, DeviceConnectionChangedEventArgs e)
        {
            var ports = _deviceUtilities.GetConnectedPorts();

            // Contains uses PortInformation's default equality, which is reference equality. Newly
            // fetched objects will not match the old ones unless GetConnectedPorts returns the
            // same instances.
            var connectedPorts = ports.Where(port => !ConnectedPorts.Contains(port)).ToList();
            var disconnectedPorts = ConnectedPorts.Where(port => !ports.Contains(port) ).ToList();

            if (connectedPorts.Count > 0 || disconnectedPorts.Count > 0)
            {
                // The list is replaced only when something was added or removed, which limits
                // property-change notifications.
                ConnectedPorts = ports;
                ConnectedComPorts = UpdateComPorts();
            }
        }

        /// <summary>
        /// Return an updated copy of com ports that will only have the COM ports, ordered by port number
        /// </summary>
        /// <returns></returns>
        private List<PortInformation> UpdateComPorts()
        {
            // A name that contains COM but has no plain number after it, such as COM3A, makes
            // int.Parse throw. A null PortName throws in Contains.
            return _connectedPorts?.Where(c => c.PortName.Contains(ComIdentifier)).OrderBy(p => GetPortNumber(p.PortName)).ToList() ?? 
                   new List<PortInformation>();
        }

        private int GetPortNumber(string portName)
        {
            // Strips every occurrence of COM and parses what remains, so COM10 gives 10 and sorts
            // after COM9 rather than before COM2.
            return int.Parse(portName.Replace(ComIdentifier, string.Empty));
        }
    }
}
