using System;

namespace Common.Services.Interfaces
{
    /// <summary>Parameter value holding a string.</summary>
    public interface IStringParameterValue : IParameterValue, IValueType
    {
        String Value { get; }
    }
}
