/*
 * Base record tying a parameter id to the kind of value it carries.
 */
using Common.Services.Interfaces;
using System;

namespace Common.Services.Models
{
    /// <summary>
    /// Holds the base of printing parameters for each print mode
    /// </summary>
    public class ParameterValue : IParameterValue
    {
        public ParameterValue(ParameterIDs parameterType, ValueType valueType)
        {
            ParameterIDs = parameterType;
            ValueType = valueType;

            // Integer copies are taken once here; later changes to ParameterIDs or ValueType do
            // not update them.
            ParameterTypeVal = (int)parameterType;
            ValueTypeVal = (int)valueType;
        }

        public ParameterIDs ParameterIDs { get; set; }
        
        public ValueType ValueType { get; set; }
        
        public int ParameterTypeVal { get; set; }
        public int ValueTypeVal { get; set; }
    }
}
