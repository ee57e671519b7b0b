// Stands in for the Facebook SDK's IAppInviteResult: the result of an app invite.
namespace Facebook.Unity
{
    public interface IAppInviteResult : IResult
    {
    }
}
