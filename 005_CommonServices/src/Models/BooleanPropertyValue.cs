/*
 * Named, described property holding a bool that is fixed at construction, with its base tagged
 * ValueType.Boolean.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class BooleanPropertyValue : PropertyValue, IBooleanPropertyValue
    {
        public BooleanPropertyValue(string name, string description, bool value) : base(name, description, ValueType.Boolean)
        {
            Value = value;
        }

        /// <summary>
        /// Value
        /// </summary>
        public bool Value { get; }
    }
}
