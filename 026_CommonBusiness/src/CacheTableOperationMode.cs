/*
 * Chooses whether a cache table operation clears or commits.
 */
namespace Common.Business
{
    public enum CacheTableOperationMode
    {
        Clear,
        Commit
    }
}
