using Common.Services;

namespace Common.Hardware.Doors
{
    /// <summary>
    /// A door as an index into the printer's door list.
    /// </summary>
    public enum DoorNumber
    {
        MaterialDoor = SafetyDoors.MaterialDoor
    }
}
