/*
 * Extends IResult with a request identifier and a sequence of recipient strings.
 */
using Facebook.Unity;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }

        IEnumerable<string> To { get; }
    }
}
