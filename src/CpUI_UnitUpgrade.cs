/*
 * Drives the unit or pet upgrade screen: it loads a single shared instance of the screen, fills
 * the material slots and the scrolling inventory list, and previews the level and experience gauge
 * the chosen materials would give. Shared static state in UnitUpgrade (mode, base serial, material
 * lists, step counter and result values) is read here, so that state must be filled before Show or
 * UpdateUI run. Show(true) with eState.UpgradeResult sets UnitUpgrade.m_nStep to 0, and Update
 * then steps through timed stages that spawn effects, animate the gauge, reveal the result panel
 * and write the final values. Tutorial steps are started from Show, ShowResult and the last
 * animation stage, and a delay flag holds ShowResult back between two of them.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene component on the root of the "UnitUpgrade" prefab; every static entry point reaches the
/// live screen through m_This, so only one instance is used at a time.
/// </summary>
public class CpUI_UnitUpgrade : MonoBehaviour
{
	////////////////////////////////////////////////////////
	//Common
	//////////////////////////////////////////////////////
	private static CpUI_UnitUpgrade m_This;
	//////////////////////////////////////////////////////
	//UI - Main
	//////////////////////////////////////////////////////
    public CpUI_UnitUpgrade_Result m_UIResult	= null;
    /// <summary>
    /// Large slot for the base unit or pet; UpdateUI_UnitUpgradeInfo and the Update steps refresh
    /// it.
    /// </summary>
    public CpUI_UnitSlot		m_Unit			= null;
    public CpUI_UnitSlot		m_ResultUnit	= null;   // 경험치 슬라임 정보창에 있는거
    [HideInInspector]
    public CpUI_UnitSlot		[]m_UnitIcon	= new CpUI_UnitSlot[8];
    [HideInInspector]
    public CpUI_ItemSlot        [] m_ItemIcon   = new CpUI_ItemSlot[8];
    public CpUI_ItemSlot        m_ExpItem       = null;
    /// <summary>
    /// Its fillAmount, from 0 to 1, is both the preview gauge and the bar animated in step 2 of
    /// Update.
    /// </summary>
    public UISprite     m_ExpGage = null;
    public UISprite     m_ExpGageBg = null;
    public UISprite     m_usButton = null;
    public UISprite     m_usDeco = null;
    public UILabel      m_ExpGageRate = null;
    public UILabel      m_ulCurrentUnitLevel = null;
    public UILabel      m_ulMaxUnitLevel = null;
    public UILabel      m_ulPower = null;
    public UILabel      m_Cost = null;
    public UILabel      m_ulHero = null;
    public UILabel      m_ulUpGradeButton = null;
    public UILabel      m_ulUpGradeCancel = null;
    public UILabel      m_ulUpGradeCost = null;
    public UILabel      m_ulTapUpGrade = null;
    public UILabel      m_ulTapSuccession = null;
    public UILabel      m_ulTapEvolution = null;
    public UILabel      m_ulTapEnchant = null;
    public UILabel      m_ulTapTranscendence = null;
    public UILabel      m_ulTapArousal = null;
    public UILabel      m_ulDefault = null;
    public UISprite     m_usPlus  = null;
    /// <summary>
    /// Five stat name labels, set in UpdateUI_KW in the order attack, physical defence, AP, magic
    /// defence, health.
    /// </summary>
    public UILabel      []m_ulStats = new UILabel[5];
    /// <summary>
    /// Index 0 and 1 are the previous and next level rows of the result panel; step 3 of Update
    /// hides them and then turns them back on after a delay.
    /// </summary>
    public GameObject   []m_goLvTitle = new GameObject[2];
    public GameObject   []m_goLvValue = new GameObject[2];
    /// <summary>
    /// Per-stat rows of the result panel; step 3 of Update hides all five and reactivates them with
    /// the same 0.45 second delay as the level rows.
    /// </summary>
    public GameObject   []m_goStatsPrev = new GameObject[5];
    public GameObject   []m_goStatsNext = new GameObject[5];
    public GameObject   m_Material_Root = null;
    public GameObject   m_goEffectLvUp = null;
    /// <summary>
    /// Object activated during the upgrade animation and while the result panel is open; step 6 of
    /// Update and the MaterialUnit state turn it off again.
    /// </summary>
    public GameObject   m_MsgBlock = null;

    public GameObject   m_UpgradeUnit_Root = null;

    /// <summary>
    /// Reused buffer for the formatted cost so each material refresh clears it with Length = 0
    /// instead of allocating a new builder.
    /// </summary>
    private StringBuilder sbCost = new StringBuilder();
    /// <summary>
    /// Base wait in seconds for step 4 of Update, which adds 0.15 to it, giving 0.65 seconds
    /// between steps 4 and 5.
    /// </summary>
    private float       m_fSpeedLabel = 0.5f;

    private float       m_fCurrLv = 0;
    private float       m_fCurrAtk = 0;
    private float       m_fCurrDef = 0;
    private float       m_fCurrHp = 0;
    private float       m_fSpeedLabel_lv = 0;
    private float       m_fSpeedLabel_atk = 0;
    private float       m_fSpeedLabel_def = 0;
    private float       m_fSpeedLabel_hp = 0;

    /// <summary>
    /// Set by ShowResult(true) while tutorial step 5 is pending; while true, every ShowResult call
    /// returns at once, until step 6 of Update starts tutorial step 5 and clears it.
    /// </summary>
    private bool m_bTutorialDelay = false;
    //////////////////////////////////////////////////////
    //UI - List
    //////////////////////////////////////////////////////
    public enum eState
    {
        Default = 0,        // 로딩 됐을때
        BaseUnit,           // 기본슬롯 눌렀을때
        MaterialUnit,       // 재료슬롯 눌렀을때
        UpgradeResult,      // 결과창
        CNT
    }

    /// <summary>
    /// Scrolling list of the 12 recycled slots built in LoadRes; its onUpdateList callback is
    /// UpdateUI_Slot_Unit and m_nItemCnt decides how many data rows it walks.
    /// </summary>
    public CpUIList             m_CpUIList_Unit = null;
    [HideInInspector]
    public CpUI_UnitSlot        []m_aUnit = new CpUI_UnitSlot[12];
    [HideInInspector]
    public CpUI_ItemSlot        []m_aItem = new CpUI_ItemSlot[12];
    public GameObject           m_UpgradeCol = null;
    public GameObject           m_tab_Enchant = null;
    public GameObject           m_tab_Transcendence = null;
    public GameObject           m_tab_Arousal = null;
    public Transform            m_helpBtn = null;
    /// <summary>
    /// Background sprites of the three sort buttons; UpdateUI_SortButton swaps their sprite names
    /// to mark the active sort.
    /// </summary>
    public UISprite[]		    m_aSortBg = new UISprite[3];
    public UILabel[]		    m_aSortText = new UILabel[3];
    public GameObject[]         m_goSort = new GameObject[3];

	//////////////////////////////////////////////////////
	//Init
	//////////////////////////////////////////////////////
    public static eState UISubState = eState.Default;

    //////////////////////////////////////////////////////
    // UI Show
    //////////////////////////////////////////////////////
    public static bool IsShow()
    {
        if (m_This == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads m_This without a null check, so it may only be called while IsShow() is true.
    /// </summary>
    public static bool IsResult()
    {
        if (m_This.m_UIResult.gameObject.activeSelf == false)
        {
            return false;
        }

        return true;
    }

    //////////////////////////////////////////////////////
    // UI Load
    //////////////////////////////////////////////////////
	public static void LoadRes()
	{		
        // The prefab root is instantiated first and its CpUI_UnitUpgrade component becomes the
        // shared instance; if the component is absent the method logs and stops before any slots
        // are built.
        GameObject root = ResourceMgr.Instantiate("UI", "UnitUpgrade");
		m_This = root.GetComponent<CpUI_UnitUpgrade>();
		if (m_This == null)
		{
			CpDebug.Log("CpUI_Option is Nothing. Prefabs/UI/UnitUpgrade");
			return;
		}

        GameObject goSlot = ResourceMgr.Load("UI", "UnitUpgrade_DownSlot") as GameObject;
        // Builds the 12 recycled list slots; each slot's CpCmd Value[0] and the item's CpCmd
        // Value[0] carry the slot index i, so a click handler can tell which list row was pressed.
        for (int i = 0; i < 12; i++)
        {
            GameObject add_slot = GameObject.Instantiate(goSlot) as GameObject;
            add_slot.transform.parent = m_This.m_CpUIList_Unit.transform;
            add_slot.name = i.ToString();

            m_This.m_aUnit[i] = add_slot.transform.FindChild("Unit").GetComponent<CpUI_UnitSlot>();
            add_slot.GetComponent<CpCmd>().Value[0] = i;

            m_This.m_aItem[i] = add_slot.transform.FindChild("slot_item").GetComponent<CpUI_ItemSlot>();
            m_This.m_aItem[i].GetComponent<CpCmd>().Value[0] = i;
        }
        // Init must run after the child slots exist so the list can pick them up; the callback is
        // set before Reposition so the first layout already fills rows through UpdateUI_Slot_Unit.
        m_This.m_CpUIList_Unit.Init();
        m_This.m_CpUIList_Unit.onUpdateList = m_This.UpdateUI_Slot_Unit;
        m_This.m_CpUIList_Unit.Reposition();


        GameObject SubSlot = ResourceMgr.Load("UI", "UnitUpgrade_UpSlot") as GameObject;
        // Builds the eight material slots in a row, 122 units apart: x runs from -305 for slot 0
        // to -305 + 122 * 7 = 549 for slot 7, all at y 105 and z -6.
        for (int i = 0; i < 8; ++i)
        {
            GameObject add_slot = GameObject.Instantiate(SubSlot) as GameObject;
            add_slot.transform.parent = m_This.m_Material_Root.transform;
            add_slot.name = string.Format("mat_slot_{0}", i);

            // The slot, its unit icon and its item icon all carry the same index in CpCmd
            // Value[0], so a press on any of them maps to material entry i.
            add_slot.GetComponent<CpCmd>().Value[0] = i;
            add_slot.transform.localPosition = new Vector3(-305 + (122 * i), 105, -6);

            m_This.m_UnitIcon[i] = add_slot.transform.FindChild("slot_unit").GetComponent<CpUI_UnitSlot>();
            m_This.m_UnitIcon[i].gameObject.GetComponent<CpCmd>().Value[0] = i;

            m_This.m_ItemIcon[i] = add_slot.transform.FindChild("slot_item").GetComponent<CpUI_ItemSlot>();
            m_This.m_ItemIcon[i].gameObject.GetComponent<CpCmd>().Value[0] = i;
        }



        // Parenting to the UI clipping root comes last, and position and scale are reset after it
        // so the prefab sits at the origin with unit scale before AdjustUISize resizes it.
        root.transform.parent = UIMgr.UIClipping.transform;
        root.transform.localPosition = new Vector3(0, 0, 0);
        root.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        UIMgr.AdjustUISize(root);
	}


    //////////////////////////////////////////////////////
    //On
    //////////////////////////////////////////////////////
	public static CpUI_UnitUpgrade Show(bool bShow, eState state, bool bDestroyImmediately = false)
	{
        // Hiding when nothing is loaded is a no-op that returns null.
        if (bShow == false)
        {
            if (m_This == null)
            {
                return null;
            }

            // On the immediate path the object is destroyed at once; otherwise the root fades over
            // 0.6 seconds and each child UIPanel over 0.5 seconds, and the object is destroyed
            // after 0.55 seconds.
            if (bDestroyImmediately == true)
            {
                Destroy(m_This.gameObject);
            }
            else
            {
                CpTweenCmd.Alpha(m_This.gameObject, 0.6f, 0.0f, 0.0f, UITweener.Method.EaseOut);
                {
                    UIPanel[] aui = m_This.gameObject.GetComponentsInChildren<UIPanel>();

                    foreach (UIPanel ui in aui)
                    {
                        CpTweenCmd.Alpha(ui.gameObject, 0.5f, 0.0f, 0.0f, UITweener.Method.EaseOut);
                    }
                }
                CpTweenCmd.Destroy(m_This.gameObject, 0.55f);
            }
            // Setting the step to -1 stops the Update state machine, because no case handles -1,
            // and m_This is cleared at once so IsShow reports false while the fade-out is still
            // running.
            UnitUpgrade.m_nStep = -1;
			m_This = null;

            return null;
		}
        else
        {
            

            //////////////////////////////////////////////////////
            //이니셜
            //////////////////////////////////////////////////////
            if (m_This == null)
		    {
                // bDestroyImmediately is reused here: when true the freshly loaded screen appears
                // at once; when false the root and each child panel start at alpha 0 and fade to 1
                // over 0.3 seconds.
                LoadRes();

                if (bDestroyImmediately == false)
                {
                    CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut);
                    {
                        UIPanel[] aui = m_This.gameObject.GetComponentsInChildren<UIPanel>();

                        foreach (UIPanel ui in aui)
                        {
                            ui.alpha = 0.0f;
                            CpTweenCmd.Alpha(ui.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut);
                        }
                    }

                }

            }

            //////////////////////////////////////////////////////
            // UI SubState 셋팅
            //////////////////////////////////////////////////////
            UISubState = state;

            //////////////////////////////////////////////////////
            // type 셋팅
            //////////////////////////////////////////////////////
            m_This.UpdateUI();

            //////////////////////////////////////////////////////
            //튜토리얼
            //////////////////////////////////////////////////////
            m_This.Check_Tutorial();
            // While tutorial step 3 is in progress, the unit sort is forced to level, low first,
            // before the sort below runs.
            if (Tutorial.IsTutorialIng(eTutorial_0.Upgrade_Unit_3) == true)
            {
                InvenSort.m_Sort_Unit = eSortUnit.Level;
                InvenSort.m_Sort_Unit_HighLow = eHighLow.Low;
            }

            // The list count is taken from User.GetUnitCnt here, while UpdateUI_CpUIList sets it
            // from UnitUpgrade.m_InvenItem or m_InvenUnit; whichever of the two runs last decides
            // how many rows are drawn.
            InvenSort.Sort(eInven.eUnit);
            m_This.m_CpUIList_Unit.m_nItemCnt = User.GetUnitCnt();
            m_This.m_CpUIList_Unit.Reposition();
            m_This.m_CpUIList_Unit.UpdateListAll();

		    return m_This;
        }
	}

    /// <summary>
    /// Starts tutorial step 3 only when steps 0, 1 and 2 are done and step 3 is not; in any other
    /// case it does nothing.
    /// </summary>
    private void Check_Tutorial()
    {
        if (Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_3) == false)
        {
            if (Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_0) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_1) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_2) == true)
            {
                Tutorial.StartTutorial(eTutorial_0.Upgrade_Unit_3);
            }
        }
    }

    //////////////////////////////////////////////////////
    //On
    //////////////////////////////////////////////////////
    public static void ShowResult(bool bShow)
    {
        // While the tutorial delay flag is set, the call returns before anything changes,
        // including UISubState.
        if (m_This.m_bTutorialDelay == true)
            return;

        // The result panel and the input blocker are switched together, and the sub-state returns
        // to BaseUnit whether the panel opens or closes.
        m_This.m_UIResult.gameObject.SetActive(bShow);

        m_This.m_MsgBlock.SetActive(bShow);
        UISubState = eState.BaseUnit;
        if (bShow == false)
        {
            // 업그레이드 끝났으면..
            if (Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_6) == false)
            {
                if (Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_0) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_1) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_2) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_3) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_4) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_5) == true)
                {
                    Tutorial.StartTutorial(eTutorial_0.Upgrade_Unit_6);
                }            
            }
        }
        else
        {
            // 막튜토리얼 중이면..
            if (Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_5) == false)
            {
                if (Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_0) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_1) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_2) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_3) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_4) == true)
                {
                    m_This.m_bTutorialDelay = true;
                }
            }
        }
    }

 
    //////////////////////////////////////////////////////
    //UI 갱신
    //////////////////////////////////////////////////////
    public void UpdateUI_KW()
    {
        // Every label is set from a KW.Get key through Utility.SetTextWithFont, whose last
        // argument is always true here.
        Utility.SetTextWithFont(m_ulUpGradeButton, KW.Get("STR_MSG_UNITUPGRADE_01"), true);
        Utility.SetTextWithFont(m_ulUpGradeCancel, KW.Get("STR_MSG_UNITUPGRADE_02"), true);
        Utility.SetTextWithFont(m_ulUpGradeCost, KW.Get("STR_MSG_UNITUPGRADE_03"), true);
        Utility.SetTextWithFont(m_ulStats[0], KW.Get("STR_ATTACK"), true);
        Utility.SetTextWithFont(m_ulStats[1], KW.Get("STR_PHYDEFENCE"), true);
        Utility.SetTextWithFont(m_ulStats[2], KW.Get("STR_AP"), true);
        Utility.SetTextWithFont(m_ulStats[3], KW.Get("STR_MAGDEFENCE"), true);
        Utility.SetTextWithFont(m_ulStats[4], KW.Get("STR_HEALTH"), true);

        // Pet mode leaves m_ulTapEnchant, m_ulTapArousal and m_aSortText[1] untouched, and
        // SetTabButtonPos hides the enchant and arousal tabs in that mode.
        if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
        {
            // This runs after UpdateUI has switched the plus sprite on, so it is this call that
            // decides per mode whether the plus sprite stays visible.
            m_usPlus.gameObject.SetActive(true);
            Utility.SetTextWithFont(m_ulDefault, KW.Get("STR_PET04"), true);
            Utility.SetTextWithFont(m_ulHero, KW.Get("STR_PET03"), true);
            Utility.SetTextWithFont(m_ulTapUpGrade, KW.Get("STR_MSG_UNITUPGRADE_04"), true);
            Utility.SetTextWithFont(m_ulTapSuccession, KW.Get("STR_PET34"), true);
            Utility.SetTextWithFont(m_ulTapEvolution, KW.Get("STR_PET01"), true);
            Utility.SetTextWithFont(m_ulTapTranscendence, KW.Get("STR_PET11"), true);
            Utility.SetTextWithFont(m_aSortText[0], KW.Get("STR_MSG_UNITINVEN_09"), true);
            Utility.SetTextWithFont(m_aSortText[2], KW.Get("STR_MSG_UNITINVEN_11"), true);
        }
        else
        {
            m_usPlus.gameObject.SetActive(false);
            Utility.SetTextWithFont(m_ulDefault, KW.Get("STR_MSG_EVOLUTION_00"), true);
            Utility.SetTextWithFont(m_ulTapUpGrade, KW.Get("STR_MSG_UNITUPGRADE_04"), true);
            Utility.SetTextWithFont(m_ulTapSuccession, KW.Get("STR_SUCCESSION_01"), true);
            Utility.SetTextWithFont(m_ulTapEvolution, KW.Get("STR_MSG_UNITUPGRADE_05"), true);
            Utility.SetTextWithFont(m_ulTapEnchant, KW.Get("HT_ITEM_4_29"), true);
            Utility.SetTextWithFont(m_ulTapTranscendence, KW.Get("STR_TRANSCENDENCE_01"), true);
            Utility.SetTextWithFont(m_ulTapArousal, KW.Get("STR_AROUSAL01"), true);
            Utility.SetTextWithFont(m_ulHero, KW.Get("STR_MSG_UNITUPGRADE_00"), true);
            Utility.SetTextWithFont(m_aSortText[0], KW.Get("STR_MSG_UNITINVEN_09"), true);
            Utility.SetTextWithFont(m_aSortText[1], KW.Get("STR_MSG_UNITINVEN_10"), true);
            Utility.SetTextWithFont(m_aSortText[2], KW.Get("STR_MSG_UNITINVEN_11"), true);
        }
    }
    /// <summary>
    /// Sets the row count from the pet item inventory in pet mode or the unit inventory otherwise,
    /// then lays out and redraws every row.
    /// </summary>
    public void UpdateUI_CpUIList()
    {
        if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
        {
            m_This.m_CpUIList_Unit.m_nItemCnt = UnitUpgrade.m_InvenItem.Count;
        }
        else
        {
            m_This.m_CpUIList_Unit.m_nItemCnt = UnitUpgrade.m_InvenUnit.Count;
        }
        m_This.m_CpUIList_Unit.Reposition();
        m_This.m_CpUIList_Unit.UpdateListAll();
    }
    public void UpdateUI_SortButton()
    {
        // All three sort buttons are enabled first; each branch below then turns off the ones it
        // does not use.
        for (int i = 0; i < m_goSort.Length; ++i)
        {
            m_goSort[i].SetActive(true);
        }

        if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
        {
            // In pet mode the first sort button is moved to x 473, keeping its current y and z.
            m_goSort[0].transform.localPosition = new Vector3(473f, m_goSort[0].transform.localPosition.y, m_goSort[0].transform.localPosition.z);
            // The active sort gets the "Enable" sprite and an orange label colour (1, 0.66, 0);
            // the others get the "Disable" sprite and grey (0.67, 0.67, 0.67).
            switch (InvenSort.m_Sort_Item)
            {
                case eSortItem.PetUpgradeGrade:
                    m_aSortBg[0].spriteName = "ChkBtn_RN_01_Enable";
                    m_aSortBg[1].spriteName = "ChkBtn_RN_01_Disable";
                    m_aSortBg[2].spriteName = "ChkBtn_RN_01_Disable";

                    m_aSortText[0].color = new Color(1.0f, 0.66f, 0.0f);
                    m_aSortText[1].color = new Color(0.67f, 0.67f, 0.67f);
                    m_aSortText[2].color = new Color(0.67f, 0.67f, 0.67f);

                    // In every pet case the third button is turned off, including PetUpgradeDate,
                    // which marks that button as active.
                    m_goSort[2].SetActive(false);
                    break;
                case eSortItem.PetUpgradeDate:
                    m_aSortBg[0].spriteName = "ChkBtn_RN_01_Disable";
                    m_aSortBg[1].spriteName = "ChkBtn_RN_01_Disable";
                    m_aSortBg[2].spriteName = "ChkBtn_RN_01_Enable";

                    m_aSortText[0].color = new Color(0.67f, 0.67f, 0.67f);
                    m_aSortText[1].color = new Color(0.67f, 0.67f, 0.67f);
                    m_aSortText[2].color = new Color(1.0f, 0.66f, 0.0f);

                    m_goSort[2].SetActive(false);
                    break;
                // Any other item sort marks the second button active; the third button's sprite
                // and text colour are not changed on this path.
                default:
                    m_aSortBg[0].spriteName = "ChkBtn_RN_01_Disable";
                    m_aSortBg[1].spriteName = "ChkBtn_RN_01_Enable";
                    m_aSortText[0].color = new Color(0.67f, 0.67f, 0.67f);
                    m_aSortText[1].color = new Color(1.0f, 0.66f, 0.0f);
                    m_goSort[2].SetActive(false);
                    break;
            }
        }
        else
        {
            // In unit mode no sort buttons are shown.
            for (int i = 0; i < m_goSort.Length; ++i)
            {
                m_goSort[i].SetActive(false);
            }
        }
    }
    public void UpdateUI_MaterialUnitInfo()
    {
        switch (UnitUpgrade.m_eUpGradeUnit)
        {
            // Pet mode: the eight slots show item materials from UnitUpgrade.m_MaterialItemList
            // and add up the money cost; entries past the eighth are neither shown nor counted.
            case UnitUpgrade.eUpGradeUnit.Pet:
                {
                    int Cost = 0;
                    for (int i = 0; i < 8; ++i)
                    {
                        // Unit icons are hidden in every slot, since pet materials are items.
                        m_UnitIcon[i].gameObject.SetActive(false);

                        if (i >= UnitUpgrade.m_MaterialItemList.Count)
                        {
                            m_ItemIcon[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            // Items are looked up again by serial each refresh; a missing or
                            // invalid item leaves its slot hidden and adds nothing to the cost.
                            CItem item = User.GetItem(UnitUpgrade.m_MaterialItemList[i].m_nSerial);
                            if (item == null)
                            {
                                m_ItemIcon[i].gameObject.SetActive(false);
                                continue;
                            }

                            if (item.IsValid() == false)
                            {
                                m_ItemIcon[i].gameObject.SetActive(false);
                            }
                            else
                            {
                                m_ItemIcon[i].gameObject.SetActive(true);
                                m_ItemIcon[i].UpdateData(item);

                                // A count is shown only for stackable items (nOverlap above 1)
                                // that have a count, and it shows the amount chosen as material,
                                // m_nCnt, not the stack held.
                                if (item.m_Tbl.nOverlap > 1 &&
                                    item.m_Data.nCount > 0)
                                {
                                    UnitUpgrade.ListSlot slot = UnitUpgrade.m_MaterialItemList[i];
                                    Utility.SetTextWithFont(m_ItemIcon[i].m_Count, slot.m_nCnt.ToString(), true);
                                }
                                else
                                {
                                    Utility.SetTextWithFont(m_ItemIcon[i].m_Count, string.Empty, true);
                                }

                                // Per entry the cost is (int)(nCost + nCost * byUpgrade * 0.1)
                                // times the chosen count; for nCost 100, byUpgrade 3 and count 2
                                // that is (int)(100 + 30) * 2 = 260, truncated before the
                                // multiply.
                                float exp_multi = item.m_Tbl.nCost;
                                Cost += (int)(exp_multi + (exp_multi * item.m_Data.byUpgrade * 0.1f)) * UnitUpgrade.m_MaterialItemList[i].m_nCnt;
                            }
                        }
                    }
                    // Cost is formatted with "n0" for thousands separators and coloured red with
                    // an [ff0000] tag when it exceeds the player's money, or with [feb41f]
                    // otherwise.
                    if (Cost > User.data.nMoney)
                    {
                        sbCost.Length = 0;
                        sbCost.AppendFormat("{0}", Cost.ToString("n0"));
                        Utility.SetTextWithFont(m_Cost, string.Format("{0}", "[ff0000]" + sbCost.ToString()), true);
                    }
                    else
                    {
                        sbCost.Length = 0;
                        sbCost.AppendFormat("{0}", Cost.ToString("n0"));
                        Utility.SetTextWithFont(m_Cost, string.Format("{0}", "[feb41f]" + sbCost.ToString()), true);
                    }
                }
                break;
            // Unit mode: the eight slots show material units from UnitUpgrade.m_MaterialUnitList;
            // the item icons are not touched on this path.
            case UnitUpgrade.eUpGradeUnit.Unit:
                {
                    int Cost = 0;
                    for (int i = 0; i < 8; ++i)
                    {
                        if (i >= UnitUpgrade.m_MaterialUnitList.Count)
                        {
                            m_UnitIcon[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            // A missing or invalid unit leaves its slot hidden and adds nothing to
                            // the cost.
                            CUnitInfo unit = User.GetUnit(UnitUpgrade.m_MaterialUnitList[i]);
                            if (unit == null)
                            {
                                m_UnitIcon[i].gameObject.SetActive(false);
                                continue;
                            }

                            if (unit.IsValid() == false)
                            {
                                m_UnitIcon[i].gameObject.SetActive(false);
                            }
                            else
                            {
                                m_UnitIcon[i].gameObject.SetActive(true);
                                m_UnitIcon[i].UpdateUI(unit, true);
                                // Leader and party markers are hidden on material icons so only
                                // the unit picture and grade show.
                                m_UnitIcon[i].m_leader.gameObject.SetActive(false);
                                m_UnitIcon[i].m_party.enabled = false;


                                // Per unit the cost is (int)(nUpgradeCost + nUpgradeCost * byLevel
                                // * 0.1); for nUpgradeCost 200 at level 5 that is 200 + 100 = 300.
                                float exp_multi = unit.tbl.nUpgradeCost;
                                Cost += (int)(exp_multi + (exp_multi * unit.data.byLevel * 0.1f));
                            }
                        }
                    }
                    if (Cost > User.data.nMoney)
                    {
                        sbCost.Length = 0;
                        sbCost.AppendFormat("{0}", Cost.ToString("n0"));
                        Utility.SetTextWithFont(m_Cost, string.Format("{0}", "[ff0000]" + sbCost.ToString()), true);
                    }
                    else
                    {
                        sbCost.Length = 0;
                        sbCost.AppendFormat("{0}", Cost.ToString("n0"));
                        Utility.SetTextWithFont(m_Cost, string.Format("{0}", "[feb41f]" + sbCost.ToString()), true);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Shows the base unit or pet and previews the level and gauge it would reach with the chosen
    /// materials, without changing the stored unit.
    /// </summary>
    public void UpdateUI_UnitUpgradeInfo()
    {
        CUnitInfo unit = null;
        switch (UnitUpgrade.m_eUpGradeUnit)
        {
            case UnitUpgrade.eUpGradeUnit.Pet:
                {
                    // With no base pet selected, the preview root and gauge background are hidden,
                    // and the method returns before the base slot is refreshed.
                    unit = User.GetPet(UnitUpgrade.m_lBaseUnit);
                    if (unit == null)
                    {
                        m_UpgradeUnit_Root.gameObject.SetActive(false);
                        m_ExpGageBg.gameObject.SetActive(false);
                        return;
                    }
                    m_UpgradeUnit_Root.gameObject.SetActive(true);
                    m_ExpGageBg.gameObject.SetActive(true);

                    // The preview works on a copy so the added experience never reaches the stored
                    // pet; power is still shown from the unchanged original.
                    CUnitInfo unit2 = new CUnitInfo();
                    unit2.Copy(unit);
                    Utility.SetTextWithFont(m_This.m_ulPower, CUnit.Calc_Power(unit).ToString(), true);

                    int exp_total = 0;
                    // Only the first eight materials count, matching the eight slots; each adds
                    // its table experience times the chosen count, and missing or invalid items
                    // add nothing.
                    for (int i = 0; i < UnitUpgrade.m_MaterialItemList.Count; ++i)
                    {
                        if (i >= 8)
                            break;
                        CItem item = User.GetItem(UnitUpgrade.m_MaterialItemList[i].m_nSerial);

                        if (item == null) continue;
                        if (item.IsValid() == false) continue;

                        exp_total += item.m_Tbl.nExp * UnitUpgrade.m_MaterialItemList[i].m_nCnt;
                    }

                    unit2.data.nExp += exp_total;


                    int lv = unit2.data.byLevel;

                    CUnitExpData expinfo = null;

                    // Climbs one level at a time while the next level's total requirement for this
                    // grade is at most the new experience; it stops at the end of the table or at
                    // the level cap. For example, from level 10 with 5000 exp, a level-11
                    // requirement of 4000 gives level 11, and a level-12 requirement of 6000 stops
                    // it there.
                    while (true)
                    {
                        expinfo = UnitExpTbl.GetData(lv + 1);
                        if (expinfo == null)
                        {
                            break;
                        }


                        if (expinfo.aNeedTotalExp[(int)unit2.tbl.grade] > unit2.data.nExp)
                        {
                            break;
                        }

                        lv++;
                        if (CUnitInfo.CheckLvMax(unit2.tbl.grade, lv))
                        {
                            break;
                        }
                    }

                    // At the cap the experience is clamped to the requirement of the last level
                    // checked, so the surplus does not carry into the gauge.
                    if (CUnitInfo.CheckLvMax(unit2.tbl.grade, lv) == true && expinfo != null)
                    {
                        unit2.data.nExp = Math.Min(expinfo.aNeedTotalExp[(int)unit2.tbl.grade], unit2.data.nExp);
                    }

                    // The gauge uses the band to the next level: fill = (exp - previous total) /
                    // (next total - previous total). With previous 1000, next 1500 and exp 1200
                    // that is 200 / 500 = 0.4, shown as "40%".
                    expinfo = UnitExpTbl.GetData(lv + 1);
                    if (expinfo != null)
                    {
                        int iGrade = (int)unit2.tbl.grade;
                        int iNear = 0;
                        int iNeed = 0;

                        // Only grades 0 to 5 index the requirement arrays; any other grade leaves
                        // both values at 0, so the gauge shows 0.
                        if (iGrade >= 0 && iGrade < 6)
                        {
                            iNear = unit2.data.nExp - expinfo.aPrevNeedTotalExp[iGrade];
                            iNeed = expinfo.aNeedTotalExp[iGrade] - expinfo.aPrevNeedTotalExp[iGrade];
                        }

                        float march = 0.0f;
                        if (iNeed != 0)
                        {
                            march = (float)iNear / (float)iNeed; 
                        }

                        m_ExpGage.fillAmount = march;
                        Utility.SetTextWithFont(m_ExpGageRate, ((int)(march * 100.0f)).ToString() + "%", true);

                        // At the maximum level the current-level label is blanked and "Max" is
                        // shown; otherwise the previewed level appears in green with " / " and the
                        // cap. When no next-level data exists, the gauge and level labels keep
                        // their old text.
                        if (CUnitInfo.GetMaxLevel(unit2) == lv)
                        {
                            Utility.SetTextWithFont(m_ulCurrentUnitLevel, string.Empty, true);
                            Utility.SetTextWithFont(m_ulMaxUnitLevel, "Max", true);
                        }
                        else
                        {
                            Utility.SetTextWithFont(m_ulCurrentUnitLevel, "[00ff00]" + lv.ToString(), true);
                            Utility.SetTextWithFont(m_ulMaxUnitLevel, " / " + CUnitInfo.GetMaxLevel(unit2).ToString(), true);
                        }
                    }
                }
                break;
            case UnitUpgrade.eUpGradeUnit.Unit:
                {
                    // Unit mode follows the pet path, but materials add their table nUpgradeExp
                    // once each and the level cap check also takes the unit's byUpgrade.
                    unit = User.GetUnit(UnitUpgrade.m_lBaseUnit);
                    if (unit == null)
                    {
                        m_UpgradeUnit_Root.gameObject.SetActive(false);
                        m_ExpGageBg.gameObject.SetActive(false);
                        return;
                    }
                    m_UpgradeUnit_Root.gameObject.SetActive(true);
                    m_ExpGageBg.gameObject.SetActive(true);

                    CUnitInfo unit2 = new CUnitInfo();
                    unit2.Copy(unit);
                    Utility.SetTextWithFont(m_This.m_ulPower, CUnit.Calc_Power(unit).ToString(), true);

                    int exp_total = 0;
                    for (int i = 0; i < UnitUpgrade.m_MaterialUnitList.Count; ++i)
                    {
                        if (i >= 8)
                            break;
                        CUnitInfo sub_unit = User.GetUnit(UnitUpgrade.m_MaterialUnitList[i]);

                        if (sub_unit == null) continue;
                        if (sub_unit.IsValid() == false) continue;

                        exp_total += sub_unit.tbl.nUpgradeExp;
                    }

                    unit2.data.nExp += exp_total;


                    int lv = unit2.data.byLevel;

                    CUnitExpData expinfo = null;

                    while (true)
                    {
                        expinfo = UnitExpTbl.GetData(lv + 1);
                        if (expinfo == null)
                        {
                            break;
                        }


                        if (expinfo.aNeedTotalExp[(int)unit2.tbl.grade] > unit2.data.nExp)
                        {
                            break;
                        }

                        lv++;
                        if (CUnitInfo.CheckLvMax(unit2.tbl.grade, lv, unit2.data.byUpgrade))
                        {
                            break;
                        }
                    }

                    // Unlike the pet path, this clamp does not check expinfo for null before
                    // reading it.
                    if (CUnitInfo.CheckLvMax(unit2.tbl.grade, lv, unit2.data.byUpgrade) == true)
                    {
                        unit2.data.nExp = Math.Min(expinfo.aNeedTotalExp[(int)unit2.tbl.grade], unit2.data.nExp);
                    }

                    expinfo = UnitExpTbl.GetData(lv + 1);
                    if (expinfo != null)
                    {
                        int iGrade = (int)unit2.tbl.grade;
                        int iNear = 0;
                        int iNeed = 0;

                        if (iGrade >= 0 && iGrade < 6)
                        {
                            iNear = unit2.data.nExp - expinfo.aPrevNeedTotalExp[iGrade];
                            iNeed = expinfo.aNeedTotalExp[iGrade] - expinfo.aPrevNeedTotalExp[iGrade];
                        }

                        float march = 0.0f;
                        if (iNeed != 0)
                        {
                            march = (float)iNear / (float)iNeed;
                        }

                        m_ExpGage.fillAmount = march;
                        Utility.SetTextWithFont(m_ExpGageRate, ((int)(march * 100.0f)).ToString() + "%", true);

                        if (CUnitInfo.GetMaxLevel(unit2) == lv)
                        {
                            Utility.SetTextWithFont(m_ulCurrentUnitLevel, string.Empty, true);
                            Utility.SetTextWithFont(m_ulMaxUnitLevel, "Max", true);
                        }
                        else
                        {
                            Utility.SetTextWithFont(m_ulCurrentUnitLevel, "[00ff00]" + lv.ToString(), true);
                            Utility.SetTextWithFont(m_ulMaxUnitLevel, " / " + CUnitInfo.GetMaxLevel(unit2).ToString(), true);
                        }
                    }
                }
                break;
        }

        // The base slot shows the stored unit rather than the preview copy, with its party and
        // leader markers hidden.
        m_Unit.m_info.SetActive(true);
        m_Unit.UpdateUI(unit, true);

        m_Unit.m_party.gameObject.SetActive(false);
        m_Unit.m_leader.gameObject.SetActive(false);
    }
    /// <summary>
    /// Refreshes the whole screen for the current UISubState; tab layout, material root visibility
    /// and the unit sort are applied first on every call.
    /// </summary>
    public void UpdateUI()
    {
        SetTabButtonPos();

        m_Material_Root.SetActive(true);
        m_ulDefault.gameObject.SetActive(true);
        m_usPlus.gameObject.SetActive(true);
        
        UpdateList_Sort();	// 여기 들어오는정렬은 유닛강화

        switch (UISubState)
        {
            case eState.Default:
                // Default and BaseUnit clear the pending level-up count and target gauge rate that
                // step 2 of Update animates, close the result panel (unless the tutorial delay
                // flag blocks it), then rebuild the preview and the material slots.
                UnitUpgrade.m_nLvUpCnt = 0;
                UnitUpgrade.m_fTargetExpRate = 0.0f;
                m_ulDefault.gameObject.SetActive(true);
                m_usPlus.gameObject.SetActive(true);
                ShowResult(false);
                UpdateUI_UnitUpgradeInfo();
                UpdateUI_MaterialUnitInfo();
                break;
            case eState.BaseUnit:
                UnitUpgrade.m_nLvUpCnt = 0;
                UnitUpgrade.m_fTargetExpRate = 0.0f;
                ShowResult(false);
                UpdateUI_UnitUpgradeInfo();
                UpdateUI_MaterialUnitInfo();
                break;
            case eState.MaterialUnit:
                // MaterialUnit fades the material root in over 0.1 seconds, hides the result panel
                // and moves it one screen width to the left, and removes the input blocker.
                m_Material_Root.SetActive(true);
                TweenAlpha.Begin(m_Material_Root, 0.1f, 1.0f);
                m_Material_Root.transform.localPosition = new Vector3(0, 0, 0);

                m_UIResult.gameObject.SetActive(false);
                m_UIResult.transform.localPosition = new Vector3(-Screen.width, 0, 0);

                m_MsgBlock.SetActive(false);
                break;
            case eState.UpgradeResult:
                // UpgradeResult starts the animation in Update by setting the step to 0, and
                // returns before the labels and sort buttons are refreshed.
                UnitUpgrade.m_nStep = 0;
                return;
        }


        UpdateUI_KW();
        UpdateUI_SortButton();
    }


	//////////////////////////////////////////////////////
	//Event
	//////////////////////////////////////////////////////
	public void Update()
    {
        // Per-frame state machine for the upgrade animation keyed on UnitUpgrade.m_nStep: 0 sets
        // up and spawns effects, 1 waits, 2 animates the gauge, 3 reveals the result panel, 4 and
        // 5 wait, 6 writes final values and ends at -1, which no case handles.
        switch (UnitUpgrade.m_nStep)
        {
            case 0:
                {
                    // Input is blocked for the whole sequence until step 6 or the missing-effect
                    // exit.
                    m_This.m_UpgradeCol.SetActive(true);
                    m_MsgBlock.SetActive(true);
                    int eGrade = 0;
                    CUnitInfo unit = null;
                    if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
                    {
                        unit = User.GetPet(UnitUpgrade.m_lBaseUnit);
                    }
                    else
                    {
                        unit = User.GetUnit(UnitUpgrade.m_lBaseUnit);
                    }
                    if (unit != null)
                    {
                        m_Unit.m_info.SetActive(true);
                        m_Unit.UpdateUI(unit, false);
                        Utility.SetTextWithFont(m_ulPower, CUnit.Calc_Power(unit).ToString(), true);

                        // The gauge is drawn from the unit's stored experience with the same band
                        // formula as the preview, while the level label shows the level from
                        // before the upgrade, UnitUpgrade.m_nLvPrev.
                        CUnitExpData info = UnitExpTbl.GetData(unit.data.byLevel + 1);
                        if (info != null)
                        {
                            eGrade = (int)unit.tbl.grade;
                            int iNear = 0;
                            int iNeed = 0;

                            if (eGrade >= 0 && eGrade < 6)
                            {
                                iNear = unit.data.nExp - info.aPrevNeedTotalExp[eGrade];
                                iNeed = info.aNeedTotalExp[eGrade] - info.aPrevNeedTotalExp[eGrade];
                            }

                            float march = 0.0f;
                            if (iNeed != 0)
                            {
                                march = (float)iNear / (float)iNeed;
                            }

                            m_ExpGage.fillAmount = march;
                            Utility.SetTextWithFont(m_ExpGageRate, ((int)(march * 100.0f)).ToString() + "%", true);
                        }
                    }


                    Utility.SetTextWithFont(m_ulCurrentUnitLevel, UnitUpgrade.m_nLvPrev.ToString(), true);
                    
                    Utility.SetTextWithFont(m_ulMaxUnitLevel, " / " + CUnitInfo.GetMaxLevel(unit).ToString(), true);

                    // Effect 잠시 대기
                    GameObject goEffect_1 = ResourceMgr.Load("UI", "UnitUpgradeEffect") as GameObject;
                    // If the effect prefab cannot be loaded, the sequence stops at step -1 and
                    // logs the missing resource.
                    if (goEffect_1 == null)
                    {
                        UnitUpgrade.m_nStep = -1;
                        CpDebug.Log("리소스 없음 Prefabs/UI/UpgradeUnitEffect");
                        return;
                    }

                    // One effect per visible material slot flies to the base unit's root; each
                    // starts 0.1 seconds after the previous one, so the third visible slot waits
                    // 0.2 seconds.
                    float fEffect = 0.0f;
                    if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
                    {
                        for (int i = 0; i < 8; ++i)
                        {
                            if (m_ItemIcon[i].gameObject.activeInHierarchy == true)
                            {
                                GameObject goEffect = GameObject.Instantiate(goEffect_1) as GameObject;
                                goEffect.transform.parent = m_ItemIcon[i].transform.parent.parent;
                                // The item and unit icons share the same material slot parent, so
                                // the unit icon's slot position also places the effect for an
                                // item.
                                Vector3 v = m_UnitIcon[i].transform.parent.localPosition;
                                v.z = -15;
                                goEffect.transform.localPosition = v;
                                goEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                                CpUnitUpgradeEffect d = goEffect.GetComponent<CpUnitUpgradeEffect>();
                                if (d != null)
                                {
                                    d.Target = m_Unit.m_root;

                                    d.Icon = m_ItemIcon[i].gameObject;
                                    d.Grade = m_ItemIcon[i].gameObject;
                                    d.Etc = m_ItemIcon[i].gameObject;

                                    d.m_fDelay = fEffect;
                                }
                                fEffect += 0.1f;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 8; ++i)
                        {
                            if (m_UnitIcon[i].m_CpUI_UnitIcon.gameObject.activeInHierarchy == true)
                            {
                                GameObject goEffect = GameObject.Instantiate(goEffect_1) as GameObject;
                                goEffect.transform.parent = m_UnitIcon[i].transform.parent.parent;
                                Vector3 v = m_UnitIcon[i].transform.parent.localPosition;
                                v.z = -15;
                                goEffect.transform.localPosition = v;
                                goEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                                CpUnitUpgradeEffect d = goEffect.GetComponent<CpUnitUpgradeEffect>();
                                if (d != null)
                                {
                                    d.Target = m_Unit.m_root;

                                    d.Icon = m_UnitIcon[i].gameObject;
                                    d.Grade = m_UnitIcon[i].gameObject;
                                    d.Etc = m_UnitIcon[i].gameObject;

                                    d.m_fDelay = fEffect;
                                }
                                fEffect += 0.1f;
                            }
                        }
                    }

                    // Step 1 waits 2.5 seconds from now, giving the effects time to reach the base
                    // unit.
                    UnitUpgrade.m_fDelayTime = Time.time + 1.0f + 1.5f;
                    UnitUpgrade.m_nStep++;
                }
                break;
            case 1:
                if (UnitUpgrade.m_fDelayTime <= Time.time)
                {                    
                    UnitUpgrade.m_nStep++;
                }
                break;
            case 2:
                // Both sides of the result panel first show the old values; step 6 later
                // overwrites the "next" side with the real results.
                Utility.SetTextWithFont(m_UIResult.lvPrev, UnitUpgrade.m_nLvPrev.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.lvNext, UnitUpgrade.m_nLvPrev.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.atkPrev, UnitUpgrade.m_nAtkPrev.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.defPrev, UnitUpgrade.m_nDefPrev.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.hpPrev, UnitUpgrade.m_nHpPrev.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.magicPrev, UnitUpgrade.m_nMagicPrev.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.regPrev, UnitUpgrade.m_nRegPrev.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.atkNext, UnitUpgrade.m_nAtkPrev.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.defNext, UnitUpgrade.m_nDefPrev.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.hpNext, UnitUpgrade.m_nHpPrev.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.magicNext, UnitUpgrade.m_nMagicPrev.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.regNext, UnitUpgrade.m_nRegPrev.ToString(), true);
                
                Utility.SetTextWithFont(m_UIResult.powerPrev, UnitUpgrade.m_nPowerPrev.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.powerNext, UnitUpgrade.m_nPowerPrev.ToString(), true);

                if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
                {
                    m_ResultUnit.UpdateUI(User.GetPet(UnitUpgrade.m_lBaseUnit), false);
                }
                else
                {
                    m_ResultUnit.UpdateUI(User.GetUnit(UnitUpgrade.m_lBaseUnit), false);
                }

                m_ResultUnit.m_party.gameObject.SetActive(false);
                m_ResultUnit.m_leader.gameObject.SetActive(false);
                
                // The gauge runs while level-ups remain or the bar has not passed the target rate;
                // outside this block the step does not advance.
                if (UnitUpgrade.m_nLvUpCnt > 0 || m_ExpGage.fillAmount <= UnitUpgrade.m_fTargetExpRate)
                {
                    if (UnitUpgrade.m_nLvUpCnt > 0)
                    {
                        // Each pending level-up fills the bar at 3 per second, about a third of a
                        // second per level; on reaching 1 it plays the level-up sound, wraps to 0
                        // and shows m_nLvNext minus the remaining count. With m_nLvNext 12 and two
                        // level-ups, the label reads 11 and then 12.
                        m_ExpGage.fillAmount += 3.0f * Time.deltaTime;
                        if (m_ExpGage.fillAmount >= 1.0f)
                        {
                            SoundMgr.PlayUIEffectSound("CharUpgrade_LevelUp", 0.0f, 1.0f, -1, eLoadType.AssetBundle);
                            m_ExpGage.fillAmount = 0.0f;
                            UnitUpgrade.m_nLvUpCnt--;
                            Utility.SetTextWithFont(m_ulCurrentUnitLevel, (UnitUpgrade.m_nLvNext - UnitUpgrade.m_nLvUpCnt).ToString(), true);

                        }
                    }
                    else
                    {
                        // After the last wrap the bar eases toward a point 0.05 past the target so
                        // it crosses the target in finite time; once past, it is clamped to the
                        // target and the step advances.
                        m_ExpGage.fillAmount += 2.8f * ((UnitUpgrade.m_fTargetExpRate + 0.05f) - m_ExpGage.fillAmount) * Time.deltaTime;
                        if (m_ExpGage.fillAmount > UnitUpgrade.m_fTargetExpRate)
                        {
                            m_ExpGage.fillAmount = UnitUpgrade.m_fTargetExpRate;
                            UnitUpgrade.m_nStep++;
                        }
                        else if (m_ExpGage.fillAmount <= UnitUpgrade.m_fTargetExpRate && UnitUpgrade.m_nLvNext == UnitUpgrade.m_nLvMax)
                        {
                            m_ExpGage.fillAmount = 1;
                            UnitUpgrade.m_nStep++;
                        }                        
                    }

                    Utility.SetTextWithFont(m_ExpGageRate, ((int)(m_ExpGage.fillAmount * 100.0f)).ToString() + "%", true);
                }
                break;
            case 3:
                // Step 3 reuses the delay from step 0, which has already passed, so it runs on its
                // first frame.
                if (UnitUpgrade.m_fDelayTime <= Time.time)
                {
                    float fRet = 0;

                    // Only when a level was gained: the level and stat rows are hidden, the result
                    // panel opens, and all rows are set to reappear together after 0.45 seconds,
                    // with the level-up effect at 0.6 seconds.
                    if (UnitUpgrade.m_bLvUp)
                    {
                        for (int i = 0; i < 5; ++i)
                        {
                            m_goStatsNext[i].SetActive(false);
                            m_goStatsPrev[i].SetActive(false);
                        }
                        for (int i = 0; i < 2; ++i)
                        {
                            m_goLvTitle[i].SetActive(false);
                            m_goLvValue[i].SetActive(false);
                        }

                        ShowResult(true);


                        fRet += 0.45f;
                        CpTweenCmd.Active(this.gameObject, m_goLvTitle[0], true, fRet);
                        CpTweenCmd.Active(this.gameObject, m_goLvValue[0], true, fRet);
                        for (int i = 0; i < 5; ++i)
                        {
                            CpTweenCmd.Active(this.gameObject, m_goStatsPrev[i], true, fRet);
                        }

                        CpTweenCmd.Active(this.gameObject, m_goLvTitle[1], true, fRet);
                        CpTweenCmd.Active(this.gameObject, m_goLvValue[1], true, fRet);
                        for (int i = 0; i < 5; ++i)
                        {
                            CpTweenCmd.Active(this.gameObject, m_goStatsNext[i], true, fRet);
                        }
                        CpTweenCmd.Active(this.gameObject, m_goEffectLvUp, true, 0.6f);
                        SoundMgr.PlayUIEffectSound("CharUpgrade_3", 0.3f, 1.0f, -1, eLoadType.AssetBundle);
                        // The base slot is refreshed through User.GetPet for a pet, as in steps 0
                        // and 2.
                        m_Unit.UpdateUI(UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet ? User.GetPet(UnitUpgrade.m_lBaseUnit) : User.GetUnit(UnitUpgrade.m_lBaseUnit), false);
                    }
                    
                    // The wait before step 4 is 0.45 + 0.2 = 0.65 seconds after a level-up, or 0.2
                    // seconds without one.
                    UnitUpgrade.m_fDelayTime = Time.time + fRet + 0.2f;
                    UnitUpgrade.m_nStep++;
                }
                break;
            case 4:
                if (UnitUpgrade.m_fDelayTime <= Time.time)
                {
                    // Step 4 schedules a further m_fSpeedLabel + 0.15 seconds, which step 5 waits
                    // out with a strict comparison.
                    UnitUpgrade.m_fDelayTime = Time.time + m_fSpeedLabel + 0.15f;
                    UnitUpgrade.m_nStep++;
                }
                break;
            case 5:
                if (UnitUpgrade.m_fDelayTime < Time.time)
                {
                    UnitUpgrade.m_nStep++;
                }
                break;
            case 6:
                m_This.m_UpgradeCol.SetActive(false);

                //////////////////////////////////////////////////////
                //최종 세팅
                //////////////////////////////////////////////////////
                if (UnitUpgrade.m_nLvMax == UnitUpgrade.m_nLvNext)
                {
                    Utility.SetTextWithFont(m_ulCurrentUnitLevel, string.Empty, true);
                    Utility.SetTextWithFont(m_ulMaxUnitLevel, "Max", true);
                }

                Utility.SetTextWithFont(m_UIResult.lvNext, UnitUpgrade.m_nLvNext.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.atkNext, UnitUpgrade.m_nAtkNext.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.defNext, UnitUpgrade.m_nDefNext.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.hpNext, UnitUpgrade.m_nHpNext.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.powerNext, UnitUpgrade.m_nPowerNext.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.magicNext, UnitUpgrade.m_nMagicNext.ToString(), true);
                Utility.SetTextWithFont(m_UIResult.regNext, UnitUpgrade.m_nRegNext.ToString(), true);
                m_MsgBlock.SetActive(false);
                // Setting the step to -1 ends the sequence; input was unblocked just above.
                UnitUpgrade.m_nStep = -1;

                //////////////////////////////////////////////////////
                //튜토리얼
                //////////////////////////////////////////////////////
                if (Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_5) == false)
                {
                    if (Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_0) == true &&
                        Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_1) == true &&
                        Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_2) == true &&
                        Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_3) == true &&
                        Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_4) == true)
                    {
                        Tutorial.StartTutorial(eTutorial_0.Upgrade_Unit_5);
                        m_This.m_bTutorialDelay = false;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// List callback: nListIdx picks one of the 12 recycled slots and nDataIdx the inventory row
    /// drawn into it; each slot shows its unit view in unit mode and its item view in pet mode.
    /// </summary>
    public void UpdateUI_Slot_Unit(int nListIdx, int nDataIdx)
    {
        switch (UnitUpgrade.m_eUpGradeUnit)
        {
            case UnitUpgrade.eUpGradeUnit.Unit:
                {
                    // A slot index outside the 12 built slots opens a developer message box and
                    // draws nothing.
                    if (nListIdx < 0 || nListIdx >= m_aUnit.Length)
                    {
                        MsgBox.Open(eMsgBoxType.Dev, " (UpdateUI_Slot_Unit)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
                        return;
                    }
                    
                    m_aItem[nListIdx].gameObject.SetActive(false);

                    // A data index past the end, or an invalid unit, leaves the row empty by
                    // hiding the unit view.
                    if (nDataIdx < 0 || nDataIdx >= UnitUpgrade.m_InvenUnit.Count || UnitUpgrade.m_InvenUnit[nDataIdx].IsValid() == false)
                    {
                        m_aUnit[nListIdx].gameObject.SetActive(false);
                    }
                    else
                    {
                        m_aUnit[nListIdx].gameObject.SetActive(true);
                        m_aUnit[nListIdx].UpdateUI(UnitUpgrade.m_InvenUnit[nDataIdx], true);

                        // Units in the attack party or the defence party get the party mark; the
                        // leader mark is hidden in every case.
                        if (Party.IsPartyMember(UnitUpgrade.m_InvenUnit[nDataIdx]) == true ||
                            Party.IsDefenseMember(UnitUpgrade.m_InvenUnit[nDataIdx]) == true)
                        {
                            m_aUnit[nListIdx].m_party.enabled = true;
                            m_aUnit[nListIdx].m_party.spriteName = "Img_MarkParty";
                            m_aUnit[nListIdx].m_leader.gameObject.SetActive(false);
                        }
                        else
                        {
                            m_aUnit[nListIdx].m_party.enabled = false;
                            m_aUnit[nListIdx].m_leader.gameObject.SetActive(false);
                        }

                        // The selection frame marks the row whose serial matches the current base
                        // unit.
                        if (UnitUpgrade.m_InvenUnit[nDataIdx].data.Serial == UnitUpgrade.m_lBaseUnit)
                        {
                            m_aUnit[nListIdx].m_select.gameObject.SetActive(true);
                        }
                        else
                        {
                            m_aUnit[nListIdx].m_select.gameObject.SetActive(false);
                        }
                        m_aUnit[nListIdx].m_mask.gameObject.SetActive(false);
                    }
                    break;
                }
            case UnitUpgrade.eUpGradeUnit.Pet:
                {
                    if (nListIdx < 0 || nListIdx >= m_aItem.Length)
                    {
                        MsgBox.Open(eMsgBoxType.Dev, " (UpdateUI_Slot_Unit)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
                        return;
                    }

                    m_aUnit[nListIdx].gameObject.SetActive(false);

                    // In pet mode a data index past the end of UnitUpgrade.m_InvenItem hides the
                    // item view.
                    if (nDataIdx < 0 || nDataIdx >= UnitUpgrade.m_InvenItem.Count)
                    {
                        m_aItem[nListIdx].gameObject.SetActive(false);
                    }
                    else
                    {
                        m_aItem[nListIdx].gameObject.SetActive(true); 
                        
                        CItem item = User.GetItem(UnitUpgrade.m_InvenItem[nDataIdx].m_nSerial);
                        // The view is refreshed only when the item and its table entry exist; the
                        // count shows the listed amount m_nCnt for stackable items with a count,
                        // and is blank otherwise.
                        if (item != null && item.m_Tbl != null)
                        {
                            m_aItem[nListIdx].UpdateData(item);

                            if (item.m_Tbl.nOverlap > 1 &&
                                item.m_Data.nCount > 0)
                            {
                                UnitUpgrade.ListSlot slot = UnitUpgrade.m_InvenItem[nDataIdx];
                                Utility.SetTextWithFont(m_aItem[nListIdx].m_Count, slot.m_nCnt.ToString(), true);
                            }
                            else
                            {
                                Utility.SetTextWithFont(m_aItem[nListIdx].m_Count, string.Empty, true);
                            }
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Sorts the unit inventory in place with Sort_ExpSlime on each UpdateUI call, in both modes; a
    /// null or empty list is left as is.
    /// </summary>
    private void UpdateList_Sort()
    {
        if (UnitUpgrade.m_InvenUnit == null)
        {
            return;
        }

        if (UnitUpgrade.m_InvenUnit.Count <= 0)
        {
            return;
        }

        Comparison<CUnitInfo> cmd_exp = Sort_ExpSlime;
        UnitUpgrade.m_InvenUnit.Sort(cmd_exp);
    }
    /// <summary>
    /// Orders valid units before invalid ones, then units whose base code is one of the four listed
    /// codes before all others, and breaks ties with Sort_Unit_Date_New.
    /// </summary>
    private int Sort_ExpSlime(CUnitInfo lhs, CUnitInfo rhs)
    {
        if (lhs.IsValid() == false && rhs.IsValid() == false)
        {
            return 0;
        }
        if (lhs.IsValid() == true && rhs.IsValid() == false)
        {
            return -1;
        }
        if (lhs.IsValid() == false && rhs.IsValid() == true)
        {
            return 1;
        }

        bool bEventCh0 = lhs.tbl.strBaseCode == "EventCh00" ||
            lhs.tbl.strBaseCode == "EventCh01" ||
            lhs.tbl.strBaseCode == "EventCh02" ||
            lhs.tbl.strBaseCode == "EventCh03";

        bool bEventCh1 = rhs.tbl.strBaseCode == "EventCh00" ||
            rhs.tbl.strBaseCode == "EventCh01" ||
            rhs.tbl.strBaseCode == "EventCh02" ||
            rhs.tbl.strBaseCode == "EventCh03";

        if (bEventCh0 && !bEventCh1)
        {
            return -1;
        }
        else if (!bEventCh0 && bEventCh1)
        {
            return 1;
        }
        else
        {
            return Sort_Unit_Date_New(lhs, rhs);
        }
    }
    /// <summary>
    /// Puts valid units first, then larger tDate first; equal dates fall through to
    /// Sort_Unit_wIdx_Low.
    /// </summary>
    private int Sort_Unit_Date_New(CUnitInfo lhs, CUnitInfo rhs)
    {
        if (lhs.IsValid() == false && rhs.IsValid() == false)
        {
            return 0;
        }
        if (lhs.IsValid() == true && rhs.IsValid() == false)
        {
            return -1;
        }
        if (lhs.IsValid() == false && rhs.IsValid() == true)
        {
            return 1;
        }


        if (lhs.data.tDate == rhs.data.tDate)
        {
            return Sort_Unit_wIdx_Low(lhs, rhs);
        }
        return (lhs.data.tDate > rhs.data.tDate) ? -1 : 1;
    }
    /// <summary>
    /// Puts valid units first, then smaller wIdx first; equal wIdx puts the larger serial first.
    /// For wIdx 3 and 5 the unit with 3 comes first; with both at 3, serial 90 comes before serial
    /// 40.
    /// </summary>
    private int Sort_Unit_wIdx_Low(CUnitInfo lhs, CUnitInfo rhs)
    {
        if (lhs.IsValid() == false && rhs.IsValid() == false)
        {
            return 0;
        }
        if (lhs.IsValid() == true && rhs.IsValid() == false)
        {
            return -1;
        }
        if (lhs.IsValid() == false && rhs.IsValid() == true)
        {
            return 1;
        }


        if (lhs.data.wIdx == rhs.data.wIdx)
        {
            return (lhs.data.Serial > rhs.data.Serial) ? -1 : 1;
        }
        return (lhs.data.wIdx < rhs.data.wIdx) ? -1 : 1;
    }

    /// <summary>
    /// Unit mode shows the enchant and arousal tabs, with transcendence at x 133 and help at x 405;
    /// pet mode hides those two tabs and moves transcendence to x -30 and help to x 83 to close the
    /// gap.
    /// </summary>
    private void SetTabButtonPos()
    {
        switch (UnitUpgrade.m_eUpGradeUnit)
        {
            case UnitUpgrade.eUpGradeUnit.Unit:
                {
                    m_tab_Enchant.SetActive(true);
                    m_tab_Transcendence.transform.localPosition = new Vector3(133, 247, 15);
                    m_tab_Arousal.SetActive(true);
                    m_helpBtn.localPosition = new Vector3(405, 252, 15);
                }
                break;
            case UnitUpgrade.eUpGradeUnit.Pet:
                {
                    m_tab_Enchant.SetActive(false);
                    m_tab_Transcendence.transform.localPosition = new Vector3(-30, 247, 15);
                    m_tab_Arousal.SetActive(false);
                    m_helpBtn.localPosition = new Vector3(83, 252, 15);
                }
                break;
        }
    }
}
