/*
 * Counter value whose Value is redeclared with new as a settable Boolean.
 */
using System;
using ValueType = Common.Services.ValueType;
namespace Common.Services.Interfaces
{
    public interface IBooleanCounterValue : ICounterValue, IValueType
    {
        new Boolean Value { get; set; }

    }
}
