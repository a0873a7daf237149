/*
 * Stages of the How flow; names from HowInit on alias earlier ones, so WtChecksAndCalculations is
 * Calculations (4).
 */
namespace Common.Business
{
    public enum HowStage
    {
        Init,
        SetFirstVpp,
        SetsecondVpp,
        SetThirdVpp,
        Calculations,
        Finalize,
        Clear,
        CheckPrevious,
        HowInit = Init,
        SetSecondVpp = SetsecondVpp,
        WtChecksAndCalculations = Calculations,
        HowFinalize = Finalize,
        HowClear = Clear,
        HowCheckPrevious = CheckPrevious
    }
}
