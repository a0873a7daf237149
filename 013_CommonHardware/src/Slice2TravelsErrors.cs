/*
 * Result codes with OK at 0 and FAIL last, at 5.
 */
namespace Common.Hardware
{
    public enum Slice2TravelsErrors
    {
        OK,
        INVALID_PARAMETERS,
        OUT_OF_BOUNDERIRES,
        PARAMETERS_CONFLICT,
        NULL_POINTER,
        FAIL
    }
}
