namespace Common.Hardware
{
    /// <summary>
    /// Material pumps take values 0-11 and waste pumps take 12-15. Inserting a member shifts every
    /// value after it.
    /// </summary>
    public enum WetWasteAndMaterialPumpId
    {
        MaterialPump0 = 0,
        MaterialPump1,
        MaterialPump2,
        MaterialPump3,
        MaterialPump4,
        MaterialPump5,
        MaterialPump6,
        MaterialPump7,
        MaterialPump8,
        MaterialPump9,
        MaterialPump10,
        MaterialPump11,
        WastePump0,
        WastePump1,
        WastePump2,
        WastePump3
    }
}
