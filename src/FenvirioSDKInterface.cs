/// <summary>
/// Declares the void callbacks an implementer must handle for the SDK's authentication, login,
/// reboot and logout, banners, agreement and web view, in-game moves, floating UI, exit, payment,
/// product info, push, and community events. Because every member returns void, results arrive only
/// as arguments: session and extend tokens plus an int user type on login or reboot, a string
/// result code on failure, and an int result when push fails.
/// </summary>
public interface FenvirioSDKInterface
{
    void onUnityPause(string val);
    void onChangeLanguageSuccess();
    void onRequestPermissionsResult(int requestCode, bool permissionGranted);
    void onAuthInitSuccess(bool guest, bool fenvirio);
    void onInitAuthFailed();
    void onLoginSuccess(string sessionToken, string extendToken, int userType);
    void onReboot(string sessionToken, string extendToken, int userType);
    void onLogoutSuccess();
    void onFailure(string resultCode);
    void closeFullBannerUser(string bannerType);
    void closeFullBannerNothing(string bannerType);
    void onAgreementClosed();
    void onWebViewClosed();
    void onMoveInGame(string promotionLink);
    void onFloatingSuccess();
    void onFloatingFailure();
    void exitApplication();
    void onExitPopupDismissed();
    void onPaySuccess(string payInfo);
    void onPayFailed(string error);
    void onProductInfoResult(string productInfos);
    void onPushSuccess(string pushToken, bool isGetPush);
    void onPushFailed(int result);
    void onPushReceived(string data);
    void showedNaverCafe();
    void closedNaverCafe();
    void joinedNaverCafeMember();
    void postedArticleAtMenu(int menuId);
    void postedCommentAtArticle(int articleId);
}
