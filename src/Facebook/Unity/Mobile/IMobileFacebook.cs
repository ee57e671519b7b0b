/*
 * Adds mobile-only members to IFacebook: a settable share dialog mode, app invites and deferred
 * app link fetching, each reporting through a typed callback.
 */
using Facebook.Unity;
using Facebook.Unity.Mobile;
using System;

namespace Facebook.Unity.Mobile
{
    internal interface IMobileFacebook : IFacebook
    {
        ShareDialogMode ShareDialogMode { get; set; }

        void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback);

        void FetchDeferredAppLink(FacebookDelegate<IAppLinkResult> callback);
    }
}
