namespace Common.Services
{
    /// <summary>
    /// Contains all portable network dongle information
    /// </summary>
    public struct DongleInfo
    {
        /// <summary>
        /// Takes the four values in order; all are read-only afterwards.
        /// </summary>
        public DongleInfo(string hostName, string plugId, string plugModel, string licenseType)
        {
            HostName = hostName;
            PlugId = plugId;
            PlugModel = plugModel;
            LicenseType = licenseType;
        }


        /// <summary>
        /// The machine's host name
        /// </summary>
        public string HostName { get; }


        /// <summary>
        /// The unique dongle's plug ID
        /// </summary>
        public string PlugId { get; }

        /// <summary>
        /// The dongle's model
        /// </summary>
        public string PlugModel { get; }

        /// <summary>
        /// The requested license's type, i.e maximal number of concurrent users.
        /// </summary>
        public string LicenseType { get; }
    }
}
