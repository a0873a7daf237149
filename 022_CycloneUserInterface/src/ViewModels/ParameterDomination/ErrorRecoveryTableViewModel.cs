/*
 * Lists every error recovery entity from the parameter domination adapter as one editable row and
 * saves or reverts all rows together. Loaded fetches the recovery sequence configurations and the
 * entities, builds a row per entity through the view model factory and subscribes to each row's
 * PropertyChanged. Save asks each row to write into its entity, then sends all entities to the
 * adapter in one call. Cancel asks each row to revert. Delete removes the selected row at the
 * adapter at once and marks the table as needing a save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Common.Business.Interfaces.Configuration.Operation;
using Common.CommandClient.Interfaces;
using Common.DataAccess.Entities;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.ParameterDomination;

namespace Cyclone.UserInterface.ViewModels.ParameterDomination
{
    public class ErrorRecoveryTableViewModel : SaveableViewModelBase, IErrorRecoveryTableViewModel
    {
        #region Fields

        private readonly IMaintenanceSequencesAdapter _maintenanceSequencesAdapter;
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IParameterDominationAdapter _parameterDominationAdapter;
        /// <summary>
        /// Set by Delete and cleared by Save and Cancel; while it is set, CanSave stays true even
        /// if no remaining row has changes.
        /// </summary>
        private bool _deleted;
        private bool _added;
        private IErrorRecoveryDataViewModel _selectedErrorRecovery;
        private IList<IErrorRecoverySequenceConfiguration> _recoverySequencesConfigurationsList;

        #endregion


        #region constructor

        /// <summary>
        /// Both adapters come from InterfaceRepository rather than from the parameters. A missing
        /// adapter throws NullReferenceException, and a null factory throws ArgumentNullException.
        /// The row list stays empty until Loaded runs.
        /// </summary>
        public ErrorRecoveryTableViewModel(IViewModelFactory viewModelFactory) : base("ErrorRecoveryTableViewModel")
        {
            if (viewModelFactory == null) throw new ArgumentNullException("viewModelFactory");

            _parameterDominationAdapter = InterfaceRepository.Get<IParameterDominationAdapter>();
            if (_parameterDominationAdapter == null) throw new NullReferenceException("_parameterDominationAdapter");

            _maintenanceSequencesAdapter = InterfaceRepository.Get<IMaintenanceSequencesAdapter>();
            if (_maintenanceSequencesAdapter == null) throw new NullReferenceException("_maintenanceSequencesAdapter");

            Name = "Error Recovery Table";

            _viewModelFactory = viewModelFactory;
            ErrorRecoveryDataList = new ObservableCollection<IErrorRecoveryDataViewModel>();
        }
        #endregion

        #region properties

        public ObservableCollection<IErrorRecoveryDataViewModel> ErrorRecoveryDataList { get; set; }

        public IErrorRecoveryDataViewModel SelectedErrorRecovery
        {
            get { return _selectedErrorRecovery; }
            set
            {
                if (_selectedErrorRecovery == value) return;

                _selectedErrorRecovery = value;
                NotifyPropertyChanged("", "SelectedErrorRecovery");
            }
        }
        #endregion

        #region SaveableViewModelBase

        /// <summary>
        /// Any stops at the first row that reports changes; an empty table gives false.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                /*******-=****** not sure what has changed so just go over them one at a time ***********/
                return ErrorRecoveryDataList.Any(errRecovery => errRecovery.HasChanges);
            }
        }

        /// <summary>
        /// Rows save first so their entities hold the edited values before the array is built; if
        /// the adapter call ran first, it would receive the old values. Deleted rows are no longer
        /// in the list, so they are not sent.
        /// </summary>
        public override void Save()
        {
            foreach (IErrorRecoveryDataViewModel errRecovery in ErrorRecoveryDataList)
                errRecovery.Save();

            _parameterDominationAdapter.AddUpdateErrorRecovery(ErrorRecoveryDataList.Select(errRecovery => errRecovery.ErrorRecoveryData).ToArray());
            CurrentCellChanged();
            _added = false;
            _deleted = false;
        }

        public override void Cancel()
        {
            foreach (IErrorRecoveryDataViewModel errRecovery in ErrorRecoveryDataList)
                errRecovery.Cancel();
            CurrentCellChanged();
            _added = false;
            _deleted = false;
        }

        public override void Add()
        {
            //No Add Allowed
        }

        /// <summary>
        /// The deletion reaches the adapter immediately by the entity's Code, before any Save, and
        /// Cancel does not bring the row back. Nothing happens when no row is selected.
        /// </summary>
        public override void Delete()
        {
            if (_selectedErrorRecovery != null)
            {
                SelectedErrorRecovery = _selectedErrorRecovery;
                _parameterDominationAdapter.DeleteErrorRecovery(_selectedErrorRecovery.ErrorRecoveryData.Code);
                ErrorRecoveryDataList.Remove(_selectedErrorRecovery);
                _deleted = true;
            }
        }

        /// <summary>
        /// True after a deletion, when _added is set, or when any row has changes.
        /// </summary>
        public override bool CanSave(object o)
        {
            return _added || _deleted || HasChanges;
        }

        /// <summary>
        /// Always true; Delete itself ignores a missing selection.
        /// </summary>
        public override bool CanDelete(object o)
        {
            return true;
        }

        #endregion

        #region Methods

        private void LoadRecoveryList()
        {
            _recoverySequencesConfigurationsList = _maintenanceSequencesAdapter?.ErrorRecoveryConfigurationsList;
        }

        /// <summary>
        /// Each call rebuilds the table from scratch: it rereads the configuration list, clears the
        /// existing rows and builds new ones. When the adapter returns null, the table stays empty
        /// and CurrentCellChanged is not called.
        /// </summary>
        public override void Loaded()
        {
            LoadRecoveryList();

            ErrorRecoveryDataList.Clear();
            ErrorInStateRecovery[] errorRecoveryList = _parameterDominationAdapter.GetTheErrorRecoveries();

            if (errorRecoveryList == null) return;

            foreach (ErrorInStateRecovery errorRecovery in errorRecoveryList)
            {
                IErrorRecoveryDataViewModel errRecoveryViewModel =
                        _viewModelFactory.CreateErrorsRecoveriesDbDataViewModel(errorRecovery,
                            _recoverySequencesConfigurationsList);
                ErrorRecoveryDataList.Add(errRecoveryViewModel);
                // Any property change in a row reaches OnPropertyChanged, which calls
                // CurrentCellChanged.
                errRecoveryViewModel.PropertyChanged += OnPropertyChanged;
            }

            CurrentCellChanged();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CurrentCellChanged();
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Set once in the constructor to "Error Recovery Table".
        /// </summary>
        public string Name { get; }
        #endregion
    }
}
