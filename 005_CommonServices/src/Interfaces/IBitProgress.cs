using System;

namespace Common.Services.Interfaces
{
    /// <summary>
    /// Read-only total and current counts with the running test's name.
    /// </summary>
    public interface IBitProgress
    {
        Int32 Total { get; }
        Int32 Current { get; }
        String CurrentTestName { get; }

    }
}
