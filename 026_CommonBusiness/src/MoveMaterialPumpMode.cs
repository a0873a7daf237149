/*
 * Material pump movement modes 0 to 4; the names without the Mode suffix alias them one for one.
 */
namespace Common.Business
{
    public enum MoveMaterialPumpMode
    {
        IterativeMode,
        ClockwiseMode,
        CounterclockwiseMode,
        LeftHalfMode,
        RightHalfMode,
        Iterative = IterativeMode,
        Clockwise = ClockwiseMode,
        Counterclockwise = CounterclockwiseMode,
        LeftHalf = LeftHalfMode,
        RightHalf = RightHalfMode
    }
}
