/*
 * Reports the platter position reached by a Z move, fixed at construction.
 */
namespace Common.Hardware.Resources
{
  public class MechPlatterMoveZResource : Resource, Common.Hardware.Interfaces.Resources.IMechPlatterMoveZResource
  {
    public MechPlatterMoveZResource(float platterPosition)
    {
      PlatterPosition = platterPosition;
    }

    public float PlatterPosition { get; }
  }
}
