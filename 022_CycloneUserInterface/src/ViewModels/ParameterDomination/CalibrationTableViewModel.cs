/*
 * Shows the calibration records from the parameter manager adapter as an editable table whose rows
 * can be added, deleted, saved or reverted. Loaded rebuilds the rows from GetCalibrations through
 * the factory and listens to each row's change notifications. Add appends a record not yet sent to
 * the adapter and sets _added, and Delete removes the selected row and sets _deleted; both flags
 * keep CanSave true until Save or Cancel resets them. Save has each row write its fields into its
 * model and then sends that model to AddUpdateCalibration, while Cancel reverts each row.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Common.Utilities;
using System;
using Common.Services;
using Common.Services.Models;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    /// <summary>
    /// View model for the calibration data table
    /// </summary>
    public class CalibrationTableViewModel : SaveableViewModelBase, ICalibrationTableViewModel
    {
        private readonly IViewModelFactory _viewModelFactory;// The factory
        /// <summary>
        /// Both flags record list edits that HasChanges cannot see, since HasChanges only looks at
        /// rows still in the list.
        /// </summary>
        private bool _deleted;
        private bool _added;
        private ICalibrationDataViewModel _selectedCalibration;
        private readonly IParameterManagerAdapter _parameterManagerAdapter;
        private readonly IMachineConfigurationAdapter _machineConfigurationAdapter;

        /// <summary>
        /// Constructor
        /// </summary>
        public CalibrationTableViewModel(IViewModelFactory viewModelFactory)
            : base("CalibrationTableViewModel")
        {
            if (viewModelFactory == null) throw new System.ArgumentException("viewModelFactory");

            // Both adapters come from InterfaceRepository, and construction ends in
            // NullReferenceException if either is not registered.
            _parameterManagerAdapter = InterfaceRepository.Get<IParameterManagerAdapter>();
            if (_parameterManagerAdapter == null) throw new System.NullReferenceException("_parameterManagerAdapter");
            _machineConfigurationAdapter = InterfaceRepository.Get<IMachineConfigurationAdapter>();
            if (_machineConfigurationAdapter == null) throw new System.NullReferenceException("_machineConfigurationAdapter");

            _deleted = false;
            _added = false;
            Name = "Calibration Table";
            _viewModelFactory = viewModelFactory;
            CalibrationDataList = new ObservableCollection<ICalibrationDataViewModel>();
        }

        /// <summary>
        /// The tab name
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The list of calibration data to show on screen
        /// </summary>
        public ObservableCollection<ICalibrationDataViewModel> CalibrationDataList { get; set; }

        public ICalibrationDataViewModel SelectedCalibration
        {
            get { return _selectedCalibration; }
            set
            {
                {
                    // Reference comparison, so selecting the same row again raises no
                    // notification.
                    if (_selectedCalibration == value) return;
                    _selectedCalibration = value;
                    NotifyPropertyChanged("", "SelectedCalibration");
                }
            }
        }

        /// <summary>
        /// Edit the model with our changes
        /// </summary>
        public override void Save()
        {
            foreach (ICalibrationDataViewModel calibrationDataViewModel in CalibrationDataList)
            {
                // The row's Save runs first so that AddUpdateCalibration receives the edited
                // values. Every row is sent, changed or not.
                calibrationDataViewModel.Save();
                _parameterManagerAdapter.AddUpdateCalibration(calibrationDataViewModel.CalibrationData, true);
            }

            CurrentCellChanged();

            // Reset only after every row has been sent, so an exception partway through leaves
            // both flags, and with them CanSave, unchanged.
            _added = false;
            _deleted = false;
        }

        /// <summary>
        /// Cancel any changes we made
        /// </summary>
        public override void Cancel()
        {
            foreach (ICalibrationDataViewModel calibrationDataViewModel in CalibrationDataList)
            {
                calibrationDataViewModel.Cancel();
            }

            // Rows added since the last load or save are dropped by reloading the table.
            if (_added) Loaded();

            CurrentCellChanged();

            _added = false;
            _deleted = false;
        }

        /// <summary>
        /// Add a calibration data
        /// </summary>
        public override void Add()
        {
            
           // Sized from the adapter's current channel count, and each of those channels starts
           // with Vpp 26 and drop weight 35. For example, with four channels, array indexes 0 to 3
           // are set.
           CalibrationData calibrationData = new CalibrationData(_machineConfigurationAdapter.NumberOfChannels)
           {
               Name = "NewCalibrationData"
           };

           for (int channel = 0; channel < _machineConfigurationAdapter.NumberOfChannels; channel++)
           {
               calibrationData.PrintHeadVppArr[channel] = 26;
               calibrationData.PrintheadDropWeightArr[channel] = 35;
           }

            // Rows are compared only with their own models, so a fresh row need not count as a
            // change; this flag is what enables Save and the reload in Cancel.
            _added = true;
            CalibrationDataList.Add(_viewModelFactory.CreateCalibrationDataViewModel(calibrationData));
            NotifyPropertyChanged("CalibrationDataList", "Add");

            // Select the new calibration data
            SelectedCalibration = CalibrationDataList.LastOrDefault();
        }

        /// <summary>
        /// Delete a calibration data
        /// </summary>
        public override void Delete()
        {
            // With no row selected, nothing is removed and _deleted is left as it was.
            if (_selectedCalibration != null)
            {
                // The deletion is sent to the parameter manager right away, by its stored name,
                // before Save; Cancel does not restore the row.
                _parameterManagerAdapter.DeleteCalibration(_selectedCalibration.CalibrationData.Name, true);
                CalibrationDataList.Remove(_selectedCalibration);
                _deleted = true;
            }
        }

        public override bool CanSave(object o)
        {
            // For example, after a Delete with no edits, _deleted alone makes this true.
            return _added || _deleted || HasChanges;
        }

        public override bool CanDelete(object o)
        {
            return true;
        }

        public override bool HasChanges
        {
            get
            {
                // Returns at the first changed row, and an empty list gives false.
                foreach (ICalibrationDataViewModel calibrationDataViewModel in CalibrationDataList)
                {
                    if (calibrationDataViewModel.HasChanges)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public override void Loaded()
        {
            // Clearing first makes a repeated Loaded replace the rows instead of appending
            // duplicates.
            CalibrationDataList.Clear();

            var tempList = _parameterManagerAdapter.GetCalibrations();
            // A null result leaves the table empty and skips both the Loaded notification and
            // CurrentCellChanged.
            if (tempList == null) return;

            foreach (var calibrationData in tempList)
            {
                var calibrationDataViewModel = _viewModelFactory.CreateCalibrationDataViewModel(calibrationData);
                CalibrationDataList.Add(calibrationDataViewModel);
                calibrationDataViewModel.PropertyChanged += OnPropertyChanged;
            }

            NotifyPropertyChanged("CalibrationDataList", "Loaded");

            CurrentCellChanged();
        }

        /// <summary>
        /// Ignores which row and property changed, so every row edit leads to CurrentCellChanged.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            CurrentCellChanged();
        }
    }
}
