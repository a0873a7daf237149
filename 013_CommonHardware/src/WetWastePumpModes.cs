namespace Common.Hardware
{
    /// <summary>
    /// Wet waste pump mode sent to the board; Stop (0) switches the pump off.
    /// </summary>
    public enum WetWastePumpModes
    {
        Stop
    }
}
