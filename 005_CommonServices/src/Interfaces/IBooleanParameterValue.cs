/*
 * Parameter value that hides the base Value with a settable Boolean one.
 */
using System;
using ValueType = Common.Services.ValueType;
namespace Common.Services.Interfaces
{
    public interface IBooleanParameterValue : IParameterValue, IValueType
    {
        new Boolean Value { get; set; }
    }
}
