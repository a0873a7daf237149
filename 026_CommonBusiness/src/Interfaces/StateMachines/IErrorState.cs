/*
 * A state that carries a uint error code and must be disposed.
 */
namespace Common.Business.Interfaces.StateMachines;

public interface IErrorState : IState, IDisposable
{
    uint Error { get; }
}
