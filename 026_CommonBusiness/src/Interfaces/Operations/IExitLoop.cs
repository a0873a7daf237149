/*
 * Exit conditions for a loop: a timeout, an iteration count, a waste pump flag, an error code and
 * a fatal-error bypass.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface IExitLoop
{
    #region //PropertyReferences

    TimeSpan Timeout { get; }
    int Iterations { get; }
    bool IsWastePumpTimeoutPressed { get; }
    uint ErrorCode { get; }
    bool BypassFatalError { get; }
    #endregion //PropertyReferences
}
