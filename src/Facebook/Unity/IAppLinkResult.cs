namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Result for <code>FB.Mobile.FetchDeferredAppLink</code>.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// URL that the App was or should be opened to.
        /// </summary>
        string Url { get; }

        /// <summary>
        /// URL provided by the server.
        /// </summary>
        string TargetUrl { get; }

        /// <summary>
        /// Referral string for campaign allocation.
        /// </summary>
        string Ref { get; }

        /// <summary>
        /// Dictionary containing extra campaign string provided by advertisers.
        /// </summary>
        IDictionary<string, object> Extras { get; }
    }
}
