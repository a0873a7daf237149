using System;

namespace Common.Shared
{
    /// <summary>
    /// The current time, replaceable in tests.
    /// </summary>
    public interface IClock
    {
        DateTime Now { get; }
    }
}
