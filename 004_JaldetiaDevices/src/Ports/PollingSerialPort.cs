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
    /// Implements a serial port that continuously polls for data.  After a successful connect call is made the <see cref="PollingSerialPort"/>
    /// will fire the <see cref="DataAvailable"/> event when data is received.
    /// </summary>
    public class PollingSerialPort : DisposableModelBase, IPollingSerialPort
    {
        private const int DefaultBaudRate = 57600;
        private const int DefaultBufferSize = 10000;
        private readonly System.IO.Ports.SerialPort _serialPort;
        private readonly PortInformation _portInformation;
        /// <summary>
        /// One read buffer is shared by every poll. Each chunk is copied out before the event is
        /// raised, so handlers never see it overwritten.
        /// </summary>
        private readonly byte[] _pollingReadBuffer;
        private readonly object _connectionLock;
        private readonly object _readingLock;
        private readonly bool _autoPoll;

        /// <summary>
        /// Token source that allows the activity we started to be cancelled.
        /// </summary>
        private CancellationTokenSource _tokenSource;
        private bool _pollSerialPort;
        private byte _packetCount;
        private Task _pollingTask;
        private bool _isReadingData;

        public PollingSerialPort(string portName)
            : this(new PortInformation { PortName = portName }, DefaultBaudRate, true)
        {
        }

        public PollingSerialPort(string portName, int baudRate)
            : this(new PortInformation { PortName = portName}, baudRate, true)
        {
        }

        public PollingSerialPort(string portName, int baudRate, bool autoPoll)
            : this(new PortInformation { PortName = portName }, baudRate, autoPoll)
        {
        }

        public PollingSerialPort(PortInformation portInformation) 
            : this(portInformation, DefaultBaudRate, true)
        {
        }

        public PollingSerialPort(PortInformation portInformation, int baudRate, bool autoPoll)
		{
            if (portInformation == null) throw new ArgumentNullException(nameof(portInformation));
            if (string.IsNullOrEmpty(portInformation.PortName)) throw new InvalidOperationException("PortName cannot be null or empty");
			if (baudRate <= 0) throw new ArgumentException("baudRate must be > 0", nameof(baudRate));

            _pollingReadBuffer = new byte[DefaultBufferSize];
			_portInformation = portInformation;
			// PortName reads from _portInformation, so that field has to be assigned before this
			// line.
			_serialPort = new System.IO.Ports.SerialPort(PortName, baudRate);
			_connectionLock = new object();
			_readingLock = new object();
            _autoPoll = autoPoll;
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
                // This throws once the port is disposed and never returns false for a disposed
                // object.
                ThrowOnDisposed();

                lock (_connectionLock)
                {
                    try
                    {
                        // Any exception is logged and reported as not connected rather than passed
                        // on to the caller.
                        return _serialPort != null && _serialPort.IsOpen;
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
            get => _serialPort.BaudRate;
            set
            {
                // Don't do anything when it doesn't change
                if (value == _serialPort.BaudRate) return;
                
                if (_serialPort.IsOpen)
                    throw new InvalidOperationException("Cannot change the baud rate while the port is connected");

                _serialPort.BaudRate = value;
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
					// Connecting to a port that is already open first closes it and stops polling,
					// so the new baud rate can be applied.
					if (_serialPort.IsOpen)
					{
						DisconnectInternal(true);
					}

					// The port is closed at this point, so this setter cannot throw. It notifies
					// only when the rate actually changes.
					BaudRate = baudRate;
					_serialPort.BaudRate = BaudRate;
					Logger.Log(LogLevel.Debug, "Connecting " + _serialPort.PortName + " with baud rate " + _serialPort.BaudRate);

                    _serialPort.Open();

                    // Polling starts only after Open succeeds, so a failed Open leaves no polling
                    // running.
                    if (_autoPoll)
                        StartPollingSerialPort();

                    NotifyPropertyChanged("IsConnected", "Connect");
				}
				catch (Exception ex)
				{
					Logger.Log(LogLevel.Debug, string.Format("Unable to connect serial port {0}.  Message = {1}", PortName, ex.Message));
					throw;
				}
			}
		}

        /// <summary>
        /// Send data to the serial port
        /// </summary>
        /// <param name="bytes">data to send</param>
        public void WriteData(IList<byte> bytes)
        {
            ThrowOnDisposed();

            lock (_connectionLock)
            {
                if (!_serialPort.IsOpen)
                {
                    throw new InvalidOperationException("Cannot send when the port is not open.  PortName = " + PortName);
                }

                try
                {
                    // The caller's list is copied into an array on every write. Writes are
                    // serialized with Connect and Disconnect through the connection lock.
                    _serialPort.BaseStream.Write(bytes.ToArray(), 0, bytes.Count);
                }
                catch (Exception ex)
                {
                    Logger.Log(LogLevel.Exception, "Error sending command " + ex.Message);
                    throw;
                }
            }
        }

        public async Task WriteDataAsync(IList<byte> data, CancellationToken cancellationToken)
        {
            ThrowOnDisposed();

            // Unlike WriteData, this checks IsOpen without taking the connection lock and does not
            // log failures.
            if (!_serialPort.IsOpen)
            {
                throw new InvalidOperationException("Cannot send when the port is not open.  PortName = " + PortName);
            }

            var writeTask = _serialPort.BaseStream.WriteAsync(data.ToArray(), 0, data.Count, cancellationToken);
            await writeTask;
        }

        /// <summary>
        /// Event that is raised when data has been read from the port while polling.
        /// </summary>
        public event EventHandler<DataEventArgs> DataAvailable;

        public bool IsReadingData
        {
            // This is true only while the worker is running and the port is still open.
            [ExcludeFromCodeCoverage]
            get => _serialPort != null &&
                   _serialPort.IsOpen &&
                   _isReadingData;
            private set
            {
                if (value == _isReadingData)
                    return;
                _isReadingData = value;
                NotifyPropertyChanged();
            }
        }

        public void StartReadingData()
        {
            StartPollingSerialPort();
        }

        public void StopReadingData()
        {
            StopPollingSerialPort();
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
            // No property-changed notification is raised while disposing.
            DisconnectInternal(false);

            if (_tokenSource != null)
            {
                _tokenSource.Dispose();
                _tokenSource = null;
            }

            base.Dispose(disposing);
        }

        [ExcludeFromCodeCoverage]
        private void DisconnectInternal(bool fireEvent)
        {
            try
            {
                // Polling has to stop before Close, so that the worker is not left reading a
                // closed stream.
                if (_pollSerialPort)
                    StopPollingSerialPort();

                // Close the port if it is open since the serial port class doesn't
                // do anything if you call it when it is connected
                if (_serialPort != null && _serialPort.IsOpen)
                    _serialPort.Close();

                if (fireEvent)
                    NotifyPropertyChanged("IsConnected","DisconnectInternal");
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Polling task readWorkerMethod Method - Reads continuously, raises <see cref="DataAvailable"/>
        /// when data is read from the serial port.
        /// </summary>
        private void ReadWorkerMethod()
        {
            // Runs on the polling task and loops until StopPollingSerialPort clears the
            // _pollSerialPort flag.
            IsReadingData = true;

            // Poll for as long as the serial port is open
            while (_pollSerialPort)
            {
                // When the port is closed, this loops again straight away without waiting, which
                // keeps a thread busy until the port opens or polling stops.
                if (_serialPort == null || !_serialPort.IsOpen)
                {
                    continue;
                }

                try
                {
                    var readTask = _serialPort.BaseStream.ReadAsync(_pollingReadBuffer, 0, _pollingReadBuffer.Length,
                        _tokenSource.Token);

                    // A read in progress does not end when the token is cancelled, so the wait
                    // takes the token and a stop ends it; the read is left to Close or new data.
                    readTask.Wait(_tokenSource.Token);

                    // Blocking on Result wraps any read failure in an AggregateException, which
                    // the catch below relies on.
                    var bytesRead = readTask.Result;

                    if (bytesRead > 0)
                    {
                        var bytesToSend = new byte[bytesRead];

                        // Don't block for 1 byte at a time. We know how many bytes we need to process
                        Buffer.BlockCopy(_pollingReadBuffer, 0, bytesToSend, 0, bytesRead);

                        // A local copy is taken so that a handler removed on another thread cannot
                        // make the check pass and the call then fail.
                        var receivedEvent = DataAvailable;
                        if (receivedEvent != null && bytesRead > 0)
                        {
                            // ReSharper disable once PossibleNullReferenceException
                            DataAvailable(this, new DataEventArgs(new DeviceData(DateTime.Now, TaskStatus.RanToCompletion,
                                _packetCount, bytesToSend)));
                            // The count goes up only when a handler received the chunk. Chunks
                            // read with no subscriber do not advance it.
                            IncrementPacketCount();
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    // Polling is being stopped; the loop ends once the flag is cleared.
                }
                catch (AggregateException ex)
                {
                    if (ex.InnerExceptions != null && ex.InnerExceptions.Count > 0)
                    {
                        /* ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** **
                         *  On USB devices, we capture the IO exception when it is finally thrown.
                         * If the USB device was connected, then disconnects, the SerialPort object
                         * might still be open and available for waiting and reading.  We want the
                         * IO exception to keep us from reading the port, but want to keep it open.
                         * ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** */
                        const int ioException = unchecked((int)0x800703E3);

                        // Only the first inner exception is checked. Any other error ends polling
                        // and is rethrown on the polling task, where nothing here observes it.
                        if (ioException != ex.InnerExceptions[0].HResult)
                        {
                            // ReSharper disable once CatchRethrow
                            IsReadingData = false;
                            throw;
                        }
                    }

                    // If we land here after the try/catch, expect the chance for us to get
                    // another IO Exception, but this time an UnauthorizedAccessException.
                    // We want that exception to get thrown to let us know our handle on the port
                    // is probably closed.
                }
            }

            IsReadingData = false;
        }

        private void StartPollingSerialPort()
        {
            lock (_readingLock)
            {
                // A live token source means polling is already running, so a second start does
                // nothing.
                if (_tokenSource != null)
                    return;

                _tokenSource = new CancellationTokenSource();

                _pollSerialPort = true;

                // Passing the token means that if it is cancelled before the task starts, the task
                // never runs.
                _pollingTask = new Task(ReadWorkerMethod, _tokenSource.Token);
                _pollingTask.Start();
            }
        }

        private void StopPollingSerialPort()
        {
            lock (_readingLock)
            {
                if (_pollingTask == null)
                {
                    return;
                }

                // Cancelling ends the worker's wait for a pending read. Clearing the flag
                // afterwards ends the worker loop.
                _tokenSource.Cancel();

                _pollSerialPort = false;

                try
                {
                    // Wait for the worker to finish before the token source is disposed. A worker
                    // that ended with an error or was cancelled before starting surfaces here.
                    // A DataAvailable handler runs on the worker, so a stop from it does not wait.
                    if (Task.CurrentId != _pollingTask.Id)
                        _pollingTask.Wait();
                }
                catch (AggregateException) { }

                _pollingTask = null;

                if (_tokenSource != null)
                {
                    _tokenSource.Dispose();
                    _tokenSource = null;
                }
            }
        }

        private void IncrementPacketCount()
        {
            // Wraps from 255 back to 0.
            _packetCount = _packetCount == 255 ? (byte)0 : (byte)(_packetCount + 1);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            // Two ports are equal when they have the same type and the same PortName. Baud rate
            // and open state are ignored.
            return Equals((PollingSerialPort) obj);
        }

        protected bool Equals(PollingSerialPort other)
        {
            return Equals(_portInformation.PortName, other._portInformation.PortName);
        }

        public override int GetHashCode()
        {
            // PortName is never null here, because the constructor rejects a null or empty name.
            return _portInformation != null ? _portInformation.PortName.GetHashCode() : 0;
        }
    }
}
