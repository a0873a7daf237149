/*
 * Presents the material table for editing. Loaded fetches materials from the parameter domination
 * adapter and wraps each in a row view model made by the factory, and edits stay in those rows.
 * Save pushes every row back in one adapter call, then asks the material manager adapter to update
 * compatible materials. Two flags record unsaved additions and deletions, because HasChanges only
 * compares each row with its own model and so sees neither a new row nor a removed one. CanSave
 * combines the flags with HasChanges, while Save and Cancel clear them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Cyclone.UserInterface.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Common.Services.Models;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    public class MaterialTableViewModel : SaveableViewModelBase, IMaterialTableViewModel
    {
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IParameterDominationAdapter _parameterDominationAdapter;
        private readonly IMaterialManagerAdapter _materialManagerAdapter;
        private bool _deleted;
        private bool _added;

        /// <summary>
        /// The adapters come from InterfaceRepository rather than from parameters. A missing
        /// registration throws here, so later members use them without null checks. The list starts
        /// empty and stays so until Loaded runs.
        /// </summary>
        public MaterialTableViewModel(IViewModelFactory viewModelFactory):base("MaterialTableViewModel")
        {
            if (viewModelFactory == null)
                throw new ArgumentException("viewModelFactory");
            _parameterDominationAdapter = InterfaceRepository.Get<IParameterDominationAdapter>();
            if (_parameterDominationAdapter == null)
                throw new NullReferenceException("_parameterDominationAdapter");
            _materialManagerAdapter = InterfaceRepository.Get<IMaterialManagerAdapter>();
            if (_materialManagerAdapter == null)
                throw new NullReferenceException("_materialManagerAdapter");
            _deleted = false;
            _added = false;
            Name = "Material Table";
            _viewModelFactory = viewModelFactory;
            MaterialDataList = new ObservableCollection<IMaterialDataViewModel>();
        }

        public string Name { get; }

        public ObservableCollection<IMaterialDataViewModel> MaterialDataList { get; set; }

        private IMaterialDataViewModel _selectedMaterial;
        public IMaterialDataViewModel SelectedMaterial
        {
            get { return _selectedMaterial; }
            set
            {
                // Reference comparison, so selecting the same row object again raises no
                // notification.
                if (_selectedMaterial == value)
                    return;
                _selectedMaterial = value;
                NotifyPropertyChanged(string.Empty);
            }
        }


        public override void Save()
        {
            foreach (var viewModel in MaterialDataList)
            {
                viewModel.Save();
            }
            // Each row's Save runs first so its model holds the edited values. The models, not the
            // row view models, are then sent together in one array that includes unchanged and
            // newly added rows.
            _parameterDominationAdapter.AddUpdateMaterial(MaterialDataList.Select(viewModel => viewModel.MaterialData).ToArray());
            _materialManagerAdapter.UpdateCompatibleMaterials();
            CurrentCellChanged();
            // The flags are cleared only after both adapter calls return; if either throws, they
            // stay set and CanSave remains true.
            _added = false;
            _deleted = false;
        }

        public override void Cancel()
        {
            foreach (var viewModel in MaterialDataList)
            {
                viewModel.Cancel();
            }
            // Added materials are dropped by reloading the table.
            if (_added) Loaded();
            CurrentCellChanged();
            // Cancel does not undo deletions. A removed material stays removed, but with both
            // flags cleared, Save is no longer enabled by them.
            _added = false;
            _deleted = false;
        }

        public override void Add()
        {
            // Default values for a new row. It exists only in this list and its own model until
            // Save sends it to the adapter.
            MaterialData newMaterial = new MaterialData
            {
                UserFriendlyName = "New Material",
                LicenseName = "LicenseName",
                MaterialId = 0,
                SupportGridPriority = 0,
                GelMatrixMRWMixRank = 0,
                UsageGroup = 0,
                Family = 0,
                CureFactor = 1.0f,
                IsSupport = false,
                IsWssCarpet = false,
                Density = 1.0f,
                WetHowDensity = 1.0f,
                VppOffset = 1.0f,
                SchemaVersion = 1.0f,
                CartridgeLevelSenseMaterialSlope = 1.0f,
                CartridgeLevelSenseMaterialOffset = 0.0f,
                CartridgeEmptyThreshold = 1.953125f,
                IsFlexMaterial = false,
                IsToughMaterial = false,
                IsBioCompatible = false,
                FilterCounterFactor = 1.0f,
                PartialMrwWeightGrIfHowNeeded = -1
            };
            // Needed because the new row's HasChanges compares it with its own model and is false,
            // so without this flag CanSave would not report the addition.
            _added = true;
            MaterialDataList.Add(_viewModelFactory.CreateMaterialDataViewModel(newMaterial));
            NotifyPropertyChanged("MaterialDataList","Add");
            SelectedMaterial = MaterialDataList.LastOrDefault();
        }

        public override void Delete()
        {
            if (_selectedMaterial != null)
            {
                // The machine deletes the material by its stored display name right away, before
                // any Save. If two materials share a name, what gets deleted depends on the adapter.
                _parameterDominationAdapter.DeleteMaterial(_selectedMaterial.MaterialData.UserFriendlyName);
                MaterialDataList.Remove(_selectedMaterial);
                // Moves the selection to the first remaining row, or to null when the list is now
                // empty.
                SelectedMaterial = MaterialDataList.FirstOrDefault();
                _deleted = true;
            }
        }

        public override bool CanSave(object o)
        {
            // The parameter is ignored. Example: after Delete with no other edits, _deleted makes
            // this true even though HasChanges is false.
            return (_added || _deleted) ? true : HasChanges;
        }

        public override bool CanDelete(object o)
        {
            // Always allows the command; Delete itself does nothing when no row is selected.
            return true;
        }

        public override bool HasChanges
        {
            get
            {
                // Returns at the first row with changes; an empty list yields false.
                foreach (var viewModel in MaterialDataList)
                    if (viewModel.HasChanges)
                        return true;

                return false;
            }
        }

        public override void Loaded()
        {
            // Clearing first means a null result from GetMaterials leaves an empty table, and the
            // early return then skips the notification and CurrentCellChanged.
            MaterialDataList.Clear();

            var materialDatas = _parameterDominationAdapter.GetMaterials();
            if (materialDatas == null)
                return;

            foreach (var materialData in materialDatas)
            {
                var materialDataViewModel = _viewModelFactory.CreateMaterialDataViewModel(materialData);
                MaterialDataList.Add(materialDataViewModel);
                // Each loaded row forwards its property changes to CurrentCellChanged through
                // OnPropertyChanged.
                materialDataViewModel.PropertyChanged += OnPropertyChanged;
            }
            NotifyPropertyChanged("MaterialDataList", "Loaded");
            CurrentCellChanged();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CurrentCellChanged();
        }
    }
}
