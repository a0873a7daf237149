/*
 * Edits one Bit operation: a list of rule rows that test status values, plus math expressions and
 * extended expressions that rule rows can point to. The constructor and Cancel fill three
 * observable collections from an IBitConfiguration. Rules are loaded first so that expression rows
 * can then be linked to their Expression objects. Add and Delete change the collections from
 * selections in a status item tree that is built once from the nested wrapper types and shared.
 * HasChanges and CreateConfiguration both flatten the collections into tuple lists through the
 * Simplified properties: the first compares those lists with the stored configuration, and the
 * second builds a new configuration through the factory. Each extended expression is paired with a
 * rule row whose display name equals the expression's alias, and event handlers keep each pair in
 * step.
 */
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.Logical;
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jaldetia.Common.Utilities.MVVM;
using Common.DataAccess;
using System.Windows.Input;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Printer;
using System.Threading;
using System.ComponentModel;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class BitViewModel : PrimitiveViewModel, Common.Business.Interfaces.Operations.IBit
    {
        /// <summary>
        /// These scalar settings are copied from the configuration in the constructor and in
        /// Cancel, and HasChanges compares them back against it.
        /// </summary>
        private string _failureReason;
        private bool _useStepIdIndex;
        private bool _abortBitIfFail;
        private BitLogicTypes _bitLogic;
        /// <summary>
        /// Add and RemoveRule keep this in step with the rule rows. It is created only after the
        /// collections are loaded, so rows that come from a configuration are never added to it.
        /// </summary>
        private readonly Rule _rule;

        /// <summary>
        /// This is the selected row in StatusItems. RemoveRule writes the field directly, so that
        /// reset raises no change notification.
        /// </summary>
        private StatusItem _selectedItem;
        /// <summary>
        /// These are tree selections pushed from the view through write-only properties. Add reads
        /// them to decide which kind of entry to create.
        /// </summary>
        private StatusItem _selectedTreeItem;
        private StatusItem _selectedTreeExpressionItem;
        private StatusItem _selectedTreeExtendedExpressionItem;

        private Expression _selectedExpression;
        private ExtendedExpression _selectedExtendedExpression;

        private DelegateCommand _addCommand;
        private DelegateCommand _deleteCommand;

        /// <summary>
        /// The field is static, so RegisterInterfaces builds the tree once and every BitViewModel
        /// shares the same nodes. Nothing in this class resets it.
        /// </summary>
        private static IEnumerable<StatusItem> _statusItemTree;

        public BitViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration opConfiguration,
            IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.Bit, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // If no configuration is passed, the factory's default Bit configuration is used. If
            // neither source is an IBitConfiguration, nothing below runs and the three collections
            // stay null.
            IBitConfiguration bitConfiguration =
                (opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.Bit) as IBitConfiguration
                : opConfiguration as IBitConfiguration);
            if (bitConfiguration != null)
            {
                UseStepIdIndex = bitConfiguration.UseStepIdIndex;
                AbortBitIfFail = bitConfiguration.AbortBitIfFail;
                BitLogic = bitConfiguration.BitLogic;
                FailureReason = bitConfiguration.FailureReason;

                // The collections must exist before the Load methods run, because each of those
                // methods clears and refills them. LoadRules must run before LoadExpressions,
                // because LoadExpressions replaces the set value of each expression row in
                // StatusItems with the matching Expression object.
                StatusItems = new ObservableCollection<StatusItem>();
                Expressions = new ObservableCollection<Expression>();
                ExtendedExpressions = new ObservableCollection<ExtendedExpression>();
                LoadRules(bitConfiguration);
                LoadExpressions(bitConfiguration);
                LoadExtendedExpressions(bitConfiguration);
            }
            _rule = new Rule();

        }
        public StatusItem SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                NotifyPropertyChanged();
            }
        }

        public Expression SelectedExpression
        {
            get
            {
                return _selectedExpression;
            }
            set
            {
                _selectedExpression = value;
                NotifyPropertyChanged();
            }
        }

        public ExtendedExpression SelectedExtendedExpression
        {
            get
            {
                return _selectedExtendedExpression;
            }
            set
            {
                _selectedExtendedExpression = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// These three properties are write-only: the view sets them and only Add reads the backing
        /// fields. Add first uses the status selection when IsStatusSelected is true, then the
        /// expression selection, then the extended expression selection, taking the first one that
        /// is not null.
        /// </summary>
        public StatusItem SelectedTreeStatusItem
        {
            set
            {
                _selectedTreeItem = value;
                NotifyPropertyChanged();
            }
        }

        public StatusItem SelectedTreeExpressionItem
        {
            set
            {
                _selectedTreeExpressionItem = value;
                NotifyPropertyChanged();
            }
        }

        public StatusItem SelectedTreeExtendedExpressionItem
        {
            set
            {
                _selectedTreeExtendedExpressionItem = value;
                NotifyPropertyChanged();
            }
        }

        public string FailureReason
        {
            get { return _failureReason; }
            set { _failureReason = value; NotifyPropertyChanged(); }
        }

        public bool UseStepIdIndex
        {
            get { return _useStepIdIndex; }
            set { _useStepIdIndex = value; NotifyPropertyChanged(); }
        }

        public bool AbortBitIfFail
        {
            get { return _abortBitIfFail; }
            set { _abortBitIfFail = value; NotifyPropertyChanged(); }
        }

        public BitLogicTypes BitLogic
        {
            get { return _bitLogic; }
            // The setter also raises a change for BitLogic_TestStatusElements. That property is
            // computed from this value and has no setter of its own.
            set { _bitLogic = value; NotifyPropertyChanged(); NotifyPropertyChanged("BitLogic_TestStatusElements"); }
        }

        /// <summary>
        /// Each read builds a new value and description list of BitLogicTypes, ready to bind to a
        /// selector.
        /// </summary>
        public IEnumerable<Common.Utilities.ValueDescription> AllBitLogics
        {
            get { return Common.Utilities.EnumHelper.GetEnumBinding<BitLogicTypes>(); }

        }

        /// <summary>
        /// This is true only while BitLogic is TestStatusElements.
        /// </summary>
        public bool BitLogic_TestStatusElements { get { return _bitLogic == BitLogicTypes.TestStatusElements; } }

        public ObservableCollection<StatusItem> StatusItems { get; }

        public ObservableCollection<Expression> Expressions { get; }

        public ObservableCollection<ExtendedExpression> ExtendedExpressions { get; }

        /// <summary>
        /// Returns the cached static tree; the first read builds it.
        /// </summary>
        public IEnumerable<StatusItem> StatusItemTree { get => RegisterInterfaces(); }

        /// <summary>
        /// Every read rebuilds the three Simplified lists from the collections and compares them
        /// position by position with the stored configuration, so reordering rows counts as a
        /// change. A mismatch in counts or in the scalar settings returns true at once. Otherwise
        /// the first row that differs sets a flag and stops its loop.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                bool ruleChanges = false;
                bool expressionChanges = false;
                bool extendedExpressionChanges = false;
                IBitConfiguration bitConfiguration = Configuration as IBitConfiguration;

                if (bitConfiguration != null)
                {
                    IList<Tuple<string, ActionItem, object, Type, Common.Services.Units, LogicItem>> rule = SimplifiedRule;
                    if (rule != null)
                    {
                        // A different rule count, or any of the four scalar settings differing,
                        // ends the check early. Because the counts are equal past this point, the
                        // loop below can index both lists with the same i.
                        if (bitConfiguration.Rule.Count != rule.Count || (bitConfiguration.UseStepIdIndex != UseStepIdIndex) || (bitConfiguration.AbortBitIfFail != AbortBitIfFail || (bitConfiguration.BitLogic != BitLogic)) || bitConfiguration.FailureReason != FailureReason) return true;

                        if (rule.Any())
                        {
                            for (int i = 0; i < bitConfiguration.Rule.Count; i++)
                            {
                                bool numberChanged = false;

                                // Item3 holds each row's set value, and the row type in Item4
                                // decides how it is compared below.
                                object item3OfConfig = bitConfiguration.Rule[i].Item3;
                                object item3OfRule = rule[i].Item3;
                                // For these enum types the set value is compared as text, ignoring
                                // case, so an enum value and its name held as a string compare
                                // equal. A mismatch sets ruleChanges and leaves the loop right
                                // here; numberChanged stays false.
                                if (rule[i].Item4 == typeof(Common.Hardware.PrintheadStatus) ||
                                    rule[i].Item4 == typeof(Common.Hardware.PrinterStatus) ||
                                    rule[i].Item4 == typeof(Common.Services.ErrorSeverity) ||
                                    rule[i].Item4 == typeof(Common.Business.HRWStep) ||
                                    rule[i].Item4 == typeof(Common.Services.HOWChannelStatus) ||
                                    rule[i].Item4 == typeof(Common.Services.MachineType) ||
                                    rule[i].Item4 == typeof(Common.Services.ScaleErrors) ||
                                    rule[i].Item4 == typeof(Common.Services.CollectServiceDataStatus) )
                                {
                                    if (!String.Equals(item3OfConfig.ToString(), item3OfRule.ToString(), StringComparison.OrdinalIgnoreCase))
                                    {
                                        ruleChanges = true;
                                        break;
                                    }
                                }
                                else if (rule[i].Item4 == typeof(Single))
                                {
                                    // A float row counts as changed when both values parse and
                                    // differ by more than 0.001: 1.0 against 1.0005 is unchanged,
                                    // while 1.0 against 1.002 is changed. If only the stored value
                                    // fails to parse, that is a change. If the screen value fails
                                    // to parse, numberChanged stays false.
                                    Single configValue;
                                    Single ruleValue;
                                    if (Single.TryParse(item3OfConfig.ToString(), out configValue))
                                    {
                                        if (Single.TryParse(item3OfRule.ToString(), out ruleValue))
                                            numberChanged = Math.Abs(configValue - ruleValue) > 0.001;
                                    }
                                    else
                                    {
                                        if (Single.TryParse(item3OfRule.ToString(), out ruleValue))
                                            numberChanged = true;
                                    }

                                }
                                else if (rule[i].Item4 == typeof(bool))
                                {
                                    // Bool rows follow the same parse rules as the float case but
                                    // compare exactly. True and true parse to the same value, so a
                                    // difference only in case is not a change.
                                    bool configValue;
                                    bool ruleValue;
                                    if (bool.TryParse(item3OfConfig.ToString(), out configValue))
                                    {
                                        if (bool.TryParse(item3OfRule.ToString(), out ruleValue))
                                            numberChanged = configValue != ruleValue;
                                    }
                                    else
                                    {
                                        if (bool.TryParse(item3OfRule.ToString(), out ruleValue))
                                            numberChanged = true;
                                    }
                                }
                                else if (rule[i].Item4 == typeof(int))
                                {
                                    // Int rows follow the same parse rules with an exact integer
                                    // comparison, so 5 and 05 compare equal.
                                    int configValue;
                                    int ruleValue;
                                    if (int.TryParse(item3OfConfig.ToString(), out configValue))
                                    {
                                        if (int.TryParse(item3OfRule.ToString(), out ruleValue))
                                            numberChanged = configValue != ruleValue;
                                    }
                                    else
                                    {
                                        if (int.TryParse(item3OfRule.ToString(), out ruleValue))
                                            numberChanged = true;
                                    }
                                }
                                else
                                {
                                    numberChanged = !String.Equals(item3OfConfig?.ToString(), item3OfRule?.ToString(), StringComparison.OrdinalIgnoreCase);
                                }
                                // Item3 is not compared directly here; numberChanged stands in for
                                // it on float, bool and int rows. For any other type the set value
                                // is compared by its text, ignoring case as for the enums above.
                                if ((bitConfiguration.Rule[i].Item1 != rule[i].Item1 ||
                                    (bitConfiguration.Rule[i].Item2 != rule[i].Item2 ||
                                    (bitConfiguration.Rule[i].Item5 != rule[i].Item5)) || (bitConfiguration.Rule[i].Item6 != rule[i].Item6))
                                    || numberChanged)
                                {
                                    // This line is reached when the name, action, units or logic
                                    // item differ, or when numberChanged was set. The row type in
                                    // Item4 only chooses the comparison above and is never
                                    // compared on its own.
                                    ruleChanges = true;
                                    break;
                                }
                            }
                        }
                    }
                    IList<Tuple<string, string, MathOperation, object, Type, Common.Services.Units>> expressions = SimplifiedExpressions;
                    if (expressions == null && bitConfiguration.Expressions != null && bitConfiguration.Expressions.Any()) return true;
                    if (expressions != null)
                    {
                        // SimplifiedExpressions returns null rather than an empty list, so a
                        // configuration that has stored expressions while the screen now has none
                        // is reported as changed just above.
                        if (bitConfiguration.Expressions.Count != expressions.Count) return true;

                        if (expressions.Any())
                        {
                            for (int i = 0; i < bitConfiguration.Expressions.Count; i++)
                            {
                                // Alias, qualified name, operation and units are compared
                                // directly. The term is compared by its text, so a stored 2 and an
                                // edited "2" match. The mapped Type in Item5 is not compared.
                                if ((bitConfiguration.Expressions[i].Item1 != expressions[i].Item1 ||
                                    (bitConfiguration.Expressions[i].Item2 != expressions[i].Item2 ||
                                    (bitConfiguration.Expressions[i].Item3 != expressions[i].Item3)) ||
                                    (bitConfiguration.Expressions[i].Item4?.ToString() != expressions[i].Item4?.ToString()) ||
                                    (bitConfiguration.Expressions[i].Item6 != expressions[i].Item6)))
                                {
                                    expressionChanges = true;
                                    break;
                                }
                            }
                        }
                    }

                    IList<Tuple<string, string, ExtendedOperation, string, Type, Common.Services.Units>> extlist = SimplifiedExtendedExpressions;
                    if (extlist != null)
                    {
                        if (bitConfiguration.ExtendedExpressions.Count != extlist.Count) return true;

                        if (extlist.Any())
                        {
                            int count = bitConfiguration.ExtendedExpressions.Count;
                            for (int i = 0; i < count; i++)
                            {
                                // Item4 here is the right-hand qualified name, compared as a
                                // string. The fixed bool type in Item5 is not compared.
                                if ((bitConfiguration.ExtendedExpressions[i].Item1 != extlist[i].Item1 ||
                                    (bitConfiguration.ExtendedExpressions[i].Item2 != extlist[i].Item2 ||
                                    (bitConfiguration.ExtendedExpressions[i].Item3 != extlist[i].Item3)) ||
                                    (bitConfiguration.ExtendedExpressions[i].Item4 != extlist[i].Item4) ||
                                    (bitConfiguration.ExtendedExpressions[i].Item6 != extlist[i].Item6)))
                                {
                                    extendedExpressionChanges = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // A change to the base view model's own state also counts.
                return base.HasChanges || ruleChanges || expressionChanges || extendedExpressionChanges;
            }
        }

        /// <summary>
        /// Cancel does nothing unless HasChanges reports a change. When there is one, the base
        /// state is restored first. Then the rows and settings are reloaded from Configuration,
        /// with rules before expressions as in the constructor, so expression rows are linked to
        /// their objects again.
        /// </summary>
        public override void Cancel()
        {
            if (HasChanges)
            {
                base.Cancel();

                IBitConfiguration bitConfiguration = Configuration as IBitConfiguration;
                if (bitConfiguration != null)
                {
                    LoadRules(bitConfiguration);
                    LoadExpressions(bitConfiguration);
                    LoadExtendedExpressions(bitConfiguration);
                    UseStepIdIndex = bitConfiguration.UseStepIdIndex;
                    AbortBitIfFail = bitConfiguration.AbortBitIfFail;
                    BitLogic = bitConfiguration.BitLogic;
                    FailureReason = bitConfiguration.FailureReason;
                }
            }
        }

        /// <summary>
        /// The command is created on first read and cached, so bindings that read the property
        /// again get the same instance.
        /// </summary>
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

        /// <summary>
        /// The result is stored in Configuration, which HasChanges and Cancel then treat as the
        /// saved state. The two expression lists passed here are null when empty; the rule list is
        /// never null.
        /// </summary>
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateBitConfiguration(Alias,
                                                                                id, nextId,
                                                                                SimplifiedRule,
                                                                                SimplifiedExpressions,
                                                                                SimplifiedExtendedExpressions,
                                                                                UseStepIdIndex,
                                                                                BitLogic,
                                                                                FailureReason,
                                                                                AbortBitIfFail);
            return Configuration;
        }

        /// <summary>
        /// Each StatusItem becomes a tuple of qualified name, action, set value, type, units and
        /// logic item. An expression row holding an Expression object stores the expression's alias
        /// instead, which is the text LoadRules later matches against stored expression aliases. An
        /// extended-expression row stores Value instead of SetValue. A list is always returned,
        /// empty when there are no rows.
        /// </summary>
        private IList<Tuple<string, ActionItem, object, Type, Common.Services.Units,LogicItem >> SimplifiedRule
        {
            get
            {
                List<Tuple<string, ActionItem, object, Type, Common.Services.Units, LogicItem>> _rule = new List<Tuple<string, ActionItem, object, Type, Common.Services.Units, LogicItem>>();
                
                foreach (StatusItem item in StatusItems)
                {
                    object setValue = item.SetValue;
                    if (item.IsExpression)
                    {
                        if (item.SetValue is Cyclone.UserInterface.ViewModels.Logical.Expression)
                        {
                            setValue = (item.SetValue as Cyclone.UserInterface.ViewModels.Logical.Expression).Alias;
                        }
                    }
                    if (item.IsExtendedExpression)
                    {
                        if (item.SetValue is Cyclone.UserInterface.ViewModels.Logical.ExtendedExpression)
                        {
                            setValue = item.Value;
                        }
                    }
                    _rule.Add(new Tuple<string, ActionItem, object, Type, Common.Services.Units, LogicItem>(item.QualifiedName, item.SelectedActionItem, setValue, item.Type,item.Units, item.SelectedLogicItem ));
                }
                return _rule;
            }
        }

        /// <summary>
        /// Each expression's ValueType is mapped to a CLR type, and any value not listed, such as
        /// String, falls back to string. Unlike SimplifiedRule, this returns null instead of an
        /// empty list.
        /// </summary>
        private IList<Tuple<string, string, MathOperation, object, Type, Common.Services.Units>> SimplifiedExpressions
        {
            get
            {
                List<Tuple<string, string, MathOperation, object, Type, Common.Services.Units>> expressions = new List<Tuple<string, string, MathOperation, object, Type, Common.Services.Units>>();
                foreach (Expression expression in Expressions)
                {
                    Type type = typeof(string);
                    switch (expression.Type)
                    {
                        case Common.Services.ValueType.Bool:
                            type = typeof(bool);
                            break;
                        case Common.Services.ValueType.Int:
                            type = typeof(Int32);
                            break;
                        case Common.Services.ValueType.Float:
                            type = typeof(float);
                            break;
                    }
                    expressions.Add(new Tuple<string, string, MathOperation, object, Type, Common.Services.Units>(expression.Alias, expression.QualifiedName, expression.MathOperation, expression.Term, type, expression.Units));

                }
                return expressions.Any() ? expressions : null;
            }
        }

        /// <summary>
        /// Left empty: loading happens in the constructor and in Cancel.
        /// </summary>
        public override void InitializeData()
        {
        }

        /// <summary>
        /// This decides whether Add and Delete work on rule rows or on the expression lists. It is
        /// set from outside this class.
        /// </summary>
        internal bool IsStatusSelected { get; set; }

        /// <summary>
        /// The tree has a single root node. Each wrapper type is passed to
        /// StatusItem.RegisterProperties with the root as parent, and the root's children are then
        /// sorted by Name. The result goes into the static field, so later calls and other
        /// instances reuse the same nodes, and FindInTree always starts its search from this root.
        /// </summary>
        private IEnumerable<StatusItem> RegisterInterfaces()
        {
            if (_statusItemTree != null) return _statusItemTree;

            List<StatusItem> result = new List<StatusItem>();
            StatusItem interfaces_item = new StatusItem("Status Elements", null, "Status Information", Common.Services.Units.None, null, null);
            result.Add(interfaces_item);

            StatusItem.RegisterProperties(typeof(IPrinterStatusMonitor), interfaces_item);
            StatusItem.RegisterProperties(typeof(MaterialManagerWrapper), interfaces_item);
            StatusItem.RegisterProperties(typeof(MaintenanceManagerFacade), interfaces_item);
            StatusItem.RegisterProperties(typeof(ErrorManagerFacade), interfaces_item);
            StatusItem.RegisterProperties(typeof(PrintManagerWrapper), interfaces_item);
            StatusItem.RegisterProperties(typeof(StateMachineWrapper), interfaces_item);
            StatusItem.RegisterProperties(typeof(JobQueueManagerWrapper), interfaces_item);
            StatusItem.RegisterProperties(typeof(MachineConfigurationWrapper), interfaces_item);
            StatusItem.RegisterProperties(typeof(MaterialPumpManagerWrapper), interfaces_item);
            StatusItem.RegisterProperties(typeof(DiagnosticManagerWrapper), interfaces_item);

            // Only the root's direct children are sorted, and only once after every type is
            // registered, so the order of the RegisterProperties calls has no effect on that
            // level.
            interfaces_item.Children = interfaces_item.Children.OrderBy(i => i.Name).ToList();
            _statusItemTree = result;
            return _statusItemTree;
        }

        /// <summary>
        /// Each extended expression becomes a tuple of alias, qualified name, operation, right-hand
        /// qualified name, result type and units. Like SimplifiedExpressions, it returns null when
        /// there are none.
        /// </summary>
        private IList<Tuple<string, string, ExtendedOperation, string, Type, Common.Services.Units>> SimplifiedExtendedExpressions
        {
            get
            {
                List<Tuple<string, string, ExtendedOperation, string, Type, Common.Services.Units>> extList =
                                                new List<Tuple<string, string, ExtendedOperation, string, Type, Common.Services.Units>>();
                foreach (Cyclone.UserInterface.ViewModels.Logical.ExtendedExpression exp in ExtendedExpressions)
                {
                    // Extended expressions are always stored with bool as the result type. The
                    // right-hand side is stored by qualified name, so RightHandStatusItem must be
                    // set before saving.
                    extList.Add( new Tuple<string, string, ExtendedOperation, string, Type, Common.Services.Units>(exp.Alias, exp.QualifiedName, exp.ExtendedOperation,
                        exp.RightHandStatusItem?.QualifiedName, typeof(bool), exp.Units));
                }
                return extList.Any() ? extList : null;
            }
        }

        /// <summary>
        /// Creates one entry from the current tree selection, and the first case that applies wins.
        /// A status selection adds a rule row. Otherwise an expression tree selection adds an
        /// Expression. Otherwise an extended expression selection adds both an ExtendedExpression
        /// and its paired rule row. If nothing is selected, nothing happens.
        /// </summary>
        private void Add()
        {
            if (IsStatusSelected && _selectedTreeItem != null)
            {
                StatusItem item = new StatusItem(_selectedTreeItem, false, false);
                // OnTypeChange is attached so that a later type change on this row re-inserts it
                // at the same position.
                item.TypeChange += OnTypeChange;
                StatusItems.Add(item);
                _rule.AddItem(item);
                // StatusItems.Last() is the row just added. It starts with the first action that
                // its ActionItems offers, and then becomes the selected row.
                StatusItems.Last().SelectedActionItem = StatusItems.Last().ActionItems.First().Item1;
                SelectedItem = StatusItems.LastOrDefault();
            }
            else
            {
                if (_selectedTreeExpressionItem != null)
                {
                    StatusItem statusItem = new StatusItem(_selectedTreeExpressionItem, true, false);
                    // A new expression starts with its status name as alias, the Add operation and
                    // no term; it creates no rule row.
                    Expression expression = new Expression(statusItem, statusItem.Name, MathOperation.Add, null);
                    Expressions.Add(expression);
                }
                else
                {
                    if (_selectedTreeExtendedExpressionItem != null)
                    {
                        // The alias number starts one above the current count and is raised until
                        // no existing extended expression already uses that alias.
                        int i = ExtendedExpressions.Count + 1;
                        while (ExtendedExpressions.Any(x => x.Alias == "ExtendedExpression" + i)) i++;
                        StatusItem statusItem = new StatusItem(_selectedTreeExtendedExpressionItem, false, true);
                        statusItem.Alias = "ExtendedExpression" + i;
                        Cyclone.UserInterface.ViewModels.Logical.ExtendedExpression extendedExpression = new Cyclone.UserInterface.ViewModels.Logical.ExtendedExpression(StatusItemTree, statusItem, statusItem.Alias, null, ExtendedOperation.Equals);
                        ExtendedExpressions.Add(extendedExpression);

                        // The paired rule row's action defaults to BitValue. It becomes Write when
                        // the runtime type of the set value is int, long, float, double or string.
                        // Both name arguments of the row are the alias, and Delete and the
                        // handlers pair the row with its expression by comparing DisplayName with
                        // Alias.
                        ActionItem actionItem = ActionItem.BitValue;
                        Type type = statusItem.SetValue.GetType();
                        if (type == typeof(int) || type == typeof(long) || type == typeof(float) || type == typeof(double) || type == typeof(string))
                        {
                            actionItem = ActionItem.Write;
                        }
                        StatusItem item = new StatusItem(statusItem.Alias, statusItem.Alias, string.Empty, Common.Services.Units.None, type, statusItem.SetValue)
                        {
                            SelectedActionItem = actionItem,
                            SelectedLogicItem = LogicItem.And,
                            IsExpression = false,
                            IsExtendedExpression = true,

                        };
                        item.TypeChange += OnTypeChange;
                        // These subscriptions keep the paired row's name and type in step when the
                        // expression's alias or result type is edited later.
                        extendedExpression.ExtendedExpressionAliasChange += OnExtendedExpressionAliasChange;
                        extendedExpression.ExtendedExpressionTypeChange += OnExtendedExpressionTypeChange;
                        StatusItems.Add(item);
                        SelectedItem = StatusItems.LastOrDefault();
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected entry, checking a selected rule row first, then a selected
        /// expression, then a selected extended expression. Deleting either half of an extended
        /// expression pair also removes the other half, matched by DisplayName against Alias.
        /// Deleting a plain expression removes only that expression.
        /// </summary>
        private void Delete()
        {
            if (IsStatusSelected && _selectedItem != null)
            {
                Cyclone.UserInterface.ViewModels.Logical.ExtendedExpression extendedExpression = ExtendedExpressions.FirstOrDefault(i => i.Alias == _selectedItem.DisplayName);
                if (extendedExpression != null)
                {
                    ExtendedExpressions.Remove(extendedExpression);
                }
                RemoveRule(_selectedItem);
            }
            else
            {
                if (_selectedExpression != null)
                {
                    Expressions.Remove(_selectedExpression);
                }
                else
                {
                    if (_selectedExtendedExpression != null)
                    {
                        StatusItem statusItem = StatusItems.FirstOrDefault(i => i.DisplayName == _selectedExtendedExpression.Alias);
                        if (statusItem != null)
                        {
                            RemoveRule(statusItem);
                        }

                        ExtendedExpressions.Remove(_selectedExtendedExpression);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the row from _rule and from the list, then moves the selection to the first
        /// remaining row, or to null when the list is empty.
        /// </summary>
        private void RemoveRule(StatusItem statusItem)
        {
            _rule?.DeleteItem(statusItem);
            StatusItems.Remove(statusItem);
            _selectedItem = StatusItems.FirstOrDefault();
        }

        /// <summary>
        /// The row is removed and then inserted again at the same index, so the collection raises
        /// remove and add notifications and bound views rebuild that row. A sender that is no
        /// longer in the list is ignored.
        /// </summary>
        private void OnTypeChange(object sender, EventArgs e)
        {
            int index = StatusItems.IndexOf(sender as StatusItem);
            if (index == -1) return;
            StatusItem item = sender as StatusItem;
            StatusItems.Remove(sender as StatusItem);
            StatusItems.Insert(index, item);
        }

        /// <summary>
        /// Finds the paired rule row whose DisplayName equals the old alias and sets both its Name
        /// and UndecoratedName to the new alias. If no row matches, nothing changes.
        /// </summary>
        private void OnExtendedExpressionAliasChange(object sender, RuleExtendedExpressionAliasEventArgs e)
        {
            StatusItem statusItem = StatusItems.FirstOrDefault(i => i.DisplayName == e.OldName);
            if (statusItem != null)
            {
                statusItem.Name = e.NewName;
                statusItem.UndecoratedName = e.NewName;
            }
        }

        /// <summary>
        /// Sets the paired row's type from the expression's new value type. Any value type not
        /// listed here leaves the row's type unchanged.
        /// </summary>
        private void OnExtendedExpressionTypeChange(object sender, RuleExtendedExpressionTypeEventArgs e)
        {
            StatusItem statusItem = StatusItems.FirstOrDefault(i => i.DisplayName == e.Name);
            if (statusItem != null)
            {
                switch (e.NewType)
                {
                    case  Common.Services.ValueType.Bool:
                        statusItem.Type = typeof(bool);
                        break;
                    case Common.Services.ValueType.Float:
                        statusItem.Type = typeof(Single);
                        break;
                    case Common.Services.ValueType.Int:
                        statusItem.Type = typeof(Int32);
                        break;
                    case Common.Services.ValueType.String:
                        statusItem.Type = typeof(string);
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds StatusItems from the stored rule tuples and skips any tuple with an empty name.
        /// The display name is the text after the last dot, so A.B.C shows as C, and a name with no
        /// dot is used whole. A null configuration or rule list leaves the current rows untouched.
        /// </summary>
        private void LoadRules(IBitConfiguration configuration)
        {
            if (configuration?.Rule == null) return;

            StatusItems.Clear();
            foreach (var rule in configuration.Rule)
            {

                if (String.IsNullOrEmpty(rule.Item1)) continue;
                string name = rule.Item1;
                int index = rule.Item1.LastIndexOf(".", StringComparison.Ordinal);
                if (index != -1)
                {
                    name = rule.Item1.Substring(index + 1);
                }
                // A row is an expression row when its set value is a string equal to some stored
                // expression's alias. A set value that is not a string becomes null in the cast,
                // so it never matches a non-null alias.
                bool isExpression = false;
                if (configuration.Expressions != null && configuration.Expressions.Any())
                {
                    Tuple<string, string, MathOperation, object, Type, Common.Services.Units> expression = configuration.Expressions.FirstOrDefault(i => i.Item1 == rule.Item3 as string);
                    if (expression != null)
                    {
                        isExpression = true;
                    }
                }

                // A row is an extended-expression row when its qualified name equals a stored
                // extended expression's alias, which is how Add names the paired row.
                bool isExtendedExpression = false;
                if (configuration.ExtendedExpressions != null && configuration.ExtendedExpressions.Any())
                {
                    Tuple<string, string, ExtendedOperation, string, Type, Common.Services.Units> expression = configuration.ExtendedExpressions.FirstOrDefault(i => i.Item1 == rule.Item1);
                    if (expression != null)
                    {
                        isExtendedExpression = true;
                    }
                }
                StatusItem item = new StatusItem(name, rule.Item1, string.Empty, rule.Item5, rule.Item4, rule.Item3)
                {
                    SelectedActionItem = rule.Item2,
                    SelectedLogicItem = rule.Item6,
                    IsExpression = isExpression,
                    IsExtendedExpression = isExtendedExpression
                };
                item.TypeChange += OnTypeChange;

                // Expression rows take the Expression type. At this point their set value is still
                // the alias text; LoadExpressions later replaces it with the Expression object.
                if (item.IsExpression) item.Type = typeof(Expression);
                StatusItems.Add(item);
            }
        }

        /// <summary>
        /// Rebuilds Expressions from the stored tuples by finding each qualified name in the shared
        /// tree. Entries whose name is empty or not found in the tree are skipped. The second loop
        /// then gives each expression row in StatusItems the Expression whose alias equals the
        /// row's Value text, which is why this must run after LoadRules.
        /// </summary>
        private void LoadExpressions(IBitConfiguration configuration)
        {
            if (configuration?.Expressions == null) return;

            Expressions.Clear();

            foreach (Tuple<string, string, MathOperation, object, Type, Common.Services.Units> expression in configuration.Expressions)
            {
                if (String.IsNullOrEmpty(expression.Item2)) continue;

                StatusItem statusItem = FindInTree(StatusItemTree.First(), expression.Item2);
                if (statusItem == null) continue;
                StatusItem item = new StatusItem(statusItem, true, false);
                Expression exp = new Expression(item, expression.Item1, expression.Item3, expression.Item4);
                Expressions.Add(exp);
            }

            foreach (StatusItem item in StatusItems)
            {
                if (item.IsExpression)
                {
                    Expression exp = Expressions.FirstOrDefault(i => i.Alias == item.Value.ToString());
                    if (exp != null)
                    {
                        item.SetValue = exp;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds ExtendedExpressions the same way, passing the stored right-hand name and
        /// operation, and attaches the alias and type handlers again. It creates no rule rows,
        /// because LoadRules has already made the paired rows.
        /// </summary>
        private void LoadExtendedExpressions(IBitConfiguration configuration)
        {
            if (configuration?.ExtendedExpressions == null) return;

            ExtendedExpressions.Clear();

            foreach (Tuple<string, string, ExtendedOperation, string, Type, Common.Services.Units> extendedExpression in configuration.ExtendedExpressions)
            {
                if (String.IsNullOrEmpty(extendedExpression.Item2)) continue;

                StatusItem statusItem = FindInTree(StatusItemTree.First(), extendedExpression.Item2);
                if (statusItem == null) continue;

                StatusItem item = new StatusItem(statusItem, false, true);
                Cyclone.UserInterface.ViewModels.Logical.ExtendedExpression exp = new Cyclone.UserInterface.ViewModels.Logical.ExtendedExpression(StatusItemTree, item, extendedExpression.Item1, extendedExpression.Item4, extendedExpression.Item3);
                exp.ExtendedExpressionAliasChange += OnExtendedExpressionAliasChange;
                exp.ExtendedExpressionTypeChange += OnExtendedExpressionTypeChange;
                ExtendedExpressions.Add(exp);
            }
        }

        /// <summary>
        /// A depth-first search that checks each node before its children and returns the first
        /// node whose qualified name matches, or null if none does. Both loaders start it at
        /// StatusItemTree.First(), the single root node.
        /// </summary>
        private StatusItem FindInTree(StatusItem statusItem, string qualifiedName)
        {
            if (statusItem.QualifiedName == qualifiedName)
            {
                return statusItem;
            }

            foreach (StatusItem child in statusItem.Children)
            {
                StatusItem itm = FindInTree(child, qualifiedName);
                if (itm != null) return itm;
            }

            return null;
        }

        /// <summary>
        /// Wrapper for status class
        /// </summary>
        private class MaintenanceManagerFacade
        {
            /// <summary>
            /// This class and the other nested wrapper classes are never instantiated in this file.
            /// Only their types are passed to StatusItem.RegisterProperties while the tree under
            /// the Status Elements root is built.
            /// </summary>
            [Description("Last user response since last user prompt during wizard/maintenance")]
            public UserResponse LastUserResponseSincePrompt { get; set; }

            [Description("Is system in Service State")]
            public bool IsSystemInService { get; set; }
        }

        /// <summary>
        /// Wrapper for Machine Configuration
        /// </summary>
        private class MachineConfigurationWrapper
        {
            /// <summary>
            /// This class has a single interface-typed property, which RegisterProperties is given
            /// like the bool properties of the other wrappers.
            /// </summary>
            [Description("Machine Configuration Information")]
            public Common.Services.IMachineConfiguration MachineConfiguration { get; set; }
        }

        /// <summary>
        /// Wrapper for error class
        /// </summary>
        private class ErrorManagerFacade
        {
            /// <summary>
            /// This class is registered in the same way as the maintenance wrapper, with one
            /// property of the same UserResponse type.
            /// </summary>
            [Description("Last user response since last user prompt during error recovery")]
            public UserResponse LastUserRecoveryResponseSincePrompt { get; set; }
        }

        /// <summary>
        /// Wrapper for print class
        /// </summary>
        private class PrintManagerWrapper
        {
            /// <summary>
            /// Besides its bool properties, this class has two interface-typed properties for HRW
            /// and WetHOW status, and RegisterProperties receives all of them through the class's
            /// type.
            /// </summary>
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
            public bool RollerRotationsCounterChanged{ get; set; }

            [Description("Print Manager - IsMeasurementOKTrayHeightAdjustment")]
            public bool IsMeasurementOKTrayHeightAdjustment{ get; set; }
        }

        /// <summary>
        /// Wrapper for Job Queue Manager
        /// </summary>
        private class JobQueueManagerWrapper
        {
            /// <summary>
            /// This class exposes two bool properties, and RegisterInterfaces registers it like the
            /// other wrappers.
            /// </summary>
            [Description("Active GC Job Queue is empty")]
            public bool IsGCActiveQueueEmpty { get; set; }

            [Description("Is GC process Alive and connected")]
            public bool IsZalneVikConnected { get; set; }

        }

        private class StateMachineWrapper
        {
            /// <summary>
            /// This class has a single bool property and no summary comment, unlike the other
            /// wrappers.
            /// </summary>
            [Description("Is there pending user cancel request")]
            public bool UserCancelRequestPending { get; set; }
        }
        /// <summary>
        /// Wrapper for material class
        /// </summary>
        private class MaterialManagerWrapper
        {
            /// <summary>
            /// IsInMrw and the properties from AllCartridgesPresent onward carry no Description
            /// attribute, unlike the entries between them.
            /// </summary>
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

            public bool AllCyclesOfStaticBaySelectionModeFinished{get;set;}

            public bool AnyLoadCellDisconnectedChannel { get; set; }
            
            public bool AnyCartridgeLoadCellDisconnected { get; set; }

            public bool AllExpectedTrueDent { get; set; }

            public bool AllExpectedTrueDentTough { get; set; }

        }

        /// <summary>
        /// Wrapper for material pump class
        /// </summary>
        private class MaterialPumpManagerWrapper
        {
            /// <summary>
            /// This class has one bool property and no Description attribute on it.
            /// </summary>
            public bool AllCyclesOfIterativeMaterialPumpsSelectionModeFinished { get; set; }

        }
        /// <summary>
        /// Wrapper for diagnostic class
        /// </summary>
        private class DiagnosticManagerWrapper
        {
            /// <summary>
            /// One interface-typed property and one bool, neither with a Description attribute;
            /// this is the last type registered under the root.
            /// </summary>
            public Common.Services.Interfaces.IBitStatuses BitStatuses { get; set; }

            public bool AbortBitNeeded { get; set; }
        }

    }
}
