/*
 * Tells whether a state is older than a given age; the state defaults to UnknownState.
 */
using Common.Services;

namespace Common.Business.Interfaces.StateMachines;

public interface IStateTimestamp
{
    bool IsStateOlderThan(TimeSpan age, ApplicationState state = ApplicationState.UnknownState);
}
