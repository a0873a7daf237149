/*
 * A parameter value holding a string, passing ValueType.String to the ParameterValue base so the
 * value kind always matches.
 */
using Common.Services.Interfaces;
using System;

namespace Common.Services.Models
{
    public class StringParameterValue : ParameterValue, IStringParameterValue
    {
        public StringParameterValue(ParameterIDs parameterType, string value) : base(parameterType, ValueType.String)
        {
            Value = value;
        }
        public string Value { get; set; }
    }
}
