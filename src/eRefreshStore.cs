/// <summary>
/// Lists five refresh-store tabs, Tab0 to Tab4, valued 0 to 4, with CNT equal to 5.
/// </summary>
public enum eRefreshStore
{
    Tab0,
    Tab1,
    Tab2,
    Tab3,
    Tab4,
    CNT,
}
