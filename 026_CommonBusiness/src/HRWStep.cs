/*
 * HRW step selectors, with None as the zero default.
 */
namespace Common.Business
{
    public enum HRWStep
    {
        None,
        Step1,
        Step2,
        Start,
        Finish,
        CutterReplace,
        GoHomeSiteOnly
    }
}
