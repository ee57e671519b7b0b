/*
 * Adds a callback identifier string to IResult, visible only inside this assembly.
 */
namespace Facebook.Unity
{
    internal interface IInternalResult : IResult
    {
        string CallbackId { get; }
    }
}
