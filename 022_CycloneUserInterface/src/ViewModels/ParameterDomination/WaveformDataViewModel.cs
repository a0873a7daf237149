/*
 * WaveformDataViewModel keeps an editable copy of one IWaveformData record's fields, including a
 * calibration chosen by name. The constructor fills the copy from the model by calling Cancel.
 * Setters raise PropertyChanged only when a value actually changes. HasChanges compares the copy
 * field by field with the model. Save writes the copy back and resolves the selected calibration
 * name against the list given at construction, while Cancel reloads the copy from the model. The
 * model object and that calibration list are the state shared by all three methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.Services.Interfaces;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Jaldetia.Common.Utilities.Helpers;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    /// <summary>
    /// Waveform data view model
    /// </summary>
    public class WaveformDataViewModel : ViewModelBase, IWaveformDataViewModel
    {
        /// <summary>
        /// The record this copy is compared against and written to; it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly IWaveformData _waveformData;
        /// <summary>
        /// Used only by Save to turn the selected name back into a record; when it is null, Save
        /// sets the model's calibration to null.
        /// </summary>
        private IList<ICalibrationData> _calibrationDataList;

        /// <summary>
        /// Holds a calibration name, not a record; HasChanges and Save match it to records by Name.
        /// </summary>
        private string _selectedCalibration;
        private string _name;
        /// <summary>
        /// Working copies in tens of nanoseconds, so 450 means 4.5 µs; they differ from the model
        /// only after an edit and before Save or Cancel.
        /// </summary>
        private int _delay1TenNs;
        private int _dwell1TenNs;
        private int _fall1TenNs;
        private int _hin2TenNs;
        private int _min2TenNs;
        private int _numPulses;
        private int _statesDelayTenNs;
        private int _width2TenNs;
        /// <summary>
        /// Compared to seven-digit precision in HasChanges, not exactly, so float rounding alone
        /// does not count as an edit.
        /// </summary>
        private float _dropWeight;

        /// <summary>
        /// Pass in a copy of our waveform object to avoid excessive comparisons required when issuing sequence updates
        /// </summary>
        public WaveformDataViewModel(IWaveformData waveformData,
                                     IList<ICalibrationData> calibrationDataList)
            : base(nameof(WaveformDataViewModel))
        {
            // Checked here because Cancel, called at the end of the constructor, reads every field
            // of the record.
            if (waveformData == null) throw new ArgumentNullException(nameof(waveformData));

            _waveformData = waveformData;
            // Cancel assigns this again; the assignment here only matters if something reads it
            // before Cancel runs.
            CalibrationData = _waveformData.CalibrationData;

            _calibrationDataList = calibrationDataList;
            // Builds the names offered for selection; a null list gives an empty collection, so
            // Cancel's fallback then yields a null selection.
            CalibrationDataList = calibrationDataList != null
                ? new ObservableCollection<string>(calibrationDataList.Select(i => i.Name))
                : new ObservableCollection<string>();

            // Must come after CalibrationDataList is built, because Cancel falls back to its first
            // entry when the record has no calibration.
            Cancel();
        }

        /// <summary>
        /// Return the waveform record.
        /// Required by IWaveformDataViewModel
        /// </summary>
        public IWaveformData WaveformData => _waveformData;

        /// <summary>
        /// Names of the available calibration records
        /// </summary>
        public ObservableCollection<string> CalibrationDataList { get; set; }

        /// <summary>
        /// Name of this waveform record
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                // The equality guard means assigning the current value raises no PropertyChanged;
                // every setter below follows the same pattern.
                if (value == _name) return;
                _name = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the delay 1, tens of ns value
        /// 2000 = 20us
        /// </summary>
        public int Delay1TenNs
        {
            get
            {
                return _delay1TenNs;
            }

            set
            {
                if (value == _delay1TenNs) return;
                _delay1TenNs = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets dwell 1, tens of ns value
        /// 1000 = 10us
        /// </summary>
        public int Dwell1TenNs
        {
            get
            {
                return _dwell1TenNs;
            }

            set
            {
                if (value == _dwell1TenNs) return;
                _dwell1TenNs = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets fall 1, tens of ns value.
        /// 40000 = 400us.
        /// </summary>
        public int Fall1TenNs
        {
            get
            {
                return _fall1TenNs;
            }

            set
            {
                if (value == _fall1TenNs) return;
                _fall1TenNs = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets hin 2, tens of ns value.
        /// 2000 = 20us
        /// </summary>
        public int Hin2TenNs
        {
            get
            {
                return _hin2TenNs;
            }

            set
            {
                if (value == _hin2TenNs) return;
                _hin2TenNs = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets min 2, tens of ns value.
        /// 2000 = 20us
        /// </summary>
        public int Min2TenNs
        {
            get
            {
                return _min2TenNs;
            }

            set
            {
                if (value == _min2TenNs) return;
                _min2TenNs = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets num pulses, count
        /// </summary>
        public int NumPulses
        {
            get
            {
                return _numPulses;
            }

            set
            {
                if (value == _numPulses) return;
                _numPulses = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets states delay, tens of ns value.
        /// 2000 = 20us
        /// </summary>
        public int StatesDelayTenNs
        {
            get
            {
                return _statesDelayTenNs;
            }

            set
            {
                if (value == _statesDelayTenNs) return;
                _statesDelayTenNs = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets width 2, tens of ns value.
        /// 2000 = 20us
        /// </summary>
        public int Width2TenNs
        {
            get
            {
                return _width2TenNs;
            }

            set
            {
                if (value == _width2TenNs) return;
                _width2TenNs = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets drop weight, nanolitre value.
        /// 035.0 = 35nl
        /// </summary>
        public float DropWeight
        {
            get
            {
                return _dropWeight;
            }

            set
            {
                if (value == _dropWeight) return;
                _dropWeight = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets calibration data
        /// </summary>
        public ICalibrationData CalibrationData { get; set; }

        /// <summary>
        /// Gets or sets selected calibration
        /// </summary>
        public string SelectedCalibration
        {
            get
            {
                return _selectedCalibration;
            }

            set
            {
                if (_selectedCalibration == value) return;
                _selectedCalibration = value;
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Return whether or not the underlying model has unsaved changes
        /// </summary>
        public bool HasChanges
        {
            get
            {
                try
                {
                    bool calibrationChanged = false;
                    // With no selected name, a calibration difference is never counted by this
                    // branch.
                    if (_selectedCalibration != null)
                    {
                        // A selected name with no calibration on the record counts as a change.
                        // For example, a record without calibration and a list ["A","B"] gets "A"
                        // from Cancel, so HasChanges is true right after loading.
                        if (_waveformData?.CalibrationData == null) return true;
                        calibrationChanged = _waveformData.CalibrationData.Name != _selectedCalibration;
                    }

                    // The comparison short-circuits left to right, so a differing Name returns
                    // true before CalibrationData.Name is read. A NullReferenceException from a
                    // later term, such as CalibrationData being null when all earlier fields
                    // match, ends in the catch and reports false.
                    return calibrationChanged
                        || (_waveformData != null
                            && (Name != _waveformData.Name
                                || Delay1TenNs != _waveformData.Delay1TenNs
                                || Dwell1TenNs != _waveformData.Dwell1TenNs
                                || Fall1TenNs != _waveformData.Fall1TenNs
                                || Hin2TenNs != _waveformData.Hin2TenNs
                                || Min2TenNs != _waveformData.Min2TenNs
                                || NumPulses != _waveformData.NumPulses
                                || StatesDelayTenNs != _waveformData.StatesDelayTenNs
                                || Width2TenNs != _waveformData.Width2TenNs
                                || !NumericExtensions.Equals7DigitPrecision(DropWeight, _waveformData.DropWeight)
                                || CalibrationData.Name != _waveformData.CalibrationData.Name));
                }
                catch (NullReferenceException) { return false; }
            }
        }

        /// <summary>
        /// Save changes
        /// </summary>
        public void Save()
        {
            // Writes straight onto the shared record object, so anything else holding that record
            // sees the new values at once.
            _waveformData.Name = Name;
            _waveformData.Delay1TenNs = Delay1TenNs;
            _waveformData.Dwell1TenNs = Dwell1TenNs;
            _waveformData.Fall1TenNs = Fall1TenNs;
            _waveformData.Hin2TenNs = Hin2TenNs;
            _waveformData.Min2TenNs = Min2TenNs;
            _waveformData.NumPulses = NumPulses;
            _waveformData.StatesDelayTenNs = StatesDelayTenNs;
            _waveformData.Width2TenNs = Width2TenNs;
            _waveformData.DropWeight = DropWeight;

            // Takes the first record whose Name equals the selection, so a duplicate name resolves
            // to the earlier entry. A null selection, no match or a null list leaves the record
            // with no calibration.
            _waveformData.CalibrationData = _calibrationDataList?.FirstOrDefault(i => _selectedCalibration != null && i.Name == _selectedCalibration);
            // Keeps CalibrationData pointing at the same record the model now holds, so the final
            // HasChanges term compares equal names.
            CalibrationData = _waveformData.CalibrationData;
        }

        /// <summary>
        /// Discard changes
        /// </summary>
        public void Cancel()
        {
            // Goes through the setters, so only fields whose value differs from the copy raise
            // PropertyChanged.
            Name = _waveformData.Name;
            Delay1TenNs = _waveformData.Delay1TenNs;
            Dwell1TenNs = _waveformData.Dwell1TenNs;
            Fall1TenNs = _waveformData.Fall1TenNs;
            Hin2TenNs = _waveformData.Hin2TenNs;
            Min2TenNs = _waveformData.Min2TenNs;
            NumPulses = _waveformData.NumPulses;
            StatesDelayTenNs = _waveformData.StatesDelayTenNs;
            Width2TenNs = _waveformData.Width2TenNs;
            DropWeight = _waveformData.DropWeight;
            CalibrationData = _waveformData.CalibrationData;

            // Prefers the record's own calibration name and otherwise takes the first available
            // name, which may be null when the list is empty.
            SelectedCalibration = CalibrationData != null ? CalibrationData.Name : CalibrationDataList.FirstOrDefault();
        }
    }
}
