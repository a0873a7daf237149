using System;

namespace Common.Services.Interfaces
{
    /// <summary>Value type of a parameter, counter or precondition value.</summary>
    public interface IValueType
    {
        ValueType ValueType { get; }
        Int32 ValueTypeVal { get; }
    }
}
