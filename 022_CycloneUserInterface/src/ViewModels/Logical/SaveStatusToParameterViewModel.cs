/*
 * Edits a save-status-to-parameter step, which holds an ordered list of rows, each giving a
 * parameter ID, a math operation, a term and the UpdateDb and UpdateFw flags. The user picks a
 * parameter in CategoryTree, AddCommand appends a row for it, and DeleteCommand removes the
 * selected row. Rows are loaded from a configuration in the constructor and again in Cancel by
 * InitializeFromConfiguration, which appends, so the list must be emptied first. HasChanges
 * compares the rows with the stored configuration's tuple list, and CreateConfiguration turns the
 * rows back into tuples in list order.
 */
namespace Cyclone.UserInterface.ViewModels.Logical
{
    using System;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Operations;
    using Common.Business;
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Interfaces.Configuration.Operation;
    using Common.CommandClient.Interfaces;
    using Common.Services;
    using Common.Services.Interfaces;
    using Common.Utilities;
    using Interfaces;
    using Interfaces.Logical;
    using Jaldetia.Common.Utilities.MVVM;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;

    public class SaveStatusToParameterViewModel : LogicalViewModel, ISaveStatusToParameterViewModel
    {
        private readonly IParameterManagerAdapter _parameterManagerAdapter;
        private DelegateCommand _addCommand;
        private DelegateCommand _deleteCommand;
        private ParameterOperation _selectedParameterOperation;
        private ParameterTypeViewModel _selectedTreeItem;
        private ObservableCollection<ParameterOperation> _parameterOperations;
        private readonly IOpenSaveFileService _openSaveFileService;

        public SaveStatusToParameterViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOpenSaveFileService openSaveFileService, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.SaveStatusToParameter, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // The adapter supplies the parameter tree and each row's value type; a missing adapter
            // or file service stops construction with an exception.
            _parameterManagerAdapter = InterfaceRepository.Get<IParameterManagerAdapter>();
            if (_parameterManagerAdapter == null) throw new NullReferenceException(nameof(_parameterManagerAdapter));
            _openSaveFileService = openSaveFileService ?? throw new ArgumentNullException(nameof(openSaveFileService));
            // Created empty before InitializeFromConfiguration runs, because that method adds to
            // this collection.
            _parameterOperations = new ObservableCollection<ParameterOperation>();
            // Takes the passed configuration or the factory default; null or a different type
            // leaves the list empty.
            var configuration = opConfiguration == null ? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.SaveStatusToParameter) as ISaveStatusToParameterConfiguration : opConfiguration as ISaveStatusToParameterConfiguration;
            InitializeFromConfiguration(configuration);

        }

        #region Public Properties
        /// <summary>
        /// Each command is created on first read and reused afterwards.
        /// </summary>
        public ICommand AddCommand => _addCommand ?? (_addCommand = new DelegateCommand(Add));
        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new DelegateCommand(Delete));

        public ObservableCollection<ParameterOperation> ParameterOperations
        {
            get => _parameterOperations;
            set
            {
                // Replacing the collection changes what Add, Delete, HasChanges and
                // CreateConfiguration work on, since they all read this field.
                _parameterOperations = value;
                NotifyPropertyChanged(string.Empty, nameof(ParameterOperations));
            }
        }

        public ParameterOperation SelectedParameterOperation
        {
            get => _selectedParameterOperation;
            set
            {
                _selectedParameterOperation = value;
                NotifyPropertyChanged(string.Empty, nameof(SelectedParameterOperation));
            }
        }
        #endregion

        /// <inheritdoc />
        public IOperationConfiguration CreateConfiguration(int index, int nextIndex)
        {
            // One tuple per row, in collection order: parameter ID, math operation, term,
            // UpdateDb, UpdateFw.
            var parameterList = new List<Tuple<ParameterIDs, MathOperation, object, bool, bool>>();
            foreach (var operation in _parameterOperations)
            {
                parameterList.Add(new Tuple<ParameterIDs, MathOperation, object, bool, bool>(operation.ParameterIDs, operation.MathOperation, operation.Term, operation.UpdateDb, operation.UpdateFw));
            }
            Configuration = OperationConfigurationFactory.CreateSaveStatusToParameterConfiguration(Alias, index, nextIndex, parameterList);

            return Configuration;
        }
        /// <summary>
        /// The categories that use this parameter
        /// </summary>
        public IList<CategoryViewModel> CategoryTree
        {
            get
            {
                // Builds a new list on every read: Internal is skipped, each other category gets
                // an array holding only SubCategory.Invalid as its second argument, and categories
                // without children are dropped.
                var subCategoryTreeItems = new []{SubCategory.Invalid};
                var categories = new List<CategoryViewModel>();
                foreach (Category category in Enum.GetValues(typeof(Category)).Cast<Category>())
                {
                    if (category == Category.Internal) continue;
                    var categoryModel = new CategoryViewModel(category, subCategoryTreeItems, null,null,_parameterManagerAdapter);
                    if (categoryModel.Children.Any()) categories.Add(categoryModel);
                }

                return categories;
            }
        }

        /// <summary>
        /// Only stores the selection; Add reads it, and Delete runs only while it is non-null.
        /// </summary>
        public ParameterTypeViewModel SelectedTreeItem
        {
            get => _selectedTreeItem;
            set
            {
                _selectedTreeItem = value;
                NotifyPropertyChanged(nameof(SelectedTreeItem));
            }
        }
        #region Private Methods
        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as ISaveStatusToParameterConfiguration;

                if (configuration?.ParameterList != null)
                {
                    // With a stored list, a different row count is a change at once, for example 2
                    // stored entries against 3 rows returns true.
                    if (configuration.ParameterList.Count != _parameterOperations.Count)
                    {
                        return true;
                    }

                    // With equal counts, every stored entry needs a row whose five fields all
                    // compare equal with ==; the first entry without one marks a change.
                    foreach (var item in configuration.ParameterList)
                    {
                        var operations = _parameterOperations.FirstOrDefault(i => i.ParameterIDs == item.Item1 && i.MathOperation == item.Item2 && i.Term == item.Item3 && i.UpdateDb == item.Item4 && i.UpdateFw == item.Item5);
                        if (operations == null)
                        {
                            return true;
                        }
                    }
                }
                else if (_parameterOperations.Any())
                {
                    // No stored list but at least one row also counts as a change.
                    return true;
                }

                // Only when the rows match, or both sides are empty, does the base class decide.
                return base.HasChanges;
            }
        }

        public override void Cancel()
        {
            // Clearing comes first because InitializeFromConfiguration appends rather than
            // replaces.
            _parameterOperations.Clear();
            InitializeFromConfiguration(Configuration as ISaveStatusToParameterConfiguration);
        }

        private void Add()
        {
            // Does nothing without a tree selection; a parameter already in the list is not added
            // again, so Add gives each parameter ID at most one row.
            if (_selectedTreeItem != null)
            {
                var operation = _parameterOperations.FirstOrDefault(i => i.ParameterIDs == _selectedTreeItem.ParameterIDs);
                if (operation == null)
                {
                    // A new row starts as Set with term 0 and takes its value type from the
                    // adapter's parameter.
                    var parameter = _parameterManagerAdapter.GetParameter(_selectedTreeItem.ParameterIDs);
                    _parameterOperations.Add(new ParameterOperation(_openSaveFileService)
                    {
                        ParameterIDs = _selectedTreeItem.ParameterIDs,
                        MathOperation = MathOperation.Set,
                        Term = 0,
                        Type = parameter.ValueType
                    });
                }
                // Selects the last row, which is the new one when a row was added and the existing
                // last row otherwise.
                SelectedParameterOperation = _parameterOperations.LastOrDefault();
            }
        }

        private void Delete()
        {
            if (_selectedTreeItem != null)
            {
                // Removes the selected row and selects the first remaining one, or null once the
                // list is empty.
                ParameterOperations.Remove(_selectedParameterOperation);
                SelectedParameterOperation = ParameterOperations.FirstOrDefault();
                NotifyPropertyChanged(nameof(ParameterOperations), nameof(Delete));
            }
        }

        private void InitializeFromConfiguration(ISaveStatusToParameterConfiguration configuration)
        {
            if (configuration?.ParameterList != null)
            {
                foreach (var item in configuration.ParameterList)
                {
                    // Item2 is parsed back through its name; when parsing fails, operation keeps
                    // MathOperation's default value.
                    Enum.TryParse(item.Item2.ToString(), out MathOperation operation);
                    var parameter = _parameterManagerAdapter.GetParameter(item.Item1);
                    // Each stored tuple becomes a row with the same five values; a parameter the
                    // adapter cannot find gets the Int value type.
                    _parameterOperations.Add(new ParameterOperation(_openSaveFileService)
                    {
                        ParameterIDs = item.Item1,
                        MathOperation = operation,
                        Term = item.Item3,  
                        UpdateDb = item.Item4,
                        UpdateFw = item.Item5,
                        Type = parameter != null ? parameter.ValueType : Common.Services.ValueType.Int
                    });
                }
            }
        }
        #endregion

    }
}
