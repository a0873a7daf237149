/*
 * Edits the mode/material table as a list of row view models, each wrapping one mode/material
 * record fetched from the parameter domination adapter. Loaded first fetches the lookup lists
 * (materials, print modes, waveforms and in-job maintenance sequence names), then builds one row
 * per stored record and hands the same lookup lists to every row. Save asks each row to write its
 * edits back and sends the whole set to the adapter, while Delete removes a record through the
 * adapter at once. The _added and _deleted flags let CanSave offer a save even when no remaining
 * row reports a change.
 */
namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Common.Business;
    using Common.Business.Interfaces.Configuration.Operation;
    using Common.Business.Interfaces.Operation;
    using Common.CommandClient.Interfaces;
    using Common.Services.Interfaces;
    using Common.Services.Models;
    using Common.Utilities;
    using global::Cyclone.UserInterface.Interfaces.Factories;
    using global::Cyclone.UserInterface.Interfaces.ParameterDomination;

    public class ModeMaterialTableViewModel : SaveableViewModelBase, IModeMaterialTableViewModel
    {
        private readonly IMaintenanceSequencesAdapter _maintenanceSequencesAdapter;
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IParameterDominationAdapter _parameterDominationAdapter;
        /// <summary>
        /// Set by Add and Delete and cleared by Save and Cancel; either one makes CanSave true
        /// regardless of row edits.
        /// </summary>
        private bool _deleted;
        private bool _added;
        private IModeMaterialDataViewModel _selectedModeMaterial;

        // lists for getting other objects
        private IList<IMaterialData> _materialDataList;
        private IList<IPrintModeData> _printModeDataList;
        private IList<IWaveformData> _waveformDataList;
        /// <summary>
        /// Holds the names of maintenance sequences whose type is InJobMaintenance, refilled by
        /// GetIjmNames on each LoadMaterials.
        /// </summary>
        private IList<string> _IjmaintenenceNameList;

        /// <summary>
        /// Throws if no parameter domination or maintenance sequences adapter is registered, so
        /// both are available to every method afterwards. No data is fetched here, so the table
        /// stays empty until Loaded runs.
        /// </summary>
        public ModeMaterialTableViewModel(IViewModelFactory viewModelFactory)
            : base("ModeMaterialTableViewModel")
        {
            if (viewModelFactory == null)
            {
                throw new ArgumentNullException("viewModelFactory");
            }

            _parameterDominationAdapter = InterfaceRepository.Get<IParameterDominationAdapter>();
            if (_parameterDominationAdapter == null)
            {
                throw new NullReferenceException("_parameterDominationAdapter");
            }

            _maintenanceSequencesAdapter = InterfaceRepository.Get<IMaintenanceSequencesAdapter>();
            if (_maintenanceSequencesAdapter == null)
            {
                throw new NullReferenceException("_maintenanceSequencesAdapter");
            }

            Name = "Mode/Material Table";
            _viewModelFactory = viewModelFactory;
            ModeMaterialDataList = new ObservableCollection<IModeMaterialDataViewModel>();
        }

        public string Name { get; }

        public ObservableCollection<IModeMaterialDataViewModel> ModeMaterialDataList { get; set; }

        public IModeMaterialDataViewModel SelectedModeMaterial
        {
            get
            {
                return _selectedModeMaterial;
            }

            set
            {
                if (_selectedModeMaterial != value)
                {
                    _selectedModeMaterial = value;
                    NotifyPropertyChanged(string.Empty, "SelectedModeMaterial");
                }
            }
        }

        public override void Save()
        {
            // need to save the whole list so the id field will be updated
            foreach (var viewModel in ModeMaterialDataList)
            {
                // Each row first copies its edited values into its ModeMaterialData, so the array
                // built below carries the edits.
                viewModel.Save();
            }

            _parameterDominationAdapter.AddUpdateModeMaterial(this.ModeMaterialDataList.Select(viewModel => viewModel.ModeMaterialData).ToArray(), true);
            CurrentCellChanged();
            // Clearing the flags after the adapter call leaves CanSave depending only on row
            // edits.
            _added = false;
            _deleted = false;
        }

        /// <summary>
        /// Cancel restores the values of rows still in the list and drops added rows by reloading
        /// the table, but rows already deleted through the adapter stay removed.
        /// </summary>
        public override void Cancel()
        {
            foreach (var viewModel in ModeMaterialDataList)
            {
                viewModel.Cancel();
            }

            // Only Loaded rebuilds the list from the adapter, which is what drops the rows Add
            // appended; when nothing was added, the per-row Cancel above is enough.
            if (_added) Loaded();
            CurrentCellChanged();
            _added = false;
            _deleted = false;
        }

        public override void Add()
        {
            // Creates a new ModeMaterialData object with default values and adds it to the list
            var modeMaterial = new ModeMaterialData
            {
       
                VppScaleFactor = 1f,
                TargetDropWeightForHow = 1f,
                TargetDropWeightForWetHow = 1f,
                MaintSequenceName = "Standard Purge",
                MaintSequenceInterval = TimeSpan.FromMinutes(30),
                RollerSpeed = 1f,
                UvIntensityFactor = 1f,
                ModelCoolingFanDutyCycleFactor = 1f,
                BuildChamberFanDutyCycleFactor = 1f,
                PrintblockMillidegC = 70000,
                PrintheadChannelMillidegC = 70000,
                ModelFanDuty1Swath = 40,
                ModelFanDuty2Swath = 20,
                ModelFanDuty3Swath = 20,
                BuildMinFanDuty = 20,
                PWMCh1 = 25,
                PWMCh2 = 25,
                PWMCh3 = 25,
                PWMCh4 = 25,
                PWMCh5 = 25
            };

            _added = true;

            // The row gets the lookup lists cached by the last Loaded; before any Loaded they are
            // still null.
            ModeMaterialDataList.Add(_viewModelFactory.CreateModeMaterialDataViewModel(modeMaterial, _materialDataList, _printModeDataList, _waveformDataList, _IjmaintenenceNameList));
            NotifyPropertyChanged("ModeMaterialDataList", "Add");
            // Selects the newly appended row.
            SelectedModeMaterial = ModeMaterialDataList.LastOrDefault();
        }

        public override void Delete()
        {
            // With no selection nothing happens. The record is deleted from the store by its Id
            // before any Save, and _deleted keeps CanSave true afterwards.
            if (_selectedModeMaterial != null)
            {
                SelectedModeMaterial = _selectedModeMaterial;
                _parameterDominationAdapter.DeleteModeMaterial(_selectedModeMaterial.ModeMaterialData.Id);
                ModeMaterialDataList.Remove(_selectedModeMaterial);
                _deleted = true;
            }
        }

        public override bool CanSave(object o)
        {
            // A deletion leaves no row behind to report a change, so the flags are checked before
            // the rows.
            return (_added || _deleted) ? true : HasChanges;
        }

        public override bool CanDelete(object o)
        {
            return true;
        }

        public override bool HasChanges
        {
            get
            {
                // Returns true at the first row that reports changes; an empty list gives false.
                foreach (var viewModel in ModeMaterialDataList)
                {
                    if (viewModel.HasChanges)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public override void Loaded()
        {
            //load material data first to be use in the table
            LoadMaterials();

            ModeMaterialDataList.Clear();
            var list = _parameterDominationAdapter.GetModeMaterials();
            // If the adapter returns null, the table is left empty and CurrentCellChanged is not
            // raised.
            if (list == null)
            {
                return;
            }

            foreach (var modeMaterialData in list)
            {
                var viewModel = _viewModelFactory.CreateModeMaterialDataViewModel(modeMaterialData, _materialDataList, _printModeDataList, _waveformDataList, _IjmaintenenceNameList);

                ModeMaterialDataList.Add(viewModel);
                // Subscribing each loaded row makes any edit in it call CurrentCellChanged through
                // OnPropertyChanged.
                viewModel.PropertyChanged += OnPropertyChanged;
            }

            CurrentCellChanged();
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            CurrentCellChanged();
        }

        private IList<string> GetIjmNames()
        {
            // Keeps only sequences of type InJobMaintenance, in the adapter's order; a null
            // configuration list yields an empty list. For example, sequences A (InJobMaintenance)
            // and B (another type) give just ["A"].
            var ijMaintenenceNameList = new List<string>();

            IList<IOperationSequenceConfiguration> doOperationSequenceConfigurations = _maintenanceSequencesAdapter.OperationSequenceConfigurations;

            if (doOperationSequenceConfigurations != null)
            {
                foreach (IOperationSequenceConfiguration doOperationSequenceConfiguration in doOperationSequenceConfigurations)
                {
                    if (doOperationSequenceConfiguration.SequenceType == OperationSequenceType.InJobMaintenance)
                    {
                        ijMaintenenceNameList.Add(doOperationSequenceConfiguration.Name);
                    }
                }
            }

            return ijMaintenenceNameList;
        }

        private void LoadMaterials()
        {
            // Replaces all four cached lookup lists on each call; Add and Loaded pass whatever is
            // cached at that moment.
            _materialDataList = _parameterDominationAdapter.GetMaterials();
            _printModeDataList = _parameterDominationAdapter.GetPrintModes();
            _waveformDataList = _parameterDominationAdapter.GetWaveforms();

            // op seq configs
            _IjmaintenenceNameList = GetIjmNames();
        }
    }
}
