/*
 * Counter value holding a settable int; the CounterValue base stores the counter ID and
 * ValueType.Integer along with their integer codes.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    ///  This class implements <see cref="IIntegerCounterValue"/>
    /// </summary>
    public class IntegerCounterValue : CounterValue, IIntegerCounterValue
    {
        public IntegerCounterValue(CounterIDs counterType, int value) : base(counterType, ValueType.Integer)
        {
            Value = value;
        }

        public int Value { get; set; }
    }
}
