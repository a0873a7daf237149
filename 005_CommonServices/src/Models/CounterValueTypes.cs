/*
 * Two counter value subclasses, float and bool, each passing its counter ID and matching ValueType
 * to the CounterValue base and storing a settable Value.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    ///  This class implements <see cref="IFloatCounterValue"/>
    /// </summary>
    public class FloatCounterValue : CounterValue, IFloatCounterValue
    {
        /// <summary>
        /// The base call also fills CounterTypeVal and ValueTypeVal with the integer codes of the
        /// ID and of ValueType.Float.
        /// </summary>
        public FloatCounterValue(CounterIDs counterType, float value) : base(counterType, ValueType.Float)
        {
            Value = value;
        }

        public float Value { get; set; }
    }

    /// <summary>
    ///  This class implements <see cref="IBooleanCounterValue"/>
    /// </summary>
    public class BooleanCounterValue : CounterValue, IBooleanCounterValue
    {
        public BooleanCounterValue(CounterIDs counterType, bool value) : base(counterType, ValueType.Boolean)
        {
            Value = value;
        }

        public bool Value { get; set; }
    }
}
