namespace Common.Business.Wrappers
{
    /// <summary>
    /// TokenResponse
    /// </summary>
    public class TokenResponse
    {
        /// <summary>
        /// access_token
        /// </summary>
        public string access_token { get; set; }
        /// <summary>
        /// token_type
        /// </summary>
        public string token_type { get; set; }
        /// <summary>
        /// expires_in
        /// </summary>
        public int expires_in { get; set; }
    }
}
