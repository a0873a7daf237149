/*
 * Roller waste pumps by position: outer 0, middle 1, inner 2.
 */
namespace Common.Hardware
{
    public enum RollerWastePumps
    {
        RollerWastePumpOuter = 0,
        RollerWastePumpMiddle = 1,
        RollerWastePumpInner = 2
    }
}
