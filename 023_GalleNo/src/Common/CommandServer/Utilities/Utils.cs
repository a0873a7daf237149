namespace Common.CommandServer.Utilities
{
    /// <summary>
    /// Helpers for filling protobuf messages, whose string setters refuse null.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The value, or an empty string for null.
        /// </summary>
        public static string AssignString(this string value)
        {
            return value ?? string.Empty;
        }
    }
}
