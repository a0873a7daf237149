/*
 * Runs rounds of built-in tests (BITs) for the printer. It keeps one BitEntry per test definition
 * that fits the machine type, offers tests by user level, and turns a user's choice into a planned
 * set by walking each test's dependencies. StartBitRound orders the planned tests so dependencies
 * come first, starts one maintenance sequence at a time on a background task, and waits for
 * maintenance and application PropertyChanged events before moving its cursor to the next test.
 * Step results, progress and heater readings come in through the public Set and Capture methods,
 * which update the entries and the shared BitStatuses. When a round ends or is aborted it
 * unsubscribes, pushes two printer parameters back, writes a text report and may unlock the front
 * door; MaintenanceManager and ApplicationManager must be assigned before a round starts.
 */
using Common.Business;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Logging;
using Common.Business.Models;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Devices.Communications;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Business.Managers
{
    /// <summary>
    /// A round moves through these stages. Selection marks entries Planned. StartBitRound builds
    /// the order and sets IsRunning. Each step then runs as a sequence driven by events.
    /// BitRoundCompleted clears IsRunning. ClearTestsForNextRound puts every entry back to Unknown.
    /// </summary>
    public class DiagnosticManager : ManagerBase, IDiagnosticManager, IDiagnosticReport
    {
        private IPrinter _printer;
        private IMachineConfiguration _machineConfiguration;
        private IMaintenanceManager _maintenanceManager;
        private IApplicationManager _applicationManager;
        private IMaterialsLicenseApiWrapper _materialsLicenseApi;
        private IParameterManager _parameterManager;
        /// <summary>
        /// Built once in the constructor and kept in definition order, which BuildBitsOrderInRound
        /// follows when it walks the planned entries.
        /// </summary>
        private List<BitEntry> _bitEntries;
        /// <summary>
        /// Cursor into _bitsOrderInRound: the index of the step being run. It counts parent and
        /// child positions alike, so a finished parent sequence moves it past the parent and all
        /// its children at once.
        /// </summary>
        private int _currentBitsFinished = 0;
        /// <summary>
        /// Counts SetBitResult calls in the current round; with
        /// _totalBitsInCurrentRoundWithoutParents it drives GetBitProgress.
        /// </summary>
        private int _currentBitsFinishedWithoutParents = 0;
        /// <summary>
        /// Number of ids in the round order at start, parents included; RunBitInRound stops
        /// searching once the cursor reaches it.
        /// </summary>
        private int _totalBitsInCurrentRound = 0;
        /// <summary>
        /// Only ids with a real step (StepId other than -1), the ones that appear in results and
        /// the report.
        /// </summary>
        private int _totalBitsInCurrentRoundWithoutParents = 0;
        private bool _isRunning = false;
        private BitReportLogModel _bitReportLogger;
        private readonly string _printerSerialNumber;
        private readonly string _cycloneVersion;
        /// <summary>
        /// Execution order for the round, each id at most once. Dependencies are placed before the
        /// tests that need them.
        /// </summary>
        private List<IGlobalTestId> _bitsOrderInRound = new List<IGlobalTestId>();
        /// <summary>
        /// One lock guards entries, counters and order. C# lock is reentrant, so a method that
        /// holds it can call helpers that take it again, as in StartBitRound, BuildBitsOrderInRound
        /// and RunBitInRound.
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// Baseline readings from CaptureFirstHeaterTemperature. The dictionary is cleared at every
        /// round start and by ClearTestsForNextRound, so a second capture needs a first capture in
        /// the same round.
        /// </summary>
        private Dictionary<Heaters, float> _capturedHeatersTemperatures = new Dictionary<Heaters, float>();
        /// <summary>
        /// Ranks user levels; a caller may run any test whose rank is lower than or equal to its
        /// own. Keys use the normalised form produced by UserLevelNameToId_NoCaseSensitive.
        /// </summary>
        private static Dictionary<string, int> _userLevelToIdMap = new Dictionary<string, int>
        {
            {"operator", 0},
            {"serviceengineer", 1}
        };
        /// <summary>
        /// Text for results and the report. A step still Planned when the round ended shows as
        /// Skipped, and one still in progress shows as Abort. Unknown entries are filtered out
        /// before this map is read.
        /// </summary>
        private static Dictionary<BitState, string> _bitStateToTextMap = new Dictionary<BitState, string>
        {
            {BitState.Unknown, ""},
            {BitState.Planned, "Skipped"},
            {BitState.BITInProgress, "Abort"},
            {BitState.Passed, "Pass"},
            {BitState.Failed, "Fail"}
        };

        public object[] BitSampleList { get; set; }

        /// <summary>
        /// Order matters here. _parameterManager must be set before GetPrinterSerialNumber, and
        /// _machineConfiguration before CreateBitEntries. A null allBitDefinitions is allowed and
        /// yields no entries.
        /// </summary>
        public DiagnosticManager(
            IMachineConfiguration machineConfiguration,
            IErrorHandler errorHandler,
            IParameterManager parameterManager,
            IPrinter printer,
            IMaterialsLicenseApiWrapper materialsLicenseApi,
            List<BitDefinition> allBitDefinitions,
            string cycloneVersion)
            : base(errorHandler)
        {
            _machineConfiguration = machineConfiguration ?? throw new ArgumentNullException(nameof(machineConfiguration));
            _parameterManager = parameterManager ?? throw new ArgumentNullException(nameof(parameterManager));
            _materialsLicenseApi = materialsLicenseApi ?? throw new ArgumentNullException(nameof(materialsLicenseApi));
            _cycloneVersion = cycloneVersion ?? throw new ArgumentNullException(nameof(cycloneVersion));

            _printer = printer ?? throw new ArgumentNullException(nameof(printer));
            _printerSerialNumber = GetPrinterSerialNumber();

            CreateBitEntries(allBitDefinitions);
            // Starts at -1/-1/-1, the value SetBitResult treats as "no step set". Later code
            // changes this object's fields in place rather than assigning a new one.
            CurrentBitIdRunning = new GlobalTestId(-1, -1, -1);
            _bitStatuses = new BitStatuses();
            // One report logger is created here with the serial number; WriteBitReport opens a new
            // file on it for each round.
            _bitReportLogger = new BitReportLogModel(new DataQueue<string>(0), _printerSerialNumber);
        }

        /// <summary>
        /// Assigned after construction. IsRunning, Subscribe and CheckIfSequenceEnded dereference
        /// it, so it has to be set before StartBitRound.
        /// </summary>
        public IMaintenanceManager MaintenanceManager
        {
            set
            {
                _maintenanceManager = value;
            }
        }

        /// <summary>
        /// Assigned after construction. AbortBitRound, RunBitInRound, CheckIfSequenceEnded and
        /// BitRoundCompleted dereference it, so it has to be set before a round starts.
        /// </summary>
        public IApplicationManager ApplicationManager
        {
            set
            {
                _applicationManager = value;
            }
        }

        private string GetPrinterSerialNumber()
        {
            int idNumber = _parameterManager.GetIntegerValue(ParameterIDs.PRINTER_ID_NUMBER);
            string serialNumber = _parameterManager.GetStringValue(ParameterIDs.PRINTER_SERIAL_NUMBER);

            // The serial text is followed by the id, padded to at least four digits. Serial "SN"
            // with id 42 gives "SN0042"; an id of 12345 is printed in full.
            return $"{serialNumber}{Convert.ToInt32(idNumber):D4}";
        }

        private void CreateBitEntries(List<BitDefinition> allBitDefinitions)
        {
            _bitEntries = new List<BitEntry>();
            if (allBitDefinitions == null) return;

            // An entry is made only for definitions whose MachineTypes contains the current
            // machine type, and entries keep the definitions' order.
            List<BitDefinition> bitDefinitions = allBitDefinitions.Where(def => def.MachineTypes.Contains(_machineConfiguration.MachineType)).ToList();
            foreach (BitDefinition bitDef in bitDefinitions)
            {
                _bitEntries.Add(new BitEntry(bitDef));
            }
        }

        public (IGlobalTestId bitId, string bitName)[] GetBitDataList(string currentUserLevel)
        {
            var bitDataList = new List<(IGlobalTestId Id, string Text)>();

            // An entry is offered when it is Selectable and its user level ranks at or below the
            // caller's. An unrecognised level on either side logs an error and hides the entry, so
            // an unknown caller level returns an empty array.
            _bitEntries.Where(ent => ent.Selectable && IsBitCompatibleWithCurrentUserLevel(currentUserLevel, ent.UserLevel)).ToList().ForEach(ent => bitDataList.Add((ent.GlobalTestId, ent.TestName)));

            return bitDataList.ToArray();
        }

        public void SetSelectedBitDataList(IGlobalTestId[] bitIds)
        {
            // A null or empty selection returns before anything is cleared, leaving the previous
            // selection and round state as they were.
            if (bitIds == null || bitIds.Length == 0) return;

            // Everything is reset first, so each call replaces the selection rather than adding to
            // it. The top-level picks are selected with no MandatedBy.
            ClearTestsForNextRound();
            SelectDependencies(bitIds, null);
        }

        public void ClearTestsForNextRound()
        {
            lock (_lock)
            {
                // Entries go back to Unknown with no MandatedBy or Reason, so nothing is planned
                // until the next selection. IsRunning and the event subscriptions are left alone.
                _bitEntries.ForEach(e => 
                {
                    e.MandatedBy = null;
                    e.Reason = null;
                    e.BitState = BitState.Unknown;
                });
                _bitsOrderInRound.Clear();
                _currentBitsFinished = 0;
                _currentBitsFinishedWithoutParents = 0;
                _totalBitsInCurrentRound = 0;
                _totalBitsInCurrentRoundWithoutParents = 0;
                // The id is reset field by field, which keeps the same object that
                // CurrentBitIdRunning exposes.
                CurrentBitIdRunning.GroupId = -1;
                CurrentBitIdRunning.TestId = -1;
                CurrentBitIdRunning.StepId = -1;
                _bitStatuses.Reset();
                _capturedHeatersTemperatures.Clear();
                _bitAccumulatedFailureReason = null;
            }
        }

        public void StartBitRound()
        {
            lock (_lock)
            {
                // Per-round statuses, heater baselines and the gathered failure text are reset.
                // Entry states are kept, because the Planned marks from selection are what
                // BuildBitsOrderInRound reads.
                _bitStatuses.Reset();
                _capturedHeatersTemperatures.Clear();
                _bitAccumulatedFailureReason = null;
                BuildBitsOrderInRound();
                // With nothing planned the method logs and returns without setting IsRunning or
                // subscribing, so no report is written.
                if (_bitsOrderInRound.Count() == 0)
                {
                    Logger.Log(LogLevel.Error, "== No BITs defined for BIT round.");
                    return;
                }
                LogBitsOrderInRound();
                _currentBitsFinished = 0;
                _currentBitsFinishedWithoutParents = 0;
                // Example: the order [P, P.1, P.2, X] gives a total of 4, and 3 without parents.
                _totalBitsInCurrentRound = _bitsOrderInRound.Count;
                _totalBitsInCurrentRoundWithoutParents = _bitsOrderInRound.Where(bitId => bitId.StepId != -1).Count();
                // Handlers are attached before IsRunning is set and before the first sequence
                // starts, so the end of that first sequence is observed.
                Subscribe();
                IsRunning = true;
                Logger.Log(LogLevel.Debug, "== BIT Round started.");
                // If no step could start, because all were skipped or an id was unknown, the round
                // ends at once as not cancelled and a report is still written.
                if (!RunBitInRound()) BitRoundCompleted(false);
            }
        }

        public void AbortBitRound()
        {
            // Abort does nothing unless a round is running. BitRoundCompleted checks IsRunning
            // under the lock, so only the first of this call and an event-driven completion takes
            // effect.
            if (!IsRunning) return;

            _applicationManager.CancelledByUser = true;
            _applicationManager.Cancel();
            BitRoundCompleted(true);
        }

        /// <summary>
        /// Get information about current BIT execution progress (total BITs, current finished)
        /// </summary>
        public IBitProgress GetBitProgress()
        {
            lock (_lock)
            {
                string currentBitName = "";
                // A name is looked up only while real steps remain. Before a round, or once all
                // steps have results, the name is empty. Example: with a total of 3 and 1
                // finished, it is the TestName of CurrentBitIdRunning.
                if (_totalBitsInCurrentRoundWithoutParents > 0 && _currentBitsFinishedWithoutParents < _totalBitsInCurrentRoundWithoutParents)
                {
                    BitEntry bitEntry = _bitEntries.FirstOrDefault(e => e.GlobalTestId == CurrentBitIdRunning);
                    if (bitEntry == null)
                        Logger.Log(LogLevel.Error, $"== Received unknown BIT id = {CurrentBitIdRunning}. Cannot find BIT entry.");
                    else
                        currentBitName = bitEntry.TestName;
                }
                return new BitProgress(_totalBitsInCurrentRoundWithoutParents, _currentBitsFinishedWithoutParents, currentBitName);
            }
        }

        /// <summary>
        /// Get information about finished BIT results
        /// </summary>
        public IBitResult[] GetBitResults()
        {
            lock (_lock)
            {
                var bitResults = new List<IBitResult>();
                // Results follow run order, cover real steps only, and skip Unknown entries; a
                // step the round never reached comes out as Skipped.
                foreach (IGlobalTestId bitId in _bitsOrderInRound)
                {
                    if (bitId.StepId == -1) continue; // Don't report results for virtual step BITs

                    BitEntry bitEntry = _bitEntries.FirstOrDefault(e => e.GlobalTestId == bitId);
                    if (bitEntry == null)
                    {
                        Logger.Log(LogLevel.Error, $"== Received unknown BIT id = {bitId}. Cannot find BIT entry.");
                        continue;
                    }
                    if (bitEntry.BitState == BitState.Unknown) continue;        // Received unknown status

                    string bitStateText;
                    if (!_bitStateToTextMap.TryGetValue(bitEntry.BitState, out bitStateText))
                    {
                        Logger.Log(LogLevel.Error, $"== Got unknown status result for BIT id = {bitId}. Ignore.");
                        continue;
                    }

                    bitResults.Add(new BitResult(bitEntry.TestName, bitStateText));
                }
                return bitResults.ToArray();
            }
        }

        #region Private Methods

        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }
            private set
            {
                // Only real changes pass, so the log line, the maintenance manager flag and the
                // notification fire once per transition.
                if (_isRunning == value) return;

                Logger.Log(LogLevel.Debug, $"== BIT IsRunning changed to {value}.");
                _isRunning = value;
                // This dereferences _maintenanceManager, so changing IsRunning before
                // MaintenanceManager is assigned throws.
                _maintenanceManager.IsBitRunning = value;
                NotifyPropertyChanged("", nameof(IsRunning));
            }
        }

        public IGlobalTestId CurrentBitIdRunning { get; private set; }

        /// <summary>
        /// Convert User Level name (case insensitive) to numeric value: OPERATOR = 0, SERVICE_ENGINEER = 1. Return -1 for unknown.
        /// </summary>
        private static int UserLevelNameToId_NoCaseSensitive(string userLevelName)
        {
            // ToLower means a null name throws NullReferenceException. Underscores are removed
            // before lowercasing, so SERVICE_ENGINEER and serviceEngineer map to the same key.
            if (_userLevelToIdMap.TryGetValue(userLevelName.Replace("_", "").ToLower(), out int id))
                return id;
            else
                return -1;
        }

        /// <summary>
        /// Check if defined Bit User Level is compatible with current User level. Examples:
        /// - User Level OPERATOR can start BITs that have 'operator' User Level, but he cannot run BITs defined with 'serviceEngineer' User Level;
        /// - User Level SERVICE_ENGINEER can start BITs that have 'operator' User Level and BITs that have 'ServiceEngineer' User Level.
        /// </summary>
        /// <param name="currentUserLevel">OPERATOR or SERVICE_ENGINEER</param>
        /// <param name="bitUserLevel">'operator' or 'serviceEngineer' strings as defined in BIT xml configuration file</param>
        private static bool IsBitCompatibleWithCurrentUserLevel(string currentUserLevel, string bitUserLevel)
        {
            int currentUserLevelId = UserLevelNameToId_NoCaseSensitive(currentUserLevel);
            if (currentUserLevelId == -1)
            {
                Logger.Log(LogLevel.Error, "== Unknown currentUserLevel = " + currentUserLevel + ".");
                return false;
            }
            int bitUserLevelId = UserLevelNameToId_NoCaseSensitive(bitUserLevel);
            if (bitUserLevelId == -1)
            {
                Logger.Log(LogLevel.Error, "== Unknown bitUserLevel = " + bitUserLevel + ".");
                return false;
            }
            // Example: SERVICE_ENGINEER (1) against a test for operator (0) gives true; OPERATOR
            // (0) against a test for serviceEngineer (1) gives false.
            return currentUserLevelId >= bitUserLevelId;
        }

        /// <summary>
        /// Recursive partner of SelectBitForRunning. mandatedBy is the id whose selection caused
        /// these picks, or null for the user's own choices.
        /// </summary>
        private void SelectDependencies(IGlobalTestId[] bitIds, IGlobalTestId mandatedBy)
        {
            if (bitIds == null || bitIds.Length == 0) return;

            foreach (IGlobalTestId bitId in bitIds)
            {
                // Ids with no entry are logged and skipped; the rest of the list is still
                // processed.
                BitEntry bitEntry = _bitEntries.FirstOrDefault(e => e.GlobalTestId == bitId);
                if (bitEntry == null)
                {
                    Logger.Log(LogLevel.Error, $"== Received unknown BIT id = {bitId}. This test will not be selected.");
                    continue;
                }
                if (bitEntry.GlobalTestId.StepId == -1)                                                         // Selected Parent: run all children steps
                {
                    if (string.IsNullOrEmpty(bitEntry.TestSequenceName))                                        // BIT Step: Parent test_group/test_id with defaults step_id=-1: run virtual test-sequence
                    {
                        // A parent with no sequence of its own is never marked Planned, so it
                        // never enters the round. Each child with a real step is planned instead,
                        // inherits the parent's dependencies and is recorded as mandating them.
                        var childrenBits = _bitEntries.Where(e => e.GlobalTestId.GroupId == bitId.GroupId && e.GlobalTestId.TestId == bitId.TestId && e.GlobalTestId.StepId != -1).ToList();
                        if (childrenBits.Count == 0)
                        {
                            Logger.Log(LogLevel.Error, $"== Selected BIT id = {bitId} with StepId = -1 that doesn't have children with real steps. This test will not run.");
                            continue;
                        }
                        foreach (BitEntry childBit in childrenBits)
                            SelectBitForRunning(childBit, mandatedBy, bitEntry.Dependencies.ToArray());
                    }
                    else                                                                                        // Parent: all children steps will be selected later
                    {
                        var childrenBits = _bitEntries.Where(e => e.GlobalTestId.GroupId == bitId.GroupId && e.GlobalTestId.TestId == bitId.TestId && e.GlobalTestId.StepId != -1).ToList();
                        if (childrenBits.Count == 0)
                        {
                            Logger.Log(LogLevel.Error, $"== Selected BIT id = {bitId} with StepId = -1 with defined sequence \"{bitEntry.TestSequenceName}\" doesn't contain children BITs. This parent test will not run.");
                            continue;
                        }
                        // A parent with its own sequence is planned itself. SelectBitForRunning
                        // also marks its real-step children Planned, so they enter the round
                        // order.
                        SelectBitForRunning(bitEntry, mandatedBy);                                              // Select it and later check dependencies and select all real steps.
                    }
                }
                else                                                                                            // Selected BIT Step: run all dependencies and select it
                    SelectBitForRunning(bitEntry, mandatedBy);
            }
        }

        /// <summary>
        /// Select BIT step to run and parent dependencies to run before it in round
        /// </summary>
        private void SelectBitForRunning(IBitEntry bitEntry, IGlobalTestId? mandatedBy, IGlobalTestId[]? parentDependencies = null)
        {
            // An entry without a sequence name is dropped entirely: it is not planned and its
            // dependencies are not walked.
            if (string.IsNullOrEmpty(bitEntry.TestSequenceName))
            {
                Logger.Log(LogLevel.Error, $"== Selected BIT id = {bitEntry.GlobalTestId} doesn't contain the sequence name. This test cannot run. Ignore...");
                return;
            }
            // MandatedBy gathers every test that required this one, even when it is already
            // planned, so the planning log can list them all.
            if (mandatedBy != null)
            {
                if (bitEntry.MandatedBy == null) bitEntry.MandatedBy = new HashSet<IGlobalTestId>();
                bitEntry.MandatedBy.Add(mandatedBy);
            }
            // An entry that is already Planned stops here, so shared dependencies are walked once.
            // Example: A and B both depend on C; C is walked once and ends with MandatedBy {A, B}.
            if (bitEntry.BitState != BitState.Planned)
            {
                bitEntry.BitState = BitState.Planned;

                if (bitEntry.GlobalTestId.StepId == -1)
                {
                    var childrenBits = _bitEntries.Where(e => e.GlobalTestId.GroupId == bitEntry.GlobalTestId.GroupId && e.GlobalTestId.TestId == bitEntry.GlobalTestId.TestId && e.GlobalTestId.StepId != -1).ToList();
                    if (childrenBits.Count == 0)
                    {
                        Logger.Log(LogLevel.Error, $"== Selected BIT id = {bitEntry.GlobalTestId} with StepId = -1 with defined sequence \"{bitEntry.TestSequenceName}\" doesn't contain children BITs. This parent test will not run.");
                        return;
                    }
                    // Children are only marked Planned here; their own dependencies are not walked
                    // from this point.
                    foreach (BitEntry childBit in childrenBits)
                        childBit.BitState = BitState.Planned;
                }
                // Inherited parent dependencies and the entry's own dependencies are both recorded
                // as mandated by this entry. The order of selection here does not set the run
                // order; BuildBitsOrderInRound does.
                if (parentDependencies != null) SelectDependencies(parentDependencies, bitEntry.GlobalTestId);
                SelectDependencies(bitEntry.Dependencies.ToArray(), bitEntry.GlobalTestId);
            }
        }

        /// <summary>
        /// Walks entries in definition order and places each planned one after its dependencies.
        /// Example: A depends on B and B on C, all planned and listed A, B, C. AddBitToRound(A)
        /// adds C, then B, then A, and B and C are later skipped as already present.
        /// </summary>
        private void BuildBitsOrderInRound()
        {
            lock (_lock)
            {
                _bitsOrderInRound.Clear();
                foreach (BitEntry bitEntry in _bitEntries)
                {
                    if (bitEntry.BitState == BitState.Planned && !_bitsOrderInRound.Contains(bitEntry.GlobalTestId))
                    {
                        AddBitToRound(bitEntry);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first. Every dependency not yet in the order is added, with its own dependencies,
        /// before this entry. The Planned state is not checked, and CanBitRun later refuses any
        /// dependency that is not Planned.
        /// </summary>
        private void AddBitToRound(IBitEntry bitEntry)
        {
            if (bitEntry.Dependencies != null)
            {
                foreach (var dependency in bitEntry.Dependencies)
                {
                    if (_bitsOrderInRound.Contains(dependency)) continue;

                    BitEntry dependencyEntry = _bitEntries.FirstOrDefault(e => e.GlobalTestId == dependency);
                    if (dependencyEntry == null)
                    {
                        Logger.Log(LogLevel.Error, $"== Defined unknown dependency BIT = {dependency} for BIT = {bitEntry.GlobalTestId}. This dependency will not run.");
                        return;
                    }
                    AddBitToRound(dependencyEntry);
                }
            }
            // This check keeps each id once when a dependency chain has already added this entry.
            if (!_bitsOrderInRound.Contains(bitEntry.GlobalTestId)) _bitsOrderInRound.Add(bitEntry.GlobalTestId);
        }

        private void LogBitsOrderInRound()
        {
            lock (_lock)
            {
                Logger.Log(LogLevel.Debug, "=========== Planned Built-in-Tests:");
                // The index is advanced inside the loop, so a parent's children are used up with
                // it and numbered under it. Example: [P, P.1, P.2, Y] logs 1, 1.1, 1.2, 4, because
                // Y keeps its list position.
                for (int i = 0; i < _bitsOrderInRound.Count;)
                {
                    BitEntry bitEntry = _bitEntries.FirstOrDefault(e => e.GlobalTestId == _bitsOrderInRound[i]);
                    if (bitEntry == null)
                    {
                        Logger.Log(LogLevel.Error, $"== Received unknown BIT id = {_bitsOrderInRound[i]}. This test will not run.");
                        i++;
                        continue;
                    }
                    if (_bitsOrderInRound[i].StepId == -1)                                               // Parent
                    {
                        if (bitEntry.MandatedBy != null)
                            Logger.Log(LogLevel.Debug, $"== {i + 1} BIT: {_bitsOrderInRound[i]}, MandatedBy = {string.Join(", ", bitEntry.MandatedBy)}");
                        else
                            Logger.Log(LogLevel.Debug, $"== {i + 1} BIT: {_bitsOrderInRound[i]}");

                        int parentIndex = i++;
                        bool bitsFromPastGroup = false;
                        // Children are taken while the next ids share the parent's group and test
                        // and have a real step. The first id that does not match ends the group
                        // and is left for the outer loop.
                        while (!bitsFromPastGroup && i < _bitsOrderInRound.Count)                       // Children steps
                        {
                            if (_bitsOrderInRound[i].GroupId == _bitsOrderInRound[parentIndex].GroupId && _bitsOrderInRound[i].TestId == _bitsOrderInRound[parentIndex].TestId && _bitsOrderInRound[i].StepId != -1)
                            {
                                bitEntry = _bitEntries.FirstOrDefault(e => e.GlobalTestId == _bitsOrderInRound[i]);
                                if (bitEntry == null)
                                {
                                    Logger.Log(LogLevel.Error, $"== Received unknown BIT id = {_bitsOrderInRound[i]}. This test will not run.");
                                    i++;
                                    continue;
                                }
                                if (bitEntry.MandatedBy != null)
                                    Logger.Log(LogLevel.Debug, $"== {parentIndex + 1}.{i - parentIndex} BIT: {_bitsOrderInRound[i]}, MandatedBy = {string.Join(", ", bitEntry.MandatedBy)}");
                                else
                                    Logger.Log(LogLevel.Debug, $"== {parentIndex + 1}.{i - parentIndex} BIT: {_bitsOrderInRound[i]}");

                                i++;
                            }
                            else
                            {
                                bitsFromPastGroup = true;
                            }
                        }
                    }
                    else                                                                                // Child (StepId != -1)
                    {
                        if (bitEntry.MandatedBy != null)
                            Logger.Log(LogLevel.Debug, $"== {i + 1} BIT: {_bitsOrderInRound[i]}, MandatedBy = {string.Join(", ", bitEntry.MandatedBy)}");
                        else
                            Logger.Log(LogLevel.Debug, $"== {i + 1} BIT: {_bitsOrderInRound[i]}");

                        i++;
                    }
                }
                Logger.Log(LogLevel.Debug, "====================================");
            }
        }

        /// <summary>
        /// Subscriptions exist only while a round runs: StartBitRound adds them and
        /// BitRoundCompleted removes them. Each += needs a matching -=, or the handlers would run
        /// twice on the next round.
        /// </summary>
        private void Subscribe()
        {
            _maintenanceManager.PropertyChanged += OnMaintenanceManagerPropertyChanged;
            _applicationManager.PropertyChanged += OnApplicationManagerPropertyChanged;
        }

        private void Unsubscribe()
        {
            _maintenanceManager.PropertyChanged -= OnMaintenanceManagerPropertyChanged;
            _applicationManager.PropertyChanged -= OnApplicationManagerPropertyChanged;
        }

        /// <summary>
        /// Both handlers lead into CheckIfSequenceEnded. It reads the current state of both
        /// managers rather than the changed value, so either event can detect the end of a
        /// sequence.
        /// </summary>
        private void OnMaintenanceManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IMaintenanceManager.InMaintenance))
            {
                CheckIfSequenceEnded();
            }
        }

        private void OnApplicationManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IApplicationManager.State))
            {
                CheckIfSequenceEnded();
            }
        }

        private void CheckIfSequenceEnded()
        {
            // While maintenance is still active, the current sequence has not ended.
            if (_maintenanceManager.InMaintenance) return;

            ApplicationState state = _applicationManager.State;
            // Only these four states count as the sequence having returned; any other state waits
            // for a later event.
            if (state != ApplicationState.Ready && state != ApplicationState.ToolsModeReady && state != ApplicationState.ToolsModeFaulted && state != ApplicationState.QuickStart) return;

            // A user or error cancel, or arrival in either tools-mode state, ends the round as
            // cancelled. The second argument is true for an error cancel or for either tools-mode
            // state.
            if (_maintenanceManager.CancelledByUser || _maintenanceManager.CancelledByError || state == ApplicationState.ToolsModeReady || state == ApplicationState.ToolsModeFaulted)
            {
                BitRoundCompleted(true, _maintenanceManager.CancelledByError || state == ApplicationState.ToolsModeFaulted || state == ApplicationState.ToolsModeReady);
            }
            else
            {
                // Otherwise the cursor moves past the finished sequence and the next runnable step
                // starts; when none is left the round ends normally.
                CurrentSequenceCompletedAndMoveNext();
                if (!RunBitInRound()) BitRoundCompleted(false);
            }
        }

        /// <summary>
        /// The IsRunning check under the lock makes completion happen once, whether it comes from
        /// AbortBitRound, an event or StartBitRound.
        /// </summary>
        private void BitRoundCompleted(bool isCancelled, bool isCanceledByError = false)
        {
            lock (_lock)
            {
                if (!IsRunning) return;

                // From here on, CurrentSequenceCompletedAndMoveNext, RunBitInRound, CanBitRun and
                // SetBitResult all return early because IsRunning is false.
                IsRunning = false;
                // Removing the handlers stops further state events from starting another step.
                Unsubscribe();
                RestoreFwParams();
                if (isCancelled) Logger.Log(LogLevel.Debug, "== BIT Round cancelled."); else Logger.Log(LogLevel.Debug, "== BIT Round finished.");
                // The report is written for finished and cancelled rounds alike, from the entry
                // states as they now stand.
                WriteBitReport();
                // The door is unlocked only in QuickStart or when the printer reports Ready;
                // otherwise its lock state is not touched.
                if (_applicationManager.State == ApplicationState.QuickStart || _printer.Status == PrinterStatus.Ready)
                {
                    Logger.Log(LogLevel.Debug, $"End of BIT round ApplicationState = {_applicationManager.State}, PrinterStatus = {_printer.Status}): unlock the front door");
                    _printer.LockUnlockDoor(false);
                }
            }
        }

        private void RestoreFwParams()
        {
            // For these two parameters, the values held by the parameter manager are sent back to
            // the printer, and then environment control is switched off.
            var fwParamsToReset = new[]
            {
                ParameterIDs.TIP_CLEAR_STAGE_PURGE_LENGTH,
                ParameterIDs.WAKE_TIP_CLEAR_STAGE_INTERVAL};

            var paramsToReset = new List<KeyValuePair<ParameterIDs, object>>();
            foreach (var paramId in fwParamsToReset)
            {
                paramsToReset.Add(new KeyValuePair<ParameterIDs, object>(paramId, _parameterManager.GetValue(paramId)));
            }

            if (paramsToReset.Any())
            {
                _printer.SetParameters(paramsToReset);
            }

            _printer.SetEnvironmentControlState(EnvironmentControlState.Off);
        }

        private void WriteBitReport()
        {
            // One timestamp is used both for the new log file and for the header line.
            DateTime now = DateTime.Now;
            _bitReportLogger.RecreateNewLogFile(now);
            BitReportLogger.Log($"Diagnostic Tests Report File");
            BitReportLogger.Log($"===================================================");
            BitReportLogger.Log($"Report Date and Time   - {now:yyyy-MM-dd HH:mm:ss}");
            BitReportLogger.Log($"Printer Serial Number  - {_printerSerialNumber}");
            // Printer Type is the first licensed package name. With no names, FirstOrDefault gives
            // null, which interpolates as an empty string.
            BitReportLogger.Log($"Printer Type           - {_materialsLicenseApi.GetLicensedPackageNameList().FirstOrDefault()}");
            BitReportLogger.Log($"Software Version       - {_cycloneVersion}");
            lock (_lock)
            {
                BitReportLogger.Log($"Overall Result         - {GetOverallResult()}");
                BitReportLogger.Log($"===================================================\n");

                // The filtering matches GetBitResults: real steps in run order, with Unknown
                // entries skipped. A Failure Reason line is added only for failed steps.
                foreach (IGlobalTestId bitId in _bitsOrderInRound)
                {
                    if (bitId.StepId == -1) continue; // Don't report results for virtual step BITs
                    BitEntry bitEntry = _bitEntries.FirstOrDefault(e => e.GlobalTestId == bitId);
                    if (bitEntry == null)
                    {
                        Logger.Log(LogLevel.Error, $"== Received unknown BIT id = {bitId}. Cannot find BIT entry.");
                        continue;
                    }
                    if (bitEntry.BitState == BitState.Unknown) continue;        // Received unknown status

                    string bitStateText;
                    if (!_bitStateToTextMap.TryGetValue(bitEntry.BitState, out bitStateText))
                    {
                        Logger.Log(LogLevel.Error, $"== Got unknown status result for BIT id = {bitId}. Ignore.");
                        continue;
                    }
                    BitReportLogger.Log($"Test Name      - \"{bitEntry.TestName}\"");
                    BitReportLogger.Log($"Test Result    - {bitStateText}");
                    if (bitEntry.BitState == BitState.Failed)
                        BitReportLogger.Log($"Failure Reason - {bitEntry.Reason}");
                    BitReportLogger.Log($"---------------------------------------------------\n");
                }
            }
            // Flushing NLog pushes pending log output out before the method returns.
            NLog.LogManager.Flush();
        }

        private string GetOverallResult()
        {
            string failText, passText;
            lock (_lock)
            {
                // The result is Fail as soon as any real step is Planned, in progress or Failed.
                // It is Pass otherwise, including a round whose real steps are all Unknown or that
                // has none.
                foreach (IGlobalTestId bitId in _bitsOrderInRound)
                {
                    if (bitId.StepId == -1) continue; // Don't report results for virtual step BITs
                    BitEntry bitEntry = _bitEntries.FirstOrDefault(e => e.GlobalTestId == bitId);
                    if (bitEntry == null)
                    {
                        Logger.Log(LogLevel.Error, $"== Received unknown BIT id = {bitId}. Cannot find BIT entry.");
                        continue;
                    }
                    if (bitEntry.BitState == BitState.Unknown) continue;        // Received unknown status

                    if (bitEntry.BitState != BitState.Passed)
                    {
                        if (_bitStateToTextMap.TryGetValue(BitState.Failed, out failText))
                            return failText;
                        Logger.Log(LogLevel.Error, $"== Got unknown status result {BitState.Failed}. Return Fail status.");
                        return "Fail";
                    }
                }
                if (_bitStateToTextMap.TryGetValue(BitState.Passed, out passText))
                    return passText;
                Logger.Log(LogLevel.Error, $"== Got unknown status result {BitState.Passed}. Return Pass status.");
                return "Pass";
            }
        }

        private void CurrentSequenceCompletedAndMoveNext()
        {
            lock (_lock)
            {
                if (!IsRunning) return;
                // Past the end the cursor is still incremented, which keeps it beyond the list so
                // RunBitInRound starts nothing more.
                if (_currentBitsFinished >= _bitsOrderInRound.Count)
                {
                    _currentBitsFinished++;
                    return;
                }
                if (_bitsOrderInRound[_currentBitsFinished].StepId == -1)                                                        // Parent
                {
                    Logger.Log(LogLevel.Debug, $"== {_currentBitsFinished + 1} BIT: {_bitsOrderInRound[_currentBitsFinished]} finished.");
                    // A parent ran as one sequence that covers its children, so the cursor skips
                    // the parent and every real-step entry of its group and test. With [P, P.1,
                    // P.2, X] at cursor 0 it moves to 3. The children are counted over all
                    // entries, not only those in the round.
                    int childrenCount = _bitEntries.Where(e => e.GlobalTestId.GroupId == _bitsOrderInRound[_currentBitsFinished].GroupId && e.GlobalTestId.TestId == _bitsOrderInRound[_currentBitsFinished].TestId && e.GlobalTestId.StepId != -1).Count();
                    _currentBitsFinished += childrenCount + 1;
                }
                else                                                                                                            // Child
                {
                    _currentBitsFinished++;
                }
            }
        }

        // Runs the next BIT from the _bitsOrderInRound list. If any start to run then return true, else return false.
        private bool RunBitInRound()
        {
            lock (_lock)
            {
                if (!IsRunning) return false;
                // The abort request is cleared before each new step, so a request from the
                // previous step does not carry over.
                AbortBitNeeded = false;
                bool bitStarted = false;
                // Steps that cannot run are skipped until one starts or the cursor reaches the
                // end. Skipped steps stay Planned and are reported as Skipped.
                while (!bitStarted && _currentBitsFinished < _totalBitsInCurrentRound && _currentBitsFinished < _bitsOrderInRound.Count)
                {
                    BitEntry bitEntry = _bitEntries.FirstOrDefault(e => e.GlobalTestId == _bitsOrderInRound[_currentBitsFinished]);
                    if (bitEntry == null)
                    {
                        Logger.Log(LogLevel.Error, $"== Received unknown BIT id = {_bitsOrderInRound[_currentBitsFinished]}. This test will not run. Cancel BIT round.");
                        // An id with no entry stops the search and returns false, which both
                        // callers treat as the end of the round.
                        return false;
                    }
                    if (CanBitRun(bitEntry))
                    {
                        bitStarted = true;
                        // PrepareForMaintenance runs on the thread pool and is not awaited, so the
                        // lock is released at once. The end of the sequence is noticed through the
                        // PropertyChanged events, and a fault is only logged.
                        Task.Run(() =>
                        {
                            _applicationManager.PrepareForMaintenance(bitEntry.TestSequenceName, -99);
                        })
                        .ContinueWith(t =>
                        {
                            LogException(t.Exception, "PrepareForMaintenance");
                        }, TaskContinuationOptions.OnlyOnFaulted);
                    }
                    else
                    {
                        Logger.Log(LogLevel.Debug, $"== {_currentBitsFinished + 1} BIT: {bitEntry.GlobalTestId} skipped...");
                        _currentBitsFinished++;
                    }
                }
                return bitStarted;
            }
        }

        // Check if this BIT can start to run
        private bool CanBitRun(IBitEntry bitEntry)
        {
            // A step may run only while the round is active, when it is Planned, when every
            // dependency has Passed, and when it has a sequence name. Example: if C failed, a test
            // that depends on C is skipped and later listed as Skipped.
            lock (_lock)
            {
                if (!IsRunning) return false;
                if (bitEntry.BitState != BitState.Planned)                          // Should have state = Planned
                {
                    Logger.Log(LogLevel.Error, $"== BIT: {bitEntry.GlobalTestId} has state = {bitEntry.BitState}, but should have state Planned. So BIT: {bitEntry.GlobalTestId} cannot start to run.");
                    return false;
                }
                if (bitEntry.Dependencies != null)                                  // All dependencies should have 'Pass' State   
                {
                    foreach (var dependency in bitEntry.Dependencies)
                    {
                        BitEntry dependencyEntry = _bitEntries.FirstOrDefault(e => e.GlobalTestId == dependency);
                        if (dependencyEntry == null)
                        {
                            Logger.Log(LogLevel.Error, $"== Defined unknown dependency BIT = {dependency} for BIT = {bitEntry.GlobalTestId}. So BIT: {bitEntry.GlobalTestId} cannot run.");
                            return false;
                        }
                        if (dependencyEntry.BitState != BitState.Passed)
                        {
                            Logger.Log(LogLevel.Debug, $"== Dependency BIT = {dependency} has state = {dependencyEntry.BitState}, but should have state Pass. So BIT: {bitEntry.GlobalTestId} cannot start to run.");
                            return false;
                        }
                    }
                }
                if (string.IsNullOrEmpty(bitEntry.TestSequenceName))              // Should have Sequence name
                {
                    Logger.Log(LogLevel.Debug, $"== No Sequnce name defined for BIT: {bitEntry.GlobalTestId}. Cannot start to run this BIT.");
                    return false;
                }
                // All conditions to run this BIT are met
                return true;
            }
        }

        private static void LogException(AggregateException ex, string caller)
        {
            // The continuation runs only on faults; a null exception is still ignored.
            if (ex == null) return;
            Logger.Log(LogLevel.Error, "Exception thrown from " + caller);
            Logger.Log(ex);
        }

        /// <summary>
        /// Stores a baseline reading for one heater and sets its difference slot to 0; the slot is
        /// indexed by the heater's enum value. A printhead heater is read only when that many
        /// printheads exist. Otherwise an error is logged and no baseline is stored, so the second
        /// capture for it is rejected. Heater values not in the switch are ignored.
        /// </summary>
        public void CaptureFirstHeaterTemperature(Heaters currentHeater)
        {
            switch (currentHeater)
            {
                case Heaters.PreHeater:
                    // The preheater and the block heaters are read without any count check.
                    _capturedHeatersTemperatures[currentHeater] = _printer.Preheater.CurrentTemperature;
                    _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = 0;
                    Logger.Log(LogLevel.Debug, $"== Capture #1 for Heater: {currentHeater}, Temperature = {_capturedHeatersTemperatures[currentHeater]}");
                    break;
                case Heaters.BlockHeater0:
                    _capturedHeatersTemperatures[currentHeater] = _printer.BlockHeaters[0].CurrentTemperature;
                    _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = 0;
                    Logger.Log(LogLevel.Debug, $"== Capture #1 for Heater: {currentHeater}, Temperature = {_capturedHeatersTemperatures[currentHeater]}");
                    break;
                case Heaters.BlockHeater1:
                    _capturedHeatersTemperatures[currentHeater] = _printer.BlockHeaters[1].CurrentTemperature;
                    _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = 0;
                    Logger.Log(LogLevel.Debug, $"== Capture #1 for Heater: {currentHeater}, Temperature = {_capturedHeatersTemperatures[currentHeater]}");
                    break;
                case Heaters.PrintHeadHeater0:
                    if (_printer.Printheads.Count > 0)
                    {
                        _capturedHeatersTemperatures[currentHeater] = _printer.Printheads[0].Heater.CurrentTemperature;
                        _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = 0;
                        Logger.Log(LogLevel.Debug, $"== Capture #1 for Heater: {currentHeater}, Temperature = {_capturedHeatersTemperatures[currentHeater]}");
                    }
                    else
                        Logger.Log(LogLevel.Error, $"== No Print Head Heater found for channel 0; Printer.Printheads.Count = {_printer.Printheads.Count}");
                    break;
                case Heaters.PrintHeadHeater1:
                    if (_printer.Printheads.Count > 1)
                    {
                        _capturedHeatersTemperatures[currentHeater] = _printer.Printheads[1].Heater.CurrentTemperature;
                        _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = 0;
                        Logger.Log(LogLevel.Debug, $"== Capture #1 for Heater: {currentHeater}, Temperature = {_capturedHeatersTemperatures[currentHeater]}");
                    }
                    else
                        Logger.Log(LogLevel.Error, $"== No Print Head Heater found for channel 1; Printer.Printheads.Count = {_printer.Printheads.Count}");
                    break;
                case Heaters.PrintHeadHeater2:
                    if (_printer.Printheads.Count > 2)
                    {
                        _capturedHeatersTemperatures[currentHeater] = _printer.Printheads[2].Heater.CurrentTemperature;
                        _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = 0;
                        Logger.Log(LogLevel.Debug, $"== Capture #1 for Heater: {currentHeater}, Temperature = {_capturedHeatersTemperatures[currentHeater]}");
                    }
                    else
                        Logger.Log(LogLevel.Error, $"== No Print Head Heater found for channel 2; Printer.Printheads.Count = {_printer.Printheads.Count}");
                    break;
                case Heaters.PrintHeadHeater3:
                    if (_printer.Printheads.Count > 3)
                    {
                        _capturedHeatersTemperatures[currentHeater] = _printer.Printheads[3].Heater.CurrentTemperature;
                        _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = 0;
                        Logger.Log(LogLevel.Debug, $"== Capture #1 for Heater: {currentHeater}, Temperature = {_capturedHeatersTemperatures[currentHeater]}");
                    }
                    else
                        Logger.Log(LogLevel.Error, $"== No Print Head Heater found for channel 3; Printer.Printheads.Count = {_printer.Printheads.Count}");
                    break;
                case Heaters.PrintHeadHeater4:
                    if (_printer.Printheads.Count > 4)
                    {
                        _capturedHeatersTemperatures[currentHeater] = _printer.Printheads[4].Heater.CurrentTemperature;
                        _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = 0;
                        Logger.Log(LogLevel.Debug, $"== Capture #1 for Heater: {currentHeater}, Temperature = {_capturedHeatersTemperatures[currentHeater]}");
                    }
                    else
                        Logger.Log(LogLevel.Error, $"== No Print Head Heater found for channel 4; Printer.Printheads.Count = {_printer.Printheads.Count}");
                    break;
                case Heaters.PrintHeadHeater5:
                    if (_printer.Printheads.Count > 5)
                    {
                        _capturedHeatersTemperatures[currentHeater] = _printer.Printheads[5].Heater.CurrentTemperature;
                        _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = 0;
                        Logger.Log(LogLevel.Debug, $"== Capture #1 for Heater: {currentHeater}, Temperature = {_capturedHeatersTemperatures[currentHeater]}");
                    }
                    else
                        Logger.Log(LogLevel.Error, $"== No Print Head Heater found for channel 5; Printer.Printheads.Count = {_printer.Printheads.Count}");
                    break;
            }
        }

        /// <summary>
        /// Pairs with CaptureFirstHeaterTemperature: the difference is the current reading minus
        /// the baseline. Example: a baseline of 180.0 and a reading of 185.5 store 5.5; a drop
        /// gives a negative value. The baseline is kept, so repeated calls measure from the same
        /// first capture.
        /// </summary>
        public void CaptureHeaterTemperatureAndSetDifference(Heaters currentHeater)
        {
            // Nothing is written unless a baseline was captured for this heater since the round
            // started.
            if (!_capturedHeatersTemperatures.ContainsKey(currentHeater))
            {
                Logger.Log(LogLevel.Error, $"== Received unknown heater type {currentHeater}");
                return;
            }
            switch (currentHeater)
            {
                case Heaters.PreHeater:
                    float preHeaterTemperature = _printer.Preheater.CurrentTemperature;
                    _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = preHeaterTemperature - _capturedHeatersTemperatures[currentHeater];
                    Logger.Log(LogLevel.Debug, $"== Capture #2 for Heater: {currentHeater}, Temperature = {preHeaterTemperature}, Difference = {_bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater]}");
                    break;
                case Heaters.BlockHeater0:
                    float blockHeater0Temperature = _printer.BlockHeaters[0].CurrentTemperature;
                    _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = blockHeater0Temperature - _capturedHeatersTemperatures[currentHeater];
                    Logger.Log(LogLevel.Debug, $"== Capture #2 for Heater: {currentHeater}, Temperature = {blockHeater0Temperature}, Difference = {_bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater]}");
                    break;
                case Heaters.BlockHeater1:
                    float blockHeater1Temperature = _printer.BlockHeaters[1].CurrentTemperature;
                    _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = blockHeater1Temperature - _capturedHeatersTemperatures[currentHeater];
                    Logger.Log(LogLevel.Debug, $"== Capture #2 for Heater: {currentHeater}, Temperature = {blockHeater1Temperature}, Difference = {_bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater]}");
                    break;
                case Heaters.PrintHeadHeater0:
                    if (_printer.Printheads.Count > 0)
                    {
                        float printHead0Temperature = _printer.Printheads[0].Heater.CurrentTemperature;
                        _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = printHead0Temperature - _capturedHeatersTemperatures[currentHeater];
                        Logger.Log(LogLevel.Debug, $"Capture #2 for Heater: {currentHeater}, Temperature = {printHead0Temperature}, Difference = {_bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater]}");
                    }
                    else
                        Logger.Log(LogLevel.Error, $"== No Print Head Heater found for channel 0; Printer.Printheads.Count = {_printer.Printheads.Count}");
                    break;
                case Heaters.PrintHeadHeater1:
                    if (_printer.Printheads.Count > 1)
                    {
                        float printHead1Temperature = _printer.Printheads[1].Heater.CurrentTemperature;
                        _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = printHead1Temperature - _capturedHeatersTemperatures[currentHeater];
                        Logger.Log(LogLevel.Debug, $"== Capture #2 for Heater: {currentHeater}, Temperature = {printHead1Temperature}, Difference = {_bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater]}");
                    }
                    else
                        Logger.Log(LogLevel.Error, $"== No Print Head Heater found for channel 1; Printer.Printheads.Count = {_printer.Printheads.Count}");
                    break;
                case Heaters.PrintHeadHeater2:
                    if (_printer.Printheads.Count > 2)
                    {
                        float printHead2Temperature = _printer.Printheads[2].Heater.CurrentTemperature;
                        _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = printHead2Temperature - _capturedHeatersTemperatures[currentHeater];
                        Logger.Log(LogLevel.Debug, $"== Capture #2 for Heater: {currentHeater}, Temperature = {printHead2Temperature}, Difference = {_bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater]}");
                    }
                    else
                        Logger.Log(LogLevel.Error, $"== No Print Head Heater found for channel 2; Printer.Printheads.Count = {_printer.Printheads.Count}");
                    break;
                case Heaters.PrintHeadHeater3:
                    if (_printer.Printheads.Count > 3)
                    {
                        float printHead3Temperature = _printer.Printheads[3].Heater.CurrentTemperature;
                        _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = printHead3Temperature - _capturedHeatersTemperatures[currentHeater];
                        Logger.Log(LogLevel.Debug, $"== Capture #2 for Heater: {currentHeater}, Temperature = {printHead3Temperature}, Difference = {_bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater]}");
                    }
                    else
                        Logger.Log(LogLevel.Error, $"== No Print Head Heater found for channel 3; Printer.Printheads.Count = {_printer.Printheads.Count}");
                    break;
                case Heaters.PrintHeadHeater4:
                    if (_printer.Printheads.Count > 4)
                    {
                        float printHead4Temperature = _printer.Printheads[4].Heater.CurrentTemperature;
                        _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = printHead4Temperature - _capturedHeatersTemperatures[currentHeater];
                        Logger.Log(LogLevel.Debug, $"== Capture #2 for Heater: {currentHeater}, Temperature = {printHead4Temperature}, Difference = {_bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater]}");
                    }
                    else
                        Logger.Log(LogLevel.Error, $"== No Print Head Heater found for channel 4; Printer.Printheads.Count = {_printer.Printheads.Count}");
                    break;
                case Heaters.PrintHeadHeater5:
                    if (_printer.Printheads.Count > 5)
                    {
                        float printHead5Temperature = _printer.Printheads[5].Heater.CurrentTemperature;
                        _bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater] = printHead5Temperature - _capturedHeatersTemperatures[currentHeater];
                        Logger.Log(LogLevel.Debug, $"== Capture #2 for Heater: {currentHeater}, Temperature = {printHead5Temperature}, Difference = {_bitStatuses.CapturedHeatersTemperatureDifferences[(int)currentHeater]}");
                    }
                    else
                        Logger.Log(LogLevel.Error, $"== No Print Head Heater found for channel 5; Printer.Printheads.Count = {_printer.Printheads.Count}");
                    break;
            }
        }

        #endregion Private Methods

        #region Test Bit Statuses

        /// <summary>
        /// Proxy for the flag on BitStatuses. It reads false, and writes are ignored, when there
        /// are no statuses.
        /// </summary>
        public bool AbortBitNeeded
        {
            get => BitStatuses?.AbortBitNeeded ?? false;
            set
            {
                if (BitStatuses != null)
                    BitStatuses.AbortBitNeeded = value;
            }
        }

        private BitStatuses _bitStatuses;
        /// <summary>
        /// Exposes the same object this class resets at each round start and updates for each step.
        /// </summary>
        public IBitStatuses BitStatuses
        {
            get => _bitStatuses;
        }

        /// <summary>
        /// Returns information about BIT preconditions.
        /// </summary>
        public IBitPreconditions GetBitPreconditions()
        {
            // The value is true when the flag for front door A or front door B is set; no other
            // doors are checked.
            bool foodDoorIsOpened = false;
            if (_printer.Safety.Doors[(int)SafetyDoors.FrontDoorA] ||
                _printer.Safety.Doors[(int)SafetyDoors.FrontDoorB])
                foodDoorIsOpened = true;
            return new BitPreconditions(foodDoorIsOpened);
        }

        /// <summary>
        /// Failure text gathered during the current step. SetBitResult uses it when no reason is
        /// passed. SetBitId, StartBitRound and ClearTestsForNextRound clear it.
        /// </summary>
        private string _bitAccumulatedFailureReason;

        #endregion Test Bit Statuses

        public void AppendBitAccumulatedFailureReason(string reason)
        {
            lock (_lock) 
            {            
                // Reasons are joined with no separator, so "A" then "B" gives "AB". A blank
                // current value is replaced rather than appended to.
                if(String.IsNullOrWhiteSpace(_bitAccumulatedFailureReason))
                    _bitAccumulatedFailureReason = reason;
                else
                    _bitAccumulatedFailureReason += reason;

                // IsAccumulatedFailure tracks whether any non-blank text has been gathered.
                _bitStatuses.IsAccumulatedFailure = !String.IsNullOrWhiteSpace(_bitAccumulatedFailureReason);
            }
        }
        
        /// <summary>
        /// Marks the step now running. The id fields are copied into the existing
        /// CurrentBitIdRunning object. The failure text and the EndRetries flag are reset so
        /// nothing carries over from the previous step.
        /// </summary>
        public void SetBitId(IGlobalTestId bitId)
        {
            lock (_lock)
            {
                CurrentBitIdRunning.GroupId = bitId.GroupId;
                CurrentBitIdRunning.TestId = bitId.TestId;
                CurrentBitIdRunning.StepId = bitId.StepId;
                _bitAccumulatedFailureReason = null;
                _bitStatuses.IsAccumulatedFailure = false;
                _bitStatuses.EndRetries = false;

                BitEntry bitEntry = _bitEntries.FirstOrDefault(e => e.GlobalTestId == CurrentBitIdRunning);
                if (bitEntry == null)
                {
                    Logger.Log(LogLevel.Error, $"== Received unknown BIT id = {CurrentBitIdRunning}. Ignore.");
                    return;
                }
                // An id with no entry still leaves CurrentBitIdRunning set, but no entry state
                // changes.
                bitEntry.BitState = BitState.BITInProgress;

                if (_currentBitsFinished < _bitsOrderInRound.Count)
                {
                    // When the cursor is on a parent, the step is one of its children and is
                    // labelled by its distance from the parent. Example: a parent at index 2 and a
                    // child at index 4 log "3.2".
                    if (_bitsOrderInRound[_currentBitsFinished].StepId == -1)   // if current BIT step is a Parent
                    {
                        int childStepIndex = _bitsOrderInRound.FindIndex(e => e.GroupId == CurrentBitIdRunning.GroupId && e.TestId == CurrentBitIdRunning.TestId && e.StepId == CurrentBitIdRunning.StepId);
                        if (childStepIndex == -1)
                        {
                            Logger.Log(LogLevel.Error, $"== Current BIT id = {CurrentBitIdRunning} is not defined in the list of running BITs. Ignore.");
                        }
                        else
                        {
                            Logger.Log(LogLevel.Debug, $"== {_currentBitsFinished + 1}.{childStepIndex - _currentBitsFinished} BIT: {CurrentBitIdRunning} started...");
                        }
                    }
                    else
                    {
                        Logger.Log(LogLevel.Debug, $"== {_currentBitsFinished + 1} BIT: {CurrentBitIdRunning} started...");
                    }
                }
            }
        }

        public void SetBitResult(bool isPass, string reason)
        {
            lock (_lock) 
            { 
                // Results are accepted only during a round and for a set id; -1/-1/-1 is the reset
                // value from ClearTestsForNextRound and the constructor.
                if (!IsRunning) return;
                if (CurrentBitIdRunning.GroupId == -1 && CurrentBitIdRunning.TestId == -1 && CurrentBitIdRunning.StepId == -1)
                {
                    Logger.Log(LogLevel.Error, $"== Current BIT id = {CurrentBitIdRunning} was not initialized. Cannot set results for current BIT. Ignore.");
                    return;
                }

                BitEntry bitEntry = _bitEntries.FirstOrDefault(e => e.GlobalTestId == CurrentBitIdRunning);
                if (bitEntry == null)
                {
                    Logger.Log(LogLevel.Error, $"== Current BIT id = {CurrentBitIdRunning} is unknown. Cannot set results for this BIT id. Ignore.");
                    return;
                }
                bitEntry.BitState = isPass ? BitState.Passed : BitState.Failed;
                if (!isPass)
                {
                    // A blank reason falls back to the gathered text: reason "" with gathered text
                    // "X" stores "X". A passing result leaves Reason unchanged.
                    if (string.IsNullOrWhiteSpace(reason) && !string.IsNullOrWhiteSpace(_bitAccumulatedFailureReason))
                        bitEntry.Reason = _bitAccumulatedFailureReason;
                    else
                        bitEntry.Reason = reason;
                }
                // The log label is built the same way as in SetBitId, numbered under the parent
                // the cursor points at.
                if (_currentBitsFinished < _bitsOrderInRound.Count() && _bitsOrderInRound[_currentBitsFinished].StepId == -1)         // if current BIT step is a Parent
                {
                    int childStepIndex = _bitsOrderInRound.FindIndex(e => e.GroupId == CurrentBitIdRunning.GroupId && e.TestId == CurrentBitIdRunning.TestId && e.StepId == CurrentBitIdRunning.StepId);
                    if (childStepIndex == -1)
                    {
                        Logger.Log(LogLevel.Error, $"== Current BIT id = {CurrentBitIdRunning} is not defined in the list of running BITs. Ignore.");
                    }
                    else
                    {
                        if (bitEntry.BitState == BitState.Passed)
                            Logger.Log(LogLevel.Debug, $"== {_currentBitsFinished + 1}.{childStepIndex - _currentBitsFinished} BIT: {CurrentBitIdRunning} finished: BitState = {bitEntry.BitState}");
                        else
                            Logger.Log(LogLevel.Debug, $"== {_currentBitsFinished + 1}.{childStepIndex - _currentBitsFinished} BIT: {CurrentBitIdRunning} finished: BitState = {bitEntry.BitState}, Reason = {bitEntry.Reason}");
                    }
                }
                else
                {
                    if (bitEntry.BitState == BitState.Passed)
                        Logger.Log(LogLevel.Debug, $"== {_currentBitsFinished + 1} BIT: {CurrentBitIdRunning} finished: BitState = {bitEntry.BitState}");
                    else
                        Logger.Log(LogLevel.Debug, $"== {_currentBitsFinished + 1} BIT: {CurrentBitIdRunning} finished: BitState = {bitEntry.BitState}, Reason = {bitEntry.Reason}");
                }
                // Progress counts every result call regardless of the cursor, which moves only
                // when a whole sequence ends.
                _currentBitsFinishedWithoutParents++;
            }
        }

        public void SetEndRetries(bool isEnded)
        {
            lock (_lock)
            {
                // EndRetries set here lasts until the next SetBitId, which clears it.
                _bitStatuses.EndRetries = isEnded;
            }
        }

    }
}
