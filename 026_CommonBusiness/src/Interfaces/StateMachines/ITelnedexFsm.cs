/*
 * A generic state machine over struct state, trigger and property types, driven by enqueued
 * triggers.
 */
namespace Common.Business.Interfaces.StateMachines;

public interface ITelnedexFsm<TState, TTrig, TProp>
    where TState : struct
    where TTrig : struct
    where TProp : struct
{
    TState CurrentState { get; }
    void EnqueueTrigger(TTrig newTrigger);
    TProp CurrentProperties { get; }
}
