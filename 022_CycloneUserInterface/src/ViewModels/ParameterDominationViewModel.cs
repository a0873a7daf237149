/*
 * Hosts the parameter editing tool. The constructor asks the view model factory for nine table
 * editors and keeps them in TableViewModels in creation order. SelectedTableViewModel tracks which
 * one is chosen.
 */
using System.Collections.Generic;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.ViewModels.Dock;
using Cyclone.UserInterface.ViewModels.ParameterDomination;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// This class holds an instance of all the tables we load on this tab.
    /// </summary>
    public class ParameterDominationViewModel : ToolViewModelBase, IParameterDominationViewModel
    {
        private SaveableViewModelBase _selectedTableViewModel;

        public ParameterDominationViewModel(IViewModelFactory viewModelFactory) : base("ParameterDominationViewModel",
            "ParameterDominationEditor", "Parameter Domination Editor")
        {
            // A null factory raises ArgumentException rather than ArgumentNullException, before
            // any table is created.
            if (viewModelFactory == null)
                throw new System.ArgumentException("viewModelFactory");
            TableViewModels = new List<SaveableViewModelBase>();

            // The list order follows these calls, so a new table appears at the position where its
            // factory call is added here.
            TableViewModels.Add(viewModelFactory.CreateCalibrationTableViewModel());
            TableViewModels.Add(viewModelFactory.CreateMaterialTableViewModel());
            TableViewModels.Add(viewModelFactory.CreateModeMaterialTableViewModel());
            TableViewModels.Add(viewModelFactory.CreatePrintModeTableViewModel());
            TableViewModels.Add(viewModelFactory.CreateRuleParameterTableViewModel());
            TableViewModels.Add(viewModelFactory.CreateWaveformTableViewModel());
            TableViewModels.Add(viewModelFactory.CreateErrorRecoveryTableViewModel());
            TableViewModels.Add(viewModelFactory.CreaMrwTableViewModel());
            TableViewModels.Add(viewModelFactory.CreateAlertActionTableViewModel());
        }



        public IList<SaveableViewModelBase> TableViewModels { get; set; }

        /// <summary>
        /// Null until set; every assignment notifies, even one that repeats the current value.
        /// </summary>
        public SaveableViewModelBase SelectedTableViewModel
        {
            get { return _selectedTableViewModel; }
            set
            {
                _selectedTableViewModel = value;
                NotifyPropertyChanged();
            }
        }


    }
}
