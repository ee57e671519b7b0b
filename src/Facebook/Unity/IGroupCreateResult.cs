/*
 * Extends IResult with a single string group identifier for a created group.
 */
using Facebook.Unity;

namespace Facebook.Unity
{
    public interface IGroupCreateResult : IResult
    {
        string GroupId { get; }
    }
}
