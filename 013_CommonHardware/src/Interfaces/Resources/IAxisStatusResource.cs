/*
 * One axis status reading: a units string, position, speed, moving and home-sensor flags, and a
 * uint rotation count.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface IAxisStatusResource : IResource
    {
        string Units { get; }

        float Position { get; }

        float Speed { get; }

        bool Moving { get; }

        bool HomeSensorTriggered { get; }

        uint Rotations { get; }
    }
}
