/*
 * Declares a helper that keeps printer data in the HASP store. It exposes status and identity
 * values read from that store, such as the Cyclone version, the printer serial number and validity
 * flags. It also offers validation calls, single-item and bulk writes to the HASP, and a bulk
 * write back to the database. Validation, reset and write methods return a ResponseCode instead of
 * a plain success flag. Status changes are announced through PropertyChanged.
 */
using System.ComponentModel;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Helpers;

public interface IHaspDataStorageHelper
{
    event PropertyChangedEventHandler PropertyChanged;

    void InitCompleted();

	HaspFileStatus HaspFileStatus { get; set; }
    void UpdateHaspStatus();
    int StartAddress { get; }

    System.Version InstalledCycloneVersion { get; }
	System.Version CycloneVersionInHasp { get; }
    int SerialBytes { get; }
    string PrinterSerialNumberInHasp { get; }
    bool HaspCycloneVersionIsValid { get;  }
    bool HaspAllDataIsValid { get;  }
    bool IsSerialMaster { get; }
    /// <summary>
    /// Three overloads answer the same question, whether an item is backed up to the HASP, keyed by
    /// calibration mode name, by parameter ID or by counter ID.
    /// </summary>
    bool IsBackupToHasp(string calibrationMode);
    bool IsBackupToHasp(ParameterIDs parameter);
    bool IsBackupToHasp(CounterIDs parameter);
    ResponseCode Initialize();
    ResponseCode InitMemoryAddresses();

	ResponseCode ResetFile(int startAddress);
    ResponseCode ResetFileWithoutPrinterSerialNumber();
	ResponseCode ValidatePrinterSerialNumber();
	ResponseCode ValidateEqualCycloneVersion();
	ResponseCode ValidateAllCalibrations();
    ResponseCode ValidateAllParameters();
    ResponseCode ValidateAllData();
    ResponseCode WriteToHaspPrinterSerialNumber(string printerSerialNumber);
    ResponseCode WriteToHaspCycloneVersion(System.Version cycloneVersion);
    /// <summary>
    /// The calibration, parameter and counter writes and the four bulk writes below take a
    /// forceUpdate flag that defaults to false. The serial number, Cyclone version and database
    /// writes have no such flag.
    /// </summary>
    ResponseCode WriteToHaspCalibration(ICalibrationValue calibration, bool forceUpdate = false);
    ResponseCode WriteToHaspParameter(IParameter parameter, bool forceUpdate = false);
    ResponseCode WriteToHaspCounter(ICounter counter, bool forceUpdate = false);
	ResponseCode WriteToHaspAllCalibrations(bool forceUpdate = false);
	ResponseCode WriteToHaspAllParameters(bool forceUpdate = false);
    ResponseCode WriteToHaspAllCounters(bool forceUpdate = false);
    ResponseCode WriteToHaspAllData(bool forceUpdate = false);
    ResponseCode WriteToDbAllData();
}
