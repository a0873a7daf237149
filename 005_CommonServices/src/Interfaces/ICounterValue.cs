/*
 * Counter identity as a CounterIDs value, with a separate Int32 CounterTypeVal.
 */
using System;
using ValueType = Common.Services.ValueType;
namespace Common.Services.Interfaces
{
    public interface ICounterValue : IValueType
    {
        CounterIDs CounterIDs { get; set; }
        Int32 CounterTypeVal { get; set; }
    }
}
