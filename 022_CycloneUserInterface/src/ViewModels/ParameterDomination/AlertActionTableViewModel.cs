/*
 * Shows alert action records from the parameter domination adapter as an editable table. Loaded
 * rebuilds the row list from the adapter, wrapping each record in a row view model made by the
 * factory and subscribing to its change notifications, so any row edit calls CurrentCellChanged.
 * Save and Cancel forward to every row and then call CurrentCellChanged. CanSave follows
 * HasChanges, which is true when any row reports changes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.ParameterDomination;
using Common.Utilities;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    public class AlertActionTableViewModel : SaveableViewModelBase, IAlertActionTableViewModel
    {
        private readonly IViewModelFactory _viewModelFactory;// The factory
        private readonly IParameterDominationAdapter _parameterDominationAdapter;

        private IAlertActionDataViewModel _selectedAlertActionsData;

        public AlertActionTableViewModel(IViewModelFactory viewModelFactory)
            : base("AlertActionsTableViewModel")
        {
            if (viewModelFactory == null) throw new System.ArgumentNullException("viewModelFactory");
            // The adapter comes from InterfaceRepository, not from the constructor arguments; if
            // none is registered, construction ends in NullReferenceException.
            _parameterDominationAdapter = InterfaceRepository.Get<IParameterDominationAdapter>();
            if (_parameterDominationAdapter == null) throw new System.NullReferenceException("_parameterDominationAdapter");
            Name = "Alert Action Table";
            _viewModelFactory = viewModelFactory;
            // Starts empty, and rows appear only after Loaded.
            AlertActionsDataViewList = new ObservableCollection<IAlertActionDataViewModel>();
        }

        public string Name { get; }

        public ObservableCollection<IAlertActionDataViewModel> AlertActionsDataViewList { get; set; }

        public IAlertActionDataViewModel SelectedAlertActionsData
        {
            get { return _selectedAlertActionsData; }
            set
            {
                // Reference comparison, so reselecting the same row raises no notification.
                if (_selectedAlertActionsData == value) return;
                _selectedAlertActionsData = value;
                NotifyPropertyChanged("", "SelectedAlertActionsData");
            }
        }

        public override void Save()
        {
            // Every row is saved, changed or not. This method makes no adapter call, so only the
            // row models receive the values.
            foreach (IAlertActionDataViewModel alertActionDataViewModel in AlertActionsDataViewList)
            {
                alertActionDataViewModel.Save();
            }

            CurrentCellChanged();
        }

        public override void Cancel()
        {
            foreach (IAlertActionDataViewModel alertActionDataViewModel in AlertActionsDataViewList)
            {
                alertActionDataViewModel.Cancel();
            }

            CurrentCellChanged();
        }

        public override void Add()
        {
        }

        public override void Delete()
        {
        }

        public override bool CanSave(object o)
        {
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
                bool hasChanges = false;

                // Visits every row without stopping at the first change, and an empty list gives
                // false.
                foreach (IAlertActionDataViewModel alertActionDataViewModel in AlertActionsDataViewList)
                {
                    if (!alertActionDataViewModel.HasChanges) continue;
                    hasChanges = true;
                }

                return hasChanges;
            }
        }

        public override void Loaded()
        {
            // Clearing first makes a repeated Loaded replace the rows instead of appending
            // duplicates.
            AlertActionsDataViewList.Clear();
            
            var tempList = _parameterDominationAdapter.GetAlertActions();
            // A null result leaves the table empty and skips both the Loaded notification and
            // CurrentCellChanged.
            if (tempList == null) return;

            foreach (var alertActionData in tempList)
            {
                var alertActionDataViewModel = _viewModelFactory.CreateAlertActionDataViewModel(alertActionData);
                AlertActionsDataViewList.Add(alertActionDataViewModel);
                // Subscribed after the row is built, so notifications raised while the factory
                // builds it do not reach this handler.
                alertActionDataViewModel.PropertyChanged += OnPropertyChanged;
            }

            NotifyPropertyChanged("AlertActionsDataViewList", "Loaded");

            CurrentCellChanged();
        }

        /// <summary>
        /// Ignores which row and property changed, so every edit leads to the same call.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CurrentCellChanged();
        }
    }
}
