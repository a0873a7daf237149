using System;

namespace Common.Services.Interfaces
{
    /// <summary>Counter value holding a string.</summary>
    public interface IStringCounterValue : ICounterValue, IValueType
    {
    }
}
