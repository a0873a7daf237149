/*
 * Precondition entry for a float value: the base receives the sequence name, the condition text
 * and ValueType.Float, and the value stays settable.
 */
using Common.Services.Interfaces;
namespace Common.Services.Models
{
    /// <summary>
    /// This class implements to a <see cref="FloatPreconditionValue"/>
    /// </summary>
    public class FloatPreconditionValue : PreconditionValue, IFloatPreconditionValue
    {
        public FloatPreconditionValue(string sequenceName, string condition, float value) : base(sequenceName, condition, ValueType.Float)
        {
            Value = value;
        }

        public float Value { get; set; }
    }
}
