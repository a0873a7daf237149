/*
 * Parameter entry holding a settable float; the ParameterValue base receives the parameter ID and
 * the ValueType.Float tag.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    /// This class implements a <see cref="FloatParameterValue"/>
    /// </summary>
    public class FloatParameterValue : ParameterValue, IFloatParameterValue
    {
        public FloatParameterValue(ParameterIDs parameterType, float value) : base(parameterType, ValueType.Float)
        {
            Value = value;
        }

        public float Value { get; set; }
    }
}
