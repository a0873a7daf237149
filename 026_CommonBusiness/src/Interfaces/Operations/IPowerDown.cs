/*
 * An async power-down primitive with restart, cache-commit and MovePhToSs options.
 */
using Common.Business.Operations;

namespace Common.Business.Interfaces.Operations;

public interface IPowerDown : IAsyncPrimitive
{
    bool IsRestart { get; set; }

    bool CommitCache { get; set; }

    public bool MovePhToSs { get; set; }
}
