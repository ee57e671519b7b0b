/*
 * Extends IResult with a single string post identifier for a share.
 */
using Facebook.Unity;

namespace Facebook.Unity
{
    public interface IShareResult : IResult
    {
        string PostId { get; }
    }
}
