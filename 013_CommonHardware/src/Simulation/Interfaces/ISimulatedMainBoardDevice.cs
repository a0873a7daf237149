/*
 * Declares the surface that a simulator uses to drive the simulated main board. It combines the
 * polling USB device contract with settable hardware inputs, read-only board outputs, and per-door
 * and per-cartridge update methods. It also lets the simulator inject firmware log messages, fire
 * monitor events and force the printer status.
 */
using System;
using Common.Hardware.Devices;
using Common.Hardware.Simulation.Devices;
using Common.Services;

namespace Common.Hardware.Simulation.Interfaces
{
    public interface ISimulatedMainBoardDevice : IPollingUsbDevice, IDisposable
    {
        /// <summary>
        /// Carries the changed property's name together with its new value, so listeners need not
        /// read the property back.
        /// </summary>
        public event System.EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        /// <summary>
        /// Gets the simulated device's currently pending status.
        /// </summary>
        PrinterStatus PendingStatus { get; }

        bool PowerButtonPressed { get; set; }
        bool BofaIsInstalled { get; set; }
        bool RollerBathIsInPlace { get; set; }
        bool CabinetFloodOk { get; set; }

        bool ServiceStationOpen { get; set; }
        float ScaleWeight { get; set; }
        bool ScaleSimulatedHardware { get; set; }

        int SystemOnTime { get; set; }
        int SystemPrintTime { get; set; }

        float PhAxisPosition { get; }
        float ZAxisPosition { get; }
        float UvAxisPosition { get; }
        float ServiceStationAxisPosition { get; }

        bool WasteContainerPresent { get; set; }
        bool WetWasteContainerFull { get; set; }
        bool WetWasteContainerSync { get; set; }
        bool WetWasteDoorOpen { get; set; }
        int WasteLoadCellA2D { get; set; }

        bool MainUvEnabled { get; }
        int MainUvIntensity { get; }
        bool MainUvReady { get; set; }
        int MainUvWorkTime { get; set; }
        int MainUvDose { get; set; }

        bool InterlockEngaged { get; }

        int WasteLedDutySide { get; }
        int WasteLedDutyTop { get; }

        bool[] Doors { get; }

        /// <summary>
        /// Exposes the nested cartridge type of the implementing class, which ties this interface
        /// to that class.
        /// </summary>
        SimulatedMainBoardDevice.FwCartridge[] FwCartridges { get; }

        float PrintSpeedScaleFactor { get; set; }

        /// <summary>
        /// In the implementation, an index or cartridge number out of range is ignored and raises
        /// no event.
        /// </summary>
        void UpdateDoors(int index, bool open);
        void UpdateCartridgePresent(int cartridge, bool inPlace);
        void UpdateCartridgeLoadCellA2D(int cartridge, uint loadCellA2D);

        void SendLogMessage(FirmwareLogLevel level, string message);

        /// <summary>
        /// True when a simulated device monitor is attached; the two fire methods raise its
        /// arrival and removal events and do nothing without it.
        /// </summary>
        bool IsSimulatedDeviceMonitor { get; }
        void FireDeviceConnectedEvent();
        void FireDeviceDisconnectedEvent();

        /// <summary>
        /// Setting Error also cancels the simulator's running token source.
        /// </summary>
        void SetStatus(PrinterStatus status);
    }
}
