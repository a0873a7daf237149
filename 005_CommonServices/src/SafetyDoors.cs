namespace Common.Services
{
    /// <summary>
    /// Five safety doors and covers, numbered 0 to 4 in declaration order.
    /// </summary>
    public enum SafetyDoors
    {
        MaterialDoor,
        FrontDoorA,
        FrontDoorB,
        TopCoverA,
        TopCoverB
    }

}
