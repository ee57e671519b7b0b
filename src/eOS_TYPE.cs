/// <summary>
/// Lists platforms ANDROID 0 and IOS 1, both set explicitly, with OST_CNT equal to 2.
/// </summary>
public enum eOS_TYPE
{
    ANDROID = 0,
    IOS = 1,
    OST_CNT,
}
