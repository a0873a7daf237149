/*
 * Precondition entry carrying a bool; the base constructor records the sequence name, the
 * condition text and the ValueType.Boolean tag.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    /// This class implements to a <see cref="BooleanPreconditionValue"/>
    /// </summary>
    public class BooleanPreconditionValue : PreconditionValue, IBooleanPreconditionValue
    {
        /// <summary>
        /// Because the tag is fixed here, it always matches this subclass whatever Value later
        /// becomes.
        /// </summary>
        public BooleanPreconditionValue(string sequenceName, string condition, bool value) :
            base(sequenceName, condition, ValueType.Boolean)
        {
            Value = value;
        }

        public bool Value { get; set; }
    }
}
