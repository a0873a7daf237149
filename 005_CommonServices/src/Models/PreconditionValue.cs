/*
 * Base record tying a sequence name and a condition string to the kind of value they carry.
 */
using Common.Services.Interfaces;
using System;

namespace Common.Services.Models
{
    public class PreconditionValue : IPreconditionValue
    {
        public PreconditionValue(string sequenceName, string condition,  ValueType valueType)
        {
            Sequence = sequenceName;
            Condition = condition;
            ValueType = valueType;
            // Set only here, so assigning ValueType later leaves this integer at its old value.
            ValueTypeVal = (int)valueType;
        }
        public string Sequence { get; set; }
        public string Condition { get; set; }
        public ValueType ValueType { get; set; }
        public int ValueTypeVal { get; set; }
    }
}
