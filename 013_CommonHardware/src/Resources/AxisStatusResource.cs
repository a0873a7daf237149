/*
 * Carries one status reading for a single motion axis as values fixed at construction. The
 * constructor's homeActive argument is stored as HomeSensorTriggered, and the moving flag, speed
 * and rotation count are kept as given. The error code is also assigned here, into a member that
 * this class does not declare itself.
 */
namespace Common.Hardware.Resources
{
  public class AxisStatusResource : Resource, Common.Hardware.Interfaces.Resources.IAxisStatusResource
  {
    public AxisStatusResource(string units, float position, uint error, bool moving, bool homeActive, float speed,
                              uint rotations)
    {
      Units = units;
      Position = position;
      Error = error;
      Moving = moving;
      HomeSensorTriggered = homeActive;
      Speed = speed;
      Rotations = rotations;
    }

    public string Units { get; }

    public float Position { get; }

    public float Speed { get; }
    
    public bool Moving { get; }

    public bool HomeSensorTriggered { get; }

    public uint Rotations { get; }
  }
}
