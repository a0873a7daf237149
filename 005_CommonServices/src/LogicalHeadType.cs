namespace Common.Services
{
    public enum LogicalHeadType
    {
        /// <summary>
        /// Even is zero.
        /// </summary>
        Even,
        Odd
    }
}
