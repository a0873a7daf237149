using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    /// This class implements a <see cref="BooleanParameterValue"/> which contains a bool value along with all values of the parent interface<see cref="IParameterValue"/>
    /// </summary>
    public class  BooleanParameterValue : ParameterValue, IBooleanParameterValue
    {
        /// <summary>
        /// Value type is fixed to Boolean for this parameter.
        /// </summary>
        public BooleanParameterValue(ParameterIDs parameterType, bool value) : base(parameterType, ValueType.Boolean)
        {
            Value = value;
        }

        public bool Value { get; set; }
    }
}
