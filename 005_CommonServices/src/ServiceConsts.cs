namespace Common.Services
{
    /// <summary>
    /// Constants shared by the services' data models.
    /// </summary>
    public static class ServiceConsts
    {
        /// <summary>
        /// Text of a field whose real value has not been read yet.
        /// </summary>
        public const string UnknownString = "Unknown";
    }
}
