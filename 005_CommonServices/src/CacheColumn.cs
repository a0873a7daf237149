namespace Common.Services
{
    /// <summary>
    /// Represents the columns in the param cache table
    /// </summary>
    public enum CacheColumn
    {
        /// <summary>
        /// Declaration order gives each column its number, so reordering the members changes which
        /// column each value names.
        /// </summary>
        Name,
        Category,
        SubCategory,
        Type,
        FwName,
        Id,
        FWName
    }
}
