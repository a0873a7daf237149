/*
 * Holds a float beside CoreValue's name, description and units, with ValueType fixed to Float by
 * the constructor; Value is 0 when the caller omits it.
 */
using Common.DataAccess.Interfaces;
using Common.Services;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Values
{
    /// <summary>
    /// Float value with its name, description and units.
    /// </summary>
    public class FloatCoreValue : CoreValue, IFloatCoreValue
    {
        public FloatCoreValue(string name, string description, Units units, float value = 0)
            : base(name, description, ValueType.Float, units)
        {
            this.Value = value;
        }

        public float Value { get; set; }
    }
}
