/*
 * Precondition entry holding a settable int; the base constructor receives the sequence name, the
 * condition text and ValueType.Integer.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    /// This class implements a <see cref="IntegerPreconditionValue"/>
    /// </summary>
    public class IntegerPreconditionValue : PreconditionValue, IIntegerPreconditionValue
    {
 
        public IntegerPreconditionValue(string sequenceName, string condition, int value) : base(sequenceName, condition, ValueType.Integer)
        {
            Value = value;
        }

        public int Value { get; set; }
    }
}
