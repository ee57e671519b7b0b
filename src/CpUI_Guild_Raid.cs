/*
 * Drives the guild raid window, one shared instance held in the static m_This, with a member tab
 * and a guild-ranking tab. Show creates the prefab once and wires each CpUIList's per-slot
 * callback. It then refreshes the texts, the summary panel and the active tab, in that order. Each
 * effective tab switch re-sorts the guild member list by raid point and resizes the matching list,
 * which calls back into the slot methods for each visible row. Both slot methods read the shared
 * Guild data directly, so those lists must be filled before the window is shown or a tab is
 * switched.
 */
using UnityEngine;
using System;
using NETWORK;
using NETWORK.Protocol;
using System.Collections.Generic;

public class CpUI_Guild_Raid : MonoBehaviour
{
    /// <summary>
    /// Tab states. CNT is not a tab; it is the starting value, so the first UpdateUI call with
    /// MEMBER or RANK passes the same-state check.
    /// </summary>
    public enum eUIGRaid
    {
        MEMBER = 0,
        RANK,
        CNT,
    };
    /// <summary>
    /// The single live window, set when Show instantiates the prefab; IsShow and the static Show
    /// both go through it.
    /// </summary>
    static CpUI_Guild_Raid m_This = null;

    eUIGRaid m_eUIState = eUIGRaid.CNT;

    // Member
    public UIDraggablePanel m_DraggablePanelMember = null;
    public UIDraggablePanel m_DraggablePanelRank = null;

    /// <summary>
    /// Eight reusable row widgets per list. The slot methods ignore any list index outside the
    /// array.
    /// </summary>
    public CpUI_Guild_Info_Item[] m_aGuildMember = new CpUI_Guild_Info_Item[8];
    public CpUI_Guild_War_Slot[] m_aGuildRank = new CpUI_Guild_War_Slot[8];

    public CpUIList m_CpUIListMember;
    public CpUIList m_CpUIListRank;

    public UILabel m_ulTabMember;
    public UILabel m_ulTabRank;

    public UISprite m_usTabMember;
    public UISprite m_usTabRank;

    public UILabel m_ulCount = null;
    public UILabel m_ulGRaidPoint = null;    // 레이드 포인트
    public UILabel m_ulMyRaidPoint = null;    // 레이드 포인트

    public UILabel m_ulGRaidPointTitle = null;
    public UILabel m_ulMyRaidPointTitle = null;
    public UILabel m_ulReadyBtn = null;
    public UILabel m_ulGRankTitle = null;
    public UILabel m_ulGRank = null;
    public UITexture m_utGRank = null;
    public UILabel m_ulOldRankTitle = null;

    public UILabel m_ulOldRank = null;
    public UITexture m_utOldRank = null;
    public UILabel m_ulCountTitle = null;
    public UILabel m_ulReward = null;
    public UILabel m_ulRemainTime = null;
    public UILabel m_ulNotice = null;
    public UILabel m_ulRankPercent = null;
    public UISprite m_ulRewardBtn = null;

    public static List<GUILD_MEMBER_DATA> m_MemberList = new List<GUILD_MEMBER_DATA>();
    public static bool IsShow()
    {
        if (m_This != null)
        {
            return m_This.gameObject.activeSelf;
        }
        return false;
    }

    /// <summary>
    /// Passing false schedules the instance for destruction with no delay and returns null. Passing
    /// true builds it on first use and refreshes it. nState is cast to eUIGRaid, and any value
    /// other than RANK ends up on the member tab.
    /// </summary>
    public static CpUI_Guild_Raid Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
    {
        if (bShow == false)
        {
            if (m_This == null)
                return null;

            CpDestroy.Begin(m_This.gameObject, 0.0f);
            return null;
        }

        if (m_This == null)
        {
            GameObject go = ResourceMgr.Instantiate("UI", "Guild_Raid", eLoadType.AssetBundle);
            m_This = go.GetComponent<CpUI_Guild_Raid>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_Guild_Raid 없음 Prefabs/UI/Guild_Raid");
                return null;
            }
            // The callbacks are wired only at creation, because the same instance is reused by
            // later Show calls.
            m_This.m_CpUIListMember.onUpdateList = m_This.UpdateUI_Slot_Member;
            m_This.m_CpUIListRank.onUpdateList = m_This.UpdateUI_Slot_Rank;
            go.transform.parent = UIMgr.UIClipping.transform;
            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            UIMgr.AdjustUISize(go);
        }

        // The tab refresh is skipped when nState equals the current tab, so a repeat Show with the
        // same tab leaves both lists as they were.
        m_This.UpdateUI_KW();
        m_This.UpdateUI_Info();
        m_This.UpdateUI(nState);

        return m_This;
    }

    public void UpdateUI(int nState)
    {
        if (m_eUIState == (eUIGRaid)nState)
        {
            return;
        }

        m_eUIState = (eUIGRaid)nState;

        // Sorting runs on every tab change, including a switch to RANK, so the member list is
        // always in raid point order when its rows are next drawn.
        UpdateList_ItemSort();
        switch (m_eUIState)
        {
            case eUIGRaid.RANK:
                {
                    m_DraggablePanelMember.gameObject.SetActive(false);
                    m_DraggablePanelRank.gameObject.SetActive(true);
                    // The selected tab gets the Enable sprite, a gold label and depth 4, so it
                    // draws over the other tab at depth 1.
                    m_usTabMember.spriteName = "Btn_RN_Tab01_Disable";
                    m_usTabRank.spriteName = "Btn_RN_Tab01_Enable";
                    m_ulTabMember.color = new Color(0.45f, 0.48f, 0.52f);
                    m_ulTabRank.color = new Color(1.0f, 0.72f, 0.0f);
                    m_usTabMember.depth = 1;
                    m_usTabRank.depth = 4;
                    {
                        // The item count comes from the shared rank list. Resetting the start line
                        // and the panel position scrolls back to the first entry.
                        m_CpUIListRank.m_nItemCnt = Guild.m_aGuildRaidRankData.Count;
                        m_CpUIListRank.m_nStartLineIdx = 0;
                        m_CpUIListRank.Reposition();
                        m_CpUIListRank.UpdateListAll();
                        m_DraggablePanelRank.ResetPosition();
                    }
                }
                break;

            // default shares the MEMBER body, so CNT or any unknown value falls back to the member
            // tab.
            default:
            case eUIGRaid.MEMBER:
                {
                    m_DraggablePanelMember.gameObject.SetActive(true);
                    m_DraggablePanelRank.gameObject.SetActive(false);
                    m_usTabMember.spriteName = "Btn_RN_Tab01_Enable";
                    m_usTabRank.spriteName = "Btn_RN_Tab01_Disable";
                    m_ulTabMember.color = new Color(1.0f, 0.72f, 0.0f);
                    m_ulTabRank.color = new Color(0.45f, 0.48f, 0.52f);
                    m_usTabMember.depth = 4;
                    m_usTabRank.depth = 1;
                    {
                        m_CpUIListMember.m_nItemCnt = Guild.m_MemberList.Count;
                        m_CpUIListMember.m_nStartLineIdx = 0;
                        m_CpUIListMember.Reposition();
                        m_CpUIListMember.UpdateListAll();
                        m_DraggablePanelMember.ResetPosition();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Fills one member row: nListIdx picks the widget and nDataIdx the entry in the sorted
    /// Guild.m_MemberList. A data index past the end hides the row, which is how rows beyond the
    /// member count disappear.
    /// </summary>
    public void UpdateUI_Slot_Member(int nListIdx, int nDataIdx)
    {

        if (nListIdx < 0 || nListIdx >= m_aGuildMember.Length)
        {
            return;
        }
        if (nDataIdx < 0 || nDataIdx >= Guild.m_MemberList.Count)
        {
            m_aGuildMember[nListIdx].gameObject.SetActive(false);
            return;
        }

        m_aGuildMember[nListIdx].gameObject.SetActive(true);
        // The member's raid point is written into the item's m_ulLastLoginTime label.
        Utility.SetTextWithFont(m_aGuildMember[nListIdx].m_ulLastLoginTime, Guild.m_MemberList[nDataIdx].nRaidPoint.ToString(), true, true);

        // Placement comes from the position in the sorted list, not from stored data. Indices 0, 1
        // and 2 show the Img_Raid_Reward01/02/03 textures; later indices show a number, e.g.
        // nDataIdx 5 shows 6. Members with equal points still get different placements.
        if (nDataIdx == 0)
        {
            m_aGuildMember[nListIdx].m_utRank.gameObject.SetActive(true);
            m_aGuildMember[nListIdx].m_ulRank.gameObject.SetActive(false);
            CpTweenCmd.Texture(m_aGuildMember[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward01", 0.0f, false, eShader.Alpha);
        }
        else if (nDataIdx == 1)
        {
            m_aGuildMember[nListIdx].m_utRank.gameObject.SetActive(true);
            m_aGuildMember[nListIdx].m_ulRank.gameObject.SetActive(false);
            CpTweenCmd.Texture(m_aGuildMember[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward02", 0.0f, false, eShader.Alpha);
        }
        else if (nDataIdx == 2)
        {
            m_aGuildMember[nListIdx].m_utRank.gameObject.SetActive(true);
            m_aGuildMember[nListIdx].m_ulRank.gameObject.SetActive(false);
            CpTweenCmd.Texture(m_aGuildMember[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward03", 0.0f, false, eShader.Alpha);
        }
        else
        {
            m_aGuildMember[nListIdx].m_utRank.gameObject.SetActive(false);
            m_aGuildMember[nListIdx].m_ulRank.gameObject.SetActive(true);
            Utility.SetTextWithFont(m_aGuildMember[nListIdx].m_ulRank, (nDataIdx + 1).ToString(), true, true);
        }
        Utility.SetTextWithFont(m_aGuildMember[nListIdx].m_ulLv, "Lv." + Guild.m_MemberList[nDataIdx].byLv.ToString(), true, true);
        Utility.SetTextWithFont(m_aGuildMember[nListIdx].m_ulName, Guild.m_MemberList[nDataIdx].szName, true, true);
        Utility.SetTextWithFont(m_aGuildMember[nListIdx].m_ulBtnInfo, KW.Get("STR_FRIEND_31_18"), true, true);
        Utility.SetTextWithFont(m_aGuildMember[nListIdx].m_ulScore, KW.Get("STR_RAID_00"), true, true);
    }

    /// <summary>
    /// Fills one guild-ranking row from Guild.m_aGuildRaidRankData. Unlike the member list,
    /// placement uses each entry's own nRanking, so ties or gaps appear as sent.
    /// </summary>
    public void UpdateUI_Slot_Rank(int nListIdx, int nDataIdx)
    {

        if (nListIdx < 0 || nListIdx >= m_aGuildRank.Length)
        {
            return;
        }
        if (nDataIdx < 0 || nDataIdx >= Guild.m_aGuildRaidRankData.Count)
        {
            m_aGuildRank[nListIdx].gameObject.SetActive(false);
            return;
        }

        m_aGuildRank[nListIdx].gameObject.SetActive(true);
        Utility.SetTextWithFont(m_aGuildRank[nListIdx].m_ulGuildName, Guild.m_aGuildRaidRankData[nDataIdx].szGuildName, true, true);
        Utility.SetTextWithFont(m_aGuildRank[nListIdx].m_ulLv, ("LV" + Guild.m_aGuildRaidRankData[nDataIdx].nLv.ToString()), true, true);
        Utility.SetTextWithFont(m_aGuildRank[nListIdx].m_ulWarPointText, KW.Get("STR_RAID_00"), true, true);
        Utility.SetTextWithFont(m_aGuildRank[nListIdx].m_ulWarPoint, Guild.m_aGuildRaidRankData[nDataIdx].nPoint.ToString(), true, true);
        Utility.SetTextWithFont(m_aGuildRank[nListIdx].m_ulBtnInfo, KW.Get("STR_FRIEND_31_18"), true, true);
        // Rankings 1 to 3 get the reward textures; any other value, including 0, is printed as a
        // number.
        if (Guild.m_aGuildRaidRankData[nDataIdx].nRanking == 1)
        {
            m_aGuildRank[nListIdx].m_utRank.gameObject.SetActive(true);
            m_aGuildRank[nListIdx].m_ulRank.gameObject.SetActive(false);
            CpTweenCmd.Texture(m_aGuildRank[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward01", 0.0f, false, eShader.Alpha);
        }
        else if (Guild.m_aGuildRaidRankData[nDataIdx].nRanking == 2)
        {
            m_aGuildRank[nListIdx].m_utRank.gameObject.SetActive(true);
            m_aGuildRank[nListIdx].m_ulRank.gameObject.SetActive(false);
            CpTweenCmd.Texture(m_aGuildRank[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward02", 0.0f, false, eShader.Alpha);
        }
        else if (Guild.m_aGuildRaidRankData[nDataIdx].nRanking == 3)
        {
            m_aGuildRank[nListIdx].m_utRank.gameObject.SetActive(true);
            m_aGuildRank[nListIdx].m_ulRank.gameObject.SetActive(false);
            CpTweenCmd.Texture(m_aGuildRank[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward03", 0.0f, false, eShader.Alpha);
        }
        else
        {
            m_aGuildRank[nListIdx].m_utRank.gameObject.SetActive(false);
            m_aGuildRank[nListIdx].m_ulRank.gameObject.SetActive(true);
            Utility.SetTextWithFont(m_aGuildRank[nListIdx].m_ulRank, Guild.m_aGuildRaidRankData[nDataIdx].nRanking.ToString(), true, true);
        }
    }

    /// <summary>
    /// Fills the summary panel from the player's guild and their own member record. With no guild
    /// (nSeq 0) or no member record, it returns before touching any widget.
    /// </summary>
    public void UpdateUI_Info()
    {
        if (Guild.m_Guild.nSeq == 0)
            return;

        GUILD_MEMBER_DATA data = Guild.GetMyGuildInfo();
        if (data == null)
            return;

        Utility.SetTextWithFont(m_ulGRank, Guild.m_MyGuildRaidRankData.nRanking.ToString(), true, true);
        Utility.SetTextWithFont(m_ulGRaidPoint, Guild.m_Guild.nRaidPoint.ToString("n0"), true, true);

        // Grades the total raid point: S at 10,000,000 or more, then A at 5,000,000, B at
        // 2,500,000, C at 1,000,000, D at 500,000, F at 1, and none at 0 or below. For example,
        // 3,000,000 gives B.
        string strEnable = string.Empty;
        if (Guild.m_Guild.nRaidPoint >= 10000000)
        {
            strEnable = "Img_Rank_S";
        }
        else if (Guild.m_Guild.nRaidPoint >= 5000000)
        {
            strEnable = "Img_Rank_A";
        }
        else if (Guild.m_Guild.nRaidPoint >= 2500000)
        {
            strEnable = "Img_Rank_B";
        }
        else if (Guild.m_Guild.nRaidPoint >= 1000000)
        {
            strEnable = "Img_Rank_C";
        }
        else if (Guild.m_Guild.nRaidPoint >= 500000)
        {
            strEnable = "Img_Rank_D";
        }
        else if (Guild.m_Guild.nRaidPoint >= 1)
        {
            strEnable = "Img_Rank_F";
        }
        else
        {
            strEnable = "Img_Rank_none";
        }
        CpTweenCmd.Texture(m_utGRank.gameObject, "UITexture_Etc", strEnable, 0.0f, false, eShader.Alpha);
        
        // Shows the rank as a percent of the last rank, truncated: ranking 12 of 200 gives 6%. An
        // unranked guild (nRanking 0) shows 100%, and any result over 100 is clamped to 100.
        float fTemp = 0.0f;
        if (Guild.m_MyGuildRaidRankData.nRanking != 0)
        {
            fTemp = (float)Guild.m_MyGuildRaidRankData.nRanking / (float)Guild.m_MyGuildRaidRankData.nLastRank;
            fTemp *= 100.0f;
        }
        else
        {
            fTemp = 100.0f;
        }
        if (fTemp >= 100.0f)
        {
            fTemp = 100.0f;
        }
        Utility.SetTextWithFont(m_ulRankPercent, "(" +  ((int)fTemp).ToString() + "%)", true, true);
        Utility.SetTextWithFont(m_ulMyRaidPoint, string.Format( KW.Get("STR_MESSAGE_24") , data.nRaidPoint.ToString("n0")), true, true);

        // The previous period's point total is graded with the same thresholds.
        Utility.SetTextWithFont(m_ulOldRank, Guild.m_Guild.nRaidOldPoint.ToString("n0"), true, true);
        strEnable = string.Empty;
        if (Guild.m_Guild.nRaidOldPoint >= 10000000)
        {
            strEnable = "Img_Rank_S";
        }
        else if (Guild.m_Guild.nRaidOldPoint >= 5000000)
        {
            strEnable = "Img_Rank_A";
        }
        else if (Guild.m_Guild.nRaidOldPoint >= 2500000)
        {
            strEnable = "Img_Rank_B";
        }
        else if (Guild.m_Guild.nRaidOldPoint >= 1000000)
        {
            strEnable = "Img_Rank_C";
        }
        else if (Guild.m_Guild.nRaidOldPoint >= 500000)
        {
            strEnable = "Img_Rank_D";
        }
        else if (Guild.m_Guild.nRaidOldPoint >= 1)
        {
            strEnable = "Img_Rank_F";
        }
        else
        {
            strEnable = "Img_Rank_none";
        }
        CpTweenCmd.Texture(m_utOldRank.gameObject, "UITexture_Etc", strEnable, 0.0f, false, eShader.Alpha);

        // Adds the server's seconds to the Unix epoch shifted by nine hours, giving that offset's
        // clock time for the reward-window check.
        DateTime localTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);

        // The reward button uses Btn_RN05 in three cases: during the first half hour after that
        // midnight, when the member's byRaidReward is 1, or when the previous total is zero or
        // less. Only otherwise does it use Btn_RN02.
        if (localTime.Hour == 0 && localTime.Minute < 30)
        {
            m_ulRewardBtn.spriteName = "Btn_RN05";
        }
        else
        {
            if (data.byRaidReward == 1)
            {
                m_ulRewardBtn.spriteName = "Btn_RN05";
            }
            else
            {
                if (Guild.m_Guild.nRaidOldPoint <= 0)
                {
                    m_ulRewardBtn.spriteName = "Btn_RN05";
                }
                else
                {
                    m_ulRewardBtn.spriteName = "Btn_RN02";
                }
            }
        }
        // The daily attempt limit is 2 plus any VIP count benefit for guild raids. A benefit of 1
        // shows 0 / 3 for a member with no attempts.
        byte count = 2;
        if (User.IsVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_GuildRaid))
            count += (byte)User.GetVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_GuildRaid);

        Utility.SetTextWithFont(m_ulCount, string.Format("{0} / {1}", data.byRaidCnt, count), true, true);

        // Computes the time left until the device's local midnight. At 22:15:30 that is 6,330
        // seconds, shown as 01 and 45. At exactly 00:00:00 the span is a full day, whose Hours
        // part is 0, so it shows 00:00.
        DateTime now = DateTime.Now;
        double nowTime = (now.Hour * 60 * 60) + (now.Minute * 60) + now.Second;
        TimeSpan ts = TimeSpan.FromSeconds(24 * 60 * 60) - TimeSpan.FromSeconds(nowTime);
        Utility.SetTextWithFont(m_ulRemainTime, string.Format(KW.Get("STR_GUILDRAID04"), ts.Hours.ToString("D2"), ts.Minutes.ToString("D2")), true, true);
    }
    /// <summary>
    /// Writes the fixed localized captions. It runs on every Show, so the texts follow the current
    /// language table.
    /// </summary>
    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_This.m_ulTabMember, KW.Get("STR_GUILD13"), true, true);
        Utility.SetTextWithFont(m_This.m_ulTabRank, KW.Get("STR_GUILD75"), true, true);
        Utility.SetTextWithFont(m_This.m_ulGRaidPointTitle, KW.Get("STR_GUILDRAID01"), true, true);
        Utility.SetTextWithFont(m_This.m_ulMyRaidPointTitle, KW.Get("STR_MESSAGE_21"), true, true);
        Utility.SetTextWithFont(m_This.m_ulReadyBtn, KW.Get("STR_MESSAGE_45"), true, true);
        Utility.SetTextWithFont(m_This.m_ulGRankTitle, KW.Get("STR_GUILDRAID00"), true, true);
        Utility.SetTextWithFont(m_This.m_ulOldRankTitle, KW.Get("STR_GUILDRAID02"), true, true);
        Utility.SetTextWithFont(m_This.m_ulCountTitle, KW.Get("STR_CHALLENGETIMES"), true, true);
        Utility.SetTextWithFont(m_This.m_ulReward, KW.Get("HT_BATTLE_5_6"), true, true);
        Utility.SetTextWithFont(m_ulNotice , KW.Get("STR_MESSAGE_20") , true , true);
    }

    /// <summary>
    /// Sorts the shared Guild.m_MemberList in place, highest raid point first. List.Sort is not
    /// stable, so members with equal points may swap places between sorts.
    /// </summary>
    public static void UpdateList_ItemSort()
    {
        Comparison<GUILD_MEMBER_DATA> comp = Sort_RaidPoint;

        Guild.m_MemberList.Sort(comp);
    }

    /// <summary>
    /// Compares for descending raid point with null entries pushed to the end. A negative result
    /// places lhs first.
    /// </summary>
    public static int Sort_RaidPoint(GUILD_MEMBER_DATA lhs, GUILD_MEMBER_DATA rhs)
    {
        if (null == lhs && null == rhs)
        {
            return 0;
        }
        if (null != lhs && null == rhs)
        { // null을 보낸 쪽은 아래로 내린다.
            return -1;
        }
        if (null == lhs && null != rhs)
        { // null을 보낸 쪽은 아래로 내린다.
            return 1;
        }

        if (lhs.nRaidPoint == rhs.nRaidPoint)
        {
            return 0;
        }
        else if (lhs.nRaidPoint > rhs.nRaidPoint)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
}
