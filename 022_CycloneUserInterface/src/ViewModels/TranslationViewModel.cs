/*
 * Lets the user pick one or both translation Excel workbooks, reads the wizard and screen names
 * they contain into a sorted list, and asks the translation adapter to open a chosen screen or
 * leave translation mode. Choosing a file through a browse command sets WizardsExcelFileName or
 * GeneralExcelFileName. Each change to those names or to SelectedScreen re-queries whether the
 * display and open commands can run. DisplayGuiScreens checks that the chosen files exist, reads
 * them with TranslationExcelFileReader and rebuilds ScreensList through the view model factory.
 * The exit command's availability follows the adapter's IsTranslationMode and is re-queried
 * whenever the adapter reports any property change.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.ViewModels.Dock;
using Microsoft.Win32;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.IO;
using System.Windows.Input;
using Common.CommandClient.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.Views;
using System.Windows;


namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// ScreensList and SelectedScreen are the bindable state: DisplayGuiScreens fills the list and
    /// OpenGuiScreen acts on the selection.
    /// </summary>
    public class TranslationViewModel : ToolViewModelBase, ITranslationViewModel
    {
        #region Fields

        private readonly IViewModelFactory _viewModelFactory;
        private readonly ITranslationAdapter _translationAdapter;
        /// <summary>
        /// Hold the full paths returned by the browse dialogs; they stay empty until a file is
        /// picked, and blank values are skipped by CanDisplayGuiScreens and DisplayGuiScreens.
        /// </summary>
        private string _wizardsExcelFileName;
        private string _generalExcelFileName;
        /// <summary>
        /// Each command is created by its property on first read and cached here, so every later
        /// read returns the same instance that CanExecuteChanged is raised on.
        /// </summary>
        private DelegateCommand _browseWizardsExcelFileCommand;
        private DelegateCommand _browseGeneralExcelFileCommand;
        private DelegateCommand _displayGuiScreensCommand;
        private DelegateCommand _openGuiScreenCommand;
        private DelegateCommand _exitTranslationModeCommand;
        private ITranslationDataViewModel _selectedScreen;

        #endregion

        #region Commands

        /// <summary>
        /// No CanExecute predicate is passed, so the browse commands do not depend on any state of
        /// this view model.
        /// </summary>
        public ICommand BrowseWizardsExcelFileCommand
        {
            get
            {
                return _browseWizardsExcelFileCommand ??
                       (_browseWizardsExcelFileCommand = new DelegateCommand(BrowseWizardsExcelFile));
            }
        }
        public ICommand BrowseGeneralExcelFileCommand
        {
            get
            {
                return _browseGeneralExcelFileCommand ??
                       (_browseGeneralExcelFileCommand = new DelegateCommand(BrowseGeneralExcelFile));
            }
        }
      
        /// <summary>
        /// Enabled by CanDisplayGuiScreens and re-queried each time a file name or the selection
        /// changes.
        /// </summary>
        public ICommand DisplayGuiScreensCommand
        {
            get
            {
                return _displayGuiScreensCommand ??
                       (_displayGuiScreensCommand = new DelegateCommand(DisplayGuiScreens, CanDisplayGuiScreens));
            }
        }

        public ICommand OpenGuiScreenCommand
        {
            get
            {
                return _openGuiScreenCommand ??
                       (_openGuiScreenCommand = new DelegateCommand(OpenGuiScreen, CanOpenGuiScreen));
            }
        }
      
        /// <summary>
        /// Enabled only while the adapter reports translation mode; the re-query is triggered from
        /// OnTranslationPropertyChanged.
        /// </summary>
        public ICommand ExitTranslationModeCommand
        {
            get
            {
                return _exitTranslationModeCommand ??
                       (_exitTranslationModeCommand = new DelegateCommand(ExitTranslationMode, CanExitTranslationMode));
            }
        }
        #endregion
        
        
        public TranslationViewModel(IViewModelFactory viewModelFactory)
            : base("TranslationViewModel", "Translation Data", "Translation")
        {
            // A missing factory fails here, not later in DisplayGuiScreens, where it builds each
            // list entry.
            if (viewModelFactory == null)
                throw new ArgumentNullException("viewModelFactory");

            _viewModelFactory = viewModelFactory;
            // The adapter comes from the InterfaceRepository lookup rather than a constructor
            // argument; if nothing is registered, the view model cannot be built.
            _translationAdapter = InterfaceRepository.Get<ITranslationAdapter>();
            if (_translationAdapter == null)
                throw new NullReferenceException("_translationAdapter");

            // This subscription lets the exit command's enabled state follow the adapter's
            // IsTranslationMode.
            _translationAdapter.PropertyChanged += OnTranslationPropertyChanged;

            // Starting with empty names keeps CanDisplayGuiScreens false until a file is chosen.
            _wizardsExcelFileName = string.Empty;
            _generalExcelFileName = string.Empty;

            ScreensList = new ObservableCollection<ITranslationDataViewModel>();
        }

        private void OnTranslationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
           // Every adapter property change, whatever its name, re-queries only the exit command;
           // the null-conditional call covers the case where ExitTranslationModeCommand has not
           // been read yet.
           RunOnDispatcher(() =>
            {
                _exitTranslationModeCommand?.RaiseCanExecuteChanged();
            });
        }
        
        #region Properties

        /// <summary>
        /// All the screens read from the Excel file
        /// </summary>
        public ObservableCollection<ITranslationDataViewModel> ScreensList { get; set; }
           
        /// <summary>
        /// Selected screen from the displayed list
        /// </summary>
        public ITranslationDataViewModel SelectedScreen
        {
            get { return _selectedScreen;    }
            set
            {
                // Reselecting the same item returns early, so no notification or command re-query
                // happens.
                if (_selectedScreen == value)
                    return;
                _selectedScreen = value;
                // The selection feeds CanOpenGuiScreen, so the open command must be re-queried
                // when it changes.
                UpdateDisplayScreensButton();
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// SolvatoEmbeddedWizards Excel sheet name. This is the mandatory sheet name
        /// </summary>
        public string WizardsExcelFileName
        {
            get { return _wizardsExcelFileName; }
            set
            {
                // Equal values skip the re-query and the notification; the value is the full path
                // returned by the dialog.
                if (value == _wizardsExcelFileName)
                    return;
                _wizardsExcelFileName = value;
                UpdateDisplayScreensButton();
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// SolvatoEmbeddedGeneral Excel sheet name. This is the optional sheet name
        /// </summary>
        public string GeneralExcelFileName
        {
            get { return _generalExcelFileName; }
            set
            {
                if (value == _generalExcelFileName)
                    return;
                _generalExcelFileName = value;
                UpdateDisplayScreensButton();
                NotifyPropertyChanged();
            }
        }
        #endregion

        #region Browse Functions

        /// <summary>
        /// Browse and set the full name of the SolvatoEmbeddedWizards Excel sheet. This is the mandatory sheet name
        /// </summary>
        private void BrowseWizardsExcelFile()
        {
            // The filter lists only files named exactly SolvatoEmbeddedWizards.xlsx, and
            // CheckFileExists makes the dialog refuse a typed name that does not exist.
            var openFileDialog = new OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = "SolvatoEmbeddedWizards.xlsx|SolvatoEmbeddedWizards.xlsx",
                Title = "Select SolvatoEmbeddedWizards.xlsx...",
            };
            var res = openFileDialog.ShowDialog();
            // ShowDialog returns a nullable bool; cancelling or closing gives false and leaves the
            // previous name unchanged.
            if (res == true)
            {
                // Assigning through the property raises the change notification and re-queries the
                // display and open commands.
                WizardsExcelFileName = openFileDialog.FileName;
            }
        }
        
        /// <summary>
        /// Browse and set the full name of the SolvatoEmbeddedGeneral Excel sheet. This is the optional sheet name
        /// </summary>
        private void BrowseGeneralExcelFile()
        {
            // Same flow as BrowseWizardsExcelFile, but for SolvatoEmbeddedGeneral.xlsx and
            // GeneralExcelFileName.
            var openFileDialog = new OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = "SolvatoEmbeddedGeneral.xlsx|SolvatoEmbeddedGeneral.xlsx",
                Title = "Select SolvatoEmbeddedGeneral.xlsx...",
            };
            var res = openFileDialog.ShowDialog();
            if (res == true)
            {
                GeneralExcelFileName = openFileDialog.FileName;
            }
        }

        #endregion

        #region Display Gui Screens
        private void UpdateDisplayScreensButton()
        {
            // Both commands are re-queried together because the file-name setters and the
            // selection setter all call this one method.
            RunOnDispatcher(() =>
            {
                _displayGuiScreensCommand.RaiseCanExecuteChanged();
                _openGuiScreenCommand.RaiseCanExecuteChanged();
            });
        }
        private bool CanDisplayGuiScreens(object obj)
        {
            // Either file alone is enough; for example, a chosen general workbook with no wizards
            // workbook still enables the command.
            return ( !string.IsNullOrWhiteSpace(_wizardsExcelFileName) ||
                     !string.IsNullOrWhiteSpace(_generalExcelFileName));
        }
        /// <summary>
        /// Read the Excel sheet and populate all the Screen names and their displayed text on the Graphical User Interface.
        /// </summary>
        private void DisplayGuiScreens()
        {
            // filesList holds the wizards file first, then the general file, and that order is
            // passed to the reader.
            var filesList = new List<string>();
            if (!string.IsNullOrWhiteSpace(_wizardsExcelFileName))
                filesList.Add(_wizardsExcelFileName);
            if (!string.IsNullOrWhiteSpace(_generalExcelFileName))
                filesList.Add(_generalExcelFileName);

            // With no file chosen, there is nothing to read and the current ScreensList is left as
            // it is.
            if (filesList.Count == 0)
                return;
       
            foreach (var file in filesList)
            {
                // A file can vanish after it was picked; the first missing one shows a message and
                // aborts before ScreensList is cleared, so the old list stays.
                if (!File.Exists(file))
                {
                    System.Windows.Forms.MessageBox.Show($"File {file} doesn't exist.");
                    return;
                }
            }
            
            var excelFileReader = new TranslationExcelFileReader(filesList.ToArray());

            // A null result also aborts without clearing ScreensList.
            var uniqueScreenNames = excelFileReader.GetAllScreenNames();
            if (uniqueScreenNames == null)
                return;      

            //Getting all the data that depict the actual screens.
            var finalList = new List<(string wizardName, string screenName)>();
            //Grouping the screens by wizard name
            List<List<(string wizardName, string screenName)>> wizardsList = uniqueScreenNames.GroupBy(i => i.wizardName)
                .OrderBy(i => i.Key).Select(grp => grp.ToList()).ToList();

            // Groups come out in wizard-name order and each group is sorted by screen name, which
            // equals ordering by wizard, then by screen; for example (B,x), (A,z), (A,y) becomes
            // (A,y), (A,z), (B,x). Duplicate pairs are kept.
            foreach (var screenNames in wizardsList)
            {
                List<(string wizardName, string screenName)> sorted =
                    screenNames.OrderBy(i => i.screenName).ToList();
                finalList.AddRange(sorted);
            }

            // The list is cleared only after reading succeeded, then refilled with one
            // factory-built view model per pair, in sorted order.
            ScreensList.Clear();
            foreach (var screen in finalList)
            {
                ScreensList.Add(_viewModelFactory.CreateTranslationDataViewModel(screen.wizardName, screen.screenName));
            }
            // Also raises a change notification naming ScreensList, on top of the per-item
            // collection notifications; the collection instance itself stays the same.
            NotifyPropertyChanged(nameof(ScreensList), nameof(DisplayGuiScreens));

        }

         #endregion

        #region Exit Translation mode
        private bool CanOpenGuiScreen(object obj)
        {
            // Requires a selection with at least one non-blank name, so a row with both names
            // blank cannot be opened.
            return SelectedScreen != null && 
                   ( !string.IsNullOrWhiteSpace(SelectedScreen.WizardName) || 
                           !string.IsNullOrWhiteSpace(SelectedScreen.ScreenName));
        }

        private void OpenGuiScreen()
        {
            // Execute can be invoked without a prior CanExecute check, so a null selection is
            // guarded again here.
            if (SelectedScreen == null)
                return;

            Logger.Log(LogLevel.Internal, "Open " + SelectedScreen.WizardName + "->" + SelectedScreen.ScreenName);
            // Both names are passed as they are, even when one of them is blank.
            _translationAdapter.OpenGuiScreenInTranslationMode(SelectedScreen.WizardName,
                SelectedScreen.ScreenName);
        }

        private bool CanExitTranslationMode(object obj)
        {
            return _translationAdapter.IsTranslationMode;
        }

        private void ExitTranslationMode()
        {
            Logger.Log(LogLevel.Internal, "Exit Translation mode.");
            // If the adapter raises PropertyChanged for the resulting mode change,
            // OnTranslationPropertyChanged re-queries this command and it becomes disabled.
            _translationAdapter.ExitTranslationMode();
        }
        #endregion
    }

}
