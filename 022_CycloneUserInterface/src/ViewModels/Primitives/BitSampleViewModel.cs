/*
 * Backs an editor for a bit-sample operation. It keeps three editable lists: sampled status items
 * that form the rule, expressions, and extended expressions. It loads them from a stored
 * bit-sample configuration and writes them back through the configuration factory. Items are
 * picked from a tree of status properties that is built once from the private wrapper classes and
 * cached in a static field shared by every instance. The view sets the selected tree and list
 * items and IsStatusSelected, then runs AddCommand or DeleteCommand, and that selection decides
 * which list changes; HasChanges, Cancel and CreateConfiguration compare, reload and save the
 * lists.
 */
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Utilities;
using Cyclone.UserInterface.ViewModels.Logical;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.Hardware.Interfaces.Printer;
using static System.String;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class BitSampleViewModel : PrimitiveViewModel, Common.Business.Interfaces.Operations.IBitSample
    {
        #region Private Fields

        private bool _useStepIdIndex;

        /// <summary>
        /// Holds only the items added through the status branch of Add and is told of each removal
        /// in RemoveRule. It is created after the loads in the constructor, so items loaded from
        /// configuration are never added to it.
        /// </summary>
        private readonly BitSampleRule _rule;

        private BitSampleItem _selectedItem;

        /// <summary>
        /// Write-only selections pushed from the view's trees. Add reads them in a fixed priority:
        /// status item (with IsStatusSelected), then expression item, then extended expression
        /// item.
        /// </summary>
        private BitSampleItem _selectedTreeItem;

        private BitSampleItem _selectedTreeExpressionItem;

        private BitSampleItem _selectedTreeExtendedExpressionItem;

        private SampleExpression _selectedSampleExpression;

        private SampleExtendedExpression _selectedSampleExtendedExpression;

        private DelegateCommand _addCommand;
        private DelegateCommand _deleteCommand;

        /// <summary>
        /// Static, so the tree built by RegisterInterfaces is shared by every instance and is built
        /// only by the first caller.
        /// </summary>
        private  static IEnumerable<BitSampleItem> _bitSampleItemTree;

        #endregion

        public BitSampleViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory,
            Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.BitSample, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // An explicitly passed configuration wins; otherwise the factory's BitSample
            // configuration is used. A configuration of another kind casts to null.
            var configuration = opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.BitSample) as
                    IBitSampleConfiguration
                : opConfiguration as IBitSampleConfiguration;

            // The three collections are created only when a bit-sample configuration was resolved;
            // without one they stay null.
            if (configuration != null)
            {
                UseStepIdIndex = configuration.UseStepIdIndex;
                BitSampleItems = new ObservableCollection<BitSampleItem>();
                Expressions = new ObservableCollection<SampleExpression>();
                ExtendedExpressions = new ObservableCollection<SampleExtendedExpression>();

                // LoadRules function has to be called prior to LoadExpressions as load expression function uses the 
                // updated BitSampleItems from LoadRules
                LoadRules(configuration);
                LoadExpressions(configuration);
                LoadExtendedExpressions(configuration);
            }

            // Created after the loads, so the loaded rule items are not part of it.
            _rule = new BitSampleRule();
        }

        #region Public Properties

        public BitSampleItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                NotifyPropertyChanged("", "SelectedItem");
            }
        }

        public SampleExpression SelectedSampleExpression
        {
            get => _selectedSampleExpression;
            set
            {
                _selectedSampleExpression = value;
                NotifyPropertyChanged("", "SelectedSampleExpression");
            }
        }

        public SampleExtendedExpression SelectedSampleExtendedExpression
        {
            get => _selectedSampleExtendedExpression;
            set
            {
                _selectedSampleExtendedExpression = value;
                NotifyPropertyChanged("", "SelectedSampleExtendedExpression");
            }
        }

        /// <summary>
        /// Write-only, like the next two properties; only Add reads the backing field.
        /// </summary>
        public BitSampleItem SelectedTreeBitSampleItem
        {
            set
            {
                _selectedTreeItem = value;
                NotifyPropertyChanged("", "SelectedTreeBitSampleItem");
            }
        }

        public BitSampleItem SelectedTreeExpressionItem
        {
            set
            {
                _selectedTreeExpressionItem = value;
                NotifyPropertyChanged("", "SelectedTreeExpressionItem");
            }
        }

        public BitSampleItem SelectedTreeExtendedExpressionItem
        {
            set
            {
                _selectedTreeExtendedExpressionItem = value;
                NotifyPropertyChanged("", "SelectedTreeExtendedExpressionItem");
            }
        }

        public bool UseStepIdIndex
        {
            get => _useStepIdIndex;
            set
            {
                _useStepIdIndex = value;
                NotifyPropertyChanged("", "UseStepIdIndex");
            }
        }

        #endregion

        #region Public Queried Properties
        /// <summary>
        /// Rebuilt on every get from the BitLogicTypes enum, for binding a choice list.
        /// </summary>
        public IEnumerable<Common.Utilities.ValueDescription> AllBitLogics => Common.Utilities.EnumHelper.GetEnumBinding<BitLogicTypes>();

        public ObservableCollection<BitSampleItem> BitSampleItems { get; }

        public ObservableCollection<SampleExpression> Expressions { get; }

        public ObservableCollection<SampleExtendedExpression> ExtendedExpressions { get; }

        /// <summary>
        /// Each get goes through RegisterInterfaces, which returns the cached static tree after the
        /// first call.
        /// </summary>
        public IEnumerable<BitSampleItem> BitSampleItemTree => RegisterInterfaces();

        /// <summary>
        /// Compares the current lists, flattened by the Simplified* properties, with the stored
        /// configuration. A count mismatch returns true at once, while per-index differences set a
        /// flag that is combined with base.HasChanges at the end.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                var hasRuleChanged = false;
                var hasExpressionChanged = false;
                var hasExtendedExpressionChanged = false;
                if (Configuration is IBitSampleConfiguration configuration)
                {
                    if (SimplifiedRule != null)
                    {
                        // A change of UseStepIdIndex is detected only inside this block, which
                        // runs when SimplifiedRule is non-null; that getter always returns a list.
                        if (configuration.Rule.Count != SimplifiedRule.Count ||
                            configuration.UseStepIdIndex != UseStepIdIndex)
                            return true;

                        if (SimplifiedRule.Any())
                        {
                            for (var i = 0; i < configuration.Rule.Count; i++)
                            {
                                // Only the qualified name (Item1) and units (Item3) are compared
                                // by index. A changed Type (Item2) alone does not count as a
                                // change.
                                if (configuration.Rule[i].Item1 != SimplifiedRule[i].Item1 ||
                                    configuration.Rule[i].Item3 != SimplifiedRule[i].Item3)
                                {
                                    hasRuleChanged = true;
                                    break;
                                }
                            }
                        }
                    }

                    // SimplifiedExpressions is null when there are no expressions, so deleting
                    // every stored expression is reported here.
                    if (SimplifiedExpressions == null && configuration.Expressions?.Any() == true) return true;
                    if (SimplifiedExpressions != null)
                    {
                        // SimplifiedExpressions is never an empty list, only null or non-empty, so
                        // equal non-zero counts lead to the element-wise check.
                        if (configuration.Expressions.Count != SimplifiedExpressions.Count) return true;

                        if (SimplifiedExpressions.Any())
                        {
                            for (var i = 0; i < configuration.Expressions.Count; i++)
                            {
                                // Terms are compared by their text. For example, two distinct
                                // objects that both print as "5" are equal, and two null terms
                                // compare as null == null. Item5, the value type, is not compared.
                                if (configuration.Expressions[i].Item1 != SimplifiedExpressions[i].Item1 ||
                                    configuration.Expressions[i].Item2 != SimplifiedExpressions[i].Item2 ||
                                    configuration.Expressions[i].Item3 != SimplifiedExpressions[i].Item3 ||
                                    configuration.Expressions[i].Item4?.ToString() !=
                                    SimplifiedExpressions[i].Item4?.ToString() ||
                                    configuration.Expressions[i].Item6 != SimplifiedExpressions[i].Item6)
                                {
                                    hasExpressionChanged = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (SimplifiedExtendedExpressions != null)
                    {
                        // The check mirrors the expressions block, but there is no
                        // null-versus-stored test before it.
                        if (configuration.ExtendedExpressions.Count != SimplifiedExtendedExpressions.Count) return true;

                        if (SimplifiedExtendedExpressions.Any())
                        {
                            for (var i = 0; i < configuration.ExtendedExpressions.Count; i++)
                            {
                                // Item4 is the right-hand item's qualified name, compared as a
                                // string value. Item5, always bool on the current side, is not
                                // compared.
                                if (configuration.ExtendedExpressions[i].Item1 !=
                                        SimplifiedExtendedExpressions[i].Item1 ||
                                    configuration.ExtendedExpressions[i].Item2 !=
                                        SimplifiedExtendedExpressions[i].Item2 ||
                                    configuration.ExtendedExpressions[i].Item3 !=
                                        SimplifiedExtendedExpressions[i].Item3 ||
                                    configuration.ExtendedExpressions[i].Item4 !=
                                        SimplifiedExtendedExpressions[i].Item4 ||
                                    configuration.ExtendedExpressions[i].Item6 !=
                                        SimplifiedExtendedExpressions[i].Item6)
                                {
                                    hasExtendedExpressionChanged = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                return base.HasChanges || hasRuleChanged || hasExpressionChanged || hasExtendedExpressionChanged;
            }
        }
        #endregion Public Queried Properties

        #region Public Methods

        /// <summary>
        /// Reverts edits by rebuilding all three lists from the stored Configuration. Rules must
        /// load before expressions so that the expression pass can link to them. New items are
        /// created with fresh event subscriptions.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();
            if (Configuration is IBitSampleConfiguration configuration)
            {
                LoadRules(configuration);
                LoadExpressions(configuration);
                LoadExtendedExpressions(configuration);
                // Restored last because it is a plain value with no dependency on the lists.
                UseStepIdIndex = configuration.UseStepIdIndex;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Created lazily once per instance and then reused.
        /// </summary>
        public System.Windows.Input.ICommand AddCommand => _addCommand ?? (_addCommand = new DelegateCommand(Add));

        public System.Windows.Input.ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new DelegateCommand(Delete));

        #endregion

        /// <summary>
        /// Saves the current lists through the factory and keeps the result as Configuration, so
        /// later HasChanges calls compare against this saved state. The expression lists are passed
        /// as null when they are empty.
        /// </summary>
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateBitSampleConfiguration(Alias, id, nextId, SimplifiedRule,
                SimplifiedExpressions, SimplifiedExtendedExpressions, UseStepIdIndex);
            return Configuration;
        }

        #region Private Helpers

        /// <summary>
        /// Flattens BitSampleItems in list order into (qualified name, type, units). HasChanges
        /// compares entries by index, so reordering items counts as a change. Unlike the other two
        /// Simplified lists, this one returns an empty list rather than null.
        /// </summary>
        private IList<Tuple<string, Type, Common.Services.Units>> SimplifiedRule
        {
            get
            {
                var result = new List<Tuple<string, Type, Common.Services.Units>>();
                foreach (var item in BitSampleItems)
                {
                    var value = item.SetValue;
                    if (item.IsExpression)
                    {
                        if (item.SetValue is Expression setValue)
                        {
                            value = setValue.Alias;
                        }
                    }

                    if (item.IsExtendedExpression)
                    {
                        if (item.SetValue is ExtendedExpression)
                        {
                            value = item.Value;
                        }
                    }

                    result.Add( new Tuple<string, Type, Common.Services.Units>(item.QualifiedName, item.Type, item.Units));
                }
                return result;
            }
        }

        /// <summary>
        /// Flattens Expressions into (alias, qualified name, operation, term, CLR type, units). It
        /// returns null when there are none, which HasChanges and CreateConfiguration rely on.
        /// </summary>
        private IList<Tuple<string, string, MathOperation, object, Type, Common.Services.Units>> SimplifiedExpressions
        {
            get
            {

                var result = new List<Tuple<string, string, MathOperation, object, Type, Common.Services.Units>>();
                foreach (var item in Expressions)
                {
                    // string is the fallback: any value type other than Boolean, Integer or Float
                    // maps to typeof(string).
                    var type = typeof(string);
                    switch (item.Type)
                    {
                        case Common.Services.ValueType.Boolean:
                            type = typeof(bool);
                            break;
                        case Common.Services.ValueType.Integer:
                            type = typeof(int);
                            break;
                        case Common.Services.ValueType.Float:
                            type = typeof(float);
                            break;
                    }
                    result.Add(new Tuple<string, string, MathOperation, object, Type, Common.Services.Units>(item.Alias,
                        item.QualifiedName, item.MathOperation, item.Term, type, item.Units));
                }
                return result.Any() ? result : null;
            }
        }

        public override void InitializeData()
        {
        }

        /// <summary>
        /// Set outside this class. When true, Add and Delete act on the rule list before the
        /// expression lists are considered.
        /// </summary>
        internal bool IsStatusSelected { get; set; }

        /// <summary>
        /// Returns a list holding a single "Status Elements" root. LoadExpressions and
        /// LoadExtendedExpressions search from it through BitSampleItemTree.First().
        /// </summary>
        private IEnumerable<BitSampleItem> RegisterInterfaces()
        {
            if (_bitSampleItemTree != null)
            {
                return _bitSampleItemTree;
            }

            // The root has no qualified name or type of its own; it only groups the registered
            // properties.
            var statusRoot = new BitSampleItem("Status Elements", null, "Status Information", Common.Services.Units.Undefined, null, null);
            var rootCollection = new List<BitSampleItem> 
            {
                statusRoot
            };

            // Each wrapper type is registered under the same root, in this order.
            BitSampleItem.RegisterProperties(typeof(IPrinterStatusMonitor), statusRoot);
            BitSampleItem.RegisterProperties(typeof(MaterialManagerWrapper), statusRoot);
            BitSampleItem.RegisterProperties(typeof(MaintenanceManagerFacade), statusRoot);
            BitSampleItem.RegisterProperties(typeof(ErrorManagerFacade), statusRoot);
            BitSampleItem.RegisterProperties(typeof(PrintManagerWrapper), statusRoot);
            BitSampleItem.RegisterProperties(typeof(StateMachineWrapper), statusRoot);
            BitSampleItem.RegisterProperties(typeof(JobQueueManagerWrapper), statusRoot);
            BitSampleItem.RegisterProperties(typeof(MachineConfigurationWrapper), statusRoot);
            BitSampleItem.RegisterProperties(typeof(MaterialPumpManagerWrapper), statusRoot);
            BitSampleItem.RegisterProperties(typeof(DiagnosticManagerWrapper), statusRoot);
            // The root's children are re-sorted by Name, so the displayed order does not follow
            // the registration order above.
            statusRoot.Children = statusRoot.Children.OrderBy(i => i.Name).ToList();
            _bitSampleItemTree = rootCollection;

            return _bitSampleItemTree;
        }

        /// <summary>
        /// Flattens ExtendedExpressions into (alias, qualified name, operation, right-hand
        /// qualified name, type, units). The type is always bool, and the right-hand name is null
        /// when no right-hand item is chosen. Returns null when the list is empty.
        /// </summary>
        private IList<Tuple<string, string, ExtendedOperation, string, Type, Common.Services.Units>> SimplifiedExtendedExpressions
        {
            get
            {
                var result = new List<Tuple<string, string, ExtendedOperation, string, Type, Common.Services.Units>>();
                foreach (var item in ExtendedExpressions)
                {
                    result.Add(new Tuple<string, string, ExtendedOperation, string, Type, Common.Services.Units>(item.Alias,
                        item.QualifiedName, item.ExtendedOperation, item.RightHandBitSampleItem?.QualifiedName, typeof(bool), item.Units));
                }
                return result.Any() ? result : null;
            }
        }

        /// <summary>
        /// Adds one entry from the tree selection, checking status, then expression, then extended
        /// expression. The status and extended branches both put a new item into BitSampleItems and
        /// select it. The expression branch fills only Expressions.
        /// </summary>
        private void Add()
        {
            if (IsStatusSelected && _selectedTreeItem != null)
            {
                // A copy of the tree node flagged as neither expression nor extended expression;
                // OnTypeChange refreshes its row when its type changes.
                var bitSampleItem = new BitSampleItem(_selectedTreeItem, false, false);
                bitSampleItem.TypeChange += OnTypeChange;
                BitSampleItems.Add(bitSampleItem);
                _rule.AddItem(bitSampleItem);
                SelectedItem = BitSampleItems.LastOrDefault();
            }
            else if (_selectedTreeExpressionItem != null)
            {
                // The new expression takes the item's Name as its alias, with the default
                // operation and no term.
                var expBitSampleItem = new BitSampleItem(_selectedTreeExpressionItem, true, false);
                var expression = new SampleExpression(expBitSampleItem, expBitSampleItem.Name, default(MathOperation), null);
                Expressions.Add(expression);
            }
            else if (_selectedTreeExtendedExpressionItem != null)
            {
                // The alias number starts one past the current count and is raised until no
                // existing extended expression uses it.
                var aliasCount = ExtendedExpressions.Count + 1;
                while (ExtendedExpressions.Any(i => i.Alias == $"ExtendedExpression{aliasCount}")) aliasCount++;
                // For example, with aliases ExtendedExpression1 and ExtendedExpression3 the count
                // starts at 3, which is taken, so ExtendedExpression4 is used.
                var leftBitSampleItem = new BitSampleItem(_selectedTreeExtendedExpressionItem, false, true);
                leftBitSampleItem.Alias = $"ExtendedExpression{aliasCount}";
                // The whole status tree is passed in so that a right-hand item can be chosen
                // later; the right-hand item starts as null.
                var extendedExpression = new SampleExtendedExpression(BitSampleItemTree, leftBitSampleItem, leftBitSampleItem.Alias, null, default(ExtendedOperation));
                ExtendedExpressions.Add(extendedExpression);

                // Calling GetType requires the copied node to carry a non-null SetValue.
                var sampleType = leftBitSampleItem.SetValue.GetType();
                // The rule entry uses the alias as both name and qualified name. Delete and both
                // extended-expression handlers find it again by matching its DisplayName against
                // the alias.
                var extExpBitSampleItem = new BitSampleItem(leftBitSampleItem.Alias, leftBitSampleItem.Alias, Empty,
                    Common.Services.Units.Undefined, sampleType, leftBitSampleItem.SetValue) { IsExpression = false, IsExtendedExpression = true };
                extExpBitSampleItem.TypeChange += OnTypeChange;
                // These keep the rule entry's name and type in step with later edits to the
                // extended expression.
                extendedExpression.ExtendedExpressionAliasChange += OnExtendedExpressionAliasChange;
                extendedExpression.ExtendedExpressionTypeChange += OnExtendedExpressionTypeChange;
                BitSampleItems.Add(extExpBitSampleItem);

                SelectedItem = BitSampleItems.LastOrDefault();
            }
        }

        /// <summary>
        /// Removes the selected entry, checking the status list first, then expressions, then
        /// extended expressions. Rule entries and extended expressions are paired by alias text, so
        /// deleting either side removes its partner too.
        /// </summary>
        private void Delete()
        {
            if (IsStatusSelected && SelectedItem != null)
            {
                // If the rule entry's DisplayName matches an extended expression alias, that
                // extended expression is removed along with the entry.
                var extendedExpression = ExtendedExpressions.FirstOrDefault(i => i.Alias == _selectedItem.DisplayName);
                if (extendedExpression != null)
                {
                    ExtendedExpressions.Remove(extendedExpression);
                }
                RemoveRule(SelectedItem);
            }
            else if (_selectedSampleExpression != null)
            {
                // Only the expression is removed. Rule items whose SetValue refers to it are left
                // as they are.
                Expressions.Remove(_selectedSampleExpression);
            }
            else if (_selectedSampleExtendedExpression != null)
            {
                // Finds the rule entry created for this extended expression by matching its
                // DisplayName to the alias.
                var bitSampleItem = BitSampleItems.FirstOrDefault(i => i.DisplayName == _selectedSampleExtendedExpression.Alias);
                if (bitSampleItem != null)
                {
                    RemoveRule(bitSampleItem);
                }

                ExtendedExpressions.Remove(_selectedSampleExtendedExpression);
            }
        }

        /// <summary>
        /// Removes the item from both the tracking rule and the list, then moves the selection to
        /// the first remaining item, or null if the list is empty.
        /// </summary>
        private void RemoveRule(BitSampleItem bitSampleItem)
        {
            _rule?.DeleteItem(bitSampleItem);
            BitSampleItems.Remove(bitSampleItem);
            // Assigns the field rather than SelectedItem, so no property-change notification is
            // raised for the new selection.
            _selectedItem = BitSampleItems.FirstOrDefault();
        }

        /// <summary>
        /// Removes the item and inserts it again at the same index. The collection then raises
        /// remove and add notifications, so bound views redraw the row. Items not in the list are
        /// ignored.
        /// </summary>
        private void OnTypeChange(object sender, EventArgs e)
        {
            var index = BitSampleItems.IndexOf(sender as BitSampleItem);
            if (index != -1)
            {
                var bitSampleItem = sender as BitSampleItem;
                BitSampleItems.Remove(sender as BitSampleItem);
                BitSampleItems.Insert(index, bitSampleItem);
            }
        }

        /// <summary>
        /// Renames the rule entry whose DisplayName equals the old alias, keeping the alias-text
        /// pairing with its extended expression intact.
        /// </summary>
        private void OnExtendedExpressionAliasChange(object sender, RuleExtendedExpressionAliasEventArgs e)
        {
            var bitSampleItem = BitSampleItems.FirstOrDefault(i => i.DisplayName == e.OldName);
            if (bitSampleItem != null)
            {
                bitSampleItem.Name = e.NewName;
                bitSampleItem.UndecoratedName = e.NewName;
            }
        }

        private void OnExtendedExpressionTypeChange(object sender, RuleExtendedExpressionTypeEventArgs e)
        {
            var bitSampleItem = BitSampleItems.FirstOrDefault(i => i.DisplayName == e.Name);
            if (bitSampleItem != null)
            {
                // Maps the new value type to a CLR type in the same way as SimplifiedExpressions.
                // A value outside these four cases leaves Type unchanged.
                switch (e.NewType)
                {
                    case Common.Services.ValueType.Boolean:
                        bitSampleItem.Type = typeof(bool);
                        break;
                    case Common.Services.ValueType.Float:
                        bitSampleItem.Type = typeof(float);
                        break;
                    case Common.Services.ValueType.Integer:
                        bitSampleItem.Type = typeof(int);
                        break;
                    case Common.Services.ValueType.String:
                        bitSampleItem.Type = typeof(string);
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the rule list from the configuration's rule tuples (qualified name, type,
        /// units). An item is flagged as expression or extended expression when an entry of that
        /// kind has the same first element.
        /// </summary>
        private void LoadRules(IBitSampleConfiguration configuration)
        {
            // Without stored rules the current items are kept, because the early return comes
            // before Clear.
            if (configuration?.Rule == null) return;
            BitSampleItems.Clear();
            foreach (var rule in configuration.Rule)
            {
                // Entries with a null or empty qualified name are dropped.
                if (IsNullOrEmpty(rule.Item1)) continue;
                var name = rule.Item1;
                // The display name is the text after the last dot. For example,
                // "Status.Printer.IsReady" gives "IsReady", and a name with no dot is kept whole.
                var idx = rule.Item1.LastIndexOf(".", StringComparison.Ordinal);
                if (idx != -1)
                {
                    name = rule.Item1.Substring(idx + 1);
                }

                var isExpression = false;
                if (configuration.Expressions?.Any() == true)
                {
                    // The expression's first element is compared with the rule's qualified name.
                    var expression = configuration.Expressions.FirstOrDefault(i => i.Item1 == rule.Item1);
                    if (expression != null)
                    {
                        isExpression = true;
                    }
                }

                var isExtendedExpression = false;
                if (configuration.ExtendedExpressions?.Any() == true)
                {
                    var expression = configuration.ExtendedExpressions.FirstOrDefault(i => i.Item1 == rule.Item1);
                    if (expression != null)
                    {
                        isExtendedExpression = true;
                    }
                }

                var bitSampleItem = new BitSampleItem(name, rule.Item1, Empty, rule.Item3, rule.Item2, null)
                    { IsExpression = isExpression, IsExtendedExpression = isExtendedExpression };
                bitSampleItem.TypeChange += OnTypeChange;
                // Setting Type here cannot reorder anything: OnTypeChange ignores items not yet in
                // BitSampleItems, and this item is added only on the next line.
                if (bitSampleItem.IsExpression)
                    bitSampleItem.Type = typeof(Expression);
                BitSampleItems.Add(bitSampleItem);
            }
        }

        /// <summary>
        /// Rebuilds Expressions from stored tuples (alias, qualified name, operation, term, …). It
        /// then links each expression-flagged rule item to its expression, which is why rules must
        /// be loaded first.
        /// </summary>
        private void LoadExpressions(IBitSampleConfiguration configuration)
        {
            if (configuration?.Expressions == null) return;
            Expressions.Clear();
            foreach (var expression in configuration.Expressions)
            {
                // Entries with an empty qualified name, or whose name is not found in the status
                // tree, are skipped silently.
                if (IsNullOrEmpty(expression.Item2)) continue;
                var item = FindInTree(BitSampleItemTree.First(), expression.Item2);
                if (item == null)
                {
                    continue;
                }
                var expBitSampleItem = new BitSampleItem(item, true, false);
                // Item1 becomes the alias, Item3 the operation and Item4 the term.
                var sampleExpression = new SampleExpression(expBitSampleItem, expression.Item1, expression.Item3, expression.Item4);
                Expressions.Add(sampleExpression);
            }

            // Second pass: a rule item flagged IsExpression gets as its SetValue the expression
            // whose alias equals the text of its Value. Items with no matching alias keep their
            // current SetValue.
            foreach (var item in BitSampleItems)
            {
                if (item.IsExpression)
                {
                    var expression = Expressions.FirstOrDefault(i => i.Alias == item.Value.ToString());
                    if (expression != null)
                    {
                        item.SetValue = expression;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds ExtendedExpressions the same way and subscribes the alias and type handlers
        /// again. Unlike LoadExpressions, it does not touch the rule items.
        /// </summary>
        private void LoadExtendedExpressions(IBitSampleConfiguration configuration)
        {
            if (configuration?.ExtendedExpressions == null) return;
            ExtendedExpressions.Clear();
            foreach (var expression in configuration.ExtendedExpressions)
            {
                if (IsNullOrEmpty(expression.Item2)) continue;
                // Entries whose left-hand qualified name is not in the tree are dropped.
                var item = FindInTree(BitSampleItemTree.First(), expression.Item2);
                if (item == null)
                {
                    continue;
                }
                var expBitSampleItem = new BitSampleItem(item, false, true);
                // Item1 is the alias, Item4 the right-hand qualified name and Item3 the operation.
                var extendedExpression = new SampleExtendedExpression(BitSampleItemTree, expBitSampleItem, expression.Item1, expression.Item4, expression.Item3);
                extendedExpression.ExtendedExpressionAliasChange += OnExtendedExpressionAliasChange;
                extendedExpression.ExtendedExpressionTypeChange += OnExtendedExpressionTypeChange;
                ExtendedExpressions.Add(extendedExpression);
            }
        }

        /// <summary>
        /// Depth-first pre-order search from the given node. Returns the first node whose
        /// QualifiedName matches, or null if none does. Each visited node's Children must be
        /// non-null.
        /// </summary>
        private BitSampleItem FindInTree(BitSampleItem bitSampleItem, string qualifiedName)
        {
            if (bitSampleItem.QualifiedName == qualifiedName)
            {
                return bitSampleItem;
            }

            foreach (var item in bitSampleItem.Children)
            {
                var result = FindInTree(item, qualifiedName);
                if (result != null) return result;
            }

            return null;
        }

        #endregion

        #region Wrapper Classes
        /// <summary>
        /// The private wrapper classes are referenced only through typeof in RegisterInterfaces,
        /// where their properties and Description texts supply the selectable status elements.
        /// </summary>
        private class MaintenanceManagerFacade
        {
            [Description("Last user response since last user prompt during wizard/maintenance")]
            public UserResponse LastUserResponseSincePrompt { get; set; }

            [Description("Is system in Service State")]
            public bool IsSystemInService { get; set; }
        }
        private class MachineConfigurationWrapper
        {
            [Description("Machine Configuration Information")]
            public Common.Services.IMachineConfiguration MachineConfiguration { get; set; }
        }

        private class ErrorManagerFacade
        {
            [Description("Last user response since last user prompt during error recovery")]
            public UserResponse LastUserRecoveryResponseSincePrompt { get; set; }
        }
        private class PrintManagerWrapper
        {
            [Description("Print Manager is resumed print job information")]
            public bool IsResumedJob { get; set; }

            [Description("Print Manager - are all travels printed?")]
            public bool AllTravelsPrinted { get; set; }

            [Description("Geometrical calibration Input Path Valid")]
            public bool InputPathValid { get; set; }

            [Description("Geometrical calibration Data Saved Successfully")]
            public bool DataSavedSuccessfully { get; set; }

            [Description("HRW Status")]
            public Common.Business.Interfaces.Models.IHRWStatus HrwStatus { get; set; }

            [Description("WetHOW Status")]
            public Common.Business.Interfaces.Models.IWetHOWStatus WetHOWStatus { get; set; }

            [Description("All Channels Heater Temperature is Less than DB parameter")]
            public bool AllChannelsHeaterCurrentTempLessThan { get; set; }

            [Description("All Channels Heater Temperature is between valid range")]
            public bool AllChannelsHeaterCurrentTempInRange { get; set; }

            [Description("All BIT Initial Channels Heater Temperature is Less than DB parameter")]
            public bool AllBitInitialChannelsHeaterCurrentTempLessThan { get; set; }

            [Description("All BIT Initial Channels Heater Temperature is Greater than DB parameter")]
            public bool AllBitInitialChannelsHeaterCurrentTempGreaterThan { get; set; }

            [Description("All Environmens tempature is Less than DB parameter")]
            public bool AnyEnvironmentsCurrentTempLessThan { get; set; }

            [Description("Print Manager - is Planned Stop done?")]
            public bool PlannedStopCompleted { get; set; }

            [Description("Print Manager - is Platter Movement cancelled?")]
            public bool PlatterMovementCancelled { get; set; }

            [Description("Print Manager - IsOriginalPreprintPlatterPositionChanged")]
            public bool IsOriginalPreprintPlatterPositionChanged { get; set; }

            [Description("Print Manager - IsResearchPackageLicensed")]
            public bool IsResearchPackageLicensed { get; set; }

            [Description("Print Manager - DoesResumeStudioJobExist")]
            public bool DoesResumeStudioJobExist { get; set; }

            [Description("Print Manager - SuccessfullyFinishedTrayHeightAdjustment")]
            public bool SuccessfullyFinishedTrayHeightAdjustment { get; set; }

            [Description("Print Manager - RollerRotationsCounterChanged")]
            public bool RollerRotationsCounterChanged { get; set; }

            [Description("Print Manager - IsMeasurementOKTrayHeightAdjustment")]
            public bool IsMeasurementOKTrayHeightAdjustment { get; set; }
        }

        private class JobQueueManagerWrapper
        {
            [Description("Active GC Job Queue is empty")]
            public bool IsGCActiveQueueEmpty { get; set; }

            [Description("Is GC process Alive and connected")]
            public bool IsZalneVikConnected { get; set; }
        }

        private class StateMachineWrapper
        {
            [Description("Is there pending user cancel request")]
            public bool UserCancelRequestPending { get; set; }
        }

        /// <summary>
        /// Several properties here carry no Description attribute, unlike most properties in the
        /// other wrappers.
        /// </summary>
        private class MaterialManagerWrapper
        {
            public bool IsInMrw { get; set; }

            [Description("True If Material Replacement Made The Printer Need Head Optimization")]
            public bool IsHowRequired { get; set; }

            [Description("True If Running MRW Knows Which Materials To Replace To")]
            public bool IsMrwApproved { get; set; }

            [Description("True If Running MRW Completed The Replacement")]
            public bool IsMrwReplaced { get; set; }

            [Description("True If Is Air Duct Required")]
            public bool IsAirDuctRequired { get; set; }

            [Description("Is MRW without flush?")]
            public bool IsMrwWithoutFlush { get; set; }

            [Description("True If Running HRW Right Now")]
            public bool IsHrwInProgress { get; set; }

            [Description("Scale Is Connected")]
            public bool ScaleIsConnected { get; set; }

            [Description("Scale Cable Is Connected")]
            public bool ScaleCableIsConnected { get; set; }

            [Description("Hasp Information")]
            public Common.Business.Interfaces.Models.IHaspStatus HaspStatus { get; set; }

            public bool AllCartridgesPresent { get; set; }

            public bool AnyCartridgesPresent { get; set; }

            public bool AllUpperBayCartridgesPresent { get; set; }

            public bool AllLowerBayCartridgesPresent { get; set; }

            public bool AllCartridgesNotPresent { get; set; }

            public bool AllUpperBayCartridgesNotPresent { get; set; }

            public bool AllLowerBayCartridgesNotPresent { get; set; }

            public bool AllUpperBayCartridgesEnabled { get; set; }

            public bool AllLowerBayCartridgesEnabled { get; set; }

            public bool AllCartridgesExpectedMaterialCleanser { get; set; }

            public bool AllChannelsEnabled { get; set; }

            public bool IsCurrentHOWChannelLoadedWithToughMaterial { get; set; }

            public bool AllPrinterBaysEnabled { get; set; }

            public bool AllChannelsCalibrated { get; set; }

            public bool AllCartridgesCleanser { get; set; }

            public bool AllUpperBayCartridgesCleanser { get; set; }

            public bool AllLowerBayCartridgesCleanser { get; set; }

            public bool AllCartridgesNotCleanser { get; set; }

            public bool AreNoCleansersOrCleansersAllowedIfExist { get; set; }

            public bool AllChannelsNetWeightForWizard { get; set; }

            public bool AllChannelsUsable { get; set; }

            public bool AllLsFullThresholdCountsValid { get; set; }

            public bool AllUpperBayCartridgesNetWeightsMatchForLongShutdown { get; set; }

            public bool AllCartridgesNetWeightsMatchForLongShutdown { get; set; }

            public bool IsWasteContainerLevelMatchForLongShutdown { get; set; }

            public bool AllCyclesOfStaticBaySelectionModeFinished { get; set; }

            public bool AnyLoadCellDisconnectedChannel { get; set; }

            public bool AnyCartridgeLoadCellDisconnected { get; set; }

            public bool AllExpectedTrueDent { get; set; }

            public bool AllExpectedTrueDentTough { get; set; }
        }

        private class MaterialPumpManagerWrapper
        {
            public bool AllCyclesOfIterativeMaterialPumpsSelectionModeFinished { get; set; }
        }

        /// <summary>
        /// Mixes an interface-typed property with a plain bool, like the print manager wrapper
        /// above.
        /// </summary>
        private class DiagnosticManagerWrapper
        {
            public Common.Services.Interfaces.IBitStatuses BitStatuses { get; set; }

            public bool AbortBitNeeded { get; set; }
        }
        #endregion Wrapper Classes
    }
}
