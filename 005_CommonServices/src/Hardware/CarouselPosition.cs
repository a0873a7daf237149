namespace Common.Services.Hardware
{
    /// <summary>
    /// The front door on each side, as an index into the printer's door list.
    /// </summary>
    public enum CarouselPosition
    {
        Left = SafetyDoors.FrontDoorA,
        Right = SafetyDoors.FrontDoorB
    }
}
