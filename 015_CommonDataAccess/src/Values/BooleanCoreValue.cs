/*
 * Holds a bool beside CoreValue's name, description and units; the base is given
 * ValueType.Boolean, and ValueType has no setter there, so the type stays Boolean.
 */
using Common.DataAccess.Interfaces;
using Common.Services;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Values
{
    /// <summary>
    /// Boolean value with its name, description and units.
    /// </summary>
    public class BooleanCoreValue : CoreValue, IBooleanCoreValue
    {
        public BooleanCoreValue(string name, string description, Units units, bool value)
            : base(name, description, ValueType.Boolean, units)
        {
            this.Value = value;
        }

        public bool Value { get; set; }
    }
}
