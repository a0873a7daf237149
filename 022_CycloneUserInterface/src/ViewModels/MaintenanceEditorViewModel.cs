/*
 * Backs an editor for operation sequences: it sorts the model's sequences into a grouped tree,
 * keeps track of one selected sequence drawn on a drag canvas and one selected control on it, and
 * exposes commands to add or delete operations and whole sequences, save, clone, recategorize
 * primitives and open an errors list. Selecting a sequence undraws the previous one, draws the new
 * one and selects its sequence drawing operator, which in turn passes the control to that
 * sequence's ProcessSelection. The view must set DragCanvas before Initialize runs, because
 * Initialize calls into it. SequenceTree may be left unset; tree selection is then skipped. Every
 * save, whether explicit, prompted on switching, or automatic after adding or cloning, is refused
 * while the printer reports Ready, Printing, Paused or Error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common.Business;
using Common.Business.Operations;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Common.Services;
using Common.Utilities;
using Cyclone.UserInterface.Controls;
using Cyclone.UserInterface.Controls.DrawingOperations;
using Cyclone.UserInterface.Helpers;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Models;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.ViewModels.Dock;
using Cyclone.UserInterface.Views.Dialog;
using Microsoft.Win32;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// DragCanvas and SequenceTree are both attached from outside after construction; nothing in
    /// this class assigns them.
    /// </summary>
    public class MaintenanceEditorViewModel : ToolViewModelBase, IMaintenanceEditorViewModel
    {
        #region Members and Constructor

        /// <summary>
        /// Only its ShowMessageBox is used here, for every warning, error and confirmation this
        /// editor shows.
        /// </summary>
        private readonly IOpenSaveFileService _openSaveFileService;
        /// <summary>
        /// The sequence currently drawn on the canvas; the setter of SelectedMaintenanceSequence
        /// keeps exactly this one drawn.
        /// </summary>
        private IOperationSequenceViewModel _selectedMaintenanceSequence;
        /// <summary>
        /// Palette entry picked by the user; Add uses its enum value and does nothing while it is
        /// null or None.
        /// </summary>
        private Tuple<OperationPrimitive, string> _selectedPrimitiveOperation;
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IViewFactory _viewFactory;
        private readonly IMaintenanceModel _model;
        /// <summary>
        /// Either the selected sequence's own drawing operator or one of its operation operators;
        /// SelectedViewModel is derived from it.
        /// </summary>
        private UIElement _selectedControl;
        /// <summary>
        /// Pairs of primitive and category name; a primitive appears once per category it is listed
        /// under, and the list is what ConfigureCategories edits and persists.
        /// </summary>
        ObservableCollection<Tuple<OperationPrimitive, string>> _primitiveSortCategories;

        private readonly IMaintenanceSequencesAdapter _maintenanceSequencesAdapter;
        private readonly IPrinterAdapter _printerAdapter;

        /// <summary>
        /// Set by the view; SelectTreeItem returns early while it is null.
        /// </summary>
        internal TreeView SequenceTree { get; set; }

        public MaintenanceEditorViewModel(IViewModelFactory viewModelFactory, IViewFactory viewFactory,
            IOperationConfigurationFactory operationConfigurationFactory, IOpenSaveFileService openSaveFileService,
            IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory)
            : base("MaintenanceEditorViewModel", "MaintenanceEditor", "Maintenance Editor")
        {
            _openSaveFileService = openSaveFileService;
            _viewModelFactory = viewModelFactory;
            _viewFactory = viewFactory;
            // Both adapters come from the global repository, and a missing registration stops
            // construction with a NullReferenceException naming the field.
            _maintenanceSequencesAdapter = InterfaceRepository.Get<IMaintenanceSequencesAdapter>();
            if (_maintenanceSequencesAdapter == null) throw new NullReferenceException("_maintenanceSequencesAdapter");
            _printerAdapter = InterfaceRepository.Get<IPrinterAdapter>();
            if (_printerAdapter == null) throw new NullReferenceException("_printerAdapter");

            // The model shares the same sequences adapter, so sequences it loads and saves go
            // through the instance checked above.
            _model = uiModelFactory.CreateMaintenanceModel(viewModelFactory, operationConfigurationFactory, _maintenanceSequencesAdapter, drawingOperatorFactory);
            // The adapter's stored categories are copied into a new collection, so later edits
            // here do not change the adapter's own list until SavePrimitiveConfigurationCategories
            // is called.
            PrimitiveSortCategories = new ObservableCollection<Tuple<OperationPrimitive, string>>(_maintenanceSequencesAdapter.PrimitivesCategories.ToList());

            // Any primitive that has no stored category is filed under "General"; for example, if
            // the adapter lists only (A, "Motion"), a primitive B is appended as (B, "General").
            // Primitives already listed are left untouched.
            foreach (var primitive in PrimitiveOperations)
            {
                var t = PrimitiveSortCategories.FirstOrDefault(i => i.Item1 == primitive.Item1);
                if (t == null)
                {
                    PrimitiveSortCategories.Add(new Tuple<OperationPrimitive, string>(primitive.Item1, "General"));
                }
            }
        }

        #endregion Members and Constructor

        #region Public Properties

        /// <summary>
        /// Rebuilt on every read, so each PropertyChanged for it gives the tree a brand new set of
        /// roots; it returns an empty collection while the model has no sequence list.
        /// </summary>
        public ObservableCollection<SequenceHelper> DisplayMaintenanceSequences
        {
            get
            {
                var outList = new ObservableCollection<SequenceHelper>();

                if (_model.MaintenanceSequences != null)
                {
                    // The user group is whatever matches none of the nine special interfaces. A
                    // sequence that implements one of them appears only in that group, and one
                    // implementing several appears in each matching group.
                    var myList =
                        _model.MaintenanceSequences.Where(
                            i =>
                                !(i is IInJobMaintenanceSequenceViewModel)
                                && !(i is IErrorRecoverySequenceViewModel)
                                && !(i is IPrePrintSequenceViewModel) && !(i is IPostPrintSequenceViewModel)
                                && !(i is IShutdownSequenceViewModel) && !(i is IReadyToPrintSequenceViewModel)
                                && !(i is IWizardSequenceViewModel) && !(i is IServiceSequenceViewModel)
                                && !(i is IStartupSequenceViewModel) && !(i is IBitSequenceViewModel))
                            .ToList().Select(i => new SequenceHelper() { ViewModel = (i) })
                            .OrderBy(i => i.ViewModel.Name);

                    // Every root is added even when its group is empty. Children stays a deferred
                    // query, since the Select and OrderBy run after ToList, so each enumeration
                    // creates fresh SequenceHelper wrappers sorted by name.
                    outList.Add(new RootSequenceHelper() { Name = "USER MAINTENANCE SEQUENCES", Children = myList });

                    myList =
                        _model.MaintenanceSequences.Where(i => i is IInJobMaintenanceSequenceViewModel)
                            .ToList().Select(i => new SequenceHelper() { ViewModel = (i) }).OrderBy(i => i.ViewModel.Name);

                    outList.Add(new RootSequenceHelper() { Name = "IN-JOB MAINTENANCE SEQUENCES", Children = myList });

                    myList =
                        _model.MaintenanceSequences.Where(i => i is IErrorRecoverySequenceViewModel)
                            .ToList().Select(i => new SequenceHelper() { ViewModel = (i) }).OrderBy(i => i.ViewModel.Name);

                    outList.Add(new RootSequenceHelper() { Name = "ERROR RECOVERY SEQUENCES", Children = myList });

                    myList =
                        _model.MaintenanceSequences.Where(i => i is IPrePrintSequenceViewModel)
                            .ToList().Select(i => new SequenceHelper() { ViewModel = (i) }).OrderBy(i => i.ViewModel.Name);

                    outList.Add(new RootSequenceHelper() { Name = "PRE-PRINT SEQUENCES", Children = myList });

                    myList =
                        _model.MaintenanceSequences.Where(i => i is IPostPrintSequenceViewModel)
                            .ToList().Select(i => new SequenceHelper() { ViewModel = (i) }).OrderBy(i => i.ViewModel.Name);

                    outList.Add(new RootSequenceHelper() { Name = "POST-PRINT SEQUENCES", Children = myList });

                    myList =
                        _model.MaintenanceSequences.Where(i => i is IShutdownSequenceViewModel)
                            .ToList().Select(i => new SequenceHelper() { ViewModel = (i) }).OrderBy(i => i.ViewModel.Name);

                    outList.Add(new RootSequenceHelper() { Name = "SHUTDOWN SEQUENCES", Children = myList });

                    myList =
                        _model.MaintenanceSequences.Where(i => i is IStartupSequenceViewModel)
                            .ToList().Select(i => new SequenceHelper() { ViewModel = (i) }).OrderBy(i => i.ViewModel.Name);

                    outList.Add(new RootSequenceHelper() { Name = "STARTUP SEQUENCES", Children = myList });

                    myList =
                        _model.MaintenanceSequences.Where(i => i is IReadyToPrintSequenceViewModel)
                            .ToList().Select(i => new SequenceHelper() { ViewModel = (i) }).OrderBy(i => i.ViewModel.Name);

                    outList.Add(new RootSequenceHelper() { Name = "READY TO PRINT SEQUENCES", Children = myList });

                    myList =
                        _model.MaintenanceSequences.Where(i => i is IWizardSequenceViewModel)
                            .ToList().Select(i => new SequenceHelper() { ViewModel = (i) }).OrderBy(i => i.ViewModel.Name);

                    outList.Add(new RootSequenceHelper() { Name = "WIZARD SEQUENCES", Children = myList });

                    myList =
                        _model.MaintenanceSequences.Where(i => i is IServiceSequenceViewModel)
                            .ToList().Select(i => new SequenceHelper() { ViewModel = (i) }).OrderBy(i => i.ViewModel.Name);

                    outList.Add(new RootSequenceHelper() { Name = "SERVICE SEQUENCES", Children = myList });

                    myList =
                        _model.MaintenanceSequences.Where(i => i is IBitSequenceViewModel)
                            .ToList().Select(i => new SequenceHelper() { ViewModel = (i) }).OrderBy(i => i.ViewModel.Name);

                    outList.Add(new RootSequenceHelper() { Name = "BUILT-IN TESTS SEQUENCES", Children = myList });
                }

                return outList;
            }
        }



        /// <summary>
        /// Switching runs in a fixed order: offer to save the old sequence, undraw it, draw the new
        /// one, select its drawing operator, then notify.
        /// </summary>
        public IOperationSequenceViewModel SelectedMaintenanceSequence
        {
            get
            {
                return _selectedMaintenanceSequence;
            }
            set
            {
                // Reference comparison; reselecting the same sequence does nothing, not even a
                // redraw.
                if (_selectedMaintenanceSequence == value) return;

                // Must run before the field changes, because the prompt, Cancel and SaveSequence
                // all act on the sequence being left. If the save is refused, the switch still
                // goes ahead with the edits kept.
                WarnOnChanges();
                _selectedMaintenanceSequence?.Undraw();
                _selectedMaintenanceSequence = value;
                _selectedMaintenanceSequence?.Draw();
                // Assigning SelectedControl also runs ProcessSelection on the new sequence; a null
                // value or a non-DrawingOperator leaves nothing selected.
                SelectedControl = _selectedMaintenanceSequence?.SequenceDrawingOperator as DrawingOperator;
                NotifyPropertyChanged(string.Empty, nameof(SelectedMaintenanceSequence));
                // SortedPrimitives hides the new sequence's ExcludedPrimitives, so the palette
                // must be re-read after every switch.
                NotifyPropertyChanged("SortedPrimitives", nameof(SelectedMaintenanceSequence));

                // Refreshes the Save button for the newly selected sequence's HasChanges.
                CheckForChanges();
            }
        }

        /// <summary>
        /// Built on every read from the operation name list, sorted by name, with "None" left out.
        /// Each remaining name is parsed back into the enum, so a name that is not an enum member
        /// makes Enum.Parse throw.
        /// </summary>
        public IEnumerable<Tuple<OperationPrimitive, string>> PrimitiveOperations
        {
            get
            {
                return (from name in (from x in OperationNameHelper.OperationNames orderby x select x)
                        where
                            name != OperationPrimitive.None.ToString()
                            && name != OperationPrimitive.None.ToString()
                            && name != OperationPrimitive.None.ToString()
                        select new
                        {
                            // The raw name is kept alongside the parsed value so the tuple's
                            // second item can hold its display form.
                            value = (OperationPrimitive)Enum.Parse(typeof(OperationPrimitive), name),
                            name
                        } into a
                        select new Tuple<OperationPrimitive, string>(a.value, CamelCaseConverter.CamelCaseToFullString(a.name))).ToList();
            }
        }

        /// <summary>
        /// No equality check, so every assignment raises the notification.
        /// </summary>
        public Tuple<OperationPrimitive, string> SelectedPrimitiveOperation
        {
            get
            {
                return _selectedPrimitiveOperation;
            }
            set
            {
                _selectedPrimitiveOperation = value;
                NotifyPropertyChanged(string.Empty, nameof(SelectedPrimitiveOperation));
            }
        }

        /// <summary>
        /// Raises for SelectedViewModel as well, since that property is computed from this field,
        /// then passes the new control to the selected sequence.
        /// </summary>
        public UIElement SelectedControl
        {
            get
            {
                return _selectedControl;
            }
            set
            {
                _selectedControl = value;
                NotifyPropertyChanged(string.Empty, nameof(SelectedControl));
                NotifyPropertyChanged(nameof(SelectedViewModel), nameof(SelectedControl));

                ProcessSelection();
            }
        }

        public IDragCanvas DragCanvas { get; set; }

        /// <summary>
        /// Null when nothing is selected or the control is not a DrawingOperator.
        /// </summary>
        public IOperationViewModel SelectedViewModel => (_selectedControl as DrawingOperator)?.OperationViewModel;

        /// <summary>
        /// Replacing the whole collection is how ConfigureCategories applies edits; callers must
        /// separately raise SortedPrimitives, which this setter does not.
        /// </summary>
        ObservableCollection<Tuple<OperationPrimitive, string>> PrimitiveSortCategories
        {
            get
            {
                return _primitiveSortCategories;
            }
            set
            {
                _primitiveSortCategories = value;
                NotifyPropertyChanged(string.Empty, nameof(PrimitiveSortCategories));
            }
        }

        /// <summary>
        /// Palette list flattened category by category. Groups come in order of each category's
        /// first appearance, and within a group the entries are sorted by display name. For
        /// example, (A,"Motion"), (B,"General"), (C,"Motion") yields Motion A, Motion C, then
        /// General B.
        /// </summary>
        public IEnumerable<PrimitivesWithCategoryInfo> SortedPrimitives
        {
            get
            {
                var sortedCategories = new List<PrimitivesWithCategoryInfo>();

                // GroupBy never yields an empty group, so the First call below always has an
                // element.
                var categorizedOperations = PrimitiveSortCategories.GroupBy(u => u.Item2).Select(grp => grp.ToList()).ToList();

                foreach (var group in categorizedOperations)
                {
                    var sequenceAllowed = group.Select(i => i.Item1).ToList();

                    var name = group.First().Item2;

                    // With no sequence selected nothing is filtered; otherwise primitives excluded
                    // by the selected sequence are dropped, and a category whose primitives are
                    // all excluded contributes no entries.
                    var myList = sequenceAllowed
                        .Where(item => _selectedMaintenanceSequence == null
                            || !_selectedMaintenanceSequence.ExcludedPrimitives.Contains(item))
                        .Select(item => new PrimitivesWithCategoryInfo
                        {
                            Category = name,
                            Primitive = item,
                            Name = CamelCaseConverter.CamelCaseToFullString(item.ToString()),
                            Description = DescriptionHelper.GetDescription(item)
                        })
                        .ToList();

                    myList = myList.OrderBy(i => i.Name).ToList();

                    sortedCategories.AddRange(myList);
                }
                return sortedCategories;
            }
        }

        /// <summary>
        /// Sequences are reordered so that all sequences of one runtime type sit together, with
        /// types in order of first appearance. A null model list gives an empty list, so
        /// ClearCanvas and Dispose can loop without a check.
        /// </summary>
        private IList<IOperationSequenceViewModel> MaintenanceSequences
        {
            get
            {
                if (_model.MaintenanceSequences != null)
                {
                    var seq = _model.MaintenanceSequences.GroupBy(item => item.GetType())
                        .SelectMany(g => g).ToList();
                    return seq;
                }
                else
                    return new List<IOperationSequenceViewModel>();
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Requires DragCanvas to be set and the model's sequence list to exist, since both are
        /// used without null checks.
        /// </summary>
        public void Initialize()
        {
            Logger.Log(LogLevel.Info, "Initialize - start");
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            DragCanvas.Initialize(this);
            // The list is emptied before the model reloads, so repeated Initialize calls do not
            // duplicate sequences.
            _model.MaintenanceSequences.Clear();
            _model.Initialize(DragCanvas);

            NotifyPropertyChanged("MaintenanceSequences", "Initialize");
            // Every sequence is undrawn first; the selection below then draws only the first one.
            ClearCanvas();
            // May show the unsaved-changes prompt if the previously selected sequence was edited.
            SelectedMaintenanceSequence = _model.First;
            NotifyPropertyChanged("DisplayMaintenanceSequences", "Initialize");

            // Runs after the tree is told to rebuild, so its containers can be looked up for the
            // new selection.
            SelectTreeItem();
            Logger.Log(LogLevel.Info, $"Initialize - end, load time = {stopWatch.ElapsedMilliseconds} ms");
        }

        /// <summary>
        /// Makes WPF re-query CanSaveSequence so the Save button follows HasChanges.
        /// </summary>
        public void CheckForChanges()
        {
            _saveSequenceCommand.RaiseCanExecuteChanged();
        }

        #endregion Public Methods

        #region Public Commands

        /// <summary>
        /// Each command is created lazily on first read of its property and then reused.
        /// </summary>
        private DelegateCommand _addCommand;
        public ICommand AddCommand => _addCommand ?? (_addCommand = new DelegateCommand(Add));

        private DelegateCommand _deleteCommand;
        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new DelegateCommand(Delete));

        private DelegateCommand<OperationSequenceType> _addSequenceCommand;
        /// <summary>
        /// The parameter picks which kind of sequence the model creates.
        /// </summary>
        public ICommand AddSequenceCommand => _addSequenceCommand ?? (_addSequenceCommand = new DelegateCommand<OperationSequenceType>(AddSequence));

        private DelegateCommand _deleteSequenceCommand;
        public ICommand DeleteSequenceCommand => _deleteSequenceCommand ?? (_deleteSequenceCommand = new DelegateCommand(DeleteSequence));

        private DelegateCommand _saveSequenceCommand;
        /// <summary>
        /// The only command here with a can-execute predicate; it is enabled while the selected
        /// sequence has unsaved changes.
        /// </summary>
        public ICommand SaveSequenceCommand => _saveSequenceCommand ?? (_saveSequenceCommand = new DelegateCommand(SaveSequence, CanSaveSequence));


        private DelegateCommand _cloneSequenceCommand;
        public ICommand CloneSequenceCommand => _cloneSequenceCommand ?? (_cloneSequenceCommand = new DelegateCommand(CloneSequence));

        private DelegateCommand _configureCategoriesCommand;
        public ICommand ConfigureCategoriesCommand => _configureCategoriesCommand ?? (_configureCategoriesCommand = new DelegateCommand(ConfigureCategories));

        private DelegateCommand _errorsListCommand;
        public ICommand ErrorsListCommand => _errorsListCommand ?? (_errorsListCommand = new DelegateCommand(ErrorsList));

        #endregion Public Commands

        #region Private Methods

        /// <summary>
        /// Prompts only when the selected sequence has unsaved changes. No discards the edits
        /// through Cancel; Yes, the default, goes through SaveSequence and its printer-status
        /// check.
        /// </summary>
        private void WarnOnChanges()
        {
            if (CanSaveSequence(null))
            {
                var configuration = new MessageBoxConfiguration
                {
                    Buttons = MessageBoxButton.YesNo,
                    DefaultResult = MessageBoxResult.Yes,
                    Image = MessageBoxImage.Warning,
                    Message = $"The sequence '{_selectedMaintenanceSequence.Name}' has been edited. Save Changes?",
                    Title = "Sequence Changed",
                };
                var result = _openSaveFileService.ShowMessageBox(configuration);
                if (result == MessageBoxResult.No)
                {
                    _selectedMaintenanceSequence?.Cancel();
                }
                else
                {
                    SaveSequence();
                }
            }
        }

        /// <summary>
        /// The command parameter is ignored; with no sequence selected the result is false.
        /// </summary>
        private bool CanSaveSequence(object o)
        {
            return _selectedMaintenanceSequence?.HasChanges == true;
        }

        /// <summary>
        /// Selects the model's newly added sequence, rebuilds the tree, highlights the entry, and
        /// saves at once, so a new sequence is persisted without further user action unless the
        /// printer status blocks the save.
        /// </summary>
        private void AddSequence(OperationSequenceType sequenceType)
        {
            _model.AddSequence(sequenceType);
            // If the last list entry and _model.Last are the same object, the second assignment
            // below returns early on the equality check.
            if (_model.MaintenanceSequences != null) SelectedMaintenanceSequence = _model.MaintenanceSequences.Last();
            NotifyPropertyChanged("DisplayMaintenanceSequences", "AddSequence");
            SelectedMaintenanceSequence = _model.Last;
            SelectTreeItem();

            CheckForChanges();
            SaveSequence();
        }

        /// <summary>
        /// When DragCanvas is null the no-sequence warning is skipped and the add is attempted
        /// anyway.
        /// </summary>
        private void Add()
        {
            if (DragCanvas != null && !DragCanvas.HasSequence())
            {
                var configuration = new MessageBoxConfiguration
                {
                    Buttons = MessageBoxButton.OK,
                    DefaultResult = MessageBoxResult.Cancel,
                    Image = MessageBoxImage.Warning,
                    Message = "Select a Maintenance Sequence before adding operations",
                    Title = "Error"
                };
                _openSaveFileService.ShowMessageBox(configuration);

                return;
            }

            if (_selectedPrimitiveOperation != null && _selectedPrimitiveOperation.Item1 != OperationPrimitive.None)
            {
                // The new operator becomes the selection, which also forwards it to the sequence's
                // ProcessSelection before the alias is assigned.
                SelectedControl = _selectedMaintenanceSequence.AddDrawingOperator(_selectedPrimitiveOperation.Item1, null) as DrawingOperator;
                // Gives the new operation a unique default alias based on its name.
                ApplyAlias((IDrawingOperator)SelectedControl);
                CheckForChanges();
            }
        }

        /// <summary>
        /// Removing the sequence's own drawing operator means deleting the whole sequence, which
        /// asks for confirmation; any other operator is removed straight away and the selection
        /// cleared.
        /// </summary>
        private void Delete()
        {
            if (SelectedControl != null)
            {
                if (SelectedControl is SequenceDrawingOperator)
                {
                    DeleteSequence();
                }
                else
                {
                    _selectedMaintenanceSequence.Delete(SelectedControl);
                    SelectedControl = null;
                }
                CheckForChanges();
            }
        }

        /// <summary>
        /// Saves the selected sequence by name. The model signals success with an empty string and
        /// failure with error text, which is shown. After a successful save every sequence is
        /// checked for referential integrity, and problems in other sequences are only reported;
        /// they do not undo the save.
        /// </summary>
        private void SaveSequence()
        {
            // In any of these four printer states the save is refused with a warning and the
            // sequence keeps its pending changes.
            if (_printerAdapter.Status == PrinterStatus.Ready || _printerAdapter.Status == PrinterStatus.Printing || _printerAdapter.Status == PrinterStatus.Paused || _printerAdapter.Status == PrinterStatus.Error)
            {
                var configuration = new MessageBoxConfiguration
                {
                    Buttons = MessageBoxButton.OK,
                    DefaultResult = MessageBoxResult.OK,
                    Image = MessageBoxImage.Warning,
                    Message = "Cannot save sequences while printing",
                    Title = "Illegal Save State"
                };
                _openSaveFileService.ShowMessageBox(configuration);

                return;
            }

            var message = _model.SaveSequence(SelectedMaintenanceSequence.Name);

            if (message != string.Empty)
            {
                var sb = new StringBuilder();

                sb.AppendLine($"Attempt to save '{SelectedMaintenanceSequence.Name}' failed due to errors:");
                sb.AppendLine();
                sb.AppendLine(message);

                 var configuration = new MessageBoxConfiguration
                {
                    Buttons = MessageBoxButton.OK,
                    DefaultResult = MessageBoxResult.OK,
                    Image = MessageBoxImage.Warning,
                    Message = sb.ToString(),
                    Title = "Error saving maintenance sequence"
                };
                _openSaveFileService.ShowMessageBox(configuration);
            }
            else
            {
                // The save should have cleared HasChanges, so this refresh normally disables the
                // Save button.
                CheckForChanges();

                string miscellaneousMessages = _model.CheckAllSequencesReferentialIntegrity();

                if (miscellaneousMessages != string.Empty)
                {
                    var messageToDisplay = new StringBuilder();

                    messageToDisplay.AppendLine($"Sequence '{SelectedMaintenanceSequence.Name}' was saved, but one or more unrelated sequences have referential integrity errors:");
                    messageToDisplay.AppendLine();
                    messageToDisplay.AppendLine(miscellaneousMessages);
                    var config = new MessageBoxConfiguration
                    {
                        Buttons = MessageBoxButton.OK,
                        DefaultResult = MessageBoxResult.OK,
                        Image = MessageBoxImage.Warning,
                        Message = messageToDisplay.ToString(),
                        Title = "Sequence Referential Integrity Errors"
                    };
                    _openSaveFileService.ShowMessageBox(config);
                }
            }
        }

        /// <summary>
        /// The clone is selected and saved even when the model reported an error, which is shown
        /// first; selection then lands on whatever sequence the model holds last.
        /// </summary>
        private void CloneSequence()
        {
            var message = _model.CloneSequence(_selectedMaintenanceSequence);

            if (message != string.Empty)
            {
                var configuration = new MessageBoxConfiguration
                {
                    Buttons = MessageBoxButton.OK,
                    DefaultResult = MessageBoxResult.OK,
                    Image = MessageBoxImage.Warning,
                    Message = SelectedMaintenanceSequence.Name + ": " + message,
                    Title = "Error cloning maintenance sequence"
                };
                _openSaveFileService.ShowMessageBox(configuration);
            }

            if (_model.MaintenanceSequences != null) SelectedMaintenanceSequence = _model.MaintenanceSequences.Last();
            NotifyPropertyChanged("DisplayMaintenanceSequences", "CloneSequence");
            SelectedMaintenanceSequence = _model.Last;
            SelectTreeItem();

            CheckForChanges();
            SaveSequence();
        }

        /// <summary>
        /// Asks for confirmation, defaulting to Cancel, and only an explicit Cancel result aborts.
        /// The model returns an empty string when it deleted the sequence or a reason it refused;
        /// on success the tree is rebuilt and selection moves to the model's last sequence.
        /// </summary>
        private void DeleteSequence()
        {
            if (_selectedMaintenanceSequence != null || SelectedControl is SequenceDrawingOperator)
            {
                var configuration = new MessageBoxConfiguration
                {
                    Buttons = MessageBoxButton.OKCancel,
                    DefaultResult = MessageBoxResult.Cancel,
                    Image = MessageBoxImage.Warning,
                    Message = "Delete entire maintenance sequence '" + SelectedMaintenanceSequence.Name + "'?",
                    Title = "Delete Sequence"
                };
                var result = _openSaveFileService.ShowMessageBox(configuration);

                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
                var message = _model.DeleteSequence(_selectedMaintenanceSequence);

                if (message != string.Empty)
                {
                    configuration = new MessageBoxConfiguration
                    {
                        Buttons = MessageBoxButton.OK,
                        DefaultResult = MessageBoxResult.OK,
                        Image = MessageBoxImage.Warning,
                        Message = message,
                        Title = "Cannot Delete Sequence"
                    };
                    _openSaveFileService.ShowMessageBox(configuration);
                }
                else
                {
                    // The tree is rebuilt before the new selection so that SelectTreeItem searches
                    // the updated roots.
                    NotifyPropertyChanged("DisplayMaintenanceSequences", "DeleteSequence");
                    SelectedMaintenanceSequence = _model.Last;
                    SelectTreeItem();
                }
            }
        }

        /// <summary>
        /// Opens the category editor modally on the current pairs. Only a true dialog result is
        /// applied, and an empty result from Save leaves the categories unchanged. Otherwise the
        /// new pairs replace the collection, are persisted through the adapter, and the palette is
        /// regrouped.
        /// </summary>
        private void ConfigureCategories()
        {
            var dialog = _viewFactory.CreateConfigureCategoriesDialog();
            dialog.DataContext = _viewModelFactory.CreateConfigureCategoriesViewModel(_primitiveSortCategories);
            var result = dialog.ShowDialog();
            if (result != null && (bool)result)
            {
                // Assumes the factory's view model is a ConfigureCategoriesViewModel; any other
                // type makes this cast throw.
                var myCollection = ((ConfigureCategoriesViewModel)dialog.DataContext).Save();
                if (myCollection.Any())
                {
                    PrimitiveSortCategories = new ObservableCollection<Tuple<OperationPrimitive, string>>(myCollection);

                    _maintenanceSequencesAdapter.SavePrimitiveConfigurationCategories(_primitiveSortCategories);

                    NotifyPropertyChanged("SortedPrimitives", "ConfigureCategories");
                }
            }
        }

        /// <summary>
        /// Shows the errors list dialog modally; nothing here depends on how it was closed.
        /// </summary>
        private void ErrorsList()
        {
            var dialog = _viewFactory.CreateErrorRecoverySequenceView();
            dialog.DataContext = _viewModelFactory.CreateErrorsListRecoverySequenceViewModel();
            var result = dialog.ShowDialog();
        }

        #endregion Private Methods

        #region Internal Methods

        /// <summary>
        /// Redraws the selected sequence and refreshes the Save button for any edits made through
        /// the view.
        /// </summary>
        internal void Refresh()
        {
            _selectedMaintenanceSequence?.Draw();
            CheckForChanges();
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Undraws every sequence the model holds, whether or not it is currently drawn.
        /// </summary>
        private void ClearCanvas()
        {
            foreach (var drawingOperator in MaintenanceSequences)
            {
                drawingOperator.Undraw();
            }
        }

        /// <summary>
        /// Expects a sequence to be selected whenever a control is, because the call is made on
        /// _selectedMaintenanceSequence without a null check.
        /// </summary>
        private void ProcessSelection()
        {
            if (_selectedControl != null)
            {
                _selectedMaintenanceSequence.ProcessSelection(_selectedControl);
            }
        }

        /// <summary>
        /// Picks the first alias of the form "&lt;display name&gt;-n", counting from 1, that no
        /// operator on the canvas already uses; with "X-1" and "X-2" taken, the new operator gets
        /// "X-3".
        /// </summary>
        private void ApplyAlias(IDrawingOperator drawingOperator)
        {
            if (drawingOperator == null) return;

            var operationName = CamelCaseConverter.CamelCaseToFullString(drawingOperator.Operation.ToString());

            int count = 1;
            while (true)
            {
                var alias = operationName + $"-{count++}";
                var op = DragCanvas.DrawingOperatorChildren.FirstOrDefault(i => i.OperationViewModel.Alias == alias);
                if (op == null)
                {
                    drawingOperator.OperationViewModel.Alias = alias;
                    return;
                }
            }
        }

        /// <summary>
        /// Walks the top-level category containers, finds the child wrapping the selected sequence
        /// by reference, expands that category and selects the child's container, stopping at the
        /// first match.
        /// </summary>
        private void SelectTreeItem()
        {
            if (SequenceTree == null || _selectedMaintenanceSequence == null) return;
            foreach (var item in SequenceTree.Items)
            {
                // WPF returns null here for items whose container has not been generated yet; such
                // roots are skipped.
                var treeviewItem = SequenceTree.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (treeviewItem?.Items?.Count > 0)
                {
                    List<SequenceHelper> folders = new List<SequenceHelper>();
                    folders.AddRange(treeviewItem.Items.OfType<SequenceHelper>());

                    var sequence = folders.FirstOrDefault(i => i.ViewModel != null && i.ViewModel == _selectedMaintenanceSequence);
                    if (sequence != null)
                    {
                        int r = treeviewItem.Items.IndexOf(sequence);
                        if (r != -1)
                        {
                            treeviewItem.IsExpanded = true;
                            // Expanding alone does not create the child containers; forcing a
                            // layout pass lets ContainerFromItem find the child on the next line.
                            SequenceTree.UpdateLayout();
                            var myItem = treeviewItem.ItemContainerGenerator.ContainerFromItem(treeviewItem.Items[r]) as TreeViewItem;
                            if (myItem != null)
                            {
                                myItem.IsSelected = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes every sequence the model holds, in the type-grouped order of
        /// MaintenanceSequences.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            foreach (var drawingOperator in MaintenanceSequences)
            {
                drawingOperator.Dispose();
            }
        }

        #endregion Private Methods
    }
}
