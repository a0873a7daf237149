/*
 * Holds an editable copy of one calibration record: a name plus a Vpp value and a drop weight for
 * each of up to six print head channels, kept as twelve separate bound fields. Cancel, which the
 * constructor also runs, copies the model's two arrays into those fields; Save copies them back,
 * and HasChanges compares them with the model. The machine configuration adapter decides how
 * channels 4 and 5 are handled. Only when it reports six channels are they read from, written to
 * and compared with the model; otherwise they are filled with the adapter's default values and
 * left out of Save and HasChanges. GetVpp and GetDropWeight give index-based read access to the
 * same fields.
 */
using System;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    /// <summary>
    /// The view model for the calibration data
    /// </summary>
    public class CalibrationDataViewModel : ModelBase, ICalibrationDataViewModel
    {
        #region push machine parameters domination

        // MEMBERS
        private readonly ICalibrationData _calibrationData;// The model
        /// <summary>
        /// Read through InterfaceRepository. Its NumberOfChannels is read afresh on every Save,
        /// Cancel and HasChanges call, so a change in the reported count applies from the next
        /// call.
        /// </summary>
        private readonly IMachineConfigurationAdapter _machineConfigurationAdapter;
        /// <summary>
        /// Only this exact count lets channels 4 and 5 take part; any other count, such as 4 or 5,
        /// takes the default-value path.
        /// </summary>
        private const int MAX_CHANNELS_NUM = 6;

        #endregion push machine parameters domination


        // BINDINGS
        private string _name;
        /// <summary>
        /// One field per channel rather than an array, so each channel binds as its own property,
        /// and field n matches index n of the model arrays.
        /// </summary>
        private float _printheadVppCh0;
        private float _printheadVppCh1;
        private float _printheadVppCh2;
        private float _printheadVppCh3;
        private float _printheadVppCh4;
        private float _printheadVppCh5;
        /// <summary>
        /// Drop weights follow the same per-channel layout as the Vpp fields above.
        /// </summary>
        private float _printheadDropWeightCh0;
        private float _printheadDropWeightCh1;
        private float _printheadDropWeightCh2;
        private float _printheadDropWeightCh3;
        private float _printheadDropWeightCh4;
        private float _printheadDropWeightCh5;

        /// <summary>
        /// Constructor
        /// </summary>
        public CalibrationDataViewModel(ICalibrationData calibrationData)
        {
            // Checked before the adapter lookup, so a null model fails with ArgumentNullException
            // even when no adapter is registered.
            if (calibrationData == null)
                throw new ArgumentNullException("calibrationData");

            _machineConfigurationAdapter = InterfaceRepository.Get<IMachineConfigurationAdapter>();
            if (_machineConfigurationAdapter == null) throw new System.NullReferenceException("_machineConfigurationAdapter");
            _calibrationData = calibrationData;

            // Runs last because Cancel reads both the model and the adapter.
            Cancel();
        }

        /// <summary>
        /// Returns the wrapped model itself. The calibration table hands it to the parameter
        /// manager after calling Save, so it carries the saved values.
        /// </summary>
        public ICalibrationData CalibrationData
        {
            get { return _calibrationData; }
        }

        /// <summary>
        /// The name of the calibration data
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                NotifyPropertyChanged("", "Name");
            }
        }

        public float PrintheadVppCh0
        {
            get { return _printheadVppCh0; }
            set
            {
                // Exact float equality guard: an equal value raises no notification. NaN never
                // equals itself under ==, so assigning NaN notifies every time.
                if (_printheadVppCh0 == value) return;
                _printheadVppCh0 = value;
                NotifyPropertyChanged("", "PrintheadVppCh0");
            }
        }

        public float PrintheadVppCh1
        {
            get { return _printheadVppCh1; }
            set
            {
                if (_printheadVppCh1 == value) return;
                _printheadVppCh1 = value;
                NotifyPropertyChanged("", "PrintheadVppCh1");
            }
        }
        public float PrintheadVppCh2
        {
            get { return _printheadVppCh2; }
            set
            {
                if (_printheadVppCh2 == value) return;
                _printheadVppCh2 = value;
                NotifyPropertyChanged("", "PrintheadVppCh2");
            }
        }

        public float PrintheadVppCh3
        {
            get { return _printheadVppCh3; }
            set
            {
                if (_printheadVppCh3 == value) return;
                _printheadVppCh3 = value;
                NotifyPropertyChanged("", "PrintheadVppCh3");
            }
        }

        public float PrintheadVppCh4
        {
            get { return _printheadVppCh4; }
            set
            {
                if (_printheadVppCh4 == value) return;
                _printheadVppCh4 = value;
                NotifyPropertyChanged("", "PrintheadVppCh4");
            }
        }

        public float PrintheadVppCh5
        {
            get { return _printheadVppCh5; }
            set
            {
                if (_printheadVppCh5 == value) return;
                _printheadVppCh5 = value;
                NotifyPropertyChanged("", "PrintheadVppCh5");
            }
        }

        public float PrintheadDropWeightCh0
        {
            get { return _printheadDropWeightCh0; }
            set
            {
                if (_printheadDropWeightCh0 == value) return;
                _printheadDropWeightCh0 = value;
                NotifyPropertyChanged("", "PrintheadDropWeightCh0");
            }
        }

        public float PrintheadDropWeightCh1
        {
            get { return _printheadDropWeightCh1; }
            set
            {
                if (_printheadDropWeightCh1 == value) return;
                _printheadDropWeightCh1 = value;
                NotifyPropertyChanged("", "PrintheadDropWeightCh1");
            }
        }

        public float PrintheadDropWeightCh2
        {
            get { return _printheadDropWeightCh2; }
            set
            {
                if (_printheadDropWeightCh2 == value) return;
                _printheadDropWeightCh2 = value;
                NotifyPropertyChanged("", "PrintheadDropWeightCh2");
            }
        }

        public float PrintheadDropWeightCh3
        {
            get { return _printheadDropWeightCh3; }
            set
            {
                if (_printheadDropWeightCh3 == value) return;
                _printheadDropWeightCh3 = value;
                NotifyPropertyChanged("", "PrintheadDropWeightCh3");
            }
        }

        public float PrintheadDropWeightCh4
        {
            get { return _printheadDropWeightCh4; }
            set
            {
                if (_printheadDropWeightCh4 == value) return;
                _printheadDropWeightCh4 = value;
                NotifyPropertyChanged("", "PrintheadDropWeightCh4");
            }
        }

        public float PrintheadDropWeightCh5
        {
            get { return _printheadDropWeightCh5; }
            set
            {
                if (_printheadDropWeightCh5 == value) return;
                _printheadDropWeightCh5 = value;
                NotifyPropertyChanged("", "PrintheadDropWeightCh5");
            }
        }

        /// <summary>
        /// Has the view model been modified
        /// </summary>
        public bool HasChanges
        {
            get
            {

                // Computed on every read rather than cached, so it follows both edits and the
                // adapter's current channel count.
                return CheckChangesAccordingMachineConfiguration();
            }
        }
        #region push machine parameters domination
        public float[] PrintHeadVppArr { get; set; }
        public float[] PrintheadDropWeightArr { get; set; }
        public float MinPrintHeadVppValue { get; set; }
        public float MaxPrintHeadVppValue { get; set; }

        #endregion push machine parameters domination

        /// <summary>
        /// Save the values from the view model to the model
        /// </summary>
        public void Save()
        {
            // Channels 0 to 3 are written unconditionally, so both model arrays need at least four
            // entries; six-channel mode needs six.
            _calibrationData.Name = Name;
            // Channel n's field goes to index n of the matching array.
            _calibrationData.PrintHeadVppArr[0] = PrintheadVppCh0;
            _calibrationData.PrintHeadVppArr[1] = PrintheadVppCh1;
            _calibrationData.PrintHeadVppArr[2] = PrintheadVppCh2;
            _calibrationData.PrintHeadVppArr[3] = PrintheadVppCh3;
            _calibrationData.PrintheadDropWeightArr[0] = PrintheadDropWeightCh0;
            _calibrationData.PrintheadDropWeightArr[1] = PrintheadDropWeightCh1;
            _calibrationData.PrintheadDropWeightArr[2] = PrintheadDropWeightCh2;
            _calibrationData.PrintheadDropWeightArr[3] = PrintheadDropWeightCh3;

            // For any other count, edits to channels 4 and 5 stay in this view model only and are
            // not written to the model.
            if (_machineConfigurationAdapter.NumberOfChannels == MAX_CHANNELS_NUM) // 4 = legacy
            {
                _calibrationData.PrintHeadVppArr[4] = PrintheadVppCh4;
                _calibrationData.PrintHeadVppArr[5] = PrintheadVppCh5;
                _calibrationData.PrintheadDropWeightArr[4] = PrintheadDropWeightCh4;
                _calibrationData.PrintheadDropWeightArr[5] = PrintheadDropWeightCh5;
            }
        }

        /// <summary>
        /// Cancel the changes in these view model
        /// </summary>
        public void Cancel()
        {
            
            Name = _calibrationData.Name;
            // Channels 0 to 3 are read unconditionally. A model array with fewer than four entries
            // throws IndexOutOfRangeException here, and so also from the constructor.
            PrintheadVppCh0 = _calibrationData.PrintHeadVppArr[0];
            PrintheadVppCh1 = _calibrationData.PrintHeadVppArr[1];
            PrintheadVppCh2 = _calibrationData.PrintHeadVppArr[2];
            PrintheadVppCh3 = _calibrationData.PrintHeadVppArr[3];
            // Indexes 4 and 5 are read only in six-channel mode, so a four-entry array is never
            // read past index 3. For example, NumberOfChannels 4 sets both the channel 4 and
            // channel 5 Vpp to DefaultPrintHeadVpp.
            PrintheadVppCh4 = (_machineConfigurationAdapter.NumberOfChannels == MAX_CHANNELS_NUM)
                ? _calibrationData.PrintHeadVppArr[4]
                : _machineConfigurationAdapter.DefaultPrintHeadVpp;//legacy mode

            PrintheadVppCh5 = (_machineConfigurationAdapter.NumberOfChannels == MAX_CHANNELS_NUM)
                ? _calibrationData.PrintHeadVppArr[5]
                : _machineConfigurationAdapter.DefaultPrintHeadVpp;//legacy mode

            PrintheadDropWeightCh0 = _calibrationData.PrintheadDropWeightArr[0];
            PrintheadDropWeightCh1 = _calibrationData.PrintheadDropWeightArr[1];
            PrintheadDropWeightCh2 = _calibrationData.PrintheadDropWeightArr[2];
            PrintheadDropWeightCh3 = _calibrationData.PrintheadDropWeightArr[3];

            // Same rule for drop weight, with DefaultDropWeight as the filler.
            PrintheadDropWeightCh4 = (_machineConfigurationAdapter.NumberOfChannels == MAX_CHANNELS_NUM)
                ? _calibrationData.PrintheadDropWeightArr[4]
                : _machineConfigurationAdapter.DefaultDropWeight;//legacy mode

            PrintheadDropWeightCh5 = (_machineConfigurationAdapter.NumberOfChannels == MAX_CHANNELS_NUM)
                ? _calibrationData.PrintheadDropWeightArr[5]
                : _machineConfigurationAdapter.DefaultDropWeight;//legacy mode
          
        }

        /// <summary>
        /// Returns the edited value of a channel, not the model's. Any index outside 0 to 5, such
        /// as -1 or 6, gives 0 instead of throwing. The channel count is not consulted, so
        /// GetVpp(4) on a four-channel machine gives the default filled in by Cancel unless it has
        /// been edited since.
        /// </summary>
        public float GetVpp(int ch)
        {
            switch (ch)
            {
                case 0:
                    return PrintheadVppCh0;
                case 1:
                    return PrintheadVppCh1;
                case 2:
                    return PrintheadVppCh2;
                case 3:
                    return PrintheadVppCh3;
                case 4:
                    return PrintheadVppCh4;
                case 5:
                    return PrintheadVppCh5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Same mapping for drop weights, with 0 for indexes outside 0 to 5.
        /// </summary>
        public float GetDropWeight(int ch)
        {
            switch (ch)
            {
                case 0:
                    return PrintheadDropWeightCh0;
                case 1:
                    return PrintheadDropWeightCh1;
                case 2:
                    return PrintheadDropWeightCh2;
                case 3:
                    return PrintheadDropWeightCh3;
                case 4:
                    return PrintheadDropWeightCh4;
                case 5:
                    return PrintheadDropWeightCh5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Name compares by string value. Floats use Equals, which, unlike ==, treats NaN as equal
        /// to NaN, so a NaN in both places counts as no change. For channels 4 and 5 the
        /// conditional yields false unless the count is six, so with four channels, changing only
        /// PrintheadVppCh4 leaves the result false.
        /// </summary>
        private bool CheckChangesAccordingMachineConfiguration()
        {
            bool result =
                (Name != _calibrationData.Name)
                || !(PrintheadVppCh0.Equals(_calibrationData.PrintHeadVppArr[0]))
                || !(PrintheadVppCh1.Equals(_calibrationData.PrintHeadVppArr[1]))
                || !(PrintheadVppCh2.Equals(_calibrationData.PrintHeadVppArr[2]))
                || !(PrintheadVppCh3.Equals(_calibrationData.PrintHeadVppArr[3]))
                || ((_machineConfigurationAdapter.NumberOfChannels != MAX_CHANNELS_NUM) ? false : !(PrintheadVppCh4.Equals(_calibrationData.PrintHeadVppArr[4])))
                || ((_machineConfigurationAdapter.NumberOfChannels != MAX_CHANNELS_NUM) ? false : !(PrintheadVppCh5.Equals(_calibrationData.PrintHeadVppArr[5])))
                || !(PrintheadDropWeightCh0.Equals(_calibrationData.PrintheadDropWeightArr[0]))
                || !(PrintheadDropWeightCh1.Equals(_calibrationData.PrintheadDropWeightArr[1]))
                || !(PrintheadDropWeightCh2.Equals(_calibrationData.PrintheadDropWeightArr[2]))
                || !(PrintheadDropWeightCh3.Equals(_calibrationData.PrintheadDropWeightArr[3]))
                || ((_machineConfigurationAdapter.NumberOfChannels != MAX_CHANNELS_NUM) ? false : !(PrintheadDropWeightCh4.Equals(_calibrationData.PrintheadDropWeightArr[4])))
                || ((_machineConfigurationAdapter.NumberOfChannels != MAX_CHANNELS_NUM) ? false : !(PrintheadDropWeightCh5.Equals(_calibrationData.PrintheadDropWeightArr[5])));

            return result;
        }

    }
}
