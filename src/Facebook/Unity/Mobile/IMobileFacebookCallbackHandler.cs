/*
 * Extends the callback handler with two mobile completions, each receiving its result as a raw
 * string message.
 */
using Facebook.Unity;
using Facebook.Unity.Mobile;

namespace Facebook.Unity.Mobile
{
    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
    {
        void OnAppInviteComplete(string message);

        void OnFetchDeferredAppLinkComplete(string message);
    }
}
