/*
 * Holds headboard identification as integers fixed at construction: version, build date split into
 * year, month and day, assembly version and daughter board type. It does not derive from Resource.
 */
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
  public class HeadboardResource : IHeadboardResource
  {
    public HeadboardResource(int version, int year, int month, int day, int agileNumber, int assemblyVersion, int daughterBoardType)
    {
      Version = version;
      Year = year;
      Month = month;
      Day = day;
      AgileNumber = agileNumber;
      AssemblyVersion = assemblyVersion;
      DaughterBoardType = daughterBoardType;
    }

    public int Version { get; private set; }

    public int Year { get; private set; }

    public int Month { get; private set; }

    public int Day { get; private set; }

    public int AgileNumber { get; private set; }

    public int AssemblyVersion { get; private set; }

    public int DaughterBoardType { get; private set; }
  }
}
