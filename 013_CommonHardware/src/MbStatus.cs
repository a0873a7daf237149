namespace Common.Hardware
{
    /// <summary>
    /// Block status kept for the main board; StatusValid is the starting value.
    /// </summary>
    public enum MbStatus
    {
        StatusValid
    }
}
