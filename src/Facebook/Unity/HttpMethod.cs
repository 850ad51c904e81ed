namespace Facebook.Unity
{
    /// <summary>
    /// Http method for Facebook API calls.
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// HTTP GET
        /// </summary>
        GET,
        /// <summary>
        /// HTTP POST
        /// </summary>
        POST,
        /// <summary>
        /// HTTP DELETE
        /// </summary>
        DELETE
    }
}
