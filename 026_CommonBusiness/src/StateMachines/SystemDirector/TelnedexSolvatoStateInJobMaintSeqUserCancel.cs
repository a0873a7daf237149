namespace Common.Business.StateMachines.SystemDirector;

internal class TelnedexSolvatoStateInJobMaintSeqUserCancel : TelnedexSolvatoStateSeqUserCancel
{
    // return platter to stop spinning and go back to Printing State or PrintFillet waits for the next jobs approvePrint
    public override TelnedexSolvatoStateProperty GetProperties()
    {
        // intentionally does not get CanRunMaintenance
        return TelnedexSolvatoStateProperty.PlatterIsSpinning;
    }
}
