/*
 * Owns the USB link to the main board and serializes every message sent over it. Initialize builds
 * a polling USB device through the hardware factory, CreateDevice connects it, and
 * SetupCommunications attaches a message communications manager whose events are forwarded to this
 * object's subscribers. Send allows one message at a time under _sendLock, and after a failed send
 * it reconnects by tearing everything down and initializing again. Registered clients are told
 * when the device instance changes and when a reconnect ends connected. A connection timeout is
 * reported to the error handler through ErrorEvent instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Factories;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Messages;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Devices;

namespace Common.Hardware.Devices
{
    /// <summary>
    /// Also implements IMessageSender by wrapping the communications manager's Send with the lock,
    /// the send checks and the retry.
    /// </summary>
    internal class MainBoard : DisposableModelBase, IMainBoard, IInitializable, IMessageSender
    {
        public  event EventHandler<MessageEventArgs<IJsonResponseMessage>> AsyncResponseReceived;
        public  event EventHandler<FirmwareUpdateEventArgs> FirmwareUpdateEventHandler;
        public  event EventHandler InvalidPacketReceived;
        public  event EventHandler JsonResponseTimeoutHandler;

        /// <summary>
        /// This event is private and wired to the error handler in the constructor, so raising it
        /// passes errors straight to that handler.
        /// </summary>
        private event EventHandler<ErrorEventArgs> ErrorEvent;

        private readonly IHardwareFactory _hardwareFactory;
        private IPollingUsbDevice _mainBoardDevice;

        private readonly uint _mainBoardConnectionTimeout;
        private IMessageSender _communicationsManager;
        private readonly IErrorHandler _errorHandler;
        /// <summary>
        /// This object guards Send. Reconnect runs while it is held, so no other send can reach a
        /// manager that is being replaced.
        /// </summary>
        private readonly object _sendLock;

        private bool _initialized;
        private bool _isConnected;
        private bool _isDisposing;
        /// <summary>
        /// As a HashSet, registering the same client twice keeps one entry, and removing a client
        /// that was never added does nothing.
        /// </summary>
        private readonly HashSet<IPrinterComponentClient> _mainBoardClients;

        public MainBoard(IHardwareFactory hardwareFactory, IErrorHandler errorHandler, uint mainBoardConnectionTimeout)
        {
            _hardwareFactory = hardwareFactory ?? throw new ArgumentNullException(nameof(hardwareFactory));
            _errorHandler = errorHandler ?? throw new ArgumentNullException(nameof(errorHandler));
            _mainBoardConnectionTimeout = mainBoardConnectionTimeout;
            _sendLock = new object();
            _mainBoardClients = new HashSet<IPrinterComponentClient>();
            // Subscribing here means every ErrorEvent raised later reaches _errorHandler.OnError
            // for the life of this object.
            ErrorEvent += _errorHandler.OnError;
        }

        /// <summary>
        /// This flag is true only while Send runs its retry Reconnect, so observers can tell a
        /// recovery apart from a first connect.
        /// </summary>
        public bool DuringReconnection { get; private set; }

        public bool IsInitialized
        {
            get => _initialized;

            private set
            {
                // The early return means a repeated value raises no notification.
                if (value == _initialized) return;

                _initialized = value;

                NotifyPropertyChanged(string.Empty);
            }
        }

        public bool IsConnected
        {
            get => _isConnected;

            private set
            {
                if (value == _isConnected) return;

                _isConnected = value;

                NotifyPropertyChanged();
            }
        }

        public IPollingUsbDevice MainBoardDevice
        {
            get => _mainBoardDevice;

            // Clients are notified only when the reference really changes. Each registered client
            // gets PrinterUpdateMainBoard before the property change is raised.
            private set
            {
                if (value == _mainBoardDevice) return;

                _mainBoardDevice = value;

                foreach(var clients in _mainBoardClients)
                    clients.PrinterUpdateMainBoard();

                NotifyPropertyChanged(string.Empty);
            }
        }

        #region Public Methods

        /// <summary>
        /// Initialize the main board
        /// </summary>
        public void Initialize()
        {
            // The object must not be disposed. A second call tears down the existing link first,
            // so Initialize also acts as a full reset.
            ThrowOnDisposed();

            if (IsInitialized)
                Uninitialize();

            Logger.Log(LogLevel.Info, $"Initializing main board ...");

            // These are the fixed USB ids and endpoint addresses the polling device is opened
            // with.
            var usbDeviceInfo = new PollingUsbDeviceInfo(
                vendorId: 0x1FC9,
                productId: 0xFFF0,
                interfaceNumber: 0,
                readEndPoint: 0x82,
                writeEndPoint: 0x02);

            // The factory gives a new device object each time, so the setter below will notify the
            // clients of the replacement.
            MainBoardDevice = _hardwareFactory.CreateMainBoardDevice(usbDeviceInfo);

            CreateDevice();

            Logger.Log(LogLevel.Info, "Main board is initialized");

            // This is set even if the connection timed out. IsConnected, not IsInitialized, tells
            // whether the board can be used.
            IsInitialized = true;
        }

        /// <summary>
        /// Uninitialize the main board
        /// </summary>
        public void Uninitialize()
        {
            ThrowOnDisposed();

            Logger.Log(LogLevel.Info, $"Uninitializing main board ...");

            UninitializeInternal(true);

            Logger.Log(LogLevel.Info, "Main board is uninitialized");
        }

        /// <summary>
        /// Stop the USB traffic. This should performed when power up has finished
        /// </summary>
        public void DisableUsb()
        {
            // Clearing IsConnected and dropping the manager makes IsOkayToSend false, so later
            // sends return an empty list. IsInitialized is left as it is.
            IsConnected = false;
            CleanUpCommunications();
        }

        /// <summary>
        /// Reestablish connection with the main board
        /// </summary>
        public void Reconnect()
        {
            // This is a full teardown and rebuild. Clients get ReconnectToMainBoardDone only when
            // the rebuild ends connected.
            Disconnect();
            Initialize();

            if (IsConnected)
            {
                foreach (var clients in _mainBoardClients)
                    clients.ReconnectToMainBoardDone();
            }
        }

        public void Disconnect()
        {
            Uninitialize();
        }

        public void RegisterToMainBoardClients(IPrinterComponentClient client)
        {
            _mainBoardClients.Add(client);
        }

        public void RemoveFromMainBoardClients(IPrinterComponentClient client)
        {
            _mainBoardClients.Remove(client);
        }

        public IList<IMessage> Send(IMessage message, out bool isOK, out int asyncId)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            // Lock is re-entrant on the same thread, so the Reconnect called inside the loop can
            // run without deadlocking.
            lock (_sendLock) // Only allow one send at a time to serialize the messages
            {
                var count = 0;
                IList<IMessage> responseMessages = null;

                isOK = false;
                asyncId = -1;

                // The loop makes at most two send attempts. If the first fails, count becomes 1,
                // Reconnect runs and the send is tried again. If that also fails, count becomes 2,
                // a second Reconnect runs, and the loop ends with isOK false and the second
                // attempt's responses.
                while ((count <= 1) && (isOK == false))
                {
                    // The device must exist and be connected, and a manager must be attached.
                    // Otherwise nothing is sent.
                    if (!IsOkayToSend)
                    {
                        // Check for device disconnection (due to logout) and stop sending the message subsequently
                        if (IsDisposing)
                        {
                            Logger.Log(LogLevel.Warn, "attempted to send message to disposed mainboarddevice");
                            // A disposing board returns null with asyncId 0. A merely disconnected
                            // one returns an empty list with asyncId -1, so callers can tell the
                            // two cases apart.
                            asyncId = 0; // For express logout, just return
                            return null;
                        }

                        Logger.Log(LogLevel.Warn, "attempted to send message to disconnected mainboarddevice");
                        asyncId = -1;
                        return new List<IMessage>(); // Let the caller handle this failure
                    }

                    // isOK and asyncId are overwritten by each attempt, so after a retry they
                    // describe only the last one.
                    responseMessages = _communicationsManager.Send(message, out isOK, out asyncId);

                    if (!isOK)
                    {
                        Logger.Log(LogLevel.Error, "Send failed. Try to reconnect to main board ...");
                        DuringReconnection = true;
                        Reconnect();
                        DuringReconnection = false;
                        count++;
                    }
                }
                
                return responseMessages;
            }
        }

        #endregion Public Methods

        #region Private Methods

        #region Connect

        /// <summary>
        /// Uninitialize the main board
        /// </summary>
        /// <param name="propertyChangedEvents">
        /// When true Property changed events will be raised.
        /// </param>
        private void UninitializeInternal(bool propertyChangedEvents)
        {
            // Does nothing when not initialized, so calling Uninitialize twice is harmless.
            if (!IsInitialized)
                return;

            CleanUpCommunications();

            if (propertyChangedEvents)
            {
                IsConnected = false;
                IsInitialized = false;
            }
            else
            {
                // This branch writes the backing fields directly, so the state changes without any
                // property-change notification.
                _isConnected = false;
                _initialized = false;
            }
        }
        
        /// <summary>
        /// Connects on a background task that calls Connect once per second and ignores its
        /// exceptions, while this thread waits on an AutoResetEvent for up to
        /// _mainBoardConnectionTimeout milliseconds. For example, with 5000 the board gets about
        /// five attempts before the timeout is reported.
        /// </summary>
        private void ConnectToMainBoard()
        {
            if (MainBoardDevice.IsConnected)
            {
                MainBoardDevice.Disconnect();
            }

            // The task signals this event when IsConnected turns true, which wakes WaitOne early.
            var reconnecteAutoEvent = new AutoResetEvent(false);
            var isTryToConnect = true;

            Task.Run(() =>
            {
                Console.Write("USB ");

                Logger.Log(LogLevel.Info, "Try to connect to the MainBoard...");

                while (isTryToConnect)
                {
                    // Connect failures are dropped on purpose. The IsConnected check below decides
                    // whether to retry, so a throwing attempt just counts as not yet connected.
                    try
                    {
                        Console.Write(".");
                        MainBoardDevice.Connect();
                    }
                    catch
                    {
                    }

                    if (MainBoardDevice.IsConnected)
                    {
                        Console.WriteLine(" connected!");
                        Logger.Log(LogLevel.Info, $"Connected to the MainBoard!");
                        isTryToConnect = false;
                        reconnecteAutoEvent.Set();
                    }
                    else
                    {
                        Thread.Sleep(1000);
                    }
                }
            });

            // Wait for the reconnection event signaled or for the connection timeout period to elapse
            if (!reconnecteAutoEvent.WaitOne(
                    (int) _mainBoardConnectionTimeout)) // Wait (timeout) for MainBoard to set new port

            {
                 
                // Timing out only logs and raises ErrorEvent. No exception is thrown, and
                // CreateDevice still goes on with the same device.
                Console.WriteLine("\nCannot connect to the MainBoard!");
                Logger.Log(LogLevel.Error, "Cannot connect to the MainBoard!");

               
                // The error handler receives this communications error code through the
                // subscription made in the constructor.
                ErrorEvent.RaiseEvent(this, new ErrorEventArgs(new[] { new ErrorData(CycloneErrorsAlerts.CommunicationsWithMainboardError.Code) }));
            }

            // The flag is captured by the task's lambda, so clearing it ends the polling loop on
            // its next check, whether or not the wait timed out.
            isTryToConnect = false;
        }
        #endregion Connect

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Setting this first lets any Send that runs during teardown return null instead
                // of a list.
                IsDisposing = true;
                CleanUpCommunications();
            }
            base.Dispose(disposing);
        }

        private void CreateDevice()
        {           
            // Any old manager is dropped and the device disconnected before the new connection
            // attempt, so ConnectToMainBoard always starts from a clean state.
            CleanUpCommunications();

            ConnectToMainBoard();

            // The manager is attached whenever a device exists, even after a timed-out connect,
            // and IsConnected then records the real link state.
            if (MainBoardDevice != null)
            {
                Logger.Log(LogLevel.Info,
                    $"Main board set to device with path {MainBoardDevice.DevicePath}");
                SetupCommunications();
            }

            IsConnected = MainBoardDevice != null && MainBoardDevice.IsConnected;
        }

        private void SetupCommunications()
        {
            if (MainBoardDevice != null)
            {
                try
                { 
                    // If creation or subscription throws, the exception is logged and any partly
                    // set up manager is removed, leaving IsOkayToSend false.
                    _communicationsManager = _hardwareFactory.CreateMessageCommunicationsManager(MainBoardDevice);
                    _communicationsManager.AsyncResponseReceived += OnAsyncResponseReceived;
                    _communicationsManager.FirmwareUpdateEventHandler += OnFirmwareUpdateReceived;
                    _communicationsManager.InvalidPacketReceived += OnInvalidPacketReceived;
                    _communicationsManager.JsonResponseTimeoutHandler += OnJsonResponseTimeout;
                }
                catch (Exception e)
                {
                    Logger.Log(e);
                    CleanUpCommunications();
                }
            }
        }

        private void CleanUpCommunications()
        {
            if (_communicationsManager != null)
            {
                // Handlers are detached before Dispose, so no event from the old manager reaches
                // this object's subscribers during or after teardown.
                _communicationsManager.AsyncResponseReceived -= OnAsyncResponseReceived;
                _communicationsManager.FirmwareUpdateEventHandler -= OnFirmwareUpdateReceived;
                _communicationsManager.InvalidPacketReceived -= OnInvalidPacketReceived;
                _communicationsManager.JsonResponseTimeoutHandler -= OnJsonResponseTimeout;

                _communicationsManager.Dispose();
                // Clearing the reference makes IsOkayToSend false until SetupCommunications runs
                // again.
                _communicationsManager = null;
            }

            // The device object itself is kept and only disconnected, so Reconnect and Initialize
            // can reuse or replace it.
            if (MainBoardDevice != null)
            {
                if (MainBoardDevice.IsConnected)
                {
                    MainBoardDevice.Disconnect();
                }
            }
        }

        private void OnAsyncResponseReceived(object sender, MessageEventArgs<IJsonResponseMessage> e)
        {
            // Each forwarder raises its event again with this MainBoard as the sender, hiding the
            // manager from subscribers.
            AsyncResponseReceived.RaiseEvent(this, e);
        }

        private void OnFirmwareUpdateReceived(object sender, FirmwareUpdateEventArgs e)
        {
            FirmwareUpdateEventHandler.RaiseEvent(this, e);
        }

        private void OnInvalidPacketReceived(object sender, EventArgs e)
        {
            InvalidPacketReceived?.RaiseEvent(this);
        }

        private void OnJsonResponseTimeout(object sender, EventArgs e)
        {
            JsonResponseTimeoutHandler?.RaiseEvent(this);
        }

        #endregion Dispose
        #endregion Private Methods

        #region Properties

        private bool IsDisposing
        {
            get => _isDisposing;

            set
            {
                if (value == _isDisposing) return;

                _isDisposing = value;

                NotifyPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Sending needs a device that exists and is connected plus an attached manager. Losing any
        /// one of these makes Send return early without retrying.
        /// </summary>
        private bool IsOkayToSend => MainBoardDevice != null && MainBoardDevice.IsConnected && _communicationsManager != null;

        #endregion Properties
    }
}
