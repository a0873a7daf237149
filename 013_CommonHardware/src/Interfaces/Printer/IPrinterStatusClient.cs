/*
 * Callbacks for objects registered with IPrinter.RegisterToPrinterStatusClients, one per status
 * area such as doors, printheads, heaters and cartridges. Each of these callbacks takes no
 * arguments.
 */
using Common.Hardware.Firmware;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IPrinterStatusClient
    {
        string PrinterStatusClientName { get; }

        /// <summary>
        /// The only callback with arguments: it receives the firmware status timestamp, whether the
        /// firmware supports timestamps, and an upgrade-stage flag.
        /// </summary>
        void PrinterStatusUpdateEnded(uint fwSystemStatusTimeStamp, bool isFwTimestampSupported, bool isUpgradeStage);

        void UpdateGotVersion();

        void UpdateDoors();

        void UpdateServiceStationOpen();

        void UpdatePrintheads();

        void UpdateBlockHeaters();

        void UpdateRollerBathIsInPlace();

        void UpdatePowerButtonPressed();

        void UpdatePrinterStatus();

        void UpdateCartridgeUpdate();

        void UpdateIsMaterialsCabinetInitialized();

        void UpdateNumWipes();

        void UpdateOnTime();

        void UpdateGotPrintHeadsSerialNumber();
    }
}
