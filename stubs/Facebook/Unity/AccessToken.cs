// Stands in for the Facebook SDK here: the access token that IAccessTokenRefreshResult names. No
// member of it is called, so it stays empty.
namespace Facebook.Unity
{
  public class AccessToken
  {
  }
}
