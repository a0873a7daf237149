/*
 * Specializes HardwareFactory so the printer runs against simulated hardware: a simulated device
 * monitor, a simulated main board device and a SimulatedDataPathWrapper replace the real ones.
 * CreateDeviceMonitor must run before CreateMainBoardDevice, because the main board device is
 * built with the monitor stored by that call. SimulationUtilities adds a seeded temperature model
 * that drifts a reading toward its target.
 */
using System;
using Common.Hardware.Devices;
using Common.Hardware.Factories;
using Common.Hardware.Interfaces.Configuration;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Printer;
using Common.Hardware.Simulation.Devices;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.UniLogger;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Threading;
using Jaldetia.Common.Utilities.Win32;
using Jaldetia.Common.Utilities.Win32.NativeStructs;
using Jaldetia.Devices;
using Jaldetia.Devices.Common;
using Jaldetia.Devices.Common.Interfaces;
using Jaldetia.Devices.Ports.Interfaces;


namespace Common.Hardware.Simulation
{
    public class SimulatedHardwareFactory : HardwareFactory
    {
        private SimulatedDeviceMonitor _simulatedDeviceMonitor;
        private SimulatedMainBoardDevice _simulatedMainboardDevice;
        private readonly string _simulatedFwCartridgesFilePath;
        private readonly int _bayCount;
        private readonly int _channelCount;
        private readonly int _cartridgeCount;
        private readonly MachineType _machineType;

        public SimulatedHardwareFactory(IDeviceFactory deviceFactory,
            IMessageRouter messageRouter, MachineType machineType, IMainBoardConfiguration mainBoardConfiguration,
            string  simulatedFwCartridgesFilePath, int bayCount, int cartridgeCount, int channelCount
            , IErrorHandler errorHandler, uint mainboardTimeout) : 
            base(deviceFactory, messageRouter, mainBoardConfiguration, errorHandler, mainboardTimeout)
        {
            _simulatedFwCartridgesFilePath = simulatedFwCartridgesFilePath;
            this._bayCount = bayCount;
            this._channelCount = channelCount;
            this._cartridgeCount = cartridgeCount;
            this._machineType = machineType;
        }


        public override IDeviceMonitor CreateDeviceMonitor(nint mainWindowHandle)
        {
            // The filter names the same vendor and product IDs as
            // HardwareConstants.MainBoardVendorId and MainBoardProductId.
            const string deviceFilter = @"USB\VID_1FC9&PID_FFF0";
           
            // Uses the library's DeviceUtilities rather than SimulatedDeviceUtilities.
            _simulatedDeviceMonitor = new SimulatedDeviceMonitor(new DeviceUtilities(), deviceFilter, HardwareConstants.MainBoardClassId);
            return _simulatedDeviceMonitor;
        }
        
        public override IPollingUsbDevice CreateMainBoardDevice(PollingUsbDeviceInfo deviceInfo)
        {
            var decoder = new ErrorHeaderDecoder(false);
            var initialState = PrinterStatus.PowerUp;
            // The main board device is reused across calls. It is rebuilt only when the existing
            // one has a pending FirmwareUpdate status, and the new one then starts in
            // FirmwareUpdate instead of PowerUp.
            if (_simulatedMainboardDevice != null)
            {
                if (_simulatedMainboardDevice.PendingStatus == PrinterStatus.FirmwareUpdate)
                {
                    initialState = PrinterStatus.FirmwareUpdate;
                }
                else
                {
                    return _simulatedMainboardDevice;
                }
            }
            
            
            // Each new device gets its own SimulatedFirmwareErrors over
            // ErrorHeaderDecoder.ErrorTable, plus the cartridges file path and the bay, cartridge
            // and channel counts given to the factory.
            _simulatedMainboardDevice = new SimulatedMainBoardDevice(_simulatedDeviceMonitor,
                _simulatedFwCartridgesFilePath, _machineType, _bayCount,_cartridgeCount,_channelCount
                , new SimulatedFirmwareErrors(ErrorHeaderDecoder.ErrorTable),
                    initialState);
            return _simulatedMainboardDevice;
        }

        public override IDataPathWrapper CreateDataPathWrapper(IPrinter printer, LogLevel pcieRegisterLogLevel)
        {
            // A new wrapper is made on each call and is not registered here; RegisterToPrinter on
            // it passes it to the printer.
            return new SimulatedDataPathWrapper(printer);
        }

    }

    public static class SimulationUtilities
    {
        private static readonly Random Random;

        static SimulationUtilities()
        {
            // The fixed seed makes the simulated temperature steps repeat the same sequence on
            // every run.
            Random = new Random(15);
        }

        public static bool IsAtTemperature(float currentTemp, float targetTemp, float tolerancePercent)
        {
            // tolerancePercent is used as a fraction: a target of 60 with 0.05 gives a band of 57
            // to 63.
            var absTolerance = targetTemp * tolerancePercent;
            var tempLow = targetTemp - absTolerance;
            var tempHigh = targetTemp + absTolerance;
            return currentTemp.InRange(tempLow, tempHigh);
        }

        public static float GetTemperature(float currentTemp, float targetTemp, float tolerancePercent)
        {
            if (IsAtTemperature(currentTemp, targetTemp, tolerancePercent))
                return targetTemp;

            // Outside the band the reading moves toward the target by a random step below 1.0;
            // e.g. going from 22 toward 60 it becomes something like 22.7. Inside the band it
            // snaps to the target.
            var adjust = currentTemp > targetTemp ? -1f : 1f;
            return currentTemp + adjust * (float) Random.NextDouble();
        }
    }
}
