/*
 * Reset is 0 and Next is 1 for active cartridge selection.
 */
namespace Common.Business
{
    public enum SetActiveCartridgeAction
    {
        Reset,
        Next
    }
}
