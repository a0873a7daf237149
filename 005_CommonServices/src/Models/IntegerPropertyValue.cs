/*
 * Named, described property holding an int fixed at construction; its base is tagged
 * ValueType.Integer.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class IntegerPropertyValue : PropertyValue, IIntegerPropertyValue
    {
        public IntegerPropertyValue(string name, string description, int value) : base(name, description, ValueType.Integer)
        {
            Value = value;
        }

        public int Value { get; }
    }
}
