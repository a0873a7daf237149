/*
 * Parameter entry holding a settable int; the ParameterValue base is given the parameter ID and
 * the ValueType.Integer tag.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    /// This class implements a <see cref="IntegerParameterValue"/>
    /// </summary>
    public class IntegerParameterValue : ParameterValue, IIntegerParameterValue
    {
        public IntegerParameterValue(ParameterIDs parameterType, int value) : base(parameterType, ValueType.Integer)
        {
            Value = value;
        }

        public int Value { get; set; }
    }
}
