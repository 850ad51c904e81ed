namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Result for App Requests.
    /// </summary>
    /// <example>
    /// <code>
    /// Cancel result: {
    ///     'callback_id':'CALLBACK_ID',
    ///     'cancelled':true
    /// }
    /// Success result: {
    ///     'request':'REQUEST_ID',
    ///     'callback_id':'CALLBACK_ID',
    ///     'to':['USER_ID_1,USER_ID_2']
    /// }
    /// </code>
    /// </example>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the requestID of the request.
        /// </summary>
        /// <value>The request id.</value>
        string RequestID { get; }

        /// <summary>
        /// Gets the people that the request is sent to.
        /// </summary>
        /// <value>The people that the request is sent to.</value>
        IEnumerable<string> To { get; }

    }
}
