/*
 * Builds and edits a tree of status nodes for choosing and testing printer status values.
 * RegisterProperties walks a type's public properties by reflection. Simple values become leaves,
 * generic lists with a known element type become a fixed number of indexed children, and other
 * types become nodes that are expanded recursively. Each node links to its Parent, which gives it
 * a dotted QualifiedName. Values edited through SetValue are turned into enum members where
 * possible. Two commands switch a node between dynamic and expression mode and raise TypeChange.
 * Static sequences supply the action, logic-operator and enum choices for selectors.
 */
using Common.Business;
using Common.Business.Operations.Logical;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Units = Common.Services.Units;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    /// <summary>
    /// Every setter that raises change notifications calls ModelBase's NotifyPropertyChanged,
    /// passing the changed property's name as the second argument.
    /// </summary>
    public class StatusItem : ModelBase
    {
        /// <summary>
        /// Order matters: list index i in the IAxisStatus branch takes its display name from
        /// element i, so axis 0 is platter_z and axis 5 is roller. The array length also sets how
        /// many AxisStatuses children are created, which keeps those lookups in range.
        /// </summary>
        private static string[] _axisesNames = new[] { "platter_z", "platter_theta", "printhead_r", "uv_r", "service_station", "roller" };
        /// <summary>
        /// The key is the list property's name, not its element type, so any list property with one
        /// of these names gets this many children. A list whose name is missing here only logs an
        /// error and keeps an empty node. The last entry is the largest Heaters member value plus
        /// one; if that member were 5, six entries would be made.
        /// </summary>
        private static Dictionary<string, int> _numOfElementsInProperty = new()
        {
            { nameof(IPrinterStatusMonitor.BlockHeaters), 2 },
            { nameof(IPrinterStatusMonitor.Environments), 3 },
            { nameof(IPrinterStatusMonitor.Fans), 7 },
            { nameof(ISafety.Doors), 7 },
            { nameof(IMaintenance.PumpSpeeds), 16 },
            { nameof(IPrinterStatusMonitor.AxisStatuses), _axisesNames.Length },
            { nameof(IBitStatuses.CapturedHeatersTemperatureDifferences), (int)((Heaters[])Enum.GetValues(typeof(Heaters))).Max() + 1 }
        };

        private ActionItem _selectedActionItem;
        private LogicItem _selectedLogicItem;
        /// <summary>
        /// Holds SetValue's value. SelectedActionItem also writes to it directly for bool nodes,
        /// which skips the SetValue setter.
        /// </summary>
        private object _value;
        private string _alias;

        /// <summary>
        /// Used by RegisterProperties for reflected properties. Such a node is a field in dynamic
        /// mode, and Alias stays null. Copying Value into SetValue goes through the setter, so a
        /// null value leaves SetValue null and an enum-typed node has its value parsed there.
        /// </summary>
        public StatusItem(string name, string undecoratedName, string description = default, Units units = Units.None, Type type = default, object value = default)
        {
            IsField = true;
            UseDynamic = IsField;
            Name = name;
            UndecoratedName = undecoratedName;
            Type = type;
            Value = value;
            SetValue = Value;
            Children = new List<StatusItem>();
            Description = description ?? string.Empty;
            Units = units;
        }

        /// <summary>
        /// Copies another node into a field or expression variant. The two flags are set before
        /// SetValue is assigned, so the setter already sees them when it decides whether to parse
        /// enums. Parent is copied, so QualifiedName matches the source, but Children starts as a
        /// new empty list.
        /// </summary>
        public StatusItem(StatusItem other, bool isExpression, bool isExtendedExpression)
        {
            UseDynamic = true;
            
            IsExpression = isExpression;
            IsExtendedExpression = isExtendedExpression;

            // Only IsExpression decides this, so a node created with only isExtendedExpression set
            // still counts as a field.
            IsField = !IsExpression;

            Name = other.Name;
            Alias = Name;
            UndecoratedName = other.UndecoratedName;
            // Either expression flag makes the node string-typed, because its value is entered as
            // text.
            Type = IsExpression || IsExtendedExpression ? typeof(string) : other.Type;
            Value = other.Value;
            SetValue = Value;
            Children = new List<StatusItem>();
            Description = other.Description ?? string.Empty;
            Units = other.Units;
            Parent = other.Parent;
        }

        /// <summary>
        /// Created on first use and then reused; the command runs SetDynamic.
        /// </summary>
        public ICommand SetDynamicCommand => _setDynamicCommand ?? (_setDynamicCommand = new DelegateCommand(SetDynamic));

        private DelegateCommand? _setDynamicCommand;

        /// <summary>
        /// Created on first use and then reused; the command runs SetExpression.
        /// </summary>
        public ICommand SetExpressionCommand => _setExpressionCommand ?? (_setExpressionCommand = new DelegateCommand(SetExpression));

        private DelegateCommand? _setExpressionCommand;

        public string Name { get; set; }

        public string Description { get; }

        /// <summary>
        /// The copy constructor sets this to Name. Nodes made by the first constructor keep it null
        /// until it is assigned.
        /// </summary>
        public string Alias
        {
            get => _alias;
            set
            {
                _alias = value;
                NotifyPropertyChanged(string.Empty, nameof(Alias));
            }
        }

        public bool IsExpression { get; set; }
        public bool IsExtendedExpression { get; set; }
        /// <summary>
        /// Only the constructors assign this, so it keeps the kind fixed at creation even when the
        /// commands later change the mode.
        /// </summary>
        public bool IsField { get; private set; }

        public Units Units { get; }

        internal string UndecoratedName { get; set; }

        /// <summary>
        /// Adds the unit's enum name in parentheses, so Name "Speed" with a unit would show as
        /// "Speed (unit name)". Units.None shows the bare Name.
        /// </summary>
        public string DisplayName => Units == Units.None ? Name : $"{Name} ({Units})";

        /// <summary>
        /// Walks up the Parent links and prepends each UndecoratedName with a dot. It stops at the
        /// first ancestor whose UndecoratedName is null, or at the root. For example, a leaf "X"
        /// under "Fan[2]" under "Fans", whose parent has a null UndecoratedName, gives
        /// "Fans.Fan[2].X".
        /// </summary>
        public string QualifiedName
        {
            get
            {
                var result = UndecoratedName;
                var parent = this.Parent;
                while (parent?.UndecoratedName != null)
                {
                    result = parent.UndecoratedName + "." + result;
                    parent = parent.Parent;
                }
                return result;
            }
        }

        public Type Type { get; set; }

        /// <summary>
        /// Read-only and set only by the constructors. SetDynamic and SetExpression reset SetValue
        /// from it.
        /// </summary>
        public object Value { get; }

        /// <summary>
        /// Null is ignored, so SetValue cannot be cleared through this setter. For nodes that are
        /// not expressions and whose Type is one of StatusAction.StatusEnumTypes, the text has its
        /// first letter raised and is parsed if a member of that name exists. For example, "idle"
        /// becomes "Idle" and then that enum member. Text that matches no member is stored
        /// unchanged.
        /// </summary>
        public object SetValue
        {
            get => _value;
            set
            {
                if (value == null)
                    return;

                if (!IsExpression && !IsExtendedExpression)
                {
                    foreach (var type in StatusAction.StatusEnumTypes)
                    {
                        // Enum.IsDefined with a string is case-sensitive, which is why only the
                        // first letter is adjusted. A value that is already that enum's member
                        // passes through, because its ToString gives its own name.
                        if (Type == type && Enum.IsDefined(Type, UppercaseFirst(value.ToString())))
                        {
                            value = Enum.Parse(Type, UppercaseFirst(value.ToString()));
                            break;
                        }
                    }
                }

                _value = value;
                NotifyPropertyChanged(string.Empty, nameof(SetValue));
            }
        }

        /// <summary>
        /// Set only through object initialisers during tree building.
        /// </summary>
        private StatusItem Parent { get; set; } = default;

        /// <summary>
        /// Always true; SelectedActionItem still raises a change notification for it.
        /// </summary>
        public bool LogicItemVisisble => true;

        public IList<StatusItem> Children { get; set; }

        /// <summary>
        /// For bool nodes, choosing IsTrue stores true and any other action stores false. The value
        /// is written to _value directly, so there is no SetValue notification and no enum parsing.
        /// Other types keep their value.
        /// </summary>
        public ActionItem SelectedActionItem
        {
            get => _selectedActionItem;
            set
            {
                _selectedActionItem = value;
                NotifyPropertyChanged(string.Empty, nameof(SelectedActionItem));

                if (Type == typeof(bool))
                    _value = _selectedActionItem == ActionItem.IsTrue;

                NotifyPropertyChanged(nameof(LogicItemVisisble), nameof(SelectedActionItem));
            }
        }

        /// <summary>
        /// IsTrue is offered only for bool nodes, so bool nodes get eight entries and others get
        /// seven, always in this order. Each label is the enum name turned from camel case into
        /// words.
        /// </summary>
        public IEnumerable<Tuple<ActionItem, string>> ActionItems
        {
            get
            {
                if (Type == typeof(bool))
                    yield return new Tuple<ActionItem, string>(ActionItem.IsTrue, ActionItem.IsTrue.ToString().CamelCaseToFullString());

                yield return new Tuple<ActionItem, string>(ActionItem.And, ActionItem.And.ToString().CamelCaseToFullString());

                yield return new Tuple<ActionItem, string>(ActionItem.Equals, ActionItem.Equals.ToString().CamelCaseToFullString());

                yield return new Tuple<ActionItem, string>(ActionItem.GreaterThan, ActionItem.GreaterThan.ToString().CamelCaseToFullString());

                yield return new Tuple<ActionItem, string>(ActionItem.GreaterThanOrEqual, ActionItem.GreaterThanOrEqual.ToString().CamelCaseToFullString());

                yield return new Tuple<ActionItem, string>(ActionItem.LessThan, ActionItem.LessThan.ToString().CamelCaseToFullString());

                yield return new Tuple<ActionItem, string>(ActionItem.LessThanOrEqual, ActionItem.LessThanOrEqual.ToString().CamelCaseToFullString());

                yield return new Tuple<ActionItem, string>(ActionItem.NotEquals, ActionItem.NotEquals.ToString().CamelCaseToFullString());
            }
        }
 
        public LogicItem SelectedLogicItem { get => _selectedLogicItem; set { _selectedLogicItem = value; NotifyPropertyChanged(string.Empty, nameof(SelectedLogicItem)); } }
 
        /// <summary>
        /// Always four entries, with Empty first, each paired with a label built the same way as
        /// ActionItems.
        /// </summary>
        public static IEnumerable<Tuple<LogicItem, string>> LogicItems
        {
            get
            {
                yield return new Tuple<LogicItem, string>(LogicItem.Empty, LogicItem.Empty.ToString().CamelCaseToFullString());

                yield return new Tuple<LogicItem, string>(LogicItem.Or, LogicItem.Or.ToString().CamelCaseToFullString());

                yield return new Tuple<LogicItem, string>(LogicItem.And, LogicItem.And.ToString().CamelCaseToFullString());

                yield return new Tuple<LogicItem, string>(LogicItem.Not, LogicItem.Not.ToString().CamelCaseToFullString());
            }
        }

        /// <summary>
        /// This and the following static sequences list enum values explicitly and in a fixed order
        /// instead of reading all members of the enum. A member shows up here only if a yield is
        /// added for it.
        /// </summary>
        public static IEnumerable<PrintheadStatus> PrintheadStatusEnum
        {
            get
            {
                yield return PrintheadStatus.BinOpenError;

                yield return PrintheadStatus.Changing;

                yield return PrintheadStatus.ErrorInSsPick;
            }
        }

        public static IEnumerable<PrinterStatus> PrinterStatusEnum
        {
            get
            {
                yield return PrinterStatus.Unknown;

                yield return PrinterStatus.Pausing;

                yield return PrinterStatus.Stopped;

                yield return PrinterStatus.StopDetected;

                yield return PrinterStatus.Stopping;

                yield return PrinterStatus.PausePending;

                yield return PrinterStatus.Idle;

                yield return PrinterStatus.FSMStopped;

                yield return PrinterStatus.Preheating;

                yield return PrinterStatus.EndPass;

                yield return PrinterStatus.Crash;

                yield return PrinterStatus.Printing;

                yield return PrinterStatus.Paused;
            }
        }

        /// <summary>
        /// None sits between the error and warning members here, so the order is the listing order,
        /// not the enum's numeric order.
        /// </summary>
        public static IEnumerable<ErrorSeverity> ErrorSeverityEnum
        {
            get
            {
                yield return ErrorSeverity.Critical0;

                yield return ErrorSeverity.ErrorM4Inch5;

                yield return ErrorSeverity.ErrorM9Inch5;

                yield return ErrorSeverity.ErrorM14Inch5;

                yield return ErrorSeverity.ErrorM24Inch5;
                
                yield return ErrorSeverity.ErrorP10;

                yield return ErrorSeverity.ErrorP20;

                yield return ErrorSeverity.ErrorP30;

                yield return ErrorSeverity.None;

                yield return ErrorSeverity.Warning5;

                yield return ErrorSeverity.WarningM5;
            }
        }

        /// <summary>
        /// The values come from an enum nested in SecurityApi; the list is maintained by hand like
        /// the ones above.
        /// </summary>
        public static IEnumerable<SecurityApi.TDongleConnectionStatus> DongleConnectionStatusEnum
        {
            get
            {
                yield return SecurityApi.TDongleConnectionStatus.DONGLE_CONNECTED;

                yield return SecurityApi.TDongleConnectionStatus.DONGLE_DISCONNECTED;

                yield return SecurityApi.TDongleConnectionStatus.DONGLE_INTERMITTENT_CONNECTION;

                yield return SecurityApi.TDongleConnectionStatus.DONGLE_NOT_REGISTERED;
            }
        }

        public static IEnumerable<HRWStep> HrwStepsEnum
        {
            get
            {
                yield return HRWStep.CutterReplace;

                yield return HRWStep.GoHomeSiteOnly;
            }
        }

        public static IEnumerable<HOWChannelStatus> HOWChannelStatusEnum
        {
            get
            {
                yield return HOWChannelStatus.Mask2Name;

                yield return HOWChannelStatus.NotSet;
            }
        }

        public static IEnumerable<MachineType> MachineTypeEnum
        {
            get
            {
                yield return MachineType.Prototype;

                yield return MachineType.Unknown;

                yield return MachineType.Production;
            }
        }

        public static IEnumerable<LoadCellCalibStatus> LoadCellCalibStatusEnum
        {
            get
            {
                yield return LoadCellCalibStatus.Failed;

                yield return LoadCellCalibStatus.Success;

                yield return LoadCellCalibStatus.Uncalibrated;
            }
        }

        public static IEnumerable<UserResponse> UserResponseEnum
        {
            get
            {
                yield return UserResponse.Cancel;

                yield return UserResponse.Ok;

                yield return UserResponse.No;

                yield return UserResponse.UnloadAndNo;

                yield return UserResponse.Wipe;

                yield return UserResponse.Unload;

                yield return UserResponse.Load;

                yield return UserResponse.Open;
                yield return UserResponse.Close;

                yield return UserResponse.Pause;

                yield return UserResponse.Yes;

                yield return UserResponse.None;

                yield return UserResponse.Retry;
            }
        }

        /// <summary>
        /// Three values with None first; the next sequence is listed the same way.
        /// </summary>
        public static IEnumerable<ScaleErrors> ScaleErrorsEnum
        {
            get
            {
                yield return ScaleErrors.None;
                yield return ScaleErrors.Threshold1;
                yield return ScaleErrors.Threshold2;
            }
        }
        
        public static IEnumerable<CollectServiceDataStatus> CollectServiceDataStatusEnum
        {
            get
            {
                yield return CollectServiceDataStatus.None;
                yield return CollectServiceDataStatus.Ready;
                yield return CollectServiceDataStatus.Uploading;
                yield return CollectServiceDataStatus.Uploaded;
                yield return CollectServiceDataStatus.Error;
            }
        }

        /// <summary>
        /// Only the first character changes, so "paused" becomes "Paused" and "PAUSED" stays as it
        /// is. char.ToUpper uses the current culture.
        /// </summary>
        private static string UppercaseFirst(string s)
        {
            // Check for empty string.
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            // Return char and concat substring.
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        /// <summary>
        /// Adds a child node to child for each public instance property of typeSource, recursing
        /// into complex types and known list elements. For an interface type, GetProperties returns
        /// only that interface's own members, not those it inherits. The IChannelHeater branch adds
        /// them by also walking GetInterfaces.
        /// </summary>
        public static void RegisterProperties(Type typeSource, StatusItem child)
        {
            var properties = typeSource.GetProperties(BindingFlags.Instance | BindingFlags.Public);

            // Iterate the properties found, for each
            // add a new property item to the list
            foreach (var prop in properties)
            {
                var propName = prop.Name;
                // Value types, enums and strings become leaf nodes that carry their type,
                // description and units.
                if ((prop.PropertyType.IsValueType || prop.PropertyType.IsEnum) || prop.PropertyType == typeof(string))
                {
                    var propType = prop.PropertyType;
                    // An enum property is added only if its type is one of
                    // StatusAction.StatusEnumTypes; any other enum property is left out.
                    if (propType.IsEnum)
                    {
                        foreach (var type in StatusAction.StatusEnumTypes)
                        {
                            if (propType == type)
                            {
                                child.Children.Add(new StatusItem(propName, propName, prop.GetDescription(), prop.GetUnits(), propType) { Parent = child });
                                break;
                            }
                        }
                    }
                    else if (propName != "IsDisposed" && propName != "SchemaVersion")
                        try
                        {
                            // The properties IsDisposed and SchemaVersion are skipped; every other
                            // value or string property becomes a leaf with a null Value.
                            child.Children.Add(new StatusItem(propName, propName, prop.GetDescription(), prop.GetUnits(), propType) { Parent = child });
                        }
                        catch (TargetParameterCountException) { }
                }
                else if (prop.PropertyType.IsArray)
                {
                    // An array becomes a node without children or Type, so its elements cannot be
                    // selected.
                    StatusItem member = new StatusItem(prop.Name, prop.Name, prop.GetDescription()) { Parent = child };
                    child.Children.Add(member);
                }
                else if ((prop.PropertyType.Name == "List`1" || prop.PropertyType.Name == "IList`1") && prop.PropertyType.Namespace == "System.Collections.Generic")
                {
                    // Matched by generic type name and namespace, so only List<T> and IList<T>
                    // take this path. Other collection interfaces, such as IEnumerable<T>, fall
                    // through to the final branch and are expanded as ordinary types.
                    StatusItem member = new StatusItem(prop.Name, prop.Name, prop.GetDescription()) { Parent = child };
                    child.Children.Add(member);
                    // The branch is chosen by the element type's short Name alone. An element type
                    // that matches none of the branches leaves the list node without children.
                    var lType = prop.PropertyType.GenericTypeArguments.FirstOrDefault();
                    if (lType != null)
                    {
                        // Each heater gets IChannelHeater's own properties plus those of every
                        // interface it inherits. Reflection on an interface does not return
                        // inherited members on its own.
                        if (lType.Name == nameof(IChannelHeater))
                        {
                            if (!_numOfElementsInProperty.ContainsKey(prop.Name))
                            {
                                // Without a count, the list node stays in the tree with no
                                // elements; the same applies in each branch below.
                                Logger.Log(LogLevel.Error, $"Cannot find number of elements for property name " + prop.Name);
                            }
                            else
                            {
                                for (var i = 0; i < _numOfElementsInProperty[prop.Name]; i++)
                                {
                                    var li = new StatusItem($"Heater " + i, $"Heater[{i}]", $"Heater {i} Information") { Parent = member };
                                    member.Children.Add(li);
                                    RegisterProperties(lType, li);
                                    foreach (var iType in lType.GetInterfaces())
                                        RegisterProperties(iType, li);
                                }
                            }
                        }
                        else if (lType.Name == nameof(IHeater))
                        {
                            if (!_numOfElementsInProperty.ContainsKey(prop.Name))
                            {
                                Logger.Log(LogLevel.Error, $"Cannot find number of elements for property name " + prop.Name);
                            }
                            else
                            {
                                // Unlike the IChannelHeater branch, only IHeater's own declared
                                // properties are added here.
                                for (var i = 0; i < _numOfElementsInProperty[prop.Name]; i++)
                                {
                                    var li = new StatusItem($"Heater " + i, $"Heater[{i}]", $"Heater {i} Information") { Parent = member };
                                    member.Children.Add(li);
                                    RegisterProperties(typeof(IHeater), li);
                                }
                            }
                        }
                        else if (lType.Name == nameof(IEnvironment))
                        {
                            if (!_numOfElementsInProperty.ContainsKey(prop.Name))
                            {
                                Logger.Log(LogLevel.Error, $"Cannot find number of elements for property name " + prop.Name);
                            }
                            else
                            {
                                for (var i = 0; i < _numOfElementsInProperty[prop.Name]; i++)
                                {
                                    var li = new StatusItem($"Environment " + i, $"Environment[{i}]", $"Environment Zone {i} Information") { Parent = member };
                                    member.Children.Add(li);
                                    RegisterProperties(typeof(IEnvironment), li);
                                }
                            }
                        }
                        else if (lType.Name == nameof(IFan))
                        {
                            if (!_numOfElementsInProperty.ContainsKey(prop.Name))
                            {
                                Logger.Log(LogLevel.Error, $"Cannot find number of elements for property name " + prop.Name);
                            }
                            else
                            {
                                for (var i = 0; i < _numOfElementsInProperty[prop.Name]; i++)
                                {
                                    var li = new StatusItem("Fan " + i, $"Fan[{i}]", $"Fan {i} Information") { Parent = member };
                                    member.Children.Add(li);
                                    RegisterProperties(typeof(IFan), li);
                                }
                            }
                        }
                        else if (lType.Name == nameof(IAxisStatus))
                        {
                            if (!_numOfElementsInProperty.ContainsKey(prop.Name))
                            {
                                Logger.Log(LogLevel.Error, $"Cannot find number of elements for property name " + prop.Name);
                            }
                            else
                            {
                                // For example, i = 2 gives a display name built from "printhead_r"
                                // plus " Axis", and UndecoratedName "Axis[2]".
                                for (var i = 0; i < _numOfElementsInProperty[prop.Name]; i++)
                                {
                                    // Axis nodes are named from _axisesNames.
                                    var li = new StatusItem($"{_axisesNames[i].SnakeCaseToFullString()} Axis", $"Axis[{i}]",  $"{_axisesNames[i].SnakeCaseToFullString()} Status Information") { Parent = member };
                                    member.Children.Add(li);
                                    RegisterProperties(typeof(IAxisStatus), li);
                                }
                            }
                        }
                        else if (lType.Name == nameof(Boolean))
                        {
                            if (!_numOfElementsInProperty.ContainsKey(prop.Name))
                            {
                                Logger.Log(LogLevel.Error, $"Cannot find number of elements for property name " + prop.Name);
                            }
                            else
                            {
                                // TrimEnd removes all trailing 's' characters, so a member named
                                // "Doors" gives "Door 0", "Door 1", and so on, with
                                // UndecoratedName "Door[0]" and so on. Each element is typed as
                                // bool, so SetValue and ActionItems treat it as a boolean.
                                var sintizedName = member.Name.TrimEnd('s');
                                for (var i = 0; i < _numOfElementsInProperty[prop.Name]; i++)
                                {
                                    var li = new StatusItem($"{sintizedName} {i}", $"{sintizedName}[{i}]",  prop.GetDescription(), prop.GetUnits(), typeof(bool)) { Parent = member };
                                    member.Children.Add(li);
                                    // Boolean, Single and Int32 expose no public instance
                                    // properties, so these recursive calls add no further
                                    // children. The same holds in the two branches below.
                                    RegisterProperties(typeof(bool), li);
                                }
                            }
                        }
                        else if (lType.Name == nameof(Single))
                        {
                            if (!_numOfElementsInProperty.ContainsKey(prop.Name))
                            {
                                Logger.Log(LogLevel.Error, $"Cannot find number of elements for property name " + prop.Name);
                            }
                            else
                            {
                                var sintizedName = member.Name.TrimEnd('s');
                                for (var i = 0; i < _numOfElementsInProperty[prop.Name]; i++)
                                {
                                    // Elements are typed as float and named the same way as in the
                                    // Boolean branch.
                                    var li = new StatusItem($"{sintizedName} {i}", $"{sintizedName}[{i}]",  prop.GetDescription(), prop.GetUnits(), typeof(float)) { Parent = member };
                                    member.Children.Add(li);
                                    RegisterProperties(typeof(float), li);
                                }
                            }
                        }
                        else if (lType.Name == nameof(Int32))
                        {
                            if (!_numOfElementsInProperty.ContainsKey(prop.Name))
                            {
                                Logger.Log(LogLevel.Error, $"Cannot find number of elements for property name " + prop.Name);
                            }
                            else
                            {
                                var sintizedName = member.Name.TrimEnd('s');
                                for (var i = 0; i < _numOfElementsInProperty[prop.Name]; i++)
                                {
                                    // Elements are typed as int and named the same way as in the
                                    // Boolean branch.
                                    var li = new StatusItem($"{sintizedName} {i}", $"{sintizedName}[{i}]", prop.GetDescription(), prop.GetUnits(), typeof(int)) { Parent = member };
                                    member.Children.Add(li);
                                    RegisterProperties(typeof(int), li);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any other property type, such as a class, an interface or another generic
                    // type, becomes an untyped node. It is then filled by recursing into the
                    // property's declared type, not the runtime type of its value.
                    var member = new StatusItem(propName, propName, prop.GetDescription());
                    member.Parent = child;
                    child.Children.Add(member);
                    RegisterProperties(prop.PropertyType, member);
                }
            }
        }

        /// <summary>
        /// Switches to dynamic mode and clears IsExpression before resetting SetValue from Value,
        /// so enum parsing applies again. IsExtendedExpression is left as it is, and while it is
        /// true parsing is still skipped. A null Value keeps the previous SetValue, because the
        /// setter ignores null.
        /// </summary>
        private void SetDynamic()
        {
            UseDynamic = true;
            IsExpression = false;
            SetValue = Value;

            TypeChange.RaiseEvent(this, null);
        }

        /// <summary>
        /// IsExpression is set before SetValue, so the raw Value is stored without enum parsing.
        /// Type is not changed here; only the copy constructor switches it to string.
        /// </summary>
        private void SetExpression()
        {
            UseExpression = true;
            IsExpression = true;
            IsExtendedExpression = false;
            SetValue = Value;

            TypeChange.RaiseEvent(this, null);
        }

        /// <summary>
        /// Raised with null arguments after either command has changed the mode, so listeners can
        /// rebuild their editor for this node.
        /// </summary>
        public EventHandler? TypeChange;

        /// <summary>
        /// UseDynamic and UseExpression share _useDynamic and are always opposites. Each setter
        /// raises notifications for both names so that bindings to either one refresh.
        /// </summary>
        public bool UseDynamic
        {
            get => _useDynamic;
            set
            {
                _useDynamic = value;
                NotifyPropertyChanged(string.Empty, nameof(UseDynamic));
                NotifyPropertyChanged(nameof(UseExpression), nameof(UseDynamic));
            }
        }

        public bool UseExpression
        {
            get => !_useDynamic;
            set
            {
                _useDynamic = !value;
                NotifyPropertyChanged(string.Empty, nameof(UseExpression));
                NotifyPropertyChanged(nameof(UseDynamic), nameof(UseExpression));
            }
        }
        
        private bool _useDynamic;
    }
}
