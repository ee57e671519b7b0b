/*
 * Builds, refreshes and closes a battle-ranking window for raid, real-raid and kingdom-war
 * content, held as one static instance that Show creates from an asset-bundle prefab. The static
 * m_UIState picks one tab inside a family. Every Show call runs Update_Cmd, UpdateKW and UpdateUI
 * in that order, so tab commands, fixed texts and layout all follow the state just set. Two
 * CpUIList scroll lists of eight rows call back into UpdateUI_Slot and UpdateUI_Slot_Reward, which
 * read rank rows from BattleInfo and reward tiers from the reward tables. Player figures, the
 * reward button and a countdown label are filled from User and the server time.
 */
using UnityEngine;
using System;
using NETWORK.Protocol;

/// <summary>
/// Most public UI references are never assigned in this class: Show expects them to be set on the
/// BattleInfo prefab already, and fills only the row and slot arrays.
/// </summary>
public class CpUI_BattleInfo : MonoBehaviour
{
    #region [ eUIState ]
    /// <summary>
    /// States come in three tab families: Raid_*, Real_Raid_* and the
    /// Guild_Raid_Member/KingdomWar_* group. Each family has a friend (or member) tab, a total tab
    /// and a reward tab. Show casts a plain int to this enum, so reordering members changes which
    /// screen a caller's number opens. No switch in this class has a case for the EndlessDungeon
    /// states, so for them UpdateUI only runs its default branch and the timer text.
    /// </summary>
    public enum eUIState
    {
        Raid_Rank_Friend,   // 유니온 미션 친구 랭킹
        Raid_Rank_Total,    // 유니온 미션 전체 랭킹
        Raid_Reward,        // 유니온 미션 보상 리스트

        Guild_Raid_Member, // 길드미션 멤버
        KingdomWar_Rank_Total,  // 국가전 랭킹
        KingdomWar_Reward,  // 국가전 보상리스트
        KingdomWar_Help,    // 국가전 도움말

        EndlessDungeon_Rank_Friend, // 무한탑 친구 랭킹
        EndlessDungeon_Rank_Total,  // 무한탑 전체 랭킹
        EndlessDungeon_Reward,      // 무한탑 보상
        EndlessDungeon_StageInfo,   // 무한탑 최고층 층별 스테이지수에 대한 설명

        Real_Raid_Rank_Friend,  // 레이드 친구 랭킹 리스트
        Real_Raid_Rank_Total,   // 레이드 전체 랭킹 리스트
        Real_Raid_Reward,   // 리얼 레이드 보상
        /// <summary>
        /// CNT is the value of m_UIState before the first Show. No switch here handles it, so it
        /// falls to each default branch.
        /// </summary>
        CNT,
    }
    #endregion

    #region [ Panel ]
    public UIPanel m_Panel_Rank_Oneself;
    #endregion


    #region [ Clipping ]
    /// <summary>
    /// The rank clipping panel's starting clipRange and localPosition are saved in Show and put
    /// back by UpdateUI, which resets the scroll each time a rank tab is opened.
    /// </summary>
    public UIPanel m_Panel_Rank_Other_Clipping;
    public UIPanel m_Panel_Reward_Clipping;
    #endregion


    #region [ CpUIList ]
    public CpUIList m_CpUIList_Reward = null;
    /// <summary>
    /// Eight rows are created in Show, although the reward lists report 15 entries. CpUIList passes
    /// both a row index (0 to 7) and a data index to the update callback, so each row can show any
    /// entry.
    /// </summary>
    public CpUI_BattleInfo_Reward_Item[] m_aItem_Reward = new CpUI_BattleInfo_Reward_Item[8];

    public CpUIList m_CpUIList_Rank_List = null;
    /// <summary>
    /// Rank rows built in Show. Their count is fixed at eight no matter how long BattleInfo's rank
    /// lists are.
    /// </summary>
    public CpUI_BattleInfo_Rank_Item[] m_aItem_Rank_List = new CpUI_BattleInfo_Rank_Item[8];
    #endregion


    #region [ TabMenuBtn ]
    public GameObject m_TabMenuBtnObj = null;
    
    public UISprite m_Sprite_Tab_Menu_Rank_Friend = null;
    public UISprite m_Sprite_Tab_Menu_Rank_Total = null;
    public UISprite m_Sprite_Tab_Menu_Rank_Reward = null;
    /// <summary>
    /// Sprite names swapped onto the three tab sprites: the selected tab gets m_strTapOn and the
    /// others get m_strTapOff.
    /// </summary>
    private string m_strTapOn = "Btn_RN_Tab01_Enable";
    private string m_strTapOff = "Btn_RN_Tab01_Disable";
    #endregion


    #region [ 공통 ]
    public UISprite m_Sprite_Raid_Enter_Btn = null;
    public UISprite m_Sprite_Raid_Enter_Mark_Btn = null;
    public UISprite m_Sprite_Reward_Button = null;
    /// <summary>
    /// Enter-button sprites picked in UpdateUI_Button: the off sprite when User.data.byRaidCnt is
    /// zero or less, the on sprite otherwise.
    /// </summary>
    private string m_strRaid_EnterOn = "Btn_RN02";
    private string m_strRaid_EnterOff = "Btn_RN05";


    public UISprite m_usRankUpdateInfo = null;


    #endregion

    
    #region [ My랭킹 UI ]
    public CpUI_UnitIcon m_MyInfo_UnitIcon = null;

    public UILabel m_Label_MyInfo_Rank = null;                // 유니온 미션 나의 랭킹
    public UILabel m_Label_MyInfo_Today_Score = null;         // 유니온 미션 나의 일일 점수
    public UILabel m_Label_MyInfo_Raid_Enter_Count = null;    // 유니온 미션 나의 출전 횟수

    public UILabel m_Label_MyInfo_Today_Rank_Percent = null;
    public UILabel m_Label_OldRank = null;          // 나의 이전 랭킹
    public UILabel m_Label_OldRankPercent = null;   // 나의 이전 랭킹
    public UILabel m_Label_Best_Record = null;          // 나의 최고 기록 (주간, 보너스 기록)
    public UILabel m_Label_Ranked_Remain_Time = null;   // 나의 보상 받을 시간
    #endregion


    public UILabel m_ulRankUpdateInfo = null;

    #region [ 레이드 입장하기 ]
    public GameObject m_RaidEnterBtnObj = null;

    #endregion

    #region [ 공통입력값 ]
    /// <summary>
    /// Commands behind the tab and action buttons. Update_Cmd rewrites their Value and Cmd fields
    /// so each tab leads to the state of the same family.
    /// </summary>
    public CpCmd m_CmdFriend = null;             // 친구
    public CpCmd m_CmdAllRank = null;                // 전체
    public CpCmd m_CmdMoveReward = null;             // 보상
    public CpCmd m_CmdGetReward = null;            // 보상받기
    public CpCmd m_CmdEnter = null;                  // 출전하러 가기
    #endregion

    #region [ 공통출력값 ]
    public UILabel m_ulTextMyRank = null;
    public UILabel m_ulTextRaidEnterCount = null;
    public UILabel m_ulTextBtnGetReward = null;
    public UILabel m_ulTextBtnEnterReady = null;
    public UILabel m_ulTextBtnRankingFriend = null;
    public UILabel m_ulTextBtnRankingTotal = null;
    public UILabel m_ulTextBtnRankingReward = null;
    public UILabel m_ulTextBestRecord = null;
    public UILabel m_ulTextTodayRecord = null;
    public UILabel m_ulTextOldRank = null;
    #endregion



    // Reward - Slot
    public CpUI_ItemSlot[] m_aItem_Reward_Slot_First = new CpUI_ItemSlot[8];
    /// <summary>
    /// Each entry points into m_aItemSlot[0], [1] or [2] of the reward row with the same index.
    /// This lets the reward slot methods reach a row's three item slots by row index alone.
    /// </summary>
    public CpUI_ItemSlot[] m_aItem_Reward_Slot_Second = new CpUI_ItemSlot[8];
    public CpUI_ItemSlot[] m_aItem_Reward_Slot_Third = new CpUI_ItemSlot[8];


    /// <summary>
    /// The single open window. Show, the static helpers and several instance methods reach UI
    /// through it, so it must be set before those helpers run.
    /// </summary>
    private static CpUI_BattleInfo m_This = null;
    /// <summary>
    /// Shared by every method here to choose a branch. It is static, so it keeps its value after
    /// the window closes, and the next Show overwrites it.
    /// </summary>
    public static CpUI_BattleInfo.eUIState m_UIState = CpUI_BattleInfo.eUIState.CNT;
    /// <summary>
    /// Index into User.aRaid. It starts at -1 and is set only when UpdateUI_MyRaidInfo handles a
    /// Raid or Real_Raid state. As an instance field it keeps the last family's value until that
    /// happens again.
    /// </summary>
    public int m_nRaidType = -1;
    /// <summary>
    /// Text color for the selected tab label; m_InActiveColor is used for the other two.
    /// </summary>
    public static Color m_ActiveColor = new Color(1f, 0.72f, 0f, 1f);
    public static Color m_InActiveColor = new Color(0.45f, 0.48f, 0.52f, 1f);
        
    /// <summary>
    /// With bShow false, it closes the window and returns null. Otherwise it stores nState as the
    /// current state, builds the window on first use, and refreshes it. Repeated calls reuse the
    /// existing instance and only switch state and redraw.
    /// </summary>
    public static CpUI_BattleInfo Show(bool bShow, int nState, bool bDestroyImmediately = false)
    {
        // Closing when nothing is open is a no-op that returns null.
        if (!bShow)
        {
            if (m_This == null)
                return null;

            // bDestroyImmediately skips the fade and destroys the object at once.
            if (bDestroyImmediately)
            {
                Destroy(m_This.gameObject);
            }
            else
            {
                // The root and each panel or tab object get their own alpha tween to zero, and the
                // destroy is scheduled through CpTweenCmd.Destroy with 0.1f.
                CpTweenCmd.Alpha(m_This.gameObject, 0.05f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
                CpTweenCmd.Alpha(m_This.m_Panel_Rank_Oneself.gameObject, 0.05f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
                CpTweenCmd.Alpha(m_This.m_Panel_Rank_Other_Clipping.gameObject, 0.05f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
                CpTweenCmd.Alpha(m_This.m_Panel_Reward_Clipping.gameObject, 0.05f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
                CpTweenCmd.Alpha(m_This.m_TabMenuBtnObj.gameObject, 0.05f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);

                CpTweenCmd.Destroy(m_This.gameObject, 0.1f, false);
            }
            // Cleared right away, before any scheduled destroy runs, so a Show call during the
            // fade builds a fresh instance instead of reusing the dying one.
            m_This = null;
            return null;
        }

        // The cast accepts any int. A value outside the enum matches no case in the switches
        // below.
        m_UIState = (CpUI_BattleInfo.eUIState)nState;

        // One-time construction: instantiate the prefab, build both lists, attach the window to
        // the UI root and record the rank panel's starting scroll values.
        if (m_This == null)
        {
            GameObject goRes = ResourceMgr.Instantiate("UI", "BattleInfo", eLoadType.AssetBundle);
            m_This = goRes.GetComponent<CpUI_BattleInfo>();
            // Without the component there is no window to set up, so Show logs and returns null.
            if (null == m_This)
            {
                CpDebug.Log("CpUI_Store 없음 Prefabs/UI/BattleInfo");
                return null;
            }

            // Reward - Slot
            GameObject goReward = ResourceMgr.Load("UI", "BattleInfo_reward_slot", eLoadType.AssetBundle) as GameObject;

            // Each reward row is parented under the reward list and named by its index. Its first
            // three item slots are copied into the slot arrays at the same index.
            for (int i = 0; i < 8; ++i)
            {
                GameObject go = (GameObject)GameObject.Instantiate(goReward);
                go.transform.parent = m_This.m_CpUIList_Reward.transform;
                go.name = i.ToString();
                m_This.m_aItem_Reward[i] = go.GetComponent<CpUI_BattleInfo_Reward_Item>();

                go.transform.localPosition = Vector3.zero;

                m_This.m_aItem_Reward_Slot_First[i] = m_This.m_aItem_Reward[i].m_aItemSlot[0];
                m_This.m_aItem_Reward_Slot_Second[i] = m_This.m_aItem_Reward[i].m_aItemSlot[1];
                m_This.m_aItem_Reward_Slot_Third[i] = m_This.m_aItem_Reward[i].m_aItemSlot[2];
            }
            
            // Init runs after the rows are parented, then onUpdateList is hooked, then Reposition
            // lays out the rows. The rank list below repeats this order.
            m_This.m_CpUIList_Reward.Init();
            
            m_This.m_CpUIList_Reward.onUpdateList = m_This.UpdateUI_Slot_Reward;
            m_This.m_CpUIList_Reward.Reposition();

            // Rank
            GameObject goRank = ResourceMgr.Load("UI", "BattleInfo_rank_slot", eLoadType.AssetBundle) as GameObject;

            for (int i=0; i < 8; ++i)
            {
                GameObject go = (GameObject)GameObject.Instantiate(goRank);
                go.transform.parent = m_This.m_CpUIList_Rank_List.transform;
                go.name = i.ToString();
                m_This.m_aItem_Rank_List[i] = go.GetComponent<CpUI_BattleInfo_Rank_Item>();
                go.transform.localPosition = Vector3.zero;
            }
            m_This.m_CpUIList_Rank_List.Init();
            m_This.m_CpUIList_Rank_List.onUpdateList = m_This.UpdateUI_Slot;
            m_This.m_CpUIList_Rank_List.Reposition();


            // Parenting under UIMgr.UIClipping comes before scale and position are reset and
            // AdjustUISize runs. The saved panel values below are taken after this layout.
            goRes.transform.parent = UIMgr.UIClipping.transform;
            goRes.transform.localPosition = new Vector3(0f, 0f, 0f);
            goRes.transform.localScale = new Vector3(1f, 1f, 1f);
            UIMgr.AdjustUISize(goRes);

            // These baselines let UpdateUI undo any scrolling of the rank panel when a rank tab is
            // selected again.
            m_This.m_InitRankPanelPos = m_This.m_Panel_Rank_Other_Clipping.gameObject.transform.localPosition;
            m_This.m_InitRankPanelCenterPos = m_This.m_Panel_Rank_Other_Clipping.clipRange;
        }

        // Runs on every Show, whether the window is new or reused, so commands, texts and tab
        // layout always match the state just stored.
        m_This.Update_Cmd(m_UIState);
        m_This.UpdateKW();

        m_This.UpdateUI();
        return m_This;
    }

    // 레벨 스크롤
    public void UpdateUI_CpUIList(CpUI_BattleInfo.eUIState nState)
    {
        // Loads the scroll list behind the current tab. Raid and Real_Raid rank tabs take their
        // row count from BattleInfo.RaidRankList. Guild_Raid_Member and KingdomWar_Rank_Total use
        // the kingdom-war lists. Reward tabs and other states are left unchanged.
        switch (nState)
        {
            case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
                {
                    m_This.m_Panel_Rank_Other_Clipping.gameObject.SetActive(true);

                    // Setting m_nItemCnt before Reposition and UpdateListAll makes the list call
                    // UpdateUI_Slot for the new data. An empty RaidRankList gives a count of zero.
                    m_This.m_CpUIList_Rank_List.m_nItemCnt = BattleInfo.RaidRankList.Count;

                    m_This.m_CpUIList_Rank_List.Reposition();
                    m_This.m_CpUIList_Rank_List.UpdateListAll();

                    UpdateUI_MyRaidInfo();
                }
                break;

            // Guild members and the kingdom-war total share the rank list. UpdateUI_Slot sends
            // their rows to the kingdom-war slot methods.
            case CpUI_BattleInfo.eUIState.Guild_Raid_Member:
                m_This.UpdateUI_KingdomWar_Friend();
                m_This.UpdateUI_MyKingdomWarInfo();
                break;

            case CpUI_BattleInfo.eUIState.KingdomWar_Rank_Total:
                m_This.UpdateUI_KingdomWar_Total();
                m_This.UpdateUI_MyKingdomWarInfo();
                break;
        }
    }

    /// <summary>
    /// Sets the reward and enter button sprites for the Raid family only. Every other case leaves
    /// both buttons as they are.
    /// </summary>
    public void UpdateUI_Button(eUIState UIState)
    {
        switch (UIState)
        {
            case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Raid_Reward:
                // User.m_tCurServerTime is added as seconds to a base of 1970-01-01 09:00, and
                // only the resulting Hour and Minute are read.
                DateTime t = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);
                // From 00:00 to 00:29 on that clock the reward button always shows Btn_RN05,
                // whatever the reward state. For example, 00:29 gives Btn_RN05 and 00:30 falls
                // through to the state check.
                if (t.Hour == 0 && t.Minute < 30)
                {
                    m_This.m_Sprite_Reward_Button.spriteName = "Btn_RN05";
                }
                else
                {
                    // Outside that window the button shows Btn_RN02 only when the GuildRaid
                    // entry's byRewardState equals eRaid_Reward_State.On.
                    if (User.aRaid[(int)eRaidType.GuildRaid].byRewardState == (byte)eRaid_Reward_State.On)
                        m_This.m_Sprite_Reward_Button.spriteName = "Btn_RN02";
                    else
                        m_This.m_Sprite_Reward_Button.spriteName = "Btn_RN05";
                }

                // The enter button turns to the off sprite once the player's remaining raid count
                // reaches zero.
                if (User.data.byRaidCnt <= 0)
                    m_Sprite_Raid_Enter_Btn.spriteName = m_strRaid_EnterOff;
                else
                    m_Sprite_Raid_Enter_Btn.spriteName = m_strRaid_EnterOn;
                
                break;

            case CpUI_BattleInfo.eUIState.Guild_Raid_Member:
                break;

            case CpUI_BattleInfo.eUIState.KingdomWar_Rank_Total:
                break;

            case CpUI_BattleInfo.eUIState.KingdomWar_Reward:
                break;

            case CpUI_BattleInfo.eUIState.KingdomWar_Help:
                break;

            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Real_Raid_Reward:
                break;
        }
    }

    /// <summary>
    /// Points the three tab commands at the friend, total and reward states of the current family,
    /// and sets the reward-receive and enter commands for it. States outside the three families
    /// leave every command untouched.
    /// </summary>
    public void Update_Cmd(eUIState UIState)
    {
        switch (UIState)
        {
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Real_Raid_Reward:
                {
                    // Real raid and raid differ only in the state values written. Both use
                    // eCmd.ReceiveRaidReward and the same party enter values.
                    this.m_CmdFriend.Value[0] = (int)CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend;    // 친구
                    this.m_CmdAllRank.Value[0] = (int)CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total;        // 전체
                    this.m_CmdMoveReward.Value[0] = (int)CpUI_BattleInfo.eUIState.Real_Raid_Reward;    // 보상
                    this.m_CmdGetReward.Cmd = eCmd.ReceiveRaidReward;   // 보상받기
                    this.m_CmdEnter.Value[0] = (int)CpUI_PartyEx.eState.EnterRaid;    // 출전하러 가기
                    this.m_CmdEnter.Value[1] = (int)eParty.Raid;
                }
                break;

            // 레이드
            case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Raid_Reward:
                {
                    this.m_CmdFriend.Value[0] = (int)CpUI_BattleInfo.eUIState.Raid_Rank_Friend;    // 친구
                    this.m_CmdAllRank.Value[0] = (int)CpUI_BattleInfo.eUIState.Raid_Rank_Total;        // 전체
                    this.m_CmdMoveReward.Value[0] = (int)CpUI_BattleInfo.eUIState.Raid_Reward;    // 보상
                    this.m_CmdGetReward.Cmd = eCmd.ReceiveRaidReward;   // 보상받기
                    this.m_CmdEnter.Value[0] = (int)CpUI_PartyEx.eState.EnterRaid;    // 출전하러 가기
                    this.m_CmdEnter.Value[1] = (int)eParty.Raid;
                }
                break;

            // 킹덤 워
            case CpUI_BattleInfo.eUIState.Guild_Raid_Member:                // 길드 내부
            case CpUI_BattleInfo.eUIState.KingdomWar_Rank_Total:                // 전체 길드들 랭킹
            case CpUI_BattleInfo.eUIState.KingdomWar_Reward:                // 보상 상황
            case CpUI_BattleInfo.eUIState.KingdomWar_Help:                  // 도움말
                {
                    // The kingdom-war group uses Guild_Raid_Member as its first tab and
                    // eCmd.BA_Receive for receiving rewards.
                    this.m_CmdFriend.Value[0] = (int)CpUI_BattleInfo.eUIState.Guild_Raid_Member;   // 내 길드
                    this.m_CmdAllRank.Value[0] = (int)CpUI_BattleInfo.eUIState.KingdomWar_Rank_Total;     // 전체
                    this.m_CmdMoveReward.Value[0] = (int)CpUI_BattleInfo.eUIState.KingdomWar_Reward;     // 보상
                    this.m_CmdGetReward.Cmd = eCmd.BA_Receive;
                    // Only Value[1] of the enter command is reset here. Value[0] keeps whatever an
                    // earlier state wrote.
                    this.m_CmdEnter.Value[1] = 0;
                }
                break;
        }
    }

    /// <summary>
    /// Fills the fixed labels with localized text from KW.Get. The today-record caption depends on
    /// the family.
    /// </summary>
    public void UpdateKW()
    {
        Utility.SetTextWithFont(m_ulTextMyRank, KW.Get("STR_MESSAGE_19"));
        Utility.SetTextWithFont(m_ulTextRaidEnterCount, KW.Get("STR_CHALLENGETIMES"));
        Utility.SetTextWithFont(m_ulTextBtnRankingReward, KW.Get("STR_MESSAGE_44"));
        Utility.SetTextWithFont(m_ulTextBtnRankingFriend, KW.Get("STR_RANK_FRIEND"));
        Utility.SetTextWithFont(m_ulTextBtnRankingTotal, KW.Get("STR_RANK_ALL"));
        Utility.SetTextWithFont(m_ulTextBtnGetReward, KW.Get("HT_BATTLE_5_6"));
        Utility.SetTextWithFont(m_ulTextOldRank, KW.Get("STR_ED_PASSRECORD"));
        Utility.SetTextWithFont(m_ulTextBtnEnterReady, KW.Get("STR_MESSAGE_45"));
        Utility.SetTextWithFont(m_ulTextBestRecord, KW.Get("STR_BESTRECORD"));
        Utility.SetTextWithFont(m_ulRankUpdateInfo, KW.Get("STR_MESSAGE_20"));
        
        // Only the Raid and Real_Raid families set m_ulTextTodayRecord. Other states leave the
        // text from an earlier call.
        switch(m_UIState)
        {
            case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Raid_Reward:
                Utility.SetTextWithFont(m_ulTextTodayRecord, KW.Get("STR_TODAYRECORD"));
                break;

            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Real_Raid_Reward:
                Utility.SetTextWithFont(m_ulTextTodayRecord, KW.Get("STR_RAID_STAGE04"));
                break;
        }


    }

    public void UpdateUI_Alram()
    {
    }

    /// <summary>
    /// Redraws the window for m_UIState: button sprites first, then tab look, panel visibility and
    /// player info for the selected state, then the countdown text. Every state ends with
    /// ApplyTimeAndTimeText, including those with no case.
    /// </summary>
    public void UpdateUI()
    {
        // UpdateUI_Button may set the reward sprite here. UpdateUI_MyRaidInfo, called later in the
        // same pass, can set it again, and the later write wins.
        UpdateUI_Button(m_UIState);

        switch (m_UIState)
        {
            case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
            {
                // Stops the draggable panel's spring before the clip range and position are
                // restored. This returns the rank list to the offsets saved in Show.
                m_udpRank.DisableSpring();
                m_Panel_Rank_Other_Clipping.clipRange = m_InitRankPanelCenterPos;
                m_Panel_Rank_Other_Clipping.transform.localPosition = m_InitRankPanelPos;

                // The rank panel is not re-enabled in this case. UpdateUI_CpUIList turns it on and
                // loads its rows.
                m_Sprite_Tab_Menu_Rank_Friend.spriteName = m_strTapOn;
                m_Sprite_Tab_Menu_Rank_Total.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Reward.spriteName = m_strTapOff;

                // Depth 4 against 1 draws the selected tab above the other two.
                m_Sprite_Tab_Menu_Rank_Friend.depth = 4;
                m_Sprite_Tab_Menu_Rank_Total.depth = 1;
                m_Sprite_Tab_Menu_Rank_Reward.depth = 1;

                // Runs after the sprite swap so each tab's size matches its new sprite.
                m_Sprite_Tab_Menu_Rank_Friend.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Total.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Reward.MakePixelPerfect();


                UpdateUI_MyRaidInfo();
                
                m_ulTextBtnRankingFriend.color = m_ActiveColor;
                m_ulTextBtnRankingTotal.color = m_InActiveColor;
                m_ulTextBtnRankingReward.color = m_InActiveColor;

                // The reward panel is hidden and the personal panel shown. The enter button is
                // enabled for rank tabs.
                m_Panel_Reward_Clipping.gameObject.SetActive(false);
                m_Panel_Rank_Oneself.gameObject.SetActive(true);

                m_RaidEnterBtnObj.SetActive(true);
            }
            break;

            case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
            {
                m_udpRank.DisableSpring();
                m_Panel_Rank_Other_Clipping.clipRange = m_InitRankPanelCenterPos;
                m_Panel_Rank_Other_Clipping.transform.localPosition = m_InitRankPanelPos;

                m_Sprite_Tab_Menu_Rank_Friend.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Total.spriteName = m_strTapOn;
                m_Sprite_Tab_Menu_Rank_Reward.spriteName = m_strTapOff;

                m_Sprite_Tab_Menu_Rank_Friend.depth = 1;
                m_Sprite_Tab_Menu_Rank_Total.depth = 4;
                m_Sprite_Tab_Menu_Rank_Reward.depth = 1;

                                
                m_Sprite_Tab_Menu_Rank_Friend.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Total.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Reward.MakePixelPerfect();


                UpdateUI_MyRaidInfo();

                m_ulTextBtnRankingFriend.color = m_InActiveColor;
                m_ulTextBtnRankingTotal.color = m_ActiveColor;
                m_ulTextBtnRankingReward.color = m_InActiveColor;

                m_Panel_Reward_Clipping.gameObject.SetActive(false);
                m_Panel_Rank_Oneself.gameObject.SetActive(true);

                m_RaidEnterBtnObj.SetActive(true);
            }
            break;

            // The reward tab hides the rank list and shows the reward list. It leaves the personal
            // panel and enter button in whatever state the last tab left them.
            case CpUI_BattleInfo.eUIState.Raid_Reward:
            {
                m_Sprite_Tab_Menu_Rank_Friend.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Total.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Reward.spriteName = m_strTapOn;
                
                m_Sprite_Tab_Menu_Rank_Friend.depth = 1;
                m_Sprite_Tab_Menu_Rank_Total.depth = 1;
                m_Sprite_Tab_Menu_Rank_Reward.depth = 4;

                m_Sprite_Tab_Menu_Rank_Friend.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Total.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Reward.MakePixelPerfect();
                                


                m_ulTextBtnRankingFriend.color = m_InActiveColor;
                m_ulTextBtnRankingTotal.color = m_InActiveColor;
                m_ulTextBtnRankingReward.color = m_ActiveColor;

                // The rank panel is switched off here, and only UpdateUI_CpUIList turns it back
                // on.
                m_Panel_Rank_Other_Clipping.gameObject.SetActive(false);
                m_Panel_Reward_Clipping.gameObject.SetActive(true);

                // my 정보
                UpdateUI_MyRaidInfo();

                // 보상 상황
                UpdateUI_Raid_Reward();
            }
            break;

            // Kingdom-war cases swap tab sprites but do not change depths or label colors, so
            // those keep the values from the last raid-family redraw.
            case CpUI_BattleInfo.eUIState.Guild_Raid_Member:       // 길드 내부원
            {
                m_Sprite_Tab_Menu_Rank_Friend.spriteName = m_strTapOn;
                m_Sprite_Tab_Menu_Rank_Total.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Reward.spriteName = m_strTapOff;

                
                m_Sprite_Tab_Menu_Rank_Friend.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Total.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Reward.MakePixelPerfect();

                m_Panel_Reward_Clipping.gameObject.SetActive(false);
                m_Panel_Rank_Oneself.gameObject.SetActive(true);

                m_RaidEnterBtnObj.SetActive(true);

                UpdateUI_MyKingdomWarInfo();
                UpdateUI_MyRaidInfo(); // ui 컨트롤
            }
            break;

            case CpUI_BattleInfo.eUIState.KingdomWar_Rank_Total:   // 길드 랭킹
            {
                m_Sprite_Tab_Menu_Rank_Friend.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Total.spriteName = m_strTapOn;
                m_Sprite_Tab_Menu_Rank_Reward.spriteName = m_strTapOff;


                m_Sprite_Tab_Menu_Rank_Friend.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Total.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Reward.MakePixelPerfect();

                m_Panel_Reward_Clipping.gameObject.SetActive(false);
                m_Panel_Rank_Oneself.gameObject.SetActive(true);

                m_RaidEnterBtnObj.SetActive(true);
                
                UpdateUI_MyKingdomWarInfo();
            }
            break;

            // Only the reward list stays visible: the rank panel, personal panel and enter button
            // are all hidden.
            case CpUI_BattleInfo.eUIState.KingdomWar_Reward:       // 국가전 보상 상황
            {
                m_Sprite_Tab_Menu_Rank_Friend.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Total.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Reward.spriteName = m_strTapOn;


                m_Sprite_Tab_Menu_Rank_Friend.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Total.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Reward.MakePixelPerfect();



                m_Panel_Rank_Other_Clipping.gameObject.SetActive(false);
                m_Panel_Rank_Oneself.gameObject.SetActive(false);
                m_Panel_Reward_Clipping.gameObject.SetActive(true);

                m_RaidEnterBtnObj.SetActive(false);

                UpdateUI_KingdomWar_Reward();
            }
            break;

            // The help tab marks no tab as selected and hides all three panels and the enter
            // button.
            case CpUI_BattleInfo.eUIState.KingdomWar_Help:         // 길드 도움말
            {
                m_Sprite_Tab_Menu_Rank_Friend.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Total.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Reward.spriteName = m_strTapOff;



                m_Sprite_Tab_Menu_Rank_Friend.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Total.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Reward.MakePixelPerfect();

                m_Panel_Rank_Other_Clipping.gameObject.SetActive(false);
                m_Panel_Rank_Oneself.gameObject.SetActive(false);
                m_Panel_Reward_Clipping.gameObject.SetActive(false);

                m_RaidEnterBtnObj.SetActive(false);
            }
            break;

            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
            {
                m_udpRank.DisableSpring();
                m_Panel_Rank_Other_Clipping.clipRange = m_InitRankPanelCenterPos;
                m_Panel_Rank_Other_Clipping.transform.localPosition = m_InitRankPanelPos;

                m_Sprite_Tab_Menu_Rank_Friend.spriteName = m_strTapOn;
                m_Sprite_Tab_Menu_Rank_Total.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Reward.spriteName = m_strTapOff;

                m_Sprite_Tab_Menu_Rank_Friend.depth = 4;
                m_Sprite_Tab_Menu_Rank_Total.depth = 1;
                m_Sprite_Tab_Menu_Rank_Reward.depth = 1;
                
                m_Sprite_Tab_Menu_Rank_Friend.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Total.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Reward.MakePixelPerfect();


                UpdateUI_MyRaidInfo();

                m_ulTextBtnRankingFriend.color = m_ActiveColor;
                m_ulTextBtnRankingTotal.color = m_InActiveColor;
                m_ulTextBtnRankingReward.color = m_InActiveColor;

                m_Panel_Reward_Clipping.gameObject.SetActive(false);
                m_Panel_Rank_Oneself.gameObject.SetActive(true);

                m_RaidEnterBtnObj.SetActive(true);
            }
            break;

            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
            {
                m_udpRank.DisableSpring();
                m_Panel_Rank_Other_Clipping.clipRange = m_InitRankPanelCenterPos;
                m_Panel_Rank_Other_Clipping.transform.localPosition = m_InitRankPanelPos;

                m_Sprite_Tab_Menu_Rank_Friend.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Total.spriteName = m_strTapOn;
                m_Sprite_Tab_Menu_Rank_Reward.spriteName = m_strTapOff;

                m_Sprite_Tab_Menu_Rank_Friend.depth = 1;
                m_Sprite_Tab_Menu_Rank_Total.depth = 4;
                m_Sprite_Tab_Menu_Rank_Reward.depth = 1;


                m_Sprite_Tab_Menu_Rank_Friend.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Total.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Reward.MakePixelPerfect();

                UpdateUI_MyRaidInfo();

                m_ulTextBtnRankingFriend.color = m_InActiveColor;
                m_ulTextBtnRankingTotal.color = m_ActiveColor;
                m_ulTextBtnRankingReward.color = m_InActiveColor;

                m_Panel_Reward_Clipping.gameObject.SetActive(false);
                m_Panel_Rank_Oneself.gameObject.SetActive(true);

                m_RaidEnterBtnObj.SetActive(true);
            }
            break;

            case CpUI_BattleInfo.eUIState.Real_Raid_Reward:
            {
                m_Sprite_Tab_Menu_Rank_Friend.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Total.spriteName = m_strTapOff;
                m_Sprite_Tab_Menu_Rank_Reward.spriteName = m_strTapOn;

                m_Sprite_Tab_Menu_Rank_Friend.depth = 1;
                m_Sprite_Tab_Menu_Rank_Total.depth = 1;
                m_Sprite_Tab_Menu_Rank_Reward.depth = 4;

                m_Sprite_Tab_Menu_Rank_Friend.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Total.MakePixelPerfect();
                m_Sprite_Tab_Menu_Rank_Reward.MakePixelPerfect();



                m_ulTextBtnRankingFriend.color = m_InActiveColor;
                m_ulTextBtnRankingTotal.color = m_InActiveColor;
                m_ulTextBtnRankingReward.color = m_ActiveColor;

                m_Panel_Rank_Other_Clipping.gameObject.SetActive(false);
                m_Panel_Reward_Clipping.gameObject.SetActive(true);

                // my 정보
                UpdateUI_MyRaidInfo();

                // 보상 상황
                UpdateUI_Raid_Reward();
            }
            break;

            default:
                break;
        }

        // Called for every state, including KingdomWar and unmatched ones, which use its daily
        // default branch.
        ApplyTimeAndTimeText();
    }

    /// <summary>
    /// Row callback for the rank list. It sends each row to the raid or kingdom-war slot filler for
    /// the current state. Reward and unmatched states draw nothing.
    /// </summary>
    public void UpdateUI_Slot(int nListIdx, int nDataIdx)
    {
        switch (m_UIState)
        {
            // Friend and total tabs of both raid families read the same BattleInfo.RaidRankList.
            case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
                UpdateUI_Slot_Raid(nListIdx, nDataIdx);
                break;

            case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
                UpdateUI_Slot_Raid(nListIdx, nDataIdx);
                break;

            case CpUI_BattleInfo.eUIState.Guild_Raid_Member:
                UpdateUI_Slot_KingdomWar_Friend(nListIdx, nDataIdx);
                break;

            case CpUI_BattleInfo.eUIState.KingdomWar_Rank_Total:
                UpdateUI_Slot_KingdomWar_Total(nListIdx, nDataIdx);
                break;
        }
    }

    /// <summary>
    /// Row callback for the reward list. It picks the reward table from the family of m_UIState.
    /// Rank states draw nothing.
    /// </summary>
    public void UpdateUI_Slot_Reward(int nListIdx, int nDataIdx)
    {
        switch (m_UIState)
        {
            case CpUI_BattleInfo.eUIState.Real_Raid_Reward:
                UpdateUI_Slot_RealRaidReward(nListIdx, nDataIdx);
                break;
            case CpUI_BattleInfo.eUIState.Raid_Reward:
                UpdateUI_Slot_RaidReward(nListIdx, nDataIdx);
                break;
            case CpUI_BattleInfo.eUIState.KingdomWar_Reward:
                UpdateUI_Slot_KingdomWarReward(nListIdx, nDataIdx);
                break;
        }
    }

    /// <summary>
    /// Fills one reward row from the real-raid reward table. Rows outside 0..7 are logged and
    /// skipped. Data indexes outside 0..14 hide the row.
    /// </summary>
    public void UpdateUI_Slot_RealRaidReward(int nListIdx, int nDataIdx)
    {
        // nListIdx indexes both the row array and the three slot arrays, which share the length of
        // eight.
        if (nListIdx < 0 || nListIdx >= m_aItem_Reward.Length)
        {
            CpDebug.Log(nDataIdx);
            return;
        }

        // reward list index값은 0부터 시작하므로 +1 해준다.
        if (nDataIdx < 0 || nDataIdx >= 15)
        {
            m_aItem_Reward[nListIdx].gameObject.SetActive(false);
            return;
        }

        // Table keys start at 1, so data index 0 reads tier 1 and index 14 reads tier 15, matching
        // the count of 15 set by UpdateUI_Raid_Reward.
        CRealRaidRewData rewdata = RealRaidRewTbl.GetData(nDataIdx + 1);

        // 보상 랭킹
        m_aItem_Reward[nListIdx].UpdateUI(rewdata, nListIdx);

        // slot first
        CItem item = new CItem();
        // The three slots are filled in order. The first reward code not found in ItemTbl ends the
        // method, so later slots of this row keep what they showed before.
        item.m_Tbl = ItemTbl.GetData(rewdata.aReward[0].Code);
        if (null == item.m_Tbl)
            return;

        // The item and its nValue amount go to the row's first slot. The same CItem is reused for
        // the second and third slots.
        m_aItem_Reward_Slot_First[nListIdx].UpdateMsgData(item, rewdata.aReward[0].nValue);

        // slot second
        item.m_Tbl = ItemTbl.GetData(rewdata.aReward[1].Code);
        if (null == item.m_Tbl)
            return;

        m_aItem_Reward_Slot_Second[nListIdx].UpdateMsgData(item, rewdata.aReward[1].nValue);

        // slot third
        item.m_Tbl = ItemTbl.GetData(rewdata.aReward[2].Code);
        if (null == item.m_Tbl)
            return;

        m_aItem_Reward_Slot_Third[nListIdx].UpdateMsgData(item, rewdata.aReward[2].nValue);
    }

    /// <summary>
    /// Same steps as UpdateUI_Slot_RealRaidReward, but reads RaidRewTbl for the Raid_Reward tab.
    /// </summary>
    public void UpdateUI_Slot_RaidReward(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aItem_Reward.Length)
        {
            CpDebug.Log(nDataIdx);
            return;
        }

        // reward list index값은 0부터 시작하므로 +1 해준다.
        if (nDataIdx < 0 || nDataIdx >= 15)
        {
            m_aItem_Reward[nListIdx].gameObject.SetActive(false);
            return;
        }

        CRaidRewData rewdata = RaidRewTbl.GetData(nDataIdx + 1);

        // 보상 랭킹
        m_aItem_Reward[nListIdx].UpdateUI(rewdata, nListIdx);

        // slot first
        CItem item = new CItem();
        item.m_Tbl = ItemTbl.GetData(rewdata.aReward[0].Code);
        if (null == item.m_Tbl)
            return;

        m_aItem_Reward_Slot_First[nListIdx].UpdateMsgData(item, rewdata.aReward[0].nValue);

        // slot second
        item.m_Tbl = ItemTbl.GetData(rewdata.aReward[1].Code);
        if (null == item.m_Tbl)
            return;

        m_aItem_Reward_Slot_Second[nListIdx].UpdateMsgData(item, rewdata.aReward[1].nValue);

        // slot third
        item.m_Tbl = ItemTbl.GetData(rewdata.aReward[2].Code);
        if (null == item.m_Tbl)
            return;

        m_aItem_Reward_Slot_Third[nListIdx].UpdateMsgData(item, rewdata.aReward[2].nValue);
    }

    /// <summary>
    /// Reads kingdom-war tier nDataIdx + 1, so the first row is tier 1. The row index is used as it
    /// comes from the list.
    /// </summary>
    public void UpdateUI_Slot_KingdomWarReward(int nListIdx, int nDataIdx)
    {
        // The tier's row shows itself, or hides when the table has no tier of that key.
        m_aItem_Reward[nListIdx].UpdateUI(KwRewTbl.GetData(nDataIdx + 1));
    }

    // Raid
    public void UpdateUI_Slot_Raid(int nListIdx, int nDataIdx)
    {
        // Rows outside the eight-row array are ignored without logging.
        if (nListIdx < 0 || nListIdx >= m_aItem_Rank_List.Length)
            return;

        // Rows past the end of RaidRankList are hidden, so a list shorter than eight leaves the
        // extra rows blank.
        if (nDataIdx < 0 || nDataIdx >= BattleInfo.RaidRankList.Count)
        {
            m_aItem_Rank_List[nListIdx].gameObject.SetActive(false);
            return;
        }

        RAID_RANK_DATA data = BattleInfo.RaidRankList[nDataIdx];

        // The leader's table entry is looked up by wIdx and passed with the rank data and row
        // index to the row's UpdateUI.
        CUnitData tblData = UnitTbl.GetData(data.LeaderUnitData.wIdx);

        // 보상 랭킹
        m_aItem_Rank_List[nListIdx].UpdateUI(data, nListIdx, tblData);
    }

    // 길드 미션 멤버
    public void UpdateUI_Slot_KingdomWar_Friend(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aItem_Rank_List.Length)
        {
            CpDebug.Log(nDataIdx);
            return;
        }

        // A null member list returns before any row change, so rows keep their previous content.
        if ( null == BattleInfo.KingdomWar_Friend_RankList )
        {
            return;
        }

        if ( nDataIdx < 0 || nDataIdx >=  BattleInfo.KingdomWar_Friend_RankList.Count )
        {
            m_aItem_Rank_List[nListIdx].gameObject.SetActive(false);
            return;
        }

        // Rows may have been hidden by an earlier, shorter list, so a row with data is switched
        // back on before it is filled.
        m_aItem_Rank_List[nListIdx].gameObject.SetActive(true);
        KINGDOM_WAR_RANK_DATA data = BattleInfo.KingdomWar_Friend_RankList[nDataIdx];

        CUnitData tblData = UnitTbl.GetData(data.LeaderUnitData.wIdx);

        // 보상 랭킹
        m_aItem_Rank_List[nListIdx].UpdateUI(data, nListIdx, tblData);
    }

    // 국가전 랭킹
    public void UpdateUI_Slot_KingdomWar_Total(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aItem_Rank_List.Length)
        {
            CpDebug.Log(nDataIdx);
            return;
        }

        if (nDataIdx < 0 || nDataIdx >= BattleInfo.KingdomWar_Total_RankList.Count)
        {
            m_aItem_Rank_List[nListIdx].gameObject.SetActive(false);
            return;
        }

        m_aItem_Rank_List[nListIdx].gameObject.SetActive(true);
        KINGDOM_WAR_RANK_DATA data = BattleInfo.KingdomWar_Total_RankList[nDataIdx];

        CUnitData tblData = UnitTbl.GetData(data.LeaderUnitData.wIdx);

        // 보상 랭킹
        m_aItem_Rank_List[nListIdx].UpdateUI(data, nListIdx, tblData);
    }

    // 길드 미션 내부 랭킹
    public void UpdateUI_KingdomWar_Friend()
    {
        // Sets the rank list length to the guild member count and refreshes every visible row
        // through UpdateUI_Slot.
        m_This.m_Panel_Rank_Other_Clipping.gameObject.SetActive(true);
        m_This.m_CpUIList_Rank_List.m_nItemCnt = BattleInfo.KingdomWar_Friend_RankList.Count;
        m_This.m_CpUIList_Rank_List.Reposition();
        m_This.m_CpUIList_Rank_List.UpdateListAll();
    }

    // 국가전 랭킹리스트
    public void UpdateUI_KingdomWar_Total()
    {
        m_This.m_Panel_Rank_Other_Clipping.gameObject.SetActive(true);

        m_This.m_CpUIList_Rank_List.m_nItemCnt = BattleInfo.KingdomWar_Total_RankList.Count;
        m_This.m_CpUIList_Rank_List.Reposition();
        m_This.m_CpUIList_Rank_List.UpdateListAll();
    }

    // 길드 미션 보상 리스트
    public void UpdateUI_KingdomWar_Reward()
    {
        // The kingdom-war reward list always reports 15 tiers. Its rows call
        // UpdateUI_Slot_KingdomWarReward with data indexes 0 to 14.
        m_CpUIList_Reward.m_nItemCnt = 15;
        m_CpUIList_Reward.Reposition();
         m_CpUIList_Reward.UpdateListAll();
    }

    // 레이드 보상 리스트
    public void UpdateUI_Raid_Reward()
    {
        m_CpUIList_Reward.m_nItemCnt = 15;
        m_CpUIList_Reward.Reposition();
        m_CpUIList_Reward.UpdateListAll();
    }

    // 유니온 미션 내 정보 업데이트
    public void UpdateUI_MyRaidInfo()
    {
        // Fills the personal panel. Guild_Raid_Member uses the player's guild record. Every other
        // state uses the User.aRaid entry of the current family.
        switch (m_UIState)
        {
            case CpUI_BattleInfo.eUIState.Guild_Raid_Member:
            {
                GUILD_MEMBER_DATA data = Guild.GetMyGuildInfo();
                if (data == null)
                    return;

                // The entry limit starts at 2 and grows by the GuildRaid VIP count when that
                // benefit applies. For example, a VIP count of 1 gives a label formatted with
                // byRaidCnt and 3. The sum is a byte, so it wraps above 255.
                byte byEnter_Add = 2;
                if (User.IsVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_GuildRaid) == true)
                {
                    byEnter_Add += (byte)User.GetVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_GuildRaid);
                }

                // Only the entry count and today's score are set for guild members. The rank
                // labels keep earlier text.
                Utility.SetTextWithFont(m_This.m_Label_MyInfo_Raid_Enter_Count, string.Format(KW.Get("STR_MESSAGE_23"), data.byRaidCnt, byEnter_Add));
                Utility.SetTextWithFont(m_This.m_Label_MyInfo_Today_Score, string.Format(KW.Get("STR_MESSAGE_24"), data.nRaidPoint));
                break;
            }

            default:
            {
                // If any of the three core labels is missing, an error box opens and nothing else
                // in the panel is updated.
                if (m_Label_MyInfo_Rank == null 
                    || m_Label_MyInfo_Today_Score == null
                    || m_Label_MyInfo_Raid_Enter_Count == null)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, " [Error]- CppUI_BattleInfo::UpdateUI_MyInfo() ", "default",
                        eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default");
                    return;
                }


                // Sets the previous-rank labels and reward button before the rest of the panel.
                UpdateUI_MyRaidRewardInfo();
                
                byte byAdd = 2;
                if (User.IsVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_Raid) == true)
                {
                    byAdd += (byte)User.GetVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_Raid);
                }

                // Both entry-count labels are shown first. The Real_Raid branch below hides them
                // again.
                m_Label_MyInfo_Raid_Enter_Count.gameObject.SetActive(true);
                m_ulTextRaidEnterCount.gameObject.SetActive(true);

                // Chooses which User.aRaid entry to read and where the enter-button text sits: x
                // 35 with the mark shown for Raid, x 5 with the mark hidden for Real_Raid.
                switch (m_UIState)
                {
                    case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
                    case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
                    case CpUI_BattleInfo.eUIState.Raid_Reward:
                        m_nRaidType = (int)eRaidType.GuildRaid;
                        m_ulTextBtnEnterReady.transform.localPosition = new Vector3(35f, 1f, -1f);
                        m_Sprite_Raid_Enter_Mark_Btn.gameObject.SetActive(true);
                        break;

                    case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
                    case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
                    case CpUI_BattleInfo.eUIState.Real_Raid_Reward:
                        m_nRaidType = (int)eRaidType.RaidRaid;
                        m_ulTextBtnEnterReady.transform.localPosition = new Vector3(5f, 1f, -1f);
                        m_Sprite_Raid_Enter_Mark_Btn.gameObject.SetActive(false);
                        m_Label_MyInfo_Raid_Enter_Count.gameObject.SetActive(false);
                        m_ulTextRaidEnterCount.gameObject.SetActive(false);
                        break;
                }

                // Stays -1 only if no Raid or Real_Raid state has been handled on this instance
                // yet. In that case the User.aRaid labels are skipped.
                if (m_nRaidType != -1)
                {
                    // "n0" adds group separators for the current culture. For example, 12345
                    // prints as 12,345 with an en-US culture.
                    Utility.SetTextWithFont(m_This.m_Label_MyInfo_Rank, string.Format("{0}", User.aRaid[m_nRaidType].nRanking.ToString("n0")));
                    Utility.SetTextWithFont(m_This.m_Label_MyInfo_Today_Score, string.Format(KW.Get("STR_MESSAGE_24"), User.aRaid[m_nRaidType].nScore));
                    
                    Utility.SetTextWithFont(m_This.m_Label_MyInfo_Raid_Enter_Count, string.Format(KW.Get("STR_MESSAGE_23"), User.data.byRaidCnt, byAdd));
                    // Percentages are wrapped in text such as " ( 7%)" for a byPercent of 7.
                    Utility.SetTextWithFont(m_This.m_Label_MyInfo_Today_Rank_Percent, string.Format(" ( {0}%)", User.aRaid[m_nRaidType].byPercent.ToString()));
                    
                    Utility.SetTextWithFont(m_This.m_Label_OldRank, User.aRaid[m_nRaidType].nOldRanking.ToString());
                    Utility.SetTextWithFont(m_This.m_Label_OldRankPercent, string.Format(" ({0}%)", User.aRaid[m_nRaidType].byOldPercent.ToString()));
                }
                
                // Places the previous-rank percent label relative to the rank label, with a
                // spacing of 10f, after both texts are set.
                CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_Label_OldRank, m_Label_OldRankPercent, 10f);

                Vector3 pos;
                // The mark sprite's x is minus half the enter text's scaled width. For example,
                // relativeSize.x 4 at scale 30 gives -60.
                pos.x = (float)(m_ulTextBtnEnterReady.relativeSize.x * m_ulTextBtnEnterReady.transform.localScale.x * -0.5);
                pos.y = 2f;
                pos.z = -5f;
                m_Sprite_Raid_Enter_Mark_Btn.transform.localPosition = pos;

                // On the player's first raid entry, Party runs its first-entry UI step for the
                // raid party.
                if ( Party.Check_FirstEnter( eParty.Raid ) )
                    Party.ProcFirstUIParty(eParty.Raid);


                // Real raid shows the icon of the unit at User.data.m_nLeaderUnitSerial. The other
                // states show the current raid party leader, and skip the icon when there is none.
                switch (m_UIState)
                {
                    case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
                    case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
                    case CpUI_BattleInfo.eUIState.Real_Raid_Reward:
                        CUnitInfo leaderUnit = User.GetUnit(User.data.m_nLeaderUnitSerial);
                        m_MyInfo_UnitIcon.UpdateUI_Icon(leaderUnit.tbl.IconCode, leaderUnit.data.byUpgrade);
                        break;

                    default:
                        {
                            CUnitInfo leader = User.GetCurPartyLeader(eParty.Raid);
                            if (leader != null)
                            {
                                m_MyInfo_UnitIcon.UpdateUI_Icon(leader.tbl.IconCode, leader.data.byUpgrade);
                            }
                        }
                        break;
                }
            } break;
        }
    }

    /// <summary>
    /// Static. It reaches the window through m_This, so it may run only while a window is open. It
    /// sets the previous-rank labels and the reward button for the Raid and Real_Raid families.
    /// </summary>
    public static void UpdateUI_MyRaidRewardInfo()
    {
        // Real raid reads the RaidRaid entry of User.aRaid and raid reads the GuildRaid entry.
        // Other states write nothing.
        switch (m_UIState)
        {
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Real_Raid_Reward:
                Utility.SetTextWithFont(m_This.m_Label_OldRank, User.aRaid[(int)eRaidType.RaidRaid].nOldRanking.ToString());
                Utility.SetTextWithFont(m_This.m_Label_OldRankPercent, string.Format(" ({0}%)", User.aRaid[(int)eRaidType.RaidRaid].byOldPercent.ToString()));
                break;

            case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Raid_Reward:
                Utility.SetTextWithFont(m_This.m_Label_OldRank, User.aRaid[(int)eRaidType.GuildRaid].nOldRanking.ToString());
                Utility.SetTextWithFont(m_This.m_Label_OldRankPercent, string.Format(" ({0}%)", User.aRaid[(int)eRaidType.GuildRaid].byOldPercent.ToString()));
                break;
                
        }

        
        
        // Same lock as UpdateUI_Button, except that for real raid it applies only on Mondays. For
        // example, Monday 00:10 locks the button, while Tuesday 00:10 goes on to the reward-state
        // check.
        switch ( m_UIState )
        {
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Real_Raid_Reward:

                DateTime time = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);
                if (time.DayOfWeek == DayOfWeek.Monday && time.Hour == 0 && time.Minute < 30)
                {
                    m_This.m_Sprite_Reward_Button.spriteName = "Btn_RN05";
                }
                else
                {
                    if (User.aRaid[(int)eRaidType.RaidRaid].byRewardState == (byte)eRaid_Reward_State.On)
                        m_This.m_Sprite_Reward_Button.spriteName = "Btn_RN02";
                    else
                        m_This.m_Sprite_Reward_Button.spriteName = "Btn_RN05";
                }
                break;


            case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Raid_Reward:
                {
                    DateTime time1 = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);
                    if (time1.Hour == 0 && time1.Minute < 30)
                    {
                        m_This.m_Sprite_Reward_Button.spriteName = "Btn_RN05";
                    }
                    else
                    {
                        if (User.aRaid[(int)eRaidType.GuildRaid].byRewardState == (byte)eRaid_Reward_State.On)
                            m_This.m_Sprite_Reward_Button.spriteName = "Btn_RN02";
                        else
                            m_This.m_Sprite_Reward_Button.spriteName = "Btn_RN05";
                    }
                }
                break;

        }
    }

    public void UpdateUI_MyKingdomWarInfo()
    {
    }
    #region [ ####### 시간 관련 ####### ]
    /// <summary>
    /// Writes the time left until the next reward reset into m_Label_Ranked_Remain_Time. Real raid
    /// counts to the coming Monday 00:00 on the offset clock. Every other state counts to the next
    /// midnight.
    /// </summary>
    public static void ApplyTimeAndTimeText()
    {
        switch (m_UIState)
        {
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Real_Raid_Reward:
                // Both values start at the same instant. Only RewardTime is moved to the reset
                // moment.
                DateTime NowTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);
                DateTime RewardTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);

                // AddDays(7 - DayOfWeek) lands on Sunday; a Sunday stays as it is. The next steps
                // then roll it to Monday 00:00. For example, Wednesday (3) 14:20:10 plus 4 days is
                // Sunday 14:20:10.
                if(RewardTime.DayOfWeek != DayOfWeek.Sunday)
                {
                    RewardTime = RewardTime.AddDays(7 - 
                        (int)RewardTime.DayOfWeek);
                }

                // AddHours(24 - Hour), then subtracting the minutes and seconds, moves to the
                // following midnight. Sunday 14:20:10 becomes Monday 00:20:10, then 00:00:10, then
                // 00:00:00.
                RewardTime = RewardTime.AddHours(24 - RewardTime.Hour);
                RewardTime = RewardTime.AddMinutes(-RewardTime.Minute);
                RewardTime = RewardTime.AddSeconds(-RewardTime.Second);

                // From Wednesday 14:20:10 the span is 4 days 9 hours 39 minutes 50 seconds.
                TimeSpan span = RewardTime - NowTime;

                if (CpUI_BattleInfo.m_This != null)
                {
                    // With one day or more the days-hours-minutes text is used (4, 9, 39 in the
                    // example). Otherwise only hours and minutes are shown, so Sunday 22:15:00
                    // shows 1 and 45.
                    if (span.Days > 0)
                    {
                        Utility.SetTextWithFont(CpUI_BattleInfo.m_This.m_Label_Ranked_Remain_Time,
                            string.Format(KW.Get("STR_REAL_RAID_TIME_00"), span.Days, span.Hours, span.Minutes));
                    }
                    else
                    {
                        Utility.SetTextWithFont( CpUI_BattleInfo.m_This.m_Label_Ranked_Remain_Time,
                            string.Format(KW.Get("STR_RANKENDTIME"), span.Hours, span.Minutes 
                            ));
                    }
                }

                break;

            case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Raid_Reward:
            // The Raid family and all other states, including kingdom war and CNT, count down to
            // the next midnight.
            default:
                DateTime NowTime1 = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);
                DateTime RewardTime1 = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);

                // For example, 23:10:05 becomes 00:10:05 the next day, then 00:00:05, then
                // 00:00:00, leaving 49 minutes 55 seconds. The label gets 0 and 49.
                RewardTime1 = RewardTime1.AddHours(24 - RewardTime1.Hour);
                RewardTime1 = RewardTime1.AddMinutes(-RewardTime1.Minute);
                RewardTime1 = RewardTime1.AddSeconds(-RewardTime1.Second);


                TimeSpan span1 = RewardTime1 - NowTime1;

                if (CpUI_BattleInfo.m_This != null)
                {
                    Utility.SetTextWithFont(CpUI_BattleInfo.m_This.m_Label_Ranked_Remain_Time,
                        string.Format(KW.Get("STR_RANKENDTIME"), span1.Hours, span1.Minutes));
                }
                break;

        }
    }
    #endregion

    // - panel 초기위치 정보 -
    public Vector3 m_InitRankPanelPos;
    /// <summary>
    /// Baselines captured once in Show after layout, and restored by UpdateUI for every rank tab of
    /// the raid families.
    /// </summary>
    public Vector4 m_InitRankPanelCenterPos;

    /// <summary>
    /// Draggable panel of the rank list. Its spring is disabled before the saved clip range and
    /// position are restored.
    /// </summary>
    public UIDraggablePanel m_udpRank;
}
