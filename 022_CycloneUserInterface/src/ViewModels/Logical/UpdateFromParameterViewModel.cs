/*
 * Lets the user bind displayable properties of the steps downstream of this operation to parameter
 * identifiers, then turns those bindings into an update-from-parameter configuration.
 * EnumerateBranch walks the canvas graph from this operation's second connection, numbering
 * operators and collecting their view models. It then reflects each view model's
 * DisplayName-tagged properties into per-step maps and merges them into PrimitvesProperties. The
 * first enumeration that finds a branch applies the saved bindings; Cancel reapplies them later.
 * HasChanges and CreateConfiguration both flatten the bound entries into (step, property,
 * parameter) tuples.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using Common.Business;
using Common.Business.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Commands;
using Cyclone.UserInterface.Controls;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;
using Cyclone.UserInterface.Interfaces.Operations;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class UpdateFromParameterViewModel : LogicalViewModel, IUpdateFromParameterViewModel
    {
        #region Fields

        private readonly IDragCanvas _dragCanvas;
        private readonly IParameterManagerAdapter _parameterManagerAdapter;
        /// <summary>
        /// Highest index handed out so far in the current ParseBranch walk; each destination is
        /// numbered one past it.
        /// </summary>
        private int _lastIndex;
        private PrimitivePropertyParameterMap _selectedPrimitive;
        /// <summary>
        /// Scratch list rebuilt on every enumeration, with one map per collected view model; it is
        /// used to merge into PrimitvesProperties and to prune it.
        /// </summary>
        private readonly IList<PrimitivePropertyParameterMap> _tempPrimitvesProperties;
        private ObservableCollection<PrimitivePropertyParameterMap> _primitvesProperties;
        /// <summary>
        /// Filled by ParseBranch, with each view model added after its descendants.
        /// </summary>
        private readonly IList<IOperationViewModel> _viewModels;
        private IParameter _selectedParameter;
        private ParameterTypeViewModel _selectedTreeItem;
        private PropertySet _selectedProperty;
        /// <summary>
        /// Stays true until the first EnumerateBranch that finds a branch, so saved bindings are
        /// applied once and later enumerations keep the user's edits.
        /// </summary>
        private bool _initializeFromConfiguration;
        private readonly IOpenSaveFileService _openSaveFileService;

        #endregion //Fields

        #region Constructors

        public UpdateFromParameterViewModel(IOperationConfigurationFactory operationConfigurationFactory,
            IOpenSaveFileService openSaveFileService, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.UpdateFromParameter, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            if (dragCanvas == null) throw new ArgumentNullException("dragCanvas");
            // The adapter comes from the service repository rather than the constructor; if it is
            // absent, construction fails.
            _parameterManagerAdapter = InterfaceRepository.Get<IParameterManagerAdapter>();
            if (_parameterManagerAdapter == null) throw new NullReferenceException("_parameterManagerAdapter");
            if (openSaveFileService == null) throw new ArgumentNullException("openSaveFileService");
            _dragCanvas = dragCanvas;
            _openSaveFileService = openSaveFileService;
            _primitvesProperties = new ObservableCollection<PrimitivePropertyParameterMap>();
            _tempPrimitvesProperties = new ObservableCollection<PrimitivePropertyParameterMap>();
            _viewModels = new ObservableCollection<IOperationViewModel>();
            _initializeFromConfiguration = true;
        }

        #endregion // Constructors

        #region Public Members

        public ObservableCollection<PrimitivePropertyParameterMap> PrimitvesProperties
        {
            get { return _primitvesProperties; }
            set
            {
                _primitvesProperties = value;
                NotifyPropertyChanged(propertyName: "PrimitvesProperties");
            }
        }

        public PrimitivePropertyParameterMap SelectedPrimitive
        {
            get
            {
                return _selectedPrimitive;
            }
            set
            {
                _selectedPrimitive = value;
                NotifyPropertyChanged(propertyName: "SelectedPrimitive");
            }
        }

        public PropertySet SelectedProperty
        {
            get
            {
                return _selectedProperty;
            }
            set
            {
                _selectedProperty = value;
                NotifyPropertyChanged(propertyName: "SelectedProperty");
            }
        }

        /// <summary>
        /// Only properties bound to something other than None are written. For example, step A with
        /// X bound to P and Y unbound yields the single tuple (A, X, P). The result also replaces
        /// Configuration, so later HasChanges checks compare against it.
        /// </summary>
        public IOperationConfiguration CreateConfiguration(int index, int nextIndex)
        {
            var list = _primitvesProperties.SelectMany(pair => pair.Keys.Where(i => i.Parameter != ParameterIDs.None), (pair, property) => new Tuple<string, string, ParameterIDs>(pair.Name, property.Name, property.Parameter)).ToList();
            Configuration = OperationConfigurationFactory.CreateUpdateFromParameterConfiguration(Alias, index, nextIndex, list);
            return Configuration;
        }

        public void EnumerateBranch()
        {
            // Finds this operation's own element on the canvas by matching alias.
            var rootElementInChain = _dragCanvas.DrawingOperatorChildren.FirstOrDefault(i => i.OperationViewModel != null && i.OperationViewModel.Alias == Alias);

            // Only the connection at position 1 is followed. If this operation is not on the
            // canvas, or that connection has no destination, the list is cleared instead.
            if (rootElementInChain?.Connections[1].Destination != null)
            {
                var startElementInChain = rootElementInChain.Connections[1].Destination.Origin;
                var start = _dragCanvas.DrawingOperatorChildren.IndexOf(startElementInChain);
                var end = _dragCanvas.DrawingOperatorChildren.Count;

                // Resets every element from the start element's position to the end of the canvas
                // list to -1, which marks it unvisited for ParseBranch; earlier elements keep
                // their numbers. With 10 children and the start at 4, Take(6) of the reversed list
                // covers positions 4 to 9.
                foreach (var moveUp in _dragCanvas.DrawingOperatorChildren.Reverse().Take(end - start).Reverse())
                {
                    moveUp.Index = -1;
                }

                _viewModels.Clear();
                _tempPrimitvesProperties.Clear();

                // Numbering of the branch starts at 1.
                ParseBranch(startElementInChain, 1);

                foreach (IOperationViewModel vm in _viewModels)
                {
                    GetDisplayableProperties(vm);
                }

                // Add any primitives
                if (PrimitvesProperties == null)
                {
                    PrimitvesProperties = new ObservableCollection<PrimitivePropertyParameterMap>();
                }

                // A step already listed keeps its existing map and bindings. A step with no
                // displayable properties is never added.
                foreach (PrimitivePropertyParameterMap set in _tempPrimitvesProperties.Reverse())
                {
                    PrimitivePropertyParameterMap primitive = PrimitvesProperties.FirstOrDefault(i => i.Name == set.Name);

                    if (primitive == null && set.Keys.Any())
                    {
                        PrimitvesProperties.Add(set);
                    }
                }

                // Remove any primitives that are no longer used in the branch
                for (var i = 0; i < PrimitvesProperties.Count; i++)
                {
                    PrimitivePropertyParameterMap primitive = PrimitvesProperties[i];
                    PrimitivePropertyParameterMap found = _tempPrimitvesProperties.FirstOrDefault(o => o.Name == primitive.Name);

                    if (found == null)
                    {
                        PrimitvesProperties.Remove(primitive);
                        i--;
                    }
                }

                // Runs after the merge so the maps it fills already exist.
                if (_initializeFromConfiguration)
                {
                    _initializeFromConfiguration = false;
                    InitializeFromConfiguration(Configuration as IUpdateFromParameterConfiguration);
                }

                // Keeps the current selection if it survived the merge; otherwise selects the
                // first step, or null when the list is empty.
                if (!PrimitvesProperties.Contains(_selectedPrimitive))
                {
                    SelectedPrimitive = PrimitvesProperties?.FirstOrDefault();
                }
            }
            else
            {
                PrimitvesProperties?.Clear();
                SelectedPrimitive = null;
            }
        }

        /// <summary>
        /// Builds a fresh list on every read, with one category view model per Category value
        /// except Unknown, filtered to the None subcategory and with loadOnlyFwParameters off.
        /// </summary>
        public IList<CategoryViewModel> CategoryTree
        {
            get
            {
                var subCategories = new SubCategory[] { SubCategory.None };
                var list = new List<CategoryViewModel>();

                foreach (Category item in Enum.GetValues(typeof(Category)).Cast<Category>())
                {
                    if (item == Category.Unknown)
                        continue;

                    list.Add(new CategoryViewModel(item, subCategoryFilter: subCategories,
                        parameterManagerAdapter: _parameterManagerAdapter, loadOnlyFwParameters: false));
                }

                return list;
            }
        }

        public ParameterTypeViewModel SelectedTreeItem
        {
            get
            {
                return _selectedTreeItem;
            }
            // The tree selection is always stored, but it is copied onto the selected property
            // only when ValidateType passes. On a mismatch a warning is shown and the property
            // keeps its old binding. Raising SelectedPrimitive refreshes views bound through the
            // selected step.
            set
            {
                _selectedTreeItem = value;
                if (_selectedProperty != null)
                {
                    if (ValidateType())
                    {
                        _selectedProperty.Parameter = _selectedTreeItem.ParameterIDs;
                        NotifyPropertyChanged("SelectedPrimitive");
                    }
                }
                NotifyPropertyChanged(propertyName: "SelectedTreeItem");
            }
        }

        public IParameter SelectedParameter
        {
            get
            {
                return _selectedParameter;
            }
            set
            {
                _selectedParameter = value;
                NotifyPropertyChanged(propertyName: "SelectedParameter");
            }
        }

        public override bool HasChanges
        {
            get
            {
                // IsDirty is reset and recomputed on every read.
                IsDirty = false;
                var configuration = Configuration as IUpdateFromParameterConfiguration;
                // Same flattening as CreateConfiguration, so the two sides compare like for like.
                List<Tuple<string, string, ParameterIDs>> configurations = PrimitvesProperties.SelectMany(pair => pair.Keys.Where(i => i.Parameter != ParameterIDs.None), (pair, property) => new Tuple<string, string, ParameterIDs>(pair.Name, property.Name, property.Parameter)).ToList();

                if (configuration?.PropertyMap != null)
                {
                    // A different count of assigned entries is always a change; with equal counts,
                    // a saved entry missing from the current list is a change too.
                    if (configuration.PropertyMap.Count != configurations.Count)
                    {
                        IsDirty = true;
                        return IsDirty;
                    }

                    // Entries are matched by step and property name; a matched entry with a
                    // different parameter is also a change. Saved (A, X, P1) against current (A,
                    // X, P2) is dirty.
                    foreach (Tuple<string, string, ParameterIDs> property in configuration.PropertyMap)
                    {
                        Tuple<string, string, ParameterIDs> newProperty = configurations.FirstOrDefault(i => i.Item1 == property.Item1 && i.Item2 == property.Item2);

                        if (newProperty == null)
                        {
                            IsDirty = true;
                            break;
                        }

                        if (newProperty != null)
                        {
                            if ((newProperty.Item1 != property.Item1 || newProperty.Item2 != property.Item2) || newProperty.Item3 != property.Item3)
                            {
                                IsDirty = true;
                                break;
                            }
                        }
                    }
                }

                // The base result is OR-ed in, so a change the base class detects also marks this
                // one dirty.
                return IsDirty |= base.HasChanges;
            }
        }

        public override void Cancel()
        {
            // Reapplies the saved bindings onto the maps currently listed.
            InitializeFromConfiguration(Configuration as IUpdateFromParameterConfiguration);
        }

        #endregion // Public Members

        #region Private Members

        /// <summary>
        /// Returns true without a type check when the tree item is None, which lets the user clear
        /// a binding. Returns false silently when the adapter or tree item is missing or the
        /// parameter is unknown.
        /// </summary>
        private bool ValidateType()
        {
            if (_parameterManagerAdapter == null || _selectedTreeItem == null)
                return false;

            if (_selectedTreeItem.ParameterIDs == ParameterIDs.None)
                return true;

            var parameter = _parameterManagerAdapter.GetParameter(_selectedTreeItem.ParameterIDs);

            if (parameter != null)
            {
                var type = parameter.ValueType;
                var isValid = false;
                var error = new StringBuilder();

                // Boolean, Float and String need an exact CLR type match. Any value type not
                // listed here is rejected.
                switch (type)
                {
                    case Common.Services.ValueType.Boolean:
                        isValid = (_selectedProperty.Type == typeof(bool));
                        if (!isValid)
                        {
                            error.AppendLine("Type mismatch!");
                            error.AppendLine($"Property type is {TypeToName(_selectedProperty.Type)} but parameter is type Boolean");
                        }
                        break;
                    case Common.Services.ValueType.Float:
                        isValid = (_selectedProperty.Type == typeof(float));
                        if (!isValid)
                        {
                            error.AppendLine("Type mismatch!");
                            error.AppendLine($"Property type is {TypeToName(_selectedProperty.Type)} but parameter is type Float");
                        }
                        break;
                    // An int or uint property passes. Otherwise a TimeSpan property passes only if
                    // the parameter's units are milliseconds, seconds or microseconds. For
                    // example, a long property against a seconds parameter fails with a message
                    // that names the parameter type TimeSpan.
                    case Common.Services.ValueType.Integer:
                        var n = "Integer";
                        isValid = (_selectedProperty.Type == typeof(int) || _selectedProperty.Type == typeof(uint));
                        if (!isValid)
                        {
                            var isDuration = (parameter.Units == Units.Millisecond || parameter.Units == Units.Second || parameter.Units == Units.Microsecond);
                            if (isDuration)
                                n = "TimeSpan";
                            isValid = (_selectedProperty.Type == typeof(TimeSpan) && isDuration);
                        }

                        if (!isValid)
                        {
                            error.AppendLine("Type mismatch!");
                            error.AppendLine($"Property type is {TypeToName(_selectedProperty.Type)} but parameter is type {n}");
                        }
                        break;
                    case Common.Services.ValueType.String:
                        isValid = (_selectedProperty.Type == typeof(string));
                        if (!isValid)
                        {
                            error.AppendLine("Type mismatch!");
                            error.AppendLine($"Property type is {TypeToName(_selectedProperty.Type)} but parameter is type String");
                        }
                        break;
                    default:
                        break;
                }

                // The warning is shown modally over the main window through the file service, and
                // the binding is refused.
                if (!isValid)
                {
                    var message = new MessageBoxConfiguration
                    {
                        Owner = Application.Current.MainWindow,
                        Buttons = MessageBoxButton.OK,
                        DefaultResult = MessageBoxResult.OK,
                        Image = MessageBoxImage.Warning,
                        Message = error.ToString(),
                        Title = "Parameter to Property Mismatch"
                    };

                    _openSaveFileService.ShowMessageBox(message);

                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Any type not listed, such as uint, is reported as Unknown in the mismatch message.
        /// </summary>
        private string TypeToName(Type type)
        {
            if (type == typeof(int))
                return "Integer";
            else
                if (type == typeof(float))
                return "Float";
            else
                if (type == typeof(bool))
                return "Boolean";
            else
                if (type == typeof(string))
                return "String";
            else
                if (type == typeof(TimeSpan))
                return "TimeSpan";
            else
                return "Unknown";
        }

        private void InitializeFromConfiguration(IUpdateFromParameterConfiguration configuration)
        {
            // Properties of a step absent from the map are reset to None; within a listed step,
            // unlisted properties are reset to None.
            IList<Tuple<string, string, ParameterIDs>> map = configuration?.PropertyMap;

            // Nothing changes when there is no saved map or no current list.
            if (_primitvesProperties != null && map != null)
            {
                foreach (PrimitivePropertyParameterMap primitive in _primitvesProperties)
                {
                    // This lookup only checks whether the step appears in the map at all.
                    Tuple<string, string, ParameterIDs> parent = map.FirstOrDefault(i => i.Item1 == primitive.Name);

                    if (parent != null)
                    {
                        foreach (PropertySet property in primitive.Keys)
                        {
                            Tuple<string, string, ParameterIDs> item = map.FirstOrDefault(i => i.Item1 == primitive.Name && i.Item2 == property.Name);

                            if (item != null)
                            {
                                property.Parameter = item.Item3;
                            }
                            else
                            {
                                property.Parameter = ParameterIDs.None;
                            }
                        }
                    }
                    else
                    {
                        foreach (PropertySet property in primitive.Keys)
                        {
                            property.Parameter = ParameterIDs.None;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first walk that numbers unvisited operators (Index -1) and returns at once for
        /// visited ones, which also stops it looping on cycles. Each active connection's
        /// destination is numbered one past the highest number so far. From a start numbered 1, if
        /// the first subtree takes 2 to 4, the second starts at 5.
        /// </summary>
        private void ParseBranch(IDrawingOperator child, int index)
        {
            // Because of the return below, this always ends up equal to index.
            var thisChildIndex = child.Index == -1 ? index : child.Index;

            if (child.Index != -1)
                return;

            child.Index = thisChildIndex;
            _lastIndex = thisChildIndex;

            var validConnections = child.Connections.Where(i => i.IsActive);
            foreach (Controls.DrawingOperations.Connection connection in validConnections)
            {
                ParseBranch(connection.Destination.Origin, index = _lastIndex + 1);
            }

            // Operators without a view model are numbered but not collected.
            if (child.OperationViewModel != null)
            {
                _viewModels.Add(child.OperationViewModel);
            }
        }

        private void GetDisplayableProperties(IOperationViewModel vm)
        {
            var pair = new PrimitivePropertyParameterMap
            {
                Name = vm.Alias
            };

            // Only public properties whose DisplayNameAttribute is declared on the property itself
            // count, since inherit is false; Single() expects exactly one such attribute.
            IEnumerable<(string PropertyName, string DisplayName, Type Type)> properties = vm.GetType().GetProperties()
                  .Where(p => p.IsDefined(typeof(DisplayNameAttribute), false))
                  .Select(p => (p.Name, p.GetCustomAttributes(typeof(DisplayNameAttribute), false).Cast<DisplayNameAttribute>().Single().DisplayName, p.PropertyType));

            foreach (var property in properties)
            {
                pair.Keys.Add(new PropertySet(property.PropertyName, property.DisplayName, property.Type));
            }

            // The map is added even when empty, so it still counts as present when EnumerateBranch
            // prunes, although it is never displayed.
            _tempPrimitvesProperties.Add(pair);
        }

        #endregion //Private Members
    }
}
