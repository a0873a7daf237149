using Common.Services.Interfaces;

namespace Common.Business.Wrappers
{
    /// <summary>
    /// RepresentativeInfo
    /// </summary>
    public class RepresentativeInfo : IRepresentativeInfo
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// UserName
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// DisplayName
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // Logs identity fields only, with no token or other credential.
            return $"Id = {Id}, UserName = {UserName}, DisplayName = {DisplayName}";
        }
    }
}
