/*
 * Drives the printhead replacement wizard one stage at a time, and the configured stage picks
 * which routine DoWork runs on a worker thread. Init records the installed head serial numbers and
 * the selection, then opens a maintenance sequence record. SelectHeadsToReplace and BeforeShutdown
 * write into that record, and BeforeShutdown also persists Step2. After power up,
 * CheckInstalledHeads compares the EPROM serial numbers with the record; SaveInstalledHeadsData
 * then stores the accepted serial numbers as parameters, and CloseRecord completes the record and
 * returns to Step1. The stages share state only through the record returned by
 * GetLastMaintenanceRecord, the static HeadsReplacement list, SelectedHeadsForReplace and the
 * print manager's HRW status.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Managers;
using Common.Business.Models;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Values;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Resources;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class HRWMain : Primitive, IHRWMain
    {
        /// <summary>
        /// Passed to WaitHandle.WaitOne as milliseconds, so the wait for head serial numbers lasts
        /// at most five minutes.
        /// </summary>
        private const int HeadsSerialNumberReadyTimeout = 300000;
        /// <summary>
        /// Read once from the machine configuration. Every per-head loop, list size and location
        /// offset in this class depends on it.
        /// </summary>
        private readonly int _numHeads;
        private readonly IMaintenanceDataManager _maintenanceDataManager;
        private readonly IMaterialManager _materialManager;
        private readonly IParameterManager _parameterManager;
        private readonly IPrinter _printer;
        private readonly IPrintManager _printManager;
        private readonly IMachineConfiguration _machineConfiguration;
        /// <summary>
        /// Fixed per instance from the configuration. DoWork dispatches on it, so an instance only
        /// ever runs this one stage.
        /// </summary>
        private readonly HRWStage _currentHeadsReplaceStage;
       
        /// <summary>
        /// Static, so every instance shares it. Each stage grows it to _numHeads entries on first
        /// use and then overwrites entry i for each head.
        /// UpdateMaintenanceOperationDataAndPostResults copies it into record updates.
        /// </summary>
        private static readonly IList<HRWMainResult> HeadsReplacement = new List<HRWMainResult>(); // before HRW

        // store last session + hrwMaintenance data
        private HRWMainMaintenanceData _headsReplacementMaintData;

        // sequence data
        private string _sequenceName;
        /// <summary>
        /// Kept from Initialize so Init can pass them to AddSequenceRecord when it opens a new
        /// record.
        /// </summary>
        private Guid _guid;

        /// <summary>
        /// One value per head position i: -1 is treated as a new head that gets default settings, a
        /// value equal to i means unchanged, and any other k means position i should now hold the
        /// head recorded at position k.
        /// </summary>
        public IList<IIntegerCoreValue> SelectedHeadsForReplace { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public HRWMain(IHRWMainConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IMaintenanceDataManager maintenanceDataManager,
            IMaintenanceManager maintenanceManager, IShutdownStateRepository shutdownStateRepository, IPrintManager printManager, IMaterialManager materialManager, IMachineConfiguration machineConfiguration)
            : base(OperationPrimitive.HRWMain, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (printer == null) throw new ArgumentNullException(nameof(printer));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (shutdownStateRepository == null) throw new ArgumentNullException(nameof(shutdownStateRepository));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));
            if (materialManager == null) throw new ArgumentNullException(nameof(materialManager));
            if (maintenanceManager == null) throw new ArgumentNullException(nameof(maintenanceManager));
            if (machineConfiguration == null) throw new ArgumentNullException(nameof(machineConfiguration));

            _parameterManager = parameterManager;
            _materialManager = materialManager;
            _maintenanceDataManager = maintenanceDataManager;
            _printer = printer;
            _printManager = printManager;
            _machineConfiguration = machineConfiguration;
            _currentHeadsReplaceStage = configuration.HrwStage;

            _numHeads = _machineConfiguration.NumberOfHeads;
            // Every entry starts at 0, so until a selection is set or loaded from the record,
            // every head points at position 0. The capacity argument only presizes the list; the
            // loop adds the _numHeads entries.
            SelectedHeadsForReplace = new List<IIntegerCoreValue>(_numHeads);
            for (int i = 0; i < _numHeads; i++)
            {
                SelectedHeadsForReplace.Add(new IntegerCoreValue($"SelectedHeadsForReplace {i} ", "SelectedHeadsForReplace",
                    0, i));
            }
        }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            // The base receives null here rather than the errorStatus argument.
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData, null);
            _sequenceName = sequenceName;
            // Kept for AddSequenceRecord. The HRWMainMaintenanceData built next holds the
            // printer's print and on times and later receives the head results.
            _guid = guid;
            // hrw data         
            _headsReplacementMaintData = new HRWMainMaintenanceData(sequenceName, guid, Printer.PrintTime, Printer.OnTime);
        }

        /// <summary>
        /// Returns success as a bool. Any exception escaping the stage, for example the
        /// ArgumentException thrown by the calibration logging helpers or a cancellation of the
        /// task, is logged as critical and turned into false instead of propagating.
        /// </summary>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Trace, $"HRW; Running operation {DisplayName} with stage = {_currentHeadsReplaceStage}");
                // The token can only stop the task from starting; the stage methods take no token
                // and never check it once running.
                await Task.Run(() =>
                {
                    switch (_currentHeadsReplaceStage)
                    {
                        case HRWStage.Init:
                            Init();
                            break;
                        case HRWStage.SelectHeadsToReplace:
                            SelectHeadsToReplace();
                            break;
                        case HRWStage.CheckInstalledHeads:
                            CheckInstalledHeads();
                            break;
                        case HRWStage.BeforeShutdown:
                            BeforeShutdown();
                            break;
                        case HRWStage.SaveInstalledHeadsData:
                            SaveInstalledHeadsData();
                            break;
                        case HRWStage.CloseRecord:
                            CloseRecord();
                            break;
                        default:
                            // Reached only for an HRWStage value without a case. The exception is
                            // caught below, so the run returns false.
                            throw new ArgumentOutOfRangeException();
                    }
                }, cancellationToken);
            }
            catch (Exception broke)
            {
                Logger.Log(LogLevel.Critical, "Exception thrown during " + DisplayName);
                Logger.Log(broke);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does not stop a running stage. It only clears the flag the print ticket reads, and only
        /// when the cancel does not come from a print job cancel.
        /// </summary>
        public override void Cancel(CancellationToken token,  bool userCancel = false, bool runPrintJobCancel = false,
            bool timeoutCancel = false)
        {
            Logger.Log(LogLevel.Trace, $"HRW; Cancel operation. RunPrintJobCancel = {runPrintJobCancel}");
            if(!runPrintJobCancel) 
                _printManager.HrwStatus.HeadsReplacedAccordingToSelection = false;
        }

        /// <summary>
        /// HRW - stores the serial numbers of the installed heads and the selection (for Heads Replacement report)
        /// </summary>
        private void Init()
        {
            // Builds one result per head from its position, its current selection and its EPROM
            // serial number. When the printer exposes no serial list, each serial stays empty.
            List<IHRWMainResult> newHeadsReplacementList = new List<IHRWMainResult>();
            for (int i = 0; i < _numHeads; i++)
            {
                string headSerialNumber = string.Empty;
                if (Printer.HeadSerialNumber != null)
                {
                    headSerialNumber = Printer.HeadSerialNumber[i].SerialNumbers;
                    Logger.Log(LogLevel.Trace, $"HRW; Serial number of PH {i} is {headSerialNumber}");
                }
                else
                    Logger.Log(LogLevel.Critical, $"HRW; Serial number of PH {i} is null!");

                IHRWMainResult newHead = new HRWMainResult(i, SelectedHeadsForReplace[i].Value, headSerialNumber);
                newHeadsReplacementList.Add(newHead);

                // The first call grows the static list to _numHeads entries. The indexed write
                // then keeps entry i equal to this head's result on every later call.
                if (HeadsReplacement != null && HeadsReplacement.Count < _numHeads)
                    HeadsReplacement.Add(newHead as HRWMainResult);
                if (HeadsReplacement != null) 
                    HeadsReplacement[i] = newHead as HRWMainResult;
            }
            // Step1 and a cleared flag are set before the new record is added, so a run that
            // starts at Init begins a fresh session.
            UpdateHrwStep(HRWStep.Step1);
            _printManager.HrwStatus.HeadsReplacedAccordingToSelection = false;
            // Passing true adds a new HRW sequence record instead of updating the existing one.
            UpdateMaintenanceOperationDataAndPostResults(newHeadsReplacementList, true);  // hrw data maintenance  
        }

        private void SelectHeadsToReplace()
        {
            // Writes the current SelectedHeadsForReplace values into the record and keeps the
            // serial numbers already stored there.
            UpdateMaintenanceOperationData(true);
        }

        /// <summary>
        /// Runs after power up. It waits for serial numbers and loads the saved selection, then
        /// compares the installed heads with the record. The print ticket flag is cleared first, so
        /// any early return leaves it false. It receives the validation result only at the end.
        /// </summary>
        private void CheckInstalledHeads()
        {
            // get updated EPROM data  
            CheckHeadsSerialNumberReady();

            // Read after the wait, so it holds the refreshed EPROM values.
            IList<IHeadSerialNumberResource> headSerialNumbersEPROM = _printer.HeadSerialNumber;
            List<int> checkSelection = new List<int>();
            List<string> replacedHeadSerialNumbers = new List<string>();

            // reset flag for print ticket
            _printManager.HrwStatus.HeadsReplacedAccordingToSelection = false;

            Logger.Log(LogLevel.Trace, "HRW; Check if heads are OK after replacement");
            if (_printer.HeadSerialNumber == null)
            {
                Logger.Log(LogLevel.Critical, "HRW; Serial number of PHs is null!");
                return;
            }
            IMaintenanceData lastMaintRecord = GetLastMaintenanceRecord();
            
            // If there is no processing or completed HRW record, or the record does not parse as
            // sequence data, the check ends with the flag still false and the record unchanged.
            if (lastMaintRecord == null) return;
            // did not find information about HRW interrupted before shutdown                         
            if (!(MaintenanceDataBase.FromJson(lastMaintRecord) is ISequenceMaintenanceData hrwMaintenanceSequenceData))
                return;

            List<IMaintenanceDataBase> payload = (List<IMaintenanceDataBase>)hrwMaintenanceSequenceData.GetPayload();
            int payloadCount = hrwMaintenanceSequenceData.GetPayload().Count;
            if (payload == null)
                Logger.Log(LogLevel.Critical,"HRW; payload is null");
            else
            {
                Logger.Log(LogLevel.Trace,$"HRW; payload count = {payloadCount}");
                // For each payload entry, collects the selected source position and the serial
                // number stored at BeforeShutdown, keeping both lists aligned with head positions.
                // A null payload leaves them empty; validation then has nothing to reject and
                // passes.
                for (int i = 0; i < payloadCount; i++)
                {
                    // HRWMainResult
                    checkSelection.Add(((IHRWMainResult)hrwMaintenanceSequenceData.GetPayload()[i]).IndexToReplace);
                    replacedHeadSerialNumbers.Add(((IHRWMainResult)hrwMaintenanceSequenceData.GetPayload()[i]).LastReplacedHead);
                }
            }

            // On success this call also rewrites head voltages and drop weights before returning,
            // so the record update and flag publication come after the calibration change.
            bool headsReplacedAccordingToSelection = ValidateReplacedHeadsAccordingToSelection(checkSelection, replacedHeadSerialNumbers,
                headSerialNumbersEPROM);

            // update json and DB
            UpdateMaintenanceOperationData(false);
    
            // used for print ticket          
            _printManager.HrwStatus.HeadsReplacedAccordingToSelection = headsReplacedAccordingToSelection;

            if(headsReplacedAccordingToSelection)
                Logger.Log(LogLevel.Trace, "HRW; heads were replaced according to selection");
            else
                Logger.Log(LogLevel.Critical, "HRW; heads were not replaced according to selection");

        }

        /// <summary>
        /// Prepares the record for the power cycle. For each head it stores the current EPROM
        /// serial number together with the selection saved earlier, which CheckInstalledHeads later
        /// compares against the installed heads.
        /// </summary>
        private void BeforeShutdown()
        {
            List<IHRWMainResult> newHeadsReplacementList = new List<IHRWMainResult>();
            IMaintenanceData lastMaintRecord = GetLastMaintenanceRecord();
            ISequenceMaintenanceData hrwMaintenanceSequenceData = null;
            if (lastMaintRecord != null)
                hrwMaintenanceSequenceData =
                             MaintenanceDataBase.FromJson(lastMaintRecord) as ISequenceMaintenanceData;

            for (int i = 0; i < _numHeads; i++)
            {
                string lastNewHeadSerialNumber = "";
                // Without a record the selection stays 0. With a null payload it falls back to the
                // head's own position, meaning unchanged.
                int lastSelectedHead = 0;
                if (_printer.HeadSerialNumber != null)
                    lastNewHeadSerialNumber = _printer.HeadSerialNumber[i].SerialNumbers;
                if (hrwMaintenanceSequenceData != null)
                {
                    List<IMaintenanceDataBase> payload =
                                        (List<IMaintenanceDataBase>)hrwMaintenanceSequenceData.GetPayload();
                    if (payload == null)
                    {
                        Logger.Log(LogLevel.Critical,"HRW; payload is null");
                        lastSelectedHead = i;
                    }
                    else
                        lastSelectedHead = ((IHRWMainResult)hrwMaintenanceSequenceData.GetPayload()[i]).IndexToReplace;
                }

                IHRWMainResult newHead = new HRWMainResult(i, lastSelectedHead, lastNewHeadSerialNumber);
                newHeadsReplacementList.Add(newHead);

                // The static list is handled as in Init: grown on the first call, then entry i is
                // overwritten.
                if (HeadsReplacement != null && HeadsReplacement.Count < _numHeads)
                    HeadsReplacement.Add(newHead as HRWMainResult);
                if (HeadsReplacement != null) 
                    HeadsReplacement[i] = newHead as HRWMainResult;
            }
     
            // Step2 is persisted before the record update, so the next start runs the second
            // phase.
            UpdateHrwStep(HRWStep.Step2);
            Logger.Log(LogLevel.Trace, "HRW; Shutdown will be performed. Phase2 will start at power up");
            UpdateMaintenanceOperationDataAndPostResults(newHeadsReplacementList, false); // for shutdown
        }

        /// <summary>
        /// At the end of HRW, save updated valid serial numbers of the installed heads in DB
        /// </summary>
        private void SaveInstalledHeadsData()
        {
            Logger.Log(LogLevel.Trace, "HRW; trying to save current PH serial numbers to DB");
            if (_printer.HeadSerialNumber != null)
            {
                // check what serial numbers were replaced
                (int, List<(int, int)>) diffChanged = CheckHeadsSerialNumbersChangedData();
                // The mask and moved-head pairs come from comparing the still-old DB serial
                // numbers with the EPROM. This must therefore run before the loop below overwrites
                // those parameters, or every head would compare equal.
                _parameterManager.SetMaskForCounterHeadReplacement(diffChanged);

                // support previous and current behavior, replace the first PH SN only
                ParameterIDs[] paramIds = new ParameterIDs[]
                {
                    ParameterIDs.LastAcceptedPHSerialNumberLeft,
                    ParameterIDs.LastAcceptedPHSerialNumberCenter,
                    ParameterIDs.LastAcceptedPHSerialNumberRight
                };

                string[] locations = new string[] { "left", "middle", "right" };

                // Only three location parameters exist. With more heads, the method returns before
                // writing any serial number and also skips the record update at its end.
                if(paramIds.Length < _numHeads || locations.Length < _numHeads)
                {
                    Logger.Log(LogLevel.Critical, $"HRW; Failed to save PH serial numbers to DB since number of Heads ({_numHeads}) is greater than maximum supported DB parameters ({paramIds.Length})");
                    return;
                }

                // Heads fill the rightmost parameters. With 3 heads the offset is 0 (left, center,
                // right). With 2 heads it is 1, so head 0 goes to center and head 1 to right. With
                // 1 head only right is written.
                int firstHeadLocationIdx = paramIds.Length - _numHeads;
                for (int i = 0; i < _numHeads; i++)
                {
                    string headSerialNumber = _printer.HeadSerialNumber[i].SerialNumbers;
                    Logger.Log(LogLevel.Trace, "HRW; set PH " + locations[i+ firstHeadLocationIdx] + " in DB to " + headSerialNumber);
                    _parameterManager.SetValue(paramIds[i + firstHeadLocationIdx], headSerialNumber, false, false);
                }
            }
            else
            {
                Logger.Log(LogLevel.Critical, "HRW; Printer.HeadSerialNumber is null");
            }
            // hrw data maintenance                           
            UpdateMaintenanceOperationData(false);
        }

        private void CloseRecord()
        {
            // Completes whichever record GetLastMaintenanceRecord prefers, so an open processing
            // record is the one closed. The step is then reset and the completion warning cleared.
            IMaintenanceData maintRecord = GetLastMaintenanceRecord();
            if (maintRecord != null)
                _maintenanceDataManager.UpdateRecordState(maintRecord.Id,
                    MaintenanceDbStatus.Completed);
            UpdateHrwStep(HRWStep.Step1); // phase 2 is finished. Next time start from phase 1                          

            _printManager.ErrorManagerReference.ClearWarningAlert(CycloneErrorsAlerts.HeadsReplaceCompleteWarning.Code);
        }

        #region HRW helper functions

        /// <summary>
        /// Waits for the printer's ready event but carries on after a timeout or an exception, so
        /// later steps use whatever serial numbers the printer holds at that point. It then
        /// refreshes the replaced-head mask and loads the saved selection into
        /// SelectedHeadsForReplace.
        /// </summary>
        private void CheckHeadsSerialNumberReady()
        {
            try
            {
                Logger.Log(LogLevel.Trace, "HRW; Waiting for serial numbers");
                if (!_printer.IsHeadsSerialNumberReadyEvent()
                    .WaitOne(HeadsSerialNumberReadyTimeout))
                {
                    Logger.Log(LogLevel.Critical, "HRW; Heads serial numbers are not ready");
                }
                else
                    Logger.Log(LogLevel.Trace, "HRW; serial numbers are ready");
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }

            Logger.Log(LogLevel.Trace, _printer.HeadSerialNumber != null
                ? $"HRW; num of items Printer.HeadSerialNumber {_printer.HeadSerialNumber.Count}" : "HRW; Printer.HeadSerialNumber is null" );

            // db and ink set changes in the eprom
            Logger.Log(LogLevel.Trace, "HRW; checking DB and EEPROM data");
            IMaintenanceData lastMaintRecord = GetLastMaintenanceRecord();

            // Without a record nothing is compared or loaded. The mask parameter then keeps its
            // old value and the selection keeps its current values. The mask call below is made
            // for its stored side effect; its returned value is dropped.
            if (lastMaintRecord == null) return;

            // check changes from DB
            CheckHeadsSerialNumbersChangedData();

            // did not find information about HRW interrupted before shutdown                         
            if (!(MaintenanceDataBase.FromJson(lastMaintRecord) is ISequenceMaintenanceData hrwMaintenanceSequenceData))
                return;
            List<IMaintenanceDataBase> payload =
                                (List<IMaintenanceDataBase>)hrwMaintenanceSequenceData.GetPayload();
            if (payload == null)
                Logger.Log(LogLevel.Critical,"HRW; payload is null");
            else
            {
                // assume that no new items will be added to the HRW results list at any time.
                int count = hrwMaintenanceSequenceData.GetPayload().Count;
                // Copies the stored selection by position: payload entry i sets the selection of
                // head i.
                for (int i = 0; i < count; i++)
                {
                    SelectedHeadsForReplace[i].Value =
                        ((IHRWMainResult)hrwMaintenanceSequenceData.GetPayload()[i]).IndexToReplace;
                }
            }
        }

        // Hrw data maintenance
        private void UpdateMaintenanceOperationDataAndPostResults(List<IHRWMainResult> headsReplacementList, bool init)
        {
            // A snapshot of the static list. It is written only in the update branch, since a new
            // record is created without items.
            List<IMaintenanceDataBase> items = new List<IMaintenanceDataBase>(HeadsReplacement);

            if (init)
            {
                Logger.Log(LogLevel.Trace, $"HRW; adding new record of heads replacement wizard in MaintenanceData table in DB, alertId = {CycloneErrorsAlerts.HRWStatusAlert.Code}");
                _maintenanceDataManager.AddSequenceRecord(_sequenceName, _guid,
                    CycloneErrorsAlerts.HRWStatusAlert.Code, TimeSpan.Zero, TimeSpan.Zero);
            }
            else
            {
                Logger.Log(LogLevel.Trace, $"HRW; updating existing record of heads replacement wizard in MaintenanceData table in DB, alertId = {CycloneErrorsAlerts.HRWStatusAlert.Code}");
                _maintenanceDataManager.UpdateSequenceRecord(CycloneErrorsAlerts.HRWStatusAlert.Code,
                    items);
            }

            // The results passed in, not the static list, become the head data attached to the
            // operation's maintenance data.
            _headsReplacementMaintData.HeadsReplacementData = headsReplacementList;

            // hrw data maintenance     
            MaintenanceOperationData.HRWMainMaintenanceData = _headsReplacementMaintData;
        }

        // Hrw data maintenance
        private void UpdateMaintenanceOperationData(bool updateSelected)
        {
            Logger.Log(LogLevel.Trace, $"HRW; updating MaintenanceData record with updateSelected = {updateSelected}");
            List<IHRWMainResult> newHead = new List<IHRWMainResult>();
            IMaintenanceData lastMaintRecord = GetLastMaintenanceRecord();
            // Keeps its last value across loop iterations. It stays 0 until a non-null payload is
            // seen, which selects the no-record branch below.
            int count = 0; 
            ISequenceMaintenanceData hrwMaintenanceSequenceData = null;
            if (lastMaintRecord != null)
            {
                hrwMaintenanceSequenceData =
                                MaintenanceDataBase.FromJson(lastMaintRecord) as ISequenceMaintenanceData;
            }
            // For each head, takes the serial number and selection from the record. With no record
            // or an empty payload it uses an empty serial and the head's own position. When
            // updateSelected is true, only the selection is replaced by the current
            // SelectedHeadsForReplace value, so the stored serial numbers are kept.
            for (int i = 0; i < _numHeads; i++)
            {
                string lastSerialNumber = "";
                List<IMaintenanceDataBase> payload = null;
                if (hrwMaintenanceSequenceData != null) 
                    payload = (List<IMaintenanceDataBase>)hrwMaintenanceSequenceData.GetPayload();
                if (payload != null)
                    count = hrwMaintenanceSequenceData.GetPayload().Count;

                int lastHead = 0;  // HRW was interrupted. Use this heads in heads replacement report later

                if (hrwMaintenanceSequenceData == null || count == 0)
                {
                    lastSerialNumber = "";
                    lastHead = i;
                }
                else
                {
                    lastSerialNumber = ((IHRWMainResult)hrwMaintenanceSequenceData.GetPayload()[i]).LastReplacedHead;
                    lastHead = ((IHRWMainResult)hrwMaintenanceSequenceData.GetPayload()[i]).IndexToReplace;
                }

                if (updateSelected)
                    lastHead = SelectedHeadsForReplace[i].Value;
                IHRWMainResult valueHead = new HRWMainResult(i, lastHead, lastSerialNumber);
                newHead.Add(valueHead);

                // The static list is grown once, then entry i is overwritten, as in the stage
                // methods.
                if (HeadsReplacement != null && HeadsReplacement.Count < _numHeads)
                    HeadsReplacement.Add(valueHead as HRWMainResult);
                if (HeadsReplacement != null)
                    HeadsReplacement[i] = valueHead as HRWMainResult;
            }
            // hrw data maintenance 
            UpdateMaintenanceOperationDataAndPostResults(newHead, false);
        }

        // check serial numbers from DB compared to EPROM,
        // and creates a mask that represents the replaced PH(s) if any 
        private (int, List<(int, int)>) CheckHeadsSerialNumbersChangedData()
        {
            // Create mask that represent total changes by bits.
            // Left bit = Head index 0, Middle bit = Head index 1, Right bit = Head index 2
            // For example: mask = {0, 0, 1} Right Head was changed.
            int mask = 0;

            // store head location in DB and head index
            List<(int,int)> changePairs = new List<(int,int)>();

            // support previous and current behavior, replace the first PH SN only
            ParameterIDs[] paramIds = new ParameterIDs[]
            {
                ParameterIDs.LastAcceptedPHSerialNumberLeft,
                ParameterIDs.LastAcceptedPHSerialNumberCenter,
                ParameterIDs.LastAcceptedPHSerialNumberRight
            };
           
            string[] locations = new string[] { "left", "middle", "right" };

            // With more heads than location parameters, returns mask 0 and no pairs, and the mask
            // parameter is not written.
            if (paramIds.Length < _numHeads || locations.Length < _numHeads)
            {
                Logger.Log(LogLevel.Critical,
                    $"HRW; Failed to check what PH serial numbers were replaced since number of Heads ({_numHeads}) is greater than maximum supported DB parameters ({paramIds.Length})");
                return (mask, changePairs);
            }

            // A missing serial list is only logged. Each EPROM value then compares as an empty
            // string, so every head with a non-empty stored serial counts as changed.
            if (_printer.HeadSerialNumber == null)
            {
                Logger.Log(LogLevel.Critical, "HRW; Printer.HeadSerialNumber is null!");
            }

            StringBuilder sbEprom = new StringBuilder();
            StringBuilder sbDb = new StringBuilder();

            // Reads stored serial numbers with the same right-aligned offset that
            // SaveInstalledHeadsData uses when it writes them.
            int firstHeadLocationIdx = paramIds.Length - _numHeads;
            string[] headSerialNumbersFromDb = new string[_numHeads];
            for (int i = 0; i < _numHeads; i++)
            {
                headSerialNumbersFromDb[i] = _parameterManager.GetStringValue(paramIds[i+ firstHeadLocationIdx], false);
            }

            for (int headIdx = 0; headIdx < _numHeads; headIdx++)
            {
                string headSerialEPROM = "";
                if(_printer.HeadSerialNumber != null) 
                    headSerialEPROM = _printer.HeadSerialNumber[headIdx].SerialNumbers;

                if (headSerialNumbersFromDb[headIdx] != headSerialEPROM)
                {
                    // Bits are set from the highest down. With 3 heads, head 0 sets 4, head 1 sets
                    // 2 and head 2 sets 1, so a change to heads 0 and 2 gives mask 5.
                    mask |= 1 << (_numHeads - 1 - headIdx);

                    // find head location in Db match the same head serial number in driver
                    for (int idxToMatch = 0; idxToMatch < _numHeads; idxToMatch++)
                    {
                        // A head whose new serial equals another position's stored serial counts
                        // as moved. The pair is (old position, new position); for example, (0, 2)
                        // when head 0's stored serial is now read at position 2. Only the first
                        // match is kept.
                        if(headIdx == idxToMatch) continue;
                        if (headSerialNumbersFromDb[idxToMatch] == headSerialEPROM)
                        {
                            changePairs.Add((idxToMatch,headIdx));
                            break;
                        }
                    }
                }

                // build string representation for logs          
                if (sbEprom.Length == 0)
                    sbEprom.Append($"HRW; PH serial numbers from EPROM; {locations[headIdx + firstHeadLocationIdx]} = {headSerialEPROM}");
                else
                    sbEprom.Append($", {locations[headIdx + firstHeadLocationIdx]} = {headSerialEPROM}");

                if (sbDb.Length == 0)
                    sbDb.Append($"HRW; PH serial numbers from DB; {locations[headIdx + firstHeadLocationIdx]} = {headSerialNumbersFromDb[headIdx]}");
                else
                    sbDb.Append($", {locations[headIdx + firstHeadLocationIdx]} = {headSerialNumbersFromDb[headIdx]}");
            }

            if (sbEprom.Length > 0)
                Logger.Log(LogLevel.Trace, sbEprom.ToString());
            if (sbDb.Length > 0)
                Logger.Log(LogLevel.Trace, sbDb.ToString());
            
            Logger.Log(LogLevel.Trace, $"HRW; mask = {mask}");
            // Persisted on every call that passes the head-count check, so LastReplacedHeadMask is
            // updated even where the returned value is ignored.
            _parameterManager.SetValue(ParameterIDs.LastReplacedHeadMask, mask, false, false);
            return (mask, changePairs);
        }

        // validate the heads were replaced accordingly selection
        // use serial numbers from EPROM + the serial numbers from last replat heads from DB 
        private bool ValidateReplacedHeadsAccordingToSelection(List<int> selectedHeads,
            List<string> lastReplacedHeads, IList<IHeadSerialNumberResource> headsSerialNumbersFromEPROM)
        {
            // Starts true and can only turn false. A selection of -1 requires the installed serial
            // to match none of the recorded serials; any other value k requires position i to hold
            // the serial recorded at k. For example, selection {1, 0, 2} passes only if heads 0
            // and 1 were swapped and head 2 was kept.
            bool headsReplacedAccordingToSelection = true;
            Logger.Log(LogLevel.Trace, $"HRW; Checking heads after replacement; selectedHeads count = {selectedHeads.Count}");

            for (int i = 0; i < selectedHeads.Count; i++)
            {
                Logger.Log(LogLevel.Trace,"HRW; headsSerialNumbersFromEPROM = " + headsSerialNumbersFromEPROM[i].SerialNumbers);
                Logger.Log(LogLevel.Trace,"HRW; Last replaced head " + lastReplacedHeads[i] + " ");
                Logger.Log(LogLevel.Trace,$"HRW; Selected head {selectedHeads[i]} ");
                if (selectedHeads[i] == -1)
                {
                    // no particular heads were chosen
                    for (int j = 0; j < lastReplacedHeads.Count; j++)
                    {
                        // Once any mismatch has been found this condition stays false, so later
                        // conflicts are no longer logged.
                        if (headsReplacedAccordingToSelection && (headsSerialNumbersFromEPROM[i].SerialNumbers == lastReplacedHeads[j]))
                        {
                            Logger.Log(LogLevel.Critical,$"HRW; Selected head was marked as new head, but serial number {headsSerialNumbersFromEPROM[i].SerialNumbers} was existing in head {j} ");
                            headsReplacedAccordingToSelection = false;
                        }
                    }
                }
                else if (headsSerialNumbersFromEPROM[i].SerialNumbers != lastReplacedHeads[selectedHeads[i]])
                {
                    Logger.Log(LogLevel.Critical,"HRW; the head was not replaced according to selection");                    
                    headsReplacedAccordingToSelection = false;
                }
            }

            // Voltages and drop weights are rewritten only when every head passed.
            if (headsReplacedAccordingToSelection)
            {
                Logger.Log(LogLevel.Trace, "HRW; Update voltage of selected heads");
                UpdateVoltageAndDropWeight(selectedHeads);
            }               
            return headsReplacedAccordingToSelection;
        }

        // update Vpp of selected heads
        private void UpdateVoltageAndDropWeight(List<int> selectedHeads)
        {
            // Looks up calibration data for the standard maintenance print mode and the expected
            // material of channel 0. The two logging helpers repeat this lookup and throw
            // ArgumentException if it yields nothing.
            ICalibrationData calibrationData = ParameterManager?.GetModeMaterial(_materialManager.StandardMaintenancePrintModeName,
                _materialManager.GetExpectedMaterialName(0))?.WaveformData?.CalibrationData;

            Logger.Log(LogLevel.Trace, "HRW; Current voltage");
            PrintCalibrationVppsFromDb();
            PrintCalibrationWDFromDb();

            float defaultPHVoltClear = ParameterManager.GetFloatValue(ParameterIDs.DefaultPHVoltage, false);
            int defaultPHDropWeight = ParameterManager.GetIntegerValue(ParameterIDs.DefaultPHDropWeight, false);
            Logger.Log(LogLevel.Trace,$"HRW; defaultPHDropWeight = {defaultPHDropWeight}");
            float defaultPHVoltSupport = ParameterManager.GetFloatValue(ParameterIDs.DefaultPHVoltageSupport, false);
            int numberOfChannels = _machineConfiguration.NumberOfChannels;

            // save current vpp data to recover old size if PHs were replaced,
            // since the old PH might have different setting that match the right materials.
            float[] dominationTableVppClone = new float[numberOfChannels];
            // Keeps the voltages as they were before this method changes any, so swaps read the
            // right sources. With selection {1, 0}, head 0 takes head 1's old values and head 1
            // takes head 0's old values, not the value just written to head 0.
            Array.Copy(calibrationData.PrintHeadVppArr, dominationTableVppClone,
                Math.Min(calibrationData.PrintHeadVppArr.Length, numberOfChannels));

            // use selected material
            IList<IChannelInfo> channels = _materialManager.Channels;
            // Flags each channel by its expected material, so each channel's default voltage can
            // be chosen between the support and non-support values.
            bool[] isSupportMaterial = new bool[numberOfChannels];
            for (int i = 0; i < numberOfChannels; i++)
            {
                isSupportMaterial[i] = ParameterManager.GetMaterialById(channels[i].ExpectedMaterialId).IsSupport;
            }

            // Each head owns two channels, 2i and 2i + 1, so head 1 covers channels 2 and 3. A
            // selection equal to the head's own position changes nothing.
            for (int i = 0; i < selectedHeads.Count; i++) 
            {
                if (selectedHeads[i] == -1) // replace by default
                {
                    Logger.Log(LogLevel.Trace, $"HRW; set default voltage and drop weight to head {i}");
                    calibrationData.PrintHeadVppArr[i * 2] = isSupportMaterial[i * 2] ? defaultPHVoltSupport : defaultPHVoltClear;
                    calibrationData.PrintHeadVppArr[i * 2 + 1] = isSupportMaterial[i * 2 + 1] ? defaultPHVoltSupport : defaultPHVoltClear;
                    // Only this default case resets drop weight. A head taken from another
                    // position keeps the drop weight already stored at its new position.
                    calibrationData.PrintheadDropWeightArr[i * 2] = calibrationData.PrintheadDropWeightArr[i * 2 + 1] = defaultPHDropWeight;
                }
                else if (selectedHeads[i] != i) 
                {
                    // Each tuple field is true when the target channel's support flag equals the
                    // source channel's. In that case the source's saved voltage is copied;
                    // otherwise the target's default for its material type is used, which the log
                    // reports as setDefault true.
                    int source = selectedHeads[i];
                    (bool setDefaultVppLeft, bool setDefaultVppRight) defaultSettings =
                        new ValueTuple<bool, bool>(isSupportMaterial[i * 2] == isSupportMaterial[source * 2],
                            isSupportMaterial[i * 2 + 1] == isSupportMaterial[source * 2 + 1]);

                    Logger.Log(LogLevel.Info,
                        $"HRW; toDB headIdx={i} copy from {source} setDefault = {!defaultSettings.setDefaultVppLeft}, {!defaultSettings.setDefaultVppRight}");

                    calibrationData.PrintHeadVppArr[i * 2] =
                        defaultSettings.setDefaultVppLeft ? dominationTableVppClone[source * 2] :
                        isSupportMaterial[i * 2] ? defaultPHVoltSupport : defaultPHVoltClear;

                    calibrationData.PrintHeadVppArr[i * 2 + 1] =
                        defaultSettings.setDefaultVppRight ? dominationTableVppClone[source * 2 + 1] :
                        isSupportMaterial[i * 2 + 1] ? defaultPHVoltSupport : defaultPHVoltClear;
                }
            }

            // A return of 1 is logged as success. Any other value is only logged, and the method
            // still logs the values read back afterwards.
            int ret = ParameterManager.UpdateCalibrationData(calibrationData, false, false);
            Logger.Log(LogLevel.Trace, ret.Equals(1) ? "HRW; Voltage was updated." : "HRW; Failed to update domination table with new vpps.");
            Logger.Log(LogLevel.Trace, "HRW; Updated voltage");
            PrintCalibrationVppsFromDb();

            Logger.Log(LogLevel.Trace, "HRW; Updated drop weight");
            PrintCalibrationWDFromDb();
        }

        private void PrintCalibrationVppsFromDb()
        {
            // Repeats the lookup instead of taking data from the caller, so the log shows what the
            // parameter manager returns at this moment.
            ICalibrationData calibrationData = ParameterManager?.GetModeMaterial(_materialManager.StandardMaintenancePrintModeName,
                _materialManager.GetExpectedMaterialName(0))?.WaveformData?.CalibrationData;

            if (calibrationData == null)
                throw new ArgumentException("Vpp's from DB are null.");

            Logger.Log(LogLevel.Trace, "HRW; Vpps : " + string.Join(",", calibrationData.PrintHeadVppArr));
        }

        private void PrintCalibrationWDFromDb()
        {
            ICalibrationData calibrationData = ParameterManager?.GetModeMaterial(_materialManager.StandardMaintenancePrintModeName,
                _materialManager.GetExpectedMaterialName(0))?.WaveformData?.CalibrationData;

            if (calibrationData == null)
                throw new ArgumentException("Drop Weight's from DB are null.");

            Logger.Log(LogLevel.Trace, "HRW; Drop Weight : " + string.Join(",", calibrationData.PrintheadDropWeightArr));
        }

        private IMaintenanceData GetLastMaintenanceRecord()
        {
            IMaintenanceData lastMaintRecord =
                         _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.HRWStatusAlert.Code,
                             MaintenanceDbStatus.Completed);
            // assume that we have one record of the current session, so we need to load last completed info, in case as we interrupted last session
            // and started a new one - resume data from last session , otherwise, start fresh-new session (means start HRW session from the beginning) 
            IMaintenanceData lastMaintRecordProcessing =
                         _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.HRWStatusAlert.Code,
                             MaintenanceDbStatus.Processing);

            // A processing record takes precedence over a completed one, so an interrupted session
            // resumes. The last completed record is used only when none is processing, and null
            // means neither exists.
            lastMaintRecord = lastMaintRecordProcessing ?? lastMaintRecord;
            
            return lastMaintRecord;
        }

        /// <summary>
        /// updates the current step (phase)
        /// </summary>
        /// <param name="step"></param>
        private void UpdateHrwStep(HRWStep step)
        {
            // set parameter value
            if (step == HRWStep.Step1 || step == HRWStep.Step2)
            {
                // Only Step1 and Step2 are accepted. The step goes both to the persisted parameter
                // and to the print manager's status; any other value is logged and nothing
                // changes.
                _parameterManager.SetValue(ParameterIDs.HRWStep,(int)step, false, false);
                _printManager.HrwStatus.HrwStep = step;
                Logger.Log(LogLevel.Trace,$"HRW; updating HRW step to {step}");
            }
            else
            {
                Logger.Log(LogLevel.Critical,$"HRW; can't update HRW stage, invalid value = {step}");
            }
        }

        #endregion

    }
}
