namespace Facebook.Unity
{
    /// <summary>
    /// Define the keys for accessing serialized parameters objects within <see cref="AppEvent.Parameters"/> dictionary.
    /// </summary>
    public static class AppEventParameterName
    {
        /// <summary>
        /// Parameter key used to specify a generic content ID such as an ad group ID, product group ID, etc.
        /// </summary>
        public const string ContentID = "fb_content_id";

        /// <summary>
        /// Parameter key used to specify a generic content type/family for the logged event, e.g.
        /// "music", "photo", "video".  Options to use for this key on the appEvent.Parameters dictionary are in
        /// AppEventParameterValues.cs and will be named ‘ContentType<Type>’ where
        /// <Type> is the name of the content type.
        /// </summary>
        public const string ContentType = "fb_content_type";

        /// <summary>
        /// Parameter key used to specify currency used with logged event.  E.g. “USD”, “EUR”, “GBP”.  See ISO-4217 for
        /// specific values. Options to use for this key on the appEvent.Parameters dictionary are in 
        /// AppEventParameterValues.cs and will be named ‘Currency<Type> where
        /// <Type> is the name of the currency.
        /// </summary>
        public const string Currency = "fb_currency";

        /// <summary>
        /// Parameter key used to specify a description appropriate to the event
        /// </summary>
        public const string Description = "fb_description";

        /// <summary>
        /// Parameter key used to specify the level achieved in a game. If a gaming event is not associated with a level
        /// achieved, e.g. the player obtained an achievement or an item, then it is not necessary to log this value.
        /// </summary>
        public const string Level = "fb_level";

        /// <summary>
        /// Parameter key used to specify the maximum rating available on the platform for the LOG_EVENT_ACHIEVEMENT_RATED
        /// event. Often this is 5 or 100.
        /// </summary>
        public const string MaxRatingValue = "fb_max_rating_value";

        /// <summary>
        /// Parameter key used to specify number of items when checking out.
        /// </summary>
        public const string NumItems = "fb_num_items";

        /// <summary>
        /// Parameter key used to specify whether user has setup payment info for the logged event. Options to use for this
        /// key on the appEvent.Parameters dictionary are in AppEventParameterValues.cs - specifically
        /// AppEventsParameterValuesYes and AppEventsParameterValuesNo
        /// </summary>
        public const string PaymentInfoAvailable = "fb_payment_info_available";

        /// <summary>
        /// Parameter key used to specify method user has used to register for the app, e.g., “Facebook”, “email”, "Twitter', etc.
        /// </summary>
        public const string RegistrationMethod = "fb_registration_method";

        /// <summary>
        /// Parameter key used to specify the string provided by the user for a search operation.
        /// </summary>
        public const string SearchString = "fb_search_string";

        /// <summary>
        /// Parameter key used to specify whether the activity being measured was succesfful or not.
        /// Options to use for this key on the appEvent.Parameters dictionary are in AppEventParameterValues.cs -
        /// specifically AppEventsParameterValuesYes and AppEventsParameterValuesNo.
        /// </summary>
        public const string Success = "fb_success";
    }
}
