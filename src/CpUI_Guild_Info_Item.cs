/*
 * Holds the Inspector-linked labels, sprites and icon for one guild member row, and asks the game
 * server for that member's profile by the name the row shows.
 */
using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

public class CpUI_Guild_Info_Item : MonoBehaviour
{

    public UILabel m_ulName;
    public UILabel m_ulLv;
    public UILabel m_ulBtnInfo;

    public UILabel m_ulBtnAccept;
    public UILabel m_ulBtnCancle;

    public UILabel m_ulLastLoginTime;               // 마지막 로그인 시간.
    public UILabel m_ulLastLogin;

    public UISprite m_usGrade;                      // 길드급수.
    public UISprite m_usCheck;

    public CpUI_UnitIcon m_Icon;

    // DecoMember
    public GameObject m_goBtnInfo;              // 보기 Btn
    public UITexture m_utRank;                  // 데코 계급.
    public UILabel m_ulRank;                    // 계급
    public UILabel m_ulScore;                   // 점수.

    public void SendRequestShowUserInfo()
    {
        // Shows the connecting indicator before the request goes out.
        Connecting.Show(true, 10.0f);
        VISIT_USER_REQ_C_TO_S pkVisitInfo = new VISIT_USER_REQ_C_TO_S(true);
        // The lookup key is whatever text the name label shows, so the label must be filled in
        // before this runs.
        pkVisitInfo.szUserName = m_ulName.text;
        Net.Send(LINE.GAME, MSGT.USER, (int)eMSG_NW_VISIT_TYPE.VISIT_USER_INFO_REQ, pkVisitInfo);
    }
}
