using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

// We are stuck in this error until we can clear error or we need another
// state added to allow further transition out of error
internal class TelnedexSolvatoStateMaintPrintError : TelnedexSolvatoStateErrorBase
{
    public override void Entry()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    public override void Exit()
    {
        Logger.Log(LogLevel.Trace, "///");
    }

    /// <summary>
    /// Has no exit triggers of its own; any exit comes from the base error class.
    /// </summary>
    public override TelnedexSolvatoStateProperty GetProperties()  => TelnedexSolvatoStateProperty.CanHandleError;
}
