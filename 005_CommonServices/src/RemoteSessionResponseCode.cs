/*
 * Remote session result codes: 0 reports success, 1 and 2 report progress, and 3 to 9 each name a
 * failure.
 */
namespace Common.Services
{
    public enum RemoteSessionResponseCode
    {
        Success = 0,
        Ready = 1,
        InitializingSession = 2,
        InvalidSessionKeyError = 3,
        RepresentativeNotAvailableError = 4,
        TimeoutError = 5,
        AuthenticationError = 6,
        ConnectionError = 7,
        DownloadsFolderNotFound = 8,
        OtherError = 9
    }
}
