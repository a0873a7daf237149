using System;

namespace Common.Services.Interfaces
{
    /// <summary>Precondition value holding a string.</summary>
    public interface IStringPreconditionValue : IPreconditionValue, IValueType
    {
    }
}
