/*
 * Builds and holds a tree of sampleable printer values for display and editing. The static
 * RegisterProperties walks public instance properties by reflection. It turns each value, enum or
 * string property into a typed leaf item. It turns nested objects into child nodes and known
 * generic lists into fixed-count indexed entries. Each item keeps its parent, so QualifiedName can
 * rebuild a dotted path. The instance side keeps an editable SetValue next to the fixed Value and
 * switches between dynamic and expression modes through two commands, which reset SetValue and
 * raise TypeChange.
 */
using Common.Business;
using Common.Business.Operations.Logical;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using SecurityApi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    /// <summary>
    ///     Holds information for a bit sample to be displayed on the BitSampler.
    ///     Primitives can be nested ChildrenmSampleItems.
    /// </summary>
    public class BitSampleItem : ModelBase
    {
        /// <summary>
        /// Position in this array is the axis index: entry i names the item built for Axis[i], and
        /// the array length is the axis count used in the counts table below.
        /// </summary>
        private static string[] _axisesNames = { "platter_z", "platter_theta", "printhead_r", "uv_r", "service_station", "roller" };

        /// <summary>
        /// Element counts for list properties, keyed by property name only, so two list properties
        /// with the same name on different types share one count. A list whose name is missing here
        /// gets no indexed children and only an error log. The last entry is the highest Heaters
        /// value plus one, so if that value were N the entries would be indexed 0 to N.
        /// </summary>
        private static Dictionary<string, int> _numOfElementsInProperty = new Dictionary<string, int>
            {
                { nameof(IPrinterStatusMonitor.BlockHeaters), 2 },
                { nameof(IPrinterStatusMonitor.Environments), 3 },
                { nameof(IPrinterStatusMonitor.Fans), 7 },
                { nameof(ISafety.Doors), 7 },
                { nameof(IMaintenance.PumpSpeeds), 16 },
                { nameof(IPrinterStatusMonitor.AxisStatuses), _axisesNames.Length },
                { nameof(IPrinterStatusMonitor.Printheads), 6 },
                { nameof(IBitStatuses.CapturedHeatersTemperatureDifferences), (int)((Heaters[])Enum.GetValues(typeof(Heaters))).Max()+1}
            };


        /// <summary>
        /// Backs SetValue, the editable value; Value stays as given at construction so SetDynamic
        /// and SetExpression can reset to it.
        /// </summary>
        private object _value;
        private string _alias;
        /// <summary>
        /// Single flag behind both UseDynamic and UseExpression, which are always each other's
        /// inverse.
        /// </summary>
        private bool _useDynamic;

        /// <summary>
        /// Created on first access of the matching command property and then reused, so every
        /// binding gets the same command instance.
        /// </summary>
        private DelegateCommand _setDynamicCommand;
        private DelegateCommand _setExpressionCommand;
        /// <summary>
        /// Raised after SetDynamic or SetExpression has switched the mode and reset SetValue.
        /// </summary>
        public EventHandler TypeChange;


        /// <summary>
        /// Builds a field item, which starts in dynamic mode, as RegisterProperties uses it. A null
        /// description becomes an empty string.
        /// </summary>
        public BitSampleItem(string name, string undecoratedName, string description = null, Units units = Units.None, Type type = null, object value = null)
        {
            IsField = true;
            // IsField was just set to true, so this always starts the item in dynamic mode and
            // notifies both mode properties.
            UseDynamic = IsField;
            Name = name;
            UndecoratedName = undecoratedName;
            Type = type;
            Value = value;
            // Seeds the editable value from the fixed one; when value is null the SetValue setter
            // returns early and SetValue stays null.
            SetValue = Value;
            Children = new List<BitSampleItem>();
            Description = description ?? string.Empty;
            Units = units;
        }

        /// <summary>
        /// Makes a copy of another item as an expression, an extended expression, or a field,
        /// keeping its name, description, units and parent. Children are not copied; the copy
        /// starts with an empty list.
        /// </summary>
        public BitSampleItem(BitSampleItem other, bool isExpression, bool isExtendedExpression)
        {
            UseDynamic = true;
            IsExpression = isExpression;
            IsExtendedExpression = isExtendedExpression;
            // Only the isExpression flag decides IsField, so an item created with isExpression
            // false and isExtendedExpression true still counts as a field.
            IsField = !IsExpression;
            Name = other.Name;
            Alias = Name;
            UndecoratedName = other.UndecoratedName;
            // Either expression kind is edited as text, so its Type becomes string; a field keeps
            // the source type, which SetValue uses for enum conversion.
            Type = (IsExpression || IsExtendedExpression) ? typeof(string) : other.Type;
            Value = other.Value;
            SetValue = Value;
            Children = new List<BitSampleItem>();
            Description = other.Description ?? string.Empty;
            Units = other.Units;
            // Sharing the source's parent gives the copy the same QualifiedName as the original.
            Parent = other.Parent;
        }


        public ICommand SetDynamicCommand => _setDynamicCommand ?? (_setDynamicCommand = new DelegateCommand(SetDynamic));


        public ICommand SetExpressionCommand => _setExpressionCommand ?? (_setExpressionCommand = new DelegateCommand(SetExpression));


        public string Name { get; set; }


        public string Description { get; }


        /// <summary>
        /// Starts as null for field items and as Name for copies; setting it raises change
        /// notification for bindings.
        /// </summary>
        public string Alias
        {
            get => _alias;
            set
            {
                _alias = value;
                NotifyPropertyChanged();
            }
        }


        public bool IsExpression { get; set; }


        public bool IsExtendedExpression { get; set; }


        public bool IsField { get; private set; }


        public Units Units { get; }


        internal string UndecoratedName { get; set; }


        /// <summary>
        /// Appends the Units enum name in parentheses unless Units is None, so a value without
        /// units shows its plain Name.
        /// </summary>
        public string DisplayName => Units == Units.None ? Name : $"{Name} ({Units})";


        /// <summary>
        /// Joins UndecoratedName values from the root down with dots. For example, a leaf "Speed"
        /// under "Fan[2]" under "Fans" gives "Fans.Fan[2].Speed" when the item above "Fans" has a
        /// null UndecoratedName.
        /// </summary>
        public string QualifiedName
        {
            get
            {
                var qualifiedName = UndecoratedName;
                var parent = Parent;
                // Stops at the first ancestor whose UndecoratedName is null, or at the top of the
                // tree, so that ancestor and everything above it are left out of the path.
                while (parent?.UndecoratedName != null)
                {
                    qualifiedName = parent.UndecoratedName + "." + qualifiedName;
                    parent = parent.Parent;
                }
                return qualifiedName;
            }
        }


        public Type Type { get; set; }


        /// <summary>
        /// Read-only after construction; the mode commands copy it back into SetValue.
        /// </summary>
        public object Value { get; }


        /// <summary>
        /// Editable value; for status enum types it turns text input into the enum member.
        /// </summary>
        public object SetValue
        {
            get => _value;
            set
            {
                // A null assignment is ignored: the old value stays and no change is notified.
                if (value == null)
                {
                    return;
                }

                // Expression items keep text as entered; only field items are converted to enums.
                if (!IsExpression && !IsExtendedExpression)
                {
                    // Conversion applies only when Type is one of StatusAction.StatusEnumTypes;
                    // other types store the value unchanged.
                    foreach (var statusEnum in StatusAction.StatusEnumTypes)
                    {
                        if (Type != statusEnum)
                        {
                            continue;
                        }

                        // The name check is case-sensitive, so only the first letter is fixed up.
                        // For example, "idle" becomes "Idle" and parses if that member exists,
                        // while "IDLE" or an unknown name is stored unchanged as the raw value.
                        if (Enum.IsDefined(Type, UppercaseFirst(value.ToString())))
                        {
                            value = Enum.Parse(Type, UppercaseFirst(value.ToString()));
                            break;
                        }
                    }
                }
                _value = value;
                NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Set only through object initializers in RegisterProperties or copied by the copy
        /// constructor; QualifiedName walks it upward.
        /// </summary>
        private BitSampleItem Parent { get; set; }


        public bool LogicItemVisisble => true;

        /// <summary>
        /// Filled by RegisterProperties; the order of entries follows the reflection order of the
        /// source type's properties.
        /// </summary>
        public IList<BitSampleItem> Children { get; set; }


        /// <summary>
        /// Setting either mode property notifies both, so bound controls for the two modes stay in
        /// step.
        /// </summary>
        public bool UseDynamic
        {
            get => _useDynamic;
            set
            {
                _useDynamic = value;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(UseExpression));
            }
        }


        public bool UseExpression
        {
            get => !_useDynamic;
            set
            {
                _useDynamic = !value;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(UseDynamic));
            }
        }


        /// <summary>
        /// Each of these static lists yields only the members shown, in the order shown, and
        /// restarts from the first member every time it is enumerated.
        /// </summary>
        public static IEnumerable<PrintheadStatus> PrintheadStatusEnum
        {
            get
            {
                yield return PrintheadStatus.Enabled;
                yield return PrintheadStatus.Disabled;
                yield return PrintheadStatus.ErrorShutoff;
            }
        }


        public static IEnumerable<PrinterStatus> PrinterStatusEnum
        {
            get
            {
                yield return PrinterStatus.Completed;
                yield return PrinterStatus.Error;
                yield return PrinterStatus.Idle;
                yield return PrinterStatus.ManualStepPaused;
                yield return PrinterStatus.MotionFault;
                yield return PrinterStatus.NONE;
                yield return PrinterStatus.Paused;
                yield return PrinterStatus.PowerOff;
                yield return PrinterStatus.Printing;
                yield return PrinterStatus.Purging;
                yield return PrinterStatus.Standby;
                yield return PrinterStatus.Wiping;
                yield return PrinterStatus.Initializing;
            }
        }


        public static IEnumerable<ErrorSeverity> ErrorSeverityEnum
        {
            get
            {
                yield return ErrorSeverity.NONE;
                yield return ErrorSeverity.Severe;
                yield return ErrorSeverity.Catastrophic;
                yield return ErrorSeverity.Serious;
                yield return ErrorSeverity.Warning;
                yield return ErrorSeverity.Error;
                yield return ErrorSeverity.Minor;
                yield return ErrorSeverity.TBD;
                yield return ErrorSeverity.Info;
                yield return ErrorSeverity.Blank;
                yield return ErrorSeverity.Debug;
            }
        }


        public static IEnumerable<TDongleConnectionStatus> DongleConnectionStatusEnum
        {
            get
            {
                yield return TDongleConnectionStatus.Initial;
                yield return TDongleConnectionStatus.Connected;
                yield return TDongleConnectionStatus.NoDongleDetected;
                yield return TDongleConnectionStatus.VerificationFailed;
            }
        }


        public static IEnumerable<HRWStep> HrwStepsEnum
        {
            get
            {
                yield return HRWStep.Start;
                yield return HRWStep.Finish;
            }
        }


        public static IEnumerable<HOWChannelStatus> HOWChannelStatusEnum
        {
            get
            {
                yield return HOWChannelStatus.Heating;
                yield return HOWChannelStatus.Fabrecirculating;
            }
        }


        public static IEnumerable<MachineType> MachineTypeEnum
        {
            get
            {
                yield return MachineType.Ambient;
                yield return MachineType.Demo;
                yield return MachineType.Heated;
            }
        }


        public static IEnumerable<LoadCellCalibStatus> LoadCellCalibStatusEnum
        {
            get
            {
                yield return LoadCellCalibStatus.NotDone;
                yield return LoadCellCalibStatus.Passed;
                yield return LoadCellCalibStatus.Failed;
            }
        }


        public static IEnumerable<UserResponse> UserResponseEnum
        {
            get
            {
                yield return UserResponse.NONE;
                yield return UserResponse.Cancel;
                yield return UserResponse.No;
                yield return UserResponse.NoToAll;
                yield return UserResponse.OK;
                yield return UserResponse.Proceed;
                yield return UserResponse.Retry;
                yield return UserResponse.Skip;
                yield return UserResponse.SkipAll;
                yield return UserResponse.Yes;
                yield return UserResponse.YesToAll;
                yield return UserResponse.Abort;
            }
        }


        public static IEnumerable<ScaleErrors> ScaleErrorsEnum
        {
            get
            {
                yield return ScaleErrors.CannotCalibrate;
                yield return ScaleErrors.TareError;
                yield return ScaleErrors.OutOfRange;
            }
        }


        public static IEnumerable<CollectServiceDataStatus> CollectServiceDataStatusEnum
        {
            get
            {
                yield return CollectServiceDataStatus.NotStarted;
                yield return CollectServiceDataStatus.Skipped;
                yield return CollectServiceDataStatus.Completed;
                yield return CollectServiceDataStatus.Failed;
                yield return CollectServiceDataStatus.InProgress;
            }
        }


        /// <summary>
        /// Returns an empty string for null or empty input; otherwise it upper-cases only the first
        /// character with the current culture, for example "paused" to "Paused".
        /// </summary>
        private static string UppercaseFirst(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return char.ToUpper(s[0]) + s.Substring(1);
        }


        /// <summary>
        /// Adds one child item under child for each public instance property of typeSource,
        /// recursing into nested types, so repeated calls on the same node add entries again. Value
        /// types, enums and strings become typed leaves. Arrays become untyped leaves. Known
        /// generic lists expand into indexed entries, and other reference types become nodes filled
        /// by recursion.
        /// </summary>
        public static void RegisterProperties(Type typeSource, BitSampleItem child)
        {
            var properties = typeSource.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (var propertyInfo in properties)
            {
                var name = propertyInfo.Name;

                // Value types include the primitive types such as bool, float and int.
                if (propertyInfo.PropertyType.IsValueType ||
                    propertyInfo.PropertyType.IsEnum ||
                    propertyInfo.PropertyType == typeof(string))
                {
                    var type = propertyInfo.PropertyType;
                    if (type.IsEnum)
                    {
                        // Enum properties are kept only when their type is listed in
                        // StatusAction.StatusEnumTypes; other enum properties add no item at all.
                        foreach (var statusEnum in StatusAction.StatusEnumTypes)
                        {
                            if (type != statusEnum)
                            {
                                continue;
                            }

                            child.Children.Add(new BitSampleItem(name, name, DescriptionHelper.GetDescription(propertyInfo), UnitsHelper.GetUnits(propertyInfo), type) { Parent = child });
                            break;
                        }
                    }
                    else
                    {
                        if (name != "IsDisposed" && name != "SchemaVersion") // To avoid unsafe DLL access via C# reflection
                        {
                            // If creating the item throws TargetParameterCountException, that
                            // property is left out and the walk continues with the next one.
                            try
                            {
                                child.Children.Add(new BitSampleItem(name, name, DescriptionHelper.GetDescription(propertyInfo), UnitsHelper.GetUnits(propertyInfo), type) { Parent = child });
                            }
                            catch (TargetParameterCountException)
                            { }
                        }
                    }
                }
                else if (propertyInfo.PropertyType.IsArray)
                {
                    // Array properties give a leaf with no Type and no children; their elements
                    // are not expanded.
                    var bitSampleItemParams = new BitSampleItem(name: propertyInfo.Name, undecoratedName: propertyInfo.Name, description: DescriptionHelper.GetDescription(propertyInfo)) { Parent = child };
                    child.Children.Add(bitSampleItemParams);
                }
                else if (propertyInfo.PropertyType.Name == "IChannelHeater")
                {
                    // The node name is fixed, so QualifiedName uses "Head Heater" whatever the
                    // property is called, and only members declared on IHeater are added under it.
                    var channelHeater = new BitSampleItem(name: "Head Heater", undecoratedName: "Head Heater", description: "Head Heater Information") { Parent = child };
                    child.Children.Add(channelHeater);

                    // For backward compatibility add items of IHeater interface also as childeren to the IChannelHeater
                    RegisterProperties(typeof(IHeater), channelHeater);
                }
                else if ((propertyInfo.PropertyType.Name == "List`1" || propertyInfo.PropertyType.Name == "IList`1") &&
                         propertyInfo.PropertyType.Namespace == "System.Collections.Generic")
                {
                    // The list node is added even when no element entries follow, for example when
                    // the element type is not handled below or its count is missing.
                    var list = new BitSampleItem(name: propertyInfo.Name, undecoratedName: propertyInfo.Name, description: DescriptionHelper.GetDescription(propertyInfo)) { Parent = child };
                    child.Children.Add(list);
                    // The first generic argument is the element type, and its simple Name picks
                    // the branch; if it matches none of them the list node stays empty.
                    var type = propertyInfo.PropertyType.GenericTypeArguments.FirstOrDefault();

                    if (type != null)
                    {
                        // Entries are named "Channel i" with UndecoratedName "Channel[i]", for i
                        // from zero up to the count for this property name.
                        if (type.Name == "IPrinthead")
                        {
                            if (!_numOfElementsInProperty.ContainsKey(propertyInfo.Name))
                            {
                                Logger.Log(LogLevel.Error, "Cannot find number of elements for property name " + propertyInfo.Name);
                            }
                            else
                            {
                                for (int i = 0; i < _numOfElementsInProperty[propertyInfo.Name]; i++)
                                {
                                    var printhead = new BitSampleItem(name: $"Channel {i}", undecoratedName: $"Channel[{i}]", description: $"Printhead {i} Information") { Parent = list };
                                    list.Children.Add(printhead);
                                    // GetProperties on an interface type returns only members it
                                    // declares, so the interfaces it inherits are walked
                                    // separately to add their members too.
                                    RegisterProperties(type, printhead);

                                    // Registering recursively all interfaces
                                    foreach (var interfaceType in type.GetInterfaces())
                                    {
                                        RegisterProperties(interfaceType, printhead);
                                    }
                                }
                            }

                            // Each element-type branch ends the handling of this property, so a
                            // list type matches at most one branch.
                            continue;
                        }


                        // Same as the printhead branch, with entries named "Heater i" that also
                        // include members from the interfaces IChannelHeater inherits.
                        if (type.Name == "IChannelHeater")
                        {
                            if (!_numOfElementsInProperty.ContainsKey(propertyInfo.Name))
                            {
                                Logger.Log(LogLevel.Error, "Cannot find number of elements for property name " + propertyInfo.Name);
                            }
                            else
                            {
                                for (int i = 0; i < _numOfElementsInProperty[propertyInfo.Name]; i++)
                                {
                                    var channelHeater = new BitSampleItem(name: $"Heater {i}", undecoratedName: $"Heater[{i}]", description: $"Heater {i} Information") { Parent = list };
                                    list.Children.Add(channelHeater);
                                    RegisterProperties(type, channelHeater);

                                    // Registering recursively all interfaces
                                    foreach (var interfaceType in type.GetInterfaces())
                                    {
                                        RegisterProperties(interfaceType, channelHeater);
                                    }
                                }
                            }
                            continue;
                        }

                        // Plain heater lists add only members declared on IHeater itself and do
                        // not walk inherited interfaces.
                        if (type.Name == "IHeater")
                        {
                            if (!_numOfElementsInProperty.ContainsKey(propertyInfo.Name))
                            {
                                Logger.Log(LogLevel.Error, "Cannot find number of elements for property name " + propertyInfo.Name);
                            }
                            else
                            {
                                for (int i = 0; i < _numOfElementsInProperty[propertyInfo.Name]; i++)
                                {
                                    var channelHeater = new BitSampleItem(name: $"Heater {i}", undecoratedName: $"Heater[{i}]", description: $"Heater {i} Information") { Parent = list };
                                    list.Children.Add(channelHeater);
                                    RegisterProperties(typeof(IHeater), channelHeater);
                                }
                            }
                            continue;
                        }

                        // One "Environment i" entry per zone; with the table above, the
                        // Environments property gets three.
                        if (type.Name == "IEnvironment")
                        {
                            if (!_numOfElementsInProperty.ContainsKey(propertyInfo.Name))
                            {
                                Logger.Log(LogLevel.Error, "Cannot find number of elements for property name " + propertyInfo.Name);
                            }
                            else
                            {
                                for (int i = 0; i < _numOfElementsInProperty[propertyInfo.Name]; i++)
                                {
                                    var channelHeater = new BitSampleItem(name: $"Environment {i}", undecoratedName: $"Environment[{i}]", description: $"Environment Zone {i} Information") { Parent = list };
                                    list.Children.Add(channelHeater);
                                    RegisterProperties(typeof(IEnvironment), channelHeater);
                                }
                            }
                            continue;
                        }

                        // One "Fan i" entry per fan; with the table above, the Fans property gets
                        // seven.
                        if (type.Name == "IFan")
                        {
                            if (!_numOfElementsInProperty.ContainsKey(propertyInfo.Name))
                            {
                                Logger.Log(LogLevel.Error, "Cannot find number of elements for property name " + propertyInfo.Name);
                            }
                            else
                            {
                                for (int i = 0; i < _numOfElementsInProperty[propertyInfo.Name]; i++)
                                {
                                    var channelHeater = new BitSampleItem(name: $"Fan {i}", undecoratedName: $"Fan[{i}]", description: $"Fan {i} Information") { Parent = list };
                                    list.Children.Add(channelHeater);
                                    RegisterProperties(typeof(IFan), channelHeater);
                                }
                            }
                            continue;
                        }

                        if (type.Name == "IAxisStatus")
                        {
                            if (!_numOfElementsInProperty.ContainsKey(propertyInfo.Name))
                            {
                                Logger.Log(LogLevel.Error, "Cannot find number of elements for property name " + propertyInfo.Name);
                            }
                            else
                            {
                                // The loop runs up to the count taken from _axisesNames.Length, so
                                // _axisesNames[i] is always in range here.
                                for (int i = 0; i < _numOfElementsInProperty[propertyInfo.Name]; i++)
                                {
                                    // Like the other indexed entries, axis entries get the list
                                    // as Parent, so their QualifiedName includes the list name.
                                    var channelHeater = new BitSampleItem(name: $"{SnakeCaseConverter.SnakeCaseToFullString(_axisesNames[i])} Axis", undecoratedName: $"Axis[{i}]", description: $"{SnakeCaseConverter.SnakeCaseToFullString(_axisesNames[i])} Status Information") { Parent = list };
                                    list.Children.Add(channelHeater);
                                    RegisterProperties(typeof(IAxisStatus), channelHeater);
                                }
                            }
                            continue;
                        }


                        // Lists of bool get one typed bool leaf per index, named from the list
                        // name.
                        if (type.Name == "Boolean")
                        {
                            if (!_numOfElementsInProperty.ContainsKey(propertyInfo.Name))
                            {
                                Logger.Log(LogLevel.Error, "Cannot find number of elements for property name " + propertyInfo.Name);
                            }
                            else
                            {
                                // TrimEnd removes every trailing 's', so "Doors" gives entries
                                // "Door 0" to "Door 6" with UndecoratedNames "Door[0]" and so on.
                                // Every entry reuses the list property's description and units.
                                var baseName = list.Name.TrimEnd('s');
                                for (int i = 0; i < _numOfElementsInProperty[propertyInfo.Name]; i++)
                                {
                                    var channelHeater = new BitSampleItem(name: $"{baseName} {i}", undecoratedName: $"{baseName}[{i}]", description: DescriptionHelper.GetDescription(propertyInfo), UnitsHelper.GetUnits(propertyInfo), type: typeof(bool)) { Parent = list };
                                    list.Children.Add(channelHeater);
                                    RegisterProperties(typeof(bool), channelHeater);
                                }
                            }
                            continue;
                        }

                        // Lists of float are handled like lists of bool, with float leaves; the
                        // table above gives "PumpSpeeds" 16 "PumpSpeed i" entries.
                        if (type.Name == "Single")
                        {
                            if (!_numOfElementsInProperty.ContainsKey(propertyInfo.Name))
                            {
                                Logger.Log(LogLevel.Error, "Cannot find number of elements for property name " + propertyInfo.Name);
                            }
                            else
                            {
                                var baseName = list.Name.TrimEnd('s');
                                for (int i = 0; i < _numOfElementsInProperty[propertyInfo.Name]; i++)
                                {
                                    var channelHeater = new BitSampleItem(name: $"{baseName} {i}", undecoratedName: $"{baseName}[{i}]", description: DescriptionHelper.GetDescription(propertyInfo), UnitsHelper.GetUnits(propertyInfo), type: typeof(float)) { Parent = list };
                                    list.Children.Add(channelHeater);
                                    RegisterProperties(typeof(float), channelHeater);
                                }
                            }
                            continue;
                        }

                        // Lists of int are handled like lists of bool, with int leaves, and are
                        // expanded only if their property name is in the counts table.
                        if (type.Name == "Int32")
                        {
                            if (!_numOfElementsInProperty.ContainsKey(propertyInfo.Name))
                            {
                                Logger.Log(LogLevel.Error, "Cannot find number of elements for property name " + propertyInfo.Name);
                            }
                            else
                            {
                                var baseName = list.Name.TrimEnd('s');
                                for (int i = 0; i < _numOfElementsInProperty[propertyInfo.Name]; i++)
                                {
                                    var channelHeater = new BitSampleItem(name: $"{baseName} {i}", undecoratedName: $"{baseName}[{i}]", description: DescriptionHelper.GetDescription(propertyInfo), UnitsHelper.GetUnits(propertyInfo), type: typeof(int)) { Parent = list };
                                    list.Children.Add(channelHeater);
                                    RegisterProperties(typeof(int), channelHeater);
                                }
                            }
                            continue;
                        }

                    }
                }
                else
                {
                    // Any other property type becomes an untyped node, and its declared type's
                    // public instance properties are added beneath it by recursion, one tree level
                    // per nesting level.
                    var bitSampleItem = new BitSampleItem(name, name, DescriptionHelper.GetDescription(propertyInfo)) { Parent = child };
                    child.Children.Add(bitSampleItem);
                    RegisterProperties(propertyInfo.PropertyType, bitSampleItem);
                }
            }
        }

        /// <summary>
        /// Switches to dynamic mode and discards edits by copying Value back, then raises
        /// TypeChange. IsExtendedExpression is left as it was.
        /// </summary>
        private void SetDynamic()
        {
            UseDynamic = true;
            IsExpression = false;
            // IsExpression was cleared first, so when Type is a status enum a text Value is
            // converted again here.
            SetValue = Value;
            TypeChange.RaiseEvent(this, null);
        }

        /// <summary>
        /// Switches to expression mode, clears the extended-expression flag, resets SetValue from
        /// Value, and raises TypeChange.
        /// </summary>
        private void SetExpression()
        {
            UseExpression = true;
            IsExpression = true;
            IsExtendedExpression = false;
            // Because IsExpression is already true, the value is stored as is without enum
            // conversion; if Value is null the previous SetValue remains.
            SetValue = Value;
            TypeChange.RaiseEvent(this, null);
        }

    }
}
