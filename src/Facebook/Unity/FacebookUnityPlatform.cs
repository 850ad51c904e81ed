/*
 * Lists the runtime platforms this internal enum can name; Unknown, being first, is its zero
 * default.
 */
namespace Facebook.Unity
{
    internal enum FacebookUnityPlatform
    {
        Unknown,
        Android,
        IOS,
        WebGL,
        WebPlayer,         
    }
}
