/*
 * Edits a repeat step whose count comes either from a fixed number or from a parameter chosen in
 * CategoryTree. UseParameter switches between these two modes and clears the other mode's value,
 * so the order in which the constructor and Cancel assign properties decides the final state.
 * RepeatStringToDisplay gives a short text for whichever mode is on. HasChanges compares four
 * fields with the stored Configuration, and CreateConfiguration combines the mode and parameter
 * with a count and progress flag passed in by the caller.
 */
namespace Cyclone.UserInterface.ViewModels.Logical
{
    using Common.Business.Interfaces.Factories;
    using Common.Business.Operations;
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Interfaces.Configuration.Operation;
    using Common.CommandClient.Interfaces;
    using Common.Services;
    using Common.Services.Interfaces;
    using Common.Utilities;
    using Interfaces;
    using Interfaces.Logical;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class RepeatViewModel : LogicalViewModel, IRepeatViewModel
    {
        private readonly IParameterManagerAdapter _parameterManagerAdapter;
        private int _numRepeats;
        private bool _useParameter;
        private ParameterTypeViewModel _selectedTreeItem;
        private ParameterIDs _selectedParameter;
        private bool _isUpdateProgress;
        #region Public Properties

        public string RepeatStringToDisplay
        {
            get
            {
                if (UseParameter)
                {
                    var value = _selectedParameter.ToString();
                    // In parameter mode the text is the parameter enum's name cut to its first 10
                    // characters: a 14-character name shows 10, while a name of 10 or fewer shows
                    // whole.
                    return string.IsNullOrEmpty(value) ? value : value.Length <= 10 ? value : value.Substring(0, 10) ;
        }
            // In fixed mode the count itself is shown, for example 5 gives "5".
            return _numRepeats.ToString();
        }

        // The setter ignores its value and only raises a change notification, letting callers
        // force the text to refresh.
        set => NotifyPropertyChanged(string.Empty, nameof(RepeatStringToDisplay));
}
        public RepeatViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.Repeat, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var configuration = opConfiguration == null ? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.Repeat) as IRepeatConfiguration : opConfiguration as IRepeatConfiguration;
            // The adapter comes from InterfaceRepository and feeds CategoryTree; construction
            // fails with NullReferenceException when it is not registered.
            _parameterManagerAdapter = InterfaceRepository.Get<IParameterManagerAdapter>();
            if (_parameterManagerAdapter == null) throw new NullReferenceException(nameof(_parameterManagerAdapter));
            if (configuration != null)
            {
                // UseParameter is assigned last and its setter clears the other mode, so a
                // configuration with UseParameter true ends with NumRepeats 0, and one with false
                // ends with SelectedParameter Invalid.
                NumRepeats = configuration.NumRepeats;
                SelectedParameter = configuration.Parameter;
                UseParameter = configuration.UseParameter;
                IsUpdateProgress = configuration.IsUpdateProgress;
            }
        }

        /// <summary>
        /// The categories that use this parameter
        /// </summary>
        public IList<CategoryViewModel> CategoryTree
        {
            get
            {
                // Builds a new list on every read: each Category except Internal gets a
                // CategoryViewModel given an array holding only ValueType.Int, and categories with
                // no children are left out.
                var subCategoryTreeItems = new[] { Common.Services.ValueType.Int };
                var categories = new List<CategoryViewModel>();
                foreach (Category category in Enum.GetValues(typeof(Category)).Cast<Category>())
                {
                    if (category == Category.Internal) continue;
                    var categoryModel = new CategoryViewModel(category, null, null, subCategoryTreeItems, _parameterManagerAdapter);
                    if (categoryModel.Children.Any()) categories.Add(categoryModel);
                }

                return categories;
            }
        }
        /// <summary>
        /// The number of times to repeat the next group of operations.
        /// </summary>
        public int NumRepeats
        {
            get => _numRepeats;
            set
            {
                _numRepeats = value;
                NotifyPropertyChanged(nameof(NumRepeats));
                // The display text depends on the count, so it is notified too.
                NotifyPropertyChanged(nameof(RepeatStringToDisplay), nameof(NumRepeats));
            }
        }
        /// <summary>
        /// Whether or not to use a parameter for the number of times to perform the operation.
        /// </summary>
        public bool UseParameter
        {
            get => _useParameter;
            set
            {
                _useParameter = value;
                // Turning the mode off resets the parameter and tree selection; turning it on
                // zeroes the fixed count. Both branches go through setters, so their notifications
                // fire as well.
                if (!_useParameter)
                {
                    SelectedParameter = ParameterIDs.Invalid;
                    // Clearing the tree item calls SetParameterRepeat with Invalid, which leaves
                    // the count alone because _useParameter is already false.
                    SelectedTreeItem = null;
                }
                else
                {
                    NumRepeats = 0;
                }
                NotifyPropertyChanged(string.Empty, nameof(UseParameter));
                NotifyPropertyChanged(nameof(NotUseParameter), nameof(UseParameter));
                NotifyPropertyChanged(nameof(RepeatStringToDisplay), nameof(UseParameter));
            }
        }
        /// <summary>
        /// Inverse of UseParameter for bindings; it has no field of its own and is notified by the
        /// UseParameter setter.
        /// </summary>
        public bool NotUseParameter => !_useParameter;
        /// <summary>
        /// The parameter to use for the number of Repeats for this group.
        /// </summary>
        public ParameterIDs SelectedParameter
        {
            get => _selectedParameter;
            set
            {
                _selectedParameter = value;
                NotifyPropertyChanged(nameof(SelectedParameter));
                NotifyPropertyChanged(nameof(RepeatStringToDisplay), nameof(SelectedParameter));
            }
        }

        public bool IsUpdateProgress
        {
            get => _isUpdateProgress;
            set
            {
                _isUpdateProgress = value;
                NotifyPropertyChanged(string.Empty, nameof(IsUpdateProgress));
            }
        }

        public ParameterTypeViewModel SelectedTreeItem
        {
            get => _selectedTreeItem;
            set
            {
                _selectedTreeItem = value;
                // Zeroes NumRepeats while parameter mode is on, then copies the item's parameter
                // ID, or Invalid for a null item, into SelectedParameter.
                SetParameterRepeat(_selectedTreeItem?.ParameterIDs ?? ParameterIDs.Invalid);
                SelectedParameter = _selectedTreeItem?.ParameterIDs ?? ParameterIDs.Invalid;
                NotifyPropertyChanged(nameof(SelectedTreeItem));
            }
        }

        /// <summary>
        /// Re-applies the parameter-mode rule for an existing valid selection, leaving NumRepeats
        /// at 0.
        /// </summary>
        internal void CheckParameterValue()
        {
            if (UseParameter && SelectedParameter != ParameterIDs.Invalid)
            {
                SetParameterRepeat(SelectedParameter);
            }
        }

        /// <summary>
        /// Zeroes the fixed count while parameter mode is on and leaves it unchanged otherwise.
        /// </summary>
        private void SetParameterRepeat(ParameterIDs parameterType)
        {
            if (_useParameter)
            {
                NumRepeats = 0;
            }
        }
        #endregion

        /// <inheritdoc />
        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;
                if (Configuration is IRepeatConfiguration configuration)
                {
                    // A difference in count, mode, parameter or progress flag counts as a change;
                    // without a repeat configuration only the base check applies.
                    hasChanges = _numRepeats != configuration.NumRepeats || configuration.UseParameter != _useParameter || configuration.Parameter != SelectedParameter || configuration.IsUpdateProgress != IsUpdateProgress;
                }

                return base.HasChanges || hasChanges;
            }
        }

        public override void Cancel()
        {
            base.Cancel();

            if (Configuration is IRepeatConfiguration configuration)
            {
                NumRepeats = configuration.NumRepeats;
                // Unlike in the constructor, SelectedParameter is assigned after UseParameter, so
                // the stored parameter comes back even when UseParameter is false; NumRepeats is
                // still zeroed when it is true.
                UseParameter = configuration.UseParameter;
                SelectedParameter = configuration.Parameter;
                IsUpdateProgress = configuration.IsUpdateProgress;
            }
        }

        /// <inheritdoc />
        public IOperationConfiguration CreateConfiguration(int id, int nextOperationId, int repeatOperationId, int numRepeats, bool isUpdateProgress)
        {
            // Count and progress flag come from the arguments, not from NumRepeats or
            // IsUpdateProgress, while mode and parameter come from this view model; the result
            // becomes the new Configuration.
            Configuration = OperationConfigurationFactory.CreateRepeatConfiguration(Alias, id, nextOperationId, repeatOperationId, numRepeats, _useParameter, SelectedParameter, isUpdateProgress);

            return Configuration;
        }
    }
}
