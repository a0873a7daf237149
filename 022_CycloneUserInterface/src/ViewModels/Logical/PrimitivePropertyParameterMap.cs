/*
 * Holds, per named step, a list of properties that can each be bound to one parameter identifier.
 * Setting a PropertySet's Parameter raises change notification for both Parameter and
 * ParameterName, so a view bound to either refreshes.
 */
using System.Collections.Generic;
using Common.Services;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class PrimitivePropertyParameterMap
    {
        public PrimitivePropertyParameterMap()
        {
            // Keys starts empty rather than null, so callers can add to it or call Any() right
            // after construction.
            Keys = new List<PropertySet>();
        }
 
        public string Name { get; set; }
        public IList<PropertySet> Keys { get; set; }
    }

    public class PropertySet : ModelBase
    {
        private ParameterIDs _selectableParameter;

        public PropertySet(string name, string displayName, System.Type type)
        {
            Name = name;
            DisplayName = displayName;
            // Every new property starts unbound; None is the value the view model filters out when
            // it builds a configuration.
            Parameter = ParameterIDs.None;
            Type = type;
        }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public System.Type Type { get; set; }
        public ParameterIDs Parameter
        {
            get
            {
                return _selectableParameter;
            }
            set
            {
                _selectableParameter = value;
                NotifyPropertyChanged(propertyName: "Parameter", expression: "ParameterName");
            }
        }

        /// <summary>
        /// Has no field of its own; it relies on the Parameter setter to announce its change.
        /// </summary>
        public string ParameterName => Parameter.ToString();
    }
}
