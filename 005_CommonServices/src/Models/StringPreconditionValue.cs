/*
 * A precondition value holding a string, passing ValueType.String to the PreconditionValue base so
 * the value kind always matches.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class StringPreconditionValue : PreconditionValue, IStringPreconditionValue
    {
        public StringPreconditionValue(string sequenceName, string condition, string value) : base(sequenceName, condition, ValueType.String)
        {
            Value = value;
        }
        public string Value { get; set; }
    }
}
