/*
 * Named, described property holding a float fixed at construction, tagged ValueType.Float by its
 * base.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class FloatPropertyValue : PropertyValue, IFloatPropertyValue
    {
 
        public FloatPropertyValue(string name, string description, float value) : base(name, description, ValueType.Float)
        {
            Value = value;
        }
        public float Value { get; }
    }
}
