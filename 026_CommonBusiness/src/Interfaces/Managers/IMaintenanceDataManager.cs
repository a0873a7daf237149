/*
 * Declares the maintenance record store. It adds, updates, closes and deletes records for
 * sequences, print jobs, alerts, cartridges, and headboard and printhead EEPROM data. It also
 * keeps usage records such as wipes, fan time, pump tube run time and channel volumes. Records are
 * looked up by ID, by alert and status, by time range, or as the last record of an action. Changes
 * are announced through MaintenanceDataUpdate, and a wizard selection event is paired with a
 * method that raises a selection.
 */
using Common.DataAccess;
using Common.Hardware.Interfaces.Resources;
using Common.Services;
using Common.Services.Interfaces;
using Common.Business.Interfaces.Models;
using System;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Managers;

public interface IMaintenanceDataManager
{
    event EventHandler<MaintenanceDataEventArgs> MaintenanceDataUpdate;

    event EventHandler<WizardUserSelectionChangedEventArgs> WizardUserSelectionChanged;

    /// <summary>
    /// A sequence record takes the alert code with both print time and system on time as TimeSpans.
    /// </summary>
    IMaintenanceData AddSequenceRecord(string name, Guid guid, uint alert, TimeSpan printTime, TimeSpan systemOnTime);
    IMaintenanceData AddPrintJobRecord(string name, string[] materialTypeUsed);
    IMaintenanceData AddPrintJobRecord(string name, MaintenanceDbStatus status, string[] materialTypeUsed);
    void UpdatePrintJobRecord(long id, string name, Common.Business.Models.RecoverablePrintJob recoverablePrintJob);
    void ClosePrintJobRecord(long id, string name, MaintenanceDbStatus status, string[] materialTypeUsed, Common.Business.Models.RecoverablePrintJob recoverablePrintJob);
    void DeletePrintJobRecord(long id);
    IMaintenanceData AddAlertRecord(uint alert);
    IMaintenanceData AddCartridgeRecord(MaintenanceDbStatus status, ICartridgeInfo cartridgeInfo);
    IMaintenanceData AddHeadboardEepromRecord(IHeadboardInfoResource headboardInfo);
    IMaintenanceData AddPrintheadEepromRecord(IPrintheadInfoResource printheadInfo);
    IMaintenanceData GetSequenceRecord(long id);
    IMaintenanceData GetSequenceRecord(uint alert, MaintenanceDbStatus status);
    /// <summary>
    /// The default status is Open and Closed combined with a bitwise OR, whereas GetPrintJobRecords
    /// defaults to All.
    /// </summary>
    IMaintenanceData GetDataRecord(uint alert, MaintenanceDbStatus status = MaintenanceDbStatus.Open | MaintenanceDbStatus.Closed);
    IMaintenanceData[] GetMaintenanceRecords(DateTime start, DateTime end);
    IList<IMaintenanceData> GetPrintJobRecords(MaintenanceDbStatus status = MaintenanceDbStatus.All);
    IMaintenanceData GetLastRecord(MaintenanceDbAction action, MaintenanceDbStatus status);
    IMaintenanceData GetLastRecord(MaintenanceDbAction action);
    IMaintenanceData GetRecordById(int jobId);
    IMaintenanceData UpdateNumWipesRecord(uint numWipes);
    void ResetResinFilterTubeRecord(int channel, TimeSpan printTime);
    IMaintenanceData UpdatePressVacPumpTubeRecord(TimeSpan runTime);
    IMaintenanceData UpdateFansOnTimeRecord(TimeSpan fansOnTime);
    /// <summary>
    /// The seconds-printing and microlitres-printed values are each passed as a pair of uints for
    /// the given slot.
    /// </summary>
    IMaintenanceData UpdatePrintheadCalRecord(int slot, Tuple<uint, uint> lastCalSecondsPrinting, Tuple<uint, uint> lastCalMicrolitresPrinted);
    void ResetFansOnTimeRecord();
    void UpdateRecordState(long id, MaintenanceDbStatus status);
    /// <summary>
    /// A sequence record can be updated either by alert code or by record ID, in both cases with a
    /// list of payload entries.
    /// </summary>
    IMaintenanceData UpdateSequenceRecord(uint alert, IList<IMaintenanceDataBase> payload);
    IMaintenanceData UpdateSequenceRecord(long id, IList<IMaintenanceDataBase> payload);
    IMaintenanceData UpdateChannelVolumesPrintedRecord(float[] channelVolumes);
    object GetMaintenanceOperationData();
    void RaiseWizardUserSelection(string userSelection);
}
