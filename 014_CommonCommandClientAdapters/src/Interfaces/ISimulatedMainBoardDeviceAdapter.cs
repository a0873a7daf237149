/*
 * Callers read axis positions, door, interlock and LED state, set simulated inputs through setters
 * and methods, fire connect and disconnect events, and send log messages at a firmware log level.
 */
using System.ComponentModel;
using Common.Hardware;
using Common.Hardware.Simulation.Devices;
using Common.Services;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// The back end's simulated main board, kept current both ways.
    /// </summary>
    public interface ISimulatedMainBoardDeviceAdapter : INotifyPropertyChanged
    {
        bool IsSimulatedDeviceMonitor { get; }
        float PhAxisPosition { get; }
        float ZAxisPosition { get; }
        float UvAxisPosition { get; }
        float ServiceStationAxisPosition { get; }
        /// <summary>
        /// Members with setters, like these, are values a caller may change; getter-only ones, such
        /// as axis positions and doors, can only be read through this contract.
        /// </summary>
        bool WasteContainerPresent { get; set; }
        bool MainUvReady { get; set; }
        bool RollerBathIsInPlace { get; set; }
        bool CabinetFloodOk { get; set; }
        bool ServiceStationOpen { get; set; }
        float ScaleWeight { get; set; }
        bool ScaleSimulatedHardware { get; set; }
        bool[] Doors { get; }
        bool InterlockEngaged { get; }
        int WasteLedDutySide { get; }
        int WasteLedDutyTop { get; }
        float PrintSpeedScaleFactor { get; set; }
        int WasteLoadCellA2D { get; set; }
        System.Windows.Media.Color LeftLedColor { get; }
        System.Windows.Media.Color CenterLedColor { get; }
        System.Windows.Media.Color RightLedColor { get; }
        SimulatedMainBoardDevice.FwCartridge[] FwCartridges { get; }
        bool PowerButtonPressed { get; set; }
        /// <summary>
        /// Takes a SafetyDoors index and an open flag, so it changes one door per call.
        /// </summary>
        void UpdateDoors(SafetyDoors index, bool open);
        void SendLogMessage(FirmwareLogLevel level, string message);
        void SetStatus(PrinterStatus status);
        void UpdateCartridgePresent(int cartridge, bool present);
        void UpdateCartridgeLoadCellA2D(int cartridge, uint loadCellA2D);
        void FireDeviceConnectedEvent();
        void FireDeviceDisconnectedEvent();
    }
}
