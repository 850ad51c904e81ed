namespace Facebook.Unity
{
    /// <summary>
    /// Refresh current access token delegate.
    /// </summary>
    /// <param name="result">Will be null for AccessTokenRefresh</param>
    public delegate void FacebookDelegate<in T>(T result) where T : IResult;
}
