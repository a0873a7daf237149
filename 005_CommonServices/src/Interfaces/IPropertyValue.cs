/*
 * A named, described read-only value that reports which value type it carries.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Named read-only property value.</summary>
    public interface IPropertyValue
    {
        String Name { get; }
        String Description { get; }
        ValueType ValueType { get; }
    }
}
