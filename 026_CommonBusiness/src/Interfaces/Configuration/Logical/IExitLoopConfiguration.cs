/*
 * Declares the settable values an exit loop step carries on top of its conditional settings:
 * limits on time and iterations, plus error-handling options.
 */
using System;

namespace Common.Business.Interfaces.Configuration.Logical
{
    /// <summary>
    /// Settings of the exit loop step.
    /// </summary>
    public interface IExitLoopConfiguration : IConditionalConfiguration
    {
        TimeSpan Timeout { get; set; }
        int Iterations { get; set; }
        bool IsWastePumpTimeoutPressed { get; set; }
        uint ErrorCode { get; set; }
        bool BypassFatalError { get; set; }
    }
}
