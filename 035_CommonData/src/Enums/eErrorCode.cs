namespace Common.Data.Enums
{
    /// <summary>
    /// Result of a job manager operation.
    /// </summary>
    public enum eErrorCode
    {
        NoError,
        NotFound,
        OutOfBoundary,
        Invalid,
        AccessDenied,
        Unsupported,
        LockTimeout,
        Unknown,
        Valid,
        Failed
    }
}
