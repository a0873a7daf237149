using System;

namespace Jaldetia.Common.Utilities.Logging.Interfaces
{
    /// <summary>One message written through <see cref="Logger"/>, with where and when it was written.</summary>
    public interface ILogMessage
    {
        DateTime DateTime { get; }
        int ThreadId { get; }
        LogLevel Level { get; }
        string CallingClass { get; }
        string CallingMethod { get; }
        int LineNumber { get; }
        string Text { get; }
    }
}
