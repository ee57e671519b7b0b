/*
 * Shows a gift entry's remaining storage time as a colour-coded countdown label that is refreshed
 * every frame. CoolTimeCheck turns the server-side send and end times into a deadline on the local
 * Time.realtimeSinceStartup clock. UpdateTime subtracts the current clock from that deadline and
 * picks a text format by how much time is left. An end time of -1 skips the countdown and shows
 * the unlimited-storage text instead.
 */
using UnityEngine;

public class CpUI_Gift_Item : MonoBehaviour {
    
    public static CpUI_Gift_Item    m_This;
    // 유저 이름
    public UILabel m_UserName;
    // 시간
    public UILabel m_Time;
    // 받아올아이템
    public CpUI_ItemSlot m_CpUI_ItemSlot;
    //  쪽지.
    public UILabel m_Message;
    public GameObject m_goGetBtn;
    public UILabel m_GetBtn;
    // 보관시간
    public UILabel m_TimeLift;
    
    public UILabel m_Keep;
    
    public long m_SendTime;
    public long m_EndTime;

    long m_tempEndTime;
    long m_tempSendTime;
    /// <summary>
    /// Set only by CoolTimeCheck; while it is still 0, UpdateTime computes a negative remaining
    /// time.
    /// </summary>
    long m_CoolTime;

    public void Update()
    {
        // 무기한일경우.
        if (m_EndTime == -1)
        {
            Utility.SetTextWithFont(m_TimeLift, KW.Get("STR_TIMEGIFT01"), true, true);
            return;
        }
        UpdateTime();
    }

    // 쿨타임 체크
    public void CoolTimeCheck()
    {
        // Example: m_tPlayTime 100, m_EndTime 3600 and 600 seconds between m_SendTime and the
        // current server time give 100 + (3600 - 600) = 3100.
        m_CoolTime = Gift.m_tPlayTime + (m_EndTime - (User.m_tCurServerTime - m_SendTime));
    }
    // 시간만 흐름에 맞춰서 업데이트.
    public void UpdateTime()
    {
        string text = string.Empty;

        long lLeftTime = 0;
        System.DateTime dtEndTime = new System.DateTime();
        System.DateTime dtSendTime = new System.DateTime();

        // Continuing the example, at realtimeSinceStartup 1100 this is 2000 seconds, which falls
        // in the 10 to 60 minute band and shows 33 minutes 20 seconds in green.
        lLeftTime = m_CoolTime - (long)Time.realtimeSinceStartup;
        // Time 구조체 형태로 바꿔 시간을 표시한다.
        dtEndTime = new System.DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(m_EndTime); ;
        dtSendTime = new System.DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(m_EndTime - lLeftTime);

        // Both dates share the same base, so the span is exactly lLeftTime seconds.
        System.TimeSpan subtime = dtEndTime - dtSendTime;

        // Seconds is only the seconds component (-59 to 59), so this returns and leaves the label
        // unchanged for -7, but not for -3 or -65.
        if( subtime.Seconds < -5)
        {
            return;
        }
        else if (subtime >= System.TimeSpan.Zero)   //보관 기간 내의상황.
        {
            if (subtime.TotalHours >= 49)       // 49시간 이상 남아있을때.
            {
                text = "[00FF00]" + string.Format(KW.Get("STR_TIMEGIFT02"), subtime.Days, subtime.Hours);
            }
            else if (subtime.TotalHours >= 24 && subtime.TotalHours < 49) //24시간~ 49시간 남아있을때.
            {
                text = "[00FF00]" + string.Format(KW.Get("STR_TIMEGIFT02"), subtime.Days, subtime.Hours);
            }
            else if ((subtime.TotalHours >= 1 && subtime.TotalHours < 24))  // 1시간 ~24시간 남아있을때.
            {
                text = "[FFFFFF]" + string.Format(KW.Get("STR_TIMEGIFT03"), subtime.Hours, subtime.Minutes);
            }
            else if ((subtime.TotalMinutes >= 10) && subtime.TotalMinutes < 60)     // 10~ 60분 남아있을때.
            {
                text = "[00FF00]" + string.Format(KW.Get("STR_TIMEGIFT04"), subtime.Minutes, subtime.Seconds);
            }
            else if ((subtime.TotalMinutes >= 1) && subtime.TotalMinutes <10)// 1분~10분.
            {
                text = "[FF0000]" + string.Format(KW.Get("STR_TIMEGIFT04"), subtime.Minutes, subtime.Seconds);
            }
            else if ((subtime.TotalMinutes < 1))    // 1분 미만.
            {
                text = "[FF0000]" + string.Format(KW.Get("STR_TIMEGIFT05"), subtime.Seconds);
            }
        }
        else                                    // 보관 기간 끝!
        {
            // Past the deadline the countdown shows zero and the get button label is replaced.
            text = "[FF0000]" + string.Format(KW.Get("STR_TIMEGIFT05"), 0);
            Utility.SetTextWithFont(m_GetBtn, KW.Get("HT_MESSAGE_8_7"), true, true);     // 현재 라벨을 받기로 바꿈.
        }
        // Label 에 적용
        Utility.SetTextWithFont(m_TimeLift, text, true, true);
    }
}
