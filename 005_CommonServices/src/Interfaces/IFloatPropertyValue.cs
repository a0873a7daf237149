/*
 * Property value exposing a read-only Single Value that hides the base one.
 */
using System;
using ValueType = Common.Services.ValueType;

namespace Common.Services.Interfaces
{
    public interface IFloatPropertyValue : IPropertyValue
    {
        new Single Value { get; }
    }
}
