/*
 * Property value exposing a read-only Boolean Value that hides the base one.
 */
using System;
using ValueType = Common.Services.ValueType;
namespace Common.Services.Interfaces
{
    public interface IBooleanPropertyValue : IPropertyValue
    {
        new Boolean Value { get; }
    }
}
