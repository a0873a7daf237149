/*
 * Progress of a slice request, with None before any request.
 */
namespace Common.Business
{
    public enum SliceRequestStatus
    {
        None,
        Requesting,
        Success,
        Failure
    }
}
