/*
 * Property value exposing a read-only Int32 Value that hides the base one.
 */
using System;
using ValueType = Common.Services.ValueType;

namespace Common.Services.Interfaces
{
    public interface IIntegerPropertyValue : IPropertyValue
    {
        new Int32 Value { get; }
    }
}
