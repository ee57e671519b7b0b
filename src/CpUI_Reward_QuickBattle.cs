/*
 * Shows a popup that lists up to ten quick-battle rounds, the experience each party unit and the
 * user gained, and progress toward a stage's max-level reward. The static reward, experience and
 * level-up arrays are only allocated and reset here, so they must be filled before UpdateUI reads
 * them. Init must run once before InitRewardList or any display. Show(true) creates the single
 * instance in m_This the first time, spawning ten reward rows and the party-info panel, and every
 * call then refreshes through UpdateUI. Show(false) fades, shrinks and destroys it. The round to
 * display comes from CpUI_WorldMap.m_nQuickBattleRecvCnt.
 */
using UnityEngine;

public class CpUI_Reward_QuickBattle : MonoBehaviour
{
    [HideInInspector]
    public CpUI_QBRewardItem[] m_aItem = new CpUI_QBRewardItem[10];

    /// <summary>
    /// Indexed by party slot 0–5, not by displayed row, so UpdateUI_RewardExp reads slot i even
    /// after it has skipped earlier slots.
    /// </summary>
    public static int[] m_aUnitExp = new int[6];
    public static bool[] m_aLvUp = new bool[6];
    /// <summary>
    /// Captured from the scroll panel right after creation. UpdateUI_RewardItem restores these when
    /// showing round 0, which returns the list to its starting scroll position.
    /// </summary>
    public static Vector4 m_DefaultClipRage;
    public static Vector3 m_DefaultLocalPos;
    /// <summary>
    /// Null until Init runs. InitRewardList and UpdateUI_RewardItem index entries 0–9 with no null
    /// check.
    /// </summary>
    public static QB_REWARD[] m_aQBReward;
    public static int m_nUserExp;

    public UIDraggablePanel m_DragPanel; // 스크롤 패널

    [HideInInspector]
    public CpUI_QBExpResult m_ExpResult;

    public GameObject m_goBox; // 유닛경험치 상자
    public UIPanel m_ClippingPanel; // 스크롤 
    public GameObject m_goClippingPanelScale; // 스크롤 
    public UILabel m_ulTitle;
    public GameObject m_goBtn;
    public UISprite m_usBg_0;
    public UISprite m_usBg_1;
    public GameObject m_goItemRoot;

    /// <summary>
    /// Allocates the ten reward records. Calling it again replaces any earlier records.
    /// </summary>
    public static void Init()
    {
        m_aQBReward = new QB_REWARD[10];

        for (int i = 0; i < 10; ++i)
        {
            m_aQBReward[i] = new QB_REWARD(true);
        }
    }

    /// <summary>
    /// Resets the existing records in place rather than reallocating them, so Init must have run
    /// first. Also clears the six level-up flags, the six unit experience values and the user
    /// experience.
    /// </summary>
    public static void InitRewardList() 
    {
        for(int i=0; i<10; ++i)
            m_aQBReward[i].Init();

        for (int cnt = 0; cnt < 6; cnt++)
            m_aLvUp[cnt] = false;

        m_nUserExp = 0;

        for (int cnt = 0; cnt < 6; cnt++)
            m_aUnitExp[cnt] = 0;
    }

    /// <summary>
    /// The one live popup, or null when none is shown. Show(false) clears it right away, before the
    /// delayed destroy, so update calls during the fade-out return early.
    /// </summary>
    public static CpUI_Reward_QuickBattle m_This = null;

    /// <summary>
    /// Hiding when nothing is shown does nothing. Showing while already open skips creation and
    /// only refreshes the contents.
    /// </summary>
    public static void Show(bool bShow)
    {
        if (bShow == false)
        {
            if (m_This == null)
                return;

            // The three fades and two shrinks each last 0.2s, and the destroy is scheduled at 0.4s
            // so they finish first.
            TweenAlpha.Begin(m_This.gameObject, 0.2f, 0.0f);
            TweenAlpha.Begin(m_This.m_ClippingPanel.gameObject, 0.2f, 0.0f);
            TweenAlpha.Begin(m_This.m_ExpResult.gameObject, 0.2f, 0.0f);
            // 상자 팝업 애니메이션
            TweenScale Popup = TweenScale.Begin(m_This.m_goBox, 0.2f, new Vector3(0.2f, 0.2f, 0.2f));
            Popup.from = new Vector3(1.0f, 1.0f, 1.0f);
            Popup.method = UITweener.Method.EaseOut;

            Popup = TweenScale.Begin(m_This.m_goClippingPanelScale, 0.2f, new Vector3(0.2f, 0.2f, 0.2f));
            Popup.from = new Vector3(1.0f, 1.0f, 1.0f);
            Popup.method = UITweener.Method.EaseOut;

            CpDestroy.Begin(m_This.gameObject, 0.4f);
            m_This = null;
        }
        else
        {
            if (m_This == null)
            {
                GameObject goPopUp = ResourceMgr.Instantiate("UI", "Reward_QuickBattle", eLoadType.AssetBundle);
                m_This = goPopUp.GetComponent<CpUI_Reward_QuickBattle>();

                // If the prefab lacks the component, this logs and returns with m_This still null,
                // so the next Show(true) tries again.
                if (m_This == null)
                {
                    CpDebug.Log("CpUI_Reward_QuickBattle 없음 Prefabs/UI/Reward_QuickBattle");
                    return;
                }

                GameObject goQuickBattleReward = ResourceMgr.Load("UI", "Reward_QuickBattle_RewardItem", eLoadType.AssetBundle) as GameObject;
                // Rows are named by index under m_goItemRoot at y = -26 - 230*i; for example, row
                // 3 sits at y = -716.
                for (int i = 0; i < 10; ++i)
                {
                    GameObject goItem = Object.Instantiate(goQuickBattleReward) as GameObject;
                    goItem.transform.parent = m_This.m_goItemRoot.transform;

                    goItem.name = i.ToString();
                    m_This.m_aItem[i] = goItem.GetComponent<CpUI_QBRewardItem>();
                    goItem.transform.localPosition = new Vector3(0.0f, -26.0f+i*-230.0f, -20.0f);
                }

                // The party-info panel is stored in m_ExpResult. UpdateKW, UpdateUI_RewardExp and
                // UpdateUI_StageMaxLvReward all write through it.
                GameObject goQBExpResult = ResourceMgr.Instantiate("UI", "Reward_QuickBattle_PartyInfo", eLoadType.AssetBundle);
                goQBExpResult.transform.parent = m_This.m_goBox.transform;
                goQBExpResult.transform.localPosition = new Vector3(0, -130.0f, -7f);
                m_This.m_ExpResult = goQBExpResult.GetComponent<CpUI_QBExpResult>();

                goPopUp.transform.parent = UIMgr.UIClipping.transform;
                goPopUp.transform.localPosition = new Vector3(0.0f, 0.0f, -120.0f);
                goPopUp.transform.localScale = Vector3.one;
                UIMgr.AdjustUISize(goPopUp);

                // The default scroll position and clip range are recorded after parenting and
                // AdjustUISize, so restoring them later matches the laid-out state.
                m_DefaultLocalPos = m_This.m_DragPanel.panel.transform.localPosition;
                m_DefaultClipRage = m_This.m_DragPanel.panel.clipRange;

                goPopUp.SetActive(true);

                // 뒤에 및 나머지 객체 전부 FadeIn
                goPopUp.GetComponent<UIPanel>().alpha = 0.0f;
                TweenAlpha.Begin(goPopUp, 0.2f, 1.0f);

                m_This.m_ClippingPanel.alpha = 0.0f;
                TweenAlpha.Begin(m_This.m_ClippingPanel.gameObject, 0.2f, 1.0f);

                m_This.m_ExpResult.GetComponent<UIPanel>().alpha = 0.0f;
                TweenAlpha.Begin(m_This.m_ExpResult.gameObject, 0.2f, 1.0f);

                // 상자 팝업 애니메이션
                TweenScale Popup = TweenScale.Begin(m_This.m_goBox, 0.2f, new Vector3(1.0f, 1.0f, 1.0f));
                Popup.from = new Vector3(0.2f, 0.2f, 0.2f);
                Popup.method = UITweener.Method.EaseOut;

                Popup = TweenScale.Begin(m_This.m_goClippingPanelScale, 0.2f, new Vector3(1.0f, 1.0f, 1.0f));
                Popup.from = new Vector3(0.2f, 0.2f, 0.2f);
                Popup.method = UITweener.Method.EaseOut;
            }

            // Runs on every Show(true), including repeated calls on an open popup, so each call
            // reveals the current round.
            UpdateUI();
        }
    }

    public static void UpdateUI()
    {
        if (m_This == null)
            return;

        // Localized labels are set first, then the round row, the experience panel and the
        // max-level reward.
        UpdateKW();

        UpdateUI_RewardItem();
        UpdateUI_RewardExp();
        UpdateUI_StageMaxLvReward();
    }

    public static void UpdateKW()
    {
        if (m_This == null)
            return;

        Utility.SetTextWithFont(m_This.m_ulTitle, KW.Get("STR_STAGEINFO_03"), true, true);

        Utility.SetTextWithFont(m_This.m_ExpResult.m_uITitle, "[FFE08C]"+KW.Get("STR_STAGEINFO_05"), true, true);
        Utility.SetTextWithFont(m_This.m_ExpResult.m_ulQuickBattle5BtnTitle, KW.Get("STR_STAGEINFO_02"), true, true);
        Utility.SetTextWithFont(m_This.m_ExpResult.m_ulQuickBattleBtnTitle, KW.Get("STR_STAGEINFO_01"), true, true);
        Utility.SetTextWithFont(m_This.m_ExpResult.m_ulMaxRewardTitle, KW.Get("STR_MESSAGE_70"), true, true);
        Utility.SetTextWithFont(m_This.m_ExpResult.m_ulStageMaxLvButtonReward, KW.Get("STR_QUEST_01"), true, true);
    }

    public static void UpdateUI_RewardItem()
    {
        if (m_This == null)
            return;

        // The current round index. Values outside 0–9 leave the rows unchanged.
        int nRewardIndex = CpUI_WorldMap.m_nQuickBattleRecvCnt;

        if (nRewardIndex < 0 || nRewardIndex >= 10)
            return;

        // Reveals the current row and hides the rows after it. Earlier rows are left as they were,
        // so rows accumulate as rounds come in.
        m_This.m_aItem[nRewardIndex].gameObject.SetActive(true);
        for (int i = 0; i < 10; ++i)
        {
            if (i > nRewardIndex)
                m_This.m_aItem[i].gameObject.SetActive(false);
        }


        // The reference point is the panel's local position moved 20 down and offset by the clip
        // centre, taken to world space and then back into panel space. Its difference from the
        // selected row's position is how far to scroll.
        Vector4 Clip = m_This.m_DragPanel.panel.clipRange;

        Transform PanelTrans = m_This.m_DragPanel.panel.cachedTransform;

        Vector3 CurWorldPos = PanelTrans.localPosition;
        CurWorldPos.y -= 20.0f;
        CurWorldPos.x += Clip.x;
        CurWorldPos.y += Clip.y;
        CurWorldPos = PanelTrans.parent.TransformPoint(CurWorldPos);

        Vector3 SelectLocalPos = PanelTrans.InverseTransformPoint(m_This.m_aItem[nRewardIndex].gameObject.transform.position);
        Vector3 LocalCurPos = PanelTrans.InverseTransformPoint(CurWorldPos);

        // Example: if the row is 250 below the reference point, TargetLocalPos.y is -250, and the
        // spring target becomes localPosition.y + 250, which moves the content up.
        Vector3 TargetLocalPos = SelectLocalPos - LocalCurPos;

        // Axes that the drag panel does not scroll (scale 0) get no offset.
        if (m_This.m_DragPanel.scale.x == 0.0f)
            TargetLocalPos.x = 0.0f;

        if (m_This.m_DragPanel.scale.y == 0.0f)
            TargetLocalPos.y = 0.0f;

        if (m_This.m_DragPanel.scale.z == 0.0f)
            TargetLocalPos.z = 0.0f;

        // Later rounds spring-scroll to the new row. Round 0 snaps straight back to the stored
        // defaults instead.
        if (nRewardIndex > 0)
        {
            SpringPanel.Begin(m_This.m_DragPanel.gameObject, PanelTrans.localPosition - TargetLocalPos, 6.0f);
        }
        else
        {
            m_This.m_DragPanel.panel.transform.localPosition = m_DefaultLocalPos;
            m_This.m_DragPanel.panel.clipRange = m_DefaultClipRage;
        }

        // All six reward slots are hidden first, so slots this round does not use stay hidden.
        for (int i = 0; i < 6; ++i)
        {
            m_This.m_aItem[nRewardIndex].m_aReward[i].gameObject.SetActive(false);
        }

        // n packs the accepted rewards into consecutive display slots, and Delay staggers each one
        // by 0.03s.
        int n = 0;
        float Delay = 0.0f;
        for (int i = 0; i < 6; ++i)
        {
            // Entries with wIdx 0 are skipped. Only byType values 0, 1 and 2 are displayed.
            if (m_aQBReward[nRewardIndex].m_aReward[i].wIdx == 0)
                continue;

            if (m_aQBReward[nRewardIndex].m_aReward[i].byType != 0
                && m_aQBReward[nRewardIndex].m_aReward[i].byType != 1
                && m_aQBReward[nRewardIndex].m_aReward[i].byType != 2)
                continue;

            // Each reward starts at half scale and tweens to full over 0.07s after Delay, and
            // Active is given Delay + 0.5. For example, the third shown reward uses Delay 0.06 and
            // 0.56.
            m_This.m_aItem[nRewardIndex].m_aReward[n].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            CpTweenCmd.Active(m_This.gameObject, m_This.m_aItem[nRewardIndex].m_aReward[n].gameObject, true, Delay + 0.5f, false);
            CpTweenCmd.Scale(m_This.m_aItem[nRewardIndex].m_aReward[n].gameObject, 0.07f, new Vector3(1.0f, 1.0f, 1.0f), Delay, UITweener.Method.Linear, UITweener.Style.Once, false);                    

            // The title, cost and gold labels are set inside the loop, so a round with no
            // displayable rewards leaves them untouched. The title uses the one-based round, so
            // index 2 shows 3.
            Utility.SetTextWithFont(m_This.m_aItem[nRewardIndex].m_ulTitle, string.Format(KW.Get("STR_STAGEINFO_04"), ((int)(nRewardIndex + 1)).ToString()), true, true);
            Utility.SetTextWithFont(m_This.m_aItem[nRewardIndex].m_ulCost, "-" + Stage.m_Stage.tbl.nCostSP.ToString(), true, true);
            Utility.SetTextWithFont(m_This.m_aItem[nRewardIndex].m_ulRewardGold, m_aQBReward[nRewardIndex].m_nGold.ToString(), true, true);

            m_This.m_aItem[nRewardIndex].m_aReward[n].UpdateData(m_aQBReward[nRewardIndex].m_aReward[i]);
            ++n;
            Delay += 0.03f;
        }
    }

    public static void UpdateUI_RewardExp()
    {
        if (m_This == null)
            return;

        int nRewardIndex = CpUI_WorldMap.m_nQuickBattleRecvCnt;

        if (nRewardIndex < 0 || nRewardIndex >= 10)
            return;

        int nCost = Stage.m_Stage.tbl.nBattleTicket;

        // Shows the stage's nBattleTicket cost beside the user's count of the item found under the
        // code "RaidTick0".
        Utility.SetTextWithFont(m_This.m_ExpResult.m_ulQuickBattleCnt, "x " + nCost + "( " + User.GetItemCnt(ItemTbl.GetData("RaidTick0")).ToString() + " )", true, true);

        m_This.m_ExpResult.gameObject.SetActive(true);

        // nSet counts filled display rows. Empty, invalid and Pet-type slots are skipped, so a
        // display row and its party slot can differ.
        int nSet = 0;
        for (int i=0; i<6;i++)
        {
            CUnitInfo unit = User.aParty[0].CurParty[i].unit;

            if (unit == null)
                continue;

            if( unit.IsValid() == false )
                continue;

            if (unit.tbl.unitDataType == eUnitDataType.Pet)
                continue;

            // Once the display rows run out, the remaining slots are skipped.
            if (nSet >= m_This.m_ExpResult.m_aItem.Length)
                continue;


            m_This.m_ExpResult.m_aItem[nSet].gameObject.SetActive(true);
            m_This.m_ExpResult.m_aItem[nSet].m_UnitIcon.UpdateUI(unit, true, true, true);

            Utility.SetTextWithFont(m_This.m_ExpResult.m_aItem[nSet].m_ulExp, "+" + m_aUnitExp[i].ToString(), true, true);

            if (m_aLvUp[i] == true)
            {
                m_This.m_ExpResult.m_aItem[nSet].m_usLevelUp.gameObject.SetActive(true);
            }
            else
            {
                m_This.m_ExpResult.m_aItem[nSet].m_usLevelUp.gameObject.SetActive(false);
            }
            
            // The gauge shows progress within the current level, using the next level's table row
            // and the unit's grade. Example: prev total 1000, need total 1500, exp 1200 gives
            // (1200-1000)/(1500-1000) = 0.4. Units at max level show 0, and if the table has no
            // row, the gauge keeps its old value.
            CUnitExpData UnitExp = UnitExpTbl.GetData(unit.data.byLevel + 1);

            if (UnitExp != null)
            {
                int nTabel = (int)unit.tbl.grade;

                int nOwnerExp = unit.data.nExp - UnitExp.aPrevNeedTotalExp[nTabel];
                int nYourExp = (UnitExp.aNeedTotalExp[nTabel] - UnitExp.aPrevNeedTotalExp[nTabel]);

                float fExpRate = (float)nOwnerExp / (float)nYourExp;
                if (CUnitInfo.CheckLvMax(unit) == true)
                    fExpRate = 0.0f;

                m_This.m_ExpResult.m_aItem[nSet].m_usExpGage.fillAmount = fExpRate;
            }

            nSet++;
        }

        // Hides the rows from nSet upward, bounded by both six and the array length.
        for(int i=0; i < 6; ++i)
        {
            if (i >= m_This.m_ExpResult.m_aItem.Length)
                continue;

            if (i >= nSet)
            {
                m_This.m_ExpResult.m_aItem[i].gameObject.SetActive(false);
            }
        }

        Utility.SetTextWithFont(m_This.m_ExpResult.m_ulUserRewardExp, "EXP [FEB100]+" + m_nUserExp.ToString(), true, true);
        Utility.SetTextWithFont(m_This.m_ExpResult.m_ulUserName, User.data.chName, true, true);

        // Level 120 or higher shows "MAX" instead of the number.
        if (User.data.byLevel >= 120) 
        {
            Utility.SetTextWithFont(m_This.m_ExpResult.m_ulUserLv, "MAX", true, true);
        }
        else
        {
            Utility.SetTextWithFont(m_This.m_ExpResult.m_ulUserLv, User.data.byLevel.ToString(), true, true);
        }
        
        // The level label is placed after its title with a gap of 1, and the name after the level
        // with a gap of 5.
        CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_This.m_ExpResult.m_ulUserLvTitle, m_This.m_ExpResult.m_ulUserLv, 1.0f);
        CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_This.m_ExpResult.m_ulUserLv, m_This.m_ExpResult.m_ulUserName, 5.0f);

        // The user's gauge uses the same within-level ratio. The percentage is truncated, so 0.456
        // shows as 45%.
        CUserExpData UserData = UserExpTbl.GetData(User.data.byLevel + 1);
        int nUserOwnerExp = User.data.nExp - UserData.nPrevNeedTotalExp;
        int nUserYourExp = (UserData.nNeedTotalExp - UserData.nPrevNeedTotalExp);
        float fUserExpRate = (float)nUserOwnerExp / (float)nUserYourExp;

        Utility.SetTextWithFont(m_This.m_ExpResult.m_ulUserExpRate, ((int)(fUserExpRate * 100.0f)).ToString() + "%", true, true);
        m_This.m_ExpResult.m_usUserExpGauge.fillAmount = fUserExpRate;
    }

    public static void UpdateUI_StageMaxLvReward()
    {
        if (m_This == null)
            return;

        // Item-like kinds look up ItemTbl by Maxlv_Code, and Unit looks up UnitTbl. Any other
        // kind, or a failed lookup, leaves both reward widgets as they were.
        eRewardType eType = (eRewardType)Stage.m_Stage.tbl.nMaxlv_Kind;

        switch (eType)
        {
            case eRewardType.Item:
            case eRewardType.Card:
            case eRewardType.Gold:
            case eRewardType.HeroCoin:
            case eRewardType.Gem:
            case eRewardType.GP:
            case eRewardType.GCoin:
                CItemData TblData = ItemTbl.GetData(Stage.m_Stage.tbl.Maxlv_Code);
                CItem item = new CItem();
                
                item.m_Tbl = TblData;
                if (TblData != null)
                {
                    // Weapon and Armor go through UpdateData with -1. Every other item type uses
                    // UpdateMsgData with nMaxlv_Count. Both paths show the item widget and hide
                    // the unit widget.
                    switch (TblData.itemType)
                    {
                        case eItemType.Weapon:
                        case eItemType.Armor:
                            m_This.m_ExpResult.m_RewardMaxItem.UpdateData(item, -1);
                            m_This.m_ExpResult.m_RewardMaxItem.gameObject.SetActive(true);
                            m_This.m_ExpResult.m_RewardMaxUnit.gameObject.SetActive(false);
                        break;                                                                  

                        default:
                            m_This.m_ExpResult.m_RewardMaxItem.UpdateMsgData(item, Stage.m_Stage.tbl.nMaxlv_Count);
                            m_This.m_ExpResult.m_RewardMaxItem.gameObject.SetActive(true);
                            m_This.m_ExpResult.m_RewardMaxUnit.gameObject.SetActive(false);
                        break;
                    }
                }
            break;

            case eRewardType.Unit:
                CUnitData Tbl = UnitTbl.GetData(Stage.m_Stage.tbl.Maxlv_Code);

                if (Tbl != null)
                {
                    // A new unit info carrying only its table data, used purely for the icon.
                    CUnitInfo unit = new CUnitInfo();
                    unit.tbl = Tbl;
                    m_This.m_ExpResult.m_RewardMaxUnit.UpdateUI(unit, false, true, true);
                    m_This.m_ExpResult.m_RewardMaxUnit.gameObject.SetActive(true);
                    m_This.m_ExpResult.m_RewardMaxItem.gameObject.SetActive(false);
                }
            break;
        }
        // Shows stage experience against nDungeonExp as both text and a gauge fill.
        Utility.SetTextWithFont(m_This.m_ExpResult.m_ulMaxRewardCnt, Stage.m_Stage.m_Data.wExp.ToString() + " / " + Stage.m_Stage.tbl.nDungeonExp, true, true);
        m_This.m_ExpResult.m_usStageMaxLvGague.fillAmount = (float)Stage.m_Stage.m_Data.wExp / (float)Stage.m_Stage.tbl.nDungeonExp;
        m_This.m_ExpResult.m_usStageMaxLvGague.gameObject.SetActive(true);
        
        // The button uses "Btn_RN02" with its collider enabled only when the stage level equals
        // nLimitLv and the experience has reached nDungeonExp. Otherwise it uses "Btn_RN05" with
        // the collider disabled, so it receives no clicks.
        if (Stage.m_Stage.m_Data.byLevel == Stage.m_Stage.tbl.nLimitLv && Stage.m_Stage.m_Data.wExp >= Stage.m_Stage.tbl.nDungeonExp)
        {
            m_This.m_ExpResult.m_usStageMaxLvButton.spriteName = "Btn_RN02";
            m_This.m_ExpResult.m_StageMaxLvCol.enabled = true;
        }
        else
        {
            m_This.m_ExpResult.m_usStageMaxLvButton.spriteName = "Btn_RN05";
            m_This.m_ExpResult.m_StageMaxLvCol.enabled = false;
        }
    }
 }
