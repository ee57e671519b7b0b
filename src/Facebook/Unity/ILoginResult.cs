/*
 * Extends IResult with the AccessToken object that a login result carries.
 */
using Facebook.Unity;

namespace Facebook.Unity
{
    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }
}
