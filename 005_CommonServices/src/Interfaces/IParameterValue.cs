using System;

namespace Common.Services.Interfaces
{
    /// <summary>Value of one parameter, identified by its ParameterIDs.</summary>
    public interface IParameterValue : IValueType
    {
        ParameterIDs ParameterIDs { get; }
        Int32 ParameterTypeVal { get; }
    }
}
