namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Jaldetia.Common.Utilities.Helpers;
    using Jaldetia.Common.Utilities.MVVM;
    using Common.Services.Interfaces;
    using Cyclone.UserInterface.Interfaces.ParameterDomination;

    /// <summary>
    /// The ViewModel of <see cref="Common.Services.Instances.ModeMaterialData"/>.
    /// </summary>
    public class ModeMaterialDataViewModel : ModelBase, IModeMaterialDataViewModel
    {
        //----------------------------------------------------------------------------------------
        // private data

        private readonly IModeMaterialData _modeMaterialData;
        private IList<IMaterialData> _materialDataList;
        private IList<IPrintModeData> _printmodeDataList;
        private IList<IWaveformData> _waveformDataList;
        private IList<string> _IjmaintenenceNameList;

        private string _selectedMaterial;
        private string _selectedPrintMode;
        private string _selectedWaveform;
        private string _selectedIJM;

        private int _printModeId;
        private int _materialId;
        private long _id;
        private float _vppScaleFactor;
        private float _targetDropWeightForHow;
        private float _targetDropWeightForWetHow;
        private TimeSpan _maintSequenceInterval;
        private float _rollerSpeed;
        
        private float _uvIntensityFactor;
        private float _modelCoolingFanDutyCycleFactor;                   
        private float _buildChamberFanDutyCycleFactor;
        
        private int _printblockMillidegC;
        private int _printheadChannelMillidegC;

        private int _modelFanDuty1Swath;
        private int _modelFanDuty2Swath;
        private int _modelFanDuty3Swath;
        private int _buildMinFanDuty;

        // waveforms
        private int _PWMCh0;
        private int _PWMCh1;
        private int _PWMCh2;
        private int _PWMCh3;
        private int _PWMCh4;
        private int _PWMCh5;

        //----------------------------------------------------------------------------------------
        // constructors

        /// <summary>
        /// Create a new view model for the selected <see cref="Common.Services.Instances.ModeMaterialData"/>.
        /// </summary>
        /// <param name="modeMaterialData">
        /// The <see cref="IModeMaterialData"/> (business object) to view.
        /// </param>
        public ModeMaterialDataViewModel(IModeMaterialData modeMaterialData, IList<IMaterialData> materialDataList, IList<IPrintModeData> printmodeDataList, IList<IWaveformData> waveformDataList, IList<string> ijMaintenenceNameList)
        {           
            // The business object is required because every other member reads from it; the four
            // lists may be null and then give empty drop-down lists.
            if (modeMaterialData == null) throw new ArgumentNullException("modeMaterialData");
            _modeMaterialData = modeMaterialData;

            // Cancel below assigns this again from the same source, so both leave the same value.
            MaintSequenceName = _modeMaterialData.MaintSequenceName;

            _materialDataList = materialDataList;
            // Materials are listed by UserFriendlyName, and Save and HasChanges match on that
            // name, so two materials sharing a name cannot be told apart; Save takes the first
            // match.
            MaterialDataList = materialDataList != null ? new ObservableCollection<string>(materialDataList.Select(i => i.UserFriendlyName)) : new ObservableCollection<string>();

            _printmodeDataList = printmodeDataList;
            // Print modes and waveforms are listed and matched by Name, with the same first-match
            // rule as materials.
            PrintModeDataList = printmodeDataList != null ? new ObservableCollection<string>(printmodeDataList.Select(i => i.Name)) : new ObservableCollection<string>();

            _waveformDataList = waveformDataList;
            WaveformDataList = waveformDataList != null ? new ObservableCollection<string>(waveformDataList.Select(i => i.Name)) : new ObservableCollection<string>();

            _IjmaintenenceNameList = ijMaintenenceNameList;
            IJMaintenenceNameList = ijMaintenenceNameList != null ? new ObservableCollection<string>(ijMaintenenceNameList.Select(i => i.ToString())): new ObservableCollection<string>();
            // Cancel must run after the four display lists are built, because it falls back to
            // their first entry when the business object has no material, print mode, waveform or
            // maintenance name.
            Cancel();
        }

        //----------------------------------------------------------------------------------------
        // IModeMaterialDataViewModel implementation

        /// <summary>
        /// The modeMaterialData (business object) to show the properties of.
        /// </summary>
        public IModeMaterialData ModeMaterialData { get { return _modeMaterialData; } }
        public ObservableCollection<string> MaterialDataList { get; set; }
        public ObservableCollection<string> PrintModeDataList { get; set; }
        public ObservableCollection<string> WaveformDataList { get; set; }
        public ObservableCollection<string> IJMaintenenceNameList { get; set; } 
        /// <summary>
        /// Get or set the unique identifier property.
        /// </summary>
        public long Id
        {
            get { return _id; }
            set
            {
                // The early return stops a notification when a value is set to the same value.
                // Cancel relies on this for fields that are already equal.
                if (value == _id) return;
                _id = value;
                NotifyPropertyChanged(string.Empty, "Id");
            }
        }

        /// <summary>
        /// Get or set the property associated with the corresponding material.
        /// </summary>
        public float VppScaleFactor
        {
            get { return _vppScaleFactor; }
            set
            {
                // Exact float equality is used here only to suppress notifications; HasChanges
                // uses 7-digit precision for dirty tracking.
                if (value == _vppScaleFactor) return;
                _vppScaleFactor = value;
                NotifyPropertyChanged(string.Empty, "VppScaleFactor");
            }
        }


        /// <summary>
        /// Get or set the Target Drop Weight for How print mode
        /// </summary>
        public float TargetDropWeightForHow
        {
            get { return _targetDropWeightForHow; }
            set
            {
                if (value == _targetDropWeightForHow) return;
                _targetDropWeightForHow = value;
                NotifyPropertyChanged(string.Empty, "TargetDropWeightForHow");
            }
        }

        /// <summary>
        /// Get or set the Target Drop Weight for Wet How print mode
        /// </summary>
        public float TargetDropWeightForWetHow
        {
            get { return _targetDropWeightForWetHow; }
            set
            {
                if (value == _targetDropWeightForWetHow) return;
                _targetDropWeightForWetHow = value;
                NotifyPropertyChanged(string.Empty, "TargetDropWeightForWetHow");
            }
        }

        /// <summary>
        /// Get or set the IJ maintenence configuration name.
        /// </summary>
        public string MaintSequenceName { get; set; }
        

        /// <summary>
        /// Get or set the IJ maintence interval
        /// </summary>
        public TimeSpan MaintSequenceInterval
        {
            get { return _maintSequenceInterval; }
            set
            {
                // TimeSpan equality compares ticks, so intervals that are the same length count as
                // equal.
                if (value == _maintSequenceInterval) return;
                _maintSequenceInterval = value;
                NotifyPropertyChanged(string.Empty, "MaintSequenceInterval");
            }
        }

        /// <summary>
        /// Get or set the roller speed in milimeters per second (mm/s).
        /// </summary>
        public float RollerSpeed
        {
            get { return _rollerSpeed; }
            set
            {
                if (value == _rollerSpeed) return;
                _rollerSpeed = value;
                NotifyPropertyChanged(string.Empty, "RollerSpeed");
            }
        }        

        /// <summary>
        /// Get or set the UV intensity factor [0 .. 1].
        /// </summary>
        public float UvIntensityFactor
        {
            get { return _uvIntensityFactor; }
            set
            {
                if (value == _uvIntensityFactor) return;
                _uvIntensityFactor = value;
                NotifyPropertyChanged(string.Empty, "UvIntensityFactor");
            }
        }

        /// <summary>
        /// Get or set the Model cooling fan duty cycle factor [0 .. 1]
        /// </summary>
        public float ModelCoolingFanDutyCycleFactor
        {
            get { return _modelCoolingFanDutyCycleFactor; }
            set
            {
                if (value == _modelCoolingFanDutyCycleFactor) return;
                _modelCoolingFanDutyCycleFactor = value;
                NotifyPropertyChanged(string.Empty, "ModelCoolingFanDutyCycleFactor");
            }
        }

        /// <summary>
        /// Get or set the Build chamber fan duty cycle factor [0 .. 1]
        /// </summary>
        public float BuildChamberFanDutyCycleFactor
        {
            get { return _buildChamberFanDutyCycleFactor; }
            set
            {
                if (value == _buildChamberFanDutyCycleFactor) return;
                _buildChamberFanDutyCycleFactor = value;
                NotifyPropertyChanged(string.Empty, "BuildChamberFanDutyCycleFactor");
            }
        }

        /// <summary>
        /// Get or set the Print block threshold temperature (in millidegrees Celsius). 
        /// </summary>
        public int PrintblockMillidegC
        {
            get { return _printblockMillidegC; }
            set
            {
                if (value == _printblockMillidegC) return;
                _printblockMillidegC = value;
                NotifyPropertyChanged(string.Empty, "PrintblockMillidegC");
            }
        }

        /// <summary>
        /// Get or set the PH-channel threshold temperature (in millidegrees Celsius). 
        /// </summary>
        public int PrintheadChannelMillidegC
        {
            get { return _printheadChannelMillidegC; }
            set
            {
                if (value == _printheadChannelMillidegC) return;
                _printheadChannelMillidegC = value;
                NotifyPropertyChanged(string.Empty, "PrintheadChannelMillidegC");
            }
        }
        /// <summary>
        /// Get or set the Model fan duty cycle for the first swath
        /// </summary>
        public int ModelFanDuty1Swath
        {
            get { return _modelFanDuty1Swath; }
            set
            {
                if (value == _modelFanDuty1Swath) return;
                _modelFanDuty1Swath = value;
                NotifyPropertyChanged(string.Empty, "ModelFanDuty1Swath");
            }
        }
        /// <summary>
        /// Get or set the Model fan duty cycle for the second swath
        /// </summary>
        public int ModelFanDuty2Swath
        {
            get { return _modelFanDuty2Swath; }
            set
            {
                if (value == _modelFanDuty2Swath) return;
                _modelFanDuty2Swath = value;
                NotifyPropertyChanged(string.Empty, "ModelFanDuty2Swath");
            }
        }
        /// <summary>
        /// Get or set the Model fan duty cycle for the third swath
        /// </summary>
        public int ModelFanDuty3Swath
        {
            get { return _modelFanDuty3Swath; }
            set
            {
                if (value == _modelFanDuty3Swath) return;
                _modelFanDuty3Swath = value;
                NotifyPropertyChanged(string.Empty, "ModelFanDuty3Swath");
            }
        }
        /// <summary>
        /// Get or set the Build chamber minimum fan duty cycle
        /// </summary>
        public int BuildMinFanDuty
        {
            get { return _buildMinFanDuty; }
            set
            {
                if (value == _buildMinFanDuty) return;
                _buildMinFanDuty = value;
                NotifyPropertyChanged(string.Empty, "BuildMinFanDuty");
            }
        }

        /// <summary>
        /// Get or set the PWM Ch0
        /// </summary>
        public int PWMCh0
        {
            get { return _PWMCh0; }
            set
            {
                if (value == _PWMCh0) return;
                _PWMCh0 = value;
                NotifyPropertyChanged(string.Empty, "PWMCh0");
            }
        }

        /// <summary>
        /// Get or set the PWM Ch1
        /// </summary>
        public int PWMCh1
        {
            get { return _PWMCh1; }
            set
            {
                if (value == _PWMCh1) return;
                _PWMCh1 = value;
                NotifyPropertyChanged(string.Empty, "PWMCh1");
            }
        }

        /// <summary>
        /// Get or set the PWM Ch2
        /// </summary>
        public int PWMCh2
        {
            get { return _PWMCh2; }
            set
            {
                if (value == _PWMCh2) return;
                _PWMCh2 = value;
                NotifyPropertyChanged(string.Empty, "PWMCh2");
            }
        }

        /// <summary>
        /// Get or set the PWM Ch3
        /// </summary>
        public int PWMCh3
        {
            get { return _PWMCh3; }
            set
            {
                if (value == _PWMCh3) return;
                _PWMCh3 = value;
                NotifyPropertyChanged(string.Empty, "PWMCh3");
            }
        }

        /// <summary>
        /// Get or set the PWM Ch4
        /// </summary>
        public int PWMCh4
        {
            get { return _PWMCh4; }
            set
            {
                if (value == _PWMCh4) return;
                _PWMCh4 = value;
                NotifyPropertyChanged(string.Empty, "PWMCh4");
            }
        }

        /// <summary>
        /// Get or set the PWM Ch5
        /// </summary>
        public int PWMCh5
        {
            get { return _PWMCh5; }
            set
            {
                if (value == _PWMCh5) return;
                _PWMCh5 = value;
                NotifyPropertyChanged(string.Empty, "PWMCh5");
            }
        }

        /// <summary>
        /// Get or set the property associated with the corresponding printMode.
        /// </summary>
        public IPrintModeData PrintModeData { get; set; }

        /// <summary>
        /// Get or set the property associated with the corresponding material.
        /// </summary>
        public IMaterialData MaterialData { get; set; }

        /// <summary>
        /// Get or set the property associated with the corresponding waveform.
        /// </summary>
        public IWaveformData WaveformData { get; set; }


        /// <summary>
        /// Get or set the property for the selected material from the drop down.
        /// </summary>
        public string SelectedMaterial
        {
            get { return _selectedMaterial; }
            set
            {
                // A null selection is valid and means nothing was chosen; HasChanges then skips
                // the comparison for this item.
                if (_selectedMaterial == value) return;
                _selectedMaterial = value;
                NotifyPropertyChanged(string.Empty, "SelectedMaterial");
            }
        }
        /// <summary>
        /// Get or set the property for the selected printmode from the drop down.
        /// </summary>
        public string SelectedPrintmode
        {
            get { return _selectedPrintMode; }
            set
            {
                if (_selectedPrintMode == value) return;
                _selectedPrintMode = value;
                NotifyPropertyChanged(string.Empty, "SelectedPrintmode");
            }
        }
        /// <summary>
        /// Get or set the property for the selected IJ maintenence configuration from the drop down.
        /// </summary>
        public string SelectedIJM
        {
            get { return _selectedIJM; }
            set
            {
                // This holds the maintenance configuration as shown in the list; Save copies it to
                // the business object only if it is still in that list.
                if (_selectedIJM == value) return;
                _selectedIJM = value;
                NotifyPropertyChanged(string.Empty, "SelectedIJM");
            }
        }

        /// <summary>
        /// Get or set the property for the selected waveform from the drop down.
        /// </summary>
        public string SelectedWaveform
        {
            get { return _selectedWaveform; }
            set
            {
                if (_selectedWaveform == value) return;
                _selectedWaveform = value;
                NotifyPropertyChanged(string.Empty, "SelectedWaveform");
            }
        }

        /// <summary>
        /// Get or set the unique identifier property of the printmode.
        /// </summary>
        public int PrintModeId
        {
            get { return _printModeId; }
            set
            {
                if (value == _printModeId) return;
                _printModeId = value;
                NotifyPropertyChanged(string.Empty, "PrintModeId");
            }
        }
        /// <summary>
        /// Get or set the unique identifier property of the material.
        /// </summary>
        public int MaterialId
        {
            get { return _materialId; }
            set
            {
                if (value == _materialId) return;
                _materialId = value;
                NotifyPropertyChanged(string.Empty, "MaterialId");
            }
        }

        /// <summary>
        /// Get a value indicating whether this view model has any changes compared to its underlying business object.
        /// </summary>
        public bool HasChanges
        {
            // A drop-down selection that is null counts as unchanged. A non-null selection against
            // a null reference on the business object counts as a change at once, without checking
            // the other fields.
            get
            {                
                var materialChanged = false;
                var printModeChanged = false;
                var waveFormChanged = false;
                var maintSequenceChanged = false;

                if (_selectedMaterial != null)
                {
                    // After Cancel on an object with no material, the first list entry is
                    // selected, so this returns true until Save stores a material. An empty
                    // material list leaves the selection null and gives no change here.
                    if (_modeMaterialData.MaterialData == null) return true;
                    materialChanged = _modeMaterialData.MaterialData.UserFriendlyName != _selectedMaterial;
                }

                if (_selectedPrintMode != null)
                {
                    if (_modeMaterialData.PrintModeData == null) return true;
                    printModeChanged = _modeMaterialData.PrintModeData.Name != _selectedPrintMode;
                }

                if (_selectedWaveform != null)
                {
                    if (_modeMaterialData.WaveformData == null) return true;
                    waveFormChanged = _modeMaterialData.WaveformData.Name != _selectedWaveform;
                }

                if (_selectedIJM != null)
                {
                    // The maintenance sequence is compared as a plain string, with no lookup
                    // object.
                    if (_modeMaterialData.MaintSequenceName == null) return true;
                    maintSequenceChanged = _modeMaterialData.MaintSequenceName != _selectedIJM;
                }

                // Floats are compared to 7 significant digits, so 0.5f and 0.50000001f count as
                // equal and do not mark the record dirty. Integers, the TimeSpan and Id are
                // compared exactly.
                return materialChanged || printModeChanged || waveFormChanged || maintSequenceChanged ||
                       (_modeMaterialData != null && ((Id != _modeMaterialData.Id) ||
                                                      !VppScaleFactor.Equals7DigitPrecision(_modeMaterialData.VppScaleFactor) ||
                                                      !TargetDropWeightForHow.Equals7DigitPrecision(_modeMaterialData.TargetDropWeightForHow) ||
                                                      !TargetDropWeightForWetHow.Equals7DigitPrecision(_modeMaterialData.TargetDropWeightForWetHow) ||
                                                      (MaintSequenceName != _modeMaterialData.MaintSequenceName) ||
                                                      (MaintSequenceInterval != _modeMaterialData.MaintSequenceInterval) ||
                                                      !RollerSpeed.Equals7DigitPrecision(_modeMaterialData.RollerSpeed) ||
                                                      !UvIntensityFactor.Equals7DigitPrecision(_modeMaterialData.UvIntensityFactor) ||
                                                      !ModelCoolingFanDutyCycleFactor.Equals7DigitPrecision(_modeMaterialData.ModelCoolingFanDutyCycleFactor) ||
                                                      !BuildChamberFanDutyCycleFactor.Equals7DigitPrecision(_modeMaterialData.BuildChamberFanDutyCycleFactor) ||
                                                      PrintblockMillidegC != _modeMaterialData.PrintblockMillidegC ||
                                                      PrintheadChannelMillidegC != _modeMaterialData.PrintheadChannelMillidegC ||
                                                      ModelFanDuty1Swath != _modeMaterialData.ModelFanDuty1Swath ||
                                                      ModelFanDuty2Swath != _modeMaterialData.ModelFanDuty2Swath ||
                                                      ModelFanDuty3Swath != _modeMaterialData.ModelFanDuty3Swath ||
                                                      BuildMinFanDuty != _modeMaterialData.BuildMinFanDuty ||
                                                      PWMCh0 != _modeMaterialData.PWMCh0 ||
                                                      PWMCh1 != _modeMaterialData.PWMCh1 ||
                                                      PWMCh2 != _modeMaterialData.PWMCh2 ||
                                                      PWMCh3 != _modeMaterialData.PWMCh3 ||
                                                      PWMCh4 != _modeMaterialData.PWMCh4 ||
                                                      PWMCh5 != _modeMaterialData.PWMCh5));
            }
        }

        /// <summary>
        /// Save the changes from this view model to its underlying business object and to the database.
        /// </summary>
        public void Save()
        {
            // Only the fields listed here are written. PrintModeId and MaterialId are never copied
            // in either direction.
            _modeMaterialData.Id = Id;
            // The material is resolved from the display name only at save time, so changing
            // SelectedMaterial never updates MaterialData in the view model. A null selection, or
            // a name not in the list, stores null.
            _modeMaterialData.MaterialData = _materialDataList != null ? _materialDataList.FirstOrDefault(i => (_selectedMaterial != null && i.UserFriendlyName == _selectedMaterial)) : null;
            _modeMaterialData.VppScaleFactor = VppScaleFactor;
            _modeMaterialData.TargetDropWeightForWetHow = TargetDropWeightForWetHow;
            _modeMaterialData.TargetDropWeightForHow = TargetDropWeightForHow;
            // The stored name is taken from the original list instead of the selected string. A
            // selection not in that list stores null.
            _modeMaterialData.MaintSequenceName = _IjmaintenenceNameList != null ? _IjmaintenenceNameList.FirstOrDefault(i => (_selectedIJM != null && i == _selectedIJM)) : null;
            _modeMaterialData.MaintSequenceInterval = MaintSequenceInterval;
            _modeMaterialData.RollerSpeed = RollerSpeed;
            _modeMaterialData.UvIntensityFactor = UvIntensityFactor;
            _modeMaterialData.ModelCoolingFanDutyCycleFactor = ModelCoolingFanDutyCycleFactor;
            _modeMaterialData.BuildChamberFanDutyCycleFactor = BuildChamberFanDutyCycleFactor;
            _modeMaterialData.PrintblockMillidegC = PrintblockMillidegC;
            _modeMaterialData.PrintheadChannelMillidegC = PrintheadChannelMillidegC;
            _modeMaterialData.ModelFanDuty1Swath = ModelFanDuty1Swath;
            _modeMaterialData.ModelFanDuty2Swath = ModelFanDuty2Swath;
            _modeMaterialData.ModelFanDuty3Swath = ModelFanDuty3Swath;
            _modeMaterialData.BuildMinFanDuty = BuildMinFanDuty;
            _modeMaterialData.PWMCh0 = PWMCh0;
            _modeMaterialData.PWMCh1 = PWMCh1;
            _modeMaterialData.PWMCh2 = PWMCh2;
            _modeMaterialData.PWMCh3 = PWMCh3;
            _modeMaterialData.PWMCh4 = PWMCh4;
            _modeMaterialData.PWMCh5 = PWMCh5;
            // Print mode and waveform are resolved by Name like the material. No match stores null
            // on the business object.
            _modeMaterialData.PrintModeData = _printmodeDataList != null ? _printmodeDataList.FirstOrDefault(i => (_selectedPrintMode != null && i.Name == _selectedPrintMode)) : null;
            _modeMaterialData.WaveformData = _waveformDataList != null ? _waveformDataList.FirstOrDefault(i => (_selectedWaveform != null && i.Name == _selectedWaveform)) : null;
            // This refreshes the view model's copy from what was just stored, so HasChanges sees
            // no difference in the maintenance name after a save. No change notification is
            // raised, because this property has no backing setter logic.
            MaintSequenceName = _modeMaterialData.MaintSequenceName;
        }

        /// <summary>
        /// Cancel, i.e., revert all changes in this view model from the underlying business object and the database.
        /// </summary>
        public void Cancel()
        {
            // Each setter raises a notification only when the value differs, so reverting an
            // unchanged field causes no UI update.
            Id = _modeMaterialData.Id;
            // The reference objects are assigned before the Selected* lines below, which read them
            // to pick the drop-down text.
            MaterialData = _modeMaterialData.MaterialData;
            VppScaleFactor = _modeMaterialData.VppScaleFactor;
            TargetDropWeightForHow = _modeMaterialData.TargetDropWeightForHow;
            TargetDropWeightForWetHow = _modeMaterialData.TargetDropWeightForWetHow;
            MaintSequenceName = _modeMaterialData.MaintSequenceName;
            MaintSequenceInterval = _modeMaterialData.MaintSequenceInterval;
            RollerSpeed = _modeMaterialData.RollerSpeed;
            UvIntensityFactor = _modeMaterialData.UvIntensityFactor;
            ModelCoolingFanDutyCycleFactor = _modeMaterialData.ModelCoolingFanDutyCycleFactor;
            BuildChamberFanDutyCycleFactor = _modeMaterialData.BuildChamberFanDutyCycleFactor;
            PrintblockMillidegC = _modeMaterialData.PrintblockMillidegC;
            PrintheadChannelMillidegC = _modeMaterialData.PrintheadChannelMillidegC;
            ModelFanDuty1Swath = _modeMaterialData.ModelFanDuty1Swath;
            ModelFanDuty2Swath = _modeMaterialData.ModelFanDuty2Swath;
            ModelFanDuty3Swath = _modeMaterialData.ModelFanDuty3Swath;
            PWMCh0 = _modeMaterialData.PWMCh0;
            PWMCh1 = _modeMaterialData.PWMCh1;
            PWMCh2 = _modeMaterialData.PWMCh2;
            PWMCh3 = _modeMaterialData.PWMCh3;
            PWMCh4 = _modeMaterialData.PWMCh4;
            PWMCh5 = _modeMaterialData.PWMCh5;
            BuildMinFanDuty = _modeMaterialData.BuildMinFanDuty;
            PrintModeData = _modeMaterialData.PrintModeData;
            WaveformData = _modeMaterialData.WaveformData;
            // A missing reference falls back to the first list entry, or null when the list is
            // empty.
            SelectedMaterial = MaterialData != null ? MaterialData.UserFriendlyName : MaterialDataList.FirstOrDefault();
            SelectedPrintmode = PrintModeData != null ? PrintModeData.Name : PrintModeDataList.FirstOrDefault();
            SelectedWaveform = WaveformData != null ? WaveformData.Name : WaveformDataList.FirstOrDefault();
            // A null maintenance name falls back to the first configured name, so HasChanges
            // reports a change until Save stores one.
            SelectedIJM = MaintSequenceName != null ? MaintSequenceName: IJMaintenenceNameList.FirstOrDefault();
        }
    }
}
