using Common.Business.Interfaces;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Jaldetia.Common.Utilities.MVVM;
using Newtonsoft.Json;
using System.Diagnostics.Contracts;
using Common.Business.Interfaces.Managers;

namespace Common.Business.Models
{
    /// <summary>
    /// Represent Operation Data for maintenance
    /// that goes with TaskData sent from one service to another through the JobManager
    /// </summary>
    public class MaintenanceOperationData : ModelBase, IMaintenanceOperationData
    {
        /// <summary>
        /// Holds the array reference as given; the setter compares references, so changing elements
        /// in place raises no change notification.
        /// </summary>
        private bool[] _selectedChannels;
        /// <summary>
        /// Which channels were selected on the GUI
        /// indirectly
        /// indexes MUST be mapped to variables in protobufers : protovars.py, ccpcobalt2.py.cs, config file, Hardware.
        /// Da Vinci 2.0 channel definition
        /// kBlackChannel = A1
        /// kRedChannel = A2
        /// kOrangeChannel = A3
        /// kYellowChannel = A4
        /// kGreenChannel = A5
        /// kCyanChannel = A6
        /// kBlueChannel = A7
        /// kPurpleChannel = A8
        /// kMagentaChannel = A9
        /// kWhiteChannel = A10
        /// kClearChannel = A11
        /// </summary>
        public bool[] SelectedChannels 
        {
            get { return _selectedChannels; }
            set
            {
                // Reference comparison only: assigning a new array with the same contents still
                // notifies.
                if (value != _selectedChannels)
                {
                    _selectedChannels = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Like the channel array, reference-compared, so mutating elements in place does not
        /// notify.
        /// </summary>
        private bool[] _selectedHeads;
        /// <summary>
        /// Which heads were selected on the GUI
        /// </summary>
        public bool[] SelectedHeads
        {
            get { return _selectedHeads; }
            set
            {
                if (value != _selectedHeads)
                {
                    _selectedHeads = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Which channels were selected on the GUI
        /// hardware index definition
        /// kChannelA = 0,
        ///	kChannelB = 1,
        ///	kChannelC = 2,
        ///	kChannelD = 3,
        ///	kChannelE = 4,
        ///	kChannelF = 5
        /// </summary>
        private int _selectedChannelIndex = -1;
        /// <summary>
        /// Starts at -1, meaning no channel has been selected yet.
        /// </summary>
        public int SelectedChannelIndex
        {
            get { return _selectedChannelIndex; }
            set
            {
                if (value != _selectedChannelIndex)
                {
                    _selectedChannelIndex = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Which head (slot) were selected on the GUI
        /// Da vinci 2.0 definition :
        /// Black R1, Cyan G1, Orange R2, Violet G2, Yellow R3, Purple G3, Green R4, Magenta G4
        /// Optional 3 channel : White B2, Clear B3
        /// New Trade shows outer Left to Right as R4, R3, R2, R1, G1, G2, G3, and G4 from front to back.
        ///
        /// hardware double index definition
        /// kHeadOutsideLeft = 0,
        /// kHeadLeftInner = 1,
        /// kHeadRightInner = 2,
        /// kHeadOutsideRight = 3
        /// Optional second head : INNER left = start from 4, INNER right = start from 6
        /// Optional 3 channel: OUTER left = start from 8 (3channel + r), OUTER right = start from 10(3channel + g)
        /// </summary>
        private int _selectedHeadIndex = -1;
        /// <summary>
        /// Starts at -1, meaning no head has been selected yet.
        /// </summary>
        public int SelectedHeadIndex
        {
            get { return _selectedHeadIndex; }
            set
            {
                if (value != _selectedHeadIndex)
                {
                    _selectedHeadIndex = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private HowMainMaintenanceData _howMaintenanceData;
        /// <summary>
        /// How data that has been updated
        /// </summary>
        public HowMainMaintenanceData HowMainMaintenanceData
        {
            get { return _howMaintenanceData; }
            set
            {
                // Null is ignored, so once set this data can never be cleared back to null through
                // the setter.
                if (value == null) return;
                _howMaintenanceData = value;
                NotifyPropertyChanged();
            }
        }

        private HRWMainMaintenanceData _headsReplacementMaintenanceData;
        /// <summary>
        /// HeadsReplacement data that has been updated
        /// </summary>
        public HRWMainMaintenanceData HRWMainMaintenanceData
        {
            get { return _headsReplacementMaintenanceData; }
            set
            {
                // Null is ignored here as well; the previous value stays in place.
                if (value == null) return;
                _headsReplacementMaintenanceData = value;
                NotifyPropertyChanged();
            }
        }

        private PatternTestMaintanenceData _whiteClearPatternTestMaintenanceData;
        /// <summary>
        /// White Clear Pattern Data that has been updated
        /// </summary>
        public PatternTestMaintanenceData PatternTestMaintanenceData
        {
            get { return _whiteClearPatternTestMaintenanceData; }
            set
            {
                // Null is ignored; an existing pattern test result cannot be cleared this way.
                if (value == null) return;
                _whiteClearPatternTestMaintenanceData = value;
                NotifyPropertyChanged();
            }
        }

        private BlockStatusMaintenanceData _blockStatusMaintenanceData;

        /// <summary>
        /// Block Status Check Maintenance Data
        /// </summary>
        public BlockStatusMaintenanceData BlockStatusMaintenanceData
        {
            get { return _blockStatusMaintenanceData; }
            set
            {
                // Null is ignored; an existing block status result cannot be cleared this way.
                if (value == null) return;
                _blockStatusMaintenanceData = value;
                NotifyPropertyChanged();
            }
        }

        private LoadCellCalibrationMaintenanceData _loadCellCalibMaintenanceData;
        /// <summary>
        /// Load Cell Calibration Maintenance Data
        /// </summary>
        public LoadCellCalibrationMaintenanceData LoadCellCalibrationMaintenanceData
        {
            get { return _loadCellCalibMaintenanceData; }
            set
            {
                // Unlike the properties above, null is accepted when a value exists, so this one
                // can be cleared; only a null-to-null assignment is skipped.
                if (value == null && _loadCellCalibMaintenanceData == null) return;
                _loadCellCalibMaintenanceData = value;
                NotifyPropertyChanged();
            }
        }

        private EnvironmentSettingsMaintenanceData _environmentSettingsMaintenanceData;
        public EnvironmentSettingsMaintenanceData EnvironmentSettingsMaintenanceData
        {
            get { return _environmentSettingsMaintenanceData; }
            set
            {
                // Can be cleared to null; only a null-to-null assignment is skipped, while any
                // other assignment notifies even if the value is the same.
                if (value == null && _environmentSettingsMaintenanceData == null) return;
                _environmentSettingsMaintenanceData = value;
                NotifyPropertyChanged();
            }
        }

        private InitialPrinterSetupMaintenanceData _initialPrinterSetupMaintenanceData;
        public InitialPrinterSetupMaintenanceData InitialPrinterSetupMaintenanceData
        {
            get { return _initialPrinterSetupMaintenanceData; }
            set
            {
                // Same rule as above: cleared by null, skipped only when already null.
                if (value == null && _initialPrinterSetupMaintenanceData == null) return;
                _initialPrinterSetupMaintenanceData = value;
                NotifyPropertyChanged();
            }
        }

        private TrayHeightAdjustmentMaintenanceData _trayHeightAdjustmentMaintenanceData;
        public TrayHeightAdjustmentMaintenanceData TrayHeightAdjustmentMaintenanceData
        {
            get { return _trayHeightAdjustmentMaintenanceData; }
            set
            {
                // Same rule: cleared by null, skipped only when already null.
                if (value == null && _trayHeightAdjustmentMaintenanceData == null) return;
                _trayHeightAdjustmentMaintenanceData = value;
                NotifyPropertyChanged();
            }
        }

        private CollectServiceDataMaintenanceData _collectServiceDataMaintenanceData;
        public CollectServiceDataMaintenanceData CollectServiceDataMaintenanceData
        {
            get { return _collectServiceDataMaintenanceData; }
            set
            {
                // Same rule: cleared by null, skipped only when already null.
                if (value == null && _collectServiceDataMaintenanceData == null) return;
                _collectServiceDataMaintenanceData = value;
                NotifyPropertyChanged();
            }
        }

        private uint _errorCode;
        public uint ErrorCode
        {
            get { return _errorCode; }
            set
            {
                if (value != _errorCode)
                {
                    _errorCode = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// This is used by forward flow from CycloneColt to Maintenance.
        /// </summary>
        private RecoverablePrintJob _recoverablePrintJob;
        public RecoverablePrintJob RecoverablePrintJob
        {
            get => _recoverablePrintJob;
            set
            {
                // Reference comparison, so replacing it with an equal but distinct instance still
                // notifies.
                if (ReferenceEquals(value, _recoverablePrintJob)) return;
                _recoverablePrintJob = value;
                NotifyPropertyChanged();
            }
        }

        private ISequenceTimingList _sequenceTimingList;
        public ISequenceTimingList SequenceTimingList
        {
            get => _sequenceTimingList;
            set
            {
                // Reference comparison, so replacing it with an equal but distinct instance still
                // notifies.
                if (ReferenceEquals(value, _sequenceTimingList)) return;
                _sequenceTimingList = value;
                NotifyPropertyChanged();
            }
        }

        private string _displayData;
        public string DisplayData
        {
            get => _displayData;
            set
            {
                // Always notifies, even when the same string is assigned again.
                _displayData = value;
                NotifyPropertyChanged();
            }
        }

        public void SetModelFactory(IModelFactory modelFactory)
        {
            // The factory is used here before the null check below, so a null factory with no list
            // yet fails with a NullReferenceException rather than ArgumentNullException.
            if (SequenceTimingList == null)
                SequenceTimingList = modelFactory.CreateSequenceTimingList();

            if (modelFactory == null)
                throw new System.ArgumentNullException(nameof(modelFactory));
            // Passes the factory on to the list, whether it was just created or already present.
            SequenceTimingList.SetModelFactory(modelFactory);
        }

        public void AddSequenceTiming(string sequence)
        {
            // Needs SequenceTimingList to exist, normally created by SetModelFactory; otherwise
            // this throws.
            SequenceTimingList.Add(sequence);
        }

        public void UpdateSequenceTiming(string name, IOperation primitive)
        {
            // An unknown name or a null primitive is ignored silently, without notifying.
            var sequenceTiming = SequenceTimingList.Get(name);
            if ((sequenceTiming != null) && (primitive != null))
            {
                sequenceTiming.Add(primitive);
                // Raised by name because the list reference is unchanged and the property setter
                // would not notify.
                NotifyPropertyChanged(nameof(SequenceTimingList), "UpdateSequenceTiming");
            }
        }
    }

    /// <summary>
    /// Json Helper class to serialize operation data object
    /// </summary>
    public static class MaintenanceOperationDataHelper
    {
        /// <summary>
        /// serializes maintenance operation data into JSON object
        /// </summary>
        /// <param name="maintenanceOperationData"></param>
        /// <returns></returns>
        public static string SerialzieMaintenanceOperationData(IMaintenanceOperationData maintenanceOperationData)
        {
            // Serialization runs on the runtime type, so every public property of the concrete
            // object is written.
            return JsonConvert.SerializeObject(maintenanceOperationData);
        }

        /// <summary>
        /// deserializes maintenance operation data to operation data object
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static IMaintenanceOperationData DeserialzieMaintenanceOperationData(string json)
        {
            // Always produces the concrete MaintenanceOperationData, whatever implementation was
            // serialized.
            return JsonConvert.DeserializeObject<MaintenanceOperationData>(json);
        }
    }
}
