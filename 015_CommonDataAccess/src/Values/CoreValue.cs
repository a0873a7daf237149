using Common.Services;
using Common.Services.Interfaces;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Values
{
    /// <summary>
    /// Named value with its description, units and value type; the base of parameters, counters and the typed core values.
    /// </summary>
    public class CoreValue : ICoreValue
    {
        public CoreValue(string name, string description, ValueType valueType, Units units)
        {
            this.Name = name;
            this.Description = description;
            this.ValueType = valueType;
            this.Units = units;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public Units Units
        {
            get => (Units)this.UnitsVal;
            set => this.UnitsVal = (int)value;
        }

        public int UnitsVal { get; set; }

        public ValueType ValueType { get; }

        public int ValueTypeVal => (int)this.ValueType;
    }
}
