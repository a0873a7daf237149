namespace Common.Services
{
    /// <summary>
    /// Success is 0 and every failure is negative.
    /// </summary>
    public enum ResponseCode
    {
        Success = 0,
        NotValid = -1,
        Error = -2,
        InvalidInput = -3
    }
}
