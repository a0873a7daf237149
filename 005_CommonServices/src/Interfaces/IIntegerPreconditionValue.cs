/*
 * Precondition value whose Value is hidden by a settable Int32.
 */
using System;
using ValueType = Common.Services.ValueType;

namespace Common.Services.Interfaces
{
    public interface IIntegerPreconditionValue : IPreconditionValue, IValueType
    {
        new Int32 Value { get; set; }
    }
}
