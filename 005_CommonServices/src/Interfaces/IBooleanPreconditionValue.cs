/*
 * Precondition value whose Value is hidden by a settable Boolean of the same name.
 */
using System;
using ValueType = Common.Services.ValueType;

namespace Common.Services.Interfaces
{
    public interface IBooleanPreconditionValue : IPreconditionValue, IValueType
    {
        new Boolean Value { get; set; }
    }
}
