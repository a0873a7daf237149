/*
 * A view model edits a list of parameter-action rules for a ParameterAction operation. Rows live
 * in StatusItems, and each row names a parameter, an action, a value and a logic item. Rows are
 * picked from a parameter tree that is built once and shared by every instance. The SimplifiedRule
 * projection turns the rows into tuples. CreateConfiguration persists those tuples, and HasChanges
 * compares them with the stored Configuration. Cancel reloads the rows from that Configuration
 * through LoadRules.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.CommandClient.Interfaces.Base;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces.Logical;
using Cyclone.UserInterface.ViewModels.Configuration;
using Jaldetia.Common.Utilities.MVVM;
using ValueType = Common.Services.ValueType;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class ParameterActionViewModel : ConditionalViewModel, IParameterActionViewModel
    {
        private StatusItem _selectedItem;
        private StatusItem _selectedTreeItem;
        private readonly Rule _rule;
        private bool _bypassCache;
        private readonly IParameterManagerAdapter _parameterManagerAdapter;
        private DelegateCommand _addCommand;
        private DelegateCommand _deleteCommand;
        /// <summary>
        /// This field is static, so the tree built by RegisterParameters is cached for the life of
        /// the process and reused by all instances.
        /// </summary>
        private static IEnumerable<StatusItem> _statusItemTree;

        public ParameterActionViewModel(IOperationConfigurationFactory operationConfigurationFactory, Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration opConfiguration = null) 
            : base(OperationPrimitive.ParameterAction, new CancellationTokenSource(), operationConfigurationFactory, opConfiguration)
        {
            // The adapter comes from InterfaceRepository and must be registered before
            // construction, or the constructor throws.
            _parameterManagerAdapter = InterfaceRepository.Get<IParameterManagerAdapter>();
            if (_parameterManagerAdapter == null) throw new NullReferenceException("_parameterManagerAdapter");

            // An explicit opConfiguration takes precedence over the factory's logical
            // configuration. The 'as' cast yields null for any other configuration type, which
            // leaves Prompt, Tooltip and BypassCache unset and StatusItems not created.
            var config = opConfiguration == null
                ? operationConfigurationFactory
                    .GetLogicalConfiguration(OperationPrimitive.ParameterAction) as IParameterActionConfiguration
                : opConfiguration as IParameterActionConfiguration;

            if (config != null)
            {
                Prompt = config.Prompt;
                Tooltip = config.Tooltip;
                BypassCache = config.BypassCache;
                StatusItems = new ObservableCollection<StatusItem>();
                LoadRules(config);
            }

            // _rule is created after LoadRules runs. Only Add and RemoveRule update it.
            _rule = new Rule();
        }
        public ICommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new DelegateCommand(Add));
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new DelegateCommand(Delete));
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id, int trueIndex, int falseIndex)
        {
            // Reading SimplifiedRule here also rewrites Tooltip. The stored Configuration becomes
            // the baseline that HasChanges and Cancel compare against.
            Configuration = OperationConfigurationFactory.CreateParameterActionConfiguration(Alias, id, trueIndex, falseIndex, Title, Prompt, SimplifiedRule, _bypassCache);
            return Configuration;
        }

        /// <summary>
        /// A missing or mistyped old configuration always counts as changed. Otherwise the rule
        /// count, Prompt and BypassCache are compared first, then each rule entry by position, and
        /// only then the base class state.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                var oldConfig = Configuration as IParameterActionConfiguration;
                if (oldConfig == null) return true;

                var newRule = SimplifiedRule;
                if (newRule == null)
                    return oldConfig.Rule != null || base.HasChanges;
                if (oldConfig.Rule == null)
                    return newRule.Count > 0 || oldConfig.Prompt != Prompt || oldConfig.BypassCache != BypassCache || base.HasChanges;
                if (oldConfig.Rule.Count != newRule.Count || oldConfig.Prompt != Prompt || oldConfig.BypassCache != BypassCache) return true;

                if (newRule.Any())
                {
                    for (int counter = 0; counter < oldConfig.Rule.Count; counter++)
                    {
                        var o1 = oldConfig.Rule[counter].Item3;
                        var o2 = newRule[counter].Item3;

                        // Values are compared by the new value's type. Strings ignore case, and
                        // Singles match within 0.001, so old 1.0 and new 1.0004 differ by 0.0004
                        // and count as equal. Any other type uses Equals.
                        if (o2 is String)
                        {
                            if (!String.Equals(o1.ToString(), o2.ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }
                        }
                        else if (newRule[counter].Item3 is Single)
                        {
                            // A value that doesn't parse as Single on either side counts as a
                            // change.
                            if (!Single.TryParse(o1.ToString(), out var f1) || !Single.TryParse(o2.ToString(), out var f2) || Math.Abs(f1 - f2) > 0.001) return true;
                        }
                        else if (!(Equals(o1, o2)))
                        {
                            return true;
                        }

                        if (oldConfig.Rule[counter].Item1 != newRule[counter].Item1 ||
                            oldConfig.Rule[counter].Item2 != newRule[counter].Item2 ||
                            oldConfig.Rule[counter].Item4 != newRule[counter].Item4)
                        {
                            return true;
                        }
                    }
                }

                return base.HasChanges;
            }
        }

        /// <summary>
        /// Cancel does nothing when there are no changes. Otherwise the base state is reverted
        /// first, and then the rows, Prompt and BypassCache are reloaded from the stored
        /// configuration.
        /// </summary>
        public override void Cancel()
        {
            if (HasChanges)
            {
                base.Cancel();
                if (Configuration is IParameterActionConfiguration config)
                {
                    LoadRules(config);
                    Prompt = config.Prompt;
                    BypassCache = config.BypassCache;
                }
            }
        }

        public StatusItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                NotifyPropertyChanged("", nameof(SelectedItem));
            }
        }

        /// <summary>
        /// This property is write-only. The selection is only read by Add.
        /// </summary>
        public StatusItem SelectedTreeStatusItem
        {
            set
            {
                _selectedTreeItem = value;
                NotifyPropertyChanged("", nameof(SelectedTreeStatusItem));
            }
        }

        public bool BypassCache
        {
            get => _bypassCache;
            set
            {
                _bypassCache = value;
                NotifyPropertyChanged("", nameof(BypassCache));
            }
        }

        public ObservableCollection<StatusItem> StatusItems { get; }
        /// <summary>
        /// Each read returns the shared cached tree, and only the first read builds it.
        /// </summary>
        public IEnumerable<StatusItem> StatusItemTree => RegisterParameters();

        /// <summary>
        /// (ParameterIDs, ActionItem, Value, LogicItem).
        /// </summary>
        private IList<Tuple<ParameterIDs, ActionItem, Object, LogicItem>> SimplifiedRule
        {
            // Each row's Name is parsed back into a ParameterIDs value. A name that doesn't parse
            // keeps the default value that TryParse writes to its out argument.
            get
            {
                var result = new List<Tuple<ParameterIDs, ActionItem, Object, LogicItem>>();
                foreach (var statusItem in StatusItems)
                {
                    Object value = statusItem.SetValue;
                    ParameterIDs.TryParse(statusItem.Name, out ParameterIDs parameterId);
                    result.Add(new Tuple<ParameterIDs, ActionItem, Object, LogicItem>(parameterId, statusItem.SelectedActionItem, value, statusItem.SelectedLogicItem));
                }

                // As a side effect, Tooltip is rebuilt with one line per rule in the form "id
                // action value logic". The value is omitted for ON and OFF actions, so a
                // switch-only rule reads "id ON logic". With no rows, Tooltip is left unchanged.
                if (result.Any())
                {
                    var strBuilder = new System.Text.StringBuilder(result.Count * 40);
                    foreach (var newRule in result)
                    {
                        strBuilder.Append(newRule.Item1);
                        strBuilder.Append(" ");
                        strBuilder.Append(newRule.Item2);
                        strBuilder.Append(" ");
                        if (newRule.Item2 != ActionItem.ON && newRule.Item2 != ActionItem.OFF)
                        {
                            strBuilder.Append(newRule.Item3);
                            strBuilder.Append(" ");
                        }

                        strBuilder.Append(newRule.Item4);
                        strBuilder.Append("\r\n");
                    }

                    Tooltip = strBuilder.ToString();
                }

                return result;
            }
        }

        public override void InitializeData()
        {
        }

        internal bool IsStatusSelected { get; set; }

        private IEnumerable<StatusItem> RegisterParameters()
        {
            // The tree is built from every Category and SubCategory pair. A subcategory with no
            // parameters adds no node.
            if (_statusItemTree != null) return _statusItemTree;

            var result = new List<StatusItem>();
            var subCategories = (SubCategory[])Enum.GetValues(typeof(SubCategory));
            foreach (var category in (Category[])Enum.GetValues(typeof(Category)))
            {
                var categoryNode = new StatusItem(category.ToString(), null, EnumHelper.Description(category), Units.NONE, null);
                foreach (var subCategory in subCategories)
                {
                    var parameters = _parameterManagerAdapter.GetParameters(category, subCategory, false);
                    if (parameters == null || parameters.Length == 0)
                    {
                        continue;
                    }

                    // ANALYZE and FILTER parameters are attached directly under the category node.
                    // Every other subcategory gets its own intermediate node.
                    var subCategoryNode = (subCategory == SubCategory.ANALYZE || subCategory == SubCategory.FILTER)
                                              ? categoryNode
                                              : new StatusItem(subCategory.ToString(), null, string.Empty, Units.NONE, null);



                    foreach (var parameter in parameters)
                    {
                        subCategoryNode.Children.Add(new StatusItem(parameter.ParameterIDs.ToString(), parameter.Name, parameter.Description,
                                                parameter.Units, ParameterTypeToDotNetType(parameter.ValueType))
                        { UseDynamic = true});
                    }

                    // Intermediate nodes are sorted by Name before they are attached. Parameters
                    // placed directly on the category are ordered by the category-level sort
                    // below.
                    if (subCategoryNode != categoryNode)
                    {
                        subCategoryNode.Children = subCategoryNode.Children.OrderBy(i => i.Name).ToList();
                        categoryNode.Children.Add(subCategoryNode);
                    }
                }

                // Categories that end up with no children are left out of the tree.
                if (categoryNode.Children.Any())
                {
                    categoryNode.Children = categoryNode.Children.OrderBy(i => i.Name).ToList();
                    result.Add(categoryNode);
                }
            }

            _statusItemTree = result;
            return _statusItemTree;
        }

        private void Add()
        {
            // Add needs both IsStatusSelected and a tree selection. The new row is a copy of the
            // tree item and is hooked to OnTypeChange so the list can refresh it.
            if (IsStatusSelected && _selectedTreeItem != null)
            {
                var item = new StatusItem(_selectedTreeItem, false, false);
                item.TypeChange += OnTypeChange;
                StatusItems.Add(item);
                _rule.AddItem(item);
			    // Last() is the row just added. It defaults to the first available action, and
			    // that row then becomes the selection.
			    StatusItems.Last().SelectedActionItem = StatusItems.Last().ActionItems.First().Item1;
                SelectedItem = StatusItems.LastOrDefault();
            }
        }

        private void Delete()
        {
            if (IsStatusSelected && _selectedItem != null)
            {
                RemoveRule(_selectedItem);
            }
        }

        private void RemoveRule(StatusItem statusItem)
        {
            _rule?.DeleteItem(statusItem);
            StatusItems.Remove(statusItem);
            // The field is assigned directly, so no SelectedItem change notification is raised
            // here.
            _selectedItem = StatusItems.FirstOrDefault();
        }

        /*
		 * Used to refresh UI when data type change.
		 * */
        void OnTypeChange(object sender, EventArgs e)
        {
            // Removing and reinserting the row at the same index makes the ObservableCollection
            // raise remove and add events. Bound views then rebuild that row.
            var idx = StatusItems.IndexOf(sender as StatusItem);
            if (idx == -1)
                return;

            var item = sender as StatusItem;
            StatusItems.Remove(sender as StatusItem);
            StatusItems.Insert(idx, item); // raises a notify property changed event
        }

        private Type ParameterTypeToDotNetType(ValueType parameterType)
        {
            // Bool, Float, Integer and String map to their .NET types, and any other value type
            // maps to Object.
            switch (parameterType)
            {
                case ValueType.Bool:
                    return typeof(Boolean);
                case ValueType.Float:
                    return typeof(Single);
                case ValueType.Integer:
                    return typeof(Int32);
                case ValueType.String:
                    return typeof(String);
                default:
                    return typeof(Object);
            }
        }

        private void LoadRules(IParameterActionConfiguration configuration)
        {
            // A null configuration or rule list keeps the current rows. Otherwise the rows are
            // cleared and rebuilt.
            var rules = configuration?.Rule;
            if (rules == null) return;

            StatusItems.Clear();
            foreach (var rule in rules)
            {
                // Entries with an UNDEFINED id are skipped. Every other entry is looked up in the
                // adapter for its name, description, units and type.
                if (rule.Item1 == ParameterIDs.UNDEFINED)
                    continue;

                var ruleName = rule.Item1.ToString();
                var parameter = _parameterManagerAdapter.GetParameter(rule.Item1);
                var item = new StatusItem(ruleName, parameter.Name, parameter.Description, parameter.Units, ParameterTypeToDotNetType(parameter.ValueType), rule.Item3)
                {
                    SelectedActionItem = rule.Item2,
                    SelectedLogicItem = rule.Item4,
                    IsExpression = false,
                    IsExtendedExpression = false
                };
                item.TypeChange += OnTypeChange;
                StatusItems.Add(item);
            }
        }
    }
}
