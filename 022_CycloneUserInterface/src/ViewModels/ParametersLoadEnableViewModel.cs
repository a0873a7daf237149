/*
 * Lets the user pick a parameter definition CSV file and hands it to a new
 * ParametersLoaderViewModel. The loader's messages are exposed through LoadResults. Each load
 * builds a fresh loader, so messages from an earlier load are replaced rather than appended.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.ViewModels.Dialog;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// This class opens the csv file containing all the parameter definitions and allows the user for upload the data to the database.
    /// </summary>
    public class ParametersLoadEnableViewModel : ModelBase
    {
        private ICommand _loadParametersCommand;
        private readonly IOpenSaveFileService _openSaveFileService;
        private readonly Common.Business.Interfaces.Factories.IParameterFactory _parameterFactory;
        /// <summary>
        /// Replaced on each load with the loader's own collection; the setter's notification lets
        /// bindings switch to it.
        /// </summary>
        private ObservableCollection<string> _loadResults;
        private ParametersLoaderViewModel _parametersLoaderViewModel;

        public ParametersLoadEnableViewModel(IOpenSaveFileService openSaveFileService, Common.Business.Interfaces.Factories.IParameterFactory parameterFactory)
        {
            if (openSaveFileService == null)
                throw new System.ArgumentNullException(nameof(openSaveFileService));

            if (parameterFactory == null)
                throw new System.ArgumentNullException(nameof(parameterFactory));

            _openSaveFileService = openSaveFileService;
            _parameterFactory = parameterFactory;

            LoadResults = new ObservableCollection<string>();
        }

        public ICommand LoadParametersCommand { get { return _loadParametersCommand ?? (_loadParametersCommand = new DelegateCommand(LoadParameters)); } }

        public ObservableCollection<string> LoadResults
        {
            get => _loadResults;
            private set
            {
                _loadResults = value;
                NotifyPropertyChanged();
            }
        }

        private void LoadParameters()
        {
            // The dialog allows several files to be selected, but only the first returned path is
            // loaded below.
            var openFileDialog = new OpenFileDialogConfiguration()
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = "CSV Files (*.csv)|*.CSV",
                FilterIndex = 0,
                Multiselect = true,
                Title = "Please select the CSV file to open"
            };

            // Yields an array of paths, or null when nothing was chosen.
            var fileName = _openSaveFileService.ShowOpenFileDialog(openFileDialog);

            if (fileName != null)
            {
                _parametersLoaderViewModel = new ParametersLoaderViewModel(_parameterFactory);
                // Swapped in before loading, so messages the loader adds during LoadParameters
                // appear in the bound collection as they arrive.
                LoadResults = _parametersLoaderViewModel.LoadResults;
                _parametersLoaderViewModel.LoadParameters(fileName[0]);   
            }
        }
    }
}
