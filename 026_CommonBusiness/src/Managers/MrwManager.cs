/*
 * Tracks each channel's material replacement (MRW) through a whole sequence, from judging a
 * proposed material selection, through preparation, printing or cleanser purge, to success,
 * cancellation or recovery after a restart. Evaluation works out the shared print mode, the
 * travels each channel must print, the HOW need and the weight still left to wash. MrwPrepare then
 * approves the channels and writes a motion plan. Events from the maintenance manager, the print
 * manager and the printer status queue then move each channel's MrwStatus forward, write snapshots
 * to a maintenance DB record, and on completion apply the intended mode, expected materials and
 * dependent DB parameters. InitializeMrwManager must run before any of this, and
 * MaintenanceManager must be assigned for the sequence events to arrive. The shared _channels
 * array also serves as the lock for state changes, and the carpet and mix selectors are built on
 * demand and discarded on success or cancel.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Common.Business.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Managers.Automation;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Wrappers;
using Common.Business.ManagersArgs;
using Common.Business.Models;
using Common.DataAccess;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.ConfigurationParameters;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Common.Utilities.Helpers;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Managers
{
    public partial class MrwManager : ManagerBase, IMrwManager, IPrinterStatusClient
    {
        /// <summary>
        /// Null until the MaintenanceManager property is assigned; that setter also moves the
        /// PropertyChanged subscription from the old instance to the new one.
        /// </summary>
        private IMaintenanceManager _maintenanceManager;
        /// <summary>
        /// Assigned only in InitializeMrwManager, so every method that touches material data needs
        /// that call to have happened first.
        /// </summary>
        private IMaterialManager _materialManager;
        private readonly IParameterManager _parameterManager;
        private readonly IPrinter _printer;
        /// <summary>
        /// Optional. Every use goes through ?., so while it is null, warnings are simply not
        /// cleared.
        /// </summary>
        private IErrorManager _errorManager;
        private readonly IMaintenanceDataManager _maintenanceDataManager;
        /// <summary>
        /// The print manager last passed to ReportStartMrwPrint. Its PropertyChanged event drives
        /// the print-phase transitions, and the handler is removed when the job ends or when
        /// printing is skipped.
        /// </summary>
        private IPrintManager _printManager;
        // manager events execution handling:
        private enum ManagerQueues
        {
            /// <summary>
            /// The only queue used; UpdatePrinterStatus posts printer status changes here so they
            /// are handled through the executer rather than inline.
            /// </summary>
            GeneralMessageQueue,
            /// <summary>
            /// Used as the queue count for the ManagerExecuter, so it must stay the last member.
            /// </summary>
            NumOfQueues
        }

        /// <summary>
        /// Begin creates a new maintenance record and then also writes a snapshot, Progress
        /// overwrites the snapshot of the current record, and End marks the record finished and
        /// forgets its id.
        /// </summary>
        private enum MaintenanceDbUpdateType
        {
            Begin,
            Progress,
            End
        }

        /// <summary>
        /// Also used as the lock object that keeps the GenericProgressEvent hook-up and
        /// _isProgressHooked consistent between the runner setter and MrwSequenceComplete.
        /// </summary>
        private readonly ManagerExecuter _managerExecuter;
        /// <summary>
        /// The full type name of this class, used both as the executer's name and as
        /// PrinterStatusClientName.
        /// </summary>
        private readonly string _registeredClassName;
        private IMachineConfiguration _machineConfiguration;
        private IMaterialsLicenseApiWrapper _materialsLicenseApi;

        /// <summary>
        /// Backing field for MrwOperationRunner. Only the first runner of a sequence is kept, and
        /// it is cleared when the sequence ends or is cancelled.
        /// </summary>
        private IOperationRunnerInfo _mrwOperationRunner;
        /// <summary>
        /// Shared with the caller of InitializeMrwManager and changed in place. The array itself is
        /// the lock for all MrwStatus transitions.
        /// </summary>
        private ChannelInfo[] _channels = null;
        private BaySelectionMode _activeBaySelectionMode;

        /// <summary>
        /// Channel and bay counts are read once from the machine configuration in the constructor
        /// and bound every per-channel loop.
        /// </summary>
        private readonly int _channelCount;
        private readonly int _bayCount;
        /// <summary>
        /// Per-channel reservoir ratios. Travels are scaled by each channel's ratio relative to
        /// channel 0.
        /// </summary>
        private readonly float[] _channelResevoirVolumeRatioParam;
        /// <summary>
        /// Both repetition counts are stored as the configured value plus one.
        /// </summary>
        private readonly int _dbMrwTubeAirEvacuationRepetitions;
        private readonly int _dbAddMrwTubeAirEvacuationRepetitions;

        private const int _extraCartridgeTravelsForMrwPrinting = 6;

        /// <summary>
        /// Lets the error manager be injected after construction, which is why calls on it are
        /// null-guarded.
        /// </summary>
        public IErrorManager ErrorManager
        {
            get => _errorManager;
            set => _errorManager = value;
        }
        /// <summary>
        /// Currently running or suspecting a running MRW. Suspecting means we were shut down while it was running and it could have recovered with no interpid shutdown
        /// </summary>
        public bool IsInMrw { get; private set; }
        /// <summary>
        /// This is true after SetChannelMrwForDb is called (before MRW is changed to success or canceled)
        /// </summary>
        public bool IsMrwApproved { get; private set; }
        /// <summary>
        /// Read straight from the maintenance manager, so MaintenanceManager must be set before
        /// this is queried.
        /// </summary>
        public bool IsHrwInProgress => _maintenanceManager.IsHrwInProgress;

        /// <summary>
        /// Assigning null clears the runner. A non-null value is accepted only when no runner is
        /// held; the first accepted runner subscribes to the runner's property changes and hooks
        /// maintenance progress once.
        /// </summary>
        private Interfaces.Operations.IOperationRunnerInfo MrwOperationRunner
        {
            get => _mrwOperationRunner;
            set
            {
                if (value == null)
                {
                    _mrwOperationRunner = null;
                    return;
                }

                // Later runners in the same sequence are ignored until the runner is cleared,
                // which prevents double subscriptions.
                if (_mrwOperationRunner != null) return;
                _mrwOperationRunner = value;
                _mrwOperationRunner.PropertyChanged += MatMgrOnOperationPropertyChanged;
                
                // The lock and the _isProgressHooked flag together make sure MrwMgrGenericProgress
                // is attached at most once, matching the single detach in MrwSequenceComplete.
                lock (_managerExecuter)
                {
                    // With no maintenance manager assigned, the progress hook is skipped for this
                    // runner.
                    if (MaintenanceManager == null || _isProgressHooked) return;
                    _maintenanceManager.GenericProgressEvent += MrwMgrGenericProgress;
                    _isProgressHooked = true;
                }
            }
        }

        /// <summary>
        /// Assigning the same instance again does nothing, so the handler is never subscribed
        /// twice.
        /// </summary>
        public IMaintenanceManager MaintenanceManager
        {
            get => _maintenanceManager;
            set
            {
                if (value == _maintenanceManager) return;
                if (_maintenanceManager != null)
                    _maintenanceManager.PropertyChanged -= MatMgrOnMaintenanceManagerPropertyChanged;

                _maintenanceManager = value;
                
                _maintenanceManager.PropertyChanged += MatMgrOnMaintenanceManagerPropertyChanged;
            }
        }

        /// <summary>
        /// Set when the replacement has been applied, either by a successful print or by a
        /// successful cleanser purge, and reset in MrwSequenceComplete.
        /// </summary>
        public bool IsMrwReplaced { get; private set; } = false;

        /// <summary>
        /// This is true if imposed by the Intended Mrw calculations,
        /// or if any channel was determined to have a HOW-only configuration in the pre-MRW evaluation
        /// </summary>
        public bool IsHowRequired
        {
            get
            {
                // A HOW requested by the user in MrwPrepare wins outright; otherwise any single
                // channel with MrwHowRequired makes this true.
                if (_howRequestedByUser) return true;
                foreach (var channel in _channels)
                {
                    if (channel.MrwStatus.MrwHowRequired) return true;
                }
                return false;
            }
        }

        public bool IsHowWarningNeeded
        {
            get
            {
                // The warning is needed only when HOW is required and every channel that itself
                // requires HOW has reached PartialMrwApprovedAfterPrint. If HOW is required only
                // because the user asked for it and no channel carries the flag, the loop finds
                // nothing and the result is true.
                if(!IsHowRequired)return false;
                var ret = true;

                foreach (var channel in _channels)
                {
                    if (channel.MrwStatus.MrwHowRequired && channel.MrwStatus.CurrentMrwState != MrwState.PartialMrwApprovedAfterPrint)
                    {
                        ret = false;
                        break;
                    }
                }

                return ret;
            }
        }

        public BaySelectionMode ActiveBaySelectionMode => _activeBaySelectionMode;

        #region DB Rejection causes (per bay numbering)
        /// <summary>
        /// Maps bay index 0 or 1 to its rejection bit. Evaluation looks bays up with TryGetValue,
        /// so a bay index past 1 adds no cause.
        /// </summary>
        private readonly Dictionary<int, RejectionCause> _insufficientRejectionCausePerBay = new Dictionary<int, RejectionCause>
        {
            {0, RejectionCause.MrwInSufficientForFirstBay},
            {1, RejectionCause.MrwInSufficientForSecondBay}
        };
        private readonly Dictionary<int, RejectionCause> _unexpectedRejectionCausePerBay = new Dictionary<int, RejectionCause>
        {
            {0, RejectionCause.MrwUnexpectedForFirstBay},
            {1, RejectionCause.MrwUnexpectedForSecondBay}
        };
        private readonly Dictionary<int, RejectionCause> _disabledRejectionCausePerBay = new Dictionary<int, RejectionCause>
        {
            {0, RejectionCause.MrwEmptyForFirstBay},
            {1, RejectionCause.MrwEmptyForSecondBay}
        };
        #endregion

        #region MRW state fields and properties
        /// <summary>
        /// Taken from the howRun argument of MrwPrepare and cleared together with the other flags
        /// in MrwSequenceComplete.
        /// </summary>
        private bool _howRequestedByUser;
        /// <summary>
        /// The mode the replacement moves to. Cartridge lists for the wash weight counters are
        /// taken from this mode, and it is written to the material manager and PRINT_MODE on
        /// success.
        /// </summary>
        public WorkingMode IntendedWorkingMode { get; set; }
        public IntendedMrwPreset IntendedMrwPreset { get; set; }
        public bool IntendedMrwWithoutFlush { get; set; }
        public string CurrentUserLevel { get; set; }
        public bool IntendedPartialMrw { get; set; }
        
        /// <summary>
        /// Set by MrwPrintCancel. MrwPrinterInIdle finishes the cancel only while this is true, and
        /// MrwSequenceComplete clears it.
        /// </summary>
        private bool _isMrwCancelling;
        /// <summary>
        /// -1 means there is no open maintenance record, so Progress snapshots are only logged as
        /// errors. Recovery can adopt an existing record id.
        /// </summary>
        private long _currentMrwDbRecord = -1;    // db record ID for MRW snapshot collection when enabled
        /// <summary>
        /// The sequence name and guid are captured when the MRW operation runner is first seen and
        /// are used when a Begin record is created.
        /// </summary>
        private string _curSequenceName = string.Empty;
        private Guid _curSequenceGuid = Guid.Empty;
        private bool _isProgressHooked;
        /// <summary>
        /// Bay switch period in local travels. The bay switches on every local travel n where n %
        /// cycle == cycle - 1; with a cycle of 4, that is travels 3, 7, 11 and so on.
        /// </summary>
        private uint _mrwTravelsPerBayCycle;
        /// <summary>
        /// -1 means partial MRW is disabled. Any other value is the configured grams times 1000;
        /// for example, 5 becomes 5000 mg.
        /// </summary>
        private int _partialMrwWeightMgPerChannelIfHowNotNeeded = -1;

        /// <summary>
        /// Virtual channel layout from the last evaluation done with preparation. It is applied in
        /// SetIntendedModeAndVirtualConfiguration and dropped when a cancel reverts the intended
        /// mode.
        /// </summary>
        private List<IVirtualChannelInfo> _intendedVirtualChannelInfos;
        
        /// <summary>
        /// Built on demand by GetCarpetSelector from the channels and material tables as they are
        /// when it is created, and set back to null on success or cancel so the next MRW builds a
        /// fresh one.
        /// </summary>
        private PrintMrwCarpetSelector _carpetSelector = null;
        /// <summary>
        /// Guards only _carpetSelector.
        /// </summary>
        private readonly object _lock = new object();
        
        /// <summary>
        /// Guards only _printMrwMixSelector.
        /// </summary>
        private readonly object _lockMixSelector = new object();

        /// <summary>
        /// Method to either get the existing selector
        /// or create a new selector instance with a new carpet and subsequently return it
        /// </summary>
        /// <param name="isRetain">Boolean to indicate if subsequent operations require the selector to be discarded after current operation</param>
        /// <returns> Carpet Selector</returns>
        private PrintMrwCarpetSelector GetCarpetSelector(bool isRetain = true)
        {
            // Holding the lock across the check and the creation ensures concurrent callers share
            // one selector. With isRetain false, the caller receives the selector and the field is
            // cleared, so the next call builds a new one.
            lock (_lock)
            {
                if (_carpetSelector == null)
                {
                    _carpetSelector = new PrintMrwCarpetSelector(_channels.ToArray(), _parameterManager.GetMaterials(),
                        _parameterManager.GetModeMaterials(), _materialsLicenseApi.GetLicensedModesListFullName(),
                        2, 100);
                }

                var selector = _carpetSelector;

                // based on th retain state cleanup the object
                if (!isRetain)
                    _carpetSelector = null;

                return selector;
            }
        }

        /// <summary>
        /// Created only by a call that passes both material arrays, which
        /// MrwConfigurationEvaluationLogic does. Calls without arguments return whatever exists, so
        /// the prepare and print paths depend on an evaluation having run since the last reset.
        /// </summary>
        private PrintMrwMixSelector _printMrwMixSelector = null;
        
        /// <summary>
        /// Method to either get the existing selector
        /// or create a new selector instance with a new carpet and subsequently return it
        /// </summary>
        /// <param name="selectedMaterials">Input matrial selection array including the materials to be used for MIX feature</param>
        /// <param name="finalMaterials">Input matrial selection array without the materials to be used for MIX feature</param>
        /// <returns> Carpet Selector</returns>
        private PrintMrwMixSelector GetPrintMrwMixSelector(int[] selectedMaterials = null, int[] finalMaterials = null)
        {
            lock (_lockMixSelector)
            {
                // First call with both arrays creates the selector from the expected materials,
                // the selection, the channels, the material table and the cleanser flag.
                if (_printMrwMixSelector == null && selectedMaterials != null && finalMaterials != null)
                {
                    _printMrwMixSelector = new PrintMrwMixSelector(
                        _materialManager.GetExpectedMaterialIds().ToArray(),
                        selectedMaterials,
                        finalMaterials,
                        _channels.ToArray(),
                        _parameterManager.GetMaterials(),
                        _materialManager.AllCartridgesExpectedMaterialCleanser);
                }
                else if (_printMrwMixSelector != null && selectedMaterials != null && finalMaterials != null)
                {
                    // Later calls with arrays refresh the existing selector with the new selection
                    // instead of building another one.
                    _printMrwMixSelector.UpdateSelector(_materialManager.GetExpectedMaterialIds().ToArray(), selectedMaterials, finalMaterials, _materialManager.AllCartridgesExpectedMaterialCleanser);
                }
                // May be null if no evaluation has created the selector, or after success or
                // cancel have reset it.
                return _printMrwMixSelector;
            }
        }

        #endregion

        /// <summary>
        /// Four dependencies are required and rejected when null. The maintenance manager comes
        /// later through its property. Parameters read here are read only once, so later changes to
        /// them are not seen by this instance.
        /// </summary>
        public MrwManager(IErrorHandler errorHandler, IParameterManager parameterManager, IPrinter printer,
            IMaintenanceDataManager maintenanceDataManager,
            IMachineConfiguration machineConfiguration,
            IMaterialsLicenseApiWrapper materialsLicenseApi) 
            : base(errorHandler)
        {
            _maintenanceManager = null;
            _parameterManager = parameterManager ?? throw new ArgumentNullException(nameof(parameterManager));
            _printer = printer ?? throw new ArgumentNullException(nameof(printer));
            _maintenanceDataManager = maintenanceDataManager ?? throw new ArgumentNullException(nameof(maintenanceDataManager));

            // manager events execution handling:
            _registeredClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
            // One queue per ManagerQueues member, named after this class.
            _managerExecuter = new ManagerExecuter((int)ManagerQueues.NumOfQueues, _registeredClassName);

            _machineConfiguration = machineConfiguration ?? throw new ArgumentNullException(nameof(machineConfiguration));
            _materialsLicenseApi = materialsLicenseApi ?? throw new ArgumentNullException(nameof(materialsLicenseApi));
            _bayCount = _machineConfiguration.NumberOfBays;
            _channelCount = _machineConfiguration.NumberOfChannels;
            _channelResevoirVolumeRatioParam = _machineConfiguration.ChannelResevoirVolumeRatioParam;

            IsInMrw = false;
            IsMrwApproved = false;
            _howRequestedByUser = false;
            _currentMrwDbRecord = -1;
            _curSequenceName = string.Empty;
            _curSequenceGuid = Guid.Empty;

            IntendedMrwPreset = IntendedMrwPreset.None;
            IntendedMrwWithoutFlush = false;
            CurrentUserLevel = "operator";
            IntendedPartialMrw = false;

            // Read as an integer and stored unsigned, for use as the bay switch period in
            // MrwPrintUpdateChannel.
            _mrwTravelsPerBayCycle = (uint)_parameterManager.GetIntegerValue(ParameterIDs.MRW_TRAVELS_PER_BAY_CYCLE);

            int configuredPartialLimit = _parameterManager.GetIntegerValue(ParameterIDs.MRW_PARTIAL_MRW_LIMIT_MG_IF_HOW_NOT_NEEDED);
            // The -1 sentinel is kept as it is so it still means disabled; any other value is
            // converted from grams, so 3 becomes 3000 mg.
            if (configuredPartialLimit == -1)
                _partialMrwWeightMgPerChannelIfHowNotNeeded = -1;
            else
                _partialMrwWeightMgPerChannelIfHowNotNeeded = configuredPartialLimit * 1000; // gram to milligram conversion

            // Both repetition parameters are stored one higher than configured.
            _dbMrwTubeAirEvacuationRepetitions = _parameterManager.GetIntegerValue(ParameterIDs.MRW_TUBE_AIR_EVACUATION_REPETITIONS) + 1;
            _dbAddMrwTubeAirEvacuationRepetitions = _parameterManager.GetIntegerValue(ParameterIDs.MRW_ADD_TUBE_AIR_EVACUATION_REPETITIONS) + 1;
        }

        /// <summary>
        /// The identity this manager uses in the printer's list of status clients.
        /// </summary>
        public string PrinterStatusClientName => _registeredClassName;

        public void RegisterToPrinter()
        {
            // After registration, printer status changes reach UpdatePrinterStatus.
            _printer.RegisterToPrinterStatusClients(this);
        }

        /// <summary>
        /// Must be called before any evaluation, preparation or event handling, because the channel
        /// array, material manager and bay mode are only set here.
        /// </summary>
        public void InitializeMrwManager(ChannelInfo[] channels, BaySelectionMode activeBaySelectionMode, IMaterialManager materialManager)
        {
            _materialManager = materialManager ?? throw new ArgumentNullException(nameof(materialManager));
            _channels = channels;
            _activeBaySelectionMode = activeBaySelectionMode;
        }

        /// <summary>
        /// Evaluates the selection with preparation set, which also makes the evaluated mode the
        /// intended one and logs the weight plan. If the result fails, it returns without changing
        /// anything. Otherwise it approves each selected channel with its travels, wash weight and
        /// HOW flag, records the virtual layout, and writes the motion plan when printing is
        /// needed.
        /// </summary>
        public void MrwPrepare(int[] channelsMaterialIds, bool howRun, WorkingMode mode, WorkingMode[] supportedModes,
            IntendedMrwPreset preset, bool mrwWithoutFlush, string currentUserLevel, bool partialMrw)
        {
            var (evaluation, isRejected, cartridgeTravelsPerChannelPerMode, isHowPerChannel, virtualChannelConfig, print_mode, additionalWeightsPerChannel) = 
                MrwConfigurationEvaluationLogic(mode, channelsMaterialIds, supportedModes, preset, mrwWithoutFlush, currentUserLevel, partialMrw, preparation: true);

            // All four checks must pass: not rejected, waste capacity available, without-flush
            // asked for only if available, and partial asked for only if available. For example,
            // partialMrw set while evaluation reports partial unavailable leaves every channel
            // untouched.
            if (!(!isRejected &&
                  evaluation.SufficientWasteCapacity &&
                  (evaluation.IsMrwWithoutFlushAvailable || !mrwWithoutFlush) &&
                  (evaluation.IsPartialMrwAvailable || !partialMrw)))
            {
                return;
            }

            // Stays true only if every selected channel ends up with zero travels; one channel
            // with travels turns it off.
            bool isPartialMrw = partialMrw;

            lock (_channels)
            {
                // Bounded by both lengths. Channels marked -1 keep their current state.
                for (var chan = 0; chan < channelsMaterialIds.Length && chan < _channelCount; chan++)
                {
                    if (channelsMaterialIds[chan] != -1)
                    {
                        var newState = MrwState.MrwApproved;
                        var status = _channels[chan].MrwStatus;
                        // A channel that was interrupted mid-step resumes the step it was in,
                        // marked dirty: HrwWhilePrint returns to Printing and HrwAfterPartialMrw
                        // returns to the cleanser purge. Every other state becomes MrwApproved.
                        switch (status.CurrentMrwState)
                        {
                            case MrwState.HrwWhilePrint:
                                status.IsDirty = true;
                                newState = MrwState.Printing;
                                break;
                            case MrwState.HrwAfterPartialMrw:
                                status.IsDirty = true;
                                newState = MrwState.MrwWhileCleansersPurge;
                                break;
                        }
                        status.CurrentMrwState = MrwState.MrwApproved;
                        status.MrwMaterialObjective = channelsMaterialIds[chan];
                        // The mix target channel reads row 1 of the travel table and every other
                        // channel reads row 0, matching where evaluation stored them. This relies
                        // on the mix selector that evaluation created.
                        status.MrwTotalTravels = chan != GetPrintMrwMixSelector().TargetChannel
                            ? cartridgeTravelsPerChannelPerMode[0, chan]
                            : cartridgeTravelsPerChannelPerMode[1, chan];
                        // The weight left to wash after the run: -1 leaves the DB counters alone,
                        // and 0 or more is written when the channel finishes.
                        status.CalculatedChannelInTransitionWeightCounterMg = additionalWeightsPerChannel[chan];
                        // OR-ing keeps a HOW requirement carried over from an earlier, interrupted
                        // run.
                        status.MrwHowRequired |= isHowPerChannel[chan];
                        status.MrwCurrentTravels = 0;
                        status.CurrentMrwState = newState;

                        // For example, one selected channel with 0 travels and another with 12
                        // makes isPartialMrw false.
                        if (isPartialMrw && status.MrwTotalTravels != 0)
                            isPartialMrw = false;

                        // A resumed channel already printing or purging never passes through the
                        // start transitions again, so its wash counters are zeroed here unless its
                        // weight is -1.
                        if ((status.CurrentMrwState == MrwState.Printing ||
                             status.CurrentMrwState == MrwState.MrwWhileCleansersPurge) &&
                            (status.CalculatedChannelInTransitionWeightCounterMg.Equals7DigitPrecision(0f) || 
                             status.CalculatedChannelInTransitionWeightCounterMg > 0))
                            SaveInitialChannelInTransitionWeightCounterMg(chan, 0f);
                    }
                }

                IsMrwApproved = true;
            }

            _howRequestedByUser = howRun;

            _intendedVirtualChannelInfos = virtualChannelConfig;
            // A partial MRW with no travels at all sets without-flush as the intention in the
            // material manager.
            if (isPartialMrw)
            {
                _materialManager.SetIntendedMrwWithoutFlush(true);
            }
            // A motion plan is needed only when material is actually printed. The layer height
            // comes from the standard print mode behind the chosen mode, and the path is resolved
            // under the installation folder.
            if (!mrwWithoutFlush && !isPartialMrw)
            {
                string printModeName = _parameterManager.GetPrintMode(print_mode.ToString()).StandardPrintMode;
                float layerHeight = _parameterManager.GetPrintMode(printModeName).LayerHeight;
                string motionPlanPath = Path.Combine(PlatformSettings.InstallationFolder,
                    _parameterManager.GetStringValue(ParameterIDs.MRW_MOTION_PLAN_PATH));
                // The carpet selector is kept, not discarded, so later travel updates use the same
                // carpet layer count as the generated plan.
                MrwMotionPlanGenerator.GenerateJson(GetCarpetSelector(), GetPrintMrwMixSelector(), cartridgeTravelsPerChannelPerMode, layerHeight, motionPlanPath);
            }

            LogMrwStatus();
        }

        /// <summary>
        /// Ends a cleanser-only replacement. The intended mode and DB parameters are applied first;
        /// then each channel still in the cleanser purge moves to PartialMrwApprovedAfterPrint, and
        /// a snapshot is written to the open record.
        /// </summary>
        public void CleansersMrwSuccessful()
        {
            Logger.Log(LogLevel.Info, nameof(CleansersMrwSuccessful));

            IsMrwReplaced = true;

            SetIntendedModeAndVirtualConfiguration();
            UpdateDbParameters();

            for (var chan = 0; chan < _channelCount; chan++)
            {
                var status = _channels[chan].MrwStatus;
                if (status.CurrentMrwState == MrwState.MrwWhileCleansersPurge)
                {
                    status.CurrentMrwState = MrwState.PartialMrwApprovedAfterPrint;
                    status.IsDirty = false;
                }
            }

            UpdateMrwMaintenanceData(MaintenanceDbUpdateType.Progress);
            LogMrwStatus();
        }

        /// <summary>
        /// Approved channels enter the cleanser purge with their wash counters zeroed, and a new
        /// maintenance record is opened for this run.
        /// </summary>
        public void MrwPurgeStarted()
        {
            for (var chan = 0; chan < _channelCount; chan++)
            {
                var status = _channels[chan].MrwStatus;
                if (status.CurrentMrwState == MrwState.MrwApproved)
                {
                    status.CurrentMrwState = MrwState.MrwWhileCleansersPurge;
                    SaveInitialChannelInTransitionWeightCounterMg(chan, 0f);
                }
            }

            UpdateMrwMaintenanceData(MaintenanceDbUpdateType.Begin);
            LogMrwStatus();
        }

        /// <summary>
        /// For each channel, look up material's modes, leave only supported modes.
        /// If no common mode for all channels, either select a mode that completes partial incompatibility
        /// or pick the first entry in our internal index order general Dye modes first, then Pigment.
        /// </summary>
        /// <param name="finalMaterials"> List of the Selected materials for each channel </param>
        /// <param name="selectedMode"> The mode that was initially selecetd either by user or default. This is also the return to value of the correct selected mode</param>
        /// <returns> The list of isHowRequired per channel after calculation. </returns>
        private bool[] ValidateMaterialWorkingPointsForEvaluation(int[] finalMaterials, ref WorkingMode selectedMode)
        {
            // Each channel only marks the selected mode, or modes whose parent is the selected
            // mode, so the intersection is chosen from those. Example: the selected mode is A;
            // channel 0 supports A and a child B, channel 1 supports only A. The intersection is
            // {A} and A is kept. If channel 1 supports neither, the count is 0 and only channel 1
            // is flagged for HOW.
            var modeValues = (WorkingMode[])Enum.GetValues(typeof(WorkingMode));
            var channelWorkingPoints = new bool[_channelCount, modeValues.Length];
            var supportedWorkingPoints = new bool[modeValues.Length];
            var wpIntersection = new bool[supportedWorkingPoints.Length];
            var commonCount = 0;
            var isHowRequired = new bool[_channelCount];

            // A list of the wrong length returns all false, leaving the mode unchanged.
            if (finalMaterials.Length != _channelCount)
            {
                Logger.Log(LogLevel.Error, $"Bad material list: {string.Join(", ", finalMaterials)}");
                return isHowRequired;
            }

            // Every mode starts as common and is removed once any channel lacks it.
            for (var m = 0; m < wpIntersection.Length; m++) wpIntersection[m] = true;
            commonCount = wpIntersection.Length;

            var materialModes = _parameterManager.GetModeMaterials();

            // Step 1: Collect modes each channel supports
            for (var chan = 0; chan < _channelCount; chan++)
            {
                var printModes = materialModes
                    .Where(entry => entry.MaterialData.MaterialId == finalMaterials[chan])
                    .Select(entry => entry.PrintModeData);
                             
                foreach (var printModeData in printModes)
                {
                    for (var m = 0; m < modeValues.Length; m++)
                    {
                        // Print mode data is matched to the enum by name; after the first match,
                        // the remaining modes are not checked.
                        if (!modeValues[m].ToString().Equals(printModeData.Name)) continue;

                        var hasParentMode = Enum.TryParse<WorkingMode>(printModeData.ParentPrintMode, out var parentMode);
                        if (modeValues[m] == selectedMode || hasParentMode && parentMode == selectedMode)
                        {
                            channelWorkingPoints[chan, m] = true;
                            supportedWorkingPoints[m] = true;
                        }
                        break;
                    }
                }
            }

            // Step 2: Try full intersection
            for (int chan = 0; chan < _channelCount; chan++)
                for (int m = 0; m < supportedWorkingPoints.Length; m++)
                    if (!channelWorkingPoints[chan, m] && wpIntersection[m])
                    {
                        wpIntersection[m] = false;
                        commonCount--;
                    }

            Logger.Log(LogLevel.Info, $"{commonCount} common working points for this MRW configuration");

            // With no common mode, a channel needs HOW when it lacks any mode that another channel
            // supports; selectedMode is left as it was.
            if (commonCount <= 0)
            {
                // calculate HOW for those who don't have selectedMode.
                for (var chan = 0; chan < _channelCount; chan++)
                {
                    for (var wp = 0; wp < supportedWorkingPoints.Length; wp++)
                        if (supportedWorkingPoints[wp] && !channelWorkingPoints[chan, wp])
                        {
                            isHowRequired[chan] = true;
                            break;
                        }
                }
                Logger.Log(LogLevel.Warning, "Channel constricted working modes: " + string.Join(", ", isHowRequired));

                return isHowRequired;
            }
            else
            {
                // Step 3: Validate or adjust selectedMode

                var selectedModeValid = false;
                var fallbackModeIndex = -1;

                // Scans common modes in enum order. The selected mode is kept if it is common;
                // otherwise the first common mode found replaces it.
                for (var i = 0; i < wpIntersection.Length; i++)
                {
                    if (!wpIntersection[i]) continue;
                    if (modeValues[i] == selectedMode)
                    {
                        selectedModeValid = true;
                        break;
                    }
                    if (fallbackModeIndex == -1)
                        fallbackModeIndex = i;
                }

                if (!selectedModeValid && fallbackModeIndex != -1)
                {
                    Logger.Log(LogLevel.Info, $"Overriding user mode selection {selectedMode} with {modeValues[fallbackModeIndex]}");
                    selectedMode = modeValues[fallbackModeIndex];
                }

                // When a common mode exists, no channel needs HOW.
                return isHowRequired;
            }
        }

        /// <summary>
        /// Calculates number of traversal/spatial iterations to be performed for Travel Run for each specfic cartridge of the channel that's printing in Mrw
        /// Even if cartridge is considered disabled because of MRW - it still needs to be printed to cleanse it.
        /// </summary>
        /// <param name="channel">Channel index</param>
        /// <param name="channelRelatedCartridgeIndex"> Cartridge index that is printing for this channel under print mode </param>
        /// <param name="maxNumOfRelatedCartridgesAmongAllChannels">Until this maximum of all channels all channel cartidges will have same extra number of MRW prints</param>
        /// <param name="printMode">Working Mode</param>
        private int GetNumOfIterationsForCartridgePerChannelInMrw(int channel, int channelRelatedCartridgeIndex, int maxNumOfRelatedCartridgesAmongAllChannels, WorkingMode printMode)
        {
            // Spreads the maximum count over this channel's cartridges in the mode. Example: a
            // maximum of 5 over 2 cartridges gives 2 each plus a remainder of 1, so cartridge
            // index 0 gets 3 and index 1 gets 2.
            var cartridgeListForChannels = _machineConfiguration.GetCartridgeListByMode(printMode)[channel];
            var addIteration = maxNumOfRelatedCartridgesAmongAllChannels / cartridgeListForChannels.Count;
            var addIterationModulu = maxNumOfRelatedCartridgesAmongAllChannels % cartridgeListForChannels.Count;
            if (channelRelatedCartridgeIndex < addIterationModulu)
                addIteration++;
            return addIteration;
        }

        // In case HOW after MRW is much shorter than MRW travels, only the HOW remains in first occurance of cartridge print.
        private bool IsLastCartridgePerChannelInMrwIterations(int channel, int channelRelatedCartridgeIndex, int maxNumOfRelatedCartridgesAmongAllChannels, WorkingMode printMode)
        {
            // Finds the cartridge that prints the final extra iteration. Example: a maximum of 5
            // over 2 cartridges leaves a remainder of 1, so index 0 is last; a maximum of 4 over 2
            // leaves no remainder, so the last index, 1, is last.
            var cartridgeListForChannels = _machineConfiguration.GetCartridgeListByMode(printMode)[channel];
            int addIteration = maxNumOfRelatedCartridgesAmongAllChannels / cartridgeListForChannels.Count;
            int addIterationModulu = maxNumOfRelatedCartridgesAmongAllChannels % cartridgeListForChannels.Count;
            if (addIterationModulu == 0)
                return channelRelatedCartridgeIndex ==  (cartridgeListForChannels.Count - 1);
            return channelRelatedCartridgeIndex == (addIterationModulu-1);

        }


        /// <summary>
        /// -1 leaves the DB as it is. Any other value is split evenly over the channel's cartridges
        /// in the intended mode and written both to each cartridge's parameter and to the material
        /// manager's counter; for example, 900 mg over 3 cartridges is 300 each. A cartridge with
        /// no mapped parameter stops the loop, and earlier cartridges keep their new values.
        /// </summary>
        private void SaveInitialChannelInTransitionWeightCounterMg(int channel, float valueMg)
        {
            if (valueMg.Equals7DigitPrecision(-1)) return;

            var lst = _machineConfiguration.GetCartridgeListByMode(IntendedWorkingMode);
            if (lst == null)
            {
                Logger.Log(LogLevel.Error, "_machineConfiguration.GetCartridgeListByMode for mode " + IntendedWorkingMode.ToString() + " is null");
            }
            else
            {
                var cartridgeListForChannels = lst[channel].ToArray();

                var value = valueMg / cartridgeListForChannels.Length;
                foreach (var cartridgeIndex in cartridgeListForChannels)
                {
                    var ParameterID = _machineConfiguration.GetMaterialWeightMgNeededToWashAfterMrwParamId(channel, cartridgeIndex);
                    if (ParameterID == ParameterIDs.NotDefinedParameter)
                    {
                        Logger.Log(LogLevel.Error, $"Cannot find relevant DB parameter name 'MaterialWeightMgNeededToWashAfterMrw[i]' for [channel: {channel}, cartridge: {cartridgeIndex}]");
                        break;
                    }

                    _parameterManager.SetValue(ParameterID, value);
                    Logger.Log(LogLevel.Info, $"Update {ParameterID} to {value} for [channel: {channel}, cartridge: {cartridgeIndex}]");
                    _materialManager.SetChannelInTransitionWeightCounter(channel, cartridgeIndex, value);
                }
            }
        }

        /// <returns>Calculated weight (NOT DISCOUNTED) if partialMrwWeightMg == -1, otherwise may be calculated -1, 0, positive</returns>
        private float CalculateInitialValueOfChannelInTransitionWeightCounterMg(
            int channel, int materialToId, int materialFromId, int fullMrwTravelCount, int partialMrwWeightMg, bool isHowNeeded, bool printCalculationsToLog)
        {
            // The branches are tried in order: channel not selected gives -1; same material gives
            // -1 unless this is a without-flush-only run; full MRW gives 0; no travel count gives
            // 0; otherwise the full-run weight minus the partial allowance, floored at 0. The
            // printCalculationsToLog flag only adds logging.
            var lst = _machineConfiguration.GetCartridgeListByMode(IntendedWorkingMode);
            if (lst == null)
            {
                Logger.Log(LogLevel.Error, "_machineConfiguration.GetCartridgeListByMode for mode " + IntendedWorkingMode.ToString() + " is null");
            }

            float weightMg;
            if (materialToId == -1)
            {
                weightMg = -1;
                if (printCalculationsToLog)
                {
                    List<string> usefulParamNameStrings = new();
                    foreach (var cartridgeIndex in lst[channel])
                    {
                        (float currentValue, var ParameterID) = GetCurrentChannelInTransitionWeightCounterMgFromDb(channel, cartridgeIndex);
                        usefulParamNameStrings.Add($"[cartridge: {cartridgeIndex}, {ParameterID.ToString()}, current value {currentValue} mg]");
                    }
                    Logger.Log(LogLevel.Info, $"MRW: Channel {channel} is not selected for MRW. DB parameters are not changed for: {string.Join(", ", usefulParamNameStrings)}");
                }
                return weightMg;
            }
            else if (materialToId == materialFromId && (!IntendedMrwWithoutFlush || (IntendedMrwWithoutFlush && IntendedPartialMrw)))
            {
                weightMg = -1;
                if (printCalculationsToLog)
                {
                    List<string> usefulParamNameStrings = new();
                    foreach (var cartridgeIndex in lst[channel])
                    {
                        (float currentValue, var ParameterID) = GetCurrentChannelInTransitionWeightCounterMgFromDb(channel, cartridgeIndex);
                        usefulParamNameStrings.Add($"[cartridge: {cartridgeIndex}, {ParameterID.ToString()}, current value {currentValue} mg]");
                    }
                    Logger.Log(LogLevel.Info, $"MRW: Channel {channel}, materialToId = materialFromId = {materialToId}. DB parameters are not changed for: {string.Join(", ", usefulParamNameStrings)}");
                }
                return weightMg;
            }
            else if (!IntendedPartialMrw)
            {
                weightMg = 0;
                if (printCalculationsToLog)
                {
                    ValueTuple<uint, float> fullMrwCalc = CalculateChannelWeightToPrintInFullMrw(channel, materialToId, materialFromId, fullMrwTravelCount);

                    List<string> usefulParamNameStrings = new();
                    foreach (var cartridgeIndex in lst[channel])
                    {
                        (float currentValue, var ParameterID) = GetCurrentChannelInTransitionWeightCounterMgFromDb(channel, cartridgeIndex);
                        usefulParamNameStrings.Add($"[cartridge: {cartridgeIndex}, {ParameterID.ToString()}]");
                    }
                    Logger.Log(LogLevel.Info, $"MRW: Channel {channel}, not Partial MRW. Reset DB parameters for {string.Join(", ", usefulParamNameStrings)} (when this channel will start MRW). fullMrwTravelCount = {fullMrwCalc.Item1}, weightFullMrwMg = {fullMrwCalc.Item2} mg");
                }
                return weightMg;
            }
            else if (fullMrwTravelCount == -1)
            {
                weightMg = 0;
                if (printCalculationsToLog)
                {
                    List<string> usefulParamNameStrings = new();
                    foreach (var cartridgeIndex in lst[channel])
                    {
                        (float currentValue, var ParameterID) = GetCurrentChannelInTransitionWeightCounterMgFromDb(channel, cartridgeIndex);
                        usefulParamNameStrings.Add($"[cartridge: {cartridgeIndex}, {ParameterID.ToString()}]");
                    }
                    Logger.Log(LogLevel.Info, $"MRW: Channel {channel}, fullMrwTravelCount = {fullMrwTravelCount}. Reset {string.Join(", ", usefulParamNameStrings)} (when this channel will start MRW, if possible).");
                }
                return weightMg;
            }
            else
            {
                // The channel's travels are scaled by its reservoir ratio and rounded up; 10
                // travels at ratio 1.25 gives 12.5, which becomes 13.
                var fullMrwChannelTravels = (uint)Math.Ceiling(fullMrwTravelCount * GetChannelReseviorVolumeRatioVsCh0(channel));

                MrwTravelType mwrTravelType = MrwTravelType.singelChannel;

                // The mix target channel is weighed with the mix travel type, so its drop count
                // differs from a single-channel travel.
                if (GetPrintMrwMixSelector().IsActive && channel == GetPrintMrwMixSelector().TargetChannel)
                {
                    mwrTravelType = MrwTravelType.mixChannels;
                }

                var travelWeightMg = CalculateTravelMaterialWeightMg(channel, materialToId, mwrTravelType);

                var weightFullMrwMg = fullMrwChannelTravels * travelWeightMg;
                uint partialMrwChannelTravels;
                // With partial MRW configured as -1, the full travels are used and nothing is left
                // to wash.
                if (partialMrwWeightMg == -1)
                {   // if PartialMrw is configured in DB to -1 - so use full MRW logic
                    partialMrwChannelTravels = fullMrwChannelTravels;
                    weightMg = 0;
                }
                else
                {
                    partialMrwChannelTravels = CalculateNumberOfTravelsInPartialMrw(travelWeightMg, partialMrwWeightMg);
                    // Example: 10 travels at 200 mg make 2000 mg; with a 500 mg partial allowance,
                    // 1500 mg remains to be washed later.
                    weightMg = weightFullMrwMg - partialMrwWeightMg;
                    if (weightMg < 0) weightMg = 0;
                }
                if (printCalculationsToLog)
                {
                    var weightNeededForEachCartridge = weightMg / (lst[channel].Count());
                    List<string> usefulParamNameStrings = new();
                    foreach (var cartridgeIndex in lst[channel])
                    {
                        (float currentValue, var ParameterID) = GetCurrentChannelInTransitionWeightCounterMgFromDb(channel, cartridgeIndex);
                        usefulParamNameStrings.Add($"[cartridge: {cartridgeIndex}, {ParameterID.ToString()} from current value = {currentValue} mg to {weightNeededForEachCartridge} mg]");
                    }
                    Logger.Log(LogLevel.Info, $"MRW: Channel {channel} will be changed for: {string.Join(", ", usefulParamNameStrings)} (when this channel will finish MRW), fullMrwChannelTravels = {fullMrwChannelTravels}, partialMrwChannelTravels = {partialMrwChannelTravels}, weightNeededInFullMrw = {weightFullMrwMg} mg, weightNeededInPartialMrw = {partialMrwWeightMg} mg, isHowNeeded = {isHowNeeded}");
                }

                return weightMg;
            }
        }

        /// <returns>Current value (mg) and smaple ParamID</returns>
        public ValueTuple<float, ParameterIDs> GetCurrentChannelInTransitionWeightCounterMgFromDb(int channel, CartridgeIndex cartridgeIndex)
        {
            var ParameterID = _machineConfiguration.GetMaterialWeightMgNeededToWashAfterMrwParamId(channel, cartridgeIndex);
            if (ParameterID == ParameterIDs.NotDefinedParameter)
            {
                Logger.Log(LogLevel.Error, $"Cannot find relevant DB parameter name 'MaterialWeightMgNeededToWashAfterMrw[i]' for [channel: {channel}, cartridge: {cartridgeIndex}]");
                return (0f, ParameterID);
            }

            var currentValue = _parameterManager.GetValue(ParameterID);
            return ((float)currentValue, ParameterID);
        }


        /// <summary>
        /// Rounds up so the allowance is covered; a 500 mg allowance at 120 mg per travel gives
        /// 4.17, which becomes 5 travels. A zero weight or zero allowance gives 0.
        /// </summary>
        private uint CalculateNumberOfTravelsInPartialMrw(float travelWeightMg, int partialMrwWeightMg)
        {
            if (travelWeightMg.Equals7DigitPrecision(0) || partialMrwWeightMg == 0)
                return 0;

            return (uint)Math.Ceiling(partialMrwWeightMg / travelWeightMg);
        }

        /// <returns>Calculated travels and their total weight (mg)</returns>
        private (uint totalTravels, float totalTravelsMg) CalculateChannelWeightToPrintInFullMrw(int channel, int materialToId, int materialFromId, int fullMrwTravelCount)
        {
            var fullMrwChannelTravels = (uint)Math.Ceiling(fullMrwTravelCount * GetChannelReseviorVolumeRatioVsCh0(channel));

            MrwTravelType mwrTravelType = MrwTravelType.singelChannel;

            if (GetPrintMrwMixSelector().IsActive && channel == GetPrintMrwMixSelector().TargetChannel)
            {
                mwrTravelType = MrwTravelType.mixChannels;
            }

            var travelWeightMg = CalculateTravelMaterialWeightMg(channel, materialToId, mwrTravelType);

            var weightFullMrwMg = fullMrwChannelTravels * travelWeightMg;
            return (fullMrwChannelTravels, weightFullMrwMg);
        }

        /// <summary>
        /// CallerMemberName fills in the name of the calling method; "?" stands in when none is
        /// given. Each channel is written as state-&gt;objective current/total and ±HOW.
        /// </summary>
        private void LogMrwStatus([CallerMemberName] string happened = default(string))
        {
            if (default(string) == happened)
                happened = "?";

            // 210 is only the starting capacity; the builder grows as needed.
            StringBuilder states = new StringBuilder("|", 210);
            for (int i = 0; i < _channelCount; i++)
            {
                var status = _channels[i].MrwStatus;
                states.Append($"{status.CurrentMrwState}->{status.MrwMaterialObjective} {status.MrwCurrentTravels}/{status.MrwTotalTravels} {(status.MrwHowRequired ? '+' : '-')}HOW|");
            }
            Logger.Log(LogLevel.Info, $"MRW aprvd={IsMrwApproved} mrwWithoutFlush={IntendedMrwWithoutFlush} userLevel={CurrentUserLevel} partialMrw={IntendedPartialMrw} rplcd={IsMrwReplaced} actv={_activeBaySelectionMode} cnclg={_isMrwCancelling} Action={happened} mode={_materialManager.CurrentWorkingMode}->{IntendedWorkingMode} {states.ToString()}");
        }

        /// <summary>
        /// Refuses once the MRW is already approved. Inside a running MRW, it allows re-evaluation
        /// only while every channel is inactive, interrupted or approved after print. Outside MRW,
        /// it enters the MRW state. The result is not used by EvaluateMrwConfiguration.
        /// </summary>
        private bool MrwMaterialSelectionEvaluation()
        {
            try
            {
                lock (_channels)
                {
                    if (IsMrwApproved)
                    {
                        Logger.Log(LogLevel.Error,
                            $"Got MrwMaterialSelectionEvaluation out of sequence: approved={IsMrwApproved}");
                        return false;
                    }
                    if (IsInMrw)
                    {
                        for (var chan = 0; chan < _channelCount; chan++)
                        {
                            if (_channels[chan].MrwStatus.CurrentMrwState != MrwState.Inactive &&
                                _channels[chan].MrwStatus.CurrentMrwState != MrwState.HrwWhilePrint &&
                                _channels[chan].MrwStatus.CurrentMrwState != MrwState.HrwAfterPartialMrw &&
                                _channels[chan].MrwStatus.CurrentMrwState != MrwState.PartialMrwApprovedAfterPrint)
                            {
                                Logger.Log(LogLevel.Error,
                                    $"MRW ch{chan}  got MrwMaterialSelectionEvaluation out of sequence: {_channels[chan].MrwStatus.CurrentMrwState}");
                                return false;
                            }
                        }

                        return true;
                    }

                    // Called with isTopLevelCall false so that the finally block here writes the
                    // only status log line.
                    return MrwSequenceRunning(isTopLevelCall: false);
                }
            }
            finally
            {
                LogMrwStatus();
            }
        }

        /// <summary>
        /// Only the first call enters MRW, and it converts each channel's state: an active print or
        /// purge becomes interrupted and dirty, after-print approval keeps its state with zero
        /// travels, and any other state becomes Inactive. Later calls change nothing and return
        /// true.
        /// </summary>
        private bool MrwSequenceRunning(bool isTopLevelCall = true)
        {
            try
            {
                lock (_channels)
                {
                    if (!IsInMrw)
                    {
                        // The intended cartridge transition info is set up before IsInMrw is
                        // raised.
                        _materialManager.InitIntendedChannelRelatedCartridgesInTransitionInfoByIntendedMode();
                        IsInMrw = true;
                        for (var chan = 0; chan < _channelCount; chan++)
                        {
                            var status = _channels[chan].MrwStatus;
                            switch (status.CurrentMrwState)
                            {
                                case MrwState.Printing:
                                    status.CurrentMrwState = MrwState.HrwWhilePrint;
                                    status.IsDirty = true;
                                    break;
                                case MrwState.MrwWhileCleansersPurge:
                                    status.CurrentMrwState = MrwState.HrwAfterPartialMrw;
                                    status.IsDirty = true;
                                    break;
                                case MrwState.PartialMrwApprovedAfterPrint:
                                    status.MrwTotalTravels = 0;
                                    status.IsDirty = false;
                                    break;
                                case MrwState.HrwWhilePrint:
                                case MrwState.HrwAfterPartialMrw:
                                    status.IsDirty = true;
                                    break;
                                default:
                                    status.CurrentMrwState = MrwState.Inactive;
                                    status.IsDirty = false;
                                    break;
                            }
                        }

                        // Bay selection is reset when entering MRW.
                        _materialManager.ExitBaySelectionMode(); // just in case 
                    }

                    return true;
                }
            }
            finally
            {
                if (isTopLevelCall)
                {
                    LogMrwStatus();
                }
            }
        }

        /// <summary>
        /// Approved channels start printing, with their wash counters zeroed unless the weight is
        /// -1. A Begin record is opened only when none is open and some channel is printing. Always
        /// returns false.
        /// </summary>
        private bool MrwPrintStarted()
        {
            try
            {
                lock (_channels)
                {
                    var databaseUpdateNeeded = false;
                    for (int chan = 0; chan < _channelCount; chan++)
                    {
                        if (_channels[chan].MrwStatus.CurrentMrwState == MrwState.MrwApproved)
                        {
                            _channels[chan].MrwStatus.CurrentMrwState = MrwState.Printing;

                            if (_channels[chan].MrwStatus.CalculatedChannelInTransitionWeightCounterMg.Equals7DigitPrecision(0) ||
                                _channels[chan].MrwStatus.CalculatedChannelInTransitionWeightCounterMg > 0)
                                SaveInitialChannelInTransitionWeightCounterMg(chan, 0f);
                        }
                            
                        // Checked after the transition so that channels which just started
                        // printing count too.
                        if (_currentMrwDbRecord == -1 && _channels[chan].MrwStatus.CurrentMrwState == MrwState.Printing)
                            databaseUpdateNeeded = true;
                    }

                    if (databaseUpdateNeeded)
                    {
                        UpdateMrwMaintenanceData(MaintenanceDbUpdateType.Begin);
                    }

                    return false;
                }
            }
            finally
            {
                LogMrwStatus();
            }
        }

        /// <summary>
        /// The job's travel id is turned into a local travel by subtracting the carpet layer count.
        /// Channels are offered the travel in order, with the mix target last. Example: with 5
        /// carpet layers, travel 12 becomes local 7; a printing channel with 10 travels records 7
        /// and claims the travel.
        /// </summary>
        private bool MrwPrintUpdate(int lastPrintedTravelId = -1)
        {
            try
            {
                lock (_channels)
                {
                    if (lastPrintedTravelId > -1)
                    {
                        var done = false;
                        // GetCarpetSelector builds a selector if none exists, so the layer count
                        // always comes from some carpet.
                        var adjustedLastPrintedTravel = lastPrintedTravelId - GetCarpetSelector().CarpetLayers.Length;
                        for (var chan = 0; chan < _channelCount; chan++)
                        {
                            // The mix target is skipped in the first pass and handled only after
                            // every other channel.
                            if (GetPrintMrwMixSelector().IsActive && chan == GetPrintMrwMixSelector().TargetChannel)
                                continue;

                            done = MrwPrintUpdateChannel(chan, lastPrintedTravelId, ref adjustedLastPrintedTravel);
                            if (done) break;
                        }

                        if (!done && GetPrintMrwMixSelector().IsActive)
                            done = MrwPrintUpdateChannel(GetPrintMrwMixSelector().TargetChannel, lastPrintedTravelId, ref adjustedLastPrintedTravel);
                    }

                    return false;
                }
            }
            finally
            {
                LogMrwStatus();
            }
        }

        /// <summary>
        /// Returns true only when the local travel falls inside this channel's run. When a channel
        /// finishes exactly on the travel, it brings adjustedLastPrintedTravel down to 0, so later
        /// channels only see their approval transition.
        /// </summary>
        private bool MrwPrintUpdateChannel(int channel, int lastPrintedTravelId, ref int adjustedLastPrintedTravel)
        {
            if (_channels[channel].MrwStatus.CurrentMrwState == MrwState.MrwApproved)
            {
                // An approved full-MRW channel with no travels is an error and stays approved.
                if (_channels[channel].MrwStatus.MrwTotalTravels == 0 && !IntendedPartialMrw)
                {
                    Logger.Log(LogLevel.Error,
                        $"MRW ch{channel}  got MrwPrintStarted travel {lastPrintedTravelId} out of sequence: while {_channels[channel].MrwStatus.CurrentMrwState} total travels = {_channels[channel].MrwStatus.MrwTotalTravels}");
                }
                else
                {
                    _channels[channel].MrwStatus.CurrentMrwState = MrwState.Printing;
                    if (_channels[channel].MrwStatus.CalculatedChannelInTransitionWeightCounterMg.Equals7DigitPrecision(0) ||
                        _channels[channel].MrwStatus.CalculatedChannelInTransitionWeightCounterMg > 0)
                        SaveInitialChannelInTransitionWeightCounterMg(channel, 0f);
                }
            }

            // A local travel of 0 or less is still within the carpet layers, so only the approval
            // transition above applies.
            if (adjustedLastPrintedTravel < 1) return false;

            // Only printing, done, or approved-after-print channels take part in travel counting.
            if (_channels[channel].MrwStatus.CurrentMrwState != MrwState.Printing && _channels[channel].MrwStatus.CurrentMrwState != MrwState.Done && _channels[channel].MrwStatus.CurrentMrwState != MrwState.PartialMrwApprovedAfterPrint)
            {
                return false;
            }

            // special handling of larger or smaller travel IDs
            if (_channels[channel].MrwStatus.MrwTotalTravels == 0 && _channels[channel].MrwStatus.CurrentMrwState != MrwState.PartialMrwApprovedAfterPrint && !IntendedPartialMrw)
            {
                Logger.Log(LogLevel.Error,
                    $"MRW ch{channel} got MrwPrintStarted travel {lastPrintedTravelId} out of sequence: while {_channels[channel].MrwStatus.CurrentMrwState} total travels = {_channels[channel].MrwStatus.MrwTotalTravels}");
                return false;
            }
            if (adjustedLastPrintedTravel > _channels[channel].MrwStatus.MrwTotalTravels)
            {
                if (_channels[channel].MrwStatus.CurrentMrwState == MrwState.Printing)
                {
                    // A partial-MRW channel with zero travels finishes on the first travel past
                    // the carpet layers.
                    if (_channels[channel].MrwStatus.MrwTotalTravels == 0 && IntendedPartialMrw)
                    {
                        _channels[channel].MrwStatus.CurrentMrwState = _channels[channel].MrwStatus.MrwHowRequired ? MrwState.PartialMrwApprovedAfterPrint : MrwState.Done;
                        _channels[channel].MrwStatus.IsDirty = false;
                        _channels[channel].ActiveBaySelectionMode = BaySelectionMode.NoBaySelectedStart;
                        _channels[channel].MrwStatus.MrwCurrentTravels = 0;
                        _materialManager.ResetCounterForStaticBaySelectionMode();
                        SaveInitialChannelInTransitionWeightCounterMg(channel, _channels[channel].MrwStatus.CalculatedChannelInTransitionWeightCounterMg);
                        UpdateMrwMaintenanceData(MaintenanceDbUpdateType.Progress);
                        SetReplacmentMaterialAsExpectedMaterial(channel);
                    }
                    else
                    {
                        Logger.Log(LogLevel.Error,
                            $"MRW ch{channel} got MrwPrintStarted travel {lastPrintedTravelId} (local {adjustedLastPrintedTravel}) out of sequence: while {_channels[channel].MrwStatus.CurrentMrwState} total travels = {_channels[channel].MrwStatus.MrwTotalTravels}");
                    }
                }
            }
            else
            {
                // we alwasy assume that travel complete ranges are for both bays
                if (adjustedLastPrintedTravel == _channels[channel].MrwStatus.MrwTotalTravels)
                {
                    if (_channels[channel].MrwStatus.CurrentMrwState != MrwState.Printing)
                    {
                        Logger.Log(LogLevel.Error,
                            $"MRW ch{channel} got MrwPrintStarted travel {lastPrintedTravelId} (local {adjustedLastPrintedTravel}) out of sequence: while {_channels[channel].MrwStatus.CurrentMrwState} total travels = {_channels[channel].MrwStatus.MrwTotalTravels}");
                    }
                    else
                    {
                        _channels[channel].MrwStatus.CurrentMrwState = _channels[channel].MrwStatus.MrwHowRequired ? MrwState.PartialMrwApprovedAfterPrint : MrwState.Done;
                        _channels[channel].MrwStatus.IsDirty = false;
                        _channels[channel].ActiveBaySelectionMode = BaySelectionMode.NoBaySelectedStart;
                        _channels[channel].MrwStatus.MrwCurrentTravels = (uint)adjustedLastPrintedTravel;
                        _materialManager.ResetCounterForStaticBaySelectionMode();
                        SaveInitialChannelInTransitionWeightCounterMg(channel, _channels[channel].MrwStatus.CalculatedChannelInTransitionWeightCounterMg);
                        UpdateMrwMaintenanceData(MaintenanceDbUpdateType.Progress);
                        SetReplacmentMaterialAsExpectedMaterial(channel);
                    }
                }
                else
                {
                    // we are starting to print selected Mrw materials  - so we need to start changing bays at this point
                    if (_channels[channel].MrwStatus.CurrentMrwState != MrwState.Printing)
                    {
                        Logger.Log(LogLevel.Error,
                            $"MRW ch{channel} got MrwPrintStarted travel {lastPrintedTravelId} (local {adjustedLastPrintedTravel}) out of sequence: while {_channels[channel].MrwStatus.CurrentMrwState} total travels = {_channels[channel].MrwStatus.MrwTotalTravels}");
                    }
                    else
                    {
                        // always switch into static mode at first travel of actual material print
                        if (_channels[channel].ActiveBaySelectionMode != BaySelectionMode.StaticCurrentPrint || _activeBaySelectionMode != BaySelectionMode.StaticCurrentPrint)
                        {
                            _materialManager.StartStaticCurrentPrintBaySelectionMode(isKeepIndex: true);
                        }

                        // Example with a cycle of 4: local travel 3 switches the bay and saves a
                        // snapshot, while travel 4 only records its number.
                        if (adjustedLastPrintedTravel % _mrwTravelsPerBayCycle == (_mrwTravelsPerBayCycle - 1)) // next travel complete set
                        {
                            _materialManager.NextCounterForStaticBaySelectionMode(); // quick switch bay
                        }
                        _channels[channel].MrwStatus.MrwCurrentTravels = (uint)adjustedLastPrintedTravel;
                            // keep this within a set - because we always switch at the end of the set
                        if (adjustedLastPrintedTravel % _mrwTravelsPerBayCycle == (_mrwTravelsPerBayCycle - 1)) // next travel complete set
                        {
                            UpdateMrwMaintenanceData(MaintenanceDbUpdateType.Progress);
                        }
                    }
                    return true;
                }

                // Reached only after an exact finish, which leaves 0 for the channels after this
                // one.
                adjustedLastPrintedTravel = adjustedLastPrintedTravel - (int)_channels[channel].MrwStatus.MrwTotalTravels;
            }

            return false;
        }

        /// <summary>
        /// Outside MRW this does nothing; inside MRW it sets the manager and every channel to
        /// static selection.
        /// </summary>
        public void StartStaticBaySelectionMode()
        {
            if (!IsInMrw) return;
            _activeBaySelectionMode = BaySelectionMode.StaticCurrentPrint;
            for (var chan = 0; chan < _channelCount; chan++)
            {
                _channels[chan].ActiveBaySelectionMode = BaySelectionMode.StaticCurrentPrint;
            }
        }

        public void ExitBaySelectionMode()
        {
            // Does nothing outside MRW or when selection is already reset.
            if (!IsInMrw || _activeBaySelectionMode == BaySelectionMode.NoBaySelectedStart)
                return;
            _activeBaySelectionMode = BaySelectionMode.NoBaySelectedStart;
            for (var chan = 0; chan < _channelCount; chan++)
            {
                _channels[chan].ActiveBaySelectionMode = BaySelectionMode.NoBaySelectedStart;
            }
        }

        /// <summary>
        /// A pause only leaves bay selection; channel states stay as they are so printing can go
        /// on.
        /// </summary>
        private bool MrwPrintInterrupted()
        {
            try
            {
                _materialManager.ExitBaySelectionMode(true);
                return true;
            }
            finally
            {
                LogMrwStatus();
            }
        }

        /// <summary>
        /// The order matters: the mode is set, then persisted, then the virtual layout is applied,
        /// cartridges are mapped to channels, transition info is initialised, and finally the
        /// active channels are recalculated from that layout.
        /// </summary>
        private void SetIntendedModeAndVirtualConfiguration()
        {
            _materialManager.SetPrintMode(IntendedWorkingMode);

            _parameterManager.SetValue(ParameterIDs.PRINT_MODE, (int)IntendedWorkingMode);

            _materialManager.VirtualChannelConfiguration.SetConfiguration(_intendedVirtualChannelInfos, true);
            _materialManager.SetCartridgesToChannelsByMode();
            _materialManager.InitChannelRelatedCartridgesInTransitionInfoByMode();
            _materialManager.CalculateActiveChannels();
            Logger.Log(LogLevel.Info, $"Updated to DB working mode - {IntendedWorkingMode}");
        }

        /// <summary>
        /// Copy results to db, but keep HOW requirement.
        /// </summary>
        private bool MrwPrintSuccessful()
        {
            // Ends the print phase: the selectors are discarded, each printing channel finishes
            // and has its material written as expected, the undefined-channels warning is cleared,
            // and the intended mode, DB parameters and a snapshot are applied. Returns true.
            try
            {
                Logger.Log(LogLevel.Info, nameof(MrwPrintSuccessful));
                lock (_lock)
                {
                    _carpetSelector = null;
                }
                lock (_lockMixSelector)
                {
                    _printMrwMixSelector = null;
                }
                lock (_channels)
                {
                    for (int chan = 0; chan < _channelCount; chan++)
                    {
                        if (_channels[chan].MrwStatus.CurrentMrwState == MrwState.Printing)
                        {
                            _channels[chan].MrwStatus.CurrentMrwState = _channels[chan].MrwStatus.MrwHowRequired
                                ? MrwState.PartialMrwApprovedAfterPrint
                                : MrwState.Done;
                            _channels[chan].MrwStatus.IsDirty = false;
                            SaveInitialChannelInTransitionWeightCounterMg(chan, _channels[chan].MrwStatus.CalculatedChannelInTransitionWeightCounterMg);
                            // Each finished channel's objective material becomes its expected
                            // material parameter.
                            _parameterManager.SetValue(_materialManager.GetExpectedMaterial(chan),
                                _channels[chan].MrwStatus.MrwMaterialObjective);
                        }
                    }


                    _errorManager
                        ?.ClearWarningAlert(CycloneErrorsAlerts.UndefinedChannelsInSystem
                            .Code); // clear undefined DB concentarte channels warning

                    IsMrwReplaced = true;
                    _materialManager.ExitBaySelectionMode();

                    // Runs after the expected materials are written, because UpdateDbParameters
                    // reads them back.
                    SetIntendedModeAndVirtualConfiguration();
                    UpdateDbParameters();
                    UpdateMrwMaintenanceData(MaintenanceDbUpdateType.Progress);

                    return true;
                }
            }
            finally
            {
                LogMrwStatus();
            }
        }

        private bool MrwSequenceCancel(bool isTopLevelCall = true)
        {
            // Discards the selectors, finishes printing channels whose objective is already the
            // expected material and that are not dirty, and drops the HOW flag on other channels
            // when no record is open. The intended mode is applied only if every channel is done,
            // approved after print or inactive and the MRW was approved; otherwise the intention
            // is reverted. Example: channel 0 done and channel 1 printing but dirty leads to a
            // revert.
            try
            {
                lock (_lock)
                {
                    _carpetSelector = null;
                }
                lock (_lockMixSelector)
                {
                    _printMrwMixSelector = null;
                }
                var allUseFinalMaterial = true;
                lock (_channels)
                {
                    for (var chan = 0; chan < _channelCount; chan++)
                    {
                        if (_channels[chan].MrwStatus.CurrentMrwState == MrwState.Printing &&
                            _channels[chan].MrwStatus.MrwMaterialObjective == _materialManager.GetExpectedMaterialId(chan) &&
                            !_channels[chan].MrwStatus.IsDirty)
                        {
                            _channels[chan].MrwStatus.CurrentMrwState = _channels[chan].MrwStatus.MrwHowRequired
                                ? MrwState.PartialMrwApprovedAfterPrint
                                : MrwState.Done;
                        }
                        else if (_currentMrwDbRecord == -1)
                        {
                            _channels[chan].MrwStatus.MrwHowRequired = false;
                        }

                        _channels[chan].ActiveBaySelectionMode = BaySelectionMode.NoBaySelectedStart;

                        if (_channels[chan].MrwStatus.CurrentMrwState != MrwState.Done &&
                            _channels[chan].MrwStatus.CurrentMrwState != MrwState.PartialMrwApprovedAfterPrint &&
                            _channels[chan].MrwStatus.CurrentMrwState != MrwState.Inactive)
                        {
                            allUseFinalMaterial = false;
                        }
                    }

                    if (allUseFinalMaterial && IsMrwApproved)
                    {
                        Logger.Log(LogLevel.Info, $"{nameof(MrwSequenceCancel)} : allUseFinalMaterial = true, IsMrwApproved = true");
                        SetIntendedModeAndVirtualConfiguration();
                        UpdateDbParameters();
                    }
                    else
                    {
                        // Reverting sets the current mode as intended, turns partial off and
                        // forgets the virtual layout.
                        _materialManager.SetIntendedMode(_materialManager.CurrentWorkingMode);
                        _materialManager.SetIntendedPartialMrw(false);
                        _intendedVirtualChannelInfos = null;
                    }
                    // A snapshot is written only while a record is open.
                    if (_currentMrwDbRecord != -1)
                        UpdateMrwMaintenanceData(MaintenanceDbUpdateType.Progress);

                    // Every cancel ends in MrwSequenceComplete, which returns false.
                    return MrwSequenceComplete(false);
                }
            }
            finally
            {
                if (isTopLevelCall)
                {
                    LogMrwStatus();
                }
            }

        }

        private bool MrwPrintCancel()
        {
            try
            {
                // Cancelling is deferred until the printer is idle; MrwPrinterInIdle checks this
                // flag.
                _isMrwCancelling = true;

                if (_printer?.Status == PrinterStatus.Idle)
                {
                    // printer entered Idle while we pondered... we missed the PrinterIdle callback...
                    return MrwPrinterInIdle(isTopLevelCall: false);
                }

                return true;
            }
            finally
            {
                LogMrwStatus();
            }
        }

        /// <summary>
        /// Detaches progress, resets all sequence flags and the runner, and asks for compatible
        /// materials to be recalculated. The record is closed only when no channel is still
        /// printing, purging, approved after print or interrupted, so such a record remains open
        /// for the next run or for recovery. Returns false.
        /// </summary>
        private bool MrwSequenceComplete(bool isTopLevelCall = true)
        {
            try
            {
                lock (_managerExecuter)
                {
                    _maintenanceManager.GenericProgressEvent -= MrwMgrGenericProgress;
                    _isProgressHooked = false;
                }
                lock (_channels)
                {
                    _materialManager.ExitBaySelectionMode();
                    // The chained assignment sets every one of these flags to false.
                    _howRequestedByUser = _isMrwCancelling = IsMrwReplaced = IntendedPartialMrw = IntendedMrwWithoutFlush = IsMrwApproved = IsInMrw = false;
                    MrwOperationRunner = null;
                    _materialManager.IsUpdateCompatibleMaterialsNeeded = true;
                    var isMrwProgressing = false;
                    for (var chan = 0; chan < _channelCount; chan++)
                    {
                        if (_channels[chan].MrwStatus.CurrentMrwState == MrwState.Printing ||
                            _channels[chan].MrwStatus.CurrentMrwState == MrwState.MrwWhileCleansersPurge ||
                            _channels[chan].MrwStatus.CurrentMrwState == MrwState.PartialMrwApprovedAfterPrint ||
                            _channels[chan].MrwStatus.CurrentMrwState == MrwState.HrwWhilePrint ||
                            _channels[chan].MrwStatus.CurrentMrwState == MrwState.HrwAfterPartialMrw)
                        {
                            isMrwProgressing = true;
                            break;
                        }
                    }

                    if (!isMrwProgressing) UpdateMrwMaintenanceData(MaintenanceDbUpdateType.End);
                    return false;
                }
            }
            finally
            {
                if (isTopLevelCall)
                {
                    LogMrwStatus();
                }
            }
        }

        /// <summary>
        /// Clears the HOW warning, makes every channel inactive without HOW, closes the record,
        /// then runs the cancel path. Because every channel is now inactive, that path applies the
        /// intended mode if the MRW was approved, and it writes no snapshot because the record id
        /// has already been reset.
        /// </summary>
        private bool MrwHowSuccessful()
        {
            try
            {
                lock (_channels)
                {
                    _errorManager?.ClearWarningAlert(CycloneErrorsAlerts.HeadOptimizationRequieredWarning
                        .Code); // clear the warning if any
                    Logger.Log(LogLevel.Info, "Clear HeadOptimizationRequieredWarning warning after HowSuccessful");

                    for (var chan = 0; chan < _channelCount; chan++)
                    {
                        _channels[chan].MrwStatus.CurrentMrwState = MrwState.Inactive;
                        _channels[chan].MrwStatus.IsDirty = false;
                        _channels[chan].MrwStatus.MrwHowRequired = false;
                    }

                    UpdateMrwMaintenanceData(MaintenanceDbUpdateType.End);

                    return MrwSequenceCancel(false);
                }
            }
            finally
            {
                LogMrwStatus();
            }
        }

        /// <summary>
        /// Has an effect only while a cancel is pending; otherwise it just returns true.
        /// </summary>
        private bool MrwPrinterInIdle(bool isTopLevelCall = true)
        {
            try
            {
                //wait until printer reaches idle for mrw Cancle
                if (_isMrwCancelling)
                    return MrwSequenceCancel(isTopLevelCall: false);

                return true;
            }
            finally
            {
                if (isTopLevelCall)
                {
                    LogMrwStatus();
                }
            }
        }

        private void SetReplacmentMaterialAsExpectedMaterial(int channel)
        {
            // A channel index outside the configured range is logged and ignored.
            if (0 > channel || channel >= _channelCount)
            {
                Logger.Log(LogLevel.Error, $"Cannot set channel {channel}");
                return;
            }

            _parameterManager.SetValue(_materialManager.GetExpectedMaterial(channel),
                _channels[channel].MrwStatus.MrwMaterialObjective);
        }

        private void UpdateMrwMaintenanceData(MaintenanceDbUpdateType updateType)
        {
            switch (updateType)
            {
                case MaintenanceDbUpdateType.Begin:
                    {
                        // The new record starts with zero durations. If no record comes back, the
                        // id keeps its old value, and -1 makes the following snapshot log an
                        // error.
                        IMaintenanceData rec = _maintenanceDataManager.AddSequenceRecord(_curSequenceName,
                            _curSequenceGuid, CycloneErrorsAlerts.MrwStatusAlert.Code,
                            TimeSpan.Zero, TimeSpan.Zero);    // add a new record

                        if (rec != null)
                            _currentMrwDbRecord = rec.Id;
                        // Falls through so the new record receives its first snapshot right away.
                        goto case MaintenanceDbUpdateType.Progress;
                    }
                case MaintenanceDbUpdateType.Progress:
                    {
                        // Every channel is copied into the snapshot, selected or not, including
                        // its dirty flag and wash weight.
                        var tmp = new List<ChannelMrwStatus>();
                        foreach (var chan in _channels)
                        {
                            tmp.Add(new ChannelMrwStatus(chan.MrwStatus.CurrentMrwState,
                                chan.MrwStatus.MrwHowRequired, chan.MrwStatus.MrwCurrentTravels,
                                chan.MrwStatus.MrwTotalTravels, chan.MrwStatus.MrwMaterialObjective,
                                chan.MrwStatus.IsDirty, chan.MrwStatus.CalculatedChannelInTransitionWeightCounterMg));
                        }

                        var toSave = new List<IMaintenanceDataBase>(tmp);

                        if (_currentMrwDbRecord != -1)
                            _maintenanceDataManager.UpdateSequenceRecord(_currentMrwDbRecord, toSave);
                        else
                            Logger.Log(LogLevel.Error, "MRW maintenance DB record was not created");

                        break;
                    }
                case MaintenanceDbUpdateType.End:
                    {
                        if (_currentMrwDbRecord != -1)
                        {
                            // Marked Aborted, which RecoverMrwStatus treats as a completed MRW
                            // record.
                            _maintenanceDataManager.UpdateRecordState(_currentMrwDbRecord,
                                MaintenanceDbStatus.Aborted); // consider it done
                            _currentMrwDbRecord = -1; // next mrw, new record
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Each ratio is taken relative to channel 0; ratios {2, 3} give 1.5 for channel 1. An
        /// index past the channel count gives 0.
        /// </summary>
        private float GetChannelReseviorVolumeRatioVsCh0(int channel)
        {
            if (channel < _channelCount)
            {
                return _channelResevoirVolumeRatioParam[channel] / _channelResevoirVolumeRatioParam[0];
            }
            else
                return 0f;
        }

        /// <summary>
        /// Weight of one travel: drop count for the travel type times drop weight times density
        /// times 1e-6; 1,000,000 drops at 20 with density 1.1 gives 22. An unknown material gives
        /// 0.
        /// </summary>
        private float CalculateTravelMaterialWeightMg(int channel, int toMaterial, MrwTravelType travelType)
        {
            var potentialDropWeightNL = _materialManager.GetDropWeightForChannel(channel);

            // convert weight from material to weight
            var material = _parameterManager.GetMaterialById(toMaterial);
            if (material == null)
            {
                return 0f;
            }
            var dropNum = MrwMotionPlanGenerator.NumOfDrops(channel, (int)travelType, _printMrwMixSelector);
            var weight = dropNum * potentialDropWeightNL * material.Density * 1e-6f; //nl to g to mg (gram to milligram)
            return weight;
        }

        /// <summary>
        /// Sums the net weight of the channel's cartridges in the mode. With isChanged, any status
        /// bit outside 0x13 skips a cartridge; otherwise any bit outside 0x3, or a disabled
        /// cartridge, skips it. A missing cartridge is skipped, and a missing list gives 0.
        /// </summary>
        private int GetTotalWeightForChannelInMrw(int channel, bool isChanged, WorkingMode printMode)
        {
            int totalWeight = 0;
            var cartridgeListForChannels = _machineConfiguration.GetCartridgeListByMode(printMode);
            if (cartridgeListForChannels == null)
            {
                Logger.Log(LogLevel.Error, "MRW _machineConfiguration.GetCartridgeListByMode for mode " + printMode.ToString() + " is null");
                return totalWeight;
            }
            var cartridgeListForChannel = cartridgeListForChannels[channel].ToArray();
            for (var cartridgeIndex = 0; cartridgeIndex < cartridgeListForChannel.Length; cartridgeIndex++)
            {
                var cartridgeInfo = _materialManager?.GetMaterialForCartridge(((int)cartridgeListForChannel[cartridgeIndex]))?.CartridgeInfo;
                if (cartridgeInfo == null)
                {
                    continue; // No Cartridge in this position
                }

                if (isChanged) // only replacement material should be taken into consideration
                {
                    if (((int)cartridgeInfo.CartridgeStatus & ~0x13) != 0)
                        continue;
                }
                else
                {
                    if (((int)cartridgeInfo.CartridgeStatus & ~0x3) != 0 || !cartridgeInfo.Enabled)
                        continue;
                }
                totalWeight = totalWeight + cartridgeInfo.NetWeightMg;
            }

            return totalWeight;
        }

        private float[] CalculateAdditionalWeightsNeededForMrw(int[] selectedMaterials, IMaterialData[] currentExpectedData)
        {
            for (var chan = 0; chan < _channelCount; chan++)
            {
                // If any channel currently holds a cleanser, every channel gets zero extra weight.
                if (_materialManager.IsCleanser(currentExpectedData[chan].LicenseName))
                {
                    return new float[_channelCount];       // Not supporting weights for Cleanser MRW
                }
            }

            // Example: a 400 mg pedestal becomes 600 mg after the factor, and a parameter of 2 g
            // adds 2000 mg, giving 2600 mg.
            var additionalWeights = CalculateMrwPedestalWeightsNeeded(selectedMaterials);

            var partialAdditionalGr = _parameterManager.GetIntegerValue(ParameterIDs.MRW_INTEREXCHANGE_ADDITION_GR);

            for (var chan = 0; chan < _channelCount; chan++)
            {
                // The parameter value, converted to milligrams, is added to every channel,
                // including channels whose pedestal weight is zero.
                additionalWeights[chan] += partialAdditionalGr * 1000f; // gram to milligram conversion
                Logger.Log(LogLevel.Info, $"Additional weight needed for channel{chan} = {additionalWeights[chan]} mg");
            }

            return additionalWeights;
        }

        /// <summary>
        /// Calculate weight needed for a full pedestal:
        /// pedestal drop count * drop weight * material density, multiplied by a factor of 1.5.
        /// </summary>
        /// <returns>list of material quantity needed to wash all cartridges of each channel. </returns>
        private float[] CalculateMrwPedestalWeightsNeeded(int[] selectedMaterials)
        {
            // Builds the carpet selector if needed, because the pedestal drop count comes from it.
            var weights = new float[_channelCount];
            // Calculate weights needed to wash the pipe system of system in MRW;
            for (var chan = 0; chan < _channelCount; chan++)
            {
                weights[chan] = CalculateWeightNeededForPedestal(chan, selectedMaterials[chan]) * 1.5f;
            }
            return weights;
        }

        private float CalculateWeightNeededForPedestal(int channel, int toMaterial)
        {
            var potentialDropWeightNL = _materialManager.GetDropWeightForChannel(channel);

            // convert weight from material to weight
            var material = _parameterManager.GetMaterialById(toMaterial);
            if (material == null)
            {
                return 0f;
            }
            // The pedestal drop count comes from the carpet, while the per-drop weight and density
            // are as in CalculateTravelMaterialWeightMg.
            var dropNum = MrwMotionPlanGenerator.NumOfPedestalDrops(channel, GetCarpetSelector());
            var weight = dropNum * potentialDropWeightNL * material.Density * 1e-6f; //nl to g to mg (gram to milligram)
            return weight;
        }

        /// <summary>
        /// Evaluates a material replacement: the print mode the materials share, the travels and
        /// HOW each replaced channel needs, the weight left to wash after the run, and why a bay's
        /// cartridges cannot serve it. With preparation set, the mode becomes the intended one.
        /// </summary>
        private (IMrwSelectionEvaluation evaluation, bool isRejected, uint[,] cartridgeTravelsPerChannelPerMode, bool[] isHowPerChannel,
            List<IVirtualChannelInfo> virtualChannelConfig, WorkingMode printMode, float[] additionalWeightsPerChannel)
            MrwConfigurationEvaluationLogic(WorkingMode mode, int[] selectedMaterials, WorkingMode[] supportedModes, IntendedMrwPreset preset,
                bool mrwWithoutFlush, string currentUserLevel, bool partialMrw, bool preparation)
        {
            // Travel table row 0 holds normal channels and row 1 the mix target. Wash weights
            // start at -1, meaning leave the DB as it is.
            var evaluation = new MrwSelectionEvaluation((uint)_channelCount);
            var travels = new uint[2, _channelCount];
            var weightsToWash = Enumerable.Repeat(-1f, _channelCount).ToArray();
            var printMode = mode;
            // A null or wrong-length selection is returned as rejected, with no travels and no
            // HOW.
            if (selectedMaterials == null || selectedMaterials.Length != _channelCount)
            {
                Logger.Log(LogLevel.Error, $"MRW: bad material selection: {string.Join(", ", selectedMaterials ?? new int[0])}");
                return (evaluation, true, travels, new bool[_channelCount], null, printMode, weightsToWash);
            }

            var expectedIds = _materialManager.GetExpectedMaterialIds().ToArray();
            // -1 means keep the current material; expected {7, 8} with selection {-1, 9} gives
            // final {7, 9}.
            var finalMaterials = selectedMaterials.Select((material, chan) => material == -1 ? expectedIds[chan] : material).ToArray();
            // Creates or refreshes the mix selector before any weight calculation asks it for the
            // target channel.
            var mixSelector = GetPrintMrwMixSelector(selectedMaterials, finalMaterials);
            // May replace printMode with a common mode; with preparation set, that mode becomes
            // the intended one.
            var isHowPerChannel = ValidateMaterialWorkingPointsForEvaluation(finalMaterials, ref printMode);
            if (preparation)
                _materialManager.SetIntendedMode(printMode);

            var mrwData = _parameterManager.GetMrwData();
            var additionalWeights = CalculateAdditionalWeightsNeededForMrw(finalMaterials,
                expectedIds.Select(id => _parameterManager.GetMaterialById(id)).ToArray());
            var cartridgeLists = _machineConfiguration.GetCartridgeListByMode(printMode);
            var withoutFlushAvailable = true;
            for (var chan = 0; chan < _channelCount; chan++)
            {
                // Unchanged channels keep zero travels, a -1 weight and no rejections.
                if (selectedMaterials[chan] == -1 || selectedMaterials[chan] == expectedIds[chan])
                    continue;

                var path = mrwData.FirstOrDefault(d => d.MaterialFromId == expectedIds[chan] && d.MaterialToId == selectedMaterials[chan]);
                // A missing path or a travel count of 0 becomes -1. Such a channel then has zero
                // full travels, no HOW from the path, and makes without-flush unavailable.
                var fullTravelCount = path != null && path.TravelCount > 0 ? path.TravelCount : -1;
                isHowPerChannel[chan] |= path?.IsHowNeeded == true;
                withoutFlushAvailable &= path?.CanShareHead == true;

                var (fullTravels, fullWeightMg) = fullTravelCount == -1 ? (0u, 0f) : CalculateChannelWeightToPrintInFullMrw(chan, selectedMaterials[chan], expectedIds[chan], fullTravelCount);
                var channelTravels = fullTravels;
                // Partial MRW caps travels at the allowance; 10 travels weighing 2000 mg are 200
                // mg each, so a 500 mg allowance gives 3 travels.
                if (partialMrw && _partialMrwWeightMgPerChannelIfHowNotNeeded != -1 && fullTravels > 0)
                    channelTravels = Math.Min(fullTravels, CalculateNumberOfTravelsInPartialMrw(fullWeightMg / fullTravels, _partialMrwWeightMgPerChannelIfHowNotNeeded));
                travels[mixSelector.IsActive && chan == mixSelector.TargetChannel ? 1 : 0, chan] = channelTravels;
                weightsToWash[chan] = CalculateInitialValueOfChannelInTransitionWeightCounterMg(chan, selectedMaterials[chan], expectedIds[chan],
                    fullTravelCount, _partialMrwWeightMgPerChannelIfHowNotNeeded, isHowPerChannel[chan], preparation);

                var rejections = RejectionCause.None;
                var bays = cartridgeLists?[chan] ?? new List<CartridgeIndex>();
                // Compares the net weight of the replacement cartridges with the full-run weight
                // plus the extra pedestal and interexchange weight.
                var sufficient = GetTotalWeightForChannelInMrw(chan, true, printMode) >= fullWeightMg + additionalWeights[chan];
                // For each bay, only the first failing check adds a cause: empty or disabled, then
                // wrong material, then not enough material. ThinOutRejections then keeps the
                // highest-priority group.
                for (var bay = 0; bay < bays.Count; bay++)
                {
                    var cartridge = _materialManager.GetMaterialForCartridge((int)bays[bay])?.CartridgeInfo;
                    if (cartridge == null || !cartridge.Enabled)
                        rejections |= _disabledRejectionCausePerBay.TryGetValue(bay, out var disabled) ? disabled : RejectionCause.None;
                    else if (cartridge.Id != selectedMaterials[chan])
                        rejections |= _unexpectedRejectionCausePerBay.TryGetValue(bay, out var unexpected) ? unexpected : RejectionCause.None;
                    else if (!sufficient)
                        rejections |= _insufficientRejectionCausePerBay.TryGetValue(bay, out var insufficient) ? insufficient : RejectionCause.None;
                }

                ThinOutRejections(ref rejections);
                evaluation.Rejections[chan] = rejections;
            }

            evaluation.HowNeeded = isHowPerChannel.Any(how => how);
            evaluation.SufficientWasteCapacity = !_printer.Maintenance.WetWasteContainerFull;
            evaluation.IsMrwWithoutFlushAvailable = withoutFlushAvailable;
            // Partial MRW is offered only when it is configured and no channel needs HOW.
            evaluation.IsPartialMrwAvailable = _partialMrwWeightMgPerChannelIfHowNotNeeded != -1 && !evaluation.HowNeeded;
            evaluation.IntendedMrwWithoutFlush = mrwWithoutFlush;
            evaluation.IntendedPartialMrw = partialMrw;
            evaluation.ExpectedMaterialsIds = expectedIds;
            evaluation.LoadedMrwPreset = LoadedMrwPreset();
            evaluation.TrueDentMaterialsIds = _parameterManager.GetTrueDentMaterials().ToArray();
            evaluation.TrueDentToughMaterialsIds = _parameterManager.GetTrueDentToughMaterials().ToArray();
            evaluation.IsTrueDentToughExists = PrintModeHelper.IsTrueDentToughExists(_materialsLicenseApi);
            evaluation.IntendedPresetsNeeded = PrintModeHelper.CheckIntendedPresetsNeeded(printMode, preset, _materialsLicenseApi, _materialManager);

            // A selection is rejected by any channel rejection or by a mode outside
            // supportedModes; a null list does not reject by mode.
            var isRejected = evaluation.Rejections.Any(r => r != RejectionCause.None) || supportedModes?.Contains(printMode) == false;
            Logger.Log(LogLevel.Info, $"MRW evaluation: mode {mode}->{printMode}, user {currentUserLevel}, rejected {isRejected}, HOW {string.Join(",", isHowPerChannel)}, rejections {string.Join(",", evaluation.Rejections)}");
            // The virtual layout is worked out for the final mode and materials and stored by
            // MrwPrepare.
            var virtualChannelConfig = PrintModeHelper.CalculateVirtualChannelInfoSetup(printMode, finalMaterials, _channels.ToArray(), _parameterManager);
            return (evaluation, isRejected, travels, isHowPerChannel, virtualChannelConfig, printMode, weightsToWash);
        }

        #region IMrwManager interface

        public IMrwSelectionEvaluation EvaluateMrwConfiguration(WorkingMode printMode, int[] selectedMaterials,
            IntendedMrwPreset preset, WorkingMode[] supportedModes, bool mrwWithoutFlush, string currentUserLevel, bool partialMrw)
        {
            // Moves the manager into the MRW state when allowed. The evaluation then runs without
            // preparation, so the intended mode stays as it is.
            MrwMaterialSelectionEvaluation();

            var (evaluation, _, _, _, _, _, _) = MrwConfigurationEvaluationLogic(printMode, selectedMaterials, supportedModes, preset, mrwWithoutFlush, currentUserLevel, partialMrw, false);
            return evaluation;
        }

        public IMrwPresetsConfiguration GetMrwPresetsConfiguration()
        {
            // Builds a preset view from the current expected materials without evaluating
            // anything.
            IMrwPresetsConfiguration mrwPresetsConfiguration = new MrwPresetsConfiguration((uint)_channelCount);
            
            mrwPresetsConfiguration.LoadedMrwPreset = LoadedMrwPreset();
            mrwPresetsConfiguration.ExpectedMaterialsIds = _materialManager.GetExpectedMaterialIds().ToArray();
            mrwPresetsConfiguration.PresetsTrueDentMaterialIds = _parameterManager.GetTrueDentMaterials().ToArray();
            mrwPresetsConfiguration.PresetsTrueDentToughMaterialIds = _parameterManager.GetTrueDentToughMaterials().ToArray();

            return mrwPresetsConfiguration;
        }

        private int LoadedMrwPreset()
        {

            int presetID;

            // All TrueDent gives 1, all TrueDent Tough gives 2, anything else gives 0; TrueDent is
            // checked first.
            if (_materialManager.AllExpectedTrueDent)
                presetID = 1;
            else if (_materialManager.AllExpectedTrueDentTough)
                presetID = 2;
            else
                presetID = 0;

            return presetID;
        }

        /// <summary>
        /// This method tranform heuristics-ordered (but bundle-agnostic) nagative rejections to the current
        /// bay-specific rejections (the order of the bit fields should not change, so this transformation is simple)
        /// </summary>
        private static void ThinOutRejections(ref RejectionCause rejections)
        {
            // Priority order: the first group that shares any bit with the input replaces the
            // input with just those bits. Example: unexpected first bay plus insufficient second
            // bay keeps only the unexpected bit. An input with no listed bits stays as it is.
            RejectionCause[] possibilities =
            {
                RejectionCause.MrwQualityProblemsForFirstBay | RejectionCause.MrwQualityProblemsForSecondBay,
                RejectionCause.MrwExpiredCurrentWasteFirstBay,
                RejectionCause.MrwExpiredCurrentWasteSecondBay,
                RejectionCause.MrwNotSupportedForHymeChannel,
                RejectionCause.MrwUnexpectedForFirstBay | RejectionCause.MrwUnexpectedForSecondBay,
                RejectionCause.MrwEmptyForFirstBay | RejectionCause.MrwEmptyForSecondBay,
                RejectionCause.MrwInSufficientForFirstBay | RejectionCause.MrwInSufficientForSecondBay,
                RejectionCause.MrwTooMuchTimeSinceLastInitializeTanks,
                RejectionCause.MrwSystemCleansersOnlyEmptyForBay1,
                RejectionCause.MrwSystemCleansersOnlyEmptyForBay2,
                RejectionCause.MrwBadMaterialState
            };
            foreach (var possibility in possibilities)
            {
                RejectionCause remainingRejections = rejections & possibility;
                if (remainingRejections != RejectionCause.None)
                {
                    rejections = remainingRejections;
                    return;
                }
            }
        }

        /// <summary>
        /// Called by UC/SC when done with Hrw alert handling
        /// </summary>
        public void ReportHowFinishedSuccessfully()
        {
            // Runs the HOW success path, which then cancels and completes the sequence.
            MrwHowSuccessful();
        }

        private void MatMgrOnPrintPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events that arrive with no print manager held are logged and ignored.
            if (_printManager == null)
            {
                Logger.Log(LogLevel.Error, $"Got print property changed from an unknown source {sender.GetType()}");
                return;
            }

            if (e.PropertyName == "PrintingPreconditionsMask")
            {
                // not interesting
                return;
            }

            var job = _printManager.PrintJob;
            // A property change with no job means printing is over without a result, so the MRW is
            // cancelled.
            if (job == null)
            {
                Logger.Log(LogLevel.Info, $"Got print property={e.PropertyName} changed without a print job PrintManager status={_printManager.Status}");
                MrwSequenceCancel();
                return;
            }

            if (e.PropertyName == nameof(job.LastPrintedTravelId))
            {
                Logger.Log(LogLevel.Info, $"MRW {e.PropertyName}={job.LastPrintedTravelId}");
                // Each printed travel advances the channel counters.
                MrwPrintUpdate(job?.LastPrintedTravelId ?? -1);
            }
            else if (e.PropertyName == "PrintJob")
            {
                Logger.Log(LogLevel.Info, $"MRW {e.PropertyName}={job.Status}");
                // An aborting job still moves approved channels into printing.
                if (job.Status == PrintJobStatus.Aborting)
                {
                    Logger.Log(LogLevel.Info, "change all 'preparing' to 'printing' because of pre-print purge?");
                    MrwPrintStarted();
                }
            }
            else if (e.PropertyName == "PrintJobStatus")
            {
                Logger.Log(LogLevel.Info, $"MRW {e.PropertyName}={job.Status}");
                if (job.Status == PrintJobStatus.Aborting)
                {
                    Logger.Log(LogLevel.Info, "change all 'preparing' to 'printing' because of pre-print purge?");
                    MrwPrintStarted();
                }
                else if (job.Status == PrintJobStatus.Completed || job.Status == PrintJobStatus.Canceled)
                {
                    // Unsubscribes before the final transition so no later events from this job
                    // arrive.
                    _printManager.PropertyChanged -= MatMgrOnPrintPropertyChanged;
                    Logger.Log(LogLevel.Info, "MRW Unregistered from print job");
                    if (job.Status == PrintJobStatus.Canceled)
                    {
                        MrwPrintCancel();
                    }
                    else
                    {
                        MrwPrintSuccessful();
                    }
                }
            }
        }

        private void MatMgrOnOperationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a cancel by the user or by timeout on the runner cancels the MRW; the runner is
            // cleared first.
            if (e.PropertyName == nameof(MrwOperationRunner.CancelledByUser) ||
                e.PropertyName == nameof(MrwOperationRunner.CancelledByTimeout))
            {
                if((MrwOperationRunner?.CancelledByUser ?? false) || (MrwOperationRunner?.CancelledByTimeout ?? false))
                {
                    MrwOperationRunner = null;
                    MrwSequenceCancel();
                }
            }
        }

        private void MrwMgrGenericProgress(object sender, GenericProgressEventArgs e)
        {
            // Every channel's current travels follows the maintenance step. A channel not in the
            // cleanser purge logs an error but is still updated.
            for (var chan = 0; chan < _channelCount; chan++)
            {
                var status = _channels[chan].MrwStatus;
                if (status.CurrentMrwState != MrwState.MrwWhileCleansersPurge)
                {
                    Logger.Log(LogLevel.Error,
                        $"Ch{chan} got generic progress from {sender.GetType()} out of sequence in state {status.CurrentMrwState}");
                }
                status.MrwCurrentTravels = e.CurrentStep;
            }
            Logger.Log(LogLevel.Info, $"Generic progress from {sender.GetType()}: step={e.CurrentStep} done={e.PercentDone}% ETA={e.EstimatedCompletionTime}");
        }

        private void MatMgrOnMaintenanceManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A master sequence containing " mrw" enters MRW; no sequence, or a null name, drops
            // the runner.
            if (e.PropertyName == nameof(_maintenanceManager.CurrentMaintenanceSequence))
            {
                // MRW printing
                if (_maintenanceManager.CurrentMasterSequence?.ToLower().Contains(" mrw") ?? false)
                {
                    Logger.Log(LogLevel.Info, "Detected MRW running");
                    MrwSequenceRunning();
                }
                else if (_maintenanceManager.CurrentMasterSequence?.Equals(_maintenanceManager.NoSequence) ?? true)
                {
                    MrwOperationRunner = null;
                }
            }
            else if (e.PropertyName == nameof(_maintenanceManager.IsLastOperation))
            {
                // Completes only at the last operation of the runner's own sequence when not
                // cancelled, raising the HOW warning first if it is still required.
                if (_maintenanceManager.IsLastOperation && !_maintenanceManager.CancelledByUser &&
                    (_maintenanceManager.CurrentMasterSequence?.Equals(MrwOperationRunner?.CurrentSequenceName ?? string.Empty) ?? false))
                {
                    if (IsHowRequired)
                        RaiseErrorEvent(CycloneErrorsAlerts.HeadOptimizationRequieredWarning
                            .Code);
                    MrwSequenceComplete();
                }
            }
            else if (e.PropertyName == nameof(_maintenanceManager.CurrentOperationRunner))
            {
                // The runner of an MRW sequence is taken once, together with the sequence name and
                // guid needed for the Begin record.
                if (_maintenanceManager.CurrentMaintenanceSequence.ToLower().Contains(" mrw") && MrwOperationRunner == null)
                {
                    MrwOperationRunner = _maintenanceManager.CurrentOperationRunner;
                    _curSequenceName = _mrwOperationRunner?.CurrentSequenceName ?? string.Empty;
                    _curSequenceGuid = _mrwOperationRunner?.CurrentSequenceGuid ?? Guid.Empty;
                }
            }
        }

        public void ReportStartMrwPrint(IPrintManager printManager)
        {
            // The previous print manager is unsubscribed, so only one print source drives the
            // print phase.
            if (_printManager != null)
            {
                _printManager.PropertyChanged -= MatMgrOnPrintPropertyChanged;
            }

            _printManager = printManager;

            _printManager.PropertyChanged += MatMgrOnPrintPropertyChanged;
        }
        
        public void MrwWithoutFlushStartedAndCompleted()
        {
            Logger.Log(LogLevel.Info, nameof(MrwWithoutFlushStartedAndCompleted));
            // No print job runs in this case, so print events are detached and the start and
            // success transitions run back to back.
            if (_printManager != null)
            {
                _printManager.PropertyChanged -= MatMgrOnPrintPropertyChanged;
            }

            Logger.Log(LogLevel.Info, "change all 'preparing' to 'printing' to simulate printing");
            MrwPrintStarted();
            MrwPrintSuccessful();
        }

        public IList<ChannelMrwStatus> RecoverMrwStatus()
        {
            IList<IMaintenanceDataBase> list = null;
            // One record with an unfinished status and one with a completed status are fetched.
            // The MRW counts as interrupted when there is no completed record or the unfinished
            // record's id is higher; for example, unfinished 12 against completed 10 is recovered,
            // while against completed 15 it is not.
            var suspectedInterrupted = _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.MrwStatusAlert.Code,
                MaintenanceDbStatus.InProgress);
            var completed = _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.MrwStatusAlert.Code,
                MaintenanceDbStatus.Aborted);

            if (suspectedInterrupted == null)
            {
                Logger.Log(LogLevel.Info, "No unfinished MRW found");
                // Returns null when there is nothing to recover.
                return list as IList<ChannelMrwStatus>;
            }

            Logger.Log(LogLevel.Info,
                $"Suspected unfinished MRW ID {suspectedInterrupted.Id} found on {suspectedInterrupted.EndDateTime}");
            if (completed != null)
                Logger.Log(LogLevel.Info, $"Complete MRW ID {completed.Id} found on {completed.EndDateTime}");

            // There was definitely an interruption!
            if (completed == null || completed.Id < suspectedInterrupted.Id)
            {
                Logger.Log(LogLevel.Info,
                    $"Unfinished MRW ID {suspectedInterrupted.Id} found on {suspectedInterrupted.EndDateTime}");
                var seq = MaintenanceDataBase.FromJson(suspectedInterrupted) as SequenceMaintenanceData;
                list = seq?.GetPayload();
                // The recovered record becomes the open one, so later snapshots update it instead
                // of creating another.
                _currentMrwDbRecord = suspectedInterrupted.Id; // first part extended is next to update
            }

            return list != null ? list.Cast<ChannelMrwStatus>().ToList() : null;
        }
        #endregion

        public override void UpdatePrinterStatus()
        {
            var managerArgs = ManagerArgsBase.NoArgs;
            Action<ManagerArgsBase> managerEvent = OnUpdatePrinterStatus;
            // Printer status changes are queued on the general queue rather than handled in the
            // callback.
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, managerArgs, managerEvent);
        }

        private void OnUpdatePrinterStatus(ManagerArgsBase args)
        {
            // Printer status is ignored while no MRW is running.
            if (!IsInMrw)
            {
                Logger.Log(LogLevel.Info,
                    $"PropertyChanged; PrinterStatus = {_printer?.Status}. Not in MRW. Ignore.");
                return;
            }

            Logger.Log(LogLevel.Info,
                $"PropertyChanged; PrinterStatus = {_printer?.Status}");
            // A status of -1 is treated together with PowerUp and leads to no action.
            if (_printer?.Status == PrinterStatus.PowerUp || (int?)_printer?.Status == -1)
            {
                Logger.Log(LogLevel.Info, "in PowerUp or BoardNotConnected");
            }
            else if (_printer?.Status == PrinterStatus.Idle || _printer?.Status == PrinterStatus.Aborted)
            {
                // With no master sequence name there is nothing to do. An idle or aborted printer
                // with no sequence and no print from maintenance cancels the MRW; MrwPrinterInIdle
                // then also finishes any pending print cancel.
                if (_maintenanceManager != null && !string.IsNullOrEmpty(_maintenanceManager.CurrentMasterSequence))
                {
                    if (_maintenanceManager.CurrentMasterSequence.Equals(_maintenanceManager.NoSequence) &&
                        !_maintenanceManager.IsPrintFromMaintenance)
                    {
                        MrwSequenceCancel();
                    }

                    MrwPrinterInIdle();
                }
            }
            else if (_printer?.Status == PrinterStatus.Paused || _printer?.Status == PrinterStatus.Paused_Recoverable)
            {
                // A paused printer only leaves bay selection.
                MrwPrintInterrupted();
            }
        }

        public void SaveMrwSnapshot(bool isUpdateTypeBegin)
        {
            // Lets a caller force a new record or update the open one with the current channel
            // states.
            UpdateMrwMaintenanceData(isUpdateTypeBegin ? MaintenanceDbUpdateType.Begin : MaintenanceDbUpdateType.Progress);
        }

        private void UpdateDbParameters()
        {
            // Reads PRINT_MODE and the expected materials back from parameters, so it must run
            // after both have been written.
            var printMode = (WorkingMode) (_parameterManager.GetIntegerValue(ParameterIDs.PRINT_MODE));
        
            Logger.Log(LogLevel.Info, $"print mode {printMode}");
            var modeMaterialData = new IModeMaterialData[_machineConfiguration.NumberOfChannels];
            for (var chan = 0; chan < _machineConfiguration.NumberOfChannels; chan++)
            {
                var materialId = _parameterManager.GetIntegerValue(_machineConfiguration.ExpectedMaterials[chan]);
                Logger.Log(LogLevel.Info, $"materialId{chan} = {materialId}");
                var materialData = _parameterManager.GetMaterialById(materialId);
                Logger.Log(LogLevel.Info, $"materialData{chan} = {materialData}");
                // Looks up the mode-specific material entry for each channel by mode name and
                // material license name.
                modeMaterialData[chan] = _parameterManager.GetModeMaterial(printMode.ToString(),
                    materialData.LicenseName);
                Logger.Log(LogLevel.Info, $"modeMaterialData{chan} = {modeMaterialData[chan]}");
            }

            // Sets the mode-dependent parameters for all channels at once, then refreshes the
            // material counters.
            PrintModeHelper.SetPrintModeDependentDbParameters("Mrw completed - ", 
                modeMaterialData, _parameterManager, _machineConfiguration);
            
            _parameterManager.UpdateCounterMaterialsData();
        }
    }
}
