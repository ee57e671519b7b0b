/// <summary>
/// Lists network states Login 0, LoginComplete 1, WaitUserInfo 2 and UserInfoRecvComplete 3, with
/// CNT equal to 4.
/// </summary>
public enum eNetState
{
    Login,
    LoginComplete,
    WaitUserInfo,
    UserInfoRecvComplete,
    CNT,
}
