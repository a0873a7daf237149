/*
 * Creates the hardware-facing objects: device monitor, main board and its USB device, message
 * senders, and status objects for printheads, heaters, fans, axes, cartridges and more, many of
 * them from a JToken with an id or index.
 */
using System;

using Common.Hardware.Devices;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Printer;

using Common.Utilities;

using Newtonsoft.Json.Linq;

using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Devices.Common.Interfaces;

namespace Common.Hardware.Interfaces.Factories
{
    public interface IHardwareFactory
    {
        /// <summary>
        /// Takes the main window handle as a native-sized integer.
        /// </summary>
        IDeviceMonitor CreateDeviceMonitor(nint mainWindowHandle);

        IPollingUsbDevice CreateMainBoardDevice(PollingUsbDeviceInfo deviceInfo);

        IMainBoard CreateMainBoard(IDeviceMonitor deviceMonitor);

        Messages.IMessageSender CreateMessageCommunicationsManager(IPollingUsbDevice mainBoardDevice);

        Messages.ILowLatencyMessageSender GetLowLatencyCommunicationsManager();

        IPrinthead CreatePrinthead(JToken printheadToken);

        IRgbLedStrip CreateRgbLedStrip(string name, int index);

        /// <summary>
        /// Of the two overloads, this one takes an id and a JToken and returns the channel variant;
        /// the parameterless one below returns a plain IHeater.
        /// </summary>
        IChannelHeater CreateHeater(int id, JToken heaterToken);

        IHeater CreateHeater();

        IPressVac CreatePressVac();

        IMainUvStatus CreateMainUvStatus(
            TimeSpan totalUvOnTime,
            TimeSpan totalUvEquivalentOnTime);

        ISSLedStatus CreateSSLedStatus();

        IEnvironment CreateEnvironment(int id, JToken environmentToken);

        /// <summary>
        /// The fan's lower and upper thresholds are each given as a slope and intercept pair,
        /// alongside its id, JSON token and name.
        /// </summary>
        IFan CreateFan(
            int id,
            JToken fanToken,
            string fanName,
            float lowerFanThresholdSlope,
            float lowerFanThresholdIntercept,
            float upperFanThresholdSlope,
            float upperFanThresholdIntercept);

        ISafety CreateSafety();

        IMaintenance CreateMaintenance();

        IDataPathWrapper CreateDataPathWrapper(IPrinter printer, LogLevel pcieRegisterLogLevel);


        ICartridgeLevel CreateCartridge(JToken cartridgeToken, int index);

        IAxisStatus CreateAxisStatus();

        IAxisStatus CreateAxisStatus(JToken axisStatusToken);
    }
}
