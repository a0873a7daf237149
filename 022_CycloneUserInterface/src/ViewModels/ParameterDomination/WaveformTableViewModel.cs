using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Common.CommandClient.Interfaces;
using Common.Services.Interfaces;
using Common.Services.Models;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.ParameterDomination;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    /// <summary>
    /// Waveform collection view model
    /// </summary>
    public class WaveformTableViewModel : SaveableViewModelBase, IWaveformTableViewModel
    {
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IParameterDominationAdapter _parameterDominationAdapter;

        /// <summary>
        /// Adding or deleting rows changes the table without changing any row's fields, so these
        /// flags let CanSave allow saving those edits.
        /// </summary>
        private bool _deleted;
        private bool _added;

        private IWaveformDataViewModel _selectedWaveform;
        private IList<ICalibrationData> _calibrationDataList;

        /// <summary>
        /// Default constructor
        /// </summary>
        public WaveformTableViewModel(IViewModelFactory viewModelFactory)
            : base(nameof(WaveformTableViewModel))
        {
            if (viewModelFactory == null) throw new ArgumentNullException(nameof(viewModelFactory));

            // The adapter comes from the global repository rather than the constructor, so a
            // missing registration fails here, at construction.
            _parameterDominationAdapter = InterfaceRepository.Get<IParameterDominationAdapter>();
            if (_parameterDominationAdapter == null) throw new NullReferenceException(nameof(_parameterDominationAdapter));

            _deleted = false;
            _added = false;

            Name = "Waveform Table";
            _viewModelFactory = viewModelFactory;

            WaveformDataList = new ObservableCollection<IWaveformDataViewModel>();
        }

        /// <summary>
        /// Return the view name
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Return the waveform collection
        /// </summary>
        public ObservableCollection<IWaveformDataViewModel> WaveformDataList { get; set; }

        /// <summary>
        /// Return, or set, the selected waveform
        /// </summary>
        public IWaveformDataViewModel SelectedWaveform
        {
            get { return _selectedWaveform; }
            set
            {
                if (_selectedWaveform == value) { return; }
                _selectedWaveform = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Save changes;
        /// Required by SaveableViewModelBase
        /// </summary>
        public override void Save()
        {
            foreach (var viewModel in WaveformDataList)
            {
                // Each row first copies its edits into its record, so the array sent to the
                // adapter holds the edited values.
                viewModel.Save();
            }
            // Every waveform in the table is sent in one call, not only the changed ones.
            _parameterDominationAdapter.AddUpdateWaveform(WaveformDataList.Select(viewModel => viewModel.WaveformData).ToArray(), true);
            // Raised after the records are updated so the command state is read again with no
            // pending changes.
            CurrentCellChanged();

            _added = false;
            _deleted = false;
        }

        /// <summary>
        /// Discard any changes
        /// Required by SaveableViewModelBase
        /// </summary>
        public override void Cancel()
        {
            foreach (var viewModel in WaveformDataList)
            {
                viewModel.Cancel();
            }
            // Rows added since the last load or save are dropped by reloading the table.
            if (_added) Loaded();
            CurrentCellChanged();

            _added = false;
            _deleted = false;
        }

        /// <summary>
        /// Add new waveform
        /// </summary>
        public override void Add()
        {
            // Starting values for a new row; it is sent to the adapter only on Save.
            var waveformData = new WaveformData
            {
                Name = "NewWaveformData",
                Delay1TenNs = 0,
                Dwell1TenNs = 450,
                Fall1TenNs = 670,
                Hin2TenNs = 0,
                Min2TenNs = 0,
                NumPulses = 1,
                StatesDelayTenNs = 18,
                Width2TenNs = 0,
                DropWeight = 35
            };

            _added = true;

            // Rows created here are not subscribed to PropertyChanged, unlike rows from Loaded, so
            // editing them does not call CurrentCellChanged.
            WaveformDataList.Add(_viewModelFactory.CreateWaveformDataViewModel(waveformData, _calibrationDataList));
            NotifyPropertyChanged("WaveformDataList", "Add");
            SelectedWaveform = WaveformDataList.LastOrDefault();
        }

        /// <summary>
        /// Delete currently selected waveform
        /// </summary>
        public override void Delete()
        {
            if (_selectedWaveform == null)
            {
                return;
            }

            // The adapter is called at once, before Save, with the stored name; Cancel does not
            // bring the row back.
            _parameterDominationAdapter.DeleteWaveform(_selectedWaveform.WaveformData.Name);
            WaveformDataList.Remove(_selectedWaveform);

            _deleted = true;
        }

        /// <summary>
        /// Verify it is okay to save the waveforms to the database
        /// Required by SaveableViewModelBase
        /// </summary>
        public override bool CanSave(object o)
        {
            // The parameter is not used; the answer depends only on the table state.
            return _added || _deleted || HasChanges;
        }

        /// <summary>
        /// Verify it is okay to delete a currently selected waveform from the database
        /// Required by SaveableViewModelBase
        /// </summary>
        public override bool CanDelete(object o)
        {
            return true;
        }

        /// <summary>
        /// Verify whether or not there are any changes made;
        /// Required by SaveableViewModelBase
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                // Stops at the first row with changes; an empty table reports none.
                foreach (var viewModel in WaveformDataList)
                {
                    if (viewModel.HasChanges)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Retrieve all known waveforms
        /// </summary>
        public override void Loaded()
        {
            // Calibrations are loaded first so every row built below receives the current list.
            LoadCalibrations();
            // Old rows are dropped without unsubscribing their PropertyChanged handlers.
            WaveformDataList.Clear();
            IWaveformData[] waveformDataList = _parameterDominationAdapter.GetWaveforms();
            // A null result leaves the table empty and skips CurrentCellChanged.
            if (waveformDataList == null)
                return;

            foreach (var waveformData in waveformDataList)
            {
                var viewModel = _viewModelFactory.CreateWaveformDataViewModel(waveformData, _calibrationDataList);
                WaveformDataList.Add(viewModel);
                viewModel.PropertyChanged += OnPropertyChanged;
            }

            CurrentCellChanged();
        }

        /// <summary>
        /// Any property change on a loaded row refreshes the table's save and change state.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CurrentCellChanged();
        }

        private void LoadCalibrations()
        {
            _calibrationDataList = _parameterDominationAdapter.GetCalibrations();
        }
    }
}
