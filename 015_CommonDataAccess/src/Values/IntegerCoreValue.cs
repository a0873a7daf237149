/*
 * Holds an int beside CoreValue's name, description and units; the constructor fixes the read-only
 * ValueType to Integer, and Value defaults to 0 when omitted.
 */
using Common.DataAccess.Interfaces;
using Common.Services;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Values
{
    /// <summary>
    /// Integer value with its name, description and units.
    /// </summary>
    public class IntegerCoreValue : CoreValue, IIntegerCoreValue
    {
        public IntegerCoreValue(string name, string description, Units units, int value = 0)
            : base(name, description, ValueType.Integer, units)
        {
            this.Value = value;
        }

        public int Value { get; set; }
    }
}
