/*
 * Steps for moving a material pump, including leaving iterative mode.
 */
namespace Common.Business
{
    public enum MoveMaterialPumpAction
    {
        Reset,
        Next,
        Current,
        ExitIterativeMode
    }
}
