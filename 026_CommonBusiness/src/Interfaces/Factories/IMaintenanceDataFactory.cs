using Common.Business.Interfaces.Models;
using Common.Business.Models;
using Common.Hardware.Interfaces.Resources;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.DataBase;
using System;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Factories
{
    /// <summary>
    /// MaintenanceFactory
    /// </summary>
    public interface IMaintenanceDataFactory
    {
        /// <summary>
        /// Gets print job maintenance dataSet.
        /// </summary>
        /// <returns>print job maintenance dataSet.</returns>
        IMaintenanceData CreatePrintJobMaintenanceData();

        /// <summary>
        /// Gets Sequence maintenance dataSet by passing parameters.
        /// </summary>
        /// <returns>Sequence maintenance dataSet.</returns>
        IMaintenanceData CreateSequenceMaintenanceData(string name, Guid guid, uint alert, TimeSpan printTime, TimeSpan systemOnTime, MaintenanceDbStatus status);

        /// <summary>
        /// Gets Sequence maintenance dataSet by passing Maintenance Data.
        /// </summary>
        /// <returns>Sequence maintenance dataSet.</returns>
        IMaintenanceDataBase CreateSequenceMaintenanceData(IMaintenanceData record);

        /// <summary>
        /// Gets print job maintenance dataSet by passing parameters.
        /// </summary>
        /// <returns>print job maintenance dataSet.</returns>
        IMaintenanceData CreatePrintJobMaintenanceData(string name, MaintenanceDbStatus status, string[] materialTypeUsed, RecoverablePrintJob recoverablePrintJob);

        /// <summary>
        /// Gets alert maintenance dataset with alert type as parameters.
        /// </summary>
        IMaintenanceData CreateAlertMaintenanceData(uint alert);

        /// <summary>
        /// Creates dataset for all cartridges.
        /// </summary>
        /// <param name="status">cartridge status.</param>
        /// <param name="cartridgeInfo">cartridge information from cartridge controller.</param>
        /// <returns>Cartridge maintenance dataset.</returns>
        IMaintenanceData CreateCartridgeMaintenanceData(MaintenanceDbStatus status, ICartridgeInfo cartridgeInfo);

        /// <summary>
        /// Creates Headboard maintenance results dataset.
        /// </summary>
        /// <param name="headboardInfo">Information received from headboardcontroller.</param>
        /// <returns>Headboard maintenance dataset.</returns>
        IMaintenanceData CreateHeadboardEepromMaintenanceData(IHeadboardInfoResource headboardInfo);

        /// <summary>
        /// Creates Printhead maintenance result dataset.
        /// </summary>
        /// <param name="printheadInfo">Information received from printheadcontroller.</param>
        /// <returns>Printhead maintenance dataset.</returns>
        IMaintenanceData CreatePrintheadEepromMaintenanceData(IPrintheadInfoResource printheadInfo);

        /// <summary>
        /// Creates dataset for wipes.
        /// </summary>
        /// <param name="numWipes">wipe count.</param>
        /// <returns>number of wipe dataset.</returns>
        IMaintenanceData CreateNumWipesMaintenanceData(uint numWipes);

        /// <summary>
        /// Creates dataset for resin filter replacement.
        /// </summary>
        /// <param name="channelVolume">volume per channel.</param>
        /// <param name="printTimeAtReplacement">print time at replacement.</param>
        /// <returns>resin filter replacement dataset.</returns>
        IMaintenanceData CreateResinFilterMaintenanceData(IList<double> channelVolume, TimeSpan printTimeAtReplacement);

        /// <summary>
        /// Creates dataset for PressVac pump tube replacement.
        /// </summary>
        /// <param name="runTime">Number of ticks the pressVac pump has been on.</param>
        /// <returns>number of pressVac pump tube replacement dataset.</returns>
        IMaintenanceData CreatePressVacPumpTubeMaintenanceData(TimeSpan runTime);

        /// <summary>
        /// Creates dataset for fans on time.
        /// </summary>
        /// <returns>fans on time dataset.</returns>
        IMaintenanceData CreateFansOnTimeMaintenanceData(TimeSpan fansOnTime);

        /// <summary>
        /// Creates dataset for printheadCal replacement.
        /// </summary>
        IMaintenanceData CreatePrintheadCalMaintenanceData(int slot, Tuple<uint, uint> lastCalSecondsPrinting, Tuple<uint, uint> lastCalMicrolitresPrinted);

        /// <summary>
        /// Gets How Main dataSet by passing parameters.
        /// </summary>
        /// <returns>How Main Result dataSet.</returns>
        IMaintenanceData CreateHowMaintenanceResults(IList<IMaintenanceDataBase> howMainCalibrationResult);

        /// <summary>
        /// Updates Maintenance Record with payloads or sequence data.
        /// </summary>
        IMaintenanceData UpdateSequenceMaintenanceRecord(IMaintenanceData record, IList<IMaintenanceDataBase> payload = null);

        /// <summary>
        /// Creates dataset for ChannelRefill maintenance dataset.
        /// </summary>
        IMaintenanceData CreateChannelRefillMaintenanceData(float[] channelVolumes);

        /// <summary>
        /// Creates dataset for replacment of Heads.
        /// </summary>
        IMaintenanceData CreateHeadsReplacementDataMaintenance(IList<IMaintenanceDataBase> headsReplacementData);

        /// <summary>
        /// Create dataset for Blocks
        /// </summary>
        IMaintenanceData CreateBlockStatusDataMaintenance(IList<IMaintenanceDataBase> blockStatusData);

        /// <summary>
        /// Machine configuration that has machine type.
        /// </summary>
        IMachineConfiguration MachineConfiguration { get; set; }
    }
}
