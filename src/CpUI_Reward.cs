/*
 * Builds and runs the end-of-battle result screen for stage wins and losses, arena, guild war,
 * endless dungeon, guild raid, hall of heroes and real-time raid results. One prefab instance is
 * kept in the static m_This. Begin creates it on first use, stores the result kind in m_Type,
 * localizes the labels, and then UpdateUI sends control to a per-kind method. Those methods read
 * static game state from RewardSys, Stage, User and Guild to choose panels, place buttons, point
 * touch-screen commands at a destination, queue tweened count-ups and play sounds. UpdateUI then
 * finishes with Set_RewardIcon, which lays out up to six reward slots. On a loss, CheckDefeatGuide
 * picks guide hints into static counters, and UpdateUI_DefeatGuide reads them back. End fades and
 * destroys the instance and resets the statics, and Update calls it when m_Type is End.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Component on the root of the Reward prefab. Begin finds it with GetComponent right after
/// instantiating the prefab, and most methods use the inspector-wired references below without null
/// checks, so the prefab must supply them.
/// </summary>
public class CpUI_Reward : MonoBehaviour
{
    /// <summary>
    /// NGUI colour-tag prefix plus an up-arrow glyph. UpdateUI_BattleArena_Win puts it next to the
    /// number of places gained in arena rank.
    /// </summary>
    const string m_strUpArrow = "[76EC00]▲";
    /// <summary>
    /// Colour-tagged right-arrow glyph, placed between the old and new arena rank labels when the
    /// rank improved.
    /// </summary>
    const string m_strRightArrow = "[FABA00]▶";

    /// <summary>
    /// Cached Reward prefab, shared by every Begin call. LoadRes fills it lazily, and ReleaseRes
    /// only clears the reference, so the next Begin loads it again.
    /// </summary>
    static GameObject m_Res = null;

    // 리소스
    public UISprite[] m_usFlag = new UISprite[3];

    /// <summary>
    /// Background frames and line that UpdateUI_Win_LayOut moves and stretches vertically, so
    /// Normal stages get a taller frame than labyrinth, raid and similar stages.
    /// </summary>
    public UISprite m_usBgFrame_0 = null;
    public UISprite m_usBgFrame_1 = null;
    public UISprite m_usBgLine = null;

    /// <summary>
    /// Root of the win panel. Begin hides it on creation, UpdateUI_Win_VictoryEffect shows it, and
    /// UpdateUI_Lose hides it again. Many delayed tweens use it as the parent they activate
    /// children under.
    /// </summary>
    public GameObject m_Win_Root = null;
    /// <summary>
    /// Clear-rank stars. UpdateUI_Win_VictoryEffect turns them on cumulatively, so rank 2 shows the
    /// first two.
    /// </summary>
    public GameObject m_Win_Rank_1 = null;
    public GameObject m_Win_Rank_2 = null;
    public GameObject m_Win_Rank_3 = null;

    public GameObject m_goReward = null;
    /// <summary>
    /// Exit buttons for the arena-style win panel: index 0 is used by the battle arena and hall of
    /// heroes wins, index 1 by the guild war win.
    /// </summary>
    public GameObject[] m_goExit = new GameObject[2];
    /// <summary>
    /// Exit buttons for the arena-style lose panel: index 0 for battle arena, hall of heroes and
    /// real-time raid losses, index 1 for the guild war loss.
    /// </summary>
    public GameObject[] m_goLoseExit = new GameObject[2];
    public GameObject m_goRewardExp = null;

    public UILabel m_ulWin_Lobby = null;
    public UILabel m_ulWin_SelectArea = null;
    public UILabel m_ulWin_Retry = null;
    public UILabel m_ulWin_NextStage = null;

    public UILabel m_ulWin_ToLabyrinth = null;

    public UILabel m_ulWin_BattleList = null;

    public UILabel m_ulWin_DefenseDungeon = null;

    public UILabel m_Win_Exp = null;

    /// <summary>
    /// Value labels and icons indexed by position in m_aRewardInfo. That list holds at most gold,
    /// GP and hero coin, so three entries are enough.
    /// </summary>
    public UILabel[] m_ulRewardValue = new UILabel[3];
    public UISprite[] m_usRewardIcon = new UISprite[3];

    public GameObject m_goRewardInfo = null;
    /// <summary>
    /// Local position used by SetPos_RewardGold for the gold info block on Normal stages.
    /// </summary>
    Vector3 m_vIconNewCenterPos = new Vector3(235.0f, -110.0f, 0.0f);
    Vector3 m_vIconNewCenterLeft = new Vector3(75.0f, -110.0f, 0.0f);
    Vector3 m_vIconNewCenterRight = new Vector3(395.0f, -110.0f, 0.0f);

    // 아이템/유닛 보상
    static RewardSys.eType m_Type = RewardSys.eType.CNT;
    /// <summary>
    /// Step counter for the closing sequence: -1 when no screen is open, 0 after Begin. Update_End
    /// reads it when m_Type is End.
    /// </summary>
    static int m_nStep = -1;

    static Vector3 m_vLeft = new Vector3(295.5f, -230.0f, 0.0f);
    static Vector3 m_vRight = new Vector3(418.0f, -230.0f, 0.0f);

    static Vector3 m_vCenter_Left = new Vector3(250.0f, -150.0f, 0.0f);
    static Vector3 m_vCenter_Mid = new Vector3(350.0f, -150.0f, 0.0f);
    static Vector3 m_vCenter_Right = new Vector3(450.0f, -150.0f, 0.0f);

    // 패배 가이드
    public GameObject m_goLose_Root = null;
    public GameObject m_goLose_Bg = null;
    public GameObject m_goLose_Btn = null;
    public GameObject m_goLose_Ok = null;
    public GameObject m_goLoseTitle = null;
    public GameObject[] m_goNavi_Btn;
    /// <summary>
    /// Guide candidates written by CheckDefeatGuide in priority order. Slot 0 is the main guide and
    /// slot 1 the secondary one, and at most six are written. UpdateUI_DefeatGuide writes
    /// eDefeat.Cnt into slot 1 to mean no secondary button.
    /// </summary>
    int[] m_nDefeatState = new int[8];
    /// <summary>
    /// Guide buttons: 0 shows the main guide, 1 the secondary guide, and 2 the reward variant that
    /// replaces button 1 once m_bReceiveReward is set.
    /// </summary>
    public CpUI_DefeatGuide[] m_goBtn = new CpUI_DefeatGuide[3];
    public UILabel[] m_ulBtnName = new UILabel[3];

    public UILabel m_ulLose_Lobby = null;
    public UILabel m_ulLose_SelectArea = null;
    public UILabel m_ulLose_Retry = null;

    public UILabel m_ulLose_BattleList = null;
    public UILabel m_ulLose_Continue = null;

    public UILabel m_ulLose_DefenseDungeon = null;

    public enum eBtn
    {
        eDefeatOne = 0,
        eDefeatTwo,
        eDefeatThree,
        Cnt,
    }

    /// <summary>
    /// Counts gathered by CheckDefeatGuide and read back by UpdateUI_DefeatGuide as the numbers
    /// shown on the guide buttons. They are static, so they keep their values between those two
    /// calls even if the instance changes.
    /// </summary>
    static int m_nParty = 0;
    static int m_nNotParty = 0;
    static int m_nItem = 0;
    static int m_nNewItem = 0;
    static int m_nSkillCount = 0;
    static int m_nQuestReward = 0;

    static bool m_bItemCheck = false;
    static bool m_bUnitEquipCheck = false;

    /// <summary>
    /// Read by UpdateUI_DefeatGuide. When true, the guide shows the reward button (index 2) instead
    /// of the secondary button and moves button 0 aside.
    /// </summary>
    public static bool m_bReceiveReward = false;

    /// <summary>
    /// The one live result screen, or null. End clears it at once even though the GameObject is
    /// destroyed 0.4 s later, so a Begin during that fade builds a fresh instance.
    /// </summary>
    public static CpUI_Reward m_This = null;

    // 보상 아이콘
    public GameObject m_goWinReward = null;
    /// <summary>
    /// Six reward slots. Slot i always shows RewardSys.m_aReward[i], and Set_RewardIcon moves them
    /// so the filled ones sit side by side.
    /// </summary>
    public CpUI_Win_Reward[] m_WinReward = new CpUI_Win_Reward[6];

    public UILabel[] m_ulWinExit = new UILabel[2];
    public UILabel[] m_ulLoseExit = new UILabel[2];

    public CpUI_UserLvUpReward[] m_cpUserLvUpReward = new CpUI_UserLvUpReward[3];

    // 유저 정보
    public GameObject m_goUserInfo = null;
    public UILabel m_ulLvTitle = null;
    public UILabel m_ulUserName = null;
    public UILabel m_ulUserLv = null;
    public UILabel m_ulExp = null;
    public UISprite m_usExpGauge = null;

    // 유닛 경험치
    public GameObject m_goUnitExp = null;
    /// <summary>
    /// Unit EXP cards, filled in compacted order. m_aLvUp and m_aUnitExp below are indexed by party
    /// position instead, and UpdateUI_Win_UnitExp maps one index to the other.
    /// </summary>
    public CpUI_QBExpResult_Item[] m_aCpUnitExp = new CpUI_QBExpResult_Item[6];
    public static bool[] m_aLvUp = new bool[6];
    // 서버에서 받은 경험치
    public static int[] m_aUnitExp = new int[6];

    /// <summary>
    /// Delays in seconds passed to CpTweenCmd.Active. Reward slots appear at 2.0 s and their inner
    /// icons 0.4 s later, the gold block at 2.4 s, and some stage buttons at 3.0 s.
    /// </summary>
    float m_fActiveIcon = 2.0f;
    float m_fActiveInfo = 2.4f;
    float m_fActiveUser = 2.4f;
    float m_fActiveButton = 3.0f;

    public GameObject m_goWin_Lobby = null;
    public GameObject m_goWin_Area = null;
    public GameObject m_goWin_Continue = null;
    public GameObject m_goWin_Next = null;
    public GameObject m_goWin_BattleList = null;
    public GameObject m_goWin_ToLabyrinth = null;
    public GameObject m_goWin_StageMaxLvButton = null;

    public GameObject m_goWin_GuildLobby = null;
    public GameObject m_goWin_DefenseDungeon = null;

    public GameObject m_goLose_Lobby = null;
    public GameObject m_goLose_Area = null;
    public GameObject m_goLose_Continue = null;
    public GameObject m_goLose_BattleList = null;
    public GameObject m_goLose_Retry = null;

    public GameObject m_goLose_DefenseDungeon = null;

    /// <summary>
    /// Buttons whose Cmd, UICmd and Value fields are rewritten for each stage type, so one prefab
    /// button sends the player to a different place per mode.
    /// </summary>
    public CpCmd m_cmdWinRetry = null;
    public CpCmd m_cmdLoseRetry = null;
    public CpCmd m_cmdArea = null;

    /// <summary>
    /// Blinking full-screen touch area used instead of buttons in many modes. m_cmdTouchScreen
    /// holds the command a tap issues.
    /// </summary>
    public UIPanel m_upTouchScreen = null;
    public UISprite m_usTouchScreen = null;
    public CpCmd m_cmdTouchScreen = null;

    public UILabel m_ulgoLoseNewRecord;
    public UILabel m_ulgoLoseRecord;
    public UILabel m_ulgoLoseBtn;

    // 투기장
    public GameObject m_ArenaWin_Root = null;
    public GameObject m_goArenaRank = null;
    public GameObject m_goArenaCompare = null;
    public UILabel m_ulNewRank = null;
    public UILabel m_ulOldRank = null;
    public UILabel m_ulDescription = null;
    public UILabel m_ulCompare = null;
    public UILabel m_ulArenaResult = null;
    public UILabel m_ulArrow_New = null;
    public UILabel m_ulArrow_Compare = null;
    public UILabel m_ulBracket = null;
    public GameObject m_goArenaWin_Menu = null;

    public UILabel m_ulWinStatistic = null;
    public UILabel m_ulLoseStatistic = null;

    public GameObject m_ArenaLose_Root = null;
    public GameObject m_goArenaLose_Menu = null;

    //무한의 회랑 Win Root
    public GameObject m_EndlessWin_Root = null;

    public UILabel m_ulEndlessGold = null;
    public UILabel m_ulEndlessGold_Btn = null;
    public UILabel m_ulEndlessNextFloor = null;
    public UILabel m_ulEndlessNextFloorCost = null;

    public GameObject m_goEndlessExitBtn = null;
    public GameObject m_goEndlessNextBtn = null;

    //무한의 회랑 Lose Root
    public GameObject m_goEndlessLose_Root = null;

    public UILabel m_ulEndlessRecordFloor = null;
    public UILabel m_ulEndlessTotalTime = null;
    public UILabel m_ulEndlessAccumulateGold = null;
    public UISprite m_usNewRecord = null;
    public UILabel m_ulEndlessRetry = null;
    public UILabel m_ulEndlessRetryCost = null;

    // 길드 레이드
    public GameObject m_goGuildRaid_Root = null;
    public UILabel m_ulGuildRaidRecord = null;
    public UILabel m_ulGuildCoid = null;
    public UILabel m_ulRaidRecordTitle = null;
    public UISprite m_usGuildNewRecord = null;
    public UILabel m_ulGuildNewRecord = null;

    public UISprite m_usGRaidTouchScreen = null;

    public GameObject m_goUserLvUpEfx = null;

    /// <summary>
    /// Handle of the running endless-dungeon countdown, kept so StopEnterNextFloorCoroutine can
    /// cancel it.
    /// </summary>
    public IEnumerator m_scEndlessNextFloor = null;

    // 무한의 회랑 - 언어별 이미지
    public GameObject m_goEndlessWin_KR = null;
    public GameObject m_goEndlessWin_EN = null;
    public GameObject m_goEndlessWin_JP = null;
    public UITexture m_ulEndlessLose_text = null;

    public GameObject m_goWin_KR = null;
    public GameObject m_goWin_EN = null;
    public GameObject m_goWin_JP = null;
    public GameObject m_goLose_KR = null;
    public GameObject m_goLose_EN = null;
    public GameObject m_goLose_JP = null;
    public UITexture m_utGuildRaid_text = null;

    public GameObject m_goStageMaxLvReward = null;

    public CpUI_ItemSlot m_RewardMaxItem = null;
    public CpUI_UnitIcon m_RewardMaxUnit = null;

    public UILabel m_ulMaxRewardTitle = null;
    public UILabel m_ulMaxRewardCnt = null;
    public UISprite m_usStageMaxLvGague = null;
    public UISprite m_usStageMaxLvButton = null;
    public UILabel m_ulStageMaxLvButtonReward = null;
    public BoxCollider m_StageMaxLvCol = null;

    /// <summary>
    /// Chosen defeat guides: [0] is set by CheckDefeatGuide and sent to the server, and [1] is set
    /// by UpdateUI_DefeatGuide when a secondary guide is shown.
    /// </summary>
    public static eDefeat[] m_eDefeat = new eDefeat[2];



    /// <summary>
    /// One currency line of the win reward summary: its type and its final amount for the count-up.
    /// </summary>
    public struct S_REWARD
    {
        public eRewardType type;
        public int nValue;
    }

    /// <summary>
    /// Rebuilt by UpdateUI_Win in the order gold, GP, hero coin, keeping only positive amounts. The
    /// position of an entry picks which value label and icon it uses.
    /// </summary>
    public List<S_REWARD> m_aRewardInfo =new List<S_REWARD>();

    /// <summary>
    /// Loads the Reward prefab from the UI asset bundle into the static cache. A failed load leaves
    /// m_Res null, which Begin checks.
    /// </summary>
    public static void LoadRes()
    {
        m_Res = ResourceMgr.Load("UI", "Reward", eLoadType.AssetBundle) as GameObject;
    }

    /// <summary>
    /// Drops the cached prefab reference only. A screen that is already open is not affected.
    /// </summary>
    public static void ReleaseRes()
    {
        m_Res = null;
    }

    /// <summary>
    /// True from Begin until End, including while the fade-out started by End is still running,
    /// because End clears m_This first.
    /// </summary>
    public static bool IsPlay()
    {
        if (m_This == null) return false;
        return true;
    }

    /// <summary>
    /// Opens the result screen or reuses the one that is open. A repeat call with an instance alive
    /// skips creation and only reruns the updates with the new type.
    /// </summary>
    public static void Begin(RewardSys.eType type)
    {
        if (m_This == null)
        {
            // 튜토리얼 순서상 패배 튜토리얼later 쪽에 보상창이 뜨기 때문에, 패배가이드가 교차되서 나오는 이슈 발생
            // 튜토리얼 패배 보이는 시점에 보상 나오지 않게끔 처리
            if(type == RewardSys.eType.Lose)
            {
                // A loss while the tutorial's lose screen is open, or while its flag is set, shows
                // no result screen, so the two don't overlap.
                if (CpUI_Tutorial_Lose.m_This != null || Tutorial.m_bLoseTutorial) return;
            }

            if (m_Res == null)
            {
                // Load on demand. The second null check catches a load that failed.
                LoadRes();
            }

            if (m_Res == null)
            {
                CpDebug.Log("리소스 없음 Prefabs/UI/Reward");
                return;
            }

            GameObject obj = (GameObject)GameObject.Instantiate(m_Res);

            // Shaders are applied to the whole new hierarchy before the component lookup, whatever
            // the result of that lookup.
            UIMgr.ApplyShader(obj);

            m_This = obj.GetComponent<CpUI_Reward>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Reward");
                return;
            }

            // Parent the screen under the normal UI root and reset its scale. Reparenting with the
            // transform setter keeps the world transform, so the local values are set again here.
            obj.transform.parent      = UIMgr.UINormal.transform;
            obj.transform.localScale  = Vector3.one;
            obj.transform.localPosition = new Vector3(0, 0, -100);

            // Start with the win panel and touch screen hidden. The per-kind update that follows
            // turns on only what it needs.
            m_This.m_Win_Root.SetActive(false);
            m_This.m_upTouchScreen.gameObject.SetActive(false);
        }

        // Must be set before UpdateUI, which switches on m_Type. Resetting m_nStep to 0 also
        // re-arms Update_End.
        m_Type  = type;
        m_nStep = 0;

        // Labels are localized first, so per-kind updates can overwrite some of them with their
        // own text.
        m_This.UpdateUI_KW();
        m_This.UpdateUI();
        CpUI_TrayUserInfo.UpdateUI_UserInfo();       
    }

    /// <summary>
    /// Fades out and destroys the screen, then resets the statics. Calling it with no screen open
    /// does nothing.
    /// </summary>
    public static void End()
    {
        if (m_This == null) return;

        // Each child UIPanel gets its own alpha tween, because NGUI panels carry their own alpha
        // and fading the root alone would leave nested panels visible.
        CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once);

        var panels = m_This.gameObject.GetComponentsInChildren<UIPanel>();
        foreach(var panel in panels)
            CpTweenCmd.Alpha(panel.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once);

        // Destroy is scheduled at 0.4 s, just after the 0.3 s fades finish.
        CpTweenCmd.Destroy(m_This.gameObject, 0.4f);

        // A Quest-type result returns to the quest window if it is still open, using its saved
        // state.
        if (CpUI_Quest.IsShow() && m_Type == RewardSys.eType.Quest)
        {
            CpUI_Quest.Show(true, (int)CpUI_Quest.m_UIState, false);
        }

        // Cleared right away rather than when the object is destroyed, so IsPlay turns false and
        // Update stops calling End.
        m_This = null;
        m_Type = RewardSys.eType.CNT;
        m_nStep = -1;


    }

    // 골드 정보 셋팅
    public void SetPos_RewardGold(GameObject obj,  eStageType type)
    {
        if(obj == null)
        {
            CpDebug.Log("GameObject is null");
            return;
        }

        var pos = new Vector3(-157.0f, 0, 0);

        eStageType stagetype = type;
        switch (stagetype)
        {
            case eStageType.Normal:
                pos = m_vIconNewCenterPos;
                break;
        }

        obj.transform.localPosition = pos;
    }

    // 클리어 보상
    public void Set_RewardItemInfo(GameObject obj, int nIdx,int nCount , eStageType type)
    {
        if(obj == null)
        {
            CpDebug.Log("GameObject is null");
            return;
        }

        float fPosX = 0f;
        float fPosY = 0f;

        switch(type)
        {
            case eStageType.Normal:
            fPosY = 85f;
            break;

            case eStageType.EndlessDungeon:
            fPosY = 10f;
            break;

            default:
            fPosY = 40f;
            break;
        }

        // X positions per count: 2 slots at -140/140, 3 slots with index 0 in the middle and 1 and
        // 2 at -260/260, 4 at -300/-100/100/300, 5 at 150 spacing, and 6 at -370 to 370. For
        // example count 4, index 2 gives x 100. A count outside 1 to 6 returns without moving the
        // slot, and an index past the count leaves x at 0.
        switch(nCount)
        {
            case 1:
                switch(nIdx)
                {
                    case 0:
                        fPosX = 0f;
                    break;
                }
            break;

            case 2:
                switch(nIdx)
                {
                    case 0:
                        fPosX = -140;
                    break;

                    case 1:
                        fPosX = 140;
                    break;
                }
            break;

            case 3:
                switch(nIdx)
                {
                    case 0:
                        fPosX = 0;
                    break;

                    case 1:
                        fPosX = -260;
                    break;

                    case 2:
                        fPosX = 260;
                    break;
                }
            break;

            case 4:
                switch(nIdx)
                {
                    case 0:
                        fPosX = -300;
                    break;

                    case 1:
                        fPosX = -100;
                    break;

                    case 2:
                        fPosX = 100;
                    break;

                    case 3:
                        fPosX = 300;
                    break;
                }
            break;

            case 5:
                switch(nIdx)
                {
                    case 0:
                        fPosX = -300;
                    break;

                    case 1:
                        fPosX = -150;
                    break;

                    case 2:
                        fPosX = 0;
                    break;

                    case 3:
                        fPosX = 150;
                    break;

                    case 4:
                        fPosX = 300;
                    break;
                }
            break;

            case 6:
                switch(nIdx)
                {
                    case 0:
                        fPosX = -370;
                    break;

                    case 1:
                        fPosX = -220;
                    break;

                    case 2:
                        fPosX = -70;
                    break;

                    case 3:
                        fPosX = 70;
                    break;

                    case 4:
                        fPosX = 220;
                    break;

                    case 5:
                        fPosX = 370;
                    break;
                }
            break;
            

            default:
            return;
        }

        obj.transform.localPosition = new Vector3(fPosX, fPosY, 0);
    }

    /// <summary>
    /// Fills and lays out the six reward slots from RewardSys.m_aReward in two passes. The first
    /// pass fills each slot and counts the filled ones, and the second places them using that
    /// count. A failed table lookup returns from the whole method, so the slots after it stay
    /// hidden and none are placed.
    /// </summary>
    public void Set_RewardIcon()
    {
        // 보상 슬롯 비활성화
        for (int i = 0; i < 6; i++)
        {
            // Hide every slot and both inner icon types first. Only the branch that matches a
            // reward's type shows the unit icon or the item icon.
            m_WinReward[i].gameObject.SetActive(false);
            m_WinReward[i].m_UnitSlot.gameObject.SetActive(false);
            m_WinReward[i].m_ItemSlot.gameObject.SetActive(false);
        }

        int nRewardSlotCnt = 0;     // 토탈 보상 수
        int nSlotIdx = 0;           // 보상 표출 인덱스

        // 전체 보상 수 체크
        for (int i = 0; i < 6; i++)
        {
            // A wIdx of 0 marks an empty reward entry.
            if(RewardSys.m_aReward[i].wIdx == 0) continue;

            eGrade eItemGrade = eGrade.CNT;

            switch ((eRewardType)RewardSys.m_aReward[i].byType)
            {
                case eRewardType.Unit:
                {
                    // Units are shown as level-1 previews built from the unit table entry.
                    CUnitData tbl = UnitTbl.GetData(RewardSys.m_aReward[i].wIdx);
                    if (tbl == null) return;

                    CUnitInfo unit = new CUnitInfo();

                    unit.tbl = tbl;
                    unit.data.byLevel = 1;

                    m_WinReward[i].m_UnitSlot.UpdateUI(unit, true, true, true);
                    Utility.SetTextWithFont(m_WinReward[i].m_ulName, tbl.aName[(int)Main.m_eLanguage], true, true);  

                    eItemGrade = tbl.grade;

                    // The slot appears at m_fActiveIcon and its icon 0.4 s later. The two alpha
                    // calls hide the name label and then fade it back in after a delay.
                    CpTweenCmd.Active(m_goWinReward, m_WinReward[i].gameObject, true, m_fActiveIcon, false);      
                    CpTweenCmd.Active(m_goWinReward, m_WinReward[i].m_UnitSlot.gameObject, true, m_fActiveIcon + 0.4f, false);
                    CpTweenCmd.Alpha(m_WinReward[i].m_ulName.gameObject, 0.2f, 0.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
                    CpTweenCmd.Alpha(m_WinReward[i].m_ulName.gameObject, 0.2f, 1.0f, 1.6f, UITweener.Method.Linear, UITweener.Style.Once);
                }
                break;

                case eRewardType.Item:
                case eRewardType.Card:
                case eRewardType.SP:
                case eRewardType.AP:
                {
                    ushort nItemCode = 0;
                    nItemCode = RewardSys.m_aReward[i].wIdx;

                    CItemData itemTbl = ItemTbl.GetData(nItemCode);
                    if(itemTbl == null)
                    {
                        CpDebug.Log("return");
                        return;
                    }

                    CItem item = new CItem();
                    item.m_Tbl = itemTbl;

                    // An nOverlapedCnt of 0 means no stacked count was given, so the plain count
                    // nCnt is shown. Otherwise the stacked count wins.
                    if(RewardSys.m_aReward[i].nOverlapedCnt == 0)
                    {
                        item.m_Data.nCount = RewardSys.m_aReward[i].nCnt;
                    }
                    else
                    {
                        item.m_Data.nCount = RewardSys.m_aReward[i].nOverlapedCnt;
                    }

                    m_WinReward[i].m_ItemSlot.UpdateMsgData(item, item.m_Data.nCount);
                    eItemGrade = (eGrade)itemTbl.nGrade;

                    Utility.SetTextWithFont(m_WinReward[i].m_ulName, itemTbl.aName[(int)Main.m_eLanguage], true, true);  

                    CpTweenCmd.Active(m_goWinReward, m_WinReward[i].gameObject, true, m_fActiveIcon, false);      
                    CpTweenCmd.Active(m_goWinReward, m_WinReward[i].m_ItemSlot.gameObject, true, m_fActiveIcon + 0.4f, false);
                    CpTweenCmd.Alpha(m_WinReward[i].m_ulName.gameObject, 0.2f, 0.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
                    CpTweenCmd.Alpha(m_WinReward[i].m_ulName.gameObject, 0.2f, 1.0f, 1.6f, UITweener.Method.Linear, UITweener.Style.Once);

                }
                break;

                case eRewardType.Gold:
                case eRewardType.HeroCoin:
                case eRewardType.Gem:
                case eRewardType.GP:
                case eRewardType.GCoin:
                {
                    ushort nItemCode = 0;

                    // Currency rewards have no item code of their own, so each type is mapped to a
                    // fixed item-table code to borrow that item's icon, name and grade.
                    switch((eRewardType)RewardSys.m_aReward[i].byType)
                    {
                        case eRewardType.Gold: nItemCode = 1; break;
                        case eRewardType.HeroCoin: nItemCode = 2; break;
                        case eRewardType.Gem: nItemCode = 3; break;
                        case eRewardType.GP: nItemCode = 4; break;
                        case eRewardType.GCoin: nItemCode = 780; break;
                    }

                    CItemData itemTbl = ItemTbl.GetData(nItemCode);
                    if(itemTbl == null)
                    {
                        CpDebug.Log("return");
                        return;
                    }

                    CItem item = new CItem();
                    item.m_Tbl = itemTbl;
                    // Currencies always show nOverlapedCnt, with no fallback to nCnt.
                    item.m_Data.nCount = RewardSys.m_aReward[i].nOverlapedCnt;
                    m_WinReward[i].m_ItemSlot.UpdateMsgData(item, item.m_Data.nCount);
                    eItemGrade = (eGrade)itemTbl.nGrade;
                    Utility.SetTextWithFont(m_WinReward[i].m_ulName, itemTbl.aName[(int)Main.m_eLanguage], true, true);

                    CpTweenCmd.Active(m_goWinReward, m_WinReward[i].gameObject, true, m_fActiveIcon, false);      
                    CpTweenCmd.Active(m_goWinReward, m_WinReward[i].m_ItemSlot.gameObject, true, m_fActiveIcon + 0.4f, false);
                    CpTweenCmd.Alpha(m_WinReward[i].m_ulName.gameObject, 0.2f, 0.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
                    CpTweenCmd.Alpha(m_WinReward[i].m_ulName.gameObject, 0.2f, 1.0f, 1.6f, UITweener.Method.Linear, UITweener.Style.Once);

                }
                break;

                default:
                break;
            }

            // Grade picks the star sprite. A type no branch handled leaves eItemGrade at CNT, so
            // the sprite is left as it was, but the grade fade still runs and the entry still
            // counts.
            switch (eItemGrade)
            {
                case eGrade.Normal: m_WinReward[i].m_usGrade.spriteName = "Img_RN_Star_01"; break;
                case eGrade.Magic: m_WinReward[i].m_usGrade.spriteName = "Img_RN_Star_02"; break;
                case eGrade.Rare: m_WinReward[i].m_usGrade.spriteName = "Img_RN_Star_03"; break;
                case eGrade.Master: m_WinReward[i].m_usGrade.spriteName = "Img_RN_Star_04"; break;
                case eGrade.Unique: m_WinReward[i].m_usGrade.spriteName = "Img_RN_Star_05"; break;
                case eGrade.Legend: m_WinReward[i].m_usGrade.spriteName = "Img_RN_Star_06"; break;
            }
            CpTweenCmd.Alpha(m_WinReward[i].m_usGrade.gameObject, 0.2f, 0.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
            CpTweenCmd.Alpha(m_WinReward[i].m_usGrade.gameObject, 0.2f, 1.0f, 1.6f, UITweener.Method.Linear, UITweener.Style.Once);

            // Counts every entry with a nonzero wIdx, whatever its type.
            nRewardSlotCnt += 1;
        }

        // Second pass: nSlotIdx numbers the handled entries in array order, skipping empty ones.
        // For example, with entries 0, 2 and 3 filled, the count is 3: entry 0 gets index 0 (x 0),
        // entry 2 gets index 1 (x -260) and entry 3 gets index 2 (x 260).
        for(int i = 0; i < 6; i++)
        {
            if(RewardSys.m_aReward[i].wIdx == 0) continue;

            switch ((eRewardType)RewardSys.m_aReward[i].byType)
            {
                case eRewardType.Unit:
                case eRewardType.Item:
                case eRewardType.Card:
                case eRewardType.Gold:
                case eRewardType.HeroCoin:
                case eRewardType.Gem:
                case eRewardType.GP:
                case eRewardType.GCoin:
                case eRewardType.SP:
                case eRewardType.AP:
                // Reads Stage.m_Stage.tbl, so a stage must be loaded whenever a reward entry is
                // present.
                Set_RewardItemInfo(m_WinReward[i].gameObject, nSlotIdx, nRewardSlotCnt, Stage.m_Stage.tbl.StageType);
                nSlotIdx += 1;
                break;

                default:
                break;
            }

            
        }
    }

    /// <summary>
    /// Four-button row at y -295, z -2. Index 0 is the far left (-283) and index 3 the far right
    /// (290). Other indices leave the position unchanged.
    /// </summary>
    public void Set_ButtonSort(GameObject obj, int nIdx)
    {
        switch (nIdx)
                {
                    case 0:
                        obj.transform.localPosition = new Vector3(-283, -295, -2f);
                        break;

                    case 1:
                        obj.transform.localPosition = new Vector3(-94, -295, -2f);
                        break;

                    case 2:
                        obj.transform.localPosition = new Vector3(96, -295, -2f);
                        break;

                    case 3:
                        obj.transform.localPosition = new Vector3(290, -295, -2f);
                        break;
                    default:
                        break;
                }
    }

    /// <summary>
    /// Three-button row at y -251, spaced 200 apart from -193 to 207. Other indices leave the
    /// position unchanged.
    /// </summary>
    public void Set_3ButtonSort(GameObject obj, int nIdx)
    {
        switch (nIdx)
                {
                    case 0:
                        obj.transform.localPosition = new Vector3(-193, -251, -2f);
                        break;

                    case 1:
                        obj.transform.localPosition = new Vector3(7, -251, -2f);
                        break;

                    case 2:
                        obj.transform.localPosition = new Vector3(207, -251, -2f);
                        break;

                    default:
                        break;
                }
    }

    /// <summary>
    /// Dispatches on m_Type. Quest and Reward have no panel of their own, and types not listed fall
    /// through, but every type ends with Set_RewardIcon.
    /// </summary>
    public void UpdateUI()
    {
        // The chat window is turned off so it cannot cover the result buttons.
        Chatting.Show(false);   // 채팅창 Off (채팅 창이 버튼에 가려지는 현상 방지)
        
        MsgBox.Close(false);    // MSGBOX Off (가끔씩 맨위에서 MsgBox가 켜지는 경우가 있어서 강제로 끔)

        switch (m_Type)
        {
            case RewardSys.eType.Win: UpdateUI_Win(); break;
            case RewardSys.eType.Lose: UpdateUI_Lose(); break;

            case RewardSys.eType.BattleArena_Win: UpdateUI_BattleArena_Win(); break;
            case RewardSys.eType.BattleArena_Lose: UpdateUI_BattleArena_Lose(); break;

            case RewardSys.eType.EndlessWin: UpdateUI_Endless_Win(); break;
            case RewardSys.eType.EndlessLose: UpdateUI_Endless_Lose(); break;

            case RewardSys.eType.Quest: break;
            case RewardSys.eType.Reward: break;

            case RewardSys.eType.GuildRaid: UpdateUI_GuildRaid(); break;

            case RewardSys.eType.GuildWar_Win: UpdateUI_GuildWar_Win(); break;
            case RewardSys.eType.GuildWar_Lose: UpdateUI_GuildWar_Lose(); break;

            case RewardSys.eType.HallOfHeros_Win: UpdateUI_HallOfHeros_Win(); break;
            case RewardSys.eType.HallOfHeros_Lose: UpdateUI_HallOfHeros_Lose(); break;
            case RewardSys.eType.RealRaid_Lose: UpdateUI_RealRaid_Lose(); break;
        }
        Set_RewardIcon();
    }

    /// <summary>
    /// Sets the localized captions for the buttons and titles of every panel, whichever panel will
    /// be shown. Keys are looked up with KW.Get.
    /// </summary>
    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_ulLose_BattleList, KW.Get("STR_BATTLEINFO_RECORD"), true, true);
        Utility.SetTextWithFont(m_ulLose_Lobby, KW.Get("STR_MENU_LOBBY"), true, true);
        Utility.SetTextWithFont(m_ulLose_Retry, KW.Get("STR_AGAIN"), true, true);
        Utility.SetTextWithFont(m_ulLose_SelectArea, KW.Get("STR_REAREA"), true, true);

        Utility.SetTextWithFont(m_ulLose_Continue, KW.Get("STR_Revival01"), true, true);

        Utility.SetTextWithFont(m_ulLose_DefenseDungeon, KW.Get("STR_DefenseDungeon_01"), true, true);


        Utility.SetTextWithFont(m_ulWin_BattleList, KW.Get("STR_BATTLEINFO_RECORD"), true, true);
        Utility.SetTextWithFont(m_ulWin_Lobby, KW.Get("STR_MENU_LOBBY"), true, true);
        Utility.SetTextWithFont(m_ulWin_NextStage, KW.Get("STR_NEXT"), true, true);
        Utility.SetTextWithFont(m_ulWin_Retry, KW.Get("STR_AGAIN"), true, true);
        Utility.SetTextWithFont(m_ulWin_SelectArea, KW.Get("STR_REAREA"), true, true);

        Utility.SetTextWithFont(m_ulWin_ToLabyrinth, KW.Get("STR_LABYRINTH12"), true, true);

        Utility.SetTextWithFont(m_ulWin_DefenseDungeon, KW.Get("STR_DefenseDungeon_01"), true, true);


        Utility.SetTextWithFont(m_ulEndlessGold_Btn, KW.Get("STR_DC_01"), true, true);

        Utility.SetTextWithFont(m_ulgoLoseNewRecord, KW.Get("STR_BESTRECORD_2"), true, true);
        Utility.SetTextWithFont(m_ulgoLoseRecord, KW.Get("STR_DC_05"), true, true);
        Utility.SetTextWithFont(m_ulgoLoseBtn, KW.Get("STR_DC_01"), true, true);
        Utility.SetTextWithFont(m_ulEndlessRetry, KW.Get("STR_AGAIN"), true, true);

        Utility.SetTextWithFont(m_ulWinExit[0], KW.Get("STR_DC_01"), true, true);
        Utility.SetTextWithFont(m_ulWinExit[1], KW.Get("STR_DC_01"), true, true);
        Utility.SetTextWithFont(m_ulWinStatistic, KW.Get("STR_STATISTICS00"), true, true);

        Utility.SetTextWithFont(m_ulLoseExit[0], KW.Get("STR_DC_01"), true, true);
        Utility.SetTextWithFont(m_ulLoseExit[1], KW.Get("STR_DC_01"), true, true);
        Utility.SetTextWithFont(m_ulLoseStatistic, KW.Get("STR_STATISTICS00"), true, true);

        Utility.SetTextWithFont(m_ulMaxRewardTitle, KW.Get("STR_MESSAGE_70"), true, true);
        Utility.SetTextWithFont(m_ulStageMaxLvButtonReward, KW.Get("STR_QUEST_01"), true, true);

        Utility.SetTextWithFont(m_ulRaidRecordTitle, KW.Get("STR_GUILDRAID05"), true, true);
        Utility.SetTextWithFont(m_ulGuildNewRecord, KW.Get("STR_BESTRECORD_2"), true, true);
    }

    /// <summary>
    /// Win screen: layout and banner first, then unit EXP, user info, max-level reward and the
    /// level-up effect, then buttons by stage type, then the currency and EXP count-ups.
    /// </summary>
    public void UpdateUI_Win()
    {
        UpdateUI_Win_LayOut();

        UpdateUI_Win_VictoryEffect();

        UpdateUI_Win_UnitExp();
        UpdateUI_Win_UserInfo();

        UpdateUI_Win_StageMaxLvReward();

        UpdateUI_Win_UserLvUp();

        m_goRewardExp.SetActive(false);
        m_goRewardInfo.SetActive(false);
        

        // Button
        {
            // Every win button starts hidden, so each stage branch below only lists the buttons it
            // turns on.
            m_goWin_Area.SetActive(false);
            m_goWin_Continue.SetActive(false);
            m_goWin_Lobby.SetActive(false);
            m_goWin_Next.SetActive(false);
            m_goWin_BattleList.SetActive(false);
            m_goWin_ToLabyrinth.SetActive(false);
            m_goGuildRaid_Root.SetActive(false);

            // With no stage loaded, no branch runs and no buttons are shown.
            if(Stage.m_Stage != null)
            {
                switch(Stage.m_Stage.tbl.StageType)
                {
                    // 스테이지
                    case eStageType.Normal:
                    {
                        
                        // During the lobby event the buttons are replaced by the touch screen,
                        // which issues SC_ButtonCombine with values 2 and 0.
                        if (RewardSys.m_bLobbyEvent)
                        {
                            // 로비 이벤트
                            CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                            m_upTouchScreen.alpha = 0;
                            CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                            m_cmdTouchScreen.Cmd = eCmd.SC_ButtonCombine;
                            m_cmdTouchScreen.UICmd = "SC_ButtonCombine";
                            m_cmdTouchScreen.Value[0] = 2;
                            m_cmdTouchScreen.Value[1] = 0;
                        }
                        else
                        {
                            m_goWin_Lobby.SetActive(true);
                            m_goWin_Area.SetActive(true);
                            m_goWin_Continue.SetActive(true);
                            m_goWin_Next.SetActive(true);

                            // 배치

                            Set_ButtonSort(m_goWin_Next, 3);

                            Set_ButtonSort(m_goWin_Continue, 2);

                            Set_ButtonSort(m_goWin_Area, 1);

                            Set_ButtonSort(m_goWin_Lobby, 0);


                            CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Lobby, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                            CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Area, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                            CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Continue, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                            CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Next, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                        }
                    }
                    break;
                
                    // 미궁
                    case eStageType.Labyrinth:
                    {
                        // Labyrinth uses the three-slot row: Lobby, To Labyrinth, Continue.
                        m_goWin_Lobby.SetActive(true);
                        m_goWin_ToLabyrinth.SetActive(true);
                        m_goWin_Continue.SetActive(true);

                        // 배치
                        Set_3ButtonSort(m_goWin_Continue, 2);
                        Set_3ButtonSort(m_goWin_ToLabyrinth, 1);
                        Set_3ButtonSort(m_goWin_Lobby, 0);

                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Lobby, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_ToLabyrinth, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Continue, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                    }
                    break;
                
                    // 이벤트 던전
                    case eStageType.EventDungeon:
                    {
                        // Event dungeon: no buttons, and a tap returns to the event dungeon.
                        CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                        m_upTouchScreen.alpha = 0;
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                        m_cmdTouchScreen.Cmd = eCmd.ToEventDungeon;
                        m_cmdTouchScreen.UICmd = "ToEventDungeon";
                    }
                    break;

                    case eStageType.HallOfHeroes:
                    {
                        // Hall of heroes win inside a stage: a tap sends SC_ButtonCombine with
                        // values 4 and 0.
                        CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                        m_upTouchScreen.alpha = 0;
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                        m_cmdTouchScreen.Cmd = eCmd.SC_ButtonCombine;
                        m_cmdTouchScreen.UICmd = "SC_ButtonCombine";
                        m_cmdTouchScreen.Value[0] = 4;
                        m_cmdTouchScreen.Value[1] = 0;
                    }
                    break;

                    case eStageType.TrialTower:
                    {
                        CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                        m_upTouchScreen.alpha = 0;
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                        m_cmdTouchScreen.Cmd = eCmd.ToTrialTower;
                        m_cmdTouchScreen.UICmd = "ToTrialTower";
                    }
                    break;

                    case eStageType.GuildRaid:
                    {
                        // Guild raid: the retry button is pointed at the raid info screen, and the
                        // guild lobby and continue buttons appear at m_fActiveButton in row slots
                        // 1 and 2.
                        m_cmdWinRetry.Cmd = eCmd.OpenRaidInfo;
                        m_cmdWinRetry.UICmd = "OpenRaidInfo";
                        m_cmdWinRetry.Value[0] = 3;   // 0: 일반도전, 3: 연속도전

                        CpTweenCmd.Active(m_Win_Root, m_goWin_GuildLobby, true, m_fActiveButton, false);
                        CpTweenCmd.Active(m_Win_Root, m_goWin_Continue, true, m_fActiveButton, false);

                        Set_ButtonSort(m_goWin_Continue, 2);

                        Set_ButtonSort(m_goWin_GuildLobby, 1);
                        
                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Lobby, 0.2f, 1.0f, 0.2f, 0.1f, UITweener.Method.EaseIn, UITweener.Style.Once);
                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Continue, 0.2f, 1.0f, 0.2f, 0.1f, UITweener.Method.EaseIn, UITweener.Style.Once);
                    }
                    break;

                    case eStageType.Raid:
                    {
                        // Raid and real-time raid both open raid info on tap and differ only in
                        // Value[0] (0 and 11).
                        CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                        m_upTouchScreen.alpha = 0;
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                        m_cmdTouchScreen.Cmd = eCmd.OpenRaidInfo;
                        m_cmdTouchScreen.UICmd = "OpenRaidInfo";
                        m_cmdTouchScreen.Value[0] = 0;
                    }
                    break;

                    case eStageType.RealTimeRaid:
                    {
                        CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                        m_upTouchScreen.alpha = 0;
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                        m_cmdTouchScreen.Cmd = eCmd.OpenRaidInfo;
                        m_cmdTouchScreen.UICmd = "OpenRaidInfo";
                        m_cmdTouchScreen.Value[0] = 11;
                    }
                    break;

                    case eStageType.DefenseDungeon:
                    {
                        // Defense dungeon uses the three-slot row: Lobby, Defense Dungeon,
                        // Continue.
                        m_goWin_Lobby.SetActive(true);
                        m_goWin_DefenseDungeon.SetActive(true);
                        m_goWin_Continue.SetActive(true);

                        Set_3ButtonSort(m_goWin_Continue, 2);
                        Set_3ButtonSort(m_goWin_DefenseDungeon, 1);
                        Set_3ButtonSort(m_goWin_Lobby, 0);

                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Lobby, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_DefenseDungeon, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Continue, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                    }
                    break;

                    case eStageType.Wanted:
                    {
                        CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                        m_upTouchScreen.alpha = 0;
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                        m_cmdTouchScreen.Cmd = eCmd.ToWanted;
                        m_cmdTouchScreen.UICmd = "ToWanted";
                    }
                    break;

                    case eStageType.GuildWar:
                    {
                        // Guild war: the area button is re-pointed to guild war entry with value
                        // 0, and the blinking touch screen is shown as well.
                        m_cmdArea.Cmd = eCmd.GD_Enter_War;
                        m_cmdArea.UICmd = "GD_Enter_War";
                        m_cmdArea.Value[0] = 0;

                        CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                        m_upTouchScreen.alpha = 0;
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);
                    }
                    break;

                    case eStageType.BattleArena:
                    {
                        // Battle arena: retry goes back to the arena. Continue sits in row slot 1
                        // and Lobby in slot 2, both appearing at m_fActiveButton.
                        m_cmdWinRetry.Cmd = eCmd.ToBattleArena;
                        m_cmdWinRetry.UICmd = "ToBattleArena";
                        m_cmdWinRetry.Value[0] = 0;   // 0: 일반도전, 3: 연속도전

                        CpTweenCmd.Active(m_Win_Root, m_goWin_Lobby, true, m_fActiveButton, false);
                        CpTweenCmd.Active(m_Win_Root, m_goWin_Continue, true, m_fActiveButton, false);

                        Set_ButtonSort(m_goWin_Lobby, 2);

                        Set_ButtonSort(m_goWin_Continue, 1);

                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Lobby, 0.2f, 1.0f, 0.2f, 0.1f, UITweener.Method.EaseIn, UITweener.Style.Once);
                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Continue, 0.2f, 1.0f, 0.2f, 0.1f, UITweener.Method.EaseIn, UITweener.Style.Once);
                    }
                    break;

                    case eStageType.EndlessDungeon:
                    {
                        // Endless dungeon shows only the lobby button, in row slot 2.
                        CpTweenCmd.Active(m_Win_Root, m_goWin_Lobby, true, m_fActiveButton, false);

                        Set_ButtonSort(m_goWin_Lobby, 2);

                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Lobby, 0.2f, 1.0f, 0.2f, 0.1f, UITweener.Method.EaseIn, UITweener.Style.Once);
                    }
                    break;

                    default:
                    {
                        // Any other stage type gets the same four-button row as a Normal stage
                        // without the lobby event.
                        m_goWin_Lobby.SetActive(true);
                        m_goWin_Area.SetActive(true);
                        m_goWin_Continue.SetActive(true);
                        m_goWin_Next.SetActive(true);

                        // 배치

                        Set_ButtonSort(m_goWin_Next, 3);

                        Set_ButtonSort(m_goWin_Continue, 2);

                        Set_ButtonSort(m_goWin_Area, 1);

                        Set_ButtonSort(m_goWin_Lobby, 0);


                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Lobby, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Area, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Continue, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                        CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_Next, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                    }
                    break;
                }
            }   
        }

        // Cleared here and filled after the reward list is built.
        Utility.SetTextWithFont(m_Win_Exp, "", true, true);
        

        m_goLose_Root.SetActive(false);
        
        SoundMgr.PlayUIEffectSound("BattleWin_1", 0.5f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("BattleWin_2", 0.7f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("MARI_Building_Cannon_Fire", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);

        // 보상정보
        {
            // Rebuild the currency list from scratch, keeping only positive amounts.
            m_goReward.SetActive(true);
            m_aRewardInfo.Clear();

            // 골드
            if(RewardSys.m_nGold > 0)
            {
                S_REWARD infoGold = new S_REWARD();
                infoGold.type = eRewardType.Gold;
                infoGold.nValue = RewardSys.m_nGold;
                m_aRewardInfo.Add(infoGold);
            }

            // GP
            if(RewardSys.m_nGp > 0)
            {
                S_REWARD infoGore = new S_REWARD();
                infoGore.type = eRewardType.GP;
                infoGore.nValue = RewardSys.m_nGp;
                m_aRewardInfo.Add(infoGore);
            }

            // 영웅 코인
            if(RewardSys.m_nHCoin > 0)
            {
                S_REWARD infoCoin = new S_REWARD();
                infoCoin.type = eRewardType.HeroCoin;
                infoCoin.nValue = RewardSys.m_nHCoin;
                m_aRewardInfo.Add(infoCoin);
            }

            // Reward Animation
            for (int i = 0; i < m_aRewardInfo.Count; i++)
            {
                S_REWARD data = m_aRewardInfo[i];
                switch (data.type)
                {
                    case eRewardType.Gold:
                    {
                        CpDebug.Log("Gold");
                        CpDebug.Log("Idx = " + i.ToString() + " :: Count = " + m_aRewardInfo.Count.ToString());
                        Utility.SetTextWithFont(m_ulRewardValue[i], "+0", true, true);

                        m_usRewardIcon[i].spriteName = "Img_Lobby_Gold";

                        // Reads Stage.m_Stage.tbl without a null check, so a gold reward needs a
                        // loaded stage.
                        SetPos_RewardGold(m_goRewardInfo, Stage.m_Stage.tbl.StageType);

                        CpTweenCmd.Active(m_goReward, m_goRewardInfo, true, m_fActiveInfo, false);
                        // The block appears at m_fActiveInfo at three times its size, then shrinks
                        // to normal over 0.15 s.
                        m_goRewardInfo.transform.localScale = new Vector3(3, 3, 1.0f);
                        CpTweenCmd.Scale(m_goRewardInfo, 0.15f, Vector3.one, 0.1f, UITweener.Method.EaseIn, UITweener.Style.Once);
                        CpTweenCmd.SetAlpha(m_goReward, m_goRewardInfo, 0.15f, 1.0f, 0.0f, 0.1f, UITweener.Method.EaseIn, UITweener.Style.Once);

                        // Count-up in ten label updates 0.05 s apart, from 0.25 s to 0.7 s. Each
                        // shows nValue minus term × (9 − index), so 1234 with term 123 gives 127,
                        // 250, … 1111 and ends exactly on 1234. An amount under 10 gives term 0,
                        // so all ten updates show the final value.
                        int term = (int)(m_aRewardInfo[i].nValue / 10);
                        int nCalcValue = 0;
                        for (int index = 0; index < 10; index++)
                        {
                            S_REWARD tmp = m_aRewardInfo[i];
                            nCalcValue = tmp.nValue - (term * (9 - index));
                            CpTweenCmd.Label(m_ulRewardValue[i].gameObject, "+" + nCalcValue.ToString(), new Color(0, 0, 0), 0.05f * (index + 1) + 0.2f, false);
                        }
                    }
                    break;
                    default:
                    break;
                }
            }

            // 경험치 정보
            Utility.SetTextWithFont(m_Win_Exp, "EXP [FEB100]+" + RewardSys.m_nExp.ToString(), true, true);
            
            // 경험치 애니메이션
            if (RewardSys.m_nExp > 0)
            {
                m_goRewardExp.SetActive(true);

                // The same ten-step count-up as gold, applied to the EXP label. It is skipped for
                // 0 EXP, which leaves the label as "+0" with its block hidden.
                int nCalcTerm = (int)(RewardSys.m_nExp / 10);
                int nCalcValue = 0;
                for (int index = 0; index < 10; index++)
                {
                    nCalcValue = RewardSys.m_nExp - (nCalcTerm * (9 - index));
                    CpTweenCmd.Label(m_Win_Exp.gameObject, "EXP [FEB100]+" + nCalcValue.ToString(), new Color(0, 0, 0), 0.05f * (index + 1) + 0.2f, false);
                }
            }

        }
    }

    /// <summary>
    /// Shows the language-specific victory banner (KR, JP, otherwise EN) and the clear-rank stars.
    /// </summary>
    public void UpdateUI_Win_VictoryEffect()
    {
        GameObject obj = null;

        switch (Main.m_eLanguage)
        {
            case eLanguage.KR:
                obj = m_goWin_KR;
                break;

            case eLanguage.JP:
                obj = m_goWin_JP;
                break;

            default:
                obj = m_goWin_EN;
                break;
        }

        obj.SetActive(true);

        m_Win_Root.SetActive(true);
        m_Win_Rank_1.SetActive(false);
        m_Win_Rank_2.SetActive(false);
        m_Win_Rank_3.SetActive(false);

        // Stars are cumulative: rank 1 shows one, 2 shows two, 3 shows three. Rank 0 or any value
        // above 3 shows none.
        switch (RewardSys.m_byClearRank)
        {
            case 0:
                m_Win_Rank_1.SetActive(false);
                m_Win_Rank_2.SetActive(false);
                m_Win_Rank_3.SetActive(false);
                break;

            case 1:
                m_Win_Rank_1.SetActive(true);
                m_Win_Rank_2.SetActive(false);
                m_Win_Rank_3.SetActive(false);
                break;

            case 2:
                m_Win_Rank_1.SetActive(true);
                m_Win_Rank_2.SetActive(true);
                m_Win_Rank_3.SetActive(false);
                break;

            case 3:
                m_Win_Rank_1.SetActive(true);
                m_Win_Rank_2.SetActive(true);
                m_Win_Rank_3.SetActive(true);
                break;

            default:
                m_Win_Rank_1.SetActive(false);
                m_Win_Rank_2.SetActive(false);
                m_Win_Rank_3.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Adjusts the win layout by stage type. Normal gets the banner at y 20 and a tall frame. The
    /// listed dungeon types get the banner at y -20 and a shorter frame. Any other type keeps the
    /// banner and frame positions and only resets heights and the lower elements.
    /// </summary>
    public void UpdateUI_Win_LayOut()
    {
        if(Stage.m_Stage == null || Stage.m_Stage.tbl == null) return;

        GameObject victoryObj = null;

        switch (Main.m_eLanguage)
        {
            case eLanguage.KR:
            victoryObj = m_goWin_KR;
            break;

            case eLanguage.JP:
            victoryObj = m_goWin_JP;
            break;

            default:
            victoryObj = m_goWin_EN;
            break;
            
        }

        // The banner chosen here is the same one UpdateUI_Win_VictoryEffect picks from the
        // language.
        victoryObj.SetActive(true);
        m_goWinReward.SetActive(true);

        switch(Stage.m_Stage.tbl.StageType)
        {
            case eStageType.Normal:
            victoryObj.transform.localPosition = new Vector3(victoryObj.transform.localPosition.x, 20, victoryObj.transform.localPosition.z);

            m_usBgFrame_0.transform.localPosition = new Vector3(m_usBgFrame_0.transform.localPosition.x, 230, m_usBgFrame_0.transform.localPosition.z);
            m_usBgFrame_0.transform.localScale = new Vector3(m_usBgFrame_0.transform.localScale.x, 500, m_usBgFrame_0.transform.localScale.z);

            m_usBgFrame_1.transform.localPosition = new Vector3(m_usBgFrame_1.transform.localPosition.x, 198, m_usBgFrame_1.transform.localPosition.z);
            m_usBgFrame_1.transform.localScale = new Vector3(m_usBgFrame_1.transform.localScale.x, 230, m_usBgFrame_1.transform.localScale.z);

            m_usBgLine.transform.localPosition = new Vector3(m_usBgLine.transform.localPosition.x, -182, m_usBgLine.transform.localPosition.z);

            m_usTouchScreen.transform.localPosition = new Vector3(m_usTouchScreen.transform.localPosition.x, -300, m_usTouchScreen.transform.localPosition.z);
            break;

            case eStageType.Labyrinth:
            case eStageType.Raid:
            case eStageType.Wanted:
            case eStageType.TrialTower:
            case eStageType.HallOfHeroes:
            case eStageType.DefenseDungeon:
            case eStageType.RealTimeRaid:
            victoryObj.transform.localPosition = new Vector3(victoryObj.transform.localPosition.x, -20, victoryObj.transform.localPosition.z);

            m_usBgFrame_0.transform.localPosition = new Vector3(m_usBgFrame_0.transform.localPosition.x, 200, m_usBgFrame_0.transform.localPosition.z);
            m_usBgFrame_0.transform.localScale = new Vector3(m_usBgFrame_0.transform.localScale.x, 400, m_usBgFrame_0.transform.localScale.z);

            m_usBgFrame_1.transform.localPosition = new Vector3(m_usBgFrame_1.transform.localPosition.x, 168, m_usBgFrame_1.transform.localPosition.z);
            m_usBgFrame_1.transform.localScale = new Vector3(m_usBgFrame_1.transform.localScale.x, 250, m_usBgFrame_1.transform.localScale.z);

            m_usBgLine.transform.localPosition = new Vector3(m_usBgLine.transform.localPosition.x, -120, m_usBgLine.transform.localPosition.z);

            m_usTouchScreen.transform.localPosition = new Vector3(m_usTouchScreen.transform.localPosition.x, -160, m_usTouchScreen.transform.localPosition.z);
            break;

            default:
                m_usBgFrame_0.transform.localScale = new Vector3(m_usBgFrame_0.transform.localScale.x, 500, m_usBgFrame_0.transform.localScale.z);
                m_usBgFrame_1.transform.localScale = new Vector3(m_usBgFrame_1.transform.localScale.x, 230, m_usBgFrame_1.transform.localScale.z);
                m_usBgLine.transform.localPosition = new Vector3(m_usBgLine.transform.localPosition.x, -182, m_usBgLine.transform.localPosition.z);
                m_usTouchScreen.transform.localPosition = new Vector3(m_usTouchScreen.transform.localPosition.x, -300, m_usTouchScreen.transform.localPosition.z);
            break;
        }
    }

    /// <summary>
    /// Normal stages only: shows one EXP card per unit in party 0, skipping empty or invalid
    /// members and pets. Cards are packed into the first slots and centred. Other stage types hide
    /// the whole block.
    /// </summary>
    public void UpdateUI_Win_UnitExp()
    {
        if(Stage.m_Stage == null || Stage.m_Stage.tbl == null) return;

        switch(Stage.m_Stage.tbl.StageType)
        {
            case eStageType.Normal:
            {
                m_This.m_goUnitExp.SetActive(true);

                int nSlotIdx = 0;
                for (int i = 0; i < (int)ePartyPos.CNT; i++)
                {
                    // i is the party position. The EXP gained and the level-up flag are read by
                    // that position, while the card used is nSlotIdx.
                    CUnitInfo unit = User.aParty[0].CurParty[i].unit;

                    if (unit == null || !unit.IsValid())
                        continue;

                    if (unit.tbl.unitDataType == eUnitDataType.Pet)
                        continue;

                    if (nSlotIdx >= m_This.m_aCpUnitExp.Length)
                        continue;

                    if (m_This.m_aCpUnitExp[nSlotIdx] == null)
                        continue;

                    m_This.m_aCpUnitExp[nSlotIdx].gameObject.SetActive(true);
                    m_This.m_aCpUnitExp[nSlotIdx].m_UnitIcon.UpdateUI(unit, true, true, true);
                    Utility.SetTextWithFont(m_This.m_aCpUnitExp[nSlotIdx].m_ulExp, "+" + m_aUnitExp[i].ToString(), true, true);

                    if (m_aLvUp[i])
                        m_This.m_aCpUnitExp[nSlotIdx].m_usLevelUp.gameObject.SetActive(true);
                    else
                        m_This.m_aCpUnitExp[nSlotIdx].m_usLevelUp.gameObject.SetActive(false);

                    // The gauge shows progress within the current level using the table row for
                    // the next level. For example, a previous total of 1000, a needed total of
                    // 1500 and current EXP of 1200 give 200/500 = 0.4. A unit at max level shows
                    // 0, and with no table row the gauge is left as it was.
                    CUnitExpData tbl = UnitExpTbl.GetData(unit.data.byLevel + 1);
                    if (tbl != null)
                    {
                        int nGrade = (int)unit.tbl.grade;
                        int nNumerator = unit.data.nExp - tbl.aPrevNeedTotalExp[nGrade];
                        int nDenominator = tbl.aNeedTotalExp[nGrade] - tbl.aPrevNeedTotalExp[nGrade];
                        float fPer = (float)nNumerator / (float)nDenominator;

                        if (CUnitInfo.CheckLvMax(unit))
                            fPer = 0.0f;

                        m_This.m_aCpUnitExp[nSlotIdx].m_usExpGage.fillAmount = fPer;
                    }

                    nSlotIdx++;
                }

                // Hide every card from nSlotIdx onward, so cards left over from more units don't
                // stay visible.
                for (int i = 0; i < 6; i++)
                {
                    if (i >= m_This.m_aCpUnitExp.Length)
                        continue;

                    if (i >= nSlotIdx)
                    {
                        if (m_This.m_aCpUnitExp[i] != null)
                            m_This.m_aCpUnitExp[i].gameObject.SetActive(false);
                    }
                }

                // Centres n cards 120 apart: x = (k − (n − 1)/2) × 120, so 3 cards sit at -120, 0
                // and 120. With 0 or 6 cards the positions are left as the prefab set them.
                switch (nSlotIdx)
                {
                    case 1: m_This.m_aCpUnitExp[0].transform.localPosition = new Vector3(0, m_This.m_aCpUnitExp[0].transform.localPosition.y, m_This.m_aCpUnitExp[0].transform.localPosition.z); break;
                    case 2: m_This.m_aCpUnitExp[0].transform.localPosition = new Vector3(-60, m_This.m_aCpUnitExp[0].transform.localPosition.y, m_This.m_aCpUnitExp[0].transform.localPosition.z);
                            m_This.m_aCpUnitExp[1].transform.localPosition = new Vector3(+60, m_This.m_aCpUnitExp[1].transform.localPosition.y, m_This.m_aCpUnitExp[1].transform.localPosition.z); break;
                    case 3: m_This.m_aCpUnitExp[0].transform.localPosition = new Vector3(-120, m_This.m_aCpUnitExp[0].transform.localPosition.y, m_This.m_aCpUnitExp[0].transform.localPosition.z);
                            m_This.m_aCpUnitExp[1].transform.localPosition = new Vector3(0, m_This.m_aCpUnitExp[1].transform.localPosition.y, m_This.m_aCpUnitExp[1].transform.localPosition.z);
                            m_This.m_aCpUnitExp[2].transform.localPosition = new Vector3(+120, m_This.m_aCpUnitExp[2].transform.localPosition.y, m_This.m_aCpUnitExp[2].transform.localPosition.z); break;
                    case 4: m_This.m_aCpUnitExp[0].transform.localPosition = new Vector3(-180, m_This.m_aCpUnitExp[0].transform.localPosition.y, m_This.m_aCpUnitExp[0].transform.localPosition.z);
                            m_This.m_aCpUnitExp[1].transform.localPosition = new Vector3(-60, m_This.m_aCpUnitExp[1].transform.localPosition.y, m_This.m_aCpUnitExp[1].transform.localPosition.z);
                            m_This.m_aCpUnitExp[2].transform.localPosition = new Vector3(+60, m_This.m_aCpUnitExp[2].transform.localPosition.y, m_This.m_aCpUnitExp[2].transform.localPosition.z);
                            m_This.m_aCpUnitExp[3].transform.localPosition = new Vector3(+180, m_This.m_aCpUnitExp[3].transform.localPosition.y, m_This.m_aCpUnitExp[3].transform.localPosition.z); break;
                    case 5: m_This.m_aCpUnitExp[0].transform.localPosition = new Vector3(-240, m_This.m_aCpUnitExp[0].transform.localPosition.y, m_This.m_aCpUnitExp[0].transform.localPosition.z);
                            m_This.m_aCpUnitExp[1].transform.localPosition = new Vector3(-120, m_This.m_aCpUnitExp[1].transform.localPosition.y, m_This.m_aCpUnitExp[1].transform.localPosition.z);
                            m_This.m_aCpUnitExp[2].transform.localPosition = new Vector3(0, m_This.m_aCpUnitExp[2].transform.localPosition.y, m_This.m_aCpUnitExp[2].transform.localPosition.z);
                            m_This.m_aCpUnitExp[3].transform.localPosition = new Vector3(+120, m_This.m_aCpUnitExp[3].transform.localPosition.y, m_This.m_aCpUnitExp[3].transform.localPosition.z);
                            m_This.m_aCpUnitExp[4].transform.localPosition = new Vector3(+240, m_This.m_aCpUnitExp[4].transform.localPosition.y, m_This.m_aCpUnitExp[4].transform.localPosition.z); break;
                }
            }
            break;

            default:
                m_This.m_goUnitExp.SetActive(false);
            break;
        }
        
    }

    /// <summary>
    /// Normal stages only: shows the player's name, level and EXP percentage. The block is hidden
    /// while it is filled, then shown and faded in.
    /// </summary>
    public void UpdateUI_Win_UserInfo()
    {
        if(Stage.m_Stage == null || Stage.m_Stage.tbl == null) return;

        switch(Stage.m_Stage.tbl.StageType)
        {
            case eStageType.Normal:
            {
                m_goUserInfo.SetActive(false);
                Utility.SetTextWithFont(m_ulUserName, User.data.chName, true, true);

                // Level 120 or higher is shown as MAX.
                if (User.data.byLevel >= 120)
                {
                    Utility.SetTextWithFont(m_ulUserLv, "MAX", true, true);
                }
                else
                {
                    Utility.SetTextWithFont(m_ulUserLv, User.data.byLevel.ToString(), true, true);
                }
                
                // Lays out the title, level and name labels left to right by their widths, so the
                // name sits just after the level text.
                CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_ulLvTitle, m_ulUserLv, 1.0f);
                CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_ulUserLv, m_ulUserName, 5.0f);

                // Progress toward the next level, truncated to a whole percent. For example, a
                // previous total of 2000, a needed total of 3000 and EXP of 2750 give 0.75, shown
                // as "75%". The table row for level + 1 must exist, since it is used without a
                // null check.
                CUserExpData tbl = UserExpTbl.GetData(User.data.byLevel + 1);
                int nNumerator = User.data.nExp - tbl.nPrevNeedTotalExp;
                int nDenominator = tbl.nNeedTotalExp - tbl.nPrevNeedTotalExp;
                float fPer = (float)nNumerator/(float)nDenominator;

                Utility.SetTextWithFont(m_ulExp, ((int)(fPer * 100.0f)).ToString() + "%", true, true);
                m_usExpGauge.fillAmount = fPer;

                m_goUserInfo.SetActive(true);

                CpTweenCmd.SetAlpha(m_Win_Root, m_goUserInfo, 0.15f, 1.0f, 0.0f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
            }
            break;

            default:
                m_goUserInfo.SetActive(false);
            break;
        }
        
    }

    /// <summary>
    /// Gathers account statistics after a loss, turns them into an ordered list of guide
    /// suggestions, keeps the first as the main guide and sends it to the server. The counters stay
    /// in static fields for UpdateUI_DefeatGuide.
    /// </summary>
    public void CheckDefeatGuide()
    {
        m_nParty = 0;
        m_nNotParty = 0;
        m_nItem = 0;
        m_nNewItem = 0;
        m_nSkillCount = 0;
        m_nQuestReward = 0;

        m_bItemCheck = false;
        m_bUnitEquipCheck = false;
        // 보유 유닛 수, 착용 착가 여부
        for (int i = 0; i < 150; i++)
        {
            CUnitInfo unit = User.GetUnitAt(i);

            if (unit == null || unit.tbl == null) continue;

            if (Party.IsPartyMember(unit))
            {
                m_nParty += 1;

                for (int j = 0; j < 4; j++)
                {
                   // Any one of a party member's four equipment slots being empty is enough to set
                   // m_bUnitEquipCheck.
                   if (unit.equip[j].m_Tbl == null)
                   {
                       m_bUnitEquipCheck = true;
                       break;
                   }
                }

                for (int j = 0; j < 7; j++)
                {
                    // 이 조건이 우선이고,
                    if (unit.aSkill[j].IsValid())
                    {
                        // 유닛의 스킬과
                        int nReqLv = unit.data.aSkillLevel[j] * unit.aSkill[j].tbl.nSkillUpLvAdjust;

                        if (unit.data.byLevel > nReqLv)
                        {
                            // 강화가능레벨 비교
                            m_nSkillCount += 1;
                            break;
                        }
                    }
                }
            }
            else
            {
                m_nNotParty += 1;
            }
        }

        // 장비 수, 테이블 데이터가 아닌 게임자료의 장비수, 타입이 다른 아이템도 있어서, 그 예외도 대비
        for (int i = 0; i < User.Item.Count; i++)
        {
            if (User.Item[i].m_Tbl == null) continue;
            // Only weapons, armour, necklaces and rings count as equipment. Those still marked new
            // in the local DB, by serial, also count as newly gained.
            if ((User.Item[i].m_Tbl.itemType == eItemType.Weapon) || (User.Item[i].m_Tbl.itemType == eItemType.Armor) || (User.Item[i].m_Tbl.itemType == eItemType.Necklace) || (User.Item[i].m_Tbl.itemType == eItemType.Ring))
            {
                m_bItemCheck = true;
                m_nItem += 1;

                if (DB.IsNew(User.Item[i].m_Data.Serial.ToString()))
                {
                    m_nNewItem += 1;
                }
            }
        }

        // 퀘스트 보상 수
        
        for (int i = 0; i < (int)eQuestType.CNT; i++)
        {
            for (int j = 0; j < User.QuestInfo[i].Count; j++)
            {
                // DAILY 퀘스트 제외
                if (User.QuestInfo[i] == User.QuestInfo[(int)eQuestType.Daily]) continue;
                if (User.QuestInfo[i][j].m_Data.byState == (byte)QUEST_STATE.COMPLETE)
                {
                    m_nQuestReward += 1;
                }
            }
        }

        int nDefeatState = 0;

        // A byFirstDefeat of 0 means the first-ever loss, which replaces the whole list with the
        // first-defeat guide.
        if (User.data.byFirstDefeat == 0)
        {
            // 튜토리얼 패배 보상 등장 및 패배 가이드 리스트 삭제
            m_nDefeatState[nDefeatState] = (int)eDefeat.eFirstDefeat;
        }
        else
        {
            // 남은 유닛 수(유닛 1개면, 디폴트로 등록되는 천사의 알이 있으니, 그건 제외, 유닛 2개 이상일시 use)
            if (m_nNotParty > 1)
            {
                m_nDefeatState[nDefeatState] =  (int)eDefeat.eUnitUpgrade;
                nDefeatState++;
            }

            // 착용 가능한 유닛 체크, 장비 수, 착용 중인 아이템 최대 개수(유닛이 착용 중인 아이템 최대 21개) 유닛 착용 아이템 수가 21개 미만일 시,
            if (m_bItemCheck == true &&
                m_bUnitEquipCheck == true)
            {
                m_nDefeatState[nDefeatState] = (int)eDefeat.eEquipItem;
                nDefeatState++;
            }

            // 퀘스트 보상 수
            if (m_nQuestReward > 2)
            {
                m_nDefeatState[nDefeatState] = (int)eDefeat.eQuestReward;
                nDefeatState++;
            }

            // 미수취 선물 수
            if (User.GiftList.Count > 1)
            {
                m_nDefeatState[nDefeatState] = (int)eDefeat.eReceiveGift;
                nDefeatState++;
            }

            // 획득한 장비 수
            if (m_nNewItem > 2)
            {
                m_nDefeatState[nDefeatState] = (int)eDefeat.eChageEquipItem;
                nDefeatState++;
            }

            // 숙련 가능 보유 스킬 수, 장비 수, 스킬의 상승된 레벨이 유닛 레벨보다 낮으면
            if (m_nSkillCount > 1)
            {
                m_nDefeatState[nDefeatState] = (int)eDefeat.eSkillUpgrade;
                nDefeatState++;
            }

            // With fewer than two candidates the main guide becomes eNothing. A single candidate
            // is overwritten too: if only eQuestReward qualified, slot 0 ends up eNothing.
            if (nDefeatState == 0 || nDefeatState == 1)
            {
                m_nDefeatState[0] = (int)eDefeat.eNothing;
            }
        }

        // Copies slot 0 into m_eDefeat[0]. A value matching no case leaves the previous selection
        // in place, and whatever is selected is what goes to the server.
        switch ((eDefeat)m_nDefeatState[0])
        {
            case eDefeat.eUnitUpgrade: m_eDefeat[0] = eDefeat.eUnitUpgrade; break;
            case eDefeat.eEquipItem: m_eDefeat[0] = eDefeat.eEquipItem; break;
            case eDefeat.eQuestReward: m_eDefeat[0] = eDefeat.eQuestReward; break;
            case eDefeat.eReceiveGift: m_eDefeat[0] = eDefeat.eReceiveGift; break;
            case eDefeat.eChageEquipItem: m_eDefeat[0] = eDefeat.eChageEquipItem; break;
            case eDefeat.eSkillUpgrade: m_eDefeat[0] = eDefeat.eSkillUpgrade; break;
            case eDefeat.eNothing: m_eDefeat[0] = eDefeat.eNothing; break;
            case eDefeat.eFirstDefeat: m_eDefeat[0] = eDefeat.eFirstDefeat; break;
        }

        Stage.SendDefeatGuideReq((int)m_eDefeat[0]);
    }

    /// <summary>
    /// Fills the guide buttons from m_eDefeat[0] and m_nDefeatState[1]. Button 0 shows the main
    /// guide with its count. For unit upgrade, nothing and first defeat, m_bReceiveReward decides
    /// between the secondary button and the reward button.
    /// </summary>
    public void UpdateUI_DefeatGuide()
    {
        switch (m_eDefeat[0])
        {
            case eDefeat.eUnitUpgrade:
            {
                m_goBtn[0].gameObject.SetActive(true);
                m_goBtn[0].UpdateUI(eDefeat.eUnitUpgrade, m_nNotParty);
                m_goBtn[2].UpdateUI_Reward(eDefeat.eUnitUpgrade);

                if (m_bReceiveReward == true)
                {
                    m_goBtn[1].gameObject.SetActive(false);
                    m_goBtn[2].gameObject.SetActive(true);

                    // With the reward already received, button 0 moves to (628, 0, -28), and slot
                    // 1 is set to Cnt so the second switch shows no secondary guide.
                    m_goBtn[0].gameObject.transform.localPosition = new Vector3(628, 0, -28);
                    m_nDefeatState[1] = (int)eDefeat.Cnt;
                }
                else
                {
                    m_goBtn[1].gameObject.SetActive(true);
                    m_goBtn[2].gameObject.SetActive(false);
                }
            }
            break;

            case eDefeat.eEquipItem:
            {
                m_goBtn[2].gameObject.SetActive(false);
                
                m_goBtn[0].gameObject.SetActive(true);
                m_goBtn[0].UpdateUI(eDefeat.eEquipItem, m_nItem);
            }
            break;

            case eDefeat.eQuestReward:
            {
                m_goBtn[2].gameObject.SetActive(false);
                m_goBtn[0].gameObject.SetActive(true);
                m_goBtn[0].UpdateUI(eDefeat.eQuestReward, m_nQuestReward);
            }
            break;

            case eDefeat.eReceiveGift:
            {
                m_goBtn[2].gameObject.SetActive(false);
                m_goBtn[0].gameObject.SetActive(true);
                m_goBtn[0].UpdateUI(eDefeat.eReceiveGift, User.GiftList.Count);
            }
            break;

            case eDefeat.eChageEquipItem:
            {
                m_goBtn[2].gameObject.SetActive(false);
                m_goBtn[0].gameObject.SetActive(true);
                m_goBtn[0].UpdateUI(eDefeat.eChageEquipItem, m_nNewItem);
            }
            break;

            case eDefeat.eSkillUpgrade:
            {
                m_goBtn[2].gameObject.SetActive(false);
                m_goBtn[0].gameObject.SetActive(true);
                m_goBtn[0].UpdateUI(eDefeat.eSkillUpgrade, m_nSkillCount);
            }
            break;

            case eDefeat.eNothing:
            {
                m_goBtn[0].gameObject.SetActive(true);
                m_goNavi_Btn[0].gameObject.SetActive(false);
                m_goBtn[0].UpdateUI(eDefeat.eNothing, 0);
                m_goBtn[2].UpdateUI_Reward(eDefeat.eNothing);

                if (m_bReceiveReward == true)
                {
                    m_goBtn[1].gameObject.SetActive(false);
                    m_goBtn[2].gameObject.SetActive(true);

                    m_goBtn[0].gameObject.transform.localPosition = new Vector3(628, 0, -28);
                }

                // eNothing always clears the secondary guide, whether or not the reward was
                // received.
                m_nDefeatState[1] = (int)eDefeat.Cnt;
            }
            break;

            case eDefeat.eFirstDefeat:
            {
                m_goBtn[0].gameObject.SetActive(true);
                m_goNavi_Btn[0].gameObject.SetActive(false);

                m_goBtn[0].UpdateUI(eDefeat.eFirstDefeat, 0);
                m_goBtn[2].UpdateUI_Reward(eDefeat.eFirstDefeat);

                if (m_bReceiveReward == true)
                {
                    m_goBtn[1].gameObject.SetActive(false);
                    m_goBtn[2].gameObject.SetActive(true);

                    m_goBtn[0].gameObject.transform.localPosition = new Vector3(628, 0, -28);
                    m_nDefeatState[1] = (int)eDefeat.Cnt;
                }
                else
                {
                    m_goBtn[1].gameObject.SetActive(true);
                    m_goBtn[2].gameObject.SetActive(false);
                }

                // First defeat always moves button 0 aside and clears the secondary guide,
                // whichever branch ran above.
                m_goBtn[0].gameObject.transform.localPosition = new Vector3(628, 0, -28);
                m_nDefeatState[1] = (int)eDefeat.Cnt;
            }
            break;
        }

        // Secondary guide from slot 1. eUnitUpgrade is checked first in CheckDefeatGuide, so it
        // can only ever be in slot 0 and needs no case here.
        switch ((eDefeat)m_nDefeatState[1])
        {
            case eDefeat.Cnt: break;

            case eDefeat.eEquipItem:
            {
                m_goBtn[1].gameObject.SetActive(true);
                m_goBtn[1].UpdateUI(eDefeat.eEquipItem, m_nItem);

                m_eDefeat[1] = eDefeat.eEquipItem;
            }
            break;

            case eDefeat.eQuestReward:
            {
                m_goBtn[1].gameObject.SetActive(true);
                m_goBtn[1].UpdateUI(eDefeat.eQuestReward, m_nQuestReward);

                m_eDefeat[1] = eDefeat.eQuestReward;
            }
            break;

            case eDefeat.eReceiveGift:
            {
                m_goBtn[1].gameObject.SetActive(true);
                m_goBtn[1].UpdateUI(eDefeat.eReceiveGift, User.GiftList.Count);

                m_eDefeat[1] = eDefeat.eReceiveGift;
            }
            break;

            case eDefeat.eChageEquipItem:
            {
                m_goBtn[1].gameObject.SetActive(true);
                m_goBtn[1].UpdateUI(eDefeat.eChageEquipItem, m_nNewItem);

                m_eDefeat[1] = eDefeat.eChageEquipItem;
            }
            break;

            case eDefeat.eSkillUpgrade:
            {
                m_goBtn[1].gameObject.SetActive(true);
                m_goBtn[1].UpdateUI(eDefeat.eSkillUpgrade, m_nSkillCount);

                m_eDefeat[1] = eDefeat.eSkillUpgrade;
            }
            break;
        }
    }

    /// <summary>
    /// Lose screen: computes and sends the defeat guide first, then shows the language-specific
    /// title and the buttons or touch-screen command for the stage type, and finally fades the
    /// button group in.
    /// </summary>
    public void UpdateUI_Lose()
    {
        CheckDefeatGuide();

        m_Win_Root.SetActive(false);

        m_goLose_Bg.SetActive(false);
        m_goLose_Btn.SetActive(false);
        m_goLose_Ok.SetActive(false);
        m_goLoseTitle.SetActive(false);
        m_goGuildRaid_Root.SetActive(false);

        switch (Main.m_eLanguage)
        {
            case eLanguage.KR:
                m_goLose_KR.SetActive(true);
                break;

            case eLanguage.JP:
                m_goLose_JP.SetActive(true);
                break;

            default:
                m_goLose_EN.SetActive(true);
                break;
        }

        m_goLose_Root.SetActive(true);
        // Every lose button starts hidden, so each branch below lists only the buttons it shows.
        m_goLose_Area.SetActive(false);
        m_goLose_Continue.SetActive(false);
        m_goLose_Lobby.SetActive(false);
        m_goLose_BattleList.SetActive(false);
        m_goLose_Retry.SetActive(false);
        m_goLose_DefenseDungeon.SetActive(false);

        if (Stage.m_Stage != null)
        {
            switch (Stage.m_Stage.tbl.StageType)
            {
                // 스테이지
                case eStageType.Normal:
                {
                    // Normal stage: retry sends SC_ButtonCombine with value 0. Its four buttons
                    // keep their prefab positions, since this branch does not reposition them.
                    m_cmdLoseRetry.Cmd = eCmd.SC_ButtonCombine;
                    m_cmdLoseRetry.UICmd = "SC_ButtonCombine";
                    m_cmdLoseRetry.Value[0] = 0;

                    m_goLose_Lobby.SetActive(true);
                    m_goLose_Area.SetActive(true);
                    m_goLose_Continue.SetActive(true);
                    m_goLose_Retry.SetActive(true);
                }
                break;

                // 방어던전

                case eStageType.DefenseDungeon:
                {
                    m_goLose_Lobby.SetActive(true);
                    m_goLose_Continue.SetActive(true);
                    m_goLose_DefenseDungeon.SetActive(true);

                    // Defense dungeon places its three buttons at fixed positions rather than
                    // using the row helpers.
                    m_goLose_Lobby.transform.localPosition = new Vector3(-241, -289, 2);
                    m_goLose_Continue.transform.localPosition = new Vector3(180, -294, 2);
                    m_goLose_DefenseDungeon.transform.localPosition = new Vector3(-14, -295, 2);

                    CpTweenCmd.SetAlpha(m_goLose_Root, m_goLose_Continue, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                    CpTweenCmd.SetAlpha(m_goLose_Root, m_goLose_DefenseDungeon, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                    CpTweenCmd.SetAlpha(m_goLose_Root, m_goLose_Lobby, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                }
                break;

                // 이벤트 던전
                case eStageType.EventDungeon:
                {
                    // The modes below show no buttons. The blinking touch screen returns the
                    // player to that mode's entry point or info screen.
                    CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                    m_upTouchScreen.alpha = 0;
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                    m_cmdTouchScreen.Cmd = eCmd.ToEventDungeon;
                    m_cmdTouchScreen.UICmd = "ToEventDungeon";
                }
                break;
                
                // 미궁
                case eStageType.Labyrinth:
                {
                    CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                    m_upTouchScreen.alpha = 0;
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                    m_cmdTouchScreen.Cmd = eCmd.ToLabyrinth;
                    m_cmdTouchScreen.UICmd = "ToLabyrinth";
                }
                break;

                case eStageType.HallOfHeroes:
                {
                    CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                    m_upTouchScreen.alpha = 0;
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                    m_cmdTouchScreen.Cmd = eCmd.SC_ButtonCombine;
                    m_cmdTouchScreen.UICmd = "SC_ButtonCombine";
                    m_cmdTouchScreen.Value[0] = 4;
                    m_cmdTouchScreen.Value[1] = 0;
                }
                break;

                case eStageType.TrialTower:
                {
                    CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                    m_upTouchScreen.alpha = 0;
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                    m_cmdTouchScreen.Cmd = eCmd.ToTrialTower;
                    m_cmdTouchScreen.UICmd = "ToTrialTower";
                }
                break;

                case eStageType.GuildRaid:
                {
                    CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                    m_upTouchScreen.alpha = 0;
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                    m_cmdTouchScreen.Cmd = eCmd.GD_Return_Lobby;
                    m_cmdTouchScreen.UICmd = "GD_Return_Lobby";
                }
                break;

                case eStageType.Raid:
                {
                    CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                    m_upTouchScreen.alpha = 0;
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                    m_cmdTouchScreen.Cmd = eCmd.OpenRaidInfo;
                    m_cmdTouchScreen.UICmd = "OpenRaidInfo";
                    m_cmdTouchScreen.Value[0] = 0;
                }
                break;

                case eStageType.RealTimeRaid:
                {
                    CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                    m_upTouchScreen.alpha = 0;
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                    m_cmdTouchScreen.Cmd = eCmd.OpenRaidInfo;
                    m_cmdTouchScreen.UICmd = "OpenRaidInfo";
                    m_cmdTouchScreen.Value[0] = 11;
                }
                break;

                case eStageType.GuildWar:
                {
                    CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                    m_upTouchScreen.alpha = 0;
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                    m_cmdTouchScreen.Cmd = eCmd.GD_Enter_War;
                    m_cmdTouchScreen.UICmd = "GD_Enter_War";
                }
                break;

                case eStageType.Wanted:
                {
                    CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
                    m_upTouchScreen.alpha = 0;
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
                    CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

                    m_cmdTouchScreen.Cmd = eCmd.ToWanted;
                    m_cmdTouchScreen.UICmd = "ToWanted";
                }
                break;

                case eStageType.BattleArena:
                {
                    // Battle arena loss: retry goes back to the arena, with Continue in row slot 0
                    // and Lobby in slot 1.
                    m_cmdLoseRetry.Cmd = eCmd.ToBattleArena;
                    m_cmdLoseRetry.UICmd = "ToBattleArena";
                    m_cmdLoseRetry.Value[0] = 0;

                    Set_ButtonSort(m_goLose_Continue, 0);

                    Set_ButtonSort(m_goLose_Lobby, 1);

                    m_goLose_Lobby.SetActive(true);
                    m_goLose_Continue.SetActive(true);
                }
                break;
                default:
                {
                    // Any other stage type shows only the lobby button, in the first row slot.
                    Set_ButtonSort(m_goLose_Lobby, 0);

                    m_goLose_Lobby.SetActive(true);
                }
                break;
            }


            // 튜토리얼 예외처리       
            if (Stage.m_Stage.m_Data.byState == 0)
            {
                // 스테이지 2-4
                if (Stage.m_Stage.tbl.Code == "Stage2004")
                    Tutorial.StartTutorial(eTutorial_1.Item_Make_0);
            }
        }

        else
        {
            // With no stage loaded, all four buttons are shown: Continue, Area, Lobby, Retry, left
            // to right.
            Set_ButtonSort(m_goLose_Continue, 0);
            Set_ButtonSort(m_goLose_Area, 1);
            Set_ButtonSort(m_goLose_Lobby, 2);
            Set_ButtonSort(m_goLose_Retry, 3);

            m_goLose_Lobby.SetActive(true);
            m_goLose_Area.SetActive(true);
            m_goLose_Continue.SetActive(true);
            m_goLose_Retry.SetActive(true);
        }

        SoundMgr.PlayUIEffectSound("BattleLose", 0.7f, 1.0f, -1.0f, eLoadType.AssetBundle);

        m_goLoseTitle.SetActive(true);
        m_goLose_Bg.SetActive(true);
        m_goLose_Btn.SetActive(true);

        // The button group is set to alpha 0 at once, then fades in over 0.4 s after a 0.5 s
        // delay.
        CpTweenCmd.Alpha(m_goLose_Btn, 0.0f, 0.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
        CpTweenCmd.Alpha(m_goLose_Btn, 0.4f, 1.0f, 0.5f, UITweener.Method.EaseIn, UITweener.Style.Once);

        m_goLose_Ok.SetActive(true);
    }

    /// <summary>
    /// Guild war win: reuses the arena win panel with every rank label empty, shows flags by how
    /// many sets were won, and a tap re-enters the guild war.
    /// </summary>
    public void UpdateUI_GuildWar_Win()
    {
        m_goWinReward.SetActive(false);
        m_ArenaWin_Root.SetActive(true);
        m_ArenaLose_Root.SetActive(false);

        m_goArenaRank.SetActive(false);
        m_goArenaCompare.SetActive(false);

        m_goGuildRaid_Root.SetActive(false);

        m_usFlag[0].gameObject.SetActive(false);
        m_usFlag[1].gameObject.SetActive(false);
        m_usFlag[2].gameObject.SetActive(false);

        m_ulNewRank.gameObject.SetActive(false);

        m_goExit[0].gameObject.SetActive(false);
        m_goExit[1].gameObject.SetActive(true);

        SoundMgr.PlayUIEffectSound("BattleWin_1", 0.5f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("BattleWin_2", 0.7f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("MARI_Building_Cannon_Fire", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("BArenaWin", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);

        m_upTouchScreen.alpha = 0;
        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

        m_cmdTouchScreen.Cmd = eCmd.GD_Enter_War;
        m_cmdTouchScreen.UICmd = "GD_Enter_War";

        // The rank group turns on at 2.3 s. The flag tweens below are parented to it, so they wait
        // for it to appear.
        CpTweenCmd.Active(m_ArenaWin_Root, m_goArenaRank, true, 2.3f, false);

        // 승리
        {
            Utility.SetTextWithFont(m_ulArenaResult, KW.Get("STR_GUILDWAR13"));
            Utility.SetTextWithFont(m_ulCompare, "");
            Utility.SetTextWithFont(m_ulArrow_Compare, "");
            Utility.SetTextWithFont(m_ulBracket, "");

            Utility.SetTextWithFont(m_ulNewRank, "");
            Utility.SetTextWithFont(m_ulArrow_New, "");
            Utility.SetTextWithFont(m_ulOldRank, "");

            // Flags show the winning margin in sets. For example, 3 ally sets to 1 enemy set is a
            // margin of 2 and shows flags 0 and 1. Any margin outside 1 to 3 shows no flag.
            if (Guild.m_byGW_AllyWinSetCnt - Guild.m_byGW_EnemyWinSetCnt == 1) {
                CpTweenCmd.Active(m_goArenaRank, m_usFlag[1].gameObject, true, 0.3f, false);
            } else if (Guild.m_byGW_AllyWinSetCnt - Guild.m_byGW_EnemyWinSetCnt == 2) {
                CpTweenCmd.Active(m_goArenaRank, m_usFlag[0].gameObject, true, 0.3f, false);
                CpTweenCmd.Active(m_goArenaRank, m_usFlag[1].gameObject, true, 0.3f, false);
            } else if (Guild.m_byGW_AllyWinSetCnt - Guild.m_byGW_EnemyWinSetCnt == 3) {
                CpTweenCmd.Active(m_goArenaRank, m_usFlag[0].gameObject, true, 0.3f, false);
                CpTweenCmd.Active(m_goArenaRank, m_usFlag[1].gameObject, true, 0.3f, false);
                CpTweenCmd.Active(m_goArenaRank, m_usFlag[2].gameObject, true, 0.3f, false);
            }
        }
    }

    /// <summary>
    /// Guild war loss: shows the arena lose panel with the guild-war exit button, the language
    /// title and the lose sound.
    /// </summary>
    public void UpdateUI_GuildWar_Lose()
    {
        m_goWinReward.SetActive(false);
        m_ArenaWin_Root.gameObject.SetActive(false);
        m_ArenaLose_Root.gameObject.SetActive(true);
        m_goGuildRaid_Root.SetActive(false);

        m_goLoseExit[0].gameObject.SetActive(false);
        m_goLoseExit[1].gameObject.SetActive(true);

        switch (Main.m_eLanguage)
        {
            case eLanguage.KR:
                m_goLose_KR.SetActive(true);
                break;

            case eLanguage.JP:
                m_goLose_JP.SetActive(true);
                break;

            default:
                m_goLose_EN.SetActive(true);
                break;
        }

        m_goLose_Ok.SetActive(false);
        m_goLoseTitle.SetActive(false);

        SoundMgr.PlayUIEffectSound("BattleLose", 0.7f, 1.0f, -1.0f, eLoadType.AssetBundle);
    }

    /// <summary>
    /// Battle arena win: shows the new rank. When the rank improved it counts down from the old
    /// rank, then pops in the gained-places group.
    /// </summary>
    public void UpdateUI_BattleArena_Win()
    {
        m_goWinReward.SetActive(false);
        m_ArenaWin_Root.SetActive(true);
        m_goArenaWin_Menu.SetActive(true);
        m_ArenaLose_Root.SetActive(false);

        m_goArenaRank.SetActive(false);
        m_goArenaCompare.SetActive(false);

        m_goGuildRaid_Root.SetActive(false);

        m_usFlag[0].gameObject.SetActive(false);
        m_usFlag[1].gameObject.SetActive(false);
        m_usFlag[2].gameObject.SetActive(false);

        m_goExit[0].gameObject.SetActive(true);
        m_goExit[1].gameObject.SetActive(false);

        SoundMgr.PlayUIEffectSound("BattleWin_1", 0.5f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("BattleWin_2", 0.7f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("MARI_Building_Cannon_Fire", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("BArenaWin", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);

        m_upTouchScreen.alpha = 0;
        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

        m_cmdTouchScreen.Cmd = eCmd.ToBattleArena;
        m_cmdTouchScreen.UICmd = "ToBattleArena";

        CpTweenCmd.Active(m_ArenaWin_Root, m_goArenaRank, true, 2.3f, false);

        // 승리
        {
            Utility.SetTextWithFont(m_ulArenaResult, KW.Get("STR_BA_RANKRESULT"));

            // Positive means improvement, since a smaller rank number is better. For example, old
            // 100 and new 60 give 40.
            int nCompareRank = User.BattleArenaData.nOldRanking-User.BattleArenaData.nRanking;

            // No improvement: only the current rank is shown, with every arrow and comparison
            // label empty.
            if (nCompareRank <= 0)
            {
                Utility.SetTextWithFont(m_ulCompare, "");
                Utility.SetTextWithFont(m_ulArrow_Compare, "");
                Utility.SetTextWithFont(m_ulBracket, "");

                Utility.SetTextWithFont(m_ulNewRank, User.BattleArenaData.nRanking.ToString());
                Utility.SetTextWithFont(m_ulArrow_New, "");
                Utility.SetTextWithFont(m_ulOldRank, "");
                Utility.SetTextWithFont(m_ulDescription, "");
            }
            else
            {
                Utility.SetTextWithFont(m_ulCompare, "[FABA00]" + nCompareRank.ToString() + ")");
                Utility.SetTextWithFont(m_ulArrow_Compare, m_strUpArrow);
                Utility.SetTextWithFont(m_ulBracket, "[FABA00](");

                Utility.SetTextWithFont(m_ulArrow_New, m_strRightArrow);
                Utility.SetTextWithFont(m_ulOldRank, User.BattleArenaData.nOldRanking.ToString());

                // Starts at the old rank and is then stepped toward the new rank by the label
                // tweens below.
                Utility.SetTextWithFont(m_ulNewRank, User.BattleArenaData.nOldRanking.ToString());

                Utility.SetTextWithFont(m_ulDescription, "");

                const int nCount = 40;
                // Forty label updates 0.04 s apart, from 0.24 s to 1.8 s. Step k shows old −
                // (int)(diff/40 × k), and the last step is forced to the exact new rank. From 100
                // to 60 the steps are 100, 99, … 61, then 60.
                float fCalcValue = (float)nCompareRank / (float)nCount;
                float fCalcTime = 0.04f;

                int nCalcRank = 0;
                for (int index = 0; index < nCount; index++)
                {
                    nCalcRank = User.BattleArenaData.nOldRanking - (int)(fCalcValue * index);

                    if (index == nCount-1)
                    {
                        nCalcRank = User.BattleArenaData.nRanking;
                    }
                    CpTweenCmd.Label(m_ulNewRank.gameObject, nCalcRank.ToString(), new Color(0, 0, 0), fCalcTime * (index + 1) + 0.2f, false);
                }

                // The compare group appears at 0.04 × 40 + 0.3 = 1.9 s, just after the count ends,
                // at 1.5× size, and shrinks to normal.
                m_goArenaCompare.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
                CpTweenCmd.Active(m_goArenaRank, m_goArenaCompare, true, fCalcTime * nCount + 0.3f, false);
                CpTweenCmd.Scale(m_goArenaCompare, 0.08f, Vector3.one, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                
            }

            float fInterval = 0;

            // Chains the right-aligned labels using each label's measured width plus a gap:
            // compare, arrow, bracket in one row, and new rank, arrow, old rank in the other.
            fInterval += CpLabel.GetComposeDist(CpLabel.eSortType.RIGHT, m_ulCompare, 4.0f);
            CpLabel.SetLabelPos(CpLabel.eSortType.RIGHT, m_ulCompare, m_ulArrow_Compare, fInterval);
            fInterval += CpLabel.GetComposeDist(CpLabel.eSortType.RIGHT, m_ulArrow_Compare, 4.0f);
            CpLabel.SetLabelPos(CpLabel.eSortType.RIGHT, m_ulCompare, m_ulBracket, fInterval);

            fInterval = 0;
            CpLabel.SetLabelPos(CpLabel.eSortType.RIGHT, m_ulNewRank, m_ulNewRank, fInterval);
            fInterval += CpLabel.GetComposeDist(CpLabel.eSortType.RIGHT, m_ulNewRank, 10.0f);
            CpLabel.SetLabelPos(CpLabel.eSortType.RIGHT, m_ulCompare, m_ulArrow_New, fInterval);
            fInterval += CpLabel.GetComposeDist(CpLabel.eSortType.RIGHT, m_ulArrow_New, 10.0f);
            CpLabel.SetLabelPos(CpLabel.eSortType.RIGHT, m_ulCompare, m_ulOldRank, fInterval);
        }
    }

    public void UpdateUI_BattleArena_Lose()
    {
        m_goWinReward.SetActive(false);
        m_ArenaWin_Root.gameObject.SetActive(false);
        m_ArenaLose_Root.gameObject.SetActive(true);
        m_goArenaLose_Menu.SetActive(true);
        m_goGuildRaid_Root.SetActive(false);

        m_goLoseExit[0].gameObject.SetActive(true);
        m_goLoseExit[1].gameObject.SetActive(false);

        switch (Main.m_eLanguage)
        {
            case eLanguage.KR:
                m_goLose_KR.SetActive(true);
                break;

            case eLanguage.JP:
                m_goLose_JP.SetActive(true);
                break;

            default:
                m_goLose_EN.SetActive(true);
                break;
        }

        m_goLose_Ok.SetActive(false);
        m_goLoseTitle.SetActive(false);

        SoundMgr.PlayUIEffectSound("BattleLose", 0.7f, 1.0f, -1.0f, eLoadType.AssetBundle);
    }

    /// <summary>
    /// Endless dungeon win: shows the language banner and the exit button, plus the next-floor
    /// button only if a next floor exists. It animates gold, adds this floor's gold to the running
    /// total and, if a next floor exists, starts the automatic advance countdown.
    /// </summary>
    public void UpdateUI_Endless_Win()
    {
        switch (Main.m_eLanguage)
        {
            case eLanguage.KR:
                m_goEndlessWin_KR.SetActive(true);
                break;

            case eLanguage.JP:
                m_goEndlessWin_JP.SetActive(true);
                break;

            default:
                m_goEndlessWin_EN.SetActive(true);
                break;
        }

        m_EndlessWin_Root.SetActive(true);

        // The next floor is table row wIdx + 1. Without it the exit button moves to the centre
        // alone.
        CStageData nextstage = EndlessDungeonTbl.GetData((ushort)(Stage.m_Stage.tbl.wIdx + 1));
        if(nextstage == null)
        {
            m_goEndlessNextBtn.SetActive(false);

            m_goEndlessExitBtn.transform.localPosition = new Vector3(0, -236.5f, -2);
            m_goEndlessExitBtn.SetActive(true);
        }
        else
        {
            m_goEndlessNextBtn.SetActive(true);

            m_goEndlessExitBtn.transform.localPosition = new Vector3(-200.8171f, -236.5f, -2);
            m_goEndlessExitBtn.SetActive(true);
        }

        m_goRewardExp.SetActive(false);
        m_goRewardInfo.SetActive(false);
        

        // Button
        {
            m_goWin_Area.SetActive(false);
            m_goWin_Continue.SetActive(false);
            m_goWin_Lobby.SetActive(false);
            m_goWin_Next.SetActive(false);
            m_goWin_BattleList.SetActive(false);
            m_goWin_ToLabyrinth.SetActive(false);
            m_goGuildRaid_Root.SetActive(false);
        }
        Utility.SetTextWithFont(m_Win_Exp, "");

        m_goLose_Root.SetActive(false);

        SoundMgr.PlayUIEffectSound("BattleWin_1", 0.5f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("BattleWin_2", 0.7f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("MARI_Building_Cannon_Fire", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);

        // TUTORIAL =======================
        if (RewardSys.m_bLobbyEvent && !Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_0))
        {
            // 로비 이벤트
            m_goEndlessExitBtn.SetActive(false);
            // During the endless-dungeon lobby event, both buttons give way to a touch screen that
            // issues SC_ButtonCombine with values 2 and 0.
            m_goEndlessNextBtn.SetActive(false);

            CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 2.5f, false);
            m_upTouchScreen.alpha = 0;
            CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
            CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

            m_cmdTouchScreen.Cmd = eCmd.SC_ButtonCombine;
            m_cmdTouchScreen.UICmd = "SC_ButtonCombine";
            m_cmdTouchScreen.Value[0] = 2;
            m_cmdTouchScreen.Value[1] = 0;
        }
        // ================================

        // 보상정보
        m_goWinReward.SetActive(true);
        
        // Reward Animation
        for (int i = 0; i < m_aRewardInfo.Count; i++)
        {
            S_REWARD data = m_aRewardInfo[i];
            switch (data.type)
            {
                case eRewardType.Gold:
                {
                    CpDebug.Log("Gold");
                    CpDebug.Log("Idx = " + i.ToString() + " :: Count = " + m_aRewardInfo.Count.ToString());

                    Utility.SetTextWithFont(m_ulRewardValue[i], "+0");

                    m_usRewardIcon[i].spriteName = "Img_Lobby_Gold";
                    m_usRewardIcon[i].MakePixelPerfect();

                    SetPos_RewardGold(m_goRewardInfo, Stage.m_Stage.tbl.StageType);

                    CpTweenCmd.Active(m_goReward, m_goRewardInfo, true, m_fActiveInfo, false);
                    m_goRewardInfo.transform.localScale = new Vector3(3, 3, 1.0f);
                    CpTweenCmd.Scale(m_goRewardInfo, 0.15f, Vector3.one, 0.1f, UITweener.Method.EaseIn, UITweener.Style.Once);
                    CpTweenCmd.SetAlpha(m_goReward, m_goRewardInfo, 0.15f, 1.0f, 0.0f, 0.1f, UITweener.Method.EaseIn, UITweener.Style.Once);

                    int term = (int)(m_aRewardInfo[i].nValue / 10);
                    int nCalcValue = 0;
                    for (int index = 0; index < 10; index++)
                    {
                        S_REWARD tmp = m_aRewardInfo[i];
                        nCalcValue = tmp.nValue - (term * (9 - index));
                        CpTweenCmd.Label(m_ulRewardValue[i].gameObject, "+" + nCalcValue.ToString(), new Color(0, 0, 0), 0.05f * (index + 1) + 0.2f, false);
                    }

                }
                break;

                default:
                break;
            }
        }

        // Mathf.Max clamps a negative gold value to 0, so the running total never goes down.
        if(RewardSys.m_nGold != 0) 
        {
            Stage.m_nAccmulateGoldInStage += Mathf.Max(RewardSys.m_nGold, 0);
        }

        string sGold = Stage.m_nAccmulateGoldInStage.ToString();

        m_ulEndlessAccumulateGold.text = sGold;
        Utility.SetTextWithFont(m_ulEndlessGold, sGold);
        Utility.SetTextWithFont(m_ulEndlessNextFloor, KW.Get("STR_END_00"));

        CStageData Nextstage = EndlessDungeonTbl.GetData((ushort)(Stage.m_Stage.tbl.wIdx + 1));

        if(Nextstage != null)
        {
            // The handle is kept so StopEnterNextFloorCoroutine can cancel the advance.
            m_scEndlessNextFloor = scEndlessNextFloor();
            this.StartCoroutine(m_scEndlessNextFloor);
        }
    }

    /// <summary>
    /// Counts down from 5 to 1 seconds on the cost label, one second per step, then moves to the
    /// next floor. Stopping it within those five seconds cancels the move, and destroying the
    /// screen's GameObject stops it as well, since the coroutine runs on this component.
    /// </summary>
    public IEnumerator scEndlessNextFloor()
    {
        Utility.SetTextWithFont(m_ulEndlessNextFloorCost, "5" + KW.Get("STR_SECOND"));
        yield return new WaitForSeconds(1.0f);

        Utility.SetTextWithFont(m_ulEndlessNextFloorCost, "4" + KW.Get("STR_SECOND"));
        yield return new WaitForSeconds(1.0f);

        Utility.SetTextWithFont(m_ulEndlessNextFloorCost, "3" + KW.Get("STR_SECOND"));
        yield return new WaitForSeconds(1.0f);

        Utility.SetTextWithFont(m_ulEndlessNextFloorCost, "2" + KW.Get("STR_SECOND"));
        yield return new WaitForSeconds(1.0f);

        Utility.SetTextWithFont(m_ulEndlessNextFloorCost, "1" + KW.Get("STR_SECOND"));
        yield return new WaitForSeconds(1.0f);

        CpCmd.Cmd_SC_GoToNextFloor();

        yield return null;
    }

    /// <summary>
    /// Does nothing when no screen is open or no countdown was started.
    /// </summary>
    public static void StopEnterNextFloorCoroutine()
    {
        if(m_This == null) return;
        if(m_This.m_scEndlessNextFloor != null)
            m_This.StopCoroutine(m_This.m_scEndlessNextFloor);
    }

    /// <summary>
    /// Endless dungeon loss: shows the results title texture, a new-record mark, the total gold,
    /// the floor reached and the run time.
    /// </summary>
    public void UpdateUI_Endless_Lose()
    {
        m_goWinReward.SetActive(false);
        m_ArenaWin_Root.gameObject.SetActive(false);
        m_ArenaLose_Root.gameObject.SetActive(false);
        m_goGuildRaid_Root.SetActive(false);        // 길드 레이드

        m_goEndlessLose_Root.SetActive(true);

        // The title texture name is the base name plus the nation code, so each region gets its
        // own image.
        string sRootName = "Img_EB_BattleResults_Title" + Def.GetNationCode();
        CpTweenCmd.Texture(m_ulEndlessLose_text.gameObject, "UITexture_Etc", sRootName, 0.0f, false, eShader.Alpha);

        // 최고층 갱신은 update_BestRecord에서 이미 갱신.
        if (Stage.m_Stage.tbl != null && User.EndlessDungeon.nTotal_Record_Floor < Stage.m_Stage.tbl.wIdx)
        {
            // Shown only when this floor's wIdx is above the saved total record.
            m_usNewRecord.gameObject.SetActive(true);
            m_ulgoLoseNewRecord.gameObject.SetActive(true);
        }

        Utility.SetTextWithFont(m_ulEndlessAccumulateGold, Stage.m_nAccmulateGoldInStage.ToString());

        // Converts the dungeon index to a "group-floor" label with five floors per group. wIdx 1
        // gives 1-1, wIdx 5 gives 1-5, wIdx 7 gives 2-2 and wIdx 10 gives 2-5.
        int nCurWIdx = (Stage.m_Stage.tbl.wIdx - 1) / 5 + 1;
        int nCurFloor = (Stage.m_Stage.tbl.wIdx - 1) % 5 + 1;

        Utility.SetTextWithFont(m_ulEndlessRecordFloor, string.Format("{0}-{1}", nCurWIdx, nCurFloor));

        // Only the minutes and seconds parts of the TimeSpan are shown. A run of 1 h 5 min 3 s
        // displays as "05 : 03".
        System.TimeSpan t = System.TimeSpan.FromSeconds(Stage.m_fEndlessDungeonAccumulateTime);
        Utility.SetTextWithFont(m_ulEndlessTotalTime, string.Format("{0} : {1}", t.Minutes.ToString("D2"), t.Seconds.ToString("D2")));

        SoundMgr.PlayUIEffectSound("BattleLose", 0.7f, 1.0f, -1.0f, eLoadType.AssetBundle);
    }

    /// <summary>
    /// Guild raid result: shows accumulated ally damage and whether it beats the guild's top score,
    /// then a blinking touch screen. It stops early, after the title, if the player has no guild
    /// info.
    /// </summary>
    public void UpdateUI_GuildRaid()
    {
        m_goWinReward.SetActive(false);
        m_ArenaWin_Root.gameObject.SetActive(false);
        m_ArenaLose_Root.gameObject.SetActive(false);      // 투기장, 무한의 회랑
        m_goEndlessLose_Root.SetActive(false);

        m_goGuildRaid_Root.SetActive(true);                 // 길드 레이드, 이벤트 레이드

        string sRootName = "Img_EB_BattleResults_Title" + Def.GetNationCode();
        CpTweenCmd.Texture(m_utGuildRaid_text.gameObject, "UITexture_Etc", sRootName, 0.0f, false, eShader.Alpha);

        NETWORK.Protocol.GUILD_MEMBER_DATA MyInfo = Guild.GetMyGuildInfo();

        if (MyInfo == null) return;

        Utility.SetTextWithFont(m_ulGuildRaidRecord, "+" + KW.Get("m_ulGuildCoid"));
        // The "n0" format adds thousand separators, so 1234567 shows as 1,234,567.
        Utility.SetTextWithFont(m_ulGuildRaidRecord, Stage.m_nAllyAccuDamage.ToString("n0"));

        // The new-record mark needs damage strictly greater than the stored top score, so a tie
        // does not count.
        if (Stage.m_nAllyAccuDamage > Guild.m_nGuildRaidTopScore)
        {
            m_ulGuildNewRecord.gameObject.SetActive(true);
            m_usGuildNewRecord.gameObject.SetActive(true);
        }
        else
        {
            m_ulGuildNewRecord.gameObject.SetActive(false);
            m_usGuildNewRecord.gameObject.SetActive(false);
        }

        CpTweenCmd.Active(gameObject, m_usGRaidTouchScreen.gameObject, true, 2.5f, false);
        m_usGRaidTouchScreen.alpha = 0;
        CpTweenCmd.Alpha(m_usGRaidTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
        CpTweenCmd.Alpha(m_usGRaidTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);
    }

    /// <summary>
    /// Hall of heroes win: reuses the arena win panel with no menu and empty rank labels, shows a
    /// hint text, and makes the touch screen blink after 1 s. A tap sends SC_ButtonCombine with
    /// values 4 and 0.
    /// </summary>
    public void UpdateUI_HallOfHeros_Win()
    {
        m_goWinReward.SetActive(false);
        m_ArenaWin_Root.SetActive(true);
        m_goArenaWin_Menu.SetActive(false);
        m_ArenaLose_Root.SetActive(false);

        m_goArenaRank.SetActive(false);
        m_goArenaCompare.SetActive(false);

        m_goGuildRaid_Root.SetActive(false);

        m_usFlag[0].gameObject.SetActive(false);
        m_usFlag[1].gameObject.SetActive(false);
        m_usFlag[2].gameObject.SetActive(false);

        m_goExit[0].gameObject.SetActive(true);
        m_goExit[1].gameObject.SetActive(false);

        SoundMgr.PlayUIEffectSound("BattleWin_1", 0.5f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("BattleWin_2", 0.7f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("MARI_Building_Cannon_Fire", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);
        SoundMgr.PlayUIEffectSound("BArenaWin", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);

        CpTweenCmd.Active(m_ArenaWin_Root, m_goArenaRank, true, 2.3f, false);
        m_ulArenaResult.text = "";
        Utility.SetTextWithFont(m_ulCompare, "");
        Utility.SetTextWithFont(m_ulArrow_Compare, "");
        Utility.SetTextWithFont(m_ulBracket, "");

        Utility.SetTextWithFont(m_ulNewRank, "");
        Utility.SetTextWithFont(m_ulArrow_New, "");
        Utility.SetTextWithFont(m_ulOldRank, "");
        Utility.SetTextWithFont(m_ulDescription, KW.Get("STR_HINTHEROARENA02"));

        CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 1f, false);
        m_upTouchScreen.alpha = 0;
        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

        m_cmdTouchScreen.Cmd = eCmd.SC_ButtonCombine;
        m_cmdTouchScreen.UICmd = "SC_ButtonCombine";
        m_cmdTouchScreen.Value[0] = 4;
        m_cmdTouchScreen.Value[1] = 0;
    }

    /// <summary>
    /// Hall of heroes loss: the arena lose panel without its menu, the language title, and the same
    /// touch command as the win.
    /// </summary>
    public void UpdateUI_HallOfHeros_Lose()
    {
        m_goWinReward.SetActive(false);
        m_ArenaWin_Root.gameObject.SetActive(false);
        m_ArenaLose_Root.gameObject.SetActive(true);
        m_goArenaLose_Menu.SetActive(false);
        m_goGuildRaid_Root.SetActive(false);

        m_goLoseExit[0].gameObject.SetActive(true);
        m_goLoseExit[1].gameObject.SetActive(false);

        switch (Main.m_eLanguage)
        {
            case eLanguage.KR:
                m_goLose_KR.SetActive(true);
                break;

            case eLanguage.JP:
                m_goLose_JP.SetActive(true);
                break;

            default:
                m_goLose_EN.SetActive(true);
                break;
        }

        m_goLose_Ok.SetActive(false);
        m_goLoseTitle.SetActive(false);

        SoundMgr.PlayUIEffectSound("BattleLose", 0.7f, 1.0f, -1.0f, eLoadType.AssetBundle);

        CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 1f, false);
        m_upTouchScreen.alpha = 0;
        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

        m_cmdTouchScreen.Cmd = eCmd.SC_ButtonCombine;
        m_cmdTouchScreen.UICmd = "SC_ButtonCombine";
        m_cmdTouchScreen.Value[0] = 4;
        m_cmdTouchScreen.Value[1] = 0;
    }

    /// <summary>
    /// Real-time raid loss: the arena lose panel, and a tap opens raid info with value 11, the same
    /// as a real-time raid win.
    /// </summary>
    public void UpdateUI_RealRaid_Lose()
    {
        m_goWinReward.SetActive(false);
        m_ArenaWin_Root.gameObject.SetActive(false);
        m_ArenaLose_Root.gameObject.SetActive(true);
        m_goArenaLose_Menu.SetActive(false);
        m_goGuildRaid_Root.SetActive(false);

        m_goLoseExit[0].gameObject.SetActive(true);
        m_goLoseExit[1].gameObject.SetActive(false);

        switch (Main.m_eLanguage)
        {
            case eLanguage.KR:
                m_goLose_KR.SetActive(true);
                break;

            case eLanguage.JP:
                m_goLose_JP.SetActive(true);
                break;

            default:
                m_goLose_EN.SetActive(true);
                break;
        }

        m_goLose_Ok.SetActive(false);
        m_goLoseTitle.SetActive(false);

        SoundMgr.PlayUIEffectSound("BattleLose", 0.7f, 1.0f, -1.0f, eLoadType.AssetBundle);

        CpTweenCmd.Active(gameObject, m_upTouchScreen.gameObject, true, 1f, false);
        m_upTouchScreen.alpha = 0;
        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
        CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);

        m_cmdTouchScreen.Cmd = eCmd.OpenRaidInfo;
        m_cmdTouchScreen.UICmd = "OpenRaidInfo";
        m_cmdTouchScreen.Value[0] = 11;
    }

    /// <summary>
    /// Step 0 calls End. End resets m_nStep to -1 and m_Type to CNT, so the increment here leaves
    /// the step at 0 and Update stops routing to this method.
    /// </summary>
    public void Update_End()
    {
        switch (m_nStep)
        {
            case 0:
                {
                    End();
                    m_nStep++;
                }
                break;

            case 1:
                {
                    // 이벤트 대기
                }
                break;
        }
    }

    /// <summary>
    /// Plays the level-up effect once. The RewardSys flag is cleared here, so a later win does not
    /// replay it.
    /// </summary>
    public void UpdateUI_Win_UserLvUp()
    {
        if(!RewardSys.m_bLvUp) return;
        RewardSys.m_bLvUp = false;
        m_goUserLvUpEfx.SetActive(true);
    }

    /// <summary>
    /// Fixed positions for five indices in two columns: 0 gives (0, 0), 1 and 2 are at x 0, and 3
    /// and 4 at x 245, with y -50 or -93. For example, index 3 gives (245, -50, -1). Any other
    /// index gives (0, 0, -1).
    /// </summary>
    public Vector3 Update_RewardPos(int nIndex)
    {
        Vector3 vecPos = new Vector3(0, 0, -1.0f);

        switch (nIndex)
        {
            case 0: break;
            case 1: vecPos.x = 0.0f; vecPos.y = -50.0f; break;
            case 2: vecPos.x = 0.0f; vecPos.y = -93.0f; break;
            case 3: vecPos.x = 245.0f; vecPos.y = -50.0f; break;
            case 4: vecPos.x = 245.0f; vecPos.y = -93.0f; break;
            default: break;
        }
        return vecPos;
    }
    /// <summary>
    /// Per-frame work happens only while m_Type is End, which drives the close through Update_End.
    /// </summary>
    void Update()
    {
        switch (m_Type)
        {
            case RewardSys.eType.End: Update_End(); break;
        }
    }

    /// <summary>
    /// Normal stages only: shows the reward for the stage's max level, a progress gauge toward it,
    /// and a claim button that is clickable only when the stage is at its level limit with full
    /// EXP.
    /// </summary>
    public void UpdateUI_Win_StageMaxLvReward()
    {
        if(Stage.m_Stage == null || Stage.m_Stage.tbl == null) return;

        switch(Stage.m_Stage.tbl.StageType)
        {
            case eStageType.Normal:
            {
                m_goWin_StageMaxLvButton.SetActive(true);
                m_goStageMaxLvReward.SetActive(true);

                CpTweenCmd.SetAlpha(m_Win_Root, m_goWin_StageMaxLvButton, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
                CpTweenCmd.SetAlpha(m_Win_Root, m_goStageMaxLvReward, 0.2f, 1.0f, 0.2f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
            }
            break;

            default:
            {
                m_goWin_StageMaxLvButton.SetActive(false);
                m_goStageMaxLvReward.SetActive(false);

                return;
            }
        }

        eRewardType type = (eRewardType)Stage.m_Stage.tbl.nMaxlv_Kind;

        switch(type)
        {
            case eRewardType.Item:
            case eRewardType.Card:
            case eRewardType.Gold:
            case eRewardType.HeroCoin:
            case eRewardType.Gem:
            case eRewardType.GP:
            case eRewardType.GCoin:
            {
                // Weapons and armour are shown through UpdateData with -1. Every other item type
                // shows the configured count. When the table has no entry, the slot is left as it
                // was.
                CItemData itemTbl = ItemTbl.GetData(Stage.m_Stage.tbl.Maxlv_Code);

                CItem item = new CItem();
                item.m_Tbl = itemTbl;

                if(itemTbl != null)
                {
                    switch(itemTbl.itemType)
                    {
                        case eItemType.Weapon:
                        case eItemType.Armor:
                        {
                            m_RewardMaxItem.UpdateData(item, -1);
                            m_RewardMaxItem.gameObject.SetActive(true);
                            m_RewardMaxUnit.gameObject.SetActive(false);
                            break;
                        }
                        default:
                        {
                            m_RewardMaxItem.UpdateMsgData(item, Stage.m_Stage.tbl.nMaxlv_Count);
                            m_RewardMaxItem.gameObject.SetActive(true);
                            m_RewardMaxUnit.gameObject.SetActive(false);
                            break;
                        }
                    }
                }
            }
            break;

            case eRewardType.Unit:
            {
                CUnitData unitTbl = UnitTbl.GetData(Stage.m_Stage.tbl.Maxlv_Code);

                if(unitTbl != null)
                {
                    CUnitInfo unit = new CUnitInfo();
                    unit.tbl = unitTbl;
                    m_RewardMaxUnit.UpdateUI(unit, false, true, true);
                    m_RewardMaxUnit.gameObject.SetActive(true);
                    m_RewardMaxItem.gameObject.SetActive(false);
                }
            }
            break;
        }

        // Shows current over needed EXP. For example, wExp 30 of 50 shows "30 / 50" and fills the
        // gauge to 0.6. The cast to float keeps the division from truncating to 0.
        Utility.SetTextWithFont(m_ulMaxRewardCnt, Stage.m_Stage.m_Data.wExp.ToString() + " / " + Stage.m_Stage.tbl.nDungeonExp);
        m_usStageMaxLvGague.fillAmount = (Stage.m_Stage.m_Data.wExp)/(float)Stage.m_Stage.tbl.nDungeonExp;
        m_usStageMaxLvGague.gameObject.SetActive(true);
               
        // The button becomes clickable only at the level limit with EXP at or above the target.
        // The collider is what allows the tap, and the sprite only shows the state.
        if(Stage.m_Stage.m_Data.byLevel == Stage.m_Stage.tbl.nLimitLv && 
        Stage.m_Stage.m_Data.wExp >= Stage.m_Stage.tbl.nDungeonExp)
        {
            m_usStageMaxLvButton.spriteName = "Btn_RN02";
            m_StageMaxLvCol.enabled = true;
        }
        else
        {
            m_usStageMaxLvButton.spriteName = "Btn_RN05";
            m_StageMaxLvCol.enabled = false;
        }
    }
}
