// Stands in for the Facebook SDK's AccessToken: the token a login result carries; nobody signs in here, so none is ever made.
namespace Facebook.Unity
{
    public class AccessToken
    {
    }
}
