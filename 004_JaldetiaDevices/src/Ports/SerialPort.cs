using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Devices.Common;
using Jaldetia.Devices.Common.Interfaces;
using Jaldetia.Devices.Ports.Interfaces;

namespace Jaldetia.Devices.Ports
{
    /// <summary>
    /// Non-polling port. Data is read only when ReadDataAsync or SendAndReceive is called.
    /// </summary>
    public class SerialPort : DisposableModelBase, ISerialPort
    {
        private const int DefaultBaudRate = 57600;
        private const int DefaultBufferSize = 10000;
        private readonly System.IO.Ports.SerialPort _port;
        private readonly PortInformation _portInformation;
        private readonly object _connectionLock;
        /// <summary>
        /// The buffer is shared across reads, so overlapping calls to ReadDataAsync would overwrite
        /// each other's data.
        /// </summary>
        private readonly byte[] _readBuffer;
        private byte _packetCount;

        public SerialPort(string portName)
            : this(new PortInformation { PortName = portName}, DefaultBaudRate)
        {
        }

        public SerialPort(string portName, int baudRate) : this(new PortInformation { PortName = portName }, baudRate)
        {
        }

        public SerialPort(PortInformation portInformation) : this(portInformation, DefaultBaudRate)
        {
        }

        public SerialPort(PortInformation portInformation, int baudRate)
		{
            if (portInformation == null)
                throw new ArgumentNullException("portInformation");

            if (string.IsNullOrEmpty(portInformation.PortName))
                throw new InvalidOperationException("PortName cannot be null or empty");

            if (baudRate <= 0)
                throw new ArgumentException("baudRate must be > 0", nameof(baudRate));

			_portInformation = portInformation;
			_port = new System.IO.Ports.SerialPort(PortName, baudRate);
			_connectionLock = new object();
            _readBuffer = new byte[DefaultBufferSize];
        }

        /// <summary>
        /// The class id of the device.  Each type of device has a unique class id that is used
        /// to identify the device when it is connected to the system.  See <see cref="Constants"/> for constant class ids
        /// </summary>
        public Guid ClassId => _portInformation.ClassId;

        /// <summary>
        /// The path of the device.  For COM ports this is the name of the COM port (i.e. COM1, COM10, etc)
        /// </summary>
        public string DevicePath => _portInformation.PortName;

        /// <summary>
        /// The friendly name of the device.  The friendly name is sometimes made up of the class id of the device + port name.  In other
        /// cases it contains a string that specifically defines the device.  For example Jaldetia Can boards friendly names contain version info
        /// about firmware and software.
        /// </summary>
        public string FriendlyName => _portInformation.FriendlyName;

        /// <summary>
        /// The hardware ids of the device as stored in the port information.
        /// Use the <see cref="FriendlyName"/> property to get a string that represents the hardware id's for the device.
        /// </summary>
        public IList<string> HardwareIds => _portInformation.HardwareIds;

        /// <summary>
        /// The serial number of the device will be the <see cref="PortName"/>.  The seial number identifies the device uniquely
        /// within a system.  For devices that have firmware that does not expose a serial number in the hardware it can be useful to set a serial number which 
        /// can be done through the windows device manager for the device.  
        /// </summary>
        public string SerialNumber => _portInformation.PortName;

        /// <summary>
        /// Returns true if the port is open and false otherwise.
        /// </summary>
        public bool IsConnected
		{
		    [ExcludeFromCodeCoverage]
            get
			{
			    ThrowOnDisposed();

				lock (_connectionLock)
				{
				    try
				    {
					    return _port != null && _port.IsOpen;
				    }
				    catch (Exception ex)
				    {
					    Logger.Log(ex);
				        return false;
				    }
				}
			}
		}

        /// <summary>
        /// Connect to the device using the current baud rate
        /// </summary>
        public void Connect()
        {
            Connect(BaudRate);
        }

        /// <summary>
        /// Disconnect from the device
        /// </summary>
        public void Disconnect()
        {
            ThrowOnDisposed();
            lock (_connectionLock)
            {
                DisconnectInternal(true);
            }
        }

        /// <summary>
        /// Get or set the baud rate. It must be set while the port is disconnected
        /// </summary>
        public int BaudRate
        {
            [ExcludeFromCodeCoverage]
            get { return _port.BaudRate; }
            set
            {
                // Don't do anything when it doesn't change
                if (value == _port.BaudRate)
                    return;

                if (_port.IsOpen)
                    throw new InvalidOperationException("Cannot change the baud rate while the port is connected");

                _port.BaudRate = value;
                NotifyPropertyChanged("", "BaudRate");
            }
        }

        /// <summary>
        /// Name of the port used to setup SerialPort (i.e. COM1, COM10, etc)
        /// </summary>
        public string PortName => _portInformation.PortName;

        [ExcludeFromCodeCoverage]
        public void Connect(int baudRate)
		{
            ThrowOnDisposed();

            if (baudRate <= 0)
                throw new ArgumentException("baudRate must be > 0", nameof(baudRate));

			lock (_connectionLock)
			{
				try
				{
				    if (_port.IsOpen)
				    {
						DisconnectInternal(true);
					}

					BaudRate = baudRate;
					// The port is closed here, so the setter above has already applied the rate.
					_port.BaudRate = BaudRate;
					Logger.Log(LogLevel.Debug, "Connecting " + _port.PortName + " with baud rate " + _port.BaudRate);
				    
					_port.Open();
                    NotifyPropertyChanged("IsConnected", "Connect");
				}
				catch (Exception ex)
				{
					Logger.Log(LogLevel.Debug, string.Format("Unable to connect serial port {0}.  Message = {1}", PortName, ex.Message));
					throw;
				}
			}
		}

	    public async Task<DeviceData> ReadDataAsync(CancellationToken cancellationToken)
	    {
	        ThrowOnDisposed();

	        if (IsConnected == false)
	            throw new InvalidOperationException("Cannot read data when the port is not connected");

	        try
	        {
	            // Awaiting and then taking Result gives the exception itself rather than an
	            // AggregateException. A single read returns whatever has arrived so far, which may
	            // be less than a whole reply.
	            var readTask = _port.BaseStream.ReadAsync(_readBuffer, 0, _readBuffer.Length, cancellationToken);
	            await readTask;

		        var numberOfBytesRead = readTask.Result;
	            var bytesRead = new byte[numberOfBytesRead];

	            // A read of zero bytes still produces a DeviceData with an empty payload and
	            // advances the count.
	            if (numberOfBytesRead > 0)
	            {
	                Buffer.BlockCopy(_readBuffer, 0, bytesRead, 0, numberOfBytesRead);
	            }

	            // The count goes up before DeviceData is built, so the first read is reported as
	            // 1, not 0.
	            IncrementPacketCount();

	            return new DeviceData(DateTime.Now, TaskStatus.RanToCompletion, _packetCount, bytesRead);
            }
            catch (Exception ex)
	        {
	            Logger.Log(LogLevel.Exception, $"Error reading from port {PortName}.  Message = {ex.Message}");
	            throw;
	        }
	    }

        public async Task WriteDataAsync(IList<byte> data, CancellationToken cancellationToken)
	    {
            ThrowOnDisposed();

	        if (IsConnected == false)
	            throw new InvalidOperationException("Cannot write data when the port is not connected");

	        if (data == null)
	            throw new ArgumentNullException(nameof(data));

	        var writeTask = _port.BaseStream.WriteAsync(data.ToArray(), 0, data.Count, cancellationToken);
	        await writeTask;
	    }

	    public async Task<DeviceData> SendAndReceive(byte[] data, CancellationToken cancellationToken)
	    {
	        // The write finishes before the read begins. A reply that spans several chunks returns
	        // only its first chunk.
	        var writeTask = WriteDataAsync(data, cancellationToken);
	        await writeTask;

	        var readTask = ReadDataAsync(cancellationToken);
	        return await readTask;
	    }

		public override string ToString()
        {
            return PortName;
        }
		
        /// <summary>
        /// Clean up. Close the port if it is open. Remove any event handlers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            DisconnectInternal(false);
            base.Dispose(disposing);
        }

        [ExcludeFromCodeCoverage]
        private void DisconnectInternal(bool fireEvent)
        {
            try
            {
                // Close the port if it is open since the serial port class doesn't
                // do anything if you call it when it is connected
                if (_port != null && _port.IsOpen)
                    _port.Close();

                if (fireEvent)
                    NotifyPropertyChanged("IsConnected","DisconnectInternal");
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private void IncrementPacketCount()
        {
            _packetCount = _packetCount == 255 ? (byte)0 : (byte)(_packetCount + 1);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((SerialPort) obj);
        }

        protected bool Equals(SerialPort other)
        {
            return Equals(_portInformation.PortName, other._portInformation.PortName);
        }

        public override int GetHashCode()
        {
            return _portInformation != null ? _portInformation.PortName.GetHashCode() : 0;
        }
    }
}
