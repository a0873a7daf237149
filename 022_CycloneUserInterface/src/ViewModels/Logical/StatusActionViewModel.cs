using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Input;
using Cyclone.UserInterface.Interfaces.Logical;
using Cyclone.UserInterface.Interfaces.Operations;

using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Operations;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;
using SecurityApi;
using ValueType = Common.Services.ValueType;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class StatusActionViewModel : ConditionalViewModel, IStatusActionViewModel
    {
        #region Fields

        #region Private Fields

        private StatusItem _selectedItem;
        private StatusItem _selectedTreeItem;
        private StatusItem _selectedTreeExpressionItem;

        private StatusItem _selectedTreeExtendedExpressionItem;
        private readonly Rule _rule;
        private bool _useErrorModuleId;
        private Expression _selectedExpression;

        private ExtendedExpression _selectedExtendedExpression;
        private DelegateCommand _addCommand;
        private DelegateCommand _deleteCommand;
        private static IEnumerable<StatusItem> _statusItemTree;

        #endregion

        #endregion

        #region Commands

        public ICommand AddCommand => _addCommand ??= new DelegateCommand(Add);

        public ICommand DeleteCommand => _deleteCommand ??= new DelegateCommand(Delete);

        #endregion

        #region Constructors

        public StatusActionViewModel(IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null) : base(OperationPrimitive.StatusAction,
            new System.Threading.CancellationTokenSource(), operationConfigurationFactory, opConfiguration) {
            IStatusActionConfiguration statusActionConfiguration = opConfiguration == null
                ? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.StatusAction) as
                    IStatusActionConfiguration
                : opConfiguration as IStatusActionConfiguration;
            if (statusActionConfiguration != null) {
                Prompt = statusActionConfiguration.Prompt;
                Tooltip = statusActionConfiguration.Tooltip;
                UseErrorModuleId = statusActionConfiguration.UseErrorModuleId;
                StatusItems = new ObservableCollection<StatusItem>();
                // Setup Expression.
                Expressions = new ObservableCollection<Expression>();
                ExtendedExpressions = new ObservableCollection<ExtendedExpression>();

                this.LoadRules(statusActionConfiguration);
                this.LoadExpressions(statusActionConfiguration);
                this.LoadExtendedExpressions(statusActionConfiguration);
            }

            _rule = new Rule();
        }

        #endregion

        #region Properties

        #region public Properties

        /// <summary>
        ///     IOperationViewModel Implementation
        /// </summary>
        public override bool HasChanges {
            get {
                bool anyRuleChange = false;
                bool anyExpressionChange = false;
                bool anyExtendedExpressionChange = false;

                if (Configuration is IStatusActionConfiguration configuration) {
                    IList<Tuple<string, ActionItem, object, Type, LogicItem>> currentSimpleRule = this.SimplifiedRule;
                    // SimplifiedRule never returns null, so this block always runs, and reading it
                    // also rebuilds the Tooltip.
                    if (currentSimpleRule != null) {
                        // Any difference in rule count, prompt or the error-module flag reports a
                        // change at once, before the rules are compared one by one.
                        if (configuration.Rule.Count != currentSimpleRule.Count || configuration.Prompt != Prompt
                                                                                ||
                                                                                configuration.UseErrorModuleId !=
                                                                                UseErrorModuleId) {
                            return true;
                        }

                        if (currentSimpleRule.Any()) {
                            // Indexing by position assumes both lists keep the same order; the
                            // count check above keeps both lists the same length.
                            for (int it = 0; it < configuration.Rule.Count; it++) {
                                bool anyRuleItemChange = false;
                                object v1 = configuration.Rule[it].Item3;
                                object v2 = currentSimpleRule[it].Item3;
                                // Enum-typed rule values are compared by their text, ignoring
                                // case, so a value stored as a string and a value held as the enum
                                // still count as equal.
                                if (currentSimpleRule[it].Item4 == typeof(PrintheadStatus) ||
                                    currentSimpleRule[it].Item4 == typeof(PrinterStatus) ||
                                    currentSimpleRule[it].Item4 == typeof(ErrorSeverity) ||
                                    currentSimpleRule[it].Item4 == typeof(TDongleConnectionStatus) ||
                                    currentSimpleRule[it].Item4 == typeof(HRWStep) ||
                                    currentSimpleRule[it].Item4 == typeof(HOWChannelStatus) ||
                                    currentSimpleRule[it].Item4 == typeof(MachineType) ||
                                    currentSimpleRule[it].Item4 == typeof(ScaleErrors) ||
                                    currentSimpleRule[it].Item4 == typeof(CollectServiceDataStatus)) {
                                    if (!String.Equals(v1.ToString(), v2.ToString(),
                                        StringComparison.OrdinalIgnoreCase)) {
                                        anyRuleChange = true;
                                        break;
                                    }
                                }
                                else if (currentSimpleRule[it].Item4 == typeof(Single)) {
                                    // Single values count as equal when they differ by no more
                                    // than 0.001, so 1.0004 against 1.0 is no change but 1.002
                                    // against 1.0 is.
                                    if (Single.TryParse(v1.ToString(), out float A) &&
                                        Single.TryParse(v2.ToString(), out float B)) {
                                        anyRuleItemChange = Math.Abs(A - B) > 0.001;
                                    }
                                    else if (Single.TryParse(v2.ToString(), out _)) {
                                        anyRuleItemChange = true;
                                    }
                                }
                                else if (currentSimpleRule[it].Item4 == typeof(Boolean)) {
                                    if (Boolean.TryParse(v1.ToString(), out bool A) &&
                                        Boolean.TryParse(v2.ToString(), out bool B)) {
                                        anyRuleItemChange = A != B;
                                    }
                                    else if (Boolean.TryParse(v2.ToString(), out _)) {
                                        anyRuleItemChange = true;
                                    }
                                }
                                else if (currentSimpleRule[it].Item4 == typeof(Int32)) {
                                    if (Int32.TryParse(v1.ToString(), out int A) &&
                                        Int32.TryParse(v2.ToString(), out int B)) {
                                        anyRuleItemChange = A != B;
                                    }
                                    else if (Int32.TryParse(v2.ToString(), out _)) {
                                        anyRuleItemChange = true;
                                    }
                                }
                                else {
                                    anyRuleItemChange = !String.Equals(v1?.ToString(), v2?.ToString(), StringComparison.OrdinalIgnoreCase);
                                }

                                // Name, action and logic joiner are always compared; a differing
                                // value only counts through anyRuleItemChange.
                                if ((configuration.Rule[it].Item1 != currentSimpleRule[it].Item1 ||
                                     configuration.Rule[it].Item2 != currentSimpleRule[it].Item2
                                     || configuration.Rule[it].Item5 !=
                                     currentSimpleRule[it].Item5) ||
                                    anyRuleItemChange) {
                                    anyRuleChange = true;
                                    break;
                                }
                            }
                        }
                    }

                    // SimplifiedExpressions is null when the list is empty, so removing every
                    // expression is checked against the saved list separately.
                    IList<Tuple<string, string, MathOperation, object, Type>> simplifiedExpressions = this
                        .SimplifiedExpressions;
                    if (simplifiedExpressions == null && configuration.Expressions?.Any() == true) {
                        return true;
                    }

                    if (simplifiedExpressions != null) {
                        if (configuration.Expressions.Count != simplifiedExpressions.Count) {
                            return true;
                        }

                        if (simplifiedExpressions.Any()) {
                            for (int it = 0; it < configuration.Expressions.Count; it++) {
                                // A change in alias, name, operation or term is reported here.
                                if (configuration.Expressions[it].Item1 != simplifiedExpressions[it].Item1
                                    || configuration.Expressions[it].Item2 != simplifiedExpressions[it].Item2
                                    || configuration.Expressions[it].Item3 != simplifiedExpressions[it].Item3
                                    || configuration.Expressions[it].Item4?.ToString() !=
                                    simplifiedExpressions[it].Item4
                                        ?.ToString()) {
                                    anyExpressionChange = true;
                                    break;
                                }
                            }
                        }
                    }

                    IList<Tuple<string, string, ExtendedOperation, string, Type>>
                        simplifiedExtendedExpressions = this.SimplifiedExtendedExpressions;
                    if (simplifiedExtendedExpressions == null && configuration.ExtendedExpressions?.Any() == true) {
                        return true;
                    }

                    if (simplifiedExtendedExpressions != null) {
                        if (configuration.ExtendedExpressions.Count != simplifiedExtendedExpressions.Count) {
                            return true;
                        }

                        if (simplifiedExtendedExpressions.Any()) {
                            for (int it = 0; it < configuration.ExtendedExpressions.Count; it++) {
                                // Extended expressions are compared by alias, left name, operation
                                // and right-hand name; the type slot is always bool and is not
                                // compared.
                                if (configuration.ExtendedExpressions[it].Item1 !=
                                        simplifiedExtendedExpressions[it].Item1 ||
                                    configuration.ExtendedExpressions[it].Item2 !=
                                    simplifiedExtendedExpressions[it].Item2 ||
                                    configuration.ExtendedExpressions[it].Item3 !=
                                    simplifiedExtendedExpressions[it].Item3 ||
                                    configuration.ExtendedExpressions[it].Item4 !=
                                    simplifiedExtendedExpressions[it].Item4) {
                                    anyExtendedExpressionChange = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // A change found by the base class is also reported, even when the rules and
                // expressions match.
                return base.HasChanges || anyRuleChange || anyExpressionChange ||
                       anyExtendedExpressionChange;
            }
        }


        public StatusItem SelectedItem {
            get => _selectedItem;
            set {
                _selectedItem = value;
                NotifyPropertyChanged(String.Empty, nameof(this.SelectedItem));
            }
        }

        public Expression SelectedExpression {
            get => _selectedExpression;
            set {
                _selectedExpression = value;
                NotifyPropertyChanged(String.Empty, nameof(this.SelectedExpression));
            }
        }

        public ExtendedExpression SelectedExtendedExpression {
            get => _selectedExtendedExpression;
            set {
                _selectedExtendedExpression = value;
                NotifyPropertyChanged(String.Empty, nameof(this.SelectedExtendedExpression));
            }
        }


        public StatusItem SelectedTreeStatusItem {
            set {
                _selectedTreeItem = value;
                NotifyPropertyChanged(String.Empty, nameof(this.SelectedTreeStatusItem));
            }
        }

        public StatusItem SelectedTreeExpressionItem {
            set {
                _selectedTreeExpressionItem = value;
                NotifyPropertyChanged(String.Empty, nameof(this.SelectedTreeExpressionItem));
            }
        }

        public StatusItem SelectedTreeExtendedExpressionItem {
            set {
                _selectedTreeExtendedExpressionItem = value;
                NotifyPropertyChanged(String.Empty, nameof(this.SelectedTreeExtendedExpressionItem));
            }
        }

        public bool UseErrorModuleId {
            get => _useErrorModuleId;
            set {
                _useErrorModuleId = value;
                NotifyPropertyChanged(String.Empty, nameof(this.UseErrorModuleId));
            }
        }

        public ObservableCollection<StatusItem> StatusItems { get; }
        public ObservableCollection<Expression> Expressions { get; }
        public ObservableCollection<ExtendedExpression> ExtendedExpressions { get; }

        public IEnumerable<StatusItem> StatusItemTree => RegisterInterfaces();

        #endregion

        #region private Properties

        /// <summary>
        /// Flattens the editor rows into the tuple form the configuration stores, in the same order
        /// as StatusItems; HasChanges compares them by position.
        /// </summary>
        private IList<Tuple<string, ActionItem, object, Type, LogicItem>> SimplifiedRule {
            get {
                List<Tuple<string, ActionItem, object, Type, LogicItem>> simple =
                    new List<Tuple<string, ActionItem, object, Type, LogicItem>>();
                foreach (StatusItem item in this.StatusItems) {
                    object val = item.SetValue;
                    // An expression row stores the expression's alias rather than the expression
                    // object, so that LoadExpressions can match it again by alias.
                    if (item.IsExpression) {
                        if (item.SetValue is Expression val2) {
                            val = val2.Alias;
                        }
                    }

                    // An extended expression row stores the item's display value in place of the
                    // ExtendedExpression object.
                    if (item.IsExtendedExpression) {
                        if (item.SetValue is ExtendedExpression val2) {
                            val = item.Value;
                        }
                    }

                    simple.Add(new Tuple<string, ActionItem, object, Type, LogicItem>(item.QualifiedName,
                        item.SelectedActionItem, val, item.Type, item.SelectedLogicItem));
                }

                // Reading this property rewrites the Tooltip as a side effect; every getter call,
                // including the one in HasChanges, replaces it.
                if (simple.Any()) {
                    Tooltip = String.Empty;
                    foreach (Tuple<string, ActionItem, object, Type, LogicItem> i in simple) {
                        StringBuilder text = new StringBuilder();
                        text.Append(i.Item1);
                        text.Append(" ");
                        text.Append(i.Item2);
                        text.Append(" ");
                        // Boolean rules leave out the value, so a rule reads as name, action and
                        // logic joiner only.
                        if (i.Item4 != typeof(Boolean)) {
                            text.Append(i.Item3);
                        }

                        text.Append(" ");
                        text.Append(i.Item5);
                        text.Append(" ");
                        Tooltip += text.ToString();
                    }
                }

                return simple;
            }
        }

        /// <summary>
        /// Maps the expression value type to a CLR type; any value type not listed, including
        /// String, stays typeof(String).
        /// </summary>
        private IList<Tuple<string, string, MathOperation, object, Type>> SimplifiedExpressions {
            get {
                List<Tuple<string, string, MathOperation, object, Type>> expressions =
                    new List<Tuple<string, string, MathOperation, object, Type>>();
                foreach (Expression item in this.Expressions) {
                    Type type = typeof(String);
                    switch (item.Type) {
                        case ValueType.Boolean:
                            type = typeof(Boolean);
                            break;
                        case ValueType.Integer:
                            type = typeof(Int32);
                            break;
                        case ValueType.Single:
                            type = typeof(Single);
                            break;
                    }

                    expressions.Add(new Tuple<string, string, MathOperation, object, Type>(item.Alias,
                        item.QualifiedName, item.MathOperation, item.Term, type));
                }

                // Returns null rather than an empty list, which both HasChanges and the saved
                // configuration receive.
                return expressions.Any() ? expressions : null;
            }
        }

        private IList<Tuple<string, string, ExtendedOperation, string, Type>>
            SimplifiedExtendedExpressions {
            get {
                List<Tuple<string, string, ExtendedOperation, string, Type>>
                    extendedExpressions =
                        new List<Tuple<string, string, ExtendedOperation, string, Type>>();
                foreach (ExtendedExpression item in this.ExtendedExpressions) {
                    extendedExpressions.Add(
                        new Tuple<string, string, ExtendedOperation, string, Type>(item.Alias,
                            item.QualifiedName, item.ExtendedOperation, item.RightHandStatusItem?.QualifiedName,
                            typeof(bool)));
                }

                // Returns null when there are no extended expressions, the same as
                // SimplifiedExpressions.
                return extendedExpressions.Any() ? extendedExpressions : null;
            }
        }

        #endregion

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        ///     Temporary for configuration.
        /// </summary>
        public override void InitializeData() {
        }

        /// <summary>
        ///     IOperationViewModel Implementation
        /// </summary>
        public override IOperationConfiguration CreateConfiguration(int id, int trueIndex, int falseIndex) {
            // Saving replaces Configuration, so HasChanges compares against the new settings from
            // here on.
            Configuration = this.OperationConfigurationFactory.CreateStatusActionConfiguration(
                Alias, id, trueIndex, falseIndex,
                Title, Prompt, this.SimplifiedRule, this.SimplifiedExpressions,
                this.SimplifiedExtendedExpressions, this._useErrorModuleId);
            return Configuration;
        }

        /// <summary>
        ///     IOperationViewModel Implementation
        /// </summary>
        public override void Cancel() {
            // Nothing is reloaded when there are no changes; otherwise the saved rules,
            // expressions and extended expressions are loaded again in the same order as in the
            // constructor.
            if (HasChanges) {
                base.Cancel();
                if (Configuration is IStatusActionConfiguration configuration) {
                    // Load items
                    this.LoadRules(configuration);
                    // Expressions must load after rules, because LoadExpressions links the
                    // expression rows already in StatusItems to their Expression objects.
                    this.LoadExpressions(configuration);
                    this.LoadExtendedExpressions(configuration);
                    Prompt = configuration.Prompt;
                    UseErrorModuleId = configuration.UseErrorModuleId;
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the status rules are selected.
        /// </summary>
        internal bool IsStatusSelected { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// The tree is built once and kept in a static field, so every instance of this view model
        /// shares the same StatusItem objects.
        /// </summary>
        private IEnumerable<StatusItem> RegisterInterfaces() {
            if (_statusItemTree != null) {
                return _statusItemTree;
            }

            List<StatusItem> root = new List<StatusItem>();
            StatusItem statusElements = new StatusItem("Status Elements", null, "Status Information");
            root.Add(statusElements);
            // Each registered type adds its properties under the single "Status Elements" root;
            // the order of these calls does not matter because the children are sorted by name
            // below.
            StatusItem.RegisterProperties(typeof(IPrinterStatusMonitor), statusElements);
            StatusItem.RegisterProperties(typeof(WasteCuringWrapper), statusElements);
            StatusItem.RegisterProperties(typeof(MaterialManagerWrapper), statusElements);
            StatusItem.RegisterProperties(typeof(MaintenanceManagerFacade), statusElements);
            StatusItem.RegisterProperties(typeof(ErrorManagerFacade), statusElements);
            StatusItem.RegisterProperties(typeof(PrintManagerWrapper), statusElements);
            StatusItem.RegisterProperties(typeof(StateMachineWrapper), statusElements);
            StatusItem.RegisterProperties(typeof(JobQueueManagerWrapper), statusElements);
            StatusItem.RegisterProperties(typeof(MachineConfigurationWrapper), statusElements);
            StatusItem.RegisterProperties(typeof(MaterialPumpManagerWrapper), statusElements);
            StatusItem.RegisterProperties(typeof(DiagnosticManagerWrapper), statusElements);

            // Only the first level under the root is sorted; deeper levels keep the order
            // RegisterProperties gives them.
            statusElements.Children = statusElements.Children.OrderBy(i => i.Name).ToList();

            _statusItemTree = root;

            return _statusItemTree;
        }

        /// <summary>
        /// Which list gets the new entry depends on the selection: a status rule first, then a math
        /// expression, then an extended expression.
        /// </summary>
        private void Add() {
            if (IsStatusSelected && _selectedTreeItem != null) {
                StatusItem statusItem = new StatusItem(_selectedTreeItem, false, false);
                statusItem.TypeChange += this.OnTypeChange;
                StatusItems.Add(statusItem);
                _rule.AddItem(statusItem);
                // The new rule starts with the first action its type offers; this assumes
                // ActionItems is not empty.
                this.StatusItems.Last().SelectedActionItem = this.StatusItems.Last().ActionItems.First().Item1;
                SelectedItem = this.StatusItems.LastOrDefault();
            }
            else if (_selectedTreeExpressionItem != null) {
                StatusItem statusItem = new StatusItem(_selectedTreeExpressionItem, true, false);
                Expression newExpression =
                    new Expression(statusItem, statusItem.Name, MathOperation.Assign, null);

                Expressions.Add(newExpression);
            }
            else if (_selectedTreeExtendedExpressionItem != null) {
                // The alias number starts one above the current count and is raised until no
                // existing extended expression uses it.
                int count = this.ExtendedExpressions.Count + 1;
                while (this.ExtendedExpressions.Any(i => i.Alias == "ExtendedExpression" + count)) {
                    count++;
                }
                StatusItem statusItem = new StatusItem(_selectedTreeExtendedExpressionItem, false, true);
                statusItem.Alias = "ExtendedExpression" + count;
                ExtendedExpression newExtendedExpression = new ExtendedExpression(this.StatusItemTree,
                    statusItem, statusItem.Alias, null,
                    ExtendedOperation.Equals);

                ExtendedExpressions.Add(newExtendedExpression);
                ActionItem basedOnActionItem = ActionItem.IsTrue;

                // Number and string values compare with IsEqualTo; any other type defaults to
                // IsTrue. SetValue must not be null here.
                Type baseType = statusItem.SetValue.GetType();
                if (baseType == typeof(int) ||
                    baseType == typeof(long) ||
                    baseType == typeof(float) ||
                    baseType == typeof(double) ||
                    baseType == typeof(string)) {
                    basedOnActionItem = ActionItem.IsEqualTo;
                }

                // The extended expression also gets a matching rule row, linked by alias, which
                // Delete and the alias-change handler use to find it again.
                StatusItem internalStatusItem = new StatusItem(statusItem.Alias, statusItem.Alias, String.Empty,
                    Units.None, baseType, statusItem.SetValue) {
                    SelectedActionItem = basedOnActionItem,
                    SelectedLogicItem = LogicItem.None,
                    IsExpression = false,
                    IsExtendedExpression = true
                };
                internalStatusItem.TypeChange += this.OnTypeChange;
                newExtendedExpression.ExtendedExpressionAliasChange += this.OnExtendedExpressionAliasChange;
                newExtendedExpression.ExtendedExpressionTypeChange += this.OnExtendedExpressionTypeChange;
                StatusItems.Add(internalStatusItem);

                SelectedItem = this.StatusItems.LastOrDefault();
            }
        }

        private void Delete() {
            // Deleting a rule row also removes any extended expression whose alias equals the
            // row's display name, keeping the two lists paired.
            if (IsStatusSelected && _selectedItem != null) {
                ExtendedExpression eef =
                    this.ExtendedExpressions.FirstOrDefault(i => i.Alias == this._selectedItem.DisplayName);
                if (eef != null) {
                    this.ExtendedExpressions.Remove(eef);
                }

                RemoveRule(_selectedItem);
            }
            else {
                if (_selectedExpression != null) {
                    Expressions.Remove(_selectedExpression);
                }
                else if (_selectedExtendedExpression != null) {
                    // Deleting an extended expression also removes its rule row, found by display
                    // name, before the expression itself is removed.
                    StatusItem statusItem =
                        this.StatusItems.FirstOrDefault(i => i.DisplayName == _selectedExtendedExpression.Alias);
                    if (statusItem != null) {
                        RemoveRule(statusItem);
                    }

                    this.ExtendedExpressions.Remove(this._selectedExtendedExpression);
                }
            }
        }

        /// <summary>
        /// _rule is always set in the constructor; the field is set directly, so no change
        /// notification is raised for the new selection.
        /// </summary>
        private void RemoveRule(StatusItem statusItem) {
            _rule?.DeleteItem(statusItem);
            StatusItems.Remove(statusItem);
            // After a removal the selection moves to the first remaining row, or to null when the
            // list is empty.
            _selectedItem = StatusItems.FirstOrDefault();
        }


        /// <summary>
        /// Removing and inserting the row at the same position makes the bound list refresh that
        /// row after its type changes.
        /// </summary>
        private void OnTypeChange(object sender, EventArgs e) {
            int pos = this.StatusItems.IndexOf(sender as StatusItem);
            if (pos != -1) {
                StatusItem msi = sender as StatusItem;
                this.StatusItems.Remove(sender as StatusItem);
                this.StatusItems.Insert(pos, msi);
            }
        }

        /// <summary>
        /// The paired rule row is found by its old display name, so the rename has to happen before
        /// any other lookup by the new name.
        /// </summary>
        private void OnExtendedExpressionAliasChange(object sender, RuleExtendedExpressionAliasEventArgs e) {
            StatusItem statusItem = StatusItems.FirstOrDefault(i => i.DisplayName == e.OldName);
            if (statusItem != null) {
                statusItem.Name = e.NewName;
                statusItem.UndecoratedName = e.NewName;
            }
        }

        /// <summary>
        ///     Called when OnExtendedExpressionTypeChange events happens.
        ///     Set the new type for StatusItem.
        /// </summary>
        /// <param name="sender">ExtendedExpression.</param>
        /// <param name="e">RuleExtendedExpressionTypeEventArgs.</param>
        private void OnExtendedExpressionTypeChange(object sender, RuleExtendedExpressionTypeEventArgs e) {
            // Value types not listed leave the row's type as it was.
            StatusItem statusItem = StatusItems.FirstOrDefault(i => i.DisplayName == e.Name);
            if (statusItem != null) {
                switch (e.NewType) {
                    case ValueType.Boolean:
                        statusItem.Type = typeof(bool);
                        break;
                    case ValueType.Integer:
                        statusItem.Type = typeof(int);
                        break;
                    case ValueType.Single:
                        statusItem.Type = typeof(float);
                        break;
                    case ValueType.String:
                        statusItem.Type = typeof(string);
                        break;
                }
            }
        }

        /// <summary>
        /// Clears and rebuilds StatusItems from the saved rules; entries without a qualified name
        /// are skipped.
        /// </summary>
        private void LoadRules(IStatusActionConfiguration configuration) {
            if (configuration?.Rule == null) {
                return;
            }

            this.StatusItems.Clear();

            foreach (Tuple<string, ActionItem, object, Type, LogicItem> rule
                in configuration.Rule) {
                if (String.IsNullOrEmpty(rule.Item1)) {
                    continue;
                }

                string name = rule.Item1;
                // The display name is the last segment after the final dot; for "A.B.C" that gives
                // "C".
                int index = rule.Item1.LastIndexOf(".", StringComparison.Ordinal);
                if (index != -1) {
                    name = rule.Item1.Substring(index + 1);
                }

                bool isExpression = false;
                if (configuration.Expressions?.Any() == true) {
                    Tuple<string, string, MathOperation, object, Type> expression =
                        configuration.Expressions.FirstOrDefault(i => i.Item1 == rule.Item3 as string);
                    if (expression != null) {
                        isExpression = true;
                    }
                }

                bool isExtendedExpression = false;
                if (configuration.ExtendedExpressions?.Any() == true) {
                    Tuple<string, string, ExtendedOperation, string, Type> extededExpression =
                        configuration.ExtendedExpressions.FirstOrDefault(i => i.Item1 == rule.Item1);
                    if (extededExpression != null) {
                        isExtendedExpression = true;
                    }
                }

                StatusItem statusItem = new StatusItem(name, rule.Item1, String.Empty,
                    Units.None, rule.Item4, rule.Item3) {
                    SelectedActionItem = rule.Item2,
                    SelectedLogicItem = rule.Item5,
                    IsExpression = isExpression,
                    IsExtendedExpression = isExtendedExpression
                };
                statusItem.TypeChange += this.OnTypeChange;
                // Expression rows take the Expression type; LoadExpressions later replaces the
                // stored alias with the Expression object.
                if (statusItem.IsExpression)
                    statusItem.Type = typeof(Expression);
                StatusItems.Add(statusItem);
            }
        }

        private void LoadExpressions(IStatusActionConfiguration configuration) {
            if (configuration?.Expressions == null) {
                return;
            }

            this.Expressions.Clear();

            foreach (Tuple<string, string, MathOperation, object, Type> expression
                in configuration.Expressions) {
                if (String.IsNullOrEmpty(expression.Item2)) {
                    continue;
                }

                // Saved expressions whose status value no longer appears in the tree are dropped
                // without notice.
                StatusItem sitem = this.FindInTree(this.StatusItemTree.First(), expression.Item2);
                if (sitem == null) {
                    continue;
                }

                StatusItem statusItem = new StatusItem(sitem, true, false);
                Expression newExpression = new Expression(statusItem, expression.Item1, expression.Item3,
                    expression.Item4);
                Expressions.Add(newExpression);
            }

            foreach (StatusItem item in this.StatusItems) {
                if (item.IsExpression) {
                    // Matches each expression row to its Expression by the stored alias text and
                    // swaps the alias for the object.
                    Expression ex = this.Expressions.FirstOrDefault(i => i.Alias == item.Value.ToString());
                    if (ex != null) {
                        item.SetValue = ex;
                    }
                }
            }
        }

        private void LoadExtendedExpressions(IStatusActionConfiguration configuration) {
            if (configuration?.ExtendedExpressions == null) {
                return;
            }

            this.ExtendedExpressions.Clear();

            foreach (Tuple<string, string, ExtendedOperation, string, Type> extendedExpression in configuration
                .ExtendedExpressions) {
                if (String.IsNullOrEmpty(extendedExpression.Item2)) {
                    continue;
                }

                // As with expressions, entries whose left-hand status value is not in the tree are
                // skipped.
                StatusItem si = this.FindInTree(this.StatusItemTree.First(), extendedExpression.Item2);
                if (si == null) {
                    continue;
                }

                StatusItem statusItem = new StatusItem(si, false, true);
                ExtendedExpression expression = new ExtendedExpression(this.StatusItemTree, statusItem,
                    extendedExpression.Item1, extendedExpression.Item4, extendedExpression.Item3);

                expression.ExtendedExpressionAliasChange += this.OnExtendedExpressionAliasChange;
                expression.ExtendedExpressionTypeChange += this.OnExtendedExpressionTypeChange;
                ExtendedExpressions.Add(expression);
            }
        }

        /// <summary>
        /// Depth-first search by qualified name; returns the first match, or null when none is
        /// found.
        /// </summary>
        private StatusItem FindInTree(StatusItem statusItem, string qualifiedName) {
            if (statusItem.QualifiedName == qualifiedName) {
                return statusItem;
            }

            foreach (StatusItem child in statusItem.Children) {
                StatusItem item = this.FindInTree(child, qualifiedName);
                if (item != null)
                    return item;
            }

            return null;
        }

        #endregion

        #endregion

        #region Nested Classes

        /// <summary>
        ///     Wrapper to access Maintenance node variables properties from the SHE.
        /// </summary>
        private class MaintenanceManagerFacade {
            /// <summary>
            ///     Gets or sets user response.
            /// </summary>
            [Description("Last user response since last user prompt during wizard/maintenance")]
            public UserResponse LastUserResponseSincePrompt { get; set; }

            [Description("Is system in Service State")]
            public bool IsSystemInService { get; set; } = false;
        }

        /// <summary>
        ///     Wrapper to access Machine Configuration node variables properties from the SHE.
        /// </summary>
        private class MachineConfigurationWrapper {
            [Description("Machine Configuration Information")]
            public IMachineConfiguration MachineConfiguration { get; set; }
        }

        /// <summary>
        ///     Wrapper to access Waste node variables properties from the SHE.
        /// </summary>
        private class WasteCuringWrapper {
            /// <summary>
            ///     Gets or sets Waste information.
            /// </summary>
            [Description("Waste Curing Information")]
            public IWasteCuringManager WasteCuring { get; set; }
        }

        /// <summary>
        ///     Wrapper to access Error node variables properties from the SHE.
        /// </summary>
        private class ErrorManagerFacade {
            /// <summary>
            ///     Gets or sets user recovery response.
            /// </summary>
            [Description("Last user response since last user prompt during error recovery")]
            public UserResponse LastUserRecoveryResponseSincePrompt { get; set; }
        }

        /// <summary>
        ///     Wrapper to access Print node variables properties from the SHE.
        /// </summary>
        private class PrintManagerWrapper {
            /// <summary>
            ///     Gets or sets a value indicating whether is resumed print job or new.
            /// </summary>
            [Description("Print Manager is resumed print job information")]
            public bool IsResumedJob { get; set; }

            [Description("Print Manager - are all travels printed?")]
            public bool AllTravelsPrinted { get; set; }

            /// <summary>
            ///     Gets or sets if input path valid.
            /// </summary>
            [Description("Geometrical calibration Input Path Valid")]
            public bool InputPathValid { get; set; }

            /// <summary>
            ///     Gets or sets if data saved successfully.
            /// </summary>
            [Description("Geometrical calibration Data Saved Successfully")]
            public bool DataSavedSuccessfully { get; set; }

            /// <summary>
            ///     Gets or sets HRW Status.
            /// </summary>
            [Description("HRW Status")]
            public IHRWStatus HrwStatus { get; set; }

            [Description("WetHOW Status")]
            public IWetHOWStatus WetHOWStatus { get; set; }

            /// <summary>
            ///     Gets or sets Channels Heater Temperature is Less than DB parameter.
            /// </summary>
            [Description("All Channels Heater Temperature is Less than DB parameter")]
            public bool AllChannelsHeaterCurrentTempLessThan { get; set; }

            /// <summary>
            ///     Gets or sets Channels Heater Temperature is between valid range.
            /// </summary>
            [Description("All Channels Heater Temperature is between valid range")]
            public bool AllChannelsHeaterCurrentTempInRange { get; set; }

            /// <summary>
            ///     Gets or sets Channels Heater Temperature is Less than DB parameter.
            /// </summary>
            [Description("All BIT Initial Channels Heater Temperature is Less than DB parameter")]
            public bool AllBitInitialChannelsHeaterCurrentTempLessThan { get; set; }

            /// <summary>
            ///     Gets or sets Channels Heater Temperature is Greater than DB parameter.
            /// </summary>
            [Description("All BIT Initial Channels Heater Temperature is Greater than DB parameter")]
            public bool AllBitInitialChannelsHeaterCurrentTempGreaterThan { get; set; }

            /// <summary>
            ///     Gets or sets Environmens tempature is Less than DB parameter.
            /// </summary>
            [Description("All Environmens tempature is Less than DB parameter")]
            public bool AnyEnvironmentsCurrentTempLessThan { get; set; }


            [Description("Print Manager - is Planned Stop done?")]
            public bool PlannedStopCompleted { get; set; }

            [Description("Print Manager - is Platter Movement cancelled?")]
            public bool PlatterMovementCancelled { get; set; }

            /// <summary>
            ///     Gets or sets if IsOriginalPreprintPlatterPositionChanged.
            /// </summary>
            [Description("Print Manager - IsOriginalPreprintPlatterPositionChanged")]
            public bool IsOriginalPreprintPlatterPositionChanged { get; set; }

            /// <summary>
            ///     Gets or sets if IsResearchPackageLicensed.
            /// </summary>
            [Description("Print Manager - IsResearchPackageLicensed")]
            public bool IsResearchPackageLicensed { get; set; }

            /// <summary>
            ///     Gets or sets if DoesResumeStudioJobExist.
            /// </summary>
            [Description("Print Manager - DoesResumeStudioJobExist")]
            public bool DoesResumeStudioJobExist { get; set; }

            /// <summary>
            ///     Gets or sets if SuccessfullyFinishedTrayHeightAdjustment.
            /// </summary>
            [Description("Print Manager - SuccessfullyFinishedTrayHeightAdjustment")]
            public bool SuccessfullyFinishedTrayHeightAdjustment { get; set; }

            [Description("Print Manager - RollerRotationsCounterChanged")]
            public bool RollerRotationsCounterChanged { get; set; }

            /// <summary>
            ///     Gets or sets if IsMeasurementOKTrayHeightAdjustment.
            /// </summary>
            [Description("Print Manager - IsMeasurementOKTrayHeightAdjustment")]
            public bool IsMeasurementOKTrayHeightAdjustment { get; set; }

            /// <summary>
            ///     Gets or sets if IsUpgradeWithoutBoardsFlash.
            /// </summary>
            [Description("Print Manager - IsUpgradeWithoutBoardsFlash")]
            public bool IsUpgradeWithoutBoardsFlash { get; set; }

            /// <summary>
            ///     Gets or sets the collect service data wizard status.
            /// </summary>
            [Description("Print Manager - CollectServiceDataWizardStatus")]
            public CollectServiceDataStatus CollectServiceDataWizardStatus { get; set; }
        }

        /// <summary>
        ///     Wrapper to access JobQueueManager node variables properties from the SHE.
        /// </summary>
        private class JobQueueManagerWrapper {
            /// <summary>
            ///     Gets or sets if zalnevik active queue is empty.
            /// </summary>
            [Description("Active GC Job Queue is empty")]
            public bool IsGCActiveQueueEmpty { get; set; }

            /// <summary>
            ///     Gets or sets if GC is connected and alive.
            /// </summary>
            [Description("Is GC process Alive and connected")]
            public bool IsZalneVikConnected { get; set; }
        }

        /// <summary>
        ///     Wrapper to access State Machine node variables properties
        /// </summary>
        private class StateMachineWrapper {
            /// <summary>
            ///     Gets or sets if user press cancel request.
            /// </summary>
            [Description("Is there pending user cancel request")]
            public bool UserCancelRequestPending { get; set; }
        }

        /// <summary>
        ///     Wrapper to access MaterialManager node variables properties from the SHE.
        /// </summary>
        private class MaterialManagerWrapper {
            /// <summary>
            ///     Gets or sets a value indicating whether is in mrw or not.
            /// </summary>
            public bool IsInMrw { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether is how is required or not.
            /// </summary>
            [Description("True If Material Replacement Made The Printer Need Head Optimization")]
            public bool IsHowRequired { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether is mrw approved or not.
            /// </summary>
            [Description("True If Running MRW Knows Which Materials To Replace To")]
            public bool IsMrwApproved { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether is mrw replaced or not.
            /// </summary>
            [Description("True If Running MRW Completed The Replacement")]
            public bool IsMrwReplaced { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether is air duct required.
            /// </summary>
            [Description("True If Is Air Duct Required")]
            public bool IsAirDuctRequired { get; set; }

            /// <summary>
            ///     Gets or sets if mrw without flush is needed or not.
            /// </summary>
            [Description("Is MRW without flush?")]
            public bool IsMrwWithoutFlush { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether is Hrw In Progress or not.
            /// </summary>
            [Description("True If Running HRW Right Now")]
            public bool IsHrwInProgress { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether ScaleIsConnected or not.
            /// </summary>
            [Description("Scale Is Connected")]
            public bool ScaleIsConnected { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether ScaleCableIsConnected or not.
            /// </summary>
            [Description("Scale Cable Is Connected")]
            public bool ScaleCableIsConnected { get; set; }

            /// <summary>
            ///     Gets or sets Hasp Information.
            /// </summary>
            [Description("Hasp Information")]
            public IHaspStatus HaspStatus { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllCartridgesPresent or not.
            /// </summary>
            public bool AllCartridgesPresent { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AnyCartridgesPresent or not.
            /// </summary>
            public bool AnyCartridgesPresent { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllUpperBayCartridgesPresent or not.
            /// </summary>
            public bool AllUpperBayCartridgesPresent { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllLowerBayCartridgesPresent or not.
            /// </summary>
            public bool AllLowerBayCartridgesPresent { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllCartridgesNotPresent or not.
            /// </summary>
            public bool AllCartridgesNotPresent { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllUpperBayCartridgesNotPresent or not.
            /// </summary>
            public bool AllUpperBayCartridgesNotPresent { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllLowerBayCartridgesNotPresent or not.
            /// </summary>
            public bool AllLowerBayCartridgesNotPresent { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllUpperBayCartridgesEnabled or not.
            /// </summary>
            public bool AllUpperBayCartridgesEnabled { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllLowerBayCartridgesEnabled or not.
            /// </summary>
            public bool AllLowerBayCartridgesEnabled { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether nx cartridges are cleansers, based on recipe.
            /// </summary>
            public bool AllCartridgesExpectedMaterialCleanser { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllChannelsEnabled or not.
            /// </summary>
            public bool AllChannelsEnabled { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether IsCurrentHOWChannelLoadedWithToughMaterial or not.
            /// </summary>
            public bool IsCurrentHOWChannelLoadedWithToughMaterial { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllPrinterBaysEnabled or not.
            /// </summary>
            public bool AllPrinterBaysEnabled { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllChannelsCalibrated or not.
            /// </summary>
            public bool AllChannelsCalibrated { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllCartridgesCleanser or not.
            /// </summary>
            public bool AllCartridgesCleanser { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllUpperBayCartridgesCleanser or not.
            /// </summary>
            public bool AllUpperBayCartridgesCleanser { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllLowerBayCartridgesCleanser or not.
            /// </summary>
            public bool AllLowerBayCartridgesCleanser { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllCartridgesNotCleanser or not.
            /// </summary>
            public bool AllCartridgesNotCleanser { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AreNoCleansersOrCleansersAllowedIfExist or not.
            /// </summary>
            public bool AreNoCleansersOrCleansersAllowedIfExist { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllChannelsNetWeightForWizard or not.
            /// </summary>
            public bool AllChannelsNetWeightForWizard { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllChannelsNetWeightForPreheaterFlush or not.
            /// </summary>
            public bool AllChannelsNetWeightForPreheaterFlush { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllChannelsNetWeightForBIT or not.
            /// </summary>
            public bool AllChannelsNetWeightForBIT { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllChannelsUsable or not.
            /// </summary>
            public bool AllChannelsUsable { get; set; }

            /// <summary>
            ///     Gets or sets if all load cells full threshold counts are valid.
            /// </summary>
            public bool AllLsFullThresholdCountsValid { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllUpperBayCartridgesNetWeightsMatchForLongShutdown or not.
            /// </summary>
            public bool AllUpperBayCartridgesNetWeightsMatchForLongShutdown { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllCartridgesNetWeightsMatchForLongShutdown or not.
            /// </summary>
            public bool AllCartridgesNetWeightsMatchForLongShutdown { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether waste container level match to record for longshutdown.
            /// </summary>
            public bool IsWasteContainerLevelMatchForLongShutdown { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether waste container level match to record for bit.
            /// </summary>
            public bool IsWasteContainerLevelMatchForBIT { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllCyclesOfStaticBaySelectionModeFinished or not.
            /// </summary>
            public bool AllCyclesOfStaticBaySelectionModeFinished { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AnyLoadCellDisconnectedChannel or not.
            /// </summary>
            public bool AnyLoadCellDisconnectedChannel { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AnyCartridgeLoadCellDisconnected or not.
            /// </summary>
            public bool AnyCartridgeLoadCellDisconnected { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllExpectedTrueDent or not.
            /// </summary>
            public bool AllExpectedTrueDent { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether AllExpectedTrueDentTough or not.
            /// </summary>
            public bool AllExpectedTrueDentTough { get; set; }
        }

        /// <summary>
        ///     Wrapper to access MaterialPumpManager node variables properties from the SHE.
        /// </summary>
        private class MaterialPumpManagerWrapper {
            /// <summary>
            ///     Gets or sets a value indicating whether AllCyclesOfIterativeMaterialPumpsSelectionModeFinished or not.
            /// </summary>
            public bool AllCyclesOfIterativeMaterialPumpsSelectionModeFinished { get; set; }
        }

        /// <summary>
        ///     Wrapper to access DiagnosticManager node variables properties from the SHE.
        /// </summary>
        private class DiagnosticManagerWrapper {
            /// <summary>
            ///     Gets Bit related statuses.
            /// </summary>
            public IBitStatuses BitStatuses { get; set; }

            public bool AbortBitNeeded { get; set; }
        }

        #endregion
    }
}
