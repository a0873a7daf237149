using System;

namespace Common.Services.Interfaces
{
    /// <summary>Property value holding a string.</summary>
    public interface IStringPropertyValue : IPropertyValue
    {
        String Value { get; }
    }
}
