namespace Common.Services
{
    /// <summary>
    /// Bay Slection Mode specifies the way the FS tab selects
    /// channels to show on screen
    /// </summary>
    public enum BaySelectionMode
    {
        /// <summary>
        /// HotSwap is zero and is therefore the value of an unset field.
        /// </summary>
        HotSwap,
        UpperOnly,
        LowerOnly,
        Static,
        BAY1_AND_BAY2,
        Double,
        Fixed,
        NoBaySelectedStart,
        None,
        SelectNone,
        StaticCurrentPrint,
        Undefined
    }
}
