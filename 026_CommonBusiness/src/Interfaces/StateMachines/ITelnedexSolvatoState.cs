/*
 * One state with entry and exit hooks. AcceptTrigger returns a nullable next state id.
 */
namespace Common.Business.Interfaces.StateMachines;

public interface ITelnedexSolvatoState
    {
        void Entry();
        void Exit();
        TelnedexSolvatoStateId? AcceptTrigger(TelnedexSolvatoTriggerId newTrigger);
        TelnedexSolvatoStateProperty GetProperties();
    }
