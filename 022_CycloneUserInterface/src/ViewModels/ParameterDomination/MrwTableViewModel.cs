/*
 * Edits the material replacement table as a full grid of material pairs. Loaded fetches all
 * materials and stored records, then creates one row for every ordered pair of materials,
 * including a material paired with itself. It uses the stored record when one exists and default
 * values otherwise. Reading HasChanges mirrors a changed CanShareHead onto the reverse pair before
 * reporting, Save sends every row to the adapter in one call, and Delete removes a record from the
 * store immediately.
 */
namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Common.CommandClient.Interfaces;
    using Common.Services.Interfaces;
    using Common.Services.Models;
    using Common.Utilities;
    using global::Cyclone.UserInterface.Interfaces.ParameterDomination;
    using global::Cyclone.UserInterface.Interfaces.Factories;


    public class MrwTableViewModel : SaveableViewModelBase, IMrwTableViewModel
    {
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IParameterDominationAdapter _parameterDominationAdapter;
        private IMrwDataViewModel _selectedMrwData;

        private IList<IMaterialData> _materialDataList;
        /// <summary>
        /// Stored records from the last fetch; Loaded matches grid cells against this list.
        /// </summary>
        private List<IMrwData> _mrwDataFromDb;


        public MrwTableViewModel(IViewModelFactory viewModelFactory)
            : base("MrwTableViewModel")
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

            Name = "Material Replacement Table";
            _viewModelFactory = viewModelFactory;
            MrwDataViewList = new ObservableCollection<IMrwDataViewModel>();

            // Data is fetched here already, so Add has material data before the first Loaded;
            // Loaded fetches again.
            LoadMrWAndMaterialData();
        }

        public string Name { get; }

        public ObservableCollection<IMrwDataViewModel> MrwDataViewList { get; set; }

        public IMrwDataViewModel SelectedMrwData
        {
            get
            {
                return _selectedMrwData;
            }

            set
            {
                if (_selectedMrwData != value)
                {
                    _selectedMrwData = value;
                    NotifyPropertyChanged(string.Empty, "SelectedMrwData");
                }
            }
        }

        public override void Save()
        {
            foreach (var viewModel in MrwDataViewList)
            {
                viewModel.Save();
            }

            // Every row's record is sent, so grid cells that had no stored record are written with
            // their default values too.
            _parameterDominationAdapter.AddUpdateMrw(this.MrwDataViewList.Select(viewModel => viewModel.MrwData).ToArray());
            CurrentCellChanged();
        }

        public override void Cancel()
        {
            // Only values are reverted; the list is not rebuilt, so rows added or deleted since
            // Loaded stay as they are.
            foreach (var viewModel in MrwDataViewList)
            {
                viewModel.Cancel();
            }

            CurrentCellChanged();
        }

        public override void Add()
        {
            // The new row uses fixed material ids and the same defaults that Loaded gives to pairs
            // without a stored record.
            var mrwData = new MrwData
            {
                MaterialToId = 870,
                MaterialFromId = 837, 
                TravelCount =-1, 
                CanShareHead = false, 
                IsHowNeeded = true
            };

            MrwDataViewList.Add(_viewModelFactory.CreateMrwDataViewModel(mrwData, _materialDataList));
            NotifyPropertyChanged("MrwDataViewList", "Add");
            SelectedMrwData = MrwDataViewList.LastOrDefault();
        }

        public override void Delete()
        {
            if (_selectedMrwData == null)
            {
                return;
            }

            // Deletes by the row's stored material pair right away, before any Save.
            _parameterDominationAdapter.DeleteMrw(_selectedMrwData.MrwData.MaterialToId, _selectedMrwData.MrwData.MaterialFromId);
            // Selection falls back to the first row, or to null when the list is now empty.
            // Because Loaded builds every pair, the deleted pair comes back as a default row on
            // the next Loaded.
            MrwDataViewList.Remove(_selectedMrwData);
            SelectedMrwData = MrwDataViewList.FirstOrDefault();
        }

        public override bool CanSave(object o)
        {
            // Reading HasChanges here also mirrors CanShareHead edits, so each command check can
            // change row values.
            return HasChanges;
        }

        public override bool CanDelete(object o)
        {
            return true;
        }

        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;
                // All rows are visited even after a change is found, so every changed row with an
                // edited CanShareHead copies it to its reverse pair. For example, setting
                // CanShareHead on the row To=2, From=1 sets the same value on To=1, From=2, and
                // that row then also reports a change.
                foreach (var viewModel in MrwDataViewList)
                {
                    if (viewModel.HasChanges)
                    {
                        if (viewModel.IsCanShareHeadChanged())
                        {
                            UpdateNeighbourCanShareHead(viewModel.MaterialFromId, viewModel.MaterialToId, viewModel.CanShareHead);
                        }

                        hasChanges = true;

                    }
                }

                return hasChanges;
            }
        }

        /// <summary>
        /// Searches for the neighbour mrw and updates the CanShareHead value.
        /// For thickness mapping purpose, if data changed from A-B to B-A (which indicating there is a shared head),
        /// we need to update both mrw data
        /// </summary>
        private void UpdateNeighbourCanShareHead(int materialFromId, int materialToId, bool canShareHead)
        {
            // The reverse pair swaps the to and from ids. The first match is used, and no match
            // means nothing is changed; for a material paired with itself, the neighbour is that
            // same row.
            var neighbourViewModel = MrwDataViewList.FirstOrDefault(i => i.MaterialToId == materialFromId && i.MaterialFromId == materialToId);
            if (neighbourViewModel == null)
            {
                return;
            }

            // The setter only notifies on an actual change, and for rows built by Loaded that
            // notification reaches CurrentCellChanged through OnPropertyChanged.
            neighbourViewModel.CanShareHead = canShareHead;
 
        }

        private void LoadMrWAndMaterialData()
        {
            _materialDataList = _parameterDominationAdapter.GetMaterials();
            _mrwDataFromDb = _parameterDominationAdapter.GetMrwData().ToList();
        }

        public override void Loaded()
        {
            //load material data first to be use in the table
            LoadMrWAndMaterialData();

            MrwDataViewList.Clear();
            // For N materials this yields N×N rows, so 3 materials give 9 rows, ordered by
            // to-material in the outer loop and from-material in the inner loop.
            foreach (var materialDataTo in _materialDataList)
            {
                foreach (var materialDataFrom in _materialDataList)
                {
                    // When several stored records share a pair, the first one is used.
                    var mrwData = _mrwDataFromDb.FirstOrDefault(i =>
                    i.MaterialToId == materialDataTo.MaterialId && i.MaterialFromId == materialDataFrom.MaterialId)
                           ?? new MrwData { 
                               MaterialToId = materialDataTo.MaterialId, 
                               MaterialFromId = materialDataFrom.MaterialId,
                               TravelCount=-1, 
                               CanShareHead=false, 
                               IsHowNeeded=true};

                    MrwDataViewModel viewModel = _viewModelFactory.CreateMrwDataViewModel(mrwData, _materialDataList);
                    MrwDataViewList.Add(viewModel);

                    viewModel.PropertyChanged += OnPropertyChanged;
                }
            }

            NotifyPropertyChanged("MrwDataViewList", "Loaded");
            // Selects the last grid row after loading.
            SelectedMrwData = MrwDataViewList.LastOrDefault();
            CurrentCellChanged();
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            CurrentCellChanged();
        }
    }
}
