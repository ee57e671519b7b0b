// Stands in for the Facebook SDK's IFacebookCallbackHandler: the handler of the native side's replies (no call of it is made here).
namespace Facebook.Unity
{
    internal interface IFacebookCallbackHandler
    {
    }
}
