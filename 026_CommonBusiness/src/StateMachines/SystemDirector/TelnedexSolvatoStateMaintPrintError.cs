using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.SystemDirector;

internal partial class TelnedexSolvatoStateMaintPrintError : TelnedexSolvatoStateErrorBase
{
}
