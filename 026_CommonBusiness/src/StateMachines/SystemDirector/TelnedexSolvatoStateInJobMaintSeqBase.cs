/*
 * Base for in-job maintenance sequences that adds PlatterIsSpinning to the CanRunMaintenance the
 * sequence base reports.
 */
namespace Common.Business.StateMachines.SystemDirector;

internal abstract class TelnedexSolvatoStateInJobMaintSeqBase : TelnedexSolvatoStateErrorProneSeqBase
{
    public override TelnedexSolvatoStateProperty GetProperties() =>
        TelnedexSolvatoStateProperty.CanRunMaintenance | TelnedexSolvatoStateProperty.PlatterIsSpinning;
}
