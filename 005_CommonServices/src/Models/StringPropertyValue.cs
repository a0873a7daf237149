/*
 * A property value holding a string that cannot change after construction; the base receives
 * ValueType.String.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class StringPropertyValue : PropertyValue, IStringPropertyValue
    {
        public StringPropertyValue(string name, string description, string value) : base(name, description, ValueType.String)
        {
            Value = value;
        }
        public string Value { get; }
    }
}
