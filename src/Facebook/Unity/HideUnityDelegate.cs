namespace Facebook.Unity
{
    /// <summary>
    /// Unity provided delegate for handling the onhideunity() callback for Android devices.
    /// </summary>
    /// <param name="isUnityShown">If set to <c>true</c> is unity shown.</param>
    public delegate void HideUnityDelegate(bool isUnityShown);
}
