/*
 * Printer status exposed as component lists for printheads, heaters, environments, fans and axes.
 * It also offers single components such as safety, maintenance and press-vac, along with flags and
 * temperature extremes that summarise them. Change notifications come through
 * INotifyPropertyChanged, and IPrinter builds on this interface.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Common.Hardware.Printer;
using Common.Services;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IPrinterStatusMonitor : INotifyPropertyChanged
    {
        IList<IPrinthead> Printheads { get; }

        IList<IChannelHeater> BlockHeaters { get; }

        IHeater Preheater { get; }

        IList<IEnvironment> Environments { get; }

        IList<IFan> Fans { get; }

        ISafety Safety { get; }

        IMaintenance Maintenance { get; }

        PrinterStatus Status { get; }

        bool IsMaterialsCabinetInitialized { get; }

        IList<IAxisStatus> AxisStatuses { get; }

        bool PowerButtonPressed { get; }

        bool BofaIsInstalled { get; }

        bool RollerBathIsInPlace { get; }

        bool CabinetFloodOk { get; }

        IPressVac PressVac { get; }

        long LastPrintedTravel { get; }

        /// <summary>
        /// A plain object, the shape used as a target of a C# lock statement.
        /// </summary>
        object UpdateLock { get; }

        bool MissingNozzlesMaxExceeded { get; }

        bool UvReady { get; }

        int LastBlockStatus { get; }

        bool IsWasteAmountForWizard { get; }

        bool WiperCalibrationIsValid { get; }

        bool CleaningWizardOverdue { get; }

        bool TimerOperationExpired { get; }

        /// <summary>
        /// Settable, as is IsForceRestart; every other member of this interface is read-only.
        /// </summary>
        bool IsWasteLoadCellDisconnected { get; set; }

        IWasteLoadCellCalibration WasteLoadCellCalibration { get; }

        IEnvironmentSettingsInfo EnvironmentSettingsInfo { get; }

        bool AllChannelsMaterialReservoirIsFull { get; }

        bool AllChannelsHeaterAtTemperature { get; }

        bool AnyChannelMaterialReservoirIsFull { get; }

        bool AnyChannelIsOverHeated { get; }

        bool WasteLevelTooHighForBootAfter { get; }

        bool IsForceRestart { get; set; }

        bool IsFwImageMatch { get; }

        /// <summary>
        /// Maximum and minimum of the current heater temperatures, as floats.
        /// </summary>
        float MaxHeatersCurrentTemperature { get; }

        float MinHeatersCurrentTemperature { get; }
    }
}
