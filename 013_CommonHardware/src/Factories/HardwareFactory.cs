/*
 * Builds the printer's hardware objects from an injected device factory, a message router,
 * main-board configuration and an error handler. Device monitors come from the device factory,
 * while the main board, its USB polling device, the message communications manager and the status
 * models are created directly here, many of them filled from JSON tokens. The one piece of mutable
 * state is the communications manager stored by CreateMessageCommunicationsManager and handed back
 * by GetLowLatencyCommunicationsManager, so that create call must run first. MainBoard and
 * Maintenance receive this factory so they can create further objects through it.
 */
using Common.Hardware.Builders;
using Common.Hardware.Devices;
using Common.Hardware.Interfaces.Configuration;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Factories;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Managers;
using Common.Hardware.Printer;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Newtonsoft.Json.Linq;
using Jaldetia.Devices;
using Jaldetia.Devices.Common.Interfaces;
using System;

using Environment = Common.Hardware.Printer.Environment;

namespace Common.Hardware.Factories
{
    /// <summary>
    /// Generate hardware related objects
    /// </summary>
    public class HardwareFactory : IHardwareFactory
    {
        /// <summary>
        /// Read buffer size given to every main-board PollingUsbDevice this factory creates.
        /// </summary>
        private const int DefaultReadBufferSize = 64;
        private readonly IDeviceFactory _deviceFactory;
        private readonly IDeviceUtilities _deviceUtilities;
        private readonly IMainBoardConfiguration _mainBoardConfiguration;
        private readonly Interfaces.Messages.IMessageRouter _messageRouter;
        private readonly IErrorHandler _errorHandler;
        /// <summary>
        /// Passed unchanged to each MainBoard; the unit is decided by MainBoard.
        /// </summary>
        private readonly uint _mBConnectionTimeout;
        /// <summary>
        /// Latest manager built by CreateMessageCommunicationsManager; null until that method has
        /// run once.
        /// </summary>
        private MessageCommunicationsManager _messageCommunicationsManager;

        /// <summary>
        /// Throws ArgumentNullException for any of the four reference arguments; the uint timeout
        /// needs no check. Device utilities are created once here, after _deviceFactory is
        /// assigned, and are shared by every monitor later created.
        /// </summary>
        public HardwareFactory(IDeviceFactory deviceFactory, Interfaces.Messages.IMessageRouter messageRouter, IMainBoardConfiguration mainBoardConfiguration,  IErrorHandler errorHandler, uint mBConnectionTimeout)
        {
            if (deviceFactory == null) throw new ArgumentNullException(nameof(deviceFactory));
            if (messageRouter == null) throw new ArgumentNullException(nameof(messageRouter));
            if (mainBoardConfiguration == null) throw new ArgumentNullException(nameof(mainBoardConfiguration));
            if (errorHandler == null) throw new ArgumentNullException(nameof(errorHandler));
            _deviceFactory = deviceFactory;
            _deviceUtilities = _deviceFactory.CreateDeviceUtilities();
            _messageRouter = messageRouter;
            _mainBoardConfiguration = mainBoardConfiguration;
            _errorHandler = errorHandler;
            _mBConnectionTimeout = mBConnectionTimeout;
            _messageCommunicationsManager = null;
        }

        /// <summary>
        /// Virtual, like the main-board device and data-path factories, so a subclass can
        /// substitute its own device; the monitor is built from the shared device utilities.
        /// </summary>
        public virtual IDeviceMonitor CreateDeviceMonitor(nint mainWindowHandle)
        {
            return _deviceFactory.CreateDeviceMonitor(_deviceUtilities);
        }

        /// <summary>
        /// Hands the new board this factory, the error handler and the stored connection timeout.
        /// </summary>
        public IMainBoard CreateMainBoard(IDeviceMonitor deviceMonitor)
        {
            return new MainBoard(this, _errorHandler, _mBConnectionTimeout);
        }

        public virtual IPollingUsbDevice CreateMainBoardDevice(PollingUsbDeviceInfo deviceInfo)
        {
            return new PollingUsbDevice(deviceInfo, DefaultReadBufferSize);
        }

        public IMessageSender CreateMessageCommunicationsManager(IPollingUsbDevice mainBoardDevice)
        {
            // Each call builds fresh packet and message builders and a new queue, replaces the
            // stored manager, and takes its response timeout from the main-board configuration.
            _messageCommunicationsManager = new MessageCommunicationsManager(mainBoardDevice, 
                                                                                _messageRouter,
                                                                                new PacketBuilder(),
                                                                                new MessageBuilder(),
                                                                                new Jaldetia.Common.Utilities.Helpers.DataQueue<IMessage>(0),
                                                                                _mainBoardConfiguration.UsbResponseTimeout);
            return _messageCommunicationsManager;
        }

        public ILowLatencyMessageSender GetLowLatencyCommunicationsManager()
        {
            // Returns the same object as the last CreateMessageCommunicationsManager call, seen
            // through its low-latency interface, or null if none was created yet.
            return _messageCommunicationsManager;
        }

        public IPrinthead CreatePrinthead(JToken printheadToken)
        {
            // Each printhead gets its own new heater and reservoir status alongside its JSON
            // token.
            return new Printhead(printheadToken, new ChannelHeater(), new ChannelMaterialReservoirStatus());
        }

        public IRgbLedStrip CreateRgbLedStrip(string name, int index)
        {
            return new RgbLedStrip(name, index);
        }

        /// <summary>
        /// Overload for a heater read from JSON with an id; the parameterless one below builds a
        /// plain Heater instead.
        /// </summary>
        public IChannelHeater CreateHeater(int id, JToken heaterToken)
        {
            return new ChannelHeater(id, heaterToken);
        }

        public IHeater CreateHeater()
        {
            return new Heater();
        }

        public IAxisStatus CreateAxisStatus()
        {
            return new AxisStatus();
        }

        public IAxisStatus CreateAxisStatus(JToken axisStatusToken)
        {
            return new AxisStatus(axisStatusToken);
        }

        public IPressVac CreatePressVac()
        {
            return new PressVac();
        }

        public IMainUvStatus CreateMainUvStatus(TimeSpan totalUvOnTime, TimeSpan totalUvEquivalentOnTime)
        {
            return new MainUvLampStatus(totalUvOnTime, totalUvEquivalentOnTime);
        }

        public ISSLedStatus CreateSSLedStatus()
        {
            return new SSLedStatus();
        }

        public IEnvironment CreateEnvironment(int id, JToken environmentToken)
        {
            return new Environment(id, environmentToken);
        }

        /// <summary>
        /// Slopes and intercepts for both fan thresholds are passed through unchanged.
        /// </summary>
        public IFan CreateFan(int id, JToken fanToken, string fanName, float lowerFanThresholdSlope, float lowerFanThresholdIntercept, float upperFanThresholdSlope, float upperFanThresholdIntercept)
        {
            return new Fan(id, fanToken, fanName, lowerFanThresholdSlope, lowerFanThresholdIntercept, upperFanThresholdSlope, upperFanThresholdIntercept);
        }

        public ICartridgeLevel CreateCartridge(JToken cartridgeToken, int index)
        {
            return new CartridgeLevel(cartridgeToken, index);
        }

        public ISafety CreateSafety()
        {
            return new Safety();
        }

        public IMaintenance CreateMaintenance()
        {
            // Maintenance receives this factory so it can create the objects it needs through it.
            return new Maintenance(this);
        }

        public virtual IDataPathWrapper CreateDataPathWrapper(IPrinter printer, LogLevel pcieRegisterLogLevel)
        {
            // The wrapper is always built with a true flag and the given PCIe register log level.
            return new DataPathWrapper(true, pcieRegisterLogLevel);
        }
    }
}
