/*
 * Mirrors the printer serial, the installed version, the SingleDrop calibrations, the backed-up
 * parameters and the counters into a read/write file reached through IMaterialsLicenseApiWrapper,
 * and can restore the database from that file. The file is a run of 4-byte cells split into five
 * sections, and each section is followed by two cells holding Int32.MaxValue. InitMemoryAddresses
 * computes that layout from the sizes of three name-sorted lists, and ReadMemoryAddresses recovers
 * it by scanning for the delimiter pairs. Initialize reads the file size and then picks a startup
 * path. Every check records its outcome in the HaspFileStatus bits, which gate the per-item writes
 * and are published through UpdateHaspStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Interfaces.Managers;
using Common.Services.Models;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System.Reflection;
using System.Text;
using Common.Business.Interfaces.Models;
using Common.Hardware.Interfaces.Printer;
using CalibrationValue = Common.Services.Models.CalibrationValue;
using ValueType = Common.Services.ValueType;
using Common.Business.Models;
using Common.DataAccess.Counters;
using Common.DataAccess.Parameters;

namespace Common.Business
{
    /// <summary>
    /// Bit set of file checks. The low five bits mark sections whose contents matched the database.
    /// The next four mark sections whose delimiter-bounded span had the expected size. The top five
    /// record errors and the restart request. NotValid is zero, so assigning it clears every bit,
    /// and the constructor does that before any check runs.
    /// </summary>
    public enum HaspFileStatus
    {
        NotValid        = 0b0000_0000_0000_0000,
        CycloneVersionIsValid        = 0b0000_0000_0000_0010,
        CalibrationsAreValid         = 0b0000_0000_0000_0100,
        ParametersAreValid           = 0b0000_0000_0000_1000,
        CountersAreValid             = 0b0000_0000_0001_0000,
        /// <summary>
        /// PrinterSerialNumberIsValid holds the lowest bit even though it is listed after the other
        /// validity bits. It has no readable partner: ValidateMemoryAddresses checks the serial
        /// span but only folds that result into its return value.
        /// </summary>
        PrinterSerialNumberIsValid   = 0b0000_0000_0000_0001,
        CycloneVersionIsReadable     = 0b0000_0000_0010_0000,
        CalibrationsAreReadable      = 0b0000_0000_0100_0000,
        ParametersAreReadable        = 0b0000_0000_1000_0000,
        CountersAreReadable          = 0b0000_0001_0000_0000,
        /// <summary>
        /// Initialize clears the five error and restart bits at its start, while the validity and
        /// readable bits keep their previous values until a check recomputes them.
        /// </summary>
        VersionError                 = 0b0000_0010_0000_0000,
        FileError                    = 0b0000_0100_0000_0000,
        SerialNotFoundError          = 0b0000_1000_0000_0000, // <- Indicate serial number not found or contains zeros  
        SerialMismatchError          = 0b0001_0000_0000_0000,
        /// <summary>
        /// Set after the database has been restored from the file in the upgrade path.
        /// UpdateHaspStatus hands it on as IHaspStatus.RestartNeeded.
        /// </summary>
        RestartNeeded                = 0b0010_0000_0000_0000
    }
}

namespace Common.Business.Helpers
{
    public partial class HaspDataStorageHelper : DisposableModelBase, IHaspDataStorageHelper
    {
        private readonly IParameterManager _parameterManager;
        private readonly IMaterialsLicenseApiWrapper _materialsLicenseApi;
        private readonly IErrorHandler _errorHandler;
        private readonly IPrinter _printer;
        /// <summary>
        /// Head count cached from the machine configuration. UpdatePrintheadSerial can map at most
        /// three heads to database parameters and fails above that.
        /// </summary>
        private readonly int _numHeads;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly bool _isSimulated;
        /// <summary>
        /// The constructor sets this to false. So when _isSimulated is true, the methods that read
        /// or write the file take their "InSimulation - Ignored" shortcut, and the simulation
        /// startup marks every section valid without file access.
        /// </summary>
        private readonly bool _enableHaspInSimulation;
        /// <summary>
        /// Private to this instance and taken around each single call into the license API wrapper.
        /// No code run inside it takes _haspLock, so it is always the inner lock when both are
        /// held.
        /// </summary>
        private readonly object _readWriteLock;
        /// <summary>
        /// Guards InitCompleted so that the completion notification fires at most once per
        /// instance, although several startup branches call it.
        /// </summary>
        private bool _runOnce;
        /// <summary>
        /// Supplied by the caller, so other holders of the same object are serialized with the
        /// multi-step operations here (reset, validate-all, write-all, restore). Monitor locks are
        /// re-entrant, which lets ResetFileWithoutPrinterSerialNumber and WriteToHaspAllData call
        /// methods that lock it again.
        /// </summary>
        private readonly object _haspLock;

        private readonly bool _cycloneUpgrade;
        private readonly UpgradeStage _upgradeStage;
        /// <summary>
        /// Must be true for either hardware startup path to run. Otherwise Initialize returns
        /// Failed after only reading the file size.
        /// </summary>
        private readonly bool _dbVerified;

        /// <summary>
        /// Recomputed on each ValidatePrinterSerialNumber call from the decoded serial. While it is
        /// set, the validations report success and set their bits without reading, whole-file
        /// writes and resets return early, and IsBackupToHasp answers false.
        /// </summary>
        private bool _isSerialMaster;
        /// <summary>
        /// Compared with the first decoded 4-character part of the serial. A match also stops
        /// ReadFromHaspPrinterSerialNumber from appending the second part.
        /// </summary>
        private const string MasterSerial = "FFFF";
        /// <summary>
        /// Highest number ExtendSerial will format. A larger number would pad to more than four
        /// characters, so the 8-character serial written by WriteToHaspPrinterSerialNumber could
        /// not hold it.
        /// </summary>
        private const int MaxSerial = 9999;
        /// <summary>
        /// Becomes the first 4-character serial part when ExtendSerial rewrites a serial that the
        /// file held as a single part.
        /// </summary>
        private const string SerialExtensionPrefix = "J550";
        /// <summary>
        /// Set by ReadFromHaspPrinterSerialNumber when the cell after the first serial part already
        /// holds the delimiter value, meaning the file stores one serial part. It changes the zero
        /// and mismatch rules in ValidatePrinterSerialNumber and makes WriteToHaspAllData wipe and
        /// rewrite the serial. A successful ExtendSerial clears it.
        /// </summary>
        private bool _serialExtensionRequired = false;

        /// <summary>
        /// Last decoded serial, updated on every read. It stays "0" when the first serial cell
        /// could not be read.
        /// </summary>
        public string PrinterSerialNumberInHasp { get; private set; }
        public bool IsSerialMaster => _isSerialMaster;
        /// <summary>
        /// Taken from the entry assembly's version. It is the value WriteToHaspAllData stores and
        /// the reference for both version checks.
        /// </summary>
        public Version InstalledCycloneVersion { get; }
        /// <summary>
        /// Set by every version read. It is null when any of the four components failed to read or
        /// was negative.
        /// </summary>
        public Version CycloneVersionInHasp { get; private set; }
        /// <summary>
        /// The serial section always starts at byte 0 of the file, and every other section is
        /// placed relative to it.
        /// </summary>
        public int StartAddress => 0;
        /// <summary>
        /// Used both as the byte size of a serial cell and as the character count of a serial part.
        /// This works because each ASCII character encodes to exactly one byte.
        /// </summary>
        public int SerialBytes { get; private set; } = 4; // int32
        /// <summary>
        /// File size in bytes, read at the start of Initialize. The address getters, the reset
        /// loop, the delimiter scan and the zero check all stop against it. Until Initialize has
        /// run it is zero, so every address getter returns -1.
        /// </summary>
        private uint HaspRWFileSize;
        /// <summary>
        /// Marker written twice in a row after each section. ReadNextDelimiterPosition finds a
        /// section end by looking for two consecutive cells that hold it.
        /// </summary>
        private int HaspDelimiterValue => Int32.MaxValue;
        
        // PrinterSerialNumber
        private int PrinterSerialNumberStartMemoryAddress { get; set; }
        /// <summary>
        /// Index 0 is the first delimiter cell right after the section data, and index 1 is the
        /// second one four bytes later. The next section starts four bytes after index 1, so
        /// sections follow each other with no gap. Both values are -1 until a layout is computed or
        /// read.
        /// </summary>
        private int[] PrinterSerialNumberEndMemoryAddress { get; }
        /// <summary>
        /// Two cells: the 4-character prefix part and the 4-character number part of the serial.
        /// </summary>
        private int SerialVariables => 2; // uint32 + uint32
        
        // CycloneVersion
        private int CycloneVersionStartMemoryAddress { get; set; }
        private int[] CycloneVersionEndMemoryAddress { get; }
        /// <summary>
        /// One cell each for major, minor, build and revision, in that order, as
        /// GetCycloneVersionMemoryAddress lays them out.
        /// </summary>
        private int VersionVariables => 4; // uint32 + uint32 + uint32 + uint32
        
        // Calibrations
        private int CalibrationsStartMemoryAddress { get; set; }
        private int[] CalibrationsEndMemoryAddress { get; }
        /// <summary>
        /// These three section sizes follow the current list lengths. Adding or removing a
        /// backed-up entry changes the expected span, so on an existing file that section then
        /// fails the readable check in ValidateMemoryAddresses.
        /// </summary>
        private int CalibrationsVariables => CalibrationsDictionary.Count;
        
        // Parameters
        private int ParametersStartMemoryAddress { get; set; }
        private int[] ParametersEndMemoryAddress { get; }
        private int ParametersVariables => ParametersDictionary.Count;
        
        // Counters
        private int CountersStartMemoryAddress { get; set; }
        private int[] CountersEndMemoryAddress { get; }
        private int CountersVariables => CountersDictionary.Count;
        
        // Util
        private List<KeyValuePair<string, IParameter>> ParametersDictionary { get; set; }
        /// <summary>
        /// The three lists are sorted by ordinal key. An entry's index, and so its file offset,
        /// therefore depends only on the set of names and not on the order the parameter manager
        /// returns them in.
        /// </summary>
        private List<KeyValuePair<string, ICounter>> CountersDictionary { get; set; }
        private List<KeyValuePair<string, ICalibrationValue>> CalibrationsDictionary { get; set; }
        /// <summary>
        /// Every cell is 4 bytes except the counter's last-updated field. Ints, floats and bools
        /// therefore take the same slot size, and a value's type never moves its offset.
        /// </summary>
        private int DelimiterBytes => 4; // int32
        private int VersionBytes => 4; // int32
        private int CalibrationBytes => 4; // float
        private int ParameterBytes => 4; // int32, float
        /// <summary>
        /// One counter record is 20 bytes: value (4), last system-on time (4), last print time (4)
        /// and last-updated ticks (8). GetCounterMemoryAddress places the fields in that order.
        /// </summary>
        private struct CounterBytes
        {
            public int ValueBytes => 4; // int32, float
            public int LastSystemOnTimeBytes => 4; // int32
            public int LastPrintTimeBytes => 4; // int32
            /// <summary>
            /// DateTime ticks need 64 bits, so this field is written with HaspWriteFileLong and
            /// read with HaspReadFileLong.
            /// </summary>
            public int LastUpdatedTimeBytes => 8; // int64
            public int TotalBytes => ValueBytes + LastSystemOnTimeBytes + LastPrintTimeBytes + LastUpdatedTimeBytes;
        }
        
        // Hasp Status
        private IHaspStatus HaspStatus { get; }
        /// <summary>
        /// The public setter lets callers change the bits directly. The shortcuts below and the
        /// write gates read the value live, so a change applies on the next call, but it reaches
        /// IHaspStatus only when UpdateHaspStatus runs.
        /// </summary>
        public HaspFileStatus HaspFileStatus { get; set; }
        /// <summary>
        /// Readable bits come from ValidateMemoryAddresses. The per-section validations require
        /// them besides a matching span.
        /// </summary>
        private bool CycloneVersionIsReadable => HaspFileStatus.HasFlag(HaspFileStatus.CycloneVersionIsReadable);
        private bool CalibrationsAreReadable => HaspFileStatus.HasFlag(HaspFileStatus.CalibrationsAreReadable);
        private bool ParametersAreReadable => HaspFileStatus.HasFlag(HaspFileStatus.ParametersAreReadable);
        private bool CountersAreReadable => HaspFileStatus.HasFlag(HaspFileStatus.CountersAreReadable);
        private bool HaspVersionError => HaspFileStatus.HasFlag(HaspFileStatus.VersionError);
        private bool HaspFileError => HaspFileStatus.HasFlag(HaspFileStatus.FileError);
        private bool HaspSerialNotFoundError => HaspFileStatus.HasFlag(HaspFileStatus.SerialNotFoundError);
        private bool HaspSerialMismatchError => HaspFileStatus.HasFlag(HaspFileStatus.SerialMismatchError);
        private bool RestartNeeded => HaspFileStatus.HasFlag(HaspFileStatus.RestartNeeded);
        /// <summary>
        /// Together with forceUpdate, this bit alone lets the per-item writes proceed. That is how
        /// WriteToHaspAllData fills a freshly reset file before the other validity bits are set.
        /// </summary>
        public bool HaspCycloneVersionIsValid => HaspFileStatus.HasFlag(HaspFileStatus.CycloneVersionIsValid);
        /// <summary>
        /// Requires all five validity bits. Without forceUpdate the per-item writes run only in
        /// this state, so routine updates stop once any section has failed validation.
        /// </summary>
        public bool HaspAllDataIsValid => 
            HaspFileStatus.HasFlag(HaspFileStatus.PrinterSerialNumberIsValid) &&
            HaspFileStatus.HasFlag(HaspFileStatus.CycloneVersionIsValid) &&
            HaspFileStatus.HasFlag(HaspFileStatus.CalibrationsAreValid) &&
            HaspFileStatus.HasFlag(HaspFileStatus.ParametersAreValid) &&
            HaspFileStatus.HasFlag(HaspFileStatus.CountersAreValid);
        
        /// <summary>
        /// True only when the first four sections are valid and the counters bit is clear.
        /// InitializeNotCycloneUpgradeCase uses it to repair the file by a full rewrite when
        /// counters alone disagree with the database.
        /// </summary>
        private bool HaspAllDataIsValidExceptCounters =>
            HaspFileStatus.HasFlag(HaspFileStatus.PrinterSerialNumberIsValid) &&
            HaspFileStatus.HasFlag(HaspFileStatus.CycloneVersionIsValid) &&
            HaspFileStatus.HasFlag(HaspFileStatus.CalibrationsAreValid) &&
            HaspFileStatus.HasFlag(HaspFileStatus.ParametersAreValid) &&
            !HaspFileStatus.HasFlag(HaspFileStatus.CountersAreValid);

        /// <summary>
        /// Stores the dependencies, sets every address to -1 and the status to NotValid, and builds
        /// the three sorted lists from the parameter manager. Each list builder throws
        /// ArgumentException when it finds nothing. Construction therefore fails without a
        /// SingleDrop calibration, without backed-up parameters or without counters. The file
        /// itself is not touched until Initialize.
        /// </summary>
        public HaspDataStorageHelper(IParameterManager parameterManager,
            IMaterialsLicenseApiWrapper materialsLicenseApi,
            IErrorHandler errorHandler,
            IPrinter printer,
            IHaspStatus haspStatus,
            bool isSimulated,
            bool cycloneUpgrade,
            UpgradeStage upgradeStage,
            bool dbVerified,
            IMachineConfiguration machineConfiguration,
            object haspLock)
        {
            _haspLock = haspLock;
            _parameterManager = parameterManager;
            _materialsLicenseApi = materialsLicenseApi;
            _errorHandler = errorHandler;
            _printer = printer;
            _machineConfiguration = machineConfiguration;
            HaspStatus = haspStatus;

            _isSimulated = isSimulated;
            _enableHaspInSimulation = false;
            _numHeads = _machineConfiguration.NumberOfHeads;
            _readWriteLock = new object();
            _runOnce = true;
            _cycloneUpgrade = cycloneUpgrade;
            _upgradeStage = upgradeStage;
            _dbVerified = dbVerified;
            _isSerialMaster = false;
            
            // Read once. All later version writes and comparisons use this value.
            InstalledCycloneVersion = Assembly.GetEntryAssembly()?.GetName().Version;
            // -1 marks an address that is not yet known. The serial and version getters refuse a
            // -1 start and return -1 themselves.
            PrinterSerialNumberStartMemoryAddress = -1;
            CycloneVersionStartMemoryAddress = -1;
            CalibrationsStartMemoryAddress = -1;
            ParametersStartMemoryAddress = -1;
            CountersStartMemoryAddress = -1;
            
            PrinterSerialNumberEndMemoryAddress = new int[] { -1, -1 };
            CycloneVersionEndMemoryAddress = new int[] { -1, -1 };
            CalibrationsEndMemoryAddress = new int[] { -1, -1 };
            ParametersEndMemoryAddress = new int[] { -1, -1 };
            CountersEndMemoryAddress = new int[] { -1, -1 };
            
            HaspFileStatus = HaspFileStatus.NotValid;
            
            // The lists must exist before any layout is computed, because three of the section
            // sizes come from their counts.
            InitCalibrationsDictionary();
            InitParametersDictionary();
            InitCountersDictionary();
            PrintDictionaries();
        }

        /// <summary>
        /// Runs at startup to reconcile the file with the database and returns Successful when the
        /// chosen path ended with both consistent. Whatever path is taken, UpdateHaspStatus runs at
        /// the end, so IHaspStatus reflects the bits set here on failure too.
        /// </summary>
        public ResponseCode Initialize()
        {
            Logger.Log(LogLevel.Info, "HaspFileInit; Initialize - Start;");
            Logger.Log(LogLevel.Info,
                $"HaspFileInit; InstalledCycloneVersion = {InstalledCycloneVersion}; isSimulated = {_isSimulated}; cycloneUpgrade = {_cycloneUpgrade}; upgradeStage = {_upgradeStage}; dbVerified = {_dbVerified}");

            // Read first because the address getters, the delimiter scan, the reset loop and the
            // zero check all bound themselves by this size.
            HaspRWFileSize = HaspReadRWFileSize();

            // Only error and restart bits are cleared. Validity and readable bits are recomputed
            // by the checks each path runs.
            HaspFileStatus &= ~HaspFileStatus.VersionError;
            HaspFileStatus &= ~HaspFileStatus.FileError;
            HaspFileStatus &= ~HaspFileStatus.SerialNotFoundError;
            HaspFileStatus &= ~HaspFileStatus.SerialMismatchError;
            HaspFileStatus &= ~HaspFileStatus.RestartNeeded;

            ResponseCode result;

            // The simulation flag comes first, so a simulated run never consults dbVerified or the
            // first-init parameter.
            if (_isSimulated)
            {
                result = InitializeSimulationCase();
            }
            else
            {
                // Each hardware path clears this parameter once the serial check has passed, so
                // later startups take InitializeNotCycloneUpgradeCase. A failed serial check
                // leaves it set, and the upgrade path runs again on the next start.
                var haspFirstInitialization = _parameterManager.GetBooleanValue(ParameterIDs.HaspFirstInitAfterInstallation, true);
                Logger.Log(LogLevel.Info, $"HaspFileInit; HaspFirstInitialization = {haspFirstInitialization};");

                // Decision table: first-init with dbVerified goes to the upgrade path, no
                // first-init with dbVerified goes to the regular path, and dbVerified false fails
                // with no serial or data checks.
                if (haspFirstInitialization && _dbVerified)
                {
                    result = InitializeCycloneUpgradeCase();
                }
                else if (!haspFirstInitialization && _dbVerified)
                {
                    result = InitializeNotCycloneUpgradeCase();
                }
                else
                {
                    Logger.Log(LogLevel.Info, "HaspFileInit; not proper startup;");
                    result = ResponseCode.Failed;
                }
            }

            // Publishing happens once here. Bits changed later by other callers stay local until
            // UpdateHaspStatus is called again.
            UpdateHaspStatus();
            
            Logger.Log(LogLevel.Info, result == ResponseCode.Successful ? "Successful Initialize;" : "Failed Initialize;");
            return result;
        }

        /// <summary>
        /// With file access disabled in simulation, marks all five sections valid and completes
        /// startup without reading the file. Otherwise it runs the serial check and a forced full
        /// rewrite, like the upgrade path with a valid previous version.
        /// </summary>
        private ResponseCode InitializeSimulationCase()
        {
            Logger.Log(LogLevel.Info, $"HaspFileInit; Simulation; enableHaspInSimulation = {_enableHaspInSimulation}");
            ResponseCode result;
            
            if (!_enableHaspInSimulation)
            {
                // All five validity bits are set so that HaspAllDataIsValid is true and the
                // per-item writes would not be gated.
                HaspFileStatus |= HaspFileStatus.PrinterSerialNumberIsValid;
                HaspFileStatus |= HaspFileStatus.CycloneVersionIsValid;
                HaspFileStatus |= HaspFileStatus.CalibrationsAreValid;
                HaspFileStatus |= HaspFileStatus.ParametersAreValid;
                HaspFileStatus |= HaspFileStatus.CountersAreValid;

                result = ResponseCode.Successful;
                InitCompleted();
            }
            else
            {
                // The layout must be read first. It sets the serial start to StartAddress, and
                // before that the serial getter sees -1 and the serial read cannot find its cells.
                // The return value is not kept; the readable bits carry the outcome.
                ReadMemoryAddresses();
                
                result = ValidatePrinterSerialNumber();
                // A master serial bypasses the data checks. ValidateAllData then marks every
                // section valid without reading, and startup reports success.
                if (_isSerialMaster)
                {
                    Logger.Log(LogLevel.Warn, "Master hasp inserted - Ignored");
                    ValidateAllData();
                    InitCompleted();
                    return ResponseCode.Successful;
                }

                if (result == ResponseCode.Successful)
                {
                    // Rewrites the whole file from the database, then reads everything back
                    // through ValidateAllData to confirm the write.
                    result = WriteToHaspAllData(forceUpdate: true);
                    Logger.Log(LogLevel.Info, $"HaspFileInit; WriteToHaspAllData; result = {result}");
                    if (result == ResponseCode.Successful) result = ValidateAllData();
                    Logger.Log(LogLevel.Info, $"HaspFileInit; ValidateAllData; result = {result}");

                    if (result == ResponseCode.Successful)
                    {
                        Logger.Log(LogLevel.Info, "HaspFileInit; Continue Startup;");
                        InitCompleted();
                    }

                    // Only Failed raises the file error. Another non-success code, such as
                    // InvalidInput from a typed write, leaves startup neither completed nor
                    // flagged.
                    if (result == ResponseCode.Failed)
                    {
                        Logger.Log(LogLevel.Info, "HaspFileInit; File Error;");
                        HaspFileStatus |= HaspFileStatus.FileError;
                        _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspDataFileError.Code));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Handles the first startup after an installation. If the previous startup recorded a
        /// valid version, the installed version may be equal to or newer than the file's, and the
        /// file is rewritten from the database. Otherwise the file version must match exactly; then
        /// the database is restored from the file and a restart is flagged. A mismatching file is
        /// accepted only if blank, through ContinueHaspCycloneVersionIsNotValidCase.
        /// </summary>
        private ResponseCode InitializeCycloneUpgradeCase()
        {
            Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #1; Check SerialNumber;");
            ReadMemoryAddresses();
            
            // The serial is checked before the version and data sections, and a serial error ends
            // the path.
            var result = ValidatePrinterSerialNumber();
            if (_isSerialMaster)
            {
                Logger.Log(LogLevel.Warn, "Master hasp inserted - Ignored");
                ValidateAllData();
                InitCompleted();
                Logger.Log(LogLevel.Info, "HaspFileInit; HaspFirstInitAfterInstallation - Reset in master flow;");
                // Cleared so that the next startup takes the regular path.
                _parameterManager.SetValue(ParameterIDs.HaspFirstInitAfterInstallation, false, bypassCache: true, false);
                return ResponseCode.Successful;
            }
            
            if (result == ResponseCode.Successful)
            {
                Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #3; Cyclone SW upgrade;");

                // Set false whenever a version error is raised and true after a successful restore
                // or blank-file write. It records whether the last check ended with a consistent
                // version.
                var previousVersionValid = _parameterManager.GetBooleanValue(ParameterIDs.HaspPreviousStartupVersionValid, true);
                Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #4; previousVersionValid = {previousVersionValid};");
                if (previousVersionValid)
                {
                    Logger.Log(LogLevel.Info, "HaspFileInit; Check EqualOrGreaterCycloneVersion");
                    result = ValidateEqualOrGreaterCycloneVersion();
                    Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #5; HaspCycloneVersionIsValid = {HaspCycloneVersionIsValid}; CycloneVersionIsReadable = {CycloneVersionIsReadable}");
                    // An unreadable version section, where the delimiters are not where the
                    // expected span puts them, is treated like a valid one here. A file whose
                    // layout no longer fits the current lists is rebuilt rather than rejected.
                    if (HaspCycloneVersionIsValid || !CycloneVersionIsReadable)
                    {
                        result = WriteToHaspAllData(forceUpdate: true);
                        Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #12; WriteToHaspAllData; result = {result}");
                        if (result == ResponseCode.Successful) result = ValidateAllData();
                        Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #14; ValidateAllData; result = {result}");
                        if (result == ResponseCode.Successful)
                        {
                            Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #17; Continue Startup;");
                            InitCompleted();
                        }

                        if (result == ResponseCode.Failed)
                        {
                            Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #16; File Error;");
                            HaspFileStatus |= HaspFileStatus.FileError;
                            _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspDataFileError.Code));
                        }
                    }
                    else
                    {

                        Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #15; Version Error;");
                        // Recording the failure makes the next run of this path use the
                        // exact-match branch below, which restores from the file instead of
                        // overwriting it.
                        _parameterManager.SetValue(ParameterIDs.HaspPreviousStartupVersionValid, false, bypassCache: true, false);
                        HaspFileStatus |= HaspFileStatus.VersionError;
                        _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspCycloneVersionInvalidError.Code));
                    }
                    
                    // Cleared whatever the version outcome, as long as the serial passed.
                    Logger.Log(LogLevel.Info, "HaspFileInit; HaspFirstInitAfterInstallation - Reset;");
                    _parameterManager.SetValue(ParameterIDs.HaspFirstInitAfterInstallation, false, bypassCache: true, false);
                }
                else
                {
                    Logger.Log(LogLevel.Info, "HaspFileInit; Check EqualCycloneVersion");
                    // Requires all four components to match, revision included.
                    result = ValidateEqualCycloneVersion();
                    Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #7; HaspCycloneVersionIsValid = {HaspCycloneVersionIsValid}");
                    if (HaspCycloneVersionIsValid)
                    {
                        // Copies calibrations, parameters and counters from the file into the
                        // database, then checks that the two sides now agree.
                        result = WriteToDbAllData();
                        Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #13; WriteToDbAllData; result = {result}");
                        if (result == ResponseCode.Successful) result = ValidateAllData();
                        Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #14; ValidateAllData; result = {result}");
                        if (result == ResponseCode.Successful)
                        {
                            Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #17; Continue Startup; Restart Needed");
                            
                            // Reads the value cell of the SystemPrintCounter record directly and
                            // hands it to the printer in seconds. A stored 7200 becomes a TimeSpan
                            // of two hours.
                            var systemPrintTimeInSeconds = GetCounterMemoryAddress(CounterIDs.SystemPrintCounter);
                            double systemPrintTimeValue = Convert.ToDouble(HaspReadFileInt(systemPrintTimeInSeconds.Item1));
                            _printer.InitDbPrintTime = TimeSpan.FromSeconds(systemPrintTimeValue);
                            Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #17; Retrieve SystemPrintTime value from Hasp - {systemPrintTimeValue}; from position {systemPrintTimeInSeconds.Item1}");
                            
                            // Marks this startup as version-consistent, so the next upgrade run
                            // takes the equal-or-newer branch.
                            _parameterManager.SetValue(ParameterIDs.HaspPreviousStartupVersionValid, true, bypassCache: true, false);
                            InitCompleted();
                            // Set after InitCompleted and published by UpdateHaspStatus at the end
                            // of Initialize.
                            HaspFileStatus |= HaspFileStatus.RestartNeeded;
                        }
                        else if (result == ResponseCode.Failed)
                        {
                            Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #16; File Error;");
                            HaspFileStatus |= HaspFileStatus.FileError;
                            _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspDataFileError.Code));
                        }
                        Logger.Log(LogLevel.Info, "HaspFileInit; HaspFirstInitAfterInstallation - Reset;");
                        _parameterManager.SetValue(ParameterIDs.HaspFirstInitAfterInstallation, false, bypassCache: true, false);
                    }
                    else
                    {
                        Logger.Log(LogLevel.Info, "HaspFileInit; HaspFirstInitAfterInstallation - Reset;");
                        _parameterManager.SetValue(ParameterIDs.HaspFirstInitAfterInstallation, false, bypassCache: true, false);
                        // The file version differs from the installed one, so only a blank file is
                        // accepted and rewritten.
                        ContinueHaspCycloneVersionIsNotValidCase();
                    }
                }
            }
            else
            {
                // SerialNotFoundError or SerialMismatchError and its alert were already raised by
                // ValidatePrinterSerialNumber.
                Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #2; Serial Error;");
            }

            return result;
        }

        /// <summary>
        /// Regular startup: the serial must match and the file version must equal the installed one
        /// exactly, and then every section is compared with the database. If only counters differ,
        /// the file is rewritten from the database. Any other data difference leaves the result
        /// Failed without an error or completion. A version difference goes to the blank-file
        /// check.
        /// </summary>
        private ResponseCode InitializeNotCycloneUpgradeCase()
        {
            Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #1; Check SerialNumber;");
            ReadMemoryAddresses();
            
            var result = ValidatePrinterSerialNumber();     
            if (_isSerialMaster)
            {
                Logger.Log(LogLevel.Warn, "Master hasp inserted - Ignored");
                ValidateAllData();
                InitCompleted();
                return ResponseCode.Successful;
            }

            if (result == ResponseCode.Successful)
            {
                Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #3; Not Cyclone SW upgrade;");

                Logger.Log(LogLevel.Info, "HaspFileInit; Check EqualCycloneVersion;");
                // The return value is not kept. The branch below reads the CycloneVersionIsValid
                // bit that the call sets or clears.
                ValidateEqualCycloneVersion();
                Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #6; HaspCycloneVersionIsValid = {HaspCycloneVersionIsValid}");
                if (HaspCycloneVersionIsValid)
                {
                    // ValidateAllData repeats the serial and version checks and stops at the first
                    // failing section. Sections after it keep the bits they had before.
                    result = ValidateAllData();
                    Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #9; ValidateAllData; result = {result}");
                    if (result == ResponseCode.Successful)
                    {
                        Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #17; Continue Startup;");
                        InitCompleted();
                    }
                    else
                    {
                        Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #10; HaspAllDataIsValidExceptCounters = {HaspAllDataIsValidExceptCounters}");
                        // All four earlier bits are freshly set here only when counters were the
                        // section that failed, since the validation stops at the first failure.
                        if (HaspAllDataIsValidExceptCounters)
                        {
                            result = WriteToHaspAllData(forceUpdate: true);
                            Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #12; WriteToHaspAllData; result = {result}");
                            if (result == ResponseCode.Successful) result = ValidateAllData();
                            Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #14; ValidateAllData; result = {result}");
                            if (result == ResponseCode.Successful)
                            {
                                Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #17; Continue Startup;");
                                InitCompleted();
                            }

                            if (result == ResponseCode.Failed)
                            {
                                Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #16; File Error;");
                                HaspFileStatus |= HaspFileStatus.FileError;
                                _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspDataFileError.Code));
                            }
                        }
                        else
                        {
                            // No repair is attempted: result stays Failed and InitCompleted is not
                            // raised.
                            Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #11; Validation failed, need to choose copy method;");
                        }
                    }
                }
                else
                {
                    result = ContinueHaspCycloneVersionIsNotValidCase();
                }
            }
            else
            {
                Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #2; Serial Error;");
            }

            return result;
        }

        /// <summary>
        /// Accepts a file whose version differs from the installed one only if the cells after the
        /// serial read as zero, as in a blank or reset file. It then writes all sections from the
        /// database and validates them. A non-blank file raises the version error and records the
        /// failed startup in HaspPreviousStartupVersionValid.
        /// </summary>
        private ResponseCode ContinueHaspCycloneVersionIsNotValidCase()
        {
            var result = ValidateAllDataZeroed();
            Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #8; ValidateAllDataZeroed; result = {result == ResponseCode.Successful}");
            if (result == ResponseCode.Successful)
            {
                // forceUpdate is needed because, on a blank file, only the version bit set during
                // the rewrite is present when the data writes run.
                result = WriteToHaspAllData(forceUpdate: true);
                Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #12; WriteToHaspAllData; result = {result}");
                if (result == ResponseCode.Successful) result = ValidateAllData();
                Logger.Log(LogLevel.Info, $"HaspFileInit; BLOCK #14; ValidateAllData; result = {result}");
                if (result == ResponseCode.Successful)
                {
                    Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #17; Continue Startup;");
                    // A successful first write counts as a version-consistent startup.
                    _parameterManager.SetValue(ParameterIDs.HaspPreviousStartupVersionValid, true, bypassCache: true, false);
                    InitCompleted();
                }
                else if (result == ResponseCode.Failed)
                {
                    Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #16; File Error;");
                    HaspFileStatus |= HaspFileStatus.FileError;
                    _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspDataFileError.Code));
                }
            }
            else
            {
                Logger.Log(LogLevel.Info, "HaspFileInit; BLOCK #15; Version Error;");
                _parameterManager.SetValue(ParameterIDs.HaspPreviousStartupVersionValid, false, bypassCache: true, false);
                HaspFileStatus |= HaspFileStatus.VersionError;
                _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspCycloneVersionInvalidError.Code));
            }

            return result;
        }

        /// <summary>
        /// Debug log of the keys in file order, one line per entry.
        /// </summary>
        private void PrintDictionaries()
        {
            foreach (var calibration in CalibrationsDictionary)
            {
                Logger.Log(LogLevel.Debug, "CalibrationsDictionary; key = " + calibration.Key + ";");
            }

            foreach (var parameter in ParametersDictionary)
            {
                Logger.Log(LogLevel.Debug, "ParametersDictionary; key = " + parameter.Key + ";");
            }

            foreach (var counter in CountersDictionary)
            {
                Logger.Log(LogLevel.Debug, "CountersDictionary; key = " + counter.Key + ";");
            }
        }

        /// <summary>
        /// Logs each section boundary in decimal and hex, then calls every address getter, each of
        /// which logs the positions it computes.
        /// </summary>
        private void PrintAddresses()
        {
            Logger.Log(LogLevel.Debug, "\nMemoryAddresses:\n" + 
                                       $"   PrinterSerialNumberStartMemoryAddress:      {PrinterSerialNumberStartMemoryAddress}, (0x{Convert.ToString(PrinterSerialNumberStartMemoryAddress, 16)})\n" +  
                                       $"   PrinterSerialNumberEndMemoryAddress[0]:     {PrinterSerialNumberEndMemoryAddress[0]}, (0x{Convert.ToString(PrinterSerialNumberEndMemoryAddress[0], 16)})\n" +
                                       $"   PrinterSerialNumberEndMemoryAddress[1]:     {PrinterSerialNumberEndMemoryAddress[1]}, (0x{Convert.ToString(PrinterSerialNumberEndMemoryAddress[1], 16)})\n" +
                                       $"   CycloneVersionStartMemoryAddress:           {CycloneVersionStartMemoryAddress}, (0x{Convert.ToString(CycloneVersionStartMemoryAddress, 16)})\n" + 
                                       $"   CycloneVersionEndMemoryAddress[0]:          {CycloneVersionEndMemoryAddress[0]}, (0x{Convert.ToString(CycloneVersionEndMemoryAddress[0], 16)})\n" + 
                                       $"   CycloneVersionEndMemoryAddress[1]:          {CycloneVersionEndMemoryAddress[1]}, (0x{Convert.ToString(CycloneVersionEndMemoryAddress[1], 16)})\n" + 
                                       $"   CalibrationsStartMemoryAddress:             {CalibrationsStartMemoryAddress}, (0x{Convert.ToString(CalibrationsStartMemoryAddress, 16)})\n" + 
                                       $"   CalibrationsEndMemoryAddress[0]:            {CalibrationsEndMemoryAddress[0]}, (0x{Convert.ToString(CalibrationsEndMemoryAddress[0], 16)})\n" + 
                                       $"   CalibrationsEndMemoryAddress[1]:            {CalibrationsEndMemoryAddress[1]}, (0x{Convert.ToString(CalibrationsEndMemoryAddress[1], 16)})\n" + 
                                       $"   ParametersStartMemoryAddress:               {ParametersStartMemoryAddress}, (0x{Convert.ToString(ParametersStartMemoryAddress, 16)})\n" + 
                                       $"   ParametersEndMemoryAddress[0]:              {ParametersEndMemoryAddress[0]}, (0x{Convert.ToString(ParametersEndMemoryAddress[0], 16)})\n" + 
                                       $"   ParametersEndMemoryAddress[1]:              {ParametersEndMemoryAddress[1]}, (0x{Convert.ToString(ParametersEndMemoryAddress[1], 16)})\n" + 
                                       $"   CountersStartMemoryAddress:                 {CountersStartMemoryAddress}, (0x{Convert.ToString(CountersStartMemoryAddress, 16)})\n" + 
                                       $"   CountersEndMemoryAddress[0]:                {CountersEndMemoryAddress[0]}, (0x{Convert.ToString(CountersEndMemoryAddress[0], 16)})\n" + 
                                       $"   CountersEndMemoryAddress[1]:                {CountersEndMemoryAddress[1]}, (0x{Convert.ToString(CountersEndMemoryAddress[1], 16)})\n");

            GetPrinterSerialNumberMemoryAddress();
            GetCycloneVersionMemoryAddress();
            
            foreach (var calibration in CalibrationsDictionary)
            {
                GetCalibrationMemoryAddress(calibration.Value.CalName);
            }
            
            foreach (var parameter in ParametersDictionary)
            {
                GetParameterMemoryAddress(parameter.Value.ParameterIDs);
            }
            
            foreach (var counter in CountersDictionary)
            {
                GetCounterMemoryAddress(counter.Value.CounterIDs);
            }
        }

        /// <summary>
        /// Raises a property-changed notification named InitCompleted the first time it is called
        /// and does nothing afterwards. The startup paths call it once the file and database are
        /// reconciled.
        /// </summary>
        public void InitCompleted()
        {
            if (_runOnce)
            {
                _runOnce = false;
                Logger.Log(LogLevel.Debug, "Raise event - InitCompleted;");
                NotifyPropertyChanged(nameof(InitCompleted), nameof(InitCompleted));
            }
        }

        /// <summary>
        /// Copies the current bits into the shared IHaspStatus object. Initialize calls it once at
        /// its end.
        /// </summary>
        public void UpdateHaspStatus()
        {
            HaspStatus.HaspCycloneVersionIsValid = HaspCycloneVersionIsValid;
            HaspStatus.HaspAllDataIsValid = HaspAllDataIsValid;
            HaspStatus.HaspVersionError = HaspVersionError;
            HaspStatus.HaspFileError = HaspFileError;
            HaspStatus.HaspSerialNotFoundError = HaspSerialNotFoundError;
            HaspStatus.HaspSerialMismatchError = HaspSerialMismatchError;
            HaspStatus.RestartNeeded = RestartNeeded;
        }

        /// <summary>
        /// Copies each print head's serial from the printer into database parameters after a
        /// restore. Heads fill the last of the three parameters, because offset = 3 − heads: with
        /// two heads, head 0 goes to Db1 and head 1 to Db2, and Db0 is untouched.
        /// </summary>
        private ResponseCode UpdatePrintheadSerial()
        {
            Logger.Log(LogLevel.Debug, "UpdatePrintheadSerial - Start");
            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }
            
            var result = ResponseCode.Successful;

            if (_printer.HeadSerialNumber != null)
            {
                var psnParams = new ParameterIDs[] { ParameterIDs.PrintheadSerialNumberForDb0,
                                                    ParameterIDs.PrintheadSerialNumberForDb1,
                                                    ParameterIDs.PrintheadSerialNumberForDb2 };

                // More heads than parameters cannot be mapped, so nothing is written and the step
                // fails.
                if (_numHeads > psnParams.Length)
                {
                    Logger.Log(LogLevel.Error, $"Error: number of Heads ({_numHeads}) is greater than maximum supported DB parameters ({psnParams.Length})");
                    result = ResponseCode.Failed;
                }
                else
                {
                    var offset = psnParams.Length - _numHeads;
                    for (var s = 0; s < _numHeads; s++)
                        _parameterManager.SetValue(psnParams[s + offset], _printer.HeadSerialNumber[s].SerialNumbers, bypassCache: true, false);
                }
            }
            else
            {
                Logger.Log(LogLevel.Error, "HeadSerialNumber is null");
                // A missing serial list fails on hardware but is accepted in simulation.
                result = _isSimulated ? ResponseCode.Successful : ResponseCode.Failed;
            }
            Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful UpdatePrintheadSerial;" : "Failed UpdatePrintheadSerial;");
            return result;
        }

        /// <summary>
        /// Builds twelve calibration entries from the first SingleDrop calibration record: six from
        /// PrintHeadVppArr and six from PrintheadDropWeightArr. The fifth and sixth of each come
        /// from the array only when its length equals MaxChannelsNum, otherwise from the configured
        /// default. With no SingleDrop record the list stays empty and the method throws.
        /// </summary>
        private void InitCalibrationsDictionary()
        {
            var calibrations = _parameterManager.GetCalibrations(true);
            CalibrationsDictionary = new List<KeyValuePair<string, ICalibrationValue>>();

            foreach (var c in calibrations)
            {
                if (c.Name == nameof(PrintModeTypes.SingleDrop))
                {
                    CalibrationsDictionary.Add(new KeyValuePair<string, ICalibrationValue>(CalibrationDataType.DensitometerCalBlackX.ToString(),   new Services.Models.CalibrationValue(CalibrationDataType.DensitometerCalBlackX, c.PrintHeadVppArr[0])));
                    CalibrationsDictionary.Add(new KeyValuePair<string, ICalibrationValue>(CalibrationDataType.DensitometerCalBlackY.ToString(),   new Services.Models.CalibrationValue(CalibrationDataType.DensitometerCalBlackY, c.PrintHeadVppArr[1])));
                    CalibrationsDictionary.Add(new KeyValuePair<string, ICalibrationValue>(CalibrationDataType.DensitometerCalWhiteX.ToString(),   new Services.Models.CalibrationValue(CalibrationDataType.DensitometerCalWhiteX, c.PrintHeadVppArr[2])));
                    CalibrationsDictionary.Add(new KeyValuePair<string, ICalibrationValue>(CalibrationDataType.DensitometerCalWhiteY.ToString(),   new Services.Models.CalibrationValue(CalibrationDataType.DensitometerCalWhiteY, c.PrintHeadVppArr[3])));
                    // The default is used for shorter arrays, so the list length, and with it the
                    // section span, stays twelve.
                    CalibrationsDictionary.Add(new KeyValuePair<string, ICalibrationValue>(CalibrationDataType.DensitometerCalWhiteZ.ToString(),   new Services.Models.CalibrationValue(CalibrationDataType.DensitometerCalWhiteZ, c.PrintHeadVppArr.Length == _machineConfiguration.MaxChannelsNum ? c.PrintHeadVppArr[4] : _machineConfiguration.DefaultPrintHeadVpp)));
                    CalibrationsDictionary.Add(new KeyValuePair<string, ICalibrationValue>(CalibrationDataType.DensitometerCalSum.ToString(),         new Services.Models.CalibrationValue(CalibrationDataType.DensitometerCalSum, c.PrintHeadVppArr.Length == _machineConfiguration.MaxChannelsNum ? c.PrintHeadVppArr[5] : _machineConfiguration.DefaultPrintHeadVpp)));
                    CalibrationsDictionary.Add(new KeyValuePair<string, ICalibrationValue>(CalibrationDataType.PrintHeadDropWeight0.ToString(),      new Services.Models.CalibrationValue(CalibrationDataType.PrintHeadDropWeight0, c.PrintheadDropWeightArr[0])));
                    CalibrationsDictionary.Add(new KeyValuePair<string, ICalibrationValue>(CalibrationDataType.PrintHeadDropWeight1.ToString(),      new Services.Models.CalibrationValue(CalibrationDataType.PrintHeadDropWeight1, c.PrintheadDropWeightArr[1])));
                    CalibrationsDictionary.Add(new KeyValuePair<string, ICalibrationValue>(CalibrationDataType.PrintHeadDropWeight2.ToString(),      new Services.Models.CalibrationValue(CalibrationDataType.PrintHeadDropWeight2, c.PrintheadDropWeightArr[2])));
                    CalibrationsDictionary.Add(new KeyValuePair<string, ICalibrationValue>(CalibrationDataType.PrintHeadDropWeight3.ToString(),      new Services.Models.CalibrationValue(CalibrationDataType.PrintHeadDropWeight3, c.PrintheadDropWeightArr[3])));
                    CalibrationsDictionary.Add(new KeyValuePair<string, ICalibrationValue>(CalibrationDataType.PrintHeadDropWeight4.ToString(),      new Services.Models.CalibrationValue(CalibrationDataType.PrintHeadDropWeight4, c.PrintheadDropWeightArr.Length == _machineConfiguration.MaxChannelsNum ? c.PrintheadDropWeightArr[4] : _machineConfiguration.DefaultDropWeight)));
                    CalibrationsDictionary.Add(new KeyValuePair<string, ICalibrationValue>(CalibrationDataType.PrintHeadDropWeight5.ToString(),      new Services.Models.CalibrationValue(CalibrationDataType.PrintHeadDropWeight5, c.PrintheadDropWeightArr.Length == _machineConfiguration.MaxChannelsNum ? c.PrintheadDropWeightArr[5] : _machineConfiguration.DefaultDropWeight)));
                    break;
                }
            }

            // Thrown rather than returned, so a missing SingleDrop record stops construction and
            // any later rebuild.
            if (CalibrationsDictionary.Count == 0) throw new ArgumentException("CalibrationsDictionary empty");

            // The ordinal sort fixes file order. For these keys the densitometer entries come
            // first as BlackX, BlackY, Sum, WhiteX, WhiteY, WhiteZ (B < S < W), then
            // PrintHeadDropWeight0 to 5, so DensitometerCalSum sits at index 2.
            CalibrationsDictionary.Sort(delegate(KeyValuePair<string, ICalibrationValue> obj1,
                KeyValuePair<string, ICalibrationValue> obj2)
            {
                return String.Compare(obj1.Key, obj2.Key, StringComparison.Ordinal);
            });
        }

        /// <summary>
        /// Keyed by parameter name, taken from the set the manager returns for backup. The sort
        /// below gives each name a fixed file slot.
        /// </summary>
        private void InitParametersDictionary()
        {
            var parameters = _parameterManager.GetParametersBackupToHasp();
            ParametersDictionary = new List<KeyValuePair<string, IParameter>>();

            foreach (var p in parameters)
            {
                ParametersDictionary.Add(new KeyValuePair<string, IParameter>(p.Name, p));
            }

            // An empty list would give a zero-length section, so it is rejected here.
            if (ParametersDictionary.Count == 0) throw new ArgumentException("ParametersDictionary empty");
            
            ParametersDictionary.Sort(delegate(KeyValuePair<string, IParameter> obj1,
                KeyValuePair<string, IParameter> obj2)
            {
                return String.Compare(obj1.Key, obj2.Key, StringComparison.Ordinal);
            });
        }
        
        /// <summary>
        /// Keyed by counter name and sorted the same way. Each entry owns one 20-byte record.
        /// </summary>
        private void InitCountersDictionary()
        {
            var counters = _parameterManager.GetCounters();
            CountersDictionary = new List<KeyValuePair<string, ICounter>>();

            foreach (var c in counters)
            {
                CountersDictionary.Add(new KeyValuePair<string, ICounter>(c.Name, c));
            }

            if (CountersDictionary.Count == 0) throw new ArgumentException("CountersDictionary empty");
            
            CountersDictionary.Sort(delegate(KeyValuePair<string, ICounter> obj1,
                KeyValuePair<string, ICounter> obj2)
            {
                return String.Compare(obj1.Key, obj2.Key, StringComparison.Ordinal);
            });
        }
        
        /// <summary>
        /// Writes zero into every 4-byte cell from startAddress to the end of the file and stops at
        /// the first failed write. The do/while writes the first cell before it checks the bound.
        /// With a 128-byte file and start 8, cells 8, 12, … 124 are cleared: 30 writes.
        /// </summary>
        public ResponseCode ResetFile(int startAddress)
        {
            lock (_haspLock)
            {
                Logger.Log(LogLevel.Debug, "ResetFile - Start;");
                if (_isSerialMaster)
                {
                    Logger.Log(LogLevel.Warn, "Master hasp inserted - Ignored");
                    return ResponseCode.Successful;
                }

                // The master check comes first, so a master serial is left intact even in
                // simulation.
                if (_isSimulated && !_enableHaspInSimulation)
                {
                    Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                    return ResponseCode.Successful;
                }
            
                int fileWriteStartPosition = startAddress;
                ResponseCode result;
                
                do
                {
                    result = HaspWriteFileInt(fileWriteStartPosition, 0) ? ResponseCode.Successful : ResponseCode.Failed;
                    fileWriteStartPosition += 4;
                } while (result == ResponseCode.Successful && fileWriteStartPosition < HaspRWFileSize);
            
                Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful ResetFile;" : "Failed ResetFile;");
                return result;
            }
        }
        
        /// <summary>
        /// Clears the four section validity bits and zeroes the file from the first serial
        /// delimiter onward, keeping the two serial cells. Afterwards there are no delimiters, so
        /// ReadMemoryAddresses cannot find the sections, and the blank-file check in
        /// ContinueHaspCycloneVersionIsNotValidCase will pass.
        /// </summary>
        public ResponseCode ResetFileWithoutPrinterSerialNumber()
        {
            lock (_haspLock)
            {
                Logger.Log(LogLevel.Debug, "ResetFileWithoutPrinterSerialNumber - Start;");
   
                // With these bits cleared, the per-item writes are refused until a forced rewrite
                // or a successful validation sets them again.
                HaspFileStatus &= ~HaspFileStatus.CycloneVersionIsValid;
                HaspFileStatus &= ~HaspFileStatus.CalibrationsAreValid;
                HaspFileStatus &= ~HaspFileStatus.ParametersAreValid;
                HaspFileStatus &= ~HaspFileStatus.CountersAreValid;
                
                // The address must come from a computed or read layout: in a standard layout this
                // is 8, right after the two serial cells.
                var result = ResetFile(PrinterSerialNumberEndMemoryAddress[0]);

                Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful ResetFileWithoutPrinterSerialNumber;" : "Failed ResetFileWithoutPrinterSerialNumber;");
                return result;
            }
        }

        /// <summary>
        /// These overloads tell callers whether a change belongs in the file: only SingleDrop
        /// calibrations, and parameters or counters whose names are in the backup lists. All three
        /// answer false for a master serial.
        /// </summary>
        public bool IsBackupToHasp(string calibrationMode) => _isSerialMaster ? false : calibrationMode == nameof(PrintModeTypes.SingleDrop);
        public bool IsBackupToHasp(ParameterIDs parameter) => _isSerialMaster ? false : ParametersDictionary.Exists(i => i.Key == parameter.ToString());
        public bool IsBackupToHasp(CounterIDs parameter) => _isSerialMaster ? false : CountersDictionary.Exists(i => i.Key == parameter.ToString());
        /// <summary>
        /// Scans 4-byte cells from the given position for two consecutive delimiter cells and
        /// returns the address of the first. With start 0 and delimiters at 8 and 12, the loop
        /// reads the pairs (0,4), (4,8) and (8,12); it stops after the third with currentPos at 12,
        /// and the step back gives 8. It returns null on a read failure or when the end of the file
        /// is reached without a pair.
        /// </summary>
        private int? ReadNextDelimiterPosition(int startFilePosition)
        {
            int currentPos = startFilePosition;
            int nextPos = startFilePosition + 4;
            int? currentDelimiter = null;
            int? nextDelimiter = null;
            ResponseCode result;

            do
            {
                currentDelimiter = HaspReadFileInt(currentPos);
                result = currentDelimiter != null ? ResponseCode.Successful : ResponseCode.Failed;
                if (result == ResponseCode.Successful)
                {
                    nextDelimiter = HaspReadFileInt(nextPos);
                    result = nextDelimiter != null ? ResponseCode.Successful : ResponseCode.Failed;
                }
                currentPos += 4;
                nextPos += 4;
            } while (result == ResponseCode.Successful
                     && (currentDelimiter != HaspDelimiterValue || nextDelimiter != HaspDelimiterValue)
                     && nextPos < HaspRWFileSize);

            // The loop advanced once past the matching pair, so stepping back four bytes gives the
            // first delimiter's address.
            if (result == ResponseCode.Successful && currentDelimiter == HaspDelimiterValue && nextDelimiter == HaspDelimiterValue)
            {
                currentPos -= 4;
                return currentPos;
            }

            return null;
        }
        
        /// <summary>
        /// Computes the layout a freshly written file will have, with sections packed back to back.
        /// With twelve calibrations and P parameters: serial at 0–7, delimiters at 8 and 12,
        /// version at 16–31, delimiters at 32 and 36, calibrations at 40–87, delimiters at 88 and
        /// 92, parameters from 96 over 4·P bytes, two delimiters, then counters from 104+4·P at 20
        /// bytes each.
        /// </summary>
        public ResponseCode InitMemoryAddresses()
        {       
            Logger.Log(LogLevel.Debug, "InitMemoryAddresses - Start;");  

            PrinterSerialNumberStartMemoryAddress  = StartAddress;
            PrinterSerialNumberEndMemoryAddress[0] = PrinterSerialNumberStartMemoryAddress + SerialVariables * SerialBytes;
            PrinterSerialNumberEndMemoryAddress[1] = PrinterSerialNumberEndMemoryAddress[0] + DelimiterBytes;
            
            CycloneVersionStartMemoryAddress = PrinterSerialNumberEndMemoryAddress[1] + DelimiterBytes;
            CycloneVersionEndMemoryAddress[0] = CycloneVersionStartMemoryAddress + VersionVariables * VersionBytes;
            CycloneVersionEndMemoryAddress[1] = CycloneVersionEndMemoryAddress[0] + DelimiterBytes;
            
            CalibrationsStartMemoryAddress  = CycloneVersionEndMemoryAddress[1] + DelimiterBytes;
            CalibrationsEndMemoryAddress[0] = CalibrationsStartMemoryAddress + CalibrationsVariables * CalibrationBytes;
            CalibrationsEndMemoryAddress[1] = CalibrationsEndMemoryAddress[0] + DelimiterBytes;
            
            ParametersStartMemoryAddress  = CalibrationsEndMemoryAddress[1] + DelimiterBytes;
            ParametersEndMemoryAddress[0] = ParametersStartMemoryAddress + ParametersVariables * ParameterBytes;
            ParametersEndMemoryAddress[1] = ParametersEndMemoryAddress[0] + DelimiterBytes;
            
            CountersStartMemoryAddress  = ParametersEndMemoryAddress[1] + DelimiterBytes;
            // A default CounterBytes instance supplies the 20-byte record size, since the struct
            // only holds constants.
            CountersEndMemoryAddress[0] = CountersStartMemoryAddress + CountersVariables * new CounterBytes().TotalBytes;
            CountersEndMemoryAddress[1] = CountersEndMemoryAddress[0] + DelimiterBytes;

            // Built from the same counts the check uses, so it succeeds and sets all four readable
            // bits.
            var result = ValidateMemoryAddresses();

            Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful InitMemoryAddresses;" : "Failed InitMemoryAddresses;");
            return result;
        }
        
        /// <summary>
        /// Writes the delimiter pairs at the computed boundaries in file order and stops at the
        /// first failure. Without them, a later ReadMemoryAddresses could not find the sections.
        /// </summary>
        private ResponseCode WriteMemoryAddresses()
        {
            lock (_haspLock)
            {
                Logger.Log(LogLevel.Debug, "WriteMemoryAddresses - Start;");
            
                var result =  HaspWriteFileInt(PrinterSerialNumberEndMemoryAddress[0], HaspDelimiterValue) ? ResponseCode.Successful : ResponseCode.Failed;  
                if (result == ResponseCode.Successful) result = HaspWriteFileInt(PrinterSerialNumberEndMemoryAddress[1], HaspDelimiterValue) ? ResponseCode.Successful : ResponseCode.Failed;
                if (result == ResponseCode.Successful) result = HaspWriteFileInt(CycloneVersionEndMemoryAddress[0], HaspDelimiterValue) ? ResponseCode.Successful : ResponseCode.Failed; 
                if (result == ResponseCode.Successful) result = HaspWriteFileInt(CycloneVersionEndMemoryAddress[1], HaspDelimiterValue) ? ResponseCode.Successful : ResponseCode.Failed; 
                if (result == ResponseCode.Successful) result = HaspWriteFileInt(CalibrationsEndMemoryAddress[0], HaspDelimiterValue) ? ResponseCode.Successful : ResponseCode.Failed; 
                if (result == ResponseCode.Successful) result = HaspWriteFileInt(CalibrationsEndMemoryAddress[1], HaspDelimiterValue) ? ResponseCode.Successful : ResponseCode.Failed; 
                if (result == ResponseCode.Successful) result = HaspWriteFileInt(ParametersEndMemoryAddress[0], HaspDelimiterValue) ? ResponseCode.Successful : ResponseCode.Failed;     
                if (result == ResponseCode.Successful) result = HaspWriteFileInt(ParametersEndMemoryAddress[1], HaspDelimiterValue) ? ResponseCode.Successful : ResponseCode.Failed; 
                if (result == ResponseCode.Successful) result = HaspWriteFileInt(CountersEndMemoryAddress[0], HaspDelimiterValue) ? ResponseCode.Successful : ResponseCode.Failed;   
                if (result == ResponseCode.Successful) result = HaspWriteFileInt(CountersEndMemoryAddress[1], HaspDelimiterValue) ? ResponseCode.Successful : ResponseCode.Failed;
            
                Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful WriteMemoryAddresses;" : "Failed WriteMemoryAddresses;");
                return result;
            }
        }

        /// <summary>
        /// Recovers the layout of an existing file by chaining delimiter scans. Each section starts
        /// eight bytes after the previous section's first delimiter. A scan that finds nothing
        /// leaves every later address as it was, and the span checks in ValidateMemoryAddresses
        /// then mark those sections unreadable.
        /// </summary>
        private ResponseCode ReadMemoryAddresses()
        {       
            int? delimiterPosition = null;
            int? nextDelimiterPosition = null;
            int? nextNextDelimiterPosition = null;
            int? nextNextNextDelimiterPosition = null;
            int? nextNextNextNextDelimiterPosition = null;
            
            PrinterSerialNumberStartMemoryAddress = StartAddress;
            // The first delimiter pair ends the serial section, which the span check expects to be
            // eight bytes long.
            delimiterPosition = ReadNextDelimiterPosition(PrinterSerialNumberStartMemoryAddress);
            if (delimiterPosition != null)
            {
                PrinterSerialNumberEndMemoryAddress[0] = delimiterPosition.GetValueOrDefault();
                PrinterSerialNumberEndMemoryAddress[1] = PrinterSerialNumberEndMemoryAddress[0] + DelimiterBytes;
            
                CycloneVersionStartMemoryAddress = PrinterSerialNumberEndMemoryAddress[1] + DelimiterBytes;
                // Scanning starts after the second delimiter of the previous pair, so that pair is
                // not found again.
                nextDelimiterPosition = ReadNextDelimiterPosition(CycloneVersionStartMemoryAddress);
            }
            
            if (nextDelimiterPosition != null)
            {
                CycloneVersionEndMemoryAddress[0] = nextDelimiterPosition.GetValueOrDefault();
                CycloneVersionEndMemoryAddress[1] = CycloneVersionEndMemoryAddress[0] + DelimiterBytes;
            
                CalibrationsStartMemoryAddress = CycloneVersionEndMemoryAddress[1] + DelimiterBytes;
                nextNextDelimiterPosition = ReadNextDelimiterPosition(CalibrationsStartMemoryAddress);
            }
 
            if (nextNextDelimiterPosition != null)
            {
                CalibrationsEndMemoryAddress[0] = nextNextDelimiterPosition.GetValueOrDefault();
                CalibrationsEndMemoryAddress[1] = CalibrationsEndMemoryAddress[0] + DelimiterBytes;
                
                ParametersStartMemoryAddress = CalibrationsEndMemoryAddress[1] + DelimiterBytes;
                nextNextNextDelimiterPosition = ReadNextDelimiterPosition(ParametersStartMemoryAddress);
            }
            
            if (nextNextNextDelimiterPosition != null)
            {
                ParametersEndMemoryAddress[0] = nextNextNextDelimiterPosition.GetValueOrDefault();
                ParametersEndMemoryAddress[1] = ParametersEndMemoryAddress[0] + DelimiterBytes;
            
                CountersStartMemoryAddress = ParametersEndMemoryAddress[1] + DelimiterBytes;
                nextNextNextNextDelimiterPosition = ReadNextDelimiterPosition(CountersStartMemoryAddress);
            }
            
            if (nextNextNextNextDelimiterPosition != null)
            {
                CountersEndMemoryAddress[0] = nextNextNextNextDelimiterPosition.GetValueOrDefault();
                CountersEndMemoryAddress[1] = CountersEndMemoryAddress[0] + DelimiterBytes;
            }

            // Both callers discard this result; they rely on the readable bits it sets.
            var result = ValidateMemoryAddresses();
            
            Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful ReadMemoryAddresses;" : "Failed ReadMemoryAddresses;");
            return result;
        }
        
        /// <summary>
        /// Logs the boundaries, then compares each section's measured span with count × item size
        /// and records the result in the readable bits. For twelve calibrations the span must be 48
        /// bytes, so a file written when the list had eleven entries (44 bytes) makes calibrations
        /// unreadable and every later calibration validation fail.
        /// </summary>
        private ResponseCode ValidateMemoryAddresses()
        {
            Logger.Log(LogLevel.Debug, "\nMemoryAddresses:\n" + 
                                       $"   PrinterSerialNumberStartMemoryAddress:      {PrinterSerialNumberStartMemoryAddress}, (0x{Convert.ToString(PrinterSerialNumberStartMemoryAddress, 16)})\n" +  
                                       $"   PrinterSerialNumberEndMemoryAddress[0]:     {PrinterSerialNumberEndMemoryAddress[0]}, (0x{Convert.ToString(PrinterSerialNumberEndMemoryAddress[0], 16)})\n" +
                                       $"   PrinterSerialNumberEndMemoryAddress[1]:     {PrinterSerialNumberEndMemoryAddress[1]}, (0x{Convert.ToString(PrinterSerialNumberEndMemoryAddress[1], 16)})\n" +
                                       $"   CycloneVersionStartMemoryAddress:           {CycloneVersionStartMemoryAddress}, (0x{Convert.ToString(CycloneVersionStartMemoryAddress, 16)})\n" + 
                                       $"   CycloneVersionEndMemoryAddress[0]:          {CycloneVersionEndMemoryAddress[0]}, (0x{Convert.ToString(CycloneVersionEndMemoryAddress[0], 16)})\n" + 
                                       $"   CycloneVersionEndMemoryAddress[1]:          {CycloneVersionEndMemoryAddress[1]}, (0x{Convert.ToString(CycloneVersionEndMemoryAddress[1], 16)})\n" + 
                                       $"   CalibrationsStartMemoryAddress:             {CalibrationsStartMemoryAddress}, (0x{Convert.ToString(CalibrationsStartMemoryAddress, 16)})\n" + 
                                       $"   CalibrationsEndMemoryAddress[0]:            {CalibrationsEndMemoryAddress[0]}, (0x{Convert.ToString(CalibrationsEndMemoryAddress[0], 16)})\n" + 
                                       $"   CalibrationsEndMemoryAddress[1]:            {CalibrationsEndMemoryAddress[1]}, (0x{Convert.ToString(CalibrationsEndMemoryAddress[1], 16)})\n" + 
                                       $"   ParametersStartMemoryAddress:               {ParametersStartMemoryAddress}, (0x{Convert.ToString(ParametersStartMemoryAddress, 16)})\n" + 
                                       $"   ParametersEndMemoryAddress[0]:              {ParametersEndMemoryAddress[0]}, (0x{Convert.ToString(ParametersEndMemoryAddress[0], 16)})\n" + 
                                       $"   ParametersEndMemoryAddress[1]:              {ParametersEndMemoryAddress[1]}, (0x{Convert.ToString(ParametersEndMemoryAddress[1], 16)})\n" + 
                                       $"   CountersStartMemoryAddress:                 {CountersStartMemoryAddress}, (0x{Convert.ToString(CountersStartMemoryAddress, 16)})\n" + 
                                       $"   CountersEndMemoryAddress[0]:                {CountersEndMemoryAddress[0]}, (0x{Convert.ToString(CountersEndMemoryAddress[0], 16)})\n" + 
                                       $"   CountersEndMemoryAddress[1]:                {CountersEndMemoryAddress[1]}, (0x{Convert.ToString(CountersEndMemoryAddress[1], 16)})\n");
            
            // PrinterSerialNumber
            var printerSerialNumberIsValid = PrinterSerialNumberEndMemoryAddress[0] - PrinterSerialNumberStartMemoryAddress == SerialVariables * SerialBytes;
            Logger.Log(LogLevel.Debug, $"PrinterSerialNumber - MemoryAddress is valid = {printerSerialNumberIsValid}");

            // CycloneVersion
            var cycloneVersionIsReadable = CycloneVersionEndMemoryAddress[0] - CycloneVersionStartMemoryAddress == VersionVariables * VersionBytes;
            // Bits are set or cleared each time, so a layout read after a rewrite replaces older
            // results.
            if (cycloneVersionIsReadable) HaspFileStatus |= HaspFileStatus.CycloneVersionIsReadable;
            else HaspFileStatus &= ~HaspFileStatus.CycloneVersionIsReadable;
            Logger.Log(LogLevel.Debug, $"CycloneVersion - MemoryAddress is valid = {cycloneVersionIsReadable}");

            // Calibrations
            var calibrationsAreReadable = CalibrationsEndMemoryAddress[0] - CalibrationsStartMemoryAddress == CalibrationsVariables * CalibrationBytes;
            if (calibrationsAreReadable) HaspFileStatus |= HaspFileStatus.CalibrationsAreReadable;
            else HaspFileStatus &= ~HaspFileStatus.CalibrationsAreReadable;
            Logger.Log(LogLevel.Debug, $"Calibrations - MemoryAddress is valid = {calibrationsAreReadable}");
            
            // Parameters
            var parametersAreReadable = ParametersEndMemoryAddress[0] - ParametersStartMemoryAddress == ParametersVariables * ParameterBytes;
            if (parametersAreReadable) HaspFileStatus |= HaspFileStatus.ParametersAreReadable;
            else HaspFileStatus &= ~HaspFileStatus.ParametersAreReadable;
            Logger.Log(LogLevel.Debug, $"Parameters - MemoryAddress is valid = {parametersAreReadable}");
            
            // Counters
            var countersAreReadable = CountersEndMemoryAddress[0] - CountersStartMemoryAddress == CountersVariables * new CounterBytes().TotalBytes;
            if (countersAreReadable) HaspFileStatus |= HaspFileStatus.CountersAreReadable;
            else HaspFileStatus &= ~HaspFileStatus.CountersAreReadable;
            Logger.Log(LogLevel.Debug, $"Counters - MemoryAddress is valid = {countersAreReadable}");
            
            // Successful only when all five spans match, including the serial one, which has no
            // bit of its own.
            return printerSerialNumberIsValid && cycloneVersionIsReadable && calibrationsAreReadable && parametersAreReadable && countersAreReadable ? ResponseCode.Successful : ResponseCode.Failed;
        }

        /// <summary>
        /// Returns the serial start when both serial cells lie inside the file, and -1 otherwise. A
        /// -1 start, meaning no layout has been set, also gives -1.
        /// </summary>
        private int GetPrinterSerialNumberMemoryAddress()
        {
            var start = PrinterSerialNumberStartMemoryAddress;
            var length = SerialVariables * SerialBytes;
            
            // The cast lets the subtraction go negative for a file shorter than the section, so
            // the check fails instead of wrapping around.
            if (start != -1 && start <= (int)HaspRWFileSize - length)
            {
                Logger.Log(LogLevel.Debug, $"Memory Address of printerSerial is {PrinterSerialNumberStartMemoryAddress}, (0x{Convert.ToString(PrinterSerialNumberStartMemoryAddress, 16)})");
                
                return start;
            }
            
            Logger.Log(LogLevel.Error, "Invalid hasp file position");
            return -1;
        }

        /// <summary>
        /// Returns the four component addresses, 4 bytes apart: 16, 20, 24 and 28 in a computed
        /// layout. All four are -1 when the section start is unset or the 16 bytes would run past
        /// the end of the file.
        /// </summary>
        private Tuple<int, int, int, int> GetCycloneVersionMemoryAddress()
        {
            var start = CycloneVersionStartMemoryAddress;
            var length = VersionVariables * VersionBytes;
            
            if (start != -1 && start <= (int)HaspRWFileSize - length)
            {
                var major = start;
                var minor = major + VersionBytes;   
                var build = minor + VersionBytes;   
                var revision = build + VersionBytes;
                 
                Logger.Log(LogLevel.Debug, $"Memory Address of cycloneVersion (major) is {major}, (0x{Convert.ToString(major, 16)})");
                Logger.Log(LogLevel.Debug, $"Memory Address of cycloneVersion (minor) is {minor}, (0x{Convert.ToString(minor, 16)})");
                Logger.Log(LogLevel.Debug, $"Memory Address of cycloneVersion (build) is {build}, (0x{Convert.ToString(build, 16)})");
                Logger.Log(LogLevel.Debug, $"Memory Address of cycloneVersion (revision) is {revision}, (0x{Convert.ToString(revision, 16)})");
                
                return new Tuple<int, int, int, int>(major, minor, build, revision);
            }
            
            Logger.Log(LogLevel.Error, "Invalid hasp file position");
            return new Tuple<int, int, int, int>(-1, -1, -1, -1);
        }

        /// <summary>
        /// Address = start + index × 4, where index is the entry's position in the sorted list.
        /// DensitometerCalSum at index 2 with start 40 gives 48. It returns -1 when the name is not
        /// in the list or the cell would pass the end of the file.
        /// </summary>
        private int GetCalibrationMemoryAddress(CalibrationDataType calibrationDataType)
        {
            var start = CalibrationsStartMemoryAddress;
            var index = CalibrationsDictionary.FindIndex(i => i.Key == calibrationDataType.ToString());
            var length = CalibrationBytes;
            var totalPosition = index * length + start;
            
            if (index != -1 && totalPosition <= (int)HaspRWFileSize - length)
            {
                Logger.Log(LogLevel.Debug, $"Memory Address of calibration {calibrationDataType} is {totalPosition}, (0x{Convert.ToString(totalPosition, 16)})");
                
                return totalPosition;
            }
            
            Logger.Log(LogLevel.Error, "Invalid hasp file position");
            return -1;
        }
        
        /// <summary>
        /// Same rule for parameters: the tenth parameter (index 9) in a section starting at 96
        /// lives at 132.
        /// </summary>
        private int GetParameterMemoryAddress(ParameterIDs parameter)
        {
            var start = ParametersStartMemoryAddress;
            var index = ParametersDictionary.FindIndex(i => i.Key == parameter.ToString());
            var length = ParameterBytes;
            var totalPosition = index * length + start;
            
            if (index != -1 && totalPosition <= (int)HaspRWFileSize - length)
            {
                Logger.Log(LogLevel.Debug, $"Memory Address of parameter {parameter} is {totalPosition}, (0x{Convert.ToString(totalPosition, 16)})");

                return totalPosition;
            }
            
            Logger.Log(LogLevel.Error, "Invalid hasp file position");
            return -1;
        }
        
        /// <summary>
        /// The counter at index 1 with section start S has its value at S+20, last system-on time
        /// at S+24, last print time at S+28 and last-updated ticks at S+32.
        /// </summary>
        private Tuple<int, int, int, int> GetCounterMemoryAddress(CounterIDs counter)
        {
            var start = CountersStartMemoryAddress;
            var index = CountersDictionary.FindIndex(i => i.Key == counter.ToString());
            var length = new CounterBytes().TotalBytes;
            var totalPosition = index * length + start;
            
            // The whole 20-byte record must fit before the end of the file, not just its first
            // cell.
            if (index != -1 && totalPosition <= (int)HaspRWFileSize - length)
            {
                var value = totalPosition;
                var lastSystemOnTime = value + new CounterBytes().ValueBytes;
                var lastPrintTime = lastSystemOnTime + new CounterBytes().LastSystemOnTimeBytes;
                var lastUpdatedTime = lastPrintTime + new CounterBytes().LastPrintTimeBytes;
                
                Logger.Log(LogLevel.Debug, $"Memory Address of counter {counter} (value) is {value}, (0x{Convert.ToString(value, 16)})");
                Logger.Log(LogLevel.Debug, $"Memory Address of counter {counter} (lastSystemOnTime) is {lastSystemOnTime}, (0x{Convert.ToString(lastSystemOnTime, 16)})");
                Logger.Log(LogLevel.Debug, $"Memory Address of counter {counter} (lastPrintTime) is {lastPrintTime}, (0x{Convert.ToString(lastPrintTime, 16)})");
                Logger.Log(LogLevel.Debug, $"Memory Address of counter {counter} (lastUpdatedTime) is {lastUpdatedTime}, (0x{Convert.ToString(lastUpdatedTime, 16)})");
                
                return new Tuple<int, int, int, int>(value, lastSystemOnTime, lastPrintTime, lastUpdatedTime);
            }
            
            Logger.Log(LogLevel.Error, "Invalid hasp file position");
            return new Tuple<int, int, int, int>(-1, -1, -1, -1);
        }

        /// <summary>
        /// Reads the serial from the file, decides whether it is the master serial, and compares it
        /// with the database serial, whose number is padded to four digits (42 becomes "0042").
        /// Past the simulation shortcut, exactly one of the valid, not-found or mismatch bits ends
        /// up set, with its alert. When the database number is zero, the file serial is copied into
        /// the database instead of compared.
        /// </summary>
        public ResponseCode ValidatePrinterSerialNumber()
        {                 
            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }
            
            Logger.Log(LogLevel.Info, "ValidatePrinterSerialNumber - start");
            
            var (readResult, serial) = ReadFromHaspPrinterSerialNumber();
            
            // Is serial master?
            _isSerialMaster = serial != null && serial == MasterSerial;
            
            // IsProductionLine follows the master serial only while the wizard bypass is on.
            HaspStatus.IsProductionLine = HaspStatus.BypassWizards && _isSerialMaster;

            // Cleared first so that only the branch taken below decides the outcome bit.
            HaspFileStatus &= ~HaspFileStatus.PrinterSerialNumberIsValid;
            HaspFileStatus &= ~HaspFileStatus.SerialNotFoundError;
            HaspFileStatus &= ~HaspFileStatus.SerialMismatchError;
            
            var serialEncodedFirstPart = "";
            var serialEncodedSecondPart = "";

            // A 4-character serial, from a single-part file or the master value, is all number
            // part. An 8-character one splits into a 4-character prefix and a 4-character number.
            // Any other length, such as the "0" left by a failed read, leaves both parts empty.
            if (serial.Length == 4) 
            {
                serialEncodedFirstPart = "";
                serialEncodedSecondPart = serial.Substring(0, SerialBytes);
            }
            else if (serial.Length == 8)
            {
                serialEncodedFirstPart = serial.Substring(0, SerialBytes);
                serialEncodedSecondPart = serial.Substring(SerialBytes, SerialBytes);
            }

            if (readResult == ResponseCode.Successful)
            {
                // Padding makes the database number comparable with the 4-character number part
                // decoded from the file.
                var serialNumber = _parameterManager.GetIntegerValue(ParameterIDs.MachineSerial, true).ToString().PadLeft(SerialBytes, '0');
                var machinePrefix = _parameterManager.GetStringValue(ParameterIDs.MachineSerialPrefix, true);
                       
                Logger.Log(LogLevel.Info, $"Read serial number from hasp - success; SerialFromHasp = {serial}; SerialFromDb = {machinePrefix + serialNumber};");

                // A master serial is valid whatever the database holds, and no comparison is made.
                if (_isSerialMaster)
                {
                    Logger.Log(LogLevel.Info, "Serial from hasp is master!");
                    readResult = ResponseCode.Successful;
                    HaspFileStatus |= HaspFileStatus.PrinterSerialNumberIsValid;
                }
                else if (serialEncodedSecondPart == "0000" || ((serialEncodedFirstPart == "0000" || string.IsNullOrEmpty(serialEncodedFirstPart)) && !_serialExtensionRequired)) // Serial from hasp is zero!
                {
                    // Reached when the number part is "0000", or when the prefix is empty or
                    // "0000" and the file is not a single-part one that lacks a prefix.
                    Logger.Log(LogLevel.Error, "Serial from hasp is zero!");
                    HaspFileStatus |= HaspFileStatus.SerialNotFoundError;
                    _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspSerialNotFound.Code));
                    readResult = ResponseCode.Failed;
                }
                else if (serialNumber == "0000") // Serial from DB is zero - Write serial from hasp to the DB
                {
                    // The prefix and number are stored in the database. The number comes from the
                    // 4-character part, so "0042" becomes 42, and a non-numeric part stores 0.
                    Logger.Log(LogLevel.Info, "Serial from DB is zero - Write serial from hasp to DB!");

                    var value = 0;
                    _parameterManager.SetValue(ParameterIDs.MachineSerialPrefix, serialEncodedFirstPart, bypassCache: true, bypassWriteToHasp: false);  // Prefix
                    int.TryParse(serialEncodedSecondPart, out value);
                    _parameterManager.SetValue(ParameterIDs.MachineSerial, value, bypassCache: true, bypassWriteToHasp: false);  // Number
                    readResult = ResponseCode.Successful;
                    HaspFileStatus |= HaspFileStatus.PrinterSerialNumberIsValid;
                }
                else if ((_serialExtensionRequired &&
                          serialNumber !=
                          serial) // && x.y.z = true && serialNumberFromDb[9999] != serialNumberFromHasp[J550-9999]
                         || (!_serialExtensionRequired &&
                             serial !=
                             machinePrefix + serialNumber)) // && x.y.z = false && serialNumberFromHasp[0000 - 9998] != machinePrefix[No] + serialNumberFromDb[0000 - 9998]
                {
                    // For a single-part file, the padded database number is compared with the
                    // whole decoded serial. Otherwise the 8-character file serial must equal
                    // prefix plus padded number: prefix "AB12" with number 42 must read back as
                    // "AB120042".
                    Logger.Log(LogLevel.Error, "Serials from Hasp and DB mismatch!");
                    HaspFileStatus |= HaspFileStatus.SerialMismatchError;
                    _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspSerialMismatch.Code));
                    readResult = ResponseCode.Failed;
                }
                else
                {
                    Logger.Log(LogLevel.Info, "Serials from Hasp and DB match!");
                    readResult = ResponseCode.Successful;
                    HaspFileStatus |= HaspFileStatus.PrinterSerialNumberIsValid;
                }
            }
            else
            {
                Logger.Log(LogLevel.Error, "Read serial number from hasp - failed");
                HaspFileStatus |= HaspFileStatus.SerialNotFoundError;
                _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HaspSerialNotFound.Code));
                readResult = ResponseCode.Failed;
            }

            Logger.Log(LogLevel.Info, readResult == ResponseCode.Successful ? "Successful ValidatePrinterSerialNumber;" : "Failed ValidatePrinterSerialNumber;");
            return readResult;
        }

        /// <summary>
        /// Sets or clears CycloneVersionIsValid by comparing all four components. An unreadable
        /// section or a failed read clears it. The method returns the read result, not the
        /// comparison, so Successful can come with the bit cleared; callers inspect
        /// HaspCycloneVersionIsValid.
        /// </summary>
        public ResponseCode ValidateEqualCycloneVersion()
        {                 
            if (_isSerialMaster)
            {
                Logger.Log(LogLevel.Warn, "Master hasp inserted - Ignored");
                HaspFileStatus |= HaspFileStatus.CycloneVersionIsValid;
                return ResponseCode.Successful;
            }
            
            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }

            // The readable bit from the last layout check guards the read, so a version section
            // that is out of place is never misread.
            if (CycloneVersionIsReadable)
            {
                var (readResult, version) = ReadFromHaspCycloneVersion();
                Logger.Log(LogLevel.Debug, $"Installed Cyclone version = {InstalledCycloneVersion}; Hasp Cyclone version = {version}");
                
                if (readResult == ResponseCode.Successful)
                {
                    // Version.CompareTo returns 0 only when major, minor, build and revision are
                    // all equal.
                    if (InstalledCycloneVersion.CompareTo(version) == 0)
                    {
                        Logger.Log(LogLevel.Debug, "Cyclone version - Valid");
                        HaspFileStatus |= HaspFileStatus.CycloneVersionIsValid;
                    }
                    else
                    {
                        Logger.Log(LogLevel.Debug, "Cyclone version - Invalid");
                        HaspFileStatus &= ~HaspFileStatus.CycloneVersionIsValid;
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Debug, "Cyclone version - Read failed");
                    HaspFileStatus &= ~HaspFileStatus.CycloneVersionIsValid;
                }
                
                return readResult;
            }
            
            Logger.Log(LogLevel.Debug, "Cyclone version - Not readable");
            HaspFileStatus &= ~HaspFileStatus.CycloneVersionIsValid;
            return ResponseCode.Failed;
        }
        
        /// <summary>
        /// Same contract as ValidateEqualCycloneVersion, but revision is dropped on both sides
        /// before comparing. The installed version passes when it is equal to or newer than the
        /// file's on major, minor and build.
        /// </summary>
        private ResponseCode ValidateEqualOrGreaterCycloneVersion()
        {                 
            if (_isSerialMaster)
            {
                Logger.Log(LogLevel.Warn, "Master hasp inserted - Ignored");
                HaspFileStatus |= HaspFileStatus.CycloneVersionIsValid;
                return ResponseCode.Successful;
            }
            
            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }
            
            if (CycloneVersionIsReadable)
            {
                var (readResult, version) = ReadFromHaspCycloneVersion();
                Logger.Log(LogLevel.Debug, $"Installed Cyclone version = {InstalledCycloneVersion}; Hasp Cyclone version = {version}");
                
                if (readResult == ResponseCode.Successful)
                {
                    // The three-argument Version constructor leaves revision undefined on both
                    // copies, so it cannot affect CompareTo.
                    var installedCycloneVersion = new Version(InstalledCycloneVersion.Major, InstalledCycloneVersion.Minor, InstalledCycloneVersion.Build);
                    var cycloneVersionInHasp = new Version(version.Major, version.Minor, version.Build);
                    
                    if (installedCycloneVersion.CompareTo(cycloneVersionInHasp) >= 0)
                    {
                        Logger.Log(LogLevel.Debug, "Cyclone version - Valid");
                        HaspFileStatus |= HaspFileStatus.CycloneVersionIsValid;
                    }
                    else
                    {
                        Logger.Log(LogLevel.Debug, "Cyclone version - Invalid");
                        HaspFileStatus &= ~HaspFileStatus.CycloneVersionIsValid;
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Debug, "Cyclone version - Read failed");
                    HaspFileStatus &= ~HaspFileStatus.CycloneVersionIsValid;
                }
                
                return readResult;
            }
            
            Logger.Log(LogLevel.Debug, "Cyclone version - Not readable");
            HaspFileStatus &= ~HaspFileStatus.CycloneVersionIsValid;
            return ResponseCode.Failed;
        }

        /// <summary>
        /// Rebuilds the list from the database, then requires a matching span, the readable bit and
        /// each stored float to equal its database value. A failed read breaks out at once. A
        /// mismatch is logged, and the next iteration sees Failed and breaks.
        /// </summary>
        public ResponseCode ValidateAllCalibrations()
        {      
            if (_isSerialMaster)
            {
                Logger.Log(LogLevel.Warn, "Master hasp inserted - Ignored");
                HaspFileStatus |= HaspFileStatus.CalibrationsAreValid;
                return ResponseCode.Successful;
            }
            
            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }
            
            // Rebuilding first means the comparison uses current database values and the current
            // list length for the span check.
            InitCalibrationsDictionary();
            var memoryIsValid = CalibrationsEndMemoryAddress[0] - CalibrationsStartMemoryAddress == CalibrationsVariables * CalibrationBytes;
            var result = memoryIsValid && CalibrationsAreReadable ? ResponseCode.Successful : ResponseCode.Failed;

            foreach (var c in CalibrationsDictionary)
            {
                if (result == ResponseCode.Successful)
                {
                    var calibration = c.Value.CalName;
                    var (readResult, calibrationValueFromHasp) = ReadFromHaspCalibration(calibration);
                    result = readResult;
                    if (result != ResponseCode.Successful) break;

                    // float.Epsilon is the smallest positive float, so this accepts only identical
                    // values, with positive and negative zero counted as equal.
                    result = Math.Abs(calibrationValueFromHasp.GetValueOrDefault() - c.Value.CalValue) < float.Epsilon ? ResponseCode.Successful : ResponseCode.Failed;
                    if (result == ResponseCode.Failed) Logger.Log(LogLevel.Debug, $"Validation failed; calibration = {calibration}; valueFromHasp = {calibrationValueFromHasp.GetValueOrDefault()}; valueFromDb = {c.Value.CalValue}");
                }
                else
                {
                    result = ResponseCode.Failed;
                    break;
                }
            }
            
            if (result == ResponseCode.Successful)
            {
                HaspFileStatus |= HaspFileStatus.CalibrationsAreValid;
            }
            else
            {
                HaspFileStatus &= ~HaspFileStatus.CalibrationsAreValid;
            }

            return result;
        }
        
        /// <summary>
        /// Compares each backed-up parameter stored on the key with the database value and stops at
        /// the first read failure or mismatch.
        /// </summary>
        public ResponseCode ValidateAllParameters()
        {
            // A master serial marks the section valid without reading, like the calibrations
            // check.
            if (_isSerialMaster)
            {
                Logger.Log(LogLevel.Warn, "Master hasp inserted - Ignored");
                HaspFileStatus |= HaspFileStatus.ParametersAreValid;
                return ResponseCode.Successful;
            }

            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }

            // Same rebuild, span and readable checks as for calibrations, so a changed backup list
            // fails here before any cell is read.
            InitParametersDictionary();
            var memoryIsValid = ParametersEndMemoryAddress[0] - ParametersStartMemoryAddress == ParametersVariables * ParameterBytes;
            var result = memoryIsValid && ParametersAreReadable ? ResponseCode.Successful : ResponseCode.Failed;

            foreach (var p in ParametersDictionary)
            {
                // Checked before each read, so the loop stops right after the first failure
                // instead of reading on.
                if (result != ResponseCode.Successful) break;
                var (readResult, valueFromHasp) = ReadFromHaspParameter(p.Value.ParameterIDs, p.Value.ValueType);
                // The database value is boxed, and Equals on boxed values needs both sides to have
                // the same type: a boxed int never equals a boxed float.
                result = readResult == ResponseCode.Successful && IsSameValue(valueFromHasp, _parameterManager.GetValue(p.Value)) ? ResponseCode.Successful : ResponseCode.Failed;
                if (result == ResponseCode.Failed) Logger.Log(LogLevel.Debug, $"Validation failed; parameter = {p.Value.ParameterIDs}; valueFromHasp = {valueFromHasp}");
            }

            if (result == ResponseCode.Successful)
                HaspFileStatus |= HaspFileStatus.ParametersAreValid;
            else
                HaspFileStatus &= ~HaspFileStatus.ParametersAreValid;

            return result;
        }

        /// <summary>
        /// Compares each counter value stored on the key with the database value and stops at the
        /// first read failure or mismatch.
        /// </summary>
        public ResponseCode ValidateAllCounters()
        {
            // A master serial marks the counters valid without reading, which also lets
            // HaspAllDataIsValid become true.
            if (_isSerialMaster)
            {
                Logger.Log(LogLevel.Warn, "Master hasp inserted - Ignored");
                HaspFileStatus |= HaspFileStatus.CountersAreValid;
                return ResponseCode.Successful;
            }

            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }

            InitCountersDictionary();
            var memoryIsValid = CountersEndMemoryAddress[0] - CountersStartMemoryAddress == CountersVariables * new CounterBytes().TotalBytes;
            var result = memoryIsValid && CountersAreReadable ? ResponseCode.Successful : ResponseCode.Failed;

            foreach (var c in CountersDictionary)
            {
                if (result != ResponseCode.Successful) break;
                // Only the value field is compared. The three time fields must still read as
                // non-negative for the read to succeed, but their values are discarded.
                var (readResult, valueFromHasp, _, _, _) = ReadFromHaspCounter(c.Value.CounterIDs, c.Value.ValueType);
                result = readResult == ResponseCode.Successful && IsSameValue(valueFromHasp, _parameterManager.GetCountersValue(c.Value)) ? ResponseCode.Successful : ResponseCode.Failed;
                if (result == ResponseCode.Failed) Logger.Log(LogLevel.Debug, $"Validation failed; counter = {c.Value.CounterIDs}; valueFromHasp = {valueFromHasp}");
            }

            if (result == ResponseCode.Successful)
                HaspFileStatus |= HaspFileStatus.CountersAreValid;
            else
                HaspFileStatus &= ~HaspFileStatus.CountersAreValid;

            return result;
        }

        /// <summary>
        /// Floats are compared with the same float.Epsilon tolerance as the calibrations.
        /// </summary>
        private static bool IsSameValue(object valueFromHasp, object valueFromDb)
        {
            if (valueFromHasp is float f && valueFromDb is float d) return Math.Abs(f - d) < float.Epsilon;
            // Everything else goes through static object.Equals, which compares boxed values by
            // type and value.
            return Equals(valueFromHasp, valueFromDb);
        }

        /// <summary>
        /// Holds _haspLock while the serial, version and section checks run in file order and stop
        /// at the first failure. The serial check always runs first, because it also refreshes
        /// _isSerialMaster.
        /// </summary>
        public ResponseCode ValidateAllData()
        {
            lock (_haspLock)
            {
                Logger.Log(LogLevel.Debug, "ValidateAllData - Start;");
                if (_isSimulated && !_enableHaspInSimulation)
                {
                    Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                    return ResponseCode.Successful;
                }

                var  result = ValidatePrinterSerialNumber();
                // For a master serial, the four remaining bits are set without reading, so
                // HaspAllDataIsValid becomes true.
                if (!_isSerialMaster)
                {
                    if (result == ResponseCode.Successful) result = ValidateEqualCycloneVersion();
                    if (result == ResponseCode.Successful) result = ValidateAllCalibrations();
                    if (result == ResponseCode.Successful) result = ValidateAllParameters();
                    if (result == ResponseCode.Successful) result = ValidateAllCounters();
                }
                else {
                    HaspFileStatus |= HaspFileStatus.CycloneVersionIsValid;
                    HaspFileStatus |= HaspFileStatus.CalibrationsAreValid;
                    HaspFileStatus |= HaspFileStatus.ParametersAreValid;
                    HaspFileStatus |= HaspFileStatus.CountersAreValid;
                }
                Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful ValidateAllData;" : "Failed ValidateAllData;");
                return result;
            }
        }
        
        /// <summary>
        /// Walks 4-byte cells from the start while each reads as zero, and reports Successful when
        /// the walk has reached the end position. A failed read gives Failed, and an empty or
        /// reversed range gives InvalidInput without reading.
        /// </summary>
        private ResponseCode ValidateAllDataZeroed(int startFilePosition, int endFilePosition)
        {
            if (startFilePosition >= endFilePosition) return ResponseCode.InvalidInput;
            
            var currentPosition = startFilePosition;
            var finalPosition = endFilePosition;
            ResponseCode result;
            int? cellValueInt = null;

            do
            {
                cellValueInt = HaspReadFileInt(currentPosition);
                result = cellValueInt != null ? ResponseCode.Successful : ResponseCode.Failed;
                currentPosition += 4;
            } while (result == ResponseCode.Successful && cellValueInt == 0 && currentPosition < finalPosition);
            
            // Compared against the end position passed in, which the loop also stops at.
            if (result == ResponseCode.Successful && currentPosition >= endFilePosition) return result;
            
            return ResponseCode.Failed;
        }

        /// <summary>
        /// Checks from the first serial delimiter to the end of the file, so the serial cells
        /// themselves may hold anything. In the standard layout the start is 0 + 2 × 4 = 8.
        /// </summary>
        private ResponseCode ValidateAllDataZeroed()
        {
            Logger.Log(LogLevel.Debug, "ValidateAllDataZeroed - Start;");
            var startFilePosition = PrinterSerialNumberStartMemoryAddress + SerialVariables * SerialBytes;
            var endFilePosition = (int)HaspRWFileSize;
            var result = ValidateAllDataZeroed(startFilePosition, endFilePosition);
            
            Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful ValidateAllDataZeroed;" : "Failed ValidateAllDataZeroed;");   
            return result;
        }
        
        /// <summary>
        /// Stores the first eight characters as two ints, each built from four ASCII bytes with
        /// BitConverter in machine byte order. "ABCD0042" gives bytes 65 66 67 68 and 48 48 52 50,
        /// and on a little-endian machine the first int is 0x44434241. Shorter input returns
        /// InvalidInput, and characters after the eighth are ignored.
        /// </summary>
        public ResponseCode WriteToHaspPrinterSerialNumber(string printerSerialNumber)
        {                 
            Logger.Log(LogLevel.Debug, "Request to write printerSerialNumber to hasp; printerSerialNumber = " + printerSerialNumber + ";");

            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }
            
            // Two parts of SerialBytes characters each are needed, so at least eight characters.
            if (printerSerialNumber.Length < 2 * SerialBytes) return ResponseCode.InvalidInput;
            
            byte[] serialEncodedFirstPartAsciiToInt = Encoding.ASCII.GetBytes(printerSerialNumber.ToCharArray(), 0, SerialBytes);
            byte[] serialEncodedSecondPartAsciiToInt = Encoding.ASCII.GetBytes(printerSerialNumber.ToCharArray(), 4, SerialBytes);
            
            Logger.Log(LogLevel.Debug, $"PrinterSerial prefix; ASCII values: bytes[0,1,2,3] =" +
                                       $" [{serialEncodedFirstPartAsciiToInt[0]} (0x{Convert.ToString(serialEncodedFirstPartAsciiToInt[0], 16)}) ," +
                                       $" {serialEncodedFirstPartAsciiToInt[1]} (0x{Convert.ToString(serialEncodedFirstPartAsciiToInt[1], 16)}) ," +
                                       $" {serialEncodedFirstPartAsciiToInt[2]} (0x{Convert.ToString(serialEncodedFirstPartAsciiToInt[2], 16)}) ," +
                                       $" {serialEncodedFirstPartAsciiToInt[3]} (0x{Convert.ToString(serialEncodedFirstPartAsciiToInt[3], 16)})]");
            
            Logger.Log(LogLevel.Debug, $"PrinterSerial number; ASCII values: bytes[0,1,2,3] =" +
                                       $" [{serialEncodedSecondPartAsciiToInt[0]} (0x{Convert.ToString(serialEncodedSecondPartAsciiToInt[0], 16)}) ," +
                                       $" {serialEncodedSecondPartAsciiToInt[1]} (0x{Convert.ToString(serialEncodedSecondPartAsciiToInt[1], 16)}) ," +
                                       $" {serialEncodedSecondPartAsciiToInt[2]} (0x{Convert.ToString(serialEncodedSecondPartAsciiToInt[2], 16)}) ," +
                                       $" {serialEncodedSecondPartAsciiToInt[3]} (0x{Convert.ToString(serialEncodedSecondPartAsciiToInt[3], 16)})]");
            
            var serialEncodedFirstPartIntToInt = BitConverter.ToInt32(serialEncodedFirstPartAsciiToInt, 0);
            var serialEncodedSecondPartIntToInt = BitConverter.ToInt32(serialEncodedSecondPartAsciiToInt, 0);
            
            Logger.Log(LogLevel.Debug, $"PrinterSerial; serialEncoded Prefix = {serialEncodedFirstPartIntToInt}, Number = {serialEncodedSecondPartIntToInt}");
            
            // The address is computed before the lock. The two writes below then run under
            // _haspLock, so no other holder of that lock can act between them.
            var position = GetPrinterSerialNumberMemoryAddress();

            lock (_haspLock)
            {
                var result =  HaspWriteFileInt(position, serialEncodedFirstPartIntToInt) ? ResponseCode.Successful : ResponseCode.Failed;
                if (result == ResponseCode.Successful)
                {
                    result =  HaspWriteFileInt(position + SerialBytes, serialEncodedSecondPartIntToInt) ? ResponseCode.Successful : ResponseCode.Failed;
                }
            
                Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful write to hasp; printerSerialNumber = " + printerSerialNumber : "Failed write to hasp; printerSerialNumber = " + printerSerialNumber);
                return result;
            }
        }

        /// <summary>
        /// Rewrites the serial as SerialExtensionPrefix plus the database number padded to four
        /// digits (42 becomes the prefix followed by "0042"), which gives the two-part form. On
        /// success the extension flag is cleared, so later serial checks use the two-part rules.
        /// Numbers above MaxSerial return Failed with nothing written.
        /// </summary>
        public ResponseCode ExtendSerial()
        {
            Logger.Log(LogLevel.Debug, "Request to extend printerSerialNumber to hasp; printerSerialNumber;");

            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }

            var serialNumber = _parameterManager.GetIntegerValue(ParameterIDs.MachineSerial, true);
            
            if (serialNumber <= MaxSerial)
            {
                // Padding to four characters makes the result exactly eight characters, the length
                // WriteToHaspPrinterSerialNumber encodes.
                var serial = SerialExtensionPrefix + serialNumber.ToString().PadLeft(SerialBytes, '0');

                var res = WriteToHaspPrinterSerialNumber(serial);
                if (res == ResponseCode.Successful) _serialExtensionRequired = false;
                return res;
            }

            return ResponseCode.Failed;
        }
        
        /// <summary>
        /// Writes major, minor, build and revision into their four cells in that order and stops at
        /// the first failed write. A component of -1, which System.Version reports for an undefined
        /// build or revision, gives InvalidInput and nothing is written.
        /// </summary>
        public ResponseCode WriteToHaspCycloneVersion(Version cycloneVersion)
        {                 
            Logger.Log(LogLevel.Debug, $"Request to write cycloneVersion to hasp; cycloneVersion = {cycloneVersion};");
            
            if (_isSerialMaster)
            {
                Logger.Log(LogLevel.Warn, "Master hasp inserted - Ignored");
                return ResponseCode.Successful;
            }
            
            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }
            
            // A -1 address from an unset or too-short section is not checked here, only the
            // component values below.
            var (major, minor, build, revision) = GetCycloneVersionMemoryAddress();
            var valueMajor = cycloneVersion.Major;
            var valueMinor = cycloneVersion.Minor;
            var valueBuild = cycloneVersion.Build;
            var valueRevision = cycloneVersion.Revision;

            lock (_haspLock)
            {
                ResponseCode result;                
                if (valueMajor != -1 && valueMinor != -1 && valueBuild != -1 && valueRevision != -1)
                {
                    result = HaspWriteFileInt(major, valueMajor) ? ResponseCode.Successful : ResponseCode.Failed;
                    if (result == ResponseCode.Successful) result = HaspWriteFileInt(minor, valueMinor) ? ResponseCode.Successful : ResponseCode.Failed;
                    if (result == ResponseCode.Successful) result = HaspWriteFileInt(build, valueBuild) ? ResponseCode.Successful : ResponseCode.Failed;
                    if (result == ResponseCode.Successful) result = HaspWriteFileInt(revision, valueRevision) ? ResponseCode.Successful : ResponseCode.Failed;
                }
                else
                {
                    Logger.Log(LogLevel.Debug, "InvalidInput;");
                    result = ResponseCode.InvalidInput;
                }
            
                Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? $"Successful write to hasp; cycloneVersion = {cycloneVersion}" : $"Failed write to hasp; cycloneVersion = {cycloneVersion}");
                return result;
            }
        }
        
        /// <summary>
        /// Writes one float into the entry's cell. The write is allowed when all five sections are
        /// valid, or with forceUpdate when the version bit is set; &amp;&amp; binds tighter than
        /// ||. Otherwise it returns Failed without writing.
        /// </summary>
        public ResponseCode WriteToHaspCalibration(ICalibrationValue calibration, bool forceUpdate = false)
        {                 
            Logger.Log(LogLevel.Debug, $"Request to write calibration to hasp; calibration = {calibration.CalName}; input = {calibration.CalValue}");
         
            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }
            
            var position = GetCalibrationMemoryAddress(calibration.CalName);

            lock (_haspLock)
            {
                var result = HaspAllDataIsValid || HaspCycloneVersionIsValid && forceUpdate ? HaspWriteFileFloat(position, calibration.CalValue) ? ResponseCode.Successful : ResponseCode.Failed : ResponseCode.Failed;
                Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? $"Successful write to hasp; calibration = {calibration.CalName}" : $"Failed write to hasp; calibration = {calibration.CalName}");
                return result;
            }
        }
        
        /// <summary>
        /// Reads the current database value first, then writes it by type: ints as they are, floats
        /// as 4-byte floats, bools as 0 or 1. An unknown type gives InvalidInput. The write gate is
        /// the same as in WriteToHaspCalibration.
        /// </summary>
        public ResponseCode WriteToHaspParameter(IParameter parameter, bool forceUpdate = false)
        {                 
            var input = _parameterManager.GetValue(parameter);
            Logger.Log(LogLevel.Debug, $"Request to write parameter to hasp; parameter = {parameter.ParameterIDs}; input = {input}");
         
            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }
            
            var position = GetParameterMemoryAddress(parameter.ParameterIDs);

            lock (_haspLock)
            {
                ResponseCode result;
                var type = parameter.ValueType;
            
                if (HaspAllDataIsValid || HaspCycloneVersionIsValid && forceUpdate)
                {
                    switch (type)
                    {
                        case ValueType.Int:
                            result = HaspWriteFileInt(position, (int) input) ? ResponseCode.Successful : ResponseCode.Failed;
                            break;
                        case ValueType.Float:
                            result = HaspWriteFileFloat(position, (float) input) ? ResponseCode.Successful : ResponseCode.Failed;
                            break;
                        case ValueType.Bool:
                            // Bools are stored as 1 or 0, the only values ReadFromHaspParameter
                            // accepts back for a bool cell.
                            result = HaspWriteFileInt(position, Convert.ToInt32((bool) input)) ? ResponseCode.Successful : ResponseCode.Failed;
                            break;
                        default:
                            result = ResponseCode.InvalidInput;
                            break;
                    }
                }
                else
                {
                    result = ResponseCode.Failed;
                }
            
                Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? $"Successful write to hasp; parameter = {parameter.ParameterIDs}" : $"Failed write to hasp; parameter = {parameter.ParameterIDs}");
                return result;
            }
        }
        
        /// <summary>
        /// Writes the 20-byte record: the value by type, then the last system-on and last print
        /// times as ints, then the last-updated ticks as a long. Each write runs only if the one
        /// before succeeded.
        /// </summary>
        public ResponseCode WriteToHaspCounter(ICounter counter, bool forceUpdate = false)
        {
            var input = _parameterManager.GetCountersValue(counter);
            var inputLastSystemOnTime = counter.LastSystemOnTime;
            var inputLastPrintTime = counter.LastPrintTime;
            // A null last-updated time is stored as 0 ticks, which ReadFromHaspAllCounters turns
            // back into null.
            var inputLastUpdatedTime = counter.LastUpdatedTime != null ? counter.LastUpdatedTime.GetValueOrDefault().Ticks : 0;
            
            Logger.Log(LogLevel.Debug, $"Request to write counter to hasp; counter = {counter.CounterIDs}; " +
                                       $"inputValue = {input}; " +
                                       $"inputLastSystemOnTime = {inputLastSystemOnTime}; " +
                                       $"inputLastPrintTime = {inputLastPrintTime}; " +
                                       $"inputLastUpdatedTime = {inputLastUpdatedTime}");
            
            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }
            
            var (value, lastSystemOnTime, lastPrintTime, lastUpdatedTime) = GetCounterMemoryAddress(counter.CounterIDs);     
            // The counter's value type decides whether the value cell is written as an int or a
            // float, or a bool as 0/1.
            var type = ((IValueType)counter).ValueType;
            
            lock (_haspLock)
            {
                ResponseCode result;
                
                if (HaspAllDataIsValid || HaspCycloneVersionIsValid && forceUpdate)
                {
                    switch (type)
                    {
                        case ValueType.Int:
                            result = HaspWriteFileInt(value, (int) input) ? ResponseCode.Successful : ResponseCode.Failed;
                            break;
                        case ValueType.Float:
                            result = HaspWriteFileFloat(value, (float) input) ? ResponseCode.Successful : ResponseCode.Failed;
                            break;
                        case ValueType.Bool:
                            result = HaspWriteFileInt(value, Convert.ToInt32((bool) input)) ? ResponseCode.Successful : ResponseCode.Failed;
                            break;
                        default:
                            result = ResponseCode.InvalidInput;
                            break;
                    }

                    if (result == ResponseCode.Successful) result = HaspWriteFileInt(lastSystemOnTime, inputLastSystemOnTime) ? ResponseCode.Successful : ResponseCode.Failed;
                    if (result == ResponseCode.Successful) result = HaspWriteFileInt(lastPrintTime, inputLastPrintTime) ? ResponseCode.Successful : ResponseCode.Failed;
                    // Ticks go in the 8-byte field, matching the long read in ReadFromHaspCounter.
                    if (result == ResponseCode.Successful) result = HaspWriteFileLong(lastUpdatedTime, inputLastUpdatedTime) ? ResponseCode.Successful : ResponseCode.Failed;
                }
                else
                {
                    result = ResponseCode.Failed;
                }

                Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? $"Successful write to hasp; counter = {counter.CounterIDs}" : $"Failed write to hasp; counter = {counter.CounterIDs}");
                return result;
            }
        }
        
        /// <summary>
        /// Rebuilds the list from the database and writes each entry in file order under _haspLock.
        /// It stops at the first result other than Successful, so later entries keep their old
        /// cells.
        /// </summary>
        public ResponseCode WriteToHaspAllCalibrations(bool forceUpdate = false)
        {       
            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }
            
            InitCalibrationsDictionary();
            var result = CalibrationsDictionary.Count > 0 ? ResponseCode.Successful : ResponseCode.Failed;

            lock (_haspLock)
            {
                foreach (var calibration in CalibrationsDictionary)
                {
                    if (result == ResponseCode.Successful) result = WriteToHaspCalibration(calibration.Value, forceUpdate);
                    else
                        break;
                }

                return result;
            }
        }
        
        /// <summary>
        /// Same pattern for parameters: rebuild from the database, then write in sorted order until
        /// the first non-success.
        /// </summary>
        public ResponseCode WriteToHaspAllParameters(bool forceUpdate = false)
        {    
            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }
            
            InitParametersDictionary();
            var result = ParametersDictionary.Count > 0 ? ResponseCode.Successful : ResponseCode.Failed;

            lock (_haspLock)
            {
                foreach (var parameter in ParametersDictionary)
                {
                    if (result == ResponseCode.Successful) result = WriteToHaspParameter(parameter.Value, forceUpdate);
                    else
                        break;
                }

                return result;
            }
        }
        
        /// <summary>
        /// Same pattern for counters, writing one full 20-byte record per entry.
        /// </summary>
        public ResponseCode WriteToHaspAllCounters(bool forceUpdate = false)
        {
            if (_isSimulated && !_enableHaspInSimulation)
            {
                Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                return ResponseCode.Successful;
            }
            
            InitCountersDictionary();
            
            var result = CountersDictionary.Count > 0 ? ResponseCode.Successful : ResponseCode.Failed;

            lock (_haspLock)
            {
                foreach (var counter in CountersDictionary)
                {
                    if (result == ResponseCode.Successful) result = WriteToHaspCounter(counter.Value, forceUpdate);
                    else
                        break;
                }

                return result;
            }
        }
        
        /// <summary>
        /// Rebuilds the file from the database in this order: compute the layout, zero the file,
        /// write delimiters, extend the serial if needed, write the installed version, check it,
        /// then write calibrations, parameters and counters. The version check sets
        /// CycloneVersionIsValid, which the forced per-item writes require, so it must come before
        /// them. A master serial or simulation skips everything.
        /// </summary>
        public ResponseCode WriteToHaspAllData(bool forceUpdate = false)
        {
            lock (_haspLock)
            {
                Logger.Log(LogLevel.Debug, "WriteToHaspAllData - Start;");
                if (_isSerialMaster)
                {
                    Logger.Log(LogLevel.Warn, "Master hasp inserted - Ignored");
                    return ResponseCode.Successful;
                }
                if (_isSimulated && !_enableHaspInSimulation)
                {
                    Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                    return ResponseCode.Successful;
                }
            
                // The layout comes from the current list sizes, not from the file, so an old
                // layout with other section sizes is replaced.
                var result = InitMemoryAddresses();
                if (result == ResponseCode.Successful)
                {
                    // Normally the serial cells are kept and zeroing starts at the first serial
                    // delimiter (8 in the computed layout). When the file needs extension, zeroing
                    // starts at 0, because ExtendSerial writes the serial again.
                    var fileResetStartPosition = _serialExtensionRequired ? StartAddress : PrinterSerialNumberEndMemoryAddress[0];
                    result = ResetFile(fileResetStartPosition);
                }
                // Delimiters are written after the reset, which would otherwise zero them.
                if (result == ResponseCode.Successful) result = WriteMemoryAddresses();
                // Extend serial?
                if (result == ResponseCode.Successful && _serialExtensionRequired) result = ExtendSerial();
                if (result == ResponseCode.Successful) result = WriteToHaspCycloneVersion(InstalledCycloneVersion);
                // The check reads back what was just written. If it matches, the version bit is
                // set and the forced writes below are allowed.
                if (result == ResponseCode.Successful) result = ValidateEqualCycloneVersion();
                if (result == ResponseCode.Successful) result = WriteToHaspAllCalibrations(forceUpdate);
                if (result == ResponseCode.Successful) result = WriteToHaspAllParameters(forceUpdate);
                if (result == ResponseCode.Successful) result = WriteToHaspAllCounters(forceUpdate);

                Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful WriteToHaspAllData;" : "Failed WriteToHaspAllData;");
                return result;
            }
        }
        
        /// <summary>
        /// Restores the database from the file. It reads all three data sections, then stores
        /// calibrations, parameters, the virtual channel and print-mode parameters derived from
        /// them, counters and print head serials. Each step runs only if the previous one did not
        /// return Failed.
        /// </summary>
        public ResponseCode WriteToDbAllData()
        {
            lock (_haspLock)
            {
                Logger.Log(LogLevel.Debug, "WriteToDbAllData - Start;");
                if (_isSerialMaster)
                {
                    Logger.Log(LogLevel.Warn, "Master hasp inserted - Ignored");
                    return ResponseCode.Successful;
                }
                if (_isSimulated && !_enableHaspInSimulation)
                {
                    Logger.Log(LogLevel.Warn, "InSimulation - Ignored");
                    return ResponseCode.Successful;
                }

                // Read
                var readResult = ReadFromHaspAllData();
                // If any read fails, nothing is written to the database.
                var result = readResult.Item1;
            
                // Write
                if (result == ResponseCode.Successful)
                {
                    var calibrations = readResult.Item2;
                    // AddUpdateCalibration signals failure with -1, and any other return counts as
                    // success.
                    result = _parameterManager.AddUpdateCalibration(calibrations, bypassCache: true, bypassWriteToHasp: true) != -1 ? ResponseCode.Successful : ResponseCode.Failed;
                    Logger.Log(LogLevel.Info, $"Calibrations was updated: {result == ResponseCode.Successful}");

                    // Only Failed stops the chain, so another non-success code from an earlier
                    // step lets later steps run.
                    if (result != ResponseCode.Failed)
                    {
                        var parameters = readResult.Item3;
                        result = _parameterManager.SetParameters(parameters.ToArray(), bypassCache: true, bypassWriteToHasp: true);
                        Logger.Log(LogLevel.Info, $"Parameters was updated: {result == ResponseCode.Successful}");
                   
                        SetVirtualChannelsConfiguration(); // needs cleanser and print mode parameters to be initializes (e.g. ReferenceBlack,ReferenceWhite) as well
                        // Neither helper returns a status, so a failure in them does not change
                        // result.
                        SetPrintModeDependentDbParameters();
                    }
                        
                    if (result != ResponseCode.Failed)
                    {
                        var counters = readResult.Item4;
                        result = _parameterManager.SetCounters(counters.ToArray(), bypassWriteToHasp: true, forceUpdateByHasp: true);
                        Logger.Log(LogLevel.Info, $"Counters was updated: {result == ResponseCode.Successful}");
                    }
                        
                    if (result != ResponseCode.Failed)
                    {
                        result = UpdatePrintheadSerial();
                        Logger.Log(LogLevel.Info, $"PrintheadSerial was updated: {result == ResponseCode.Successful}");
                    }
                }
            
                Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful WriteToDbAllData;" : "Failed WriteToDbAllData;");
                return result;
            }
        }

        /// <summary>
        /// Rebuilds the default virtual channel definitions from the current print mode and the
        /// expected materials, then saves them. The cleanser is found by a case-insensitive name
        /// match on "cleanser", and First() throws if no material has that name.
        /// canNotCreateCleanerVChannel is true when every expected material is the cleanser, and
        /// also when the list is empty.
        /// </summary>
        private void SetVirtualChannelsConfiguration()
        {
            // Read after SetParameters, so the print mode restored from the file is used.
            var cw = (WorkingMode)_parameterManager.GetIntegerValue(ParameterIDs.PrintModeType, false);

            var materials = new List<IMaterialData>();
            for (int i = 0; i < _machineConfiguration.ExpectedMaterials.Length; i++)
                materials.Add(_parameterManager.GetMaterialById(_parameterManager.GetIntegerValue(_machineConfiguration.ExpectedMaterials[i], false)));

            var cleanserId = _parameterManager.GetMaterials().Where(i => i.UserFriendlyName.ToLower() == "cleanser").Select(i=>i.MaterialId).First();
            var canNotCreateCleanerVChannel = materials.All(i => i.MaterialId == cleanserId);
            
            // A failed save is only logged; the restore goes on.
            var vchList = PrintModeHelper.GetDefaultVirtualChannelsConfiguration(cw, materials, canNotCreateCleanerVChannel, _machineConfiguration);

            if (_parameterManager.SetVirtualChannelsDefinitions(vchList.ToArray()) == ResponseCode.Successful)
                Logger.Log(LogLevel.Info, "Default Virtual Channels Definitions save - succeeded.");
            else
                Logger.Log(LogLevel.Error, "Default Virtual Channels Definitions save - failed.");
            
        }

        /// <summary>
        /// Looks up, for each of NumberOfChannels channels, the material id from ExpectedMaterials,
        /// that material's record and its mode material for the current print mode. It passes the
        /// array to PrintModeHelper with a log prefix. ExpectedMaterials needs at least
        /// NumberOfChannels entries.
        /// </summary>
        private void SetPrintModeDependentDbParameters()
        {
            var printMode = (WorkingMode)_parameterManager.GetIntegerValue(ParameterIDs.PrintModeType, false);
            Logger.Log(LogLevel.Info, $"print mode {printMode}");
            var modeMaterialData = new IModeMaterialData[_machineConfiguration.NumberOfChannels];
            for (int i = 0; i < _machineConfiguration.NumberOfChannels; i++)
            {
                var materialId = _parameterManager.GetIntegerValue(_machineConfiguration.ExpectedMaterials[i], false);
                Logger.Log(LogLevel.Info, $"materialId{i} = {materialId}");
                var materialData = _parameterManager.GetMaterialById(materialId);
                Logger.Log(LogLevel.Info, $"materialData{i} = {materialData}");
                // The mode material is chosen by the print mode name and the material's license
                // name.
                modeMaterialData[i] = _parameterManager.GetModeMaterial(printMode.ToString(), materialData.LicenseName, false);
                Logger.Log(LogLevel.Info, $"modeMaterialData{i} = {modeMaterialData[i]}");
            }

            PrintModeHelper.SetPrintModeDependentDbParameters("After restore from HASP - ",
                modeMaterialData, _parameterManager, _machineConfiguration);
        }

        /// <summary>
        /// Decodes the first serial cell to four characters: ASCII bytes with NULs dropped,
        /// left-padded with '0', so a zero cell gives "0000". Unless that equals MasterSerial, the
        /// second cell is handled. If it holds the delimiter value, the file has a single serial
        /// part and the extension flag is set; otherwise it is decoded the same way and appended,
        /// giving eight characters.
        /// </summary>
        private Tuple<ResponseCode, string> ReadFromHaspPrinterSerialNumber()
        {                 
            Logger.Log(LogLevel.Debug, $"Request to read printerSerialNumber from hasp;");
            
            var start = GetPrinterSerialNumberMemoryAddress();
            var firstPart  = HaspReadFileInt(start);
            var secondPart = HaspReadFileInt(start + SerialBytes);

           // Success depends only on the first cell's read.
           var result = firstPart != null ? ResponseCode.Successful : ResponseCode.Failed;

            // "0" stays when the first read fails, and ValidatePrinterSerialNumber then reports
            // the serial as not found.
            var serialDecoded = "0";
            if (result == ResponseCode.Successful)
            {
                var serialEncodedFirstPartIntToAsciiToInt = BitConverter.GetBytes((int)firstPart);
                Logger.Log(LogLevel.Debug, $"PrinterSerial; ASCII values: bytes[0,1,2,3] =" +
                                           $" [{serialEncodedFirstPartIntToAsciiToInt[0]} (0x{Convert.ToString(serialEncodedFirstPartIntToAsciiToInt[0], 16)}) ," +
                                           $" {serialEncodedFirstPartIntToAsciiToInt[1]} (0x{Convert.ToString(serialEncodedFirstPartIntToAsciiToInt[1], 16)}) ," +
                                           $" {serialEncodedFirstPartIntToAsciiToInt[2]} (0x{Convert.ToString(serialEncodedFirstPartIntToAsciiToInt[2], 16)}) ," +
                                           $" {serialEncodedFirstPartIntToAsciiToInt[3]} (0x{Convert.ToString(serialEncodedFirstPartIntToAsciiToInt[3], 16)})]");
                
                // Dropping NULs before padding turns a cell with fewer than four characters into a
                // zero-padded 4-character part.
                serialDecoded = Encoding.ASCII.GetString(serialEncodedFirstPartIntToAsciiToInt).Replace("\0", "").PadLeft(SerialBytes, '0');
                Logger.Log(LogLevel.Debug, "PrinterSerial first part; asciiDecodedToInt = " + serialDecoded);
                
                if (serialDecoded != MasterSerial)
                {
                    // A delimiter right after the first part means the first delimiter pair starts
                    // at byte 4, the single-part layout.
                    if (secondPart == HaspDelimiterValue)
                    {
                        _serialExtensionRequired = true;
                        Logger.Log(LogLevel.Debug, "Hasp serial extension required.");
                    }
                    else
                    {
                        var serialEncodedSecondPartIntToAsciiToInt = BitConverter.GetBytes(secondPart.GetValueOrDefault());
                        serialDecoded += Encoding.ASCII.GetString(serialEncodedSecondPartIntToAsciiToInt).Replace("\0", "").PadLeft(SerialBytes, '0');
                    }
                }

                Logger.Log(LogLevel.Debug, "PrinterSerial; serialDecoded = " + serialDecoded);
            }

            // Stored even on failure, so PrinterSerialNumberInHasp always reflects the last
            // attempt.
            PrinterSerialNumberInHasp = serialDecoded;
            Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful read printerSerialNumber from hasp; serial = " + PrinterSerialNumberInHasp : "Failed read printerSerialNumber from hasp;");
            return new Tuple<ResponseCode, string>(result, PrinterSerialNumberInHasp);
        }
        
        private Tuple<ResponseCode, Version> ReadFromHaspCycloneVersion()
        {                 
            Logger.Log(LogLevel.Debug, $"Request to read cycloneVersion from hasp;");
            var (major, minor, build, revision) = GetCycloneVersionMemoryAddress();
            int? valueMajor = null;
            int? valueMinor = null;
            int? valueBuild = null;
            int? valueRevision = null;

            valueMajor = HaspReadFileInt(major);
            var result = valueMajor != null && valueMajor > -1 ? ResponseCode.Successful : ResponseCode.Failed;
            
            if (result == ResponseCode.Successful)
            {
                valueMinor = HaspReadFileInt(minor);
                result = valueMinor != null && valueMinor > -1 ? ResponseCode.Successful : ResponseCode.Failed;
            }
            
            if (result == ResponseCode.Successful)
            {
                valueBuild = HaspReadFileInt(build);
                result = valueBuild != null && valueBuild > -1 ? ResponseCode.Successful : ResponseCode.Failed;
            }
            
            if (result == ResponseCode.Successful)
            {
                valueRevision = HaspReadFileInt(revision);
                result = valueRevision != null && valueRevision > -1 ? ResponseCode.Successful : ResponseCode.Failed;
            }
            // The casts run only on success, when all four values are known to be non-null.
            var cycloneVersion = result == ResponseCode.Successful ? new Version((int)valueMajor, (int)valueMinor, (int)valueBuild, (int)valueRevision) : null;
            
            CycloneVersionInHasp = cycloneVersion;
            Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? $"Successful read cycloneVersion from hasp; version = {cycloneVersion}" : $"Failed read cycloneVersion from hasp;");
            return new Tuple<ResponseCode, Version>(result, cycloneVersion);
        }
        
        /// <summary>
        /// Reads one float at the entry's cell. A null read gives Failed, and the null value is
        /// passed back with it.
        /// </summary>
        private Tuple<ResponseCode, float?> ReadFromHaspCalibration(CalibrationDataType calibrationDataType)
        {
            Logger.Log(LogLevel.Debug, $"Request to read calibration from hasp; calibration = {calibrationDataType}");
            var position = GetCalibrationMemoryAddress(calibrationDataType);
            var value = HaspReadFileFloat(position);
            var result = value != null ? ResponseCode.Successful : ResponseCode.Failed;
        
            Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? $"Successful read calibration from hasp; calibration = {calibrationDataType}" : $"Failed read calibration from hasp; calibration = {calibrationDataType}");
            return new Tuple<ResponseCode, float?>(result, value);
        }

        /// <summary>
        /// Reads by declared type. Bools accept only 0 or 1, so any other int in a bool cell fails;
        /// ints accept any value; floats accept any non-null read. A null nullable assigned to
        /// object boxes to null, which is what the null checks test.
        /// </summary>
        private Tuple<ResponseCode, object> ReadFromHaspParameter(ParameterIDs parameter, ValueType type)
        {                 
            Logger.Log(LogLevel.Debug, $"Request to read parameter from hasp; parameter = {parameter}");
            var position = GetParameterMemoryAddress(parameter);
            ResponseCode result;
            object value;
            
            switch (type)
            {
                case ValueType.Bool:
                    var boolValue = HaspReadFileInt(position);
                    // Mapping 0 to false and 1 to true mirrors the 0/1 encoding used by
                    // WriteToHaspParameter.
                    value = boolValue != null && (boolValue == 0 || boolValue == 1) ? boolValue != 0 : null;
                    result = value != null ? ResponseCode.Successful : ResponseCode.Failed;
                    break;
                case ValueType.Int:
                    value = HaspReadFileInt(position);
                    result = value != null ? ResponseCode.Successful : ResponseCode.Failed;
                    break;
                case ValueType.Float:
                    value = HaspReadFileFloat(position);
                    result = value != null ? ResponseCode.Successful : ResponseCode.Failed;
                    break;
                default:
                    value = null;
                    result = ResponseCode.InvalidInput;
                    break;
            }
            
            Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? $"Successful read from hasp; parameter = {parameter}" : $"Failed read from hasp; parameter = {parameter}");
            return new Tuple<ResponseCode, object>(result, value);
        }
        
        /// <summary>
        /// Reads the value by type, as ReadFromHaspParameter does, then the three time fields, each
        /// of which must be non-negative. The first failure skips the remaining reads and leaves
        /// their outputs null.
        /// </summary>
        private Tuple<ResponseCode, object, int?, int?, long?> ReadFromHaspCounter(CounterIDs counter, ValueType type)
        {                                 
            Logger.Log(LogLevel.Debug, $"Request to read counter from hasp; counter = {counter}");
            // All four addresses come from one record lookup, so they stay consistent with each
            // other.
            var (value, lastSystemOnTime, lastPrintTime, lastUpdatedTime) = GetCounterMemoryAddress(counter);     
            ResponseCode result;
            object v;
            int? vLastSystemOnTime = null;
            int? vLastPrintTime = null;
            long? vLastUpdatedTime = null;
            
            switch (type)
            {
                case ValueType.Bool:
                    var boolValue = HaspReadFileInt(value);
                    v = boolValue != null && (boolValue == 0 || boolValue == 1) ? boolValue != 0 : null;
                    result =  v != null ? ResponseCode.Successful : ResponseCode.Failed;
                    break;
                case ValueType.Int:
                    v = HaspReadFileInt(value);
                    result = v != null ? ResponseCode.Successful : ResponseCode.Failed;
                    break;
                case ValueType.Float:
                    v = HaspReadFileFloat(value);
                    result = v != null ? ResponseCode.Successful : ResponseCode.Failed;
                    break;
                default:
                    v = null;
                    result =  ResponseCode.InvalidInput;
                    break;
            }

            if (result == ResponseCode.Successful)
            {
                vLastSystemOnTime = HaspReadFileInt(lastSystemOnTime);
                result = vLastSystemOnTime != null && vLastSystemOnTime > -1 ? ResponseCode.Successful : ResponseCode.Failed;
            }
            
            if (result == ResponseCode.Successful)
            {
                vLastPrintTime = HaspReadFileInt(lastPrintTime);
                result = vLastPrintTime != null && vLastPrintTime > -1 ? ResponseCode.Successful : ResponseCode.Failed;
            }
            
            if (result == ResponseCode.Successful)
            {
                vLastUpdatedTime = HaspReadFileLong(lastUpdatedTime);
                result = vLastUpdatedTime != null && vLastUpdatedTime > -1 ? ResponseCode.Successful : ResponseCode.Failed;
            }
            
            Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? $"Successful read from hasp; counter = {counter}" : $"Failed read from hasp; counter = {counter}");
            return new Tuple<ResponseCode, object, int?, int?, long?>(result, v, vLastSystemOnTime, vLastPrintTime, vLastUpdatedTime);
        }

        /// <summary>
        /// Rebuilds the list, reads each entry and places it into a new SingleDrop CalibrationData
        /// by enum: drop weights into PrintheadDropWeightArr[0–5], densitometer values into
        /// PrintHeadVppArr[0–5]. It stops at the first failed read, and values already placed stay
        /// in the returned object.
        /// </summary>
        private Tuple<ResponseCode, ICalibrationData> ReadFromHaspAllCalibrations()
        {
            InitCalibrationsDictionary();
            ICalibrationData calibrations = new Services.Models.CalibrationData();
            calibrations.Name = nameof(PrintModeTypes.SingleDrop);
            var result = CalibrationsDictionary.Count > 0 ? ResponseCode.Successful : ResponseCode.Failed;
            
            foreach (var c in CalibrationsDictionary)
            {
                if (result == ResponseCode.Successful)
                {
                    var calibration = c.Value.CalName;
                    var (readResult, calibrationValue) = ReadFromHaspCalibration(calibration);
                    result = readResult;
                    if (result != ResponseCode.Successful || calibrationValue == null) break;

                    // The enum, not the list index, picks the array slot, so the sorted file order
                    // does not affect where a value lands.
                    switch (calibration)
                    {
                        case CalibrationDataType.PrintHeadDropWeight0:
                            calibrations.PrintheadDropWeightArr[0] = (float) calibrationValue;
                            break;
                        case CalibrationDataType.PrintHeadDropWeight1:
                            calibrations.PrintheadDropWeightArr[1] = (float) calibrationValue;
                            break;
                        case CalibrationDataType.PrintHeadDropWeight2:
                            calibrations.PrintheadDropWeightArr[2] = (float) calibrationValue;
                            break;
                        case CalibrationDataType.PrintHeadDropWeight3:
                            calibrations.PrintheadDropWeightArr[3] = (float) calibrationValue;
                            break;
                        case CalibrationDataType.PrintHeadDropWeight4:
                            calibrations.PrintheadDropWeightArr[4] = (float) calibrationValue;
                            break;
                        case CalibrationDataType.PrintHeadDropWeight5:
                            calibrations.PrintheadDropWeightArr[5] = (float) calibrationValue;
                            break;
                        case CalibrationDataType.DensitometerCalBlackX:
                            calibrations.PrintHeadVppArr[0] = (float) calibrationValue;
                            break;
                        case CalibrationDataType.DensitometerCalBlackY:
                            calibrations.PrintHeadVppArr[1] = (float)calibrationValue;
                            break;
                        case CalibrationDataType.DensitometerCalWhiteX:
                            calibrations.PrintHeadVppArr[2] = (float)calibrationValue;
                            break;
                        case CalibrationDataType.DensitometerCalWhiteY:
                            calibrations.PrintHeadVppArr[3] = (float)calibrationValue;
                            break;
                        case CalibrationDataType.DensitometerCalWhiteZ:
                            calibrations.PrintHeadVppArr[4] = (float)calibrationValue;
                            break;
                        case CalibrationDataType.DensitometerCalSum:
                            calibrations.PrintHeadVppArr[5] = (float)calibrationValue;
                            break;
                    }
                }
                else
                {
                    result = ResponseCode.Failed;
                    break;
                }
            }

            return new Tuple<ResponseCode, ICalibrationData>(result, calibrations);
        }
           
        /// <summary>
        /// Reads every backed-up parameter from the key into a copy of its database parameter. The
        /// first read failure stops the loop.
        /// </summary>
        private Tuple<ResponseCode, IList<IParameter>> ReadFromHaspAllParameters()
        {
            InitParametersDictionary();
            IList<IParameter> parameters = new List<IParameter>();
            var result = ParametersDictionary.Count > 0 ? ResponseCode.Successful : ResponseCode.Failed;

            foreach (var p in ParametersDictionary)
            {
                var (readResult, value) = ReadFromHaspParameter(p.Value.ParameterIDs, p.Value.ValueType);
                result = readResult;
                if (result != ResponseCode.Successful) break;

                // Copies each database parameter and replaces only its value. A parameter of any
                // other class is read but not added.
                switch (p.Value)
                {
                    case IntegerParameter integerParameter:
                        parameters.Add(new IntegerParameter(integerParameter) { Value = (int)value });
                        break;
                    case FloatParameter floatParameter:
                        parameters.Add(new FloatParameter(floatParameter) { Value = (float)value });
                        break;
                    case BooleanParameter booleanParameter:
                        parameters.Add(new BooleanParameter(booleanParameter) { Value = (bool)value });
                        break;
                }
            }

            return new Tuple<ResponseCode, IList<IParameter>>(result, parameters);
        }

        /// <summary>
        /// Reads every counter record from the key into a copy of its database counter; zero ticks
        /// give no last-updated time. The first read failure stops the loop.
        /// </summary>
        private Tuple<ResponseCode, IList<ICounter>> ReadFromHaspAllCounters()
        {
            InitCountersDictionary();
            IList<ICounter> counters = new List<ICounter>();
            var result = CountersDictionary.Count > 0 ? ResponseCode.Successful : ResponseCode.Failed;

            foreach (var c in CountersDictionary)
            {
                var (readResult, value, lastSystemOnTime, lastPrintTime, lastUpdatedTime) = ReadFromHaspCounter(c.Value.CounterIDs, c.Value.ValueType);
                result = readResult;
                if (result != ResponseCode.Successful) break;

                ICounter counter;
                switch (c.Value)
                {
                    case IntegerCounter integerCounter:
                        counter = new IntegerCounter(integerCounter) { Value = (int)value };
                        break;
                    case FloatCounter floatCounter:
                        counter = new FloatCounter(floatCounter) { Value = (float)value };
                        break;
                    case BooleanCounter booleanCounter:
                        counter = new BooleanCounter(booleanCounter) { Value = (bool)value };
                        break;
                    // Counters of any other class are read but skipped, so they are not restored.
                    default:
                        continue;
                }

                counter.LastSystemOnTime = lastSystemOnTime.GetValueOrDefault();
                counter.LastPrintTime = lastPrintTime.GetValueOrDefault();
                counter.LastUpdatedTime = lastUpdatedTime > 0 ? new DateTime(lastUpdatedTime.Value) : (DateTime?)null;
                counters.Add(counter);
            }

            return new Tuple<ResponseCode, IList<ICounter>>(result, counters);
        }

        /// <summary>
        /// Reads calibrations, then parameters, then counters, stopping at the first failure.
        /// Outputs of stages that did not run stay null, so callers must check the code before
        /// using them.
        /// </summary>
        private Tuple<ResponseCode, ICalibrationData, IList<IParameter>, IList<ICounter>> ReadFromHaspAllData()
        {      
            Logger.Log(LogLevel.Debug, "ReadFromHaspAllData - Start;");
            ICalibrationData calibrations = null;
            IList<IParameter> parameters = null;
            IList<ICounter> counters = null;
            var readCalibrationsResult = ReadFromHaspAllCalibrations();
            var result = readCalibrationsResult.Item1;
            calibrations = readCalibrationsResult.Item2;
         
            // Parameters are read only after all calibrations succeeded, so a partly read file
            // never reaches the parameter stage.
            if (result == ResponseCode.Successful)
            {
                var readParametersResult = ReadFromHaspAllParameters();
                result = readParametersResult.Item1;
                parameters = readParametersResult.Item2;
            }

            if (result == ResponseCode.Successful)
            {
                var readCountersResult = ReadFromHaspAllCounters();
                result = readCountersResult.Item1;
                counters = readCountersResult.Item2;
            }

            Logger.Log(LogLevel.Debug, result == ResponseCode.Successful ? "Successful ReadFromHaspAllData;" : "Failed ReadFromHaspAllData;");
            return new Tuple<ResponseCode, ICalibrationData, IList<IParameter>, IList<ICounter>>(result, calibrations, parameters, counters);
        }

        #region MaterialsLicenseApiWrapper

        /// <summary>
        /// The wrappers below each make one call into IMaterialsLicenseApiWrapper under
        /// _readWriteLock. Single accesses therefore never overlap, even when made from code that
        /// does not hold _haspLock, such as the layout and serial reads at the start of Initialize.
        /// </summary>
        private uint HaspReadRWFileSize()
        {
            lock (_readWriteLock)
            {
                return _materialsLicenseApi.HaspReadRWFileSize();
            }
        }
        
        /// <summary>
        /// Write wrappers pass on the API's success flag, which callers turn into Successful or
        /// Failed.
        /// </summary>
        private bool HaspWriteFileInt(int position, int input)
        {
            lock (_readWriteLock)
            {
                return _materialsLicenseApi.HaspWriteFileInt(position, input);
            }
        }
        /// <summary>
        /// Callers treat a null result as a failed read.
        /// </summary>
        private int? HaspReadFileInt(int position)
        {
            lock (_readWriteLock)
            {
                return _materialsLicenseApi.HaspReadFileInt(position);
            }
        }

        private bool HaspWriteFileFloat(int position, float input)
        {
            lock (_readWriteLock)
            {
                return _materialsLicenseApi.HaspWriteFileFloat(position, input);
            }
        }

        private float? HaspReadFileFloat(int position)
        {
            lock (_readWriteLock)
            {
                return _materialsLicenseApi.HaspReadFileFloat(position);
            }
        }

        /// <summary>
        /// Used for the 8-byte last-updated ticks field of each counter record.
        /// </summary>
        private bool HaspWriteFileLong(int position, long input)
        {
            lock (_readWriteLock)
            {
                return _materialsLicenseApi.HaspWriteFileLong(position, input);
            }
        }

        /// <summary>
        /// A null or negative result fails the counter read in ReadFromHaspCounter.
        /// </summary>
        private long? HaspReadFileLong(int position)
        {
            lock (_readWriteLock)
            {
                return _materialsLicenseApi.HaspReadFileLong(position);
            }
        }

        private bool HaspWriteFileDouble(int position, double input)
        {
            lock (_readWriteLock)
            {
                return _materialsLicenseApi.HaspWriteFileDouble(position, input);
            }
        }

        private double? HaspReadFileDouble(int position)
        {
            lock (_readWriteLock)
            {
                return _materialsLicenseApi.HaspReadFileDouble(position);
            }
        }

        #endregion
    }
}
