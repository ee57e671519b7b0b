/*
 * Shows a player profile popup as one static instance, filled from data kept in UserProfile's
 * static fields. Show either fades out and destroys the popup, or builds it from the asset bundle
 * under the normal UI root, fades it in and picks the visible buttons by profile type. UpdateUI
 * then writes name, level, guild, experience, rank, comment and up to six unit icons with their
 * summed power, and places the selection and leader marks.
 */
using UnityEngine;

public class CpUI_UserProfile : MonoBehaviour
{
    public static CpUI_UserProfile m_This = null;
    /// <summary>
    /// Returns the live instance on show, and null on hide or when the prefab lacks this component.
    /// nState is cast to UserProfile.eType and only matters when a new popup is built; an existing
    /// popup is just refreshed.
    /// </summary>
    public static CpUI_UserProfile Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
    {
        if (bShow == false)
        {
            if (m_This == null)
                return null;

            // The immediate path skips the fade; otherwise alpha tweens run on the root and on
            // each child panel, and the object is handed to a delayed destroy.
            if (bDestroyImmediately)
                GameObject.Destroy(m_This.gameObject);

            else
            {
                CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once);
                UIPanel[] aArray = m_This.gameObject.GetComponentsInChildren<UIPanel>();
                foreach (UIPanel ppp in aArray)
                    CpTweenCmd.Alpha(ppp.gameObject, 0.3f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once);
                CpTweenCmd.Destroy(m_This.gameObject, 0.4f);
            }
            // Cleared at once, even while a fade may still run, so a Show(true) in that time
            // builds a new popup instead of reusing the dying one.
            m_This = null;
            return null;
        }

        if (m_This == null)
        {
            GameObject obj = ResourceMgr.Instantiate("UI", "UserProfile", eLoadType.AssetBundle);
            m_This = obj.GetComponent<CpUI_UserProfile>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_Store 없음 Prefabs/UI/UserProfile"); return null;
            }
            obj.transform.parent = UIMgr.UINormal.transform;
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);

            CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once);
            UIPanel[] aArray = m_This.gameObject.GetComponentsInChildren<UIPanel>();
            // Each child panel is set to alpha 0 before its tween, so it fades in together with
            // the root.
            foreach (UIPanel ppp in aArray)
            {
                ppp.alpha = 0f;
                CpTweenCmd.Alpha(ppp.gameObject, 0.3f, 1f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once);
            }

            // Kick and grade start hidden and only the Friend case can turn them on; an nState
            // matching no case leaves comment and note as the prefab set them.
            m_This.m_goBtnKick.SetActive(false);
            m_This.m_goBtnGrade.SetActive(false);
            switch ((UserProfile.eType)nState)
            {
                case UserProfile.eType.User:
                    m_This.m_btnComment.SetActive(true);
                    m_This.m_btnNote.SetActive(false);
                    break;
                case UserProfile.eType.Friend:
                    // Kick and grade buttons appear only for a member of my own guild who is not
                    // me, and only when I am the guild master.
                    if (Guild.IsMyGuild(UserProfile.m_strUserName) && Guild.GetGuildGrade() == eGuildGrade.eGD_Master && User.data.chName != UserProfile.m_strUserName)
                    {
                        m_This.m_goBtnKick.SetActive(true);
                        m_This.m_goBtnGrade.SetActive(true);
                        Utility.SetTextWithFont(m_This.m_ulBtnKick, KW.Get("STR_GUILD26"), true, true);
                        Utility.SetTextWithFont(m_This.m_ulBtnGrade, KW.Get("STR_MSG_GUILD68"), true, true);
                    }
                    m_This.m_btnComment.SetActive(false);
                    m_This.m_btnNote.SetActive(true);
                    break;
                // In arena view the buttons depend on whether the profile is the local player's
                // own name: comment for self, note for anyone else.
                case UserProfile.eType.BattleArena:
                    if (UserProfile.m_strUserName == User.data.chName)
                    {
                        m_This.m_btnComment.SetActive(true);
                        m_This.m_btnNote.SetActive(false);
                    }
                    else
                    {
                        m_This.m_btnComment.SetActive(false);
                        m_This.m_btnNote.SetActive(true);
                    }
                    break;

            }

        }
        // Runs on every show, including when the popup already exists, so repeated calls refresh
        // it with current UserProfile data.
        m_This.UpdateUI();
        return m_This;
    }

    public UILabel m_UserName;
    public UILabel m_UserLv;
    public UISprite m_UserRank;
    public UISprite m_UserExpGage;
    public UILabel m_UserExpRate;
    public UILabel m_UserComment;

    public GameObject m_SelectUnit;
    public UIPanel m_SelectMark;
    public UISprite m_SelectArrow;

    public UIPanel m_LeaderMark;

    public GameObject m_btnComment;
    public GameObject m_btnNote;

    public UILabel m_ulRankName;
    public UILabel m_ulPartyPower;

    public UILabel m_ulInputComment;
    public UILabel m_uINoteComment;

    public UITexture m_utRankIcon;

    public GameObject m_btnLeaderSelect;

    public UILabel m_ulLeaderSelect;
    public UILabel m_GuildName;

    public GameObject m_goBtnKick;
    public GameObject m_goBtnGrade;

    public UILabel m_ulBtnKick;
    public UILabel m_ulBtnGrade;

    public CpUI_UnitIcon[] m_aUnitIcon = new CpUI_UnitIcon[6];
    /// <summary>
    /// Reads everything from UserProfile statics, so those must be filled before this runs.
    /// </summary>
    public void UpdateUI()
    {
        // 상단 유저 정보

        Utility.SetTextWithFont(m_UserLv, "Lv. " + UserProfile.m_byUserLv.ToString(), true, true);
        Utility.SetTextWithFont(m_UserName, UserProfile.m_strUserName, false, true);

        if (UserProfile.m_strGuildName != null && UserProfile.m_strGuildName != string.Empty)
        {
            Utility.SetTextWithFont(m_GuildName, UserProfile.m_strGuildName, true, true);
        }
        else
        {
            Utility.SetTextWithFont(m_GuildName, "No Guild", true, true);
        }


        // The next level's row holds cumulative thresholds, so progress is measured within the
        // current level band: previous total 1000, next total 1500 and current 1200 give
        // (1200-1000)/(1500-1000) = 0.4, shown as 40%. With no row, gauge and percentage keep
        // their old values.
        CUserExpData data = UserExpTbl.GetData(UserProfile.m_byUserLv + 1);

        if (data != null)
        {
            int nCur = UserProfile.m_nUserExp - data.nPrevNeedTotalExp;
            int nTotal = data.nNeedTotalExp - data.nPrevNeedTotalExp;
            float fRate = (float)nCur / (float)nTotal;
            m_UserExpGage.fillAmount = fRate;

            // The cast truncates, so 0.999 shows 99%.
            Utility.SetTextWithFont(m_UserExpRate, ((int)(fRate * 100)).ToString() + "%", true, true);
        }

        string strSpriteName = BattleArena.GetArenaClassSpriteName(UserProfile.m_eUserClass);

        CpTweenCmd.Texture(m_utRankIcon.gameObject, "UITexture_Icon_Rank", strSpriteName, 0f, false, eShader.Alpha);
        Utility.SetTextWithFont(m_ulRankName, BattleArena.GetArenaClassString(UserProfile.m_eUserClass), true, true);
        Utility.SetTextWithFont(m_ulInputComment, KW.Get("STR_COMMENT_00"), true, true);
        Utility.SetTextWithFont(m_UserComment, UserProfile.m_strUserComment, false, true);

        // Null or invalid units are hidden and add nothing, so party power sums only the shown
        // icons. The loop length comes from m_aUnitIcon, so UserProfile.m_aUnitInfo must be at
        // least that long.
        int nPower = 0;
        for (int i = 0; i < m_aUnitIcon.Length; i++)
        {
            if (UserProfile.m_aUnitInfo[i] == null || UserProfile.m_aUnitInfo[i].IsValid() == false)
            {
                m_aUnitIcon[i].gameObject.SetActive(false);
                continue;
            }
            m_aUnitIcon[i].gameObject.SetActive(true);
            m_aUnitIcon[i].UpdateUI(UserProfile.m_aUnitInfo[i], true, true, true);
            nPower += CUnit.Calc_Power(UserProfile.m_aUnitInfo[i]);
        }

        Utility.SetTextWithFont(m_ulPartyPower, nPower.ToString(), true, true);

        Utility.SetTextWithFont(m_ulLeaderSelect, KW.Get("STR_LeaderHero"), true, true);
        
        // Hidden here on every refresh; UpdateUI_SelectUnit only moves the marker and never
        // reactivates it.
        m_SelectUnit.SetActive(false);

        UpdateUI_SelectUnit();
        UpdateUI_LeaderMark();

        UpdateUI_KW();
    }

    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_ulInputComment, KW.Get("STR_COMMENT_00"), true, true);
        Utility.SetTextWithFont(m_uINoteComment, KW.Get("STR_SENDNOTE"), true, true);
    }

    public void UpdateUI_SelectUnit()
    {
        // Indices outside 0..5 leave the marker where it was; the bound 6 matches the six icons
        // the array is created with.
        if (UserProfile.m_nCurSelectIdx < 0 || UserProfile.m_nCurSelectIdx >= 6)
            return;

        m_SelectUnit.transform.localPosition = m_aUnitIcon[UserProfile.m_nCurSelectIdx].transform.localPosition;
    }

    public void UpdateUI_LeaderMark()
    {
        // Same 0..5 guard as the selection marker; an out-of-range leader index leaves the leader
        // mark in place.
        if (UserProfile.m_nLeaderIdx < 0 || UserProfile.m_nLeaderIdx >= 6)
            return;

        m_LeaderMark.transform.localPosition = m_aUnitIcon[UserProfile.m_nLeaderIdx].transform.localPosition;

    }
}
