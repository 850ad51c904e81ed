namespace Facebook.Unity
{
    /// <summary>
    /// Result for refreshing the access token in <code>FB.Mobile.RefreshCurrentAccessToken</code>
    /// </summary>
    public interface IAccessTokenRefreshResult : IResult
    {
        /// <summary>
        /// Gets the access token if available.
        /// </summary>
        /// <value>The access token.</value>
        AccessToken AccessToken { get; }
    }
}
