/*
 * Builds and holds one node of a tree that mirrors the public properties of a type, so the GUI can
 * show and edit them. RegisterProperties walks a type by reflection and adds three kinds of node:
 * a leaf for each simple property, a group node for each nested object (which it then recurses
 * into), and numbered element nodes for generic lists. The number of list elements comes from a
 * static table keyed by property name. Each node keeps a Parent link, from which QualifiedName
 * builds a dotted path, and a SetValue edited in the GUI that turns channel-status text into the
 * enum. ActionItems, LogicItems and HowChannelStatusEnum supply the node's selector choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common.Business;
using Common.Services;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class LogicalItem : ModelBase
    {
        private ActionItem _selectedActionItem;
        private LogicItem _selectedLogicItem;
        /// <summary>
        /// Backing store for SetValue. The bool branch of SelectedActionItem also writes it
        /// directly, which bypasses the SetValue setter and its change notification.
        /// </summary>
        private object _value;

        /// <summary>
        /// The initial value goes through the SetValue setter, so on a channel-status node "off" is
        /// stored as HOWChannelStatus.Off, while Value keeps the raw argument. A null description
        /// becomes empty. Type stays null for grouping nodes, which is what ActionItems checks to
        /// offer no actions.
        /// </summary>
        public LogicalItem(string name, string undecoratedName, string description = null, Units units = Units.None, Type type = null, object value = null)
        {
            Name = name;
            UndecoratedName = undecoratedName;
            Type = type;
            Value = value;
            SetValue = Value;
            Children = new List<LogicalItem>();
            Description = description ?? string.Empty;
            Units = units;
        }

        /// <summary>
        /// Copies the other node's identity and points at the same Parent, but starts with an empty
        /// Children list. SetValue is reseeded from the other node's constructor value, not from
        /// its current SetValue, and selections are not copied.
        /// </summary>
        public LogicalItem(LogicalItem other)
        {
            Name = other.Name;
            UndecoratedName = other.UndecoratedName;
            Type = other.Type;
            Value = other.Value;
            SetValue = Value;
            Parent = other.Parent;
            Children = new List<LogicalItem>();
            Description = other.Description ?? string.Empty;
            Units = other.Units;
        }

        #region Properties



        public string Name { get; }
        public string Description { get; }
        private Units Units { get; }

        private string UndecoratedName { get; }
        /// <summary>
        /// Appends the units in parentheses: Name "Speed" with a unit U gives "Speed (U)", and
        /// Units.None shows the bare name.
        /// </summary>
        public string DisplayName => Units == Units.None ? Name : $"{Name} ({Units})";

        /// <summary>
        /// Prefixes the undecorated names of ancestors, nearest first, and stops at a missing
        /// parent or at an ancestor with a null undecorated name. For example, element "Value[2]"
        /// under list node "Values" under group "Config", whose parent has a null undecorated name,
        /// yields "Config.Values.Value[2]".
        /// </summary>
        public string QualifiedName
        {
            get
            {
                string val = UndecoratedName;
                for (LogicalItem temp = Parent; temp?.UndecoratedName != null; temp = temp.Parent)
                {
                    val = temp.UndecoratedName + "." + val;
                }

                return val;
            }
        }

        public Type Type { get; }

        /// <summary>
        /// Raw constructor argument, kept so the copy constructor can reseed SetValue from it.
        /// </summary>
        private object Value { get; }

        public object SetValue
        {
            get => _value;
            set
            {
                // On channel-status nodes the text has its first character uppercased and is then
                // parsed case-sensitively, so "standby" becomes Standby and an enum value
                // round-trips through its own name. If parsing fails, the incoming object is
                // stored unchanged. Null stays null, because UppercaseFirst returns an empty
                // string that does not parse.
                if (Type == typeof(HOWChannelStatus))
                {
                    string firstCapChannelStatus = UppercaseFirst(value?.ToString());
                    if (Enum.TryParse(firstCapChannelStatus, out HOWChannelStatus res))
                    {
                        value = res;
                    }
                }

                _value = value;
                NotifyPropertyChanged(string.Empty, "SetValue");
            }
        }

        /// <summary>
        /// Set only by object initializers in RegisterProperties or by the copy constructor;
        /// QualifiedName walks this link upward.
        /// </summary>
        private LogicalItem Parent { get; set; }

        // determines whether to display bool buttons or combo box in GUI
        public bool LogicItemVisisble => Type != typeof(bool);


        public IList<LogicalItem> Children { get; set; }

        /// <summary>
        /// On bool nodes, choosing True stores true in the value and choosing any other action
        /// stores false.
        /// </summary>
        public ActionItem SelectedActionItem
        {
            get => _selectedActionItem;
            set
            {
                _selectedActionItem = value;
                NotifyPropertyChanged(string.Empty, "SelectedActionItem");

                // sets bool value to true if user selects "Set True" in the gui
                if (Type == typeof(bool)) _value = _selectedActionItem == ActionItem.True;
            }
        }


        public LogicItem SelectedLogicItem
        {
            get => _selectedLogicItem;
            set
            {
                _selectedLogicItem = value;
                NotifyPropertyChanged(string.Empty, "SelectedLogicItem");
            }
        }

        /// <summary>
        /// Bools offer only True and False, enums Unset and Reset, and every other type also
        /// Configure and Calibrate; grouping nodes have a null Type and get no items.
        /// </summary>
        public IEnumerable<Tuple<ActionItem, string>> ActionItems
        {
            get
            {
                if (Type == null) yield break;

                if (Type == typeof(bool))
                {
                    yield return new Tuple<ActionItem, string>(ActionItem.True,
                        CamelCaseConverter.CamelCaseToFullString(ActionItem.True.ToString()));
                    yield return new Tuple<ActionItem, string>(ActionItem.False,
                        CamelCaseConverter.CamelCaseToFullString(ActionItem.False.ToString()));
                }
                else if (Type.IsEnum)
                {
                    yield return new Tuple<ActionItem, string>(ActionItem.Unset,
                        CamelCaseConverter.CamelCaseToFullString(ActionItem.Unset.ToString()));
                    yield return new Tuple<ActionItem, string>(ActionItem.Reset,
                        CamelCaseConverter.CamelCaseToFullString(ActionItem.Reset.ToString()));
                }
                else
                {
                    yield return new Tuple<ActionItem, string>(ActionItem.Unset,
                        CamelCaseConverter.CamelCaseToFullString(ActionItem.Unset.ToString()));
                    yield return new Tuple<ActionItem, string>(ActionItem.Reset,
                        CamelCaseConverter.CamelCaseToFullString(ActionItem.Reset.ToString()));
                    yield return new Tuple<ActionItem, string>(ActionItem.Configure,
                        CamelCaseConverter.CamelCaseToFullString(ActionItem.Configure.ToString()));
                    yield return new Tuple<ActionItem, string>(ActionItem.Calibrate,
                        CamelCaseConverter.CamelCaseToFullString(ActionItem.Calibrate.ToString()));
                }
            }
        }

        /// <summary>
        /// Offered on every node whatever its Type: the same four operators in this order. Each
        /// enumeration creates fresh tuples pairing the enum value with its label from
        /// CamelCaseConverter.
        /// </summary>
        public IEnumerable<Tuple<LogicItem, string>> LogicItems
        {
            get
            {
                yield return new Tuple<LogicItem, string>(LogicItem.And,
                    CamelCaseConverter.CamelCaseToFullString(LogicItem.And.ToString()));
                yield return new Tuple<LogicItem, string>(LogicItem.Change,
                    CamelCaseConverter.CamelCaseToFullString(LogicItem.Change.ToString()));
                yield return new Tuple<LogicItem, string>(LogicItem.Equal,
                    CamelCaseConverter.CamelCaseToFullString(LogicItem.Equal.ToString()));
                yield return new Tuple<LogicItem, string>(LogicItem.Not,
                    CamelCaseConverter.CamelCaseToFullString(LogicItem.Not.ToString()));
            }
        }

        /// <summary>
        /// Fixed list of the channel-status choices for the combo box, in this display order.
        /// Because it is written out rather than read from the enum, a member added to
        /// HOWChannelStatus does not appear here until it is listed.
        /// </summary>
        public IEnumerable<HOWChannelStatus> HowChannelStatusEnum
        {
            get
            {
                yield return HOWChannelStatus.Off;
                yield return HOWChannelStatus.Standby;
                yield return HOWChannelStatus.ConstantOperate;
                yield return HOWChannelStatus.Bypass;
                yield return HOWChannelStatus.BreakdownOut;
                yield return HOWChannelStatus.Breakdown;
                yield return HOWChannelStatus.CheckDosage;
                yield return HOWChannelStatus.Fault;
                yield return HOWChannelStatus.FileTapping;
            }
        }

        #endregion

        /// <summary>
        /// Only the first character changes: "off" gives "Off" and "Standby" stays "Standby". Null
        /// or empty input gives an empty string.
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

        #region dictionaries

        /// <summary>
        /// Number of element nodes to create for each list property, keyed by property name. A list
        /// property with no entry keeps its list node but gets no elements, and an error is logged.
        /// </summary>
        private static Dictionary<string, int> _numOfElementsInProperty = new();

        #endregion

        /// <summary>
        /// Adds one node to child for each public instance property of typeSource and recurses into
        /// nested types, setting Parent on every new node so QualifiedName works. Leaves carry the
        /// property's type, while list and group nodes have a null Type and so offer no action
        /// items. Descriptions and units are read from each property through the helpers.
        /// </summary>
        public static void RegisterProperties(Type typeSource, LogicalItem child)
        {
            // get all public instance properties of the source type
            PropertyInfo[] propertyInfos = typeSource.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (PropertyInfo item in propertyInfos)
            {
                string name = item.Name;

                // if the property's type is a value type, an enum type or a string, add its name 
                if (item.PropertyType.IsValueType || item.PropertyType.IsEnum || item.PropertyType == typeof(string))
                {
                    Type type = item.PropertyType;

                    // Non-enum value types and strings become leaves. IsDisposed and SchemaVersion
                    // are left out of the tree by name.
                    if (!type.IsEnum)
                    {
                        if (name == "IsDisposed" || name == "SchemaVersion")
                        {
                            continue;
                        }

                        LogicalItem newChild = new(name, name, DescriptionHelper.GetDescription(item),
                            UnitsHelper.GetUnits(item), type)
                        { Parent = child };
                        child.Children.Add(newChild);
                        continue;
                    }

                    // store this enum in front panel... otherwise, we just don't add the enums to the Logical Tab
                    if (type.Name == "HOWChannelStatus")
                    {
                        // storing enum is necessary for the combobox to display HOWStatus options
                        child.Children.Add(new LogicalItem(name, name,
                            DescriptionHelper.GetDescription(item),
                            UnitsHelper.GetUnits(item), type)
                        { Parent = child });
                    }
                }
                else
                {
                    // check if the property type is some type of list or Ilist and in the collections.generic namespace (this avoids our custom list)
                    if ((item.PropertyType.Name == "List`1" || item.PropertyType.Name == "IList`1") &&
                         item.PropertyType.Namespace == "System.Collections.Generic")
                    {
                        // add the list item to the parent's children
                        LogicalItem newChild = new(item.Name, item.Name, DescriptionHelper.GetDescription(item))
                        { Parent = child };
                        child.Children.Add(newChild);

                        // get generic type of the list eg: List<bool>.. in this case this particular list inherits the GenericTypeArguments of a boolean
                        Type genericType = item.PropertyType.GenericTypeArguments.FirstOrDefault();
                        // Only lists of bool, float or int get element nodes; a list of any other
                        // type stays a list node with no children.
                        if (genericType != null)
                        {
                            // The element category is the list name with every trailing 's'
                            // removed. For "Values" this gives display names "Value 0", "Value 1"
                            // and undecorated names "Value[0]", "Value[1]".
                            string category = newChild.Name.TrimEnd('s');

                            // if the property's generic type is a bool
                            if (genericType.Name == "Boolean")
                            {
                                // check the dictionary for specific fields to make bool list items have a specific number of instances
                                if (!_numOfElementsInProperty.ContainsKey(item.Name))
                                {
                                    Logger.Log(LogLevel.Error, @"Cannot find number of elements for property name " + item.Name);
                                    // This continue moves on to the next property in the outer
                                    // loop, leaving the list node already added but empty.
                                    continue;
                                }


                                // An entry of 3 creates elements 0, 1 and 2; an entry of 0 or less
                                // creates none.
                                for (int i = 0; i < _numOfElementsInProperty[item.Name]; i++)
                                {
                                    LogicalItem itemChild = new(category + " " + i, category + "[" + i + "]",
                                        DescriptionHelper.GetDescription(item), UnitsHelper.GetUnits(item), typeof(bool))
                                    { Parent = newChild };
                                    newChild.Children.Add(itemChild);
                                    RegisterProperties(typeof(bool), itemChild);
                                }
                            }
                            else if (genericType.Name == "Single")
                            {
                                // check the dictionary for specific fields to make float list items have a specific number of instances
                                if (!_numOfElementsInProperty.ContainsKey(item.Name))
                                {
                                    Logger.Log(LogLevel.Error, @"Cannot find number of elements for property name " + item.Name);
                                    continue;
                                }


                                for (int i = 0; i < _numOfElementsInProperty[item.Name]; i++)
                                {
                                    LogicalItem itemChild = new(category + " " + i, category + "[" + i + "]",
                                        DescriptionHelper.GetDescription(item), UnitsHelper.GetUnits(item), typeof(float))
                                    { Parent = newChild };
                                    newChild.Children.Add(itemChild);
                                    RegisterProperties(typeof(float), itemChild);
                                }
                            }
                            else if (genericType.Name == "Int32")
                            {
                                // check the dictionary for specific fields to make int list items have a specific number of instances
                                if (!_numOfElementsInProperty.ContainsKey(item.Name))
                                {
                                    Logger.Log(LogLevel.Error, @"Cannot find number of elements for property name " + item.Name);
                                    continue;
                                }


                                for (int i = 0; i < _numOfElementsInProperty[item.Name]; i++)
                                {
                                    LogicalItem itemChild = new(category + " " + i, category + "[" + i + "]",
                                        DescriptionHelper.GetDescription(item), UnitsHelper.GetUnits(item), typeof(int)) { Parent = newChild };
                                    newChild.Children.Add(itemChild);
                                    RegisterProperties(typeof(int), itemChild);
                                }
                            }
                        }
                    }
                    else
                    {
                        // create a new child and assign the parent to it
                        LogicalItem newChild = new(name, name, DescriptionHelper.GetDescription(item))
                        { Parent = child };
                        // The group node is attached before the recursive call, so every node
                        // added beneath it already has a complete ancestor chain for
                        // QualifiedName.
                        child.Children.Add(newChild);

                        // does recursion
                        RegisterProperties(item.PropertyType, newChild);
                    }
                }
            }
        }
    }
}
