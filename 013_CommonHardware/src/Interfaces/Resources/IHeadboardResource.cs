/*
 * Headboard version, its date as separate year, month and day ints, and assembly details, with no
 * Error code.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface IHeadboardResource
    {
        int Version { get; }

        int Year { get; }

        int Month { get; }

        int Day { get; }

        int AgileNumber { get; }

        int AssemblyVersion { get; }

        int DaughterBoardType { get; }
    }
}
