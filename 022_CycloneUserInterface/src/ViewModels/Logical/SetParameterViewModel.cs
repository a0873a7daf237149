/*
 * View model for a set-parameter operation: the user picks parameters from a category tree, and
 * each chosen one carries transfer-direction flags and a designer value, alongside a mode, an
 * FW-counters flag and a bypass-cache flag. The list is loaded from the current Configuration on
 * construction and on Cancel, through SetParameters, and is written out as seven-field tuples by
 * CreateConfiguration, which stores the result as Configuration. HasChanges compares the list with
 * the saved tuples position by position, using CompareObjects for the designer value. An
 * IParameterManagerAdapter from InterfaceRepository resolves parameter ids to definitions and must
 * be registered before construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;
using Cyclone.UserInterface.ViewModels.Logical;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System.Linq;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces.Resources;
using ParameterConfigTuple = System.Tuple<Common.Services.ParameterIDs, bool, bool, bool, object, bool, bool>;

namespace Cyclone.UserInterface.ViewModels.Logical;

public class SetParameterViewModel : LogicalViewModel, ISetParameterViewModel
{
    private readonly IParameterManagerAdapter _parameterManagerAdapter;
    private string _prompt;
    private ObservableCollection<SelectableParameter> _parameters;
    private SelectableParameter _selectedItem;
    private ParameterTypeViewModel _selectedTreeItem;
    private SetParameterMode _mode;
    private DelegateCommand _addCommand;
    private DelegateCommand _deleteCommand;
    private bool _isSetFwCounters;
    private bool _bypassCache;

    public SetParameterViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null,
        IDragCanvas dragCanvas = null) : base(OperationPrimitive.SetParameter, operationConfigurationFactory, opConfiguration,
        dragCanvas)
    {
        // Throws NullReferenceException when no adapter is registered, before any other state is
        // set up.
        _parameterManagerAdapter = InterfaceRepository.Get<IParameterManagerAdapter>();
        if (_parameterManagerAdapter == null)
            throw new NullReferenceException(nameof(_parameterManagerAdapter));

        Prompt = "Set Parameters";
        _parameters = new ObservableCollection<SelectableParameter>();
        // Requires _parameters to exist already, since SetParameters clears and refills that
        // collection.
        SetParameters();
    }

    /// <summary>
    /// Commands are created on first access and then reused.
    /// </summary>
    public ICommand AddCommand => _addCommand ?? (_addCommand = new DelegateCommand(Add));

    public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new DelegateCommand(Delete));

    public string Prompt
    {
        get
        {
            return _prompt;
        }
        set
        {
            _prompt = value;
            NotifyPropertyChanged(string.Empty, nameof(Prompt));
        }
    }

    [DisplayName("true if set FW counters")]
    public bool IsSetFwCounters
    {
        get
        {
            return _isSetFwCounters;
        }
        set
        {
            _isSetFwCounters = value;
            NotifyPropertyChanged(string.Empty, nameof(IsSetFwCounters));
        }
    }

    public bool BypassCache 
    {
        get
        {
            return _bypassCache;
        }
        set
        {
            _bypassCache = value;
            NotifyPropertyChanged(string.Empty, nameof(BypassCache));
        }
    }

    /// <summary>
    /// Built anew on every read: one CategoryViewModel per Category value except Unknown and All,
    /// each with SubCategory.All hidden, so bindings get fresh instances each time.
    /// </summary>
    public IList<CategoryViewModel> CategoryTree
    {
        get
        {
            var hideItems = new[] { SubCategory.All };

            var categoryTree = new List<CategoryViewModel> { };
            foreach (var category in System.Enum.GetValues(typeof(Category)).Cast<Category>())
            {
                if (category == Category.Unknown || category == Category.All)
                    continue;

                categoryTree.Add(new CategoryViewModel(category, hideItems, null, null, _parameterManagerAdapter));
            }

            return categoryTree;
        }
    }

    public ParameterTypeViewModel SelectedTreeItem
    {
        get { return _selectedTreeItem; }
        set
        {
            _selectedTreeItem = value;
            NotifyPropertyChanged(nameof(SelectedTreeItem));
        }
    }

    public ObservableCollection<SelectableParameter> Parameters
    {
        get { return _parameters; }
        set
        {
            _parameters = value;
            NotifyPropertyChanged(string.Empty, nameof(Parameters));
        }
    }

    public SelectableParameter SelectedItem
    {
        get { return _selectedItem; }
        set
        {
            _selectedItem = value;
            NotifyPropertyChanged(string.Empty, nameof(SelectedItem));
        }
    }

    /// <summary>
    /// index and nextIndex go straight to the factory together with the current Mode and both
    /// flags.
    /// </summary>
    public IOperationConfiguration CreateConfiguration(int index, int nextIndex)
    {
        var parameterList = GetParameterList();

        Configuration = OperationConfigurationFactory.CreateSetParameterConfiguration(Alias, index, nextIndex, 
            new List<ParameterConfigTuple>(parameterList), Mode, IsSetFwCounters, _bypassCache);

        return Configuration;
    }

    #region IWorkspaceViewModel
    
    public override bool HasChanges
    {
        get
        {
            var opConfig = Configuration as ISetParameterConfiguration;

           // With no ISetParameterConfiguration, the bool is compared with null, which is always
           // unequal, so HasChanges is true; the short-circuit also keeps opConfig.BypassCache
           // from being read in that case.
           if (_isSetFwCounters != opConfig?.IsSetFwCounters || opConfig.BypassCache != BypassCache)
                return true;
            
            if (opConfig?.ParameterList != null)
            {
                // Mode is compared only when a saved list exists; order matters, so the same
                // parameters in a different order count as a change.
                if (opConfig.ParameterList.Count != Parameters.Count || opConfig.Mode != Mode) return true;
                for (var i = 0; i < Parameters.Count; i++)
                {
                    // Tuple fields map as Item1 id, Item2 DbToPrinter, Item3 UserToDb, Item4
                    // DesignerToPrinter, Item5 designer value, Item6 PrinterToDb, Item7
                    // DesignerToDb, matching GetParameterList.
                    if (Parameters[i].Parameter.ParameterIDs != opConfig.ParameterList[i].Item1 ||
                        Parameters[i].DirectionDbToPrinter != opConfig.ParameterList[i].Item2 ||
                        Parameters[i].DirectionUserToDb != opConfig.ParameterList[i].Item3 ||
                        Parameters[i].DirectionDesignerToPrinter != opConfig.ParameterList[i].Item4 ||
                        Parameters[i].DirectionPrinterToDb != opConfig.ParameterList[i].Item6 ||
                        Parameters[i].DirectionDesignerToDb != opConfig.ParameterList[i].Item7 ||
                        !CompareObjects(Parameters[i].DesignerValue, opConfig.ParameterList[i].Item5))
                    {
                        return true;
                    }
                }

            }
            else
            {
                // No saved list: any entry at all is a change.
                if (Parameters.Any())
                    return true;
            }

            return base.HasChanges;
        }
    }

    public override void Cancel()
    {
        // Restores from Configuration through SetParameters; when there is no
        // ISetParameterConfiguration nothing is reset.
        SetParameters();
    }

    /// <summary>
    /// Compares a current designer value (item1) with a saved one (item2) according to item1's
    /// type, parsing item2's text, e.g. int 5 against "5" is equal.
    /// </summary>
    private bool CompareObjects(object item1, object item2)
    {
        if (item1 == null && item2 == null)
            return true;

        // When only one of the two is null, they are not equal.
        if (item1 == null || item2 == null)
            return false;

        if (item1 is int)
        {
            // A failed parse falls through the later type checks to false, e.g. int 3 against
            // "abc".
            if (int.TryParse(item2.ToString(), out var value2))
                return (int)item1 == value2;
        }
        if (item1 is float)
        {
            // float.Epsilon is the smallest positive float, so this holds only for an exact match:
            // 1.0f against "1.0" is equal, while 1.0f against "1.0001" is not.
            if (float.TryParse(item2.ToString(), out var valueB))
                return Math.Abs((float)item1 - valueB) < float.Epsilon;
        }
        if (item1 is bool)
        {
            if (bool.TryParse(item2.ToString(), out var valueB))
                return (bool)item1 == valueB;
        }
        if (item1 is string)
        {
            return ((string)item1) == item2.ToString();
        }

        // Any other item1 type, such as double, compares as unequal.
        return false;
    }

    #endregion IWorkspaceViewModel

    #region private

    private void Add()
    {
        if (_selectedTreeItem != null)
        {
            // A parameter already in the list is not added twice; entries are matched by
            // ParameterIDs.
            var paramExisting = Parameters.FirstOrDefault(i => i.Parameter.ParameterIDs == _selectedTreeItem.ParameterIDs);
            if (paramExisting != null)
                return;

            IParameter parameterConfig = _parameterManagerAdapter.GetParameter(_selectedTreeItem.ParameterIDs);
            // Ids unknown to the adapter are logged and skipped.
            if (parameterConfig == null)
            {
                Logger.Log(LogLevel.Error, $"Parameter {_selectedTreeItem.ParameterIDs} not found, check parameters in Cyclone.db");
                return;
            }
            // New entries start selected with DirectionUserToDb turned on.
            var paramSelectableNew = new SelectableParameter(parameterConfig) { IsSelected = true, DirectionUserToDb = true };
            Parameters.Add(paramSelectableNew);
            NotifyPropertyChanged("Parameters", "Add");
        }           
    }

    private void Delete()
    {
        if (_selectedItem != null)
        {
            _parameters.Remove(_selectedItem);
            // Selection moves to the first remaining entry, or to null once the list is empty.
            SelectedItem = Parameters.FirstOrDefault();
        }
    }

    /// <summary>
    /// Get the list of parameters with Selected directions
    /// </summary>
    /// <returns>List of parameters with directions</returns>
    private IList<ParameterConfigTuple> GetParameterList()
    {
        var result = new List<ParameterConfigTuple>();

        foreach (var param in _parameters)
        {
            // Field order must match the reads in HasChanges and SetParameters; the designer value
            // sits at Item5, before PrinterToDb and DesignerToDb.
            result.Add(new ParameterConfigTuple(param.Parameter.ParameterIDs, param.DirectionDbToPrinter,
                param.DirectionUserToDb, param.DirectionDesignerToPrinter, param.DesignerValue,
                param.DirectionPrinterToDb, param.DirectionDesignerToDb));
        }

        return result;
    }

    private void SetParameters()
    {
        // Without a saved set-parameter configuration nothing is touched, leaving the constructor
        // defaults or the current edits.
        var opConfig = Configuration as ISetParameterConfiguration;
        if (opConfig == null)
            return;

        Mode = opConfig.Mode;
        IsSetFwCounters = opConfig.IsSetFwCounters;
        BypassCache = opConfig.BypassCache;

        if (opConfig.ParameterList != null)
        {
            _parameters.Clear();
            // Ids the adapter no longer knows are dropped, so the loaded list can be shorter than
            // the saved one, and HasChanges then reports true because the counts differ.
            foreach (var tuple in opConfig.ParameterList)
            {
                var config = _parameterManagerAdapter.GetParameter(tuple.Item1);
                if (config != null)
                {
                    var param = new SelectableParameter(config)
                    {
                        IsSelected = true,
                        DirectionDbToPrinter = tuple.Item2,
                        DirectionUserToDb = tuple.Item3,
                        DirectionDesignerToPrinter = tuple.Item4,
                        DesignerValue = tuple.Item5,
                        DirectionPrinterToDb = tuple.Item6,
                        DirectionDesignerToDb = tuple.Item7
                    };
                    _parameters.Add(param);
                }
            }
        }
    }

    #endregion private

    public SetParameterMode Mode
    {
        get
        {
            return _mode;
        }
        set
        {
            // An equal mode returns early, so neither notification fires.
            if (_mode == value)
                return;

            _mode = value;
            NotifyPropertyChanged(string.Empty, nameof(Mode));
            // Also notifies for ConfigureParameterOneByOne, which is derived from Mode.
            NotifyPropertyChanged("ConfigureParameterOneByOne", nameof(Mode));
        }
    }

    /// <summary>
    /// Values of SetParameterMode as produced by EnumHelper for binding.
    /// </summary>
    public IEnumerable<ValueDescription> Modes => EnumHelper.GetEnumBinding<SetParameterMode>();

    /// <summary>
    /// True only in ConfigureOneByOne mode.
    /// </summary>
    public bool ConfigureParameterOneByOne => _mode == SetParameterMode.ConfigureOneByOne;
}
