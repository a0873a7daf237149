using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    /// Base class for typed counter values; subclasses add the Value property.
    /// </summary>
    public class CounterValue : Interfaces.ICounterValue
    {
        /// <summary>
        /// The int copies are fixed here; setting the enum properties later does not update them.
        /// </summary>
        public CounterValue(CounterIDs counterType, ValueType valueType)
        {
            CounterIDs = counterType;
            ValueType = valueType;
            CounterTypeVal = (int)counterType;
            ValueTypeVal = (int)valueType;
        }

        /// <summary>
        /// Counter Id <see cref="CounterIDs"/>
        /// </summary>
        public CounterIDs CounterIDs { get; set; }

        /// <summary>
        /// ValueType  <seealso cref="ValueType"/> such as Integer, string, Float etc...
        /// </summary>
        public ValueType ValueType { get; set; }

        /// <summary>
        /// From CounterIDs.cs
        /// </summary>
        public int CounterTypeVal { get; set; }

        /// <summary>
        /// From ValueType.cs
        /// </summary>
        public int ValueTypeVal { get; set; }
    }
}
