// Stands in for Microsoft.EntityFrameworkCore.Proxies' UseLazyLoadingProxies: the entities have no navigation properties, so no proxies are needed.
namespace Microsoft.EntityFrameworkCore
{
    /// <summary>
    /// Lazy-loading proxy switch of the options builder.
    /// </summary>
    public static class ProxiesExtensions
    {
        /// <summary>
        /// Returns the builder unchanged.
        /// </summary>
        public static DbContextOptionsBuilder UseLazyLoadingProxies(this DbContextOptionsBuilder optionsBuilder) => optionsBuilder;
    }
}
