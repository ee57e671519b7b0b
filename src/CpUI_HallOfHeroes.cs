/*
 * Builds and drives the Hall of Heroes window as one static instance held in m_This, created by
 * LoadRes and torn down by Show(false). Show(true) loads the prefab and pools on first use,
 * applies the reward-label correction once, then calls UpdateUI. UpdateUI switches between two
 * panes: the room list, backed by User.BattleRoomList, and the battle detail, backed by
 * BattleRecord.m_BattleRecordInfo. Both panes use recycled CpUIList slots that call back into
 * UpdateUI_ListSlot and UpdateUI_InfoSlot. Every state change ends with a pass that reapplies all
 * localized KW strings, and ShowHeroReward separately opens or closes the additional-reward popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class CpUI_HallOfHeroes : MonoBehaviour {

    /// <summary>
    /// Set by LoadRes and cleared by Show(false); the static methods all work through this
    /// reference, and IsShow is true while it is set.
    /// </summary>
    public static CpUI_HallOfHeroes m_This = null;

    public enum eUIState
    {
        Default,
        Info,
        Summon,
        CNT,
    }
    /// <summary>
    /// Holds the last state passed to UpdateUI, stored even for Summon; it starts at CNT.
    /// </summary>
    public static eUIState m_UIState    = eUIState.CNT;


    /// <summary>
    /// Seven pooled list slots and seven pooled info slots are filled by LoadRes; CpUIList recycles
    /// them over any number of data rows.
    /// </summary>
    [HideInInspector] public CpUI_HallOfHeroesList_Item[]   m_aCpUI_List    = new CpUI_HallOfHeroesList_Item[7];
    [HideInInspector] public CpUI_HallOfHeroesInfo_Item[]   m_aCpUI_Info    = new CpUI_HallOfHeroesInfo_Item[7];

    /// <summary>
    /// Fixed at five entries: slot 0 holds the boss and slots 1 to 4 hold the other mobs in
    /// UpdateUI_BattleInfo.
    /// </summary>
    [HideInInspector] public CpUI_UnitSlot[]   m_aEnemyUnitSlot             = new CpUI_UnitSlot[5];
    [HideInInspector] public CpUI_UnitIcon[]   m_aEnemyUnit                 = new CpUI_UnitIcon[5];
    [HideInInspector] public UILabel[] m_ulKillHero                         = new UILabel[5];

    public CpUIList m_CpUIList_List;
    public GameObject m_goListRoot;

    public CpUIList m_CpUIList_Info;
    public GameObject m_goInfoRoot;

    public CpUI_HallOfHeroesList_Item m_MyList;
    public GameObject m_goBattleList;
    public GameObject m_goBattleInfo;
    public GameObject m_goSummonInfo;
    public GameObject m_goEmptyMyInfo;
    public GameObject m_goEmptyList;
    public GameObject m_goMyBattleInfo;

    // 나의 정보
    public UILabel  m_ulMyRemainingValue;
    public UISprite m_usMyGauge;
    
    // 전투 정보
    public UILabel  m_ulEnemyBossName;
    public UILabel  m_ulEnemyBossLevel;

    public GameObject m_goInfoBattleStart;
    public GameObject m_goInfoBattleEnd;

    /// <summary>
    /// Indexed in parallel with m_aEnemyUnitSlot and must hold at least five entries, because
    /// LoadRes parents one kill label under each of the first five.
    /// </summary>
    public GameObject[] m_goEnemyUnitMask;

    // 추가보상
    public GameObject m_goAdditionalHeroReward;             // 추가보상 창
    public GameObject m_goAdditionalHeroRefreshBtn;         // 교체하기 버튼
    public CpUI_UnitSlot[]  m_aRewardUnitSlot;              // 추가보상 유닛
    public UILabel m_ulAdditionalHeroRefreshCount;
    public UILabel m_ulRefreshCountEmpty;

    // 다국어
    public UILabel m_uIHeroReward;
    public UILabel m_ulSummonInfo;
    public UILabel[] m_ulNextReward;        // STR_HOH_REWARDCOUNT
    public UILabel[] m_ulNoneSummonHero;
    public UILabel[] m_ulSummon;
    public UILabel  m_ulSummonHeroList;     // STR_HOH_SUMMONLIST
    public UILabel  m_ulBattleInfoString;
    public UILabel  m_ulSummoner;
    public UILabel  m_ulSummonHero;        // STR_HOH_TARGET
    public UILabel  m_ulBattleStart;        // STR_HOH_BATTLESTART
    public UILabel  m_ulBattleEnd;          // STR_HOH_COMBATEND
    public UILabel  m_uIBtnRefresh;        // STR_REFRESH_00
    public UILabel  m_uIBtnRefresh2;       // STR_REFRESH_00
    public UILabel m_ulSelecBattleTime;

    /// <summary>
    /// Shared across instances and not touched by anything here.
    /// </summary>
    public static List<CItem> HeroStone = new List<CItem>();

    /// <summary>
    /// Makes KW_CorrectionReward run once per window instance; Show(false) resets it before the
    /// instance is destroyed.
    /// </summary>
    private bool m_bCorrection = false;



    /// <summary>
    /// Must run before any instance method; the slot loops index m_This fields, so a missing
    /// component on the prefab returns early before any slot is built.
    /// </summary>
    public static void LoadRes()
    {
        GameObject goObj = ResourceMgr.Instantiate("UI", "HallOfHeroes", eLoadType.AssetBundle) as GameObject;

        m_This = goObj.GetComponent<CpUI_HallOfHeroes>();
        if (m_This == null)
        {
            CpDebug.Log("CpUI_Store 없음 Prefabs/UI/HallOfHeroes");
            return;
        }

        
        GameObject goSlot = ResourceMgr.Load("UI", "HallOfHeroes_ListSlot", eLoadType.AssetBundle) as GameObject;
        GameObject goInfoSlot = ResourceMgr.Load("UI", "HallOfHeroes_InfoSlot", eLoadType.AssetBundle) as GameObject;
        for (int i = 0; i < 7; ++i)
        {
            GameObject goCreate     = Object.Instantiate(goSlot) as GameObject;
            goCreate.transform.parent           = m_This.m_CpUIList_List.transform;
            goCreate.name                       = i.ToString();
            m_This.m_aCpUI_List[i]              = goCreate.GetComponent<CpUI_HallOfHeroesList_Item>();
            // Each list button carries its own pool index so a click can tell which slot was
            // pressed.
            m_This.m_aCpUI_List[i].m_BtnCmd.Value[0] = i;   // (버튼 이벤트 임시)모델의 인덱스 대입

            GameObject goInfoCreate = Object.Instantiate(goInfoSlot) as GameObject;
            goInfoCreate.transform.parent = m_This.m_CpUIList_Info.transform;
            goInfoCreate.name = i.ToString();
            m_This.m_aCpUI_Info[i] = goInfoCreate.GetComponent<CpUI_HallOfHeroesInfo_Item>();
        }

        // The update callbacks are wired only after all seven slots exist, so CpUIList never calls
        // back into an unfilled slot.
        m_This.m_CpUIList_List.Init();
        m_This.m_CpUIList_List.onUpdateList = m_This.UpdateUI_ListSlot;
        m_This.m_CpUIList_List.Reposition();

        m_This.m_CpUIList_Info.Init();
        m_This.m_CpUIList_Info.onUpdateList = m_This.UpdateUI_InfoSlot;
        m_This.m_CpUIList_Info.Reposition();

        
        // 진행 하단 슬롯
        GameObject goEnemyResultslot = ResourceMgr.Load("UI", "HallOfHeroes_EnemySlot", eLoadType.AssetBundle) as GameObject;
        for (int i = 0; i < 5; ++i)
        {
            GameObject create = Object.Instantiate(goEnemyResultslot) as GameObject;

            create.transform.parent = m_This.m_goBattleInfo.transform;
            create.name = string.Format("slot_enemy_Result_{0}", i);
            m_This.m_aEnemyUnitSlot[i] = create.GetComponent<CpUI_UnitSlot>();

            // Spaces the enemy slots 124 units apart from x = -245; for example, i = 3 gives -245
            // + 372 = 127.
            create.transform.localPosition = new Vector3(-245f + (124f * i), 270f, -10);
            create.transform.localScale = new Vector3(0.76f, 0.76f, 0.76f);
            m_This.m_aEnemyUnitSlot[i].m_grade_bg.transform.localScale = new Vector3(156f, 226f, 1f);
            // Slot 0 is the boss slot, so it overrides the shared layout with a larger scale and
            // its own offset.
            if (i == 0)
            {
                create.transform.localPosition = new Vector3(-257.5f, 285.5f, -10);
                create.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                m_This.m_aEnemyUnitSlot[i].m_grade_bg.transform.localScale = new Vector3(160f, 226f, 1f);
            }
        }

        GameObject goResultKillLabel = ResourceMgr.Load("UI", "HallOfHearoes_labelkill", eLoadType.AssetBundle) as GameObject;
        for (int i = 0; i < 5; ++i)
        {
            GameObject create = Object.Instantiate(goResultKillLabel) as GameObject;
            // Each kill label is a child of its mask, so it appears and disappears with the mask
            // that UpdateUI_BattleInfo toggles for dead units.
            create.transform.parent = m_This.m_goEnemyUnitMask[i].transform;
            create.name = "label_kill";
            m_This.m_ulKillHero[i] = create.GetComponent<UILabel>();

            create.transform.localPosition = new Vector3(57f, 146f, -25);
            if (i == 0)
                create.transform.localPosition = new Vector3(60f, 171f, -25);
        }


        // Parenting happens after all children are built, and local position and scale are reset
        // so the window sits at the clipping root's origin.
        goObj.transform.parent              = UIMgr.UIClipping.transform;
        goObj.transform.localPosition       = new Vector3(0f, 0f, 0f);
        goObj.transform.localScale          = new Vector3(1f, 1f, 1f);
     
        UIMgr.AdjustUISize(goObj);
    }

    /// <summary>
    /// Calling with false destroys the window and returns null. Calling with true builds the window
    /// if needed and returns the live instance. nState is cast to eUIState.
    /// </summary>
    public static CpUI_HallOfHeroes Show(bool bShow, int nState = 0)
    {
        if (!bShow)
        {
            if (m_This == null)
                return null;
            
            m_This.m_bCorrection = false;
            Destroy(m_This.gameObject);
            m_This = null;
            return m_This;
        }


        if (m_This == null)
        {
            LoadRes();
        }
        // Runs before UpdateUI. The guard flag limits it to once per instance, although
        // UpdateUI_KW later rewrites the same two labels.
        m_This.KW_CorrectionReward();
            

        m_This.UpdateUI(nState);

        // Chains the boss tutorials: Random_Boss_1 starts once Random_Boss_0 is done, and
        // Random_Boss_2 starts only when both earlier steps are done and it is not.
        if (Tutorial.CheckTutorial(eTutorial_1.Random_Boss_1) == false)
        {
            if (Tutorial.CheckTutorial(eTutorial_1.Random_Boss_0) == true)
                Tutorial.StartTutorial(eTutorial_1.Random_Boss_1);
        }
        else
        {
            if (Tutorial.CheckTutorial(eTutorial_1.Random_Boss_2) == false)
            {
                if (Tutorial.CheckTutorial(eTutorial_1.Random_Boss_0) == true && Tutorial.CheckTutorial(eTutorial_1.Random_Boss_1) == true)
                    Tutorial.StartTutorial(eTutorial_1.Random_Boss_2);
            }
        }
        
        return m_This;
    }

    public static bool IsShow()
    {
        if (m_This != null)
            return true;
        return false;
    }

    /// <summary>
    /// Uses the first three entries of BattleRecord.m_aHeroRewardIndex and m_aRewardUnitSlot.
    /// Hiding skips the slot refresh and only deactivates the popup.
    /// </summary>
    public static void ShowHeroReward(bool bShow, byte byRefreshCount = 3)
    {
        if (m_This == null || m_This.m_goAdditionalHeroReward == null)
        {
            MsgBox.Open(eMsgBoxType.Dev, " (ShowHeroReward)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
            return;
        }

        if (bShow == true)
        {
            for (int i = 0; i < 3; ++i)
            {
                CUnitData tbl = UnitTbl.GetData((ushort)BattleRecord.m_aHeroRewardIndex[i]);
                if (tbl == null)
                {
                    MsgBox.Open(eMsgBoxType.Dev, " (ShowHeroReward)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
                    // This early return happens before the final SetActive, so the popup keeps
                    // whatever visibility it had.
                    return;
                }

                CUnitInfo info = new CUnitInfo();
                info.tbl = tbl;
                // Reward previews always show the unit at level 1, with the leader and party
                // markers hidden.
                info.data.byLevel = 1;
                m_This.m_aRewardUnitSlot[i].UpdateUI(info, false);
                m_This.m_aRewardUnitSlot[i].m_leader.gameObject.SetActive(false);
                m_This.m_aRewardUnitSlot[i].m_party.gameObject.SetActive(false);
            }

            // Shows the remaining refreshes out of a fixed 3, so 2 reads "2/3". At zero the
            // refresh button is replaced by the empty-count label.
            if (byRefreshCount > 0)
            {
                m_This.m_goAdditionalHeroRefreshBtn.gameObject.SetActive(true);
                m_This.m_ulRefreshCountEmpty.gameObject.SetActive(false);

                Utility.SetTextWithFont(m_This.m_ulAdditionalHeroRefreshCount, string.Format("{0}/{1}", byRefreshCount, 3), true);
            }
            else
            {
                m_This.m_goAdditionalHeroRefreshBtn.gameObject.SetActive(false);
                m_This.m_ulRefreshCountEmpty.gameObject.SetActive(true);
            }
        }

        m_This.m_goAdditionalHeroReward.gameObject.SetActive(bShow);

        
    }

    /// <summary>
    /// Each branch sets the visibility of both panes explicitly and then fills them. The Summon
    /// case only logs, and UpdateUI_KW runs after every case.
    /// </summary>
    public void UpdateUI(int nState)
    {
        m_UIState = (eUIState)nState;

        switch ((eUIState)nState)
        {
            case eUIState.Default:
                {
                    
                    // Sorts newest rooms first before the list refresh, so the data indices passed
                    // to UpdateUI_ListSlot follow this order.
                    System.Comparison<CBattleRoomData> func = Sort_HallOfHeroes_Time;
                    User.BattleRoomList.Sort(func);

                    m_goListRoot.gameObject.SetActive(true);
                    m_goInfoRoot.gameObject.SetActive(false);

                    // The empty placeholders start visible; UpdateUI_MyInfo hides them once it
                    // finds data.
                    m_goEmptyMyInfo.gameObject.SetActive(true);
                    m_goEmptyList.gameObject.SetActive(true);

                    m_goBattleList.gameObject.SetActive(true);
                    m_goBattleInfo.gameObject.SetActive(false);
                    m_goSummonInfo.gameObject.SetActive(false);

                    m_goMyBattleInfo.gameObject.SetActive(false);
                    m_MyList.gameObject.SetActive(false);

                    UpdateUI_BattleList();
                    UpdateUI_MyInfo();
                }
                break;
            case eUIState.Info:
                {
                    m_goListRoot.gameObject.SetActive(false);
                    m_goInfoRoot.gameObject.SetActive(true);

                    m_goEmptyMyInfo.gameObject.SetActive(false);
                    m_goEmptyList.gameObject.SetActive(false);

                    m_goBattleList.gameObject.SetActive(false);
                    m_goBattleInfo.gameObject.SetActive(true);
                    m_goSummonInfo.gameObject.SetActive(false);

                    m_goMyBattleInfo.gameObject.SetActive(false);

                    UpdateUI_InfoList();
                    UpdateUI_BattleInfo();
                }
                break;
            case eUIState.Summon:
                Debug.LogFormat("bug - 영웅의 전당 최적화 작업 소환창이랑 분리.");
                break;
        }

        UpdateUI_KW();
    }

    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_ulSummonInfo, KW.Get("STR_HOH_SUMMONSDATA"), true);
        Utility.SetTextWithFont(m_ulNextReward[0], KW.Get("STR_HOH_REWARDCOUNT"), true);
        Utility.SetTextWithFont(m_ulNextReward[1], KW.Get("STR_HOH_REWARDCOUNT"), true);

        Utility.SetTextWithFont(m_ulNoneSummonHero[0], KW.Get("STR_HOH_NOTSUMMON"), true);
        Utility.SetTextWithFont(m_ulNoneSummonHero[1], KW.Get("STR_HOH_NOTSUMMON"), true);
        
        Utility.SetTextWithFont(m_ulSummon[0], KW.Get("STR_HOH_SUMMON"), true);
        Utility.SetTextWithFont(m_ulSummon[1], KW.Get("STR_HOH_SUMMON_01"), true);
        
        Utility.SetTextWithFont(m_ulSummonHeroList, KW.Get("STR_HOH_SUMMONLIST"), true);
        Utility.SetTextWithFont(m_ulBattleInfoString, KW.Get("STR_HOH_MSG_LIST"), true);
        
        Utility.SetTextWithFont(m_ulSummoner, KW.Get("STR_HOH_SUMMONER"), true);
        Utility.SetTextWithFont(m_ulSummonHero, KW.Get("STR_HOH_TARGET"), true);
        Utility.SetTextWithFont(m_ulBattleStart, KW.Get("STR_HOH_BATTLESTART"), true);
        
        Utility.SetTextWithFont(m_ulKillHero[0], KW.Get("STR_HOH_HANDLE"), true);
        Utility.SetTextWithFont(m_ulKillHero[1], KW.Get("STR_HOH_HANDLE"), true);
        Utility.SetTextWithFont(m_ulKillHero[2], KW.Get("STR_HOH_HANDLE"), true);
        Utility.SetTextWithFont(m_ulKillHero[3], KW.Get("STR_HOH_HANDLE"), true);
        Utility.SetTextWithFont(m_ulKillHero[4], KW.Get("STR_HOH_HANDLE"), true);
        Utility.SetTextWithFont(m_ulBattleEnd, KW.Get("STR_HOH_COMBATEND"), true);
        Utility.SetTextWithFont(m_uIBtnRefresh, KW.Get("STR_REFRESH_00"), true);
        Utility.SetTextWithFont(m_uIBtnRefresh2, KW.Get("STR_REFRESH_00"), true);
        Utility.SetTextWithFont(m_ulRefreshCountEmpty, KW.Get("STR_MSG_HOH06"), true);
        Utility.SetTextWithFont(m_uIHeroReward, KW.Get("STR_HOH_ADDREWARD"), true);
    }

    public void KW_CorrectionReward()
    {
        if (m_This == null || m_This.m_bCorrection == true)
            return;

        m_This.m_bCorrection = true;
        Utility.SetTextWithFont(m_ulNextReward[0], KW.Get("STR_HOH_REWARDCOUNT"), true);
        Utility.SetTextWithFont(m_ulNextReward[1], KW.Get("STR_HOH_REWARDCOUNT"), true);
        CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_ulNextReward[0], m_ulMyRemainingValue, 0.0f);

    }

    /// <summary>
    /// Fills the hero-stone gauge out of 10; for example, wHeroStoneExp 4 shows "4/10" with
    /// fillAmount 0.4. It then looks for the first room whose creator name matches the user and
    /// whose byState is 0.
    /// </summary>
    public void UpdateUI_MyInfo()
    {
        Utility.SetTextWithFont(m_ulMyRemainingValue, string.Format("{0}/{1}", User.data.wHeroStoneExp.ToString(), 10), true);
        m_usMyGauge.fillAmount = User.data.wHeroStoneExp / 10f;

        m_goEmptyMyInfo.gameObject.SetActive(true);

        for (int i = 0; i < User.BattleRoomList.Count; ++i)
        {
            if (User.data.chName == User.BattleRoomList[i].m_BattleRoomData.szCreater && User.BattleRoomList[i].m_BattleRoomData.byState == 0)
            {
                m_MyList.UpdateUI(User.BattleRoomList[i]);
                m_MyList.gameObject.SetActive(true);

                // Turns the user's own entry into a button that opens that room's record, passing
                // the value GetListIdx returns for the room's data index.
                m_MyList.m_BtnCmd.Cmd = eCmd.BR_ShowRecordInfo;
                m_MyList.m_BtnCmd.Value[0] = m_CpUIList_List.GetListIdx(i);
                
                m_goEmptyMyInfo.gameObject.SetActive(false);
                break;
            }
        }

        // The empty-list placeholder stays visible when the user has no rooms at all.
        if (User.BattleRoomList.Count > 0)
            m_goEmptyList.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads the current battle record. Of its six mob entries, the one marked as leader goes to
    /// slot 0 and the others go to slots 1 to 4 in order.
    /// </summary>
    public void UpdateUI_BattleInfo()
    {
        CStageData Stage_Tbl = StageTbl.GetData(BattleRecord.m_BattleRecordInfo.m_BRData.wStageIdx);

        if (Stage_Tbl != null)
        {
            int nMobmap = 1;
            for (int i = 0; i < 6; i++)
            {
                if (BattleRecord.m_BattleRecordInfo.m_aMobGenInfo[i].m_byLeader == 1)
                {
                    CUnitData Unit_Tbl = UnitTbl.GetData(BattleRecord.m_BattleRecordInfo.m_aMobGenInfo[i].m_wIdx);
                    if (Unit_Tbl == null)
                    {
                        // When the boss's table row is missing, the boss slot is hidden and the
                        // name, level and mask are left as they were.
                        m_aEnemyUnitSlot[0].gameObject.SetActive(false);
                        continue;
                    }

                    m_aEnemyUnitSlot[0].gameObject.SetActive(true);
                    CUnitInfo unitInfo = new CUnitInfo();
                    unitInfo.tbl = Unit_Tbl;
                    unitInfo.data.byLevel = BattleRecord.m_BattleRecordInfo.m_aMobGenInfo[i].m_byLv;
                    m_aEnemyUnitSlot[0].UpdateUI_HP(unitInfo, BattleRecord.m_BattleRecordInfo.m_aMobGenInfo[i].m_nHp, BattleRecord.m_BattleRecordInfo.m_aMobGenInfo[i].m_nHp_Max);

                    Utility.SetTextWithFont(m_ulEnemyBossName, Unit_Tbl.aName[(int)Main.m_eLanguage], true);
                    Utility.SetTextWithFont(m_ulEnemyBossLevel, "Lv. " + BattleRecord.m_BattleRecordInfo.m_aMobGenInfo[i].m_byLv.ToString(), true);

                    // A unit at zero or negative HP shows its mask, which also shows the kill
                    // label parented to it.
                    if (BattleRecord.m_BattleRecordInfo.m_aMobGenInfo[i].m_nHp <= 0)
                        m_goEnemyUnitMask[0].gameObject.SetActive(true);
                    else
                        m_goEnemyUnitMask[0].gameObject.SetActive(false);
                }
                else
                {
                    // Any non-leader mobs beyond the four side slots are skipped.
                    if (nMobmap >= m_aEnemyUnitSlot.Length)
                        continue;

                    m_aEnemyUnitSlot[nMobmap].m_leader.gameObject.SetActive(false);
                    m_aEnemyUnitSlot[nMobmap].m_party.gameObject.SetActive(false);

                    CUnitData Unit_Tbl = UnitTbl.GetData(BattleRecord.m_BattleRecordInfo.m_aMobGenInfo[i].m_wIdx);
                    // nMobmap is not advanced here, so the next mob with valid data reuses this
                    // hidden slot.
                    if (Unit_Tbl == null)
                    {
                        m_aEnemyUnitSlot[nMobmap].gameObject.SetActive(false);
                        continue;
                    }

                    m_aEnemyUnitSlot[nMobmap].gameObject.SetActive(true);

                    CUnitInfo unitInfo = new CUnitInfo();
                    unitInfo.tbl = Unit_Tbl;
                    unitInfo.data.byLevel = BattleRecord.m_BattleRecordInfo.m_aMobGenInfo[i].m_byLv;
                    m_aEnemyUnitSlot[nMobmap].UpdateUI_HP(unitInfo, BattleRecord.m_BattleRecordInfo.m_aMobGenInfo[i].m_nHp, BattleRecord.m_BattleRecordInfo.m_aMobGenInfo[i].m_nHp_Max);

                    if (BattleRecord.m_BattleRecordInfo.m_aMobGenInfo[i].m_nHp <= 0)
                        m_goEnemyUnitMask[nMobmap].gameObject.SetActive(true);
                    else
                        m_goEnemyUnitMask[nMobmap].gameObject.SetActive(false);

                    // Advances only after a slot is filled, which keeps the shown mobs packed from
                    // slot 1 upward.
                    nMobmap++;
                }
            }
        }
        else
        {
            // Without stage data, the enemy slots are not filled and the timer section keeps its
            // previous state.
            MsgBox.Open(eMsgBoxType.Dev, " (UpdateUI_BattleInfo)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
            return;
        }

        if (BattleRecord.m_BattleRecordInfo.m_BRData.byState == 0)
        {
            // The end time is creation plus 10800 seconds (3 hours). Both times share the same
            // base date, so the base cancels out. For example, tCreate 1000 and server time 5000
            // give 11800 − 5000 = 6800 s, shown as 01:53:20.
            System.DateTime ENDTIME = new System.DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(BattleRecord.m_BattleRecordInfo.m_BRData.tCreate + 10800L);
            System.TimeSpan cTime = ENDTIME - new System.DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);
            // A negative span has no positive component, so a negative part means the window has
            // run out; it then shows 00:00:00 and the end marker.
            if (cTime.Hours < 0 || cTime.Minutes < 0 || cTime.Seconds < 0)
            {
                m_goInfoBattleStart.gameObject.SetActive(false);
                m_goInfoBattleEnd.gameObject.SetActive(true);

                Utility.SetTextWithFont(m_ulSelecBattleTime, "00:00:00", true);
            }
            else
            {
                m_goInfoBattleStart.gameObject.SetActive(true);
                m_goInfoBattleEnd.gameObject.SetActive(false);

                Utility.SetTextWithFont(m_ulSelecBattleTime,
                        string.Format("{0}:{1}:{2}", cTime.Hours.ToString("d2"), cTime.Minutes.ToString("d2"), cTime.Seconds.ToString("d2")), true);
            }
        }
        else
        {
            // A room in any non-zero state shows the end marker and leaves the timer text
            // unchanged.
            m_goInfoBattleStart.gameObject.SetActive(false);
            m_goInfoBattleEnd.gameObject.SetActive(true);
            
        }
            
    }

    /// <summary>
    /// Sets the row count to the number of rooms and refreshes every visible slot through
    /// UpdateUI_ListSlot.
    /// </summary>
    public void UpdateUI_BattleList()
    {
        m_CpUIList_List.m_nItemCnt = User.BattleRoomList.Count;

        m_CpUIList_List.Reposition();
        m_CpUIList_List.UpdateListAll();
    }

    public void UpdateUI_InfoList()
    {
        // Sizes the detail list by the record's entries; each visible slot is filled by
        // UpdateUI_InfoSlot.
        m_CpUIList_Info.m_nItemCnt = BattleRecord.m_BattleRecordInfo.m_aBRInfo.Count;

        m_CpUIList_Info.Reposition();
        m_CpUIList_Info.UpdateListAll();
    }

    /// <summary>
    /// CpUIList callback: nListIdx selects a pooled slot and nDataIdx a row of the sorted room
    /// list; slots past the end of the data are hidden.
    /// </summary>
    public void UpdateUI_ListSlot(int nListIdx, int nDataIdx)
    {
        if (nDataIdx < 0 || nDataIdx >= User.BattleRoomList.Count)
        {
            m_aCpUI_List[nListIdx].gameObject.SetActive(false);
            return;
        }

        CBattleRoomData Data = User.BattleRoomList[nDataIdx];
        m_aCpUI_List[nListIdx].gameObject.SetActive(true);
        m_aCpUI_List[nListIdx].UpdateUI(Data);

        Utility.SetTextWithFont(m_aCpUI_List[nListIdx].m_ulSummoner, KW.Get("STR_HOH_SUMMONER"), false);
        Utility.SetTextWithFont(m_aCpUI_List[nListIdx].m_ulSummonHero, KW.Get("STR_HOH_TARGET"), true);
        
    }

    public void UpdateUI_InfoSlot(int nListIdx, int nDataIdx)
    {
        if (nDataIdx < 0 || nDataIdx >= BattleRecord.m_BattleRecordInfo.m_aBRInfo.Count)
        {
            m_aCpUI_Info[nListIdx].gameObject.SetActive(false);
            return;
        }

        // The MVP flag is set for the entry whose name equals the record's szMvp.
        bool bMVP = (BattleRecord.m_BattleRecordInfo.m_BRData.szMvp == BattleRecord.m_BattleRecordInfo.m_aBRInfo[nDataIdx].m_Data.szName) ? true : false;
        
        m_aCpUI_Info[nListIdx].gameObject.SetActive(true);
        m_aCpUI_Info[nListIdx].UpdateUI(BattleRecord.m_BattleRecordInfo.m_aBRInfo[nDataIdx], bMVP);

        Utility.SetTextWithFont(m_aCpUI_Info[nListIdx].m_ulContributionRatio, KW.Get("STR_HOH_CONTRIBUTIVENESS"), true);
        Utility.SetTextWithFont(m_aCpUI_Info[nListIdx].m_ulDamage, KW.Get("STR_HOH_DAMAGE"), true);
        Utility.SetTextWithFont(m_aCpUI_Info[nListIdx].m_ulBattleTimes, KW.Get("STR_HOH_COMBATCOUNT"), true);
    }

    /// <summary>
    /// Orders rooms so that larger tCreate comes first: an older lhs returns 1 and sorts after. A
    /// null counts as less than a non-null, so nulls come first.
    /// </summary>
    public static int Sort_HallOfHeroes_Time(CBattleRoomData lhs, CBattleRoomData rhs)
    {
        if (lhs == null && rhs == null)
            return 0;
        else if(lhs != null && rhs == null)
            return 1;
        else if (lhs == null && rhs != null)
            return -1;

        if (lhs.m_BattleRoomData.tCreate == rhs.m_BattleRoomData.tCreate)
            return 0;

        return (lhs.m_BattleRoomData.tCreate < rhs.m_BattleRoomData.tCreate) ? 1 : -1;
    }
}
