/*
 * Gives read-only access to one startup operation sequence.
 */
using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces
{
    public interface IStartupSequence
    {
        IOperationSequence StartupSequence { get; }
    }
}
