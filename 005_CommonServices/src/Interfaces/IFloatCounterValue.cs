/*
 * Counter value whose Value is hidden by a settable Single.
 */
using System;
using ValueType = Common.Services.ValueType;

namespace Common.Services.Interfaces
{
    public interface IFloatCounterValue : ICounterValue, IValueType
    {
        new Single Value { get; set; }
    }
}
