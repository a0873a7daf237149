/*
 * Lets runtime values be edited as plain objects and written back to their typed sources. The
 * constructor wraps each non-null core value in a DataViewModel. Apply walks the original array
 * and converts each edited Value back to the item's type.
 */
using System;
using System.Collections.ObjectModel;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.MVVM;
using ValueType = Common.Services.ValueType;

namespace Cyclone.UserInterface.ViewModels
{
    public class EnterRuntimeValuesViewModel : ModelBase
    {
        ObservableCollection<DataViewModel>? _entries;
        readonly ICoreValue[] _propertyMap;

        public EnterRuntimeValuesViewModel(ICoreValue[]? propertyMap)
        {
            if (propertyMap is null) { throw new ArgumentNullException(nameof(propertyMap)); }

            _propertyMap = propertyMap;
            Entries = new ObservableCollection<DataViewModel>();

            foreach (var item in propertyMap)
            {
                // Null items get no entry, so Entries can be shorter than the property map and its
                // indexes shift.
                if (item is null) { continue; }
                Entries.Add(new DataViewModel(item));
            }
        }

        public ObservableCollection<DataViewModel> Entries
        {
            get => _entries;
            set
            {
                _entries = value;
                NotifyPropertyChanged();
            }
        }

        public void Apply()
        {
            // A separate counter keeps entries aligned with non-null items. For example, the map
            // [a, null, b] yields entries [A, B], and i = 2 reads Entries[1].
            var entry = 0;
            for (var i = 0; i < _propertyMap.Length; i++)
            {
                var item = _propertyMap[i];
                var vm = item is null ? null : Entries[entry++];
                if (item == null || vm is null) continue;
                // Convert.ChangeType turns the edited object into the target type, e.g. the string
                // "3" into 3 for an integer. An unconvertible value throws, and items already
                // applied keep their new values. Other value types are left unchanged.
                switch (item.ValueType)
                {
                    case ValueType.Boolean:
                        ((IBooleanCoreValue)item).Value = (bool)Convert.ChangeType(vm.Value, typeof(bool));
                        break;
                    case ValueType.Float:
                        ((IFloatCoreValue)item).Value = (float)Convert.ChangeType(vm.Value, typeof(float));
                        break;
                    case ValueType.Integer:
                        ((IIntegerCoreValue)item).Value = (int)Convert.ChangeType(vm.Value, typeof(int));
                        break;
                    case ValueType.String:
                        ((IStringCoreValue)item).Value = (string)Convert.ChangeType(vm.Value, typeof(string));
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Boxes one core value's name, type name, units and current value so the value can be edited
    /// as an object.
    /// </summary>
    public class DataViewModel
    {
        public DataViewModel(ICoreValue item)
        {
            Name = item.Name;
            Type = item.ValueType.ToString();
            Units = item.Units;
            // For a value type not listed here, Value stays null.
            switch (item.ValueType)
            {
                case ValueType.Boolean:
                    Value = ((IBooleanCoreValue)item).Value;
                    break;
                case ValueType.Float:
                    Value = ((IFloatCoreValue)item).Value;
                    break;
                case ValueType.Integer:
                    Value = ((IIntegerCoreValue)item).Value;
                    break;
                case ValueType.String:
                    Value = ((IStringCoreValue)item).Value;
                    break;
            }
        }

        public string Name { get; set; }

        public string Type { get; set; }

        public Units Units { get; set; }

        public object Value { get; set; }
    }
}
