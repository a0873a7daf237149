/*
 * Holds a string beside CoreValue's name, description and units, with ValueType fixed to String by
 * the constructor; unlike the numeric kinds, Value has no default and must be passed.
 */
using Common.DataAccess.Interfaces;
using Common.Services;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Values
{
    /// <summary>
    /// String value with its name, description and units.
    /// </summary>
    public class StringCoreValue : CoreValue, IStringCoreValue
    {
        public StringCoreValue(string name, string description, Units units, string value)
            : base(name, description, ValueType.String, units)
        {
            this.Value = value;
        }

        public string Value { get; set; }
    }
}
