namespace Common.Business.Interfaces.StateMachines;

/// <summary>
/// The system director: the state machine over the TelnedexSolvato states, triggers and properties.
/// </summary>
public interface ITelnedexSolvatoFsm : ITelnedexFsm<TelnedexSolvatoStateId, TelnedexSolvatoTriggerId, TelnedexSolvatoStateProperty>
{
}
