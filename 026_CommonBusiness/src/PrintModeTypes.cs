namespace Common.Business
{
    /// <summary>
    /// Print mode types under whose names calibrations are stored.
    /// </summary>
    public enum PrintModeTypes
    {
        SingleDrop
    }
}
