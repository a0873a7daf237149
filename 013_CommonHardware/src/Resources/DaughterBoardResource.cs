/*
 * Holds a daughter board's id, version and board name as strings fixed at construction; unlike
 * most resources here, it does not derive from Resource.
 */
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
  public class DaughterBoardResource : IDaughterBoardResource
  {
    public DaughterBoardResource(string id, string version, string board)
    {
      Id = id;
      Version = version;
      Board = board;
    }

    public string Id { get; }
    public string Version { get; }
    public string Board { get; }
  }
}
