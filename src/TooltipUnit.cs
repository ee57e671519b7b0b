/*
 * Drives a single unit detail panel loaded from an asset bundle prefab. It shows a scrolling list
 * of the player's units or pets, a 3D preview of the selected one drawn by its own camera, and its
 * name, level, experience, grade, class, attribute, power and four equipment slots. Show loads the
 * panel on first use, records the display mode in m_eState, sorts and lists the roster, then
 * passes one CUnitInfo through UpdateUI, whose refreshers read m_eState and the shared m_UnitInfo.
 * List and equip slot clicks come back through ClickUnitSlot and ClickEquipSlot, and the Open
 * methods copy the shown unit's serial and type into the upgrade screens' statics before UIMgr
 * shows them. ProcEquipChangeTextEffect animates floating stat-change labels using static scratch
 * objects that Init allocates, and Show(false) destroys the preview actor and restores the default
 * layers and depth that Book and Chatting change.
 */
using UnityEngine;

public class TooltipUnit : MonoBehaviour
{
    /// <summary>
    /// Display mode that picks the panel layout, the preview camera's viewport offset, whether the
    /// list shows units or pets, and how the preview actor is framed. Book and Chatting also move
    /// the panel onto the top tray layer with a deeper camera. CNT counts the real modes.
    /// </summary>
    public enum eState
    {
        Default = 0,
        Inventory,
        UnitInven,
        UnitProfile,
        UserProfile,
        Book,
        Chatting,
        CNT,
    }

    public enum eAutoEquip
    {
        Equip = 0,
        Unequip,
        CNT,
    }

    /// <summary>
    /// Mode passed to the last Show call. The layout, list, label, equipment, button and actor
    /// refreshers read it, so it must be assigned before UpdateUI_CpUIList and UpdateUI run.
    /// </summary>
    static eState m_eState;
    /// <summary>
    /// The one panel instance, created lazily by LoadRes. Static methods reach the widgets through
    /// it, and IsShow, GetThis and Show(false) treat null as not loaded yet.
    /// </summary>
    private static TooltipUnit m_This = null;

    // 대충 당장 장착중이라면
    // 교체됐을때
    // 값을 가진 변수.
    public static CUnitInfo m_TempUnequipUnit;
    /// <summary>
    /// Scratch units compared by ProcEquipChangeTextEffect. For a real slot index that method
    /// rebuilds both from the equipped unit. For slot 255 it compares them as the caller left them.
    /// </summary>
    public static CUnitInfo m_TempEquipUnit;
    /// <summary>
    /// Scratch items for the item going onto the slot and the item coming off. When m_TempEquip is
    /// invalid, the option list is read from m_TempUnequip instead.
    /// </summary>
    public static CItem m_TempEquip;
    public static CItem m_TempUnequip;

    /// <summary>
    /// The unit currently shown. UpdateUI sets it only after validation, and Show(false) clears it.
    /// UpdateUI_AutoEquip, UpdateUI_Book, UpdateUI_Chatting and the Open methods dereference it, so
    /// they expect a unit to have been shown.
    /// </summary>
    public static CUnitInfo m_UnitInfo;
    /// <summary>
    /// Preview actor created by UpdateUI_UnitRes under m_UnitRoot. It is reused while the shown
    /// unit keeps the same table index, and deleted through UnitMgr when the panel is hidden or a
    /// different unit is shown.
    /// </summary>
    public static CUnit m_Unit;

    public        GameObject m_goAbilEffect;
    /// <summary>
    /// Floating stat-change labels. ProcEquipChangeTextEffect blanks and fills indices 0 to 8, so
    /// the array needs at least nine entries.
    /// </summary>
    public        UILabel[]  m_ulAbilEffect;

    /// <summary>
    /// Plus-sign sprites per equip slot: index 0 weapon, 1 armor, 2 necklace, 3 ring.
    /// UpdateUI_Equip switches each between enabled and disabled art.
    /// </summary>
    public        UISprite[] m_aEquipEnable = new UISprite[4];

    public Camera m_UnitCam;
    public GameObject m_UnitRoot;

    public UIPanel m_upTop;
    public UIPanel m_upTopTray;

    public UILabel      m_UnitName;

    public UILabel      m_Lv;
    public UISprite     m_ExpGage;
    public UISprite     m_ExpGageBg;
    public UILabel      m_ExpRate;

    /// <summary>
    /// Equip slot buttons. They are hidden for pets and in Book and Chatting modes, and shown again
    /// by UpdateUI_State_Reset.
    /// </summary>
    public GameObject[] m_goEquipBtn = new GameObject[4];
    public CpUI_ItemSlot m_Equip_0;
    public CpUI_ItemSlot m_Equip_1;
    public CpUI_ItemSlot m_Equip_2;
    public CpUI_ItemSlot m_Equip_3;
    /// <summary>
    /// Two one-shot effects replayed after an equip change. Index 0 plays when the first stat label
    /// is a gain, index 1 otherwise.
    /// </summary>
    public GameObject[] m_goEquipEffect = new GameObject[2];

    /// <summary>
    /// Eight pooled list slots created by LoadRes. CpUIList recycles them while scrolling and calls
    /// UpdateUI_Slot_Unit to fill each slot with the data row at its current position.
    /// </summary>
    [HideInInspector]
    public CpUI_UnitSlot[] m_aUnit = new CpUI_UnitSlot[8];

    public UISprite m_GradeMark_0;
    public UISprite m_GradeMark_1;
    public UISprite m_GradeMark_2;
    public UISprite m_GradeMark_3;
    public UISprite m_GradeMark_4;
    public UISprite m_GradeMark_5;

    public UISprite m_usGradeMark;
    public UISprite m_Class;
    public UITexture m_utAttributeBG;
    public UISprite m_usTranscendence;

    public CpCmd m_CpCmd_BtnClose;

    public UIDraggablePanel     m_udpUnit;
    public CpUIList             m_CpUIList_Unit;

    public UISprite             m_usUnitListBG;

    public GameObject m_goMenu;
    public GameObject m_goUpgradeBtn_Hero;
    public GameObject m_goUpgradeBtn_Pet;
    public GameObject m_goPromotionButton;
    public GameObject m_goTranscendenceButton;
    public GameObject m_goFusionButton;
    public GameObject m_goPosRoot;
    public GameObject m_goCharBoardButton;
    public GameObject m_goAutoEquip;

    public UILabel m_ulPower;
    public BoxCollider m_BG;

    public UILabel m_ulWeapon;
    public UILabel m_ulArmor;
    public UILabel m_ulNeckless;
    public UILabel m_ulRing;
    public UILabel m_ulCmpAtk;
    public UILabel m_ulCmpDef;
    public UILabel m_ulCmpHp;
    public UILabel m_ulCmpAtkSpd;

    public UILabel m_ulUpgrade_Hero;
    public UILabel m_ulUpgrade_Pet;
    public UILabel m_ulEvolution;

    public UILabel m_ulTranscendence;
    public UILabel m_ulFusion;

    public GameObject m_goUpGradeBtn;
    public GameObject m_goUpLevelBtn;

    public GameObject m_goUnitBuy;

    public UISprite             m_usUnitNameBG;
    public UISprite             m_usUnitInfoBG;
    public UILabel              m_ulPowerTitle;
    public UILabel              m_ulLvMax;

    public UILabel              m_ulUpgradeBtn;
    public UILabel              m_ulLevelBtn;
    public UILabel              m_ulUnitBuy;
    public UILabel              m_ulHCoin;

    public UITexture            m_utMedal;
    public GameObject m_goMedal;

    /// <summary>
    /// Level cap of the last unit evaluated. It is recomputed by UpdateUI_UnitButton and by each
    /// Open method before the next screen is shown. A Legend hero with byUpgrade 2 gets 70 + 2 * 2
    /// = 74 in the button and transcendence paths.
    /// </summary>
    public static int           m_nUnitMaxLV;

    /// <summary>
    /// Allocates the scratch objects used by ProcEquipChangeTextEffect. That method returns at once
    /// while the two items are still null, so Init has to run before any equip change can be
    /// animated.
    /// </summary>
    public static void Init()
    {
        m_TempUnequipUnit   = new CUnitInfo();
        m_TempEquipUnit     = new CUnitInfo();
        m_TempEquip         = new CItem();
        m_TempUnequip       = new CItem();
    }

    /// <summary>
    /// Builds the panel once. It clones the prefab, adds eight unit slots under the list and wires
    /// the list's fill callback. It then parents the panel under the clipping root and leaves it
    /// hidden, with the preview camera off, until Show activates it.
    /// </summary>
    public static void LoadRes()
    {
        GameObject goClone = ResourceMgr.Instantiate("UI", "Tooltip_Unit", eLoadType.AssetBundle);
        m_This = goClone.GetComponent<TooltipUnit>();

        GameObject pOriginal = ResourceMgr.Load("UI", "Tooltip_Unit_UnitSlot", eLoadType.AssetBundle) as GameObject;
        for (int i = 0; i < 8; ++i)
        {
            // Each slot is named by its index and stores that index in its command's first value,
            // so a click reports which pooled slot was pressed. ClickUnitSlot turns that slot
            // index into a data row through GetDataIdx.
            GameObject goRes = Object.Instantiate(pOriginal) as GameObject;
            goRes.transform.parent = m_This.m_CpUIList_Unit.transform;
            goRes.name = i.ToString();
            m_This.m_aUnit[i] = goRes.GetComponent<CpUI_UnitSlot>();
            m_This.m_aUnit[i].GetComponent<CpCmd>().Value[0] = i;
        }
        // Init runs after the children are added so it sees all eight. The fill callback is set
        // before Reposition, so later list updates can fill the slots.
        m_This.m_CpUIList_Unit.Init();
        m_This.m_CpUIList_Unit.onUpdateList = m_This.UpdateUI_Slot_Unit;
        m_This.m_CpUIList_Unit.Reposition();

        goClone.transform.parent = UIMgr.UIClipping.transform;
        goClone.transform.localScale = Vector3.one;
        // z -30 is the same depth UpdateUI_State_Reset restores after Book or Chatting move the
        // panel to -170.
        goClone.transform.localPosition = new Vector3(0.0f, 0.0f, -30f);

        UIMgr.AdjustUISize(goClone);

        m_This.gameObject.SetActive(false);
        m_This.m_UnitCam.enabled = false;
    }

    /// <summary>
    /// Returns false before LoadRes has run. Otherwise it mirrors the panel object's own active
    /// flag, whatever the state of its parents.
    /// </summary>
    public static bool IsShow()
    {
        if (m_This == null)
        {
            return false;
        }

        if (m_This.gameObject.activeSelf == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the loaded instance or null. It never triggers loading, unlike Show.
    /// </summary>
    public static TooltipUnit GetThis()
    {
        if (m_This != null)
        {
            return m_This;
        }

        return null;
    }

    /// <summary>
    /// Hides or shows the panel. With bShow false it tears down the preview actor and resets the
    /// layout. With true it loads on first use, re-sorts the unit inventory, sets the mode and
    /// refreshes everything for unitInfo. A null or invalid unitInfo still opens the panel and
    /// refreshes the list, but UpdateUI then leaves the detail widgets as they were.
    /// </summary>
    public static TooltipUnit Show(bool bShow = true, CUnitInfo unitInfo = null, eState state = eState.Default)
    {
        if (bShow == false)
        {
            if (m_This == null)
            {
                return null;
            }
            m_This.gameObject.SetActive(false);
            m_This.m_UnitCam.enabled = false;
            // Hiding also stops both equip effects so they are not still active on the next open.
            // The actor is deleted rather than kept, so the next UpdateUI_UnitRes creates a fresh
            // one.
            m_This.m_goEquipEffect[0].SetActive(false);
            m_This.m_goEquipEffect[1].SetActive(false);
            if (m_Unit != null)
            {
                UnitMgr.Delete(m_Unit);
                m_Unit = null;
            }

            m_UnitInfo = null;
            // Undoes the layer, depth and position changes of Book or Chatting, so the next open
            // in another mode starts from the default arrangement.
            UpdateUI_State_Reset();
            return null;
        }

        if (m_This == null)
        {
            LoadRes();
        }

        // Captured before activation so the actor root and top panel are switched on only when the
        // panel was actually closed. Repeat Show calls on an open panel skip that step.
        bool bAlreadyOpen = m_This.gameObject.activeSelf;
        m_This.gameObject.SetActive(true);
        m_This.m_UnitCam.enabled = true;

        // The list is always sorted by party, high first, replacing any unit sort set elsewhere,
        // before the list counts and rows are read.
        InvenSort.m_Sort_Unit = eSortUnit.Party;
        InvenSort.m_Sort_Unit_HighLow = eHighLow.High;
        InvenSort.Sort(eInven.eUnit);

        // Assigned before the list and caption refresh, since both branch on the mode.
        m_eState = state;

        UpdateUI_CpUIList();
        UpdateUI_KW();

        UpdateUI(unitInfo);

        // Runs after the unit is shown, so a tutorial step started here finds the panel already
        // filled.
        TutorialCheck();


        if (bAlreadyOpen == false)
        {
            ShowActorAndTopLayer(true);
        }
        return m_This;
    }

    /// <summary>
    /// Toggles the preview actor root and the top panel together and leaves the rest of the tooltip
    /// as it is. Does nothing before LoadRes.
    /// </summary>
    public static void ShowActorAndTopLayer(bool bShow)
    {
        if (m_This == null)
        {
            return;
        }

        m_This.m_UnitRoot.SetActive(bShow);
        m_This.m_upTop.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// Advances the equipment tutorial. While step 2 is unfinished, it starts step 2 once steps 0
    /// and 1 are done. After step 2 is done, it starts step 6 once steps 0 through 5 are all done.
    /// Show and ClickEquipSlot both call it, so it runs on every open and every equip slot click.
    /// </summary>
    public static void TutorialCheck()
    {
        // 무기 튜토리얼
        if (Tutorial.CheckTutorial(eTutorial_0.Equip_Item_2) == false)
        {
            if (Tutorial.CheckTutorial(eTutorial_0.Equip_Item_0) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_1) == true)
            {
                Tutorial.StartTutorial(eTutorial_0.Equip_Item_2);
            }
        }
        // 튜토리얼 Done.
        else if (Tutorial.CheckTutorial(eTutorial_0.Equip_Item_6) == false)
        {
            if (Tutorial.CheckTutorial(eTutorial_0.Equip_Item_0) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_1) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_2) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_3) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_4) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_5) == true)
            {
                Tutorial.StartTutorial(eTutorial_0.Equip_Item_6);
            }
        }
    }

    /// <summary>
    /// Writes localized captions into the fixed labels. The buy caption is given a 34 scale and
    /// then resized to fit 130 by 125. Nothing runs before loading.
    /// </summary>
    public static void UpdateUI_KW()
    {
        if (m_This == null)
        {
            return;
        }
        Utility.SetTextWithFont(m_This.m_ulUpgrade_Hero, KW.Get("STR_MENU_UNITUPGRADE"), true, true);
        Utility.SetTextWithFont(m_This.m_ulEvolution, KW.Get("STR_MSG_UNITUPGRADE_05"), true, true);
        Utility.SetTextWithFont(m_This.m_ulTranscendence, KW.Get("STR_TRANSCENDENCE_01"), true, true);

        Utility.SetTextWithFont(m_This.m_ulWeapon, KW.Get("STR_WEAPON"), true, true);
        Utility.SetTextWithFont(m_This.m_ulArmor, KW.Get("STR_ARMOR"), true, true);
        Utility.SetTextWithFont(m_This.m_ulNeckless, KW.Get("STR_NECKLACE"), true, true);
        Utility.SetTextWithFont(m_This.m_ulRing, KW.Get("STR_RING"), true, true);
        Utility.SetTextWithFont(m_This.m_ulUpgradeBtn, KW.Get("STR_LODING_33_1"), true, true);
        Utility.SetTextWithFont(m_This.m_ulLevelBtn, KW.Get("STR_MSG_UNITINVEN_10"), true, true);
        Utility.SetTextWithFont(m_This.m_ulUnitBuy, KW.Get("STR_HEROBUYBT00"), true, true);
        // The scale is set before the two resize calls, which then fit the label to 130 by 125.
        m_This.m_ulUnitBuy.transform.localScale = new Vector3(34, 34, 1);
        CpLabel.ResizeLabel_X(m_This.m_ulUnitBuy, 130);
        CpLabel.ResizeLabel_Y(m_This.m_ulUnitBuy, 125);

        // In UnitProfile mode with a pet as the profile unit, four captions are replaced by pet
        // wording. The choice follows UnitProfile.m_UnitInfo, not the unit passed to Show, and
        // other modes keep the hero wording written above.
        if (m_eState == eState.UnitProfile)
        {
            CUnitInfo unitInfo = UnitProfile.m_UnitInfo;
            if (unitInfo == null || unitInfo.tbl == null)
            {
                return;
            }

            if (UnitProfile.m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
            {
                Utility.SetTextWithFont(m_This.m_ulEvolution, KW.Get("STR_PET01"), true, true);
                Utility.SetTextWithFont(m_This.m_ulUpgrade_Pet, KW.Get("STR_MSG_UNITUPGRADE_01"), true, true);
                Utility.SetTextWithFont(m_This.m_ulTranscendence, KW.Get("STR_PET11"), true, true);
                Utility.SetTextWithFont(m_This.m_ulFusion, KW.Get("STR_PET34"), true, true);
            }
        }
    }

    /// <summary>
    /// Validates unitInfo, stores it in m_UnitInfo and runs the refreshers in a fixed order. The
    /// layout goes first, because UpdateUI_AutoEquip inside it reads m_UnitInfo and the layout
    /// decides which widgets the later steps fill. Nothing changes when the panel is not loaded or
    /// the unit is null, invalid or has no table row.
    /// </summary>
    public static void UpdateUI(CUnitInfo unitInfo)
    {
        if (m_This == null)
        {
            return;
        }

        if (unitInfo == null || !unitInfo.IsValid() || unitInfo.tbl == null)
        {
            return;
        }

        m_UnitInfo = unitInfo;

        m_This.UpdateUI_Layout();
        m_This.UpdateUI_UnitButton(unitInfo);
        m_This.UpdateUI_Info(unitInfo);
        m_This.UpdateUI_Grade(unitInfo);
        m_This.UpdateUI_UnitRes(unitInfo);
        // Showing a unit deletes its stored new key, which also refreshes the party and profile
        // screens.
        m_This.Update_NewAlram(unitInfo);

        // Reactivates the label container. Individual labels are switched on and off by the tweens
        // that ProcEquipChangeTextEffect schedules.
        m_This.m_goAbilEffect.SetActive(true);

        UpdateUI_Status(unitInfo);
        UpdateUI_Equip(unitInfo);
        UpdateUI_MedalGrade(unitInfo);
    }

    /// <summary>
    /// Shows up to nine floating labels for the stat changes caused by an equip change. byEquipSlot
    /// 255 compares the two scratch units as the caller left them. Any slot index below
    /// eEquipSlot.CNT rebuilds both scratch units from equipUnit, with the old and new item in that
    /// slot, and compares those. Each label gets a gain or loss colour tag, a matching aGoodChange
    /// entry and a timed slide.
    /// </summary>
    public static void ProcEquipChangeTextEffect(CUnitInfo equipUnit, byte byEquipSlot)
    {
        if (m_This == null || equipUnit == null || m_TempEquip == null || m_TempUnequip == null)
        {
            return;
        }

        // All nine labels are blanked first so text from an earlier change does not linger. Only
        // indices below nLabelIdx are animated afterwards.
        for (int i = 0; i < 9; ++i)
        {
            Utility.SetTextWithFont(m_This.m_ulAbilEffect[i], string.Empty, true, true);
        }

        // Runs parallel to the labels: true marks a gain. Entries for labels that are never
        // written stay false.
        bool[] aGoodChange = new bool[9] { false, false, false, false, false, false, false, false, false };
        int nLabelIdx = 0;

        // Equip Unit 은 ItemClear가 되어 있으니 3개짜리 Item의 합으로 갱신해준다.
        if (byEquipSlot == 255)
        {
            // The break at 9 limits the comparison to ability indices 0 to 8, the same count as
            // the labels. Each nonzero difference takes the next free label, so unchanged stats
            // leave no gaps.
            for (int i = 0; i < 14; ++i)
            {
                if (i >= 9)
                {
                    break;
                }

                string strAbil = TooltipItem.GetOptionString((eAbility)i);
                float fValue = m_TempEquipUnit.aAbility[i] - m_TempUnequipUnit.aAbility[i];
                if (fValue > 0)
                {
                    // Attack speed is inverted: a larger value is shown as a loss and a smaller
                    // one as a gain. The value is divided by 1000 for display, so a difference of
                    // -150 shows as a gain of 0.15 with the seconds suffix, and +250 as a loss of
                    // +0.25.
                    if (i == (int)eAbility.AttackSpeed)
                    {
                        strAbil = "[ff0000]" + strAbil + " +" + Mathf.Abs(fValue / 1000).ToString("f2") + KW.Get("STR_SECOND");
                        aGoodChange[nLabelIdx] = false;
                    }
                    else
                    {
                        // Other abilities show the integer part of the difference, so 12.7 becomes
                        // +12. A difference between 0 and 1 still takes a label and displays +0.
                        strAbil = "[72ff00]" + strAbil + " +" + ((int)fValue).ToString();
                        aGoodChange[nLabelIdx] = true;
                    }
                    Utility.SetTextWithFont(m_This.m_ulAbilEffect[nLabelIdx], strAbil, true, true);
                    nLabelIdx++;
                }
                else if (fValue < 0)
                {
                    if (i == (int)eAbility.AttackSpeed)
                    {
                        strAbil = "[72ff00]" + strAbil + " " + Mathf.Abs(fValue / 1000).ToString("f2") + KW.Get("STR_SECOND");
                        aGoodChange[nLabelIdx] = true;
                    }
                    else
                    {
                        strAbil = "[ff0000]" + strAbil + " " + ((int)fValue).ToString();
                        aGoodChange[nLabelIdx] = false;
                    }
                    Utility.SetTextWithFont(m_This.m_ulAbilEffect[nLabelIdx], strAbil, true, true);
                    nLabelIdx++;
                }
            }
        }
        else
        {
            // A slot outside the equipment range ends the method before any label is written or
            // any effect plays, though the labels were already blanked.
            if (byEquipSlot < 0 || byEquipSlot >= (byte)eEquipSlot.CNT)
            {
                return;
            }

            // Unequip으로 Apply
            m_TempUnequipUnit.Init();
            // Both scratch units start as full copies of equipUnit and differ only in this slot:
            // the removed item here, the new item below. The ability differences therefore come
            // from that one slot. ApplyEquip and then UpdateAbility run on each copy before its
            // abilities are read.
            m_TempUnequipUnit.Copy(equipUnit);
            m_TempUnequipUnit.equip[byEquipSlot].Copy(m_TempUnequip);
            CUnit.ApplyEquip(m_TempUnequipUnit);
            CUnitInfo.UpdateAbility(m_TempUnequipUnit);

            // Equip으로 Apply
            m_TempEquipUnit.Init();
            m_TempEquipUnit.Copy(equipUnit);
            m_TempEquipUnit.equip[byEquipSlot].Copy(m_TempEquip);
            CUnit.ApplyEquip(m_TempEquipUnit);
            CUnitInfo.UpdateAbility(m_TempEquipUnit);

            #region fixed option
            // Fixed Option
            float fMainOptionValue = 0.0f;
            string strMainOption = string.Empty;
            // Each slot has one main stat, compared first: weapon AD, ring AP, necklace APReg,
            // armor ADDef. When it changed it takes label 0, so the effect choice at the end
            // follows the main stat whenever it moved.
            switch ((eEquipSlot)byEquipSlot)
            {
                case eEquipSlot.Weapon:
                    strMainOption = TooltipItem.GetOptionString(eContEff.AD);
                    fMainOptionValue = m_TempEquipUnit.aAbility[(int)eAbility.AD] - m_TempUnequipUnit.aAbility[(int)eAbility.AD];
                    break;
                case eEquipSlot.Ring:
                    strMainOption = TooltipItem.GetOptionString(eContEff.AP);
                    fMainOptionValue = m_TempEquipUnit.aAbility[(int)eAbility.AP] - m_TempUnequipUnit.aAbility[(int)eAbility.AP];
                    break;
                case eEquipSlot.Necklace:
                    strMainOption = TooltipItem.GetOptionString(eContEff.APReg);
                    fMainOptionValue = m_TempEquipUnit.aAbility[(int)eAbility.APReg] - m_TempUnequipUnit.aAbility[(int)eAbility.APReg];
                    break;
                case eEquipSlot.Armor:
                    strMainOption = TooltipItem.GetOptionString(eContEff.ADDef);
                    fMainOptionValue = m_TempEquipUnit.aAbility[(int)eAbility.ADDef] - m_TempUnequipUnit.aAbility[(int)eAbility.ADDef];
                    break;
            }

            // A main-stat difference of zero writes no label, which leaves label 0 to the first
            // changed option.
            if (fMainOptionValue > 0)
            {
                strMainOption = "[72ff00]" + strMainOption + " +" + ((int)fMainOptionValue).ToString();
                aGoodChange[nLabelIdx] = true;
                Utility.SetTextWithFont(m_This.m_ulAbilEffect[nLabelIdx], strMainOption, true, true);
                nLabelIdx++;
            }
            else if (fMainOptionValue < 0)
            {
                strMainOption = "[ff0000]" + strMainOption + " " + ((int)fMainOptionValue).ToString();
                aGoodChange[nLabelIdx] = false;
                Utility.SetTextWithFont(m_This.m_ulAbilEffect[nLabelIdx], strMainOption, true, true);
                nLabelIdx++;
            }

            // Option
            CItem pItem = m_TempEquip;
            if (pItem.IsValid() == false)
            {
                pItem = m_TempUnequip;
            }
            // Up to four options are checked, and an option with both values zero is skipped. The
            // add value takes precedence: for an option that has both, only the add difference is
            // shown.
            for (int i = 0; i < 4; ++i)
            {
                if (pItem.m_aOption[i].fMultiValue == 0 && pItem.m_aOption[i].fAddValue == 0)
                {
                    continue;
                }

                float fValue = 0.0f;
                string strName = string.Empty;

                if (pItem.m_aOption[i].fAddValue != 0)
                {
                    // The difference is read from the two scratch units' aContEffect entry for the
                    // option's effect, not from the item itself.
                    fValue = m_TempEquipUnit.aContEffect[(int)pItem.m_aOption[i].eEffect].fAddValue - m_TempUnequipUnit.aContEffect[(int)pItem.m_aOption[i].eEffect].fAddValue;
                    strName = TooltipItem.GetOptionString(pItem.m_aOption[i].eEffect);
                    if (fValue > 0)
                    {
                        strName = "[72ff00]" + strName + " +" + fValue.ToString();
                        aGoodChange[nLabelIdx] = true;
                    }
                    else if (fValue < 0)
                    {
                        strName = "[ff0000]" + strName + " " + fValue.ToString();
                        aGoodChange[nLabelIdx] = false;
                    }
                    else
                    {
                        // A zero difference skips the option without using a label.
                        continue;
                    }
                    Utility.SetTextWithFont(m_This.m_ulAbilEffect[nLabelIdx], strName, true, true);
                    nLabelIdx++;
                }
                else if (pItem.m_aOption[i].fMultiValue != 0)
                {
                    // Multiplier differences are shown as percentages with one decimal, so 0.05
                    // displays as +5.0%.
                    fValue = m_TempEquipUnit.aContEffect[(int)pItem.m_aOption[i].eEffect].fMultiValue - m_TempUnequipUnit.aContEffect[(int)pItem.m_aOption[i].eEffect].fMultiValue;
                    strName = TooltipItem.GetOptionString(pItem.m_aOption[i].eEffect);
                    if (fValue > 0)
                    {
                        strName = "[72ff00]" + strName + " +" + (fValue * 100.0f).ToString("f1") + "%";
                        aGoodChange[nLabelIdx] = true;
                    }
                    else if (fValue < 0)
                    {
                        strName = "[ff0000]" + strName + " " + (fValue * 100.0f).ToString("f1") + "%";
                        aGoodChange[nLabelIdx] = false;
                    }
                    else
                    {
                        continue;
                    }
                    Utility.SetTextWithFont(m_This.m_ulAbilEffect[nLabelIdx], strName, true, true);
                    nLabelIdx++;
                }
            }
            #endregion fixed option

        }

        // Effect 0 plays when the first label is a gain, otherwise effect 1, which is also what
        // plays when no label was written. Deactivating before activating restarts an effect that
        // is still active.
        if (aGoodChange[0] == true)
        {
            m_This.m_goEquipEffect[0].SetActive(false);
            m_This.m_goEquipEffect[0].SetActive(true);
        }
        else
        {
            m_This.m_goEquipEffect[1].SetActive(false);
            m_This.m_goEquipEffect[1].SetActive(true);
        }


        // Labels are staggered by 0.3 seconds: label i turns on at 0.5 + 0.3i and off at 1.5 +
        // 0.3i, so label 2 shows from 1.1 to 2.1 seconds. Blank labels are skipped.
        for (int i = 0; i < nLabelIdx; ++i)
        {
            if (m_This.m_ulAbilEffect[i].text == string.Empty)
            {
                continue;
            }

            // Every label starts at y -200. Gains slide up to -102 and losses down to -302 over
            // one second, and two alpha tweens are applied on top.
            if (aGoodChange[i] == true)
            {
                CpTweenCmd.Position(m_This.m_ulAbilEffect[i].gameObject, 0.0f, new Vector3(6.0f, -200.0f, -70.0f), 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
                CpTweenCmd.Position(m_This.m_ulAbilEffect[i].gameObject, 1.0f, new Vector3(6.0f, -102.0f, -70.0f), 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
            }
            else
            {
                CpTweenCmd.Position(m_This.m_ulAbilEffect[i].gameObject, 0.0f, new Vector3(6.0f, -200.0f, -70.0f), 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
                CpTweenCmd.Position(m_This.m_ulAbilEffect[i].gameObject, 1.0f, new Vector3(6.0f, -302.0f, -70.0f), 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
            }

            CpTweenCmd.Active(m_This.m_goAbilEffect, m_This.m_ulAbilEffect[i].gameObject, true, 0.5f + (i * 0.3f), false);
            CpTweenCmd.Active(m_This.m_goAbilEffect, m_This.m_ulAbilEffect[i].gameObject, false, 1.5f + (i * 0.3f), false);

            CpTweenCmd.Alpha(m_This.m_ulAbilEffect[i].gameObject, 0.0f, 1.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once);
            CpTweenCmd.Alpha(m_This.m_ulAbilEffect[i].gameObject, 1.0f, 0.0f, 0.5f, UITweener.Method.Linear, UITweener.Style.Once);
        }
    }

    /// <summary>
    /// Deletes the stored new key for the unit's serial, then refreshes the party panel when it
    /// exists and the unit profile screen. Invalid units and an unloaded panel are ignored.
    /// </summary>
    public void Update_NewAlram(CUnitInfo unitInfo)
    {
        if (m_This == null)
        {
            return;
        }

        if (unitInfo == null || !unitInfo.IsValid() || unitInfo.tbl == null)
        {
            return;
        }

        DB.Delete_NewKey(unitInfo.data.Serial.ToString());
        if (Party.m_CpUI_Party != null)
        {
            Party.m_CpUI_Party.UpdateUI();
        }

        CpUI_UnitProfile.UpdateUI();
    }

    /// <summary>
    /// Applies the per-mode layout: visibility of the close button, background collider, unit list,
    /// list background and menu, the content root position, and the preview camera's viewport x.
    /// The camera's y, width and height are kept. Book and Chatting delegate to their own methods.
    /// A second pass shows or hides the equip buttons and medal by whether m_UnitInfo is a pet,
    /// except in Book and Chatting, which hide them themselves.
    /// </summary>
    public void UpdateUI_Layout()
    {
        switch (m_eState)
        {
            case eState.Default:
                {
                    m_CpCmd_BtnClose.gameObject.SetActive(false);
                    m_BG.gameObject.SetActive(true);
                    m_BG.enabled = true;
                    m_udpUnit.gameObject.SetActive(true);
                    m_usUnitListBG.gameObject.SetActive(true);
                    m_goMenu.SetActive(true);
                    m_goPosRoot.transform.localPosition = Vector3.zero;
                    m_UnitCam.rect = new Rect(0.2f, m_UnitCam.rect.y, m_UnitCam.rect.width, m_UnitCam.rect.height);
                    UpdateUI_AutoEquip(true);
                    m_goCharBoardButton.SetActive(false);
                }
                break;
            case eState.Inventory:
            case eState.UnitInven:
                {
                    m_CpCmd_BtnClose.gameObject.SetActive(false);
                    m_BG.gameObject.SetActive(true);
                    m_BG.enabled = true;
                    m_udpUnit.gameObject.SetActive(true);
                    m_usUnitListBG.gameObject.SetActive(true);
                    m_goMenu.SetActive(true);
                    m_goPosRoot.transform.localPosition = Vector3.zero;
                    // Inventory and UnitInven share one layout. It differs from Default only in
                    // the camera viewport x, 0.177 instead of 0.2.
                    m_UnitCam.rect = new Rect(0.177f, m_UnitCam.rect.y, m_UnitCam.rect.width, m_UnitCam.rect.height);
                    UpdateUI_AutoEquip(true);
                    m_goCharBoardButton.SetActive(false);
                }
                break;
            case eState.UnitProfile:
                {
                    m_CpCmd_BtnClose.gameObject.SetActive(false);
                    // The profile modes hide the background collider by deactivating both its
                    // object and the component.
                    m_BG.gameObject.SetActive(false);
                    m_BG.enabled = false;
                    m_udpUnit.gameObject.SetActive(true);
                    m_usUnitListBG.gameObject.SetActive(true);
                    m_goMenu.SetActive(true);
                    m_goPosRoot.transform.localPosition = Vector3.zero;
                    m_UnitCam.rect = new Rect(0.18f, m_UnitCam.rect.y, m_UnitCam.rect.width, m_UnitCam.rect.height);
                    UpdateUI_AutoEquip(true);
                    m_goCharBoardButton.SetActive(false);
                }
                break;
            case eState.UserProfile:
                {
                    m_CpCmd_BtnClose.gameObject.SetActive(false);
                    m_BG.gameObject.SetActive(false);
                    m_BG.enabled = false;
                    m_udpUnit.gameObject.SetActive(false);
                    m_usUnitListBG.gameObject.SetActive(false);
                    m_goMenu.SetActive(false);
                    // UserProfile hides the list and menu, shifts the content root left, uses
                    // viewport x 0.03 and hides auto-equip.
                    m_goPosRoot.transform.localPosition = new Vector3(-190.3f, -18.70772f, 0.0f);
                    m_UnitCam.rect = new Rect(0.03f, m_UnitCam.rect.y, m_UnitCam.rect.width, m_UnitCam.rect.height);
                    UpdateUI_AutoEquip(false);
                    m_goCharBoardButton.SetActive(false);
                }
                break;
            case eState.Book:
                {
                    m_goPosRoot.transform.localPosition = Vector3.zero;
                    m_UnitCam.rect = new Rect(0.177f, m_UnitCam.rect.y, m_UnitCam.rect.width, m_UnitCam.rect.height);
                    UpdateUI_Book();
                    UpdateUI_AutoEquip(false);
                    m_goCharBoardButton.SetActive(true);
                }
                break;
            case eState.Chatting:
                {
                    m_goPosRoot.transform.localPosition = Vector3.zero;
                    m_UnitCam.rect = new Rect(0.177f, m_UnitCam.rect.y, m_UnitCam.rect.width, m_UnitCam.rect.height);
                    UpdateUI_Chatting();
                    UpdateUI_AutoEquip(false);
                    m_goCharBoardButton.SetActive(true);
                }
                break;
        }

        // An invalid or missing m_UnitInfo leaves the equip buttons and medal as they were.
        switch (m_eState)
        {
            case eState.Book:
            case eState.Chatting:
                break;
            default:
                {
                    if (m_UnitInfo != null && m_UnitInfo.IsValid())
                    {
                        if (m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
                        {
                            for (int i = 0; i < m_This.m_goEquipBtn.Length; ++i)
                            {
                                m_This.m_goEquipBtn[i].gameObject.SetActive(false);
                            }

                            m_This.m_goMedal.SetActive(false);
                        }
                        else
                        {
                            for (int i = 0; i < m_This.m_goEquipBtn.Length; ++i)
                            {
                                m_This.m_goEquipBtn[i].gameObject.SetActive(true);
                            }

                            m_This.m_goMedal.SetActive(true);
                        }
                    }

                }
                break;
        }
    }

    /// <summary>
    /// Fills the name, transcendence badge, level text, class icon, attribute background and
    /// experience gauge. The name suffix uses byUpgrade for pets and byEnchant for other units:
    /// enchant 3 gives "Name +3", and zero adds nothing.
    /// </summary>
    public void UpdateUI_Info(CUnitInfo unitInfo)
    {
        string strName = unitInfo.tbl.aName[(int)Main.m_eLanguage];

        if (unitInfo.tbl.unitDataType == eUnitDataType.Pet)
        {
            if (unitInfo.data.byUpgrade > 0)
            {
                strName = strName + " +" + unitInfo.data.byUpgrade.ToString();
            }
        }
        else
        {
            if (unitInfo.data.byEnchant > 0)
            {
                strName = strName + " +" + unitInfo.data.byEnchant.ToString();
            }
        }

        Utility.SetTextWithFont(m_UnitName, strName, true, true);

        //Transcendence
        UpdateUI_Transcendence(unitInfo);

        // At the cap the text reads Lv.MAX in the highlight colour; otherwise it reads level/cap,
        // such as Lv.12/40 for a Rare. Caps run from 20 to 70 by grade, and only non-pet Legend
        // units add two per byUpgrade, so byUpgrade 3 gives 76. An unknown grade clears the whole
        // text.
        string strLevel = "Lv.";
        if (CUnitInfo.CheckLvMax(unitInfo) == true)
        {
            strLevel += "[efad00]MAX";
        }
        else
        {
            strLevel = strLevel + unitInfo.data.byLevel.ToString() + "/";
            if (unitInfo.tbl.unitDataType == eUnitDataType.Pet)
            {
                switch (unitInfo.tbl.grade)
                {
                    case eGrade.Normal:
                        strLevel += 20.ToString();
                        break;
                    case eGrade.Magic:
                        strLevel += 30.ToString();
                        break;
                    case eGrade.Rare:
                        strLevel += 40.ToString();
                        break;
                    case eGrade.Master:
                        strLevel += 50.ToString();
                        break;
                    case eGrade.Unique:
                        strLevel += 60.ToString();
                        break;
                    case eGrade.Legend:
                        strLevel += 70.ToString();
                        break;
                    default:
                        strLevel = string.Empty;
                        break;
                }
            }
            else
            {
                switch (unitInfo.tbl.grade)
                {
                    case eGrade.Normal:
                        strLevel += 20.ToString();
                        break;
                    case eGrade.Magic:
                        strLevel += 30.ToString();
                        break;
                    case eGrade.Rare:
                        strLevel += 40.ToString();
                        break;
                    case eGrade.Master:
                        strLevel += 50.ToString();
                        break;
                    case eGrade.Unique:
                        strLevel += 60.ToString();
                        break;
                    case eGrade.Legend:
                        strLevel += (70 + unitInfo.data.byUpgrade * 2).ToString();
                        break;
                    default:
                        strLevel = string.Empty;
                        break;
                }
            }
        }

        Utility.SetTextWithFont(m_Lv, strLevel, true, true);

        // Book mode rebuilds the label so the cap is shown even at max, as in Lv.MAX/60,
        // overwriting the text written just above.
        if (m_eState == eState.Book)
        {
            string strLevel1 = "Lv.";
            string strLevel2 = "/";
            if (CUnitInfo.CheckLvMax(unitInfo) == true)
            {
                strLevel1 += "[efad00]MAX";
            }
            else
            {
                strLevel1 += unitInfo.data.byLevel.ToString();
            }

            if (unitInfo.tbl.unitDataType == eUnitDataType.Pet)
            {
                switch (unitInfo.tbl.grade)
                {
                    case eGrade.Normal:
                        strLevel2 += 20.ToString();
                        break;
                    case eGrade.Magic:
                        strLevel2 += 30.ToString();
                        break;
                    case eGrade.Rare:
                        strLevel2 += 40.ToString();
                        break;
                    case eGrade.Master:
                        strLevel2 += 50.ToString();
                        break;
                    case eGrade.Unique:
                        strLevel2 += 60.ToString();
                        break;
                    case eGrade.Legend:
                        strLevel2 += 70.ToString();
                        break;
                    default:
                        strLevel2 = string.Empty;
                        break;
                }
            }
            else
            {
                switch (unitInfo.tbl.grade)
                {
                    case eGrade.Normal:
                        strLevel2 += 20.ToString();
                        break;
                    case eGrade.Magic:
                        strLevel2 += 30.ToString();
                        break;
                    case eGrade.Rare:
                        strLevel2 += 40.ToString();
                        break;
                    case eGrade.Master:
                        strLevel2 += 50.ToString();
                        break;
                    case eGrade.Unique:
                        strLevel2 += 60.ToString();
                        break;
                    case eGrade.Legend:
                        strLevel2 += (70 + unitInfo.data.byUpgrade * 2).ToString();
                        break;
                    default:
                        strLevel2 = string.Empty;
                        break;
                }
            }

            Utility.SetTextWithFont(m_Lv, strLevel1 + strLevel2, true, true);
        }

        // Etc and unknown classes hide the icon object. The other four classes set a sprite and
        // enable the component, and reactivating the object is left to UpdateUI_State_Reset, Book
        // and Chatting.
        string strFileName = string.Empty;
        switch (unitInfo.tbl.classType)
        {
            case eClassType.Defencer:
                strFileName = "Img_UnitType_Tanker_s";
                break;
            case eClassType.Attacker:
                strFileName = "Img_UnitType_Dealer_s";
                break;
            case eClassType.Supporter:
                strFileName = "Img_UnitType_Healer_s";
                break;
            case eClassType.Mage:
                strFileName = "Img_UnitType_Supporter_s";
                break;
            case eClassType.Etc:
                m_Class.gameObject.SetActive(false);
                strFileName = string.Empty;
                break;
            default:
                m_Class.gameObject.SetActive(false);
                strFileName = string.Empty;
                break;
        }

        if (strFileName != string.Empty)
        {
            m_Class.spriteName = strFileName;
            m_Class.enabled = true;
        }

        // Attributes outside these five leave the previous background texture in place.
        switch (unitInfo.tbl.attribute)
        {
            case eAttribute.Fire:
                CpTweenCmd.Texture(m_utAttributeBG.gameObject, "UITexture_Etc", "Img_Char_ProfileBg_fire", 0.0f, false, eShader.Alpha);
                break;
            case eAttribute.Iron:
                CpTweenCmd.Texture(m_utAttributeBG.gameObject, "UITexture_Etc", "Img_Char_ProfileBg_metal", 0.0f, false, eShader.Alpha);
                break;
            case eAttribute.Earth:
                CpTweenCmd.Texture(m_utAttributeBG.gameObject, "UITexture_Etc", "Img_Char_ProfileBg_ground", 0.0f, false, eShader.Alpha);
                break;
            case eAttribute.Tree:
                CpTweenCmd.Texture(m_utAttributeBG.gameObject, "UITexture_Etc", "Img_Char_ProfileBg_tree", 0.0f, false, eShader.Alpha);
                break;
            case eAttribute.Water:
                CpTweenCmd.Texture(m_utAttributeBG.gameObject, "UITexture_Etc", "Img_Char_ProfileBg_water", 0.0f, false, eShader.Alpha);
                break;
        }

        // The row for the next level holds, per grade, the previous and next total experience.
        // Progress is the share of that span already earned, clamped to 0..1. With totals 1000 and
        // 1500 and nExp 1200, the gauge shows 200 / 500 = 0.4 and the label 40%. When no row is
        // found, the gauge and label keep their old values.
        CUnitExpData pData = UnitExpTbl.GetData(unitInfo.data.byLevel + 1);
        if (pData != null)
        {
            int nGrade = (int)unitInfo.tbl.grade;
            int nNowExp = unitInfo.data.nExp - pData.aPrevNeedTotalExp[nGrade];
            int nMaxExp = pData.aNeedTotalExp[nGrade] - pData.aPrevNeedTotalExp[nGrade];
            float fNowExp = (float)nNowExp / (float)nMaxExp;
            fNowExp = Mathf.Min(1.0f, fNowExp);
            fNowExp = Mathf.Max(0.0f, fNowExp);
            m_ExpGage.fillAmount = fNowExp;

            Utility.SetTextWithFont(m_ExpRate, ((int)(fNowExp * 100)).ToString() + "%", true, true);
        }
    }

    /// <summary>
    /// Grades map to star sprites 01 to 06, and any other value shows the 00 sprite.
    /// </summary>
    public void UpdateUI_Grade(CUnitInfo unitInfo)
    {
        switch (unitInfo.tbl.grade)
        {
            case eGrade.Normal:
                m_usGradeMark.spriteName = "Img_RN_Star_01";
                break;
            case eGrade.Magic:
                m_usGradeMark.spriteName = "Img_RN_Star_02";
                break;
            case eGrade.Rare:
                m_usGradeMark.spriteName = "Img_RN_Star_03";
                break;
            case eGrade.Master:
                m_usGradeMark.spriteName = "Img_RN_Star_04";
                break;
            case eGrade.Unique:
                m_usGradeMark.spriteName = "Img_RN_Star_05";
                break;
            case eGrade.Legend:
                m_usGradeMark.spriteName = "Img_RN_Star_06";
                break;
            default:
                m_usGradeMark.spriteName = "Img_RN_Star_00";
                break;
        }
    }

    /// <summary>
    /// Keeps one preview actor for the shown unit. If the current actor has the same table index,
    /// only its transcendence effect is updated and the method returns, so the actor and its
    /// animation survive. Otherwise the old actor's motion is broken off and it is deleted. A new
    /// tooltip unit is then created, parented at the root origin without a shadow, and scaled and
    /// framed by mode.
    /// </summary>
    public void UpdateUI_UnitRes(CUnitInfo unitInfo)
    {
        if (unitInfo == null || unitInfo.tbl == null)
        {
            return;
        }

        if (m_Unit != null && m_Unit.Tbl != null)
        {
            if (m_Unit.Tbl.wIdx == unitInfo.tbl.wIdx)
            {
                if (m_Unit.ActCtrl.Effect_Transcendence != null)
                {
                    // The effect is on for a transcended unit and off otherwise. The pet check
                    // runs last, so pets always end with it hidden.
                    if (unitInfo.data.byUpgrade > 0)
                    {
                        m_Unit.ActCtrl.Effect_Transcendence.SetActive(true);
                    }
                    else
                    {
                        m_Unit.ActCtrl.Effect_Transcendence.SetActive(false);
                    }

                    if (unitInfo.tbl.unitDataType == eUnitDataType.Pet)
                    {
                        m_Unit.ActCtrl.Effect_Transcendence.SetActive(false);
                    }
                }
                return;
            }
            m_Unit.ProcMotionBroken();
            UnitMgr.Delete(m_Unit);
        }

        // UserProfile passes the profile screen's chain flag as the last creation argument; the
        // other modes pass true.
        if (m_eState == eState.UserProfile)
        {
            m_Unit = UnitMgr.CreateUnit(unitInfo, eUnitType.ToolTip, ePartyPos.FrontRight, 0, 0, false, UserProfile.m_bApplyChain);
        }
        else
        {
            m_Unit = UnitMgr.CreateUnit(unitInfo, eUnitType.ToolTip, ePartyPos.FrontRight, 0, 0, false, true);
        }

        m_Unit.Active_Shadow(false);
        m_Unit.gameObject.transform.parent = m_UnitRoot.transform;
        m_Unit.gameObject.transform.localPosition = new Vector3(0, 0, 0);

        // Scale defaults to 1. Chatting has no case here, so its actor keeps scale 1 and the
        // camera keeps its previous aim.
        float fScale = 1f;
        switch (m_eState)
        {
            case eState.Default:
            case eState.Inventory:
            case eState.UnitInven:
            case eState.UnitProfile:
            case eState.UserProfile:
                {
                    if (m_Unit.ActCtrl != null)
                    {
                        fScale = m_Unit.ActCtrl.ScaleInUI;
                        // The camera turns to look at the model's view_CamPosition child, or at
                        // its centre dummy when that child is missing. Only its rotation changes;
                        // its position stays where it is.
                        Transform trsCam = m_Unit.gameObject.transform.Find("view_CamPosition");
                        if (trsCam != null)
                        {
                            Vector3 v = trsCam.position - m_UnitCam.transform.position;
                            Quaternion q = Quaternion.LookRotation(v);
                            m_UnitCam.transform.rotation = q;
                        }
                        else
                        {
                            trsCam = m_Unit.ActCtrl.Dummy_Center.transform;
                            if (trsCam != null)
                            {
                                Vector3 v = trsCam.position - m_UnitCam.transform.position;
                                Quaternion q = Quaternion.LookRotation(v);
                                m_UnitCam.transform.rotation = q;
                            }
                        }
                    }
                }
                break;
            case eState.Book:
                {
                    if (m_Unit.ActCtrl != null)
                    {
                        fScale = m_Unit.ActCtrl.ScaleInUI;
                        // Book uses a fixed look direction instead of aiming at the model.
                        m_UnitCam.transform.rotation = Quaternion.LookRotation(new Vector3(0f, 1f, -60f));
                    }
                }
                break;
        }

        m_Unit.gameObject.transform.localScale = new Vector3(fScale, fScale, fScale);
    }

    #region Cheat Character Animation Check
    /// <summary>
    /// Runs every frame but returns at once unless the cheat flag is set. With the flag on, it
    /// reapplies the list-mode scale and camera aim each frame, in any mode, so changes to the
    /// actor's UI scale or camera point show at once.
    /// </summary>
    void Update()
    {
        if (Cheat.m_bUpdateUnit == false)
        {
            return;
        }
        float fScale = 1f;
        if (m_Unit.ActCtrl != null)
        {
            fScale = m_Unit.ActCtrl.ScaleInUI;
            Transform trsCam = m_Unit.gameObject.transform.Find("view_CamPosition");
            if (trsCam != null)
            {
                Vector3 v = trsCam.position - m_UnitCam.transform.position;
                Quaternion q = Quaternion.LookRotation(v);
                m_UnitCam.transform.rotation = q;
            }
            else
            {
                trsCam = m_Unit.ActCtrl.Dummy_Center.transform;
                if (trsCam != null)
                {
                    Vector3 v = trsCam.position - m_UnitCam.transform.position;
                    Quaternion q = Quaternion.LookRotation(v);
                    m_UnitCam.transform.rotation = q;
                }
            }
        }

        m_Unit.gameObject.transform.localScale = new Vector3(fScale, fScale, fScale);
    }
    #endregion

    /// <summary>
    /// Shows the combat power computed from unitInfo. Skipped when the label is not assigned.
    /// </summary>
    public void UpdateUI_StatusInfo(CUnitInfo unitInfo)
    {
        if (m_ulPower == null)
        {
            return;
        }

        Utility.SetTextWithFont(m_ulPower, CUnit.Calc_Power(unitInfo).ToString(), true, true);
    }
    /// <summary>
    /// Static entry point to the instance method. It requires the panel to be loaded.
    /// </summary>
    public static void UpdateUI_Status(CUnitInfo unitInfo)
    {
        m_This.UpdateUI_StatusInfo(unitInfo);
    }

    /// <summary>
    /// Refresh after a level change, in this order: the info widgets from unitInfo, the power from
    /// the profile screen's unit, then unitInfo's abilities are recomputed and the profile panel is
    /// redrawn.
    /// </summary>
    public void UpdateUI_LvInfo(CUnitInfo unitInfo)
    {
        if (m_Lv == null)
        {
            return;
        }

        UpdateUI_Info(unitInfo);
        UpdateUI_Status(UnitProfile.m_UnitInfo);
        CUnitInfo.UpdateAbility(unitInfo);
        CpUI_UnitProfile.UpdateUI_Panel();
    }
    public static void UpdateUI_Lv(CUnitInfo unitInfo)
    {
        m_This.UpdateUI_LvInfo(unitInfo);
    }

    /// <summary>
    /// Shows each of the four slot widgets only when the matching equip entry is valid, and draws
    /// it with -1 as the second argument. The plus icons then tell whether the inventory holds any
    /// valid item of each type. In UserProfile mode all four show the disabled art.
    /// </summary>
    public static void UpdateUI_Equip(CUnitInfo unitInfo)
    {
        if (unitInfo == null || unitInfo.tbl == null)
        {
            return;
        }

        if (unitInfo.equip[0].IsValid() == true)
        {
            m_This.m_Equip_0.gameObject.SetActive(true);
            m_This.m_Equip_0.UpdateData(unitInfo.equip[0], -1);
        }
        else
        {
            m_This.m_Equip_0.gameObject.SetActive(false);
        }
        if (unitInfo.equip[1].IsValid() == true)
        {
            m_This.m_Equip_1.gameObject.SetActive(true);
            m_This.m_Equip_1.UpdateData(unitInfo.equip[1], -1);
        }
        else
        {
            m_This.m_Equip_1.gameObject.SetActive(false);
        }
        if (unitInfo.equip[2].IsValid() == true)
        {
            m_This.m_Equip_2.gameObject.SetActive(true);
            m_This.m_Equip_2.UpdateData(unitInfo.equip[2], -1);
        }
        else
        {
            m_This.m_Equip_2.gameObject.SetActive(false);
        }
        if (unitInfo.equip[3].IsValid() == true)
        {
            m_This.m_Equip_3.gameObject.SetActive(true);
            m_This.m_Equip_3.UpdateData(unitInfo.equip[3], -1);
        }
        else
        {
            m_This.m_Equip_3.gameObject.SetActive(false);
        }

        if(m_eState != eState.UserProfile)
        {
            bool bWeapon    = false;
            bool bArmor     = false;
            bool bNecklace  = false;
            bool bRing      = false;

            // One pass over the inventory sets a flag per item type, ignoring other types and
            // invalid entries. An empty inventory leaves all four icons disabled.
            for (int i = 0; i < User.Item.Count; ++i)
            {
                if (User.Item[i].IsValid() == false)
                {
                    continue;
                }

                switch (User.Item[i].m_Tbl.itemType)
                {
                    case eItemType.Weapon: 
                        bWeapon = true; 
                        break;
                    case eItemType.Armor: 
                        bArmor = true; 
                        break;
                    case eItemType.Necklace: 
                        bNecklace = true; 
                        break;
                    case eItemType.Ring: 
                        bRing = true; 
                        break;
                }
            }

            if(bWeapon)
            {
                m_This.m_aEquipEnable[0].spriteName = "Img_plus";
            }
            else
            {
                m_This.m_aEquipEnable[0].spriteName = "Img_plus_Disable";

            }

            if(bArmor)
            {
                m_This.m_aEquipEnable[1].spriteName = "Img_plus";

            }
            else
            {
                m_This.m_aEquipEnable[1].spriteName = "Img_plus_Disable";
            }

            if(bNecklace)
            {
                m_This.m_aEquipEnable[2].spriteName = "Img_plus";

            }
            else
            {
                m_This.m_aEquipEnable[2].spriteName = "Img_plus_Disable";
            }

            if(bRing)
            {
                m_This.m_aEquipEnable[3].spriteName = "Img_plus";

            }
            else
            {
                m_This.m_aEquipEnable[3].spriteName = "Img_plus_Disable";
            }
        }
        else
        {
            m_This.m_aEquipEnable[0].spriteName = "Img_plus_Disable";
            m_This.m_aEquipEnable[1].spriteName = "Img_plus_Disable";
            m_This.m_aEquipEnable[2].spriteName = "Img_plus_Disable";
            m_This.m_aEquipEnable[3].spriteName = "Img_plus_Disable";
        }
    }

    /// <summary>
    /// Loads the medal icon for the unit's medal level. A level missing from the table leaves the
    /// old icon in place.
    /// </summary>
    public static void UpdateUI_MedalGrade(CUnitInfo unitInfo)
    {   
        CUnitMedalExpData pData = UnitMedalExpTbl.GetData(unitInfo.data.wMedalLevel);
        if (pData == null)
        {
            return;
        }
       
        CpTweenCmd.Texture(m_This.m_utMedal.gameObject, "UITexture_Icon_Rank", pData.strIcon, 0.0f, false, eShader.Alpha);
    }

    /// <summary>
    /// Resets the list to its first line and sets its row count: pets in UnitProfile mode when the
    /// profile unit is a pet, units otherwise. Reposition and UpdateListAll then redraw the pooled
    /// slots, and the drag panel's spring is disabled before its position is reset.
    /// </summary>
    public static void UpdateUI_CpUIList()
    {
        m_This.m_CpUIList_Unit.m_nStartLineIdx = 0;

        switch (m_eState)
        {
            case eState.UnitProfile:
                {
                    CUnitInfo unitInfo = UnitProfile.m_UnitInfo;
                    if (unitInfo == null || unitInfo.tbl == null)
                    {
                        // With no valid profile unit the method stops here, after the start line
                        // was reset but before any redraw.
                        return;
                    }

                    switch (unitInfo.tbl.unitDataType)
                    {
                        case eUnitDataType.Pet: m_This.m_CpUIList_Unit.m_nItemCnt = User.GetPetCnt(); break;
                        default: m_This.m_CpUIList_Unit.m_nItemCnt = User.GetUnitCnt(); break;
                    }
                }
                break;
            default:
                {
                    m_This.m_CpUIList_Unit.m_nItemCnt = User.GetUnitCnt();
                }
                break;
        }

        m_This.m_CpUIList_Unit.Reposition();
        m_This.m_CpUIList_Unit.UpdateListAll();
        m_This.m_udpUnit.DisableSpring();
        m_This.m_udpUnit.ResetPosition();
    }

    /// <summary>
    /// Routes an equip slot click to the screen that owns the current UI state. With no owning
    /// screen it handles the click here. An invalid shown unit or an index outside 0..3 raises the
    /// tutorial exception for step 0 and stops. A filled slot opens the item tooltip, and an empty
    /// one opens the inventory item popup, with the slot index cast straight to the popup tab.
    /// </summary>
    public static void ClickEquipSlot(int nIdx)
    {
        TutorialCheck();

        switch (UIMgr.CurUIState)
        {
            case eUI.UnitProfile:
                UnitProfile.ProcClickToolTipUnitEquipSlot(nIdx);
                break;
            case eUI.Inven_Item:
                InvenItem.ProcClickToolTipUnitEquipSlot(nIdx);
                break;
            case eUI.UserProfile:
                UserProfile.ProcClickToolTipUnitEquipSlot(nIdx);
                break;
            default:
                {
                    if (m_UnitInfo == null || m_UnitInfo.IsValid() == false)
                    {
                        Tutorial.Tutorial_Exception(eTutorial_0.Equip_Item_0);
                        return;
                    }

                    if (nIdx < 0 || nIdx >= 4)
                    {
                        Tutorial.Tutorial_Exception(eTutorial_0.Equip_Item_0);
                        return;
                    }

                    if (m_UnitInfo.equip[nIdx].IsValid() == true)
                    {
                        CItem pItem = m_UnitInfo.equip[nIdx];

                        TooltipItem.Show(pItem, TooltipItem.eUIState.UnitEquip, eTTSide.Right);
                    }
                    else
                    {
                        CpUI_InvenItemPopUp.Show(CpUI_InvenItemPopUp.eUIState.Default, (CpUI_InvenItemPopUp.eTab)nIdx, eTTSide.Right);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Turns a pooled slot index into a data row, resolves the unit or pet there, shows it and
    /// redraws the list. When the unit profile screen exists, it is pointed at the same unit.
    /// </summary>
    public static void ClickUnitSlot(int nSlotIdx)
    {
        if (m_This == null)
        {
            return;
        }

        // 현재 페이지 데이터 Idx
        int nDataIdx = m_This.m_CpUIList_Unit.GetDataIdx(nSlotIdx);

        CUnitInfo selectUnit = null;

        switch (m_eState)
        {
            case eState.UnitProfile:
                {
                    CUnitInfo unitInfo = UnitProfile.m_UnitInfo;
                    if (unitInfo == null || unitInfo.tbl == null)
                    {
                        return;
                    }

                    switch (unitInfo.tbl.unitDataType)
                    {
                        case eUnitDataType.Pet:
                            {   
                                selectUnit = User.GetPetAt(nDataIdx);
                                // Pets are capped at 20 rows and units at the player's unit slot
                                // count. Empty rows and rows at or beyond the cap are ignored.
                                if (selectUnit == null || nDataIdx >= 20)
                                {
                                    return;
                                }
                            }
                            break;
                        default:
                            {
                                selectUnit = User.GetUnitAt(nDataIdx);
                                if (selectUnit == null || nDataIdx >= User.data.byUnitSlotCnt)
                                {
                                    return;
                                }
                            }
                            break;
                    }
                }
                break;
            default:
                {
                    selectUnit = User.GetUnitAt(nDataIdx);
                    if (selectUnit == null || nDataIdx >= User.data.byUnitSlotCnt)
                    {
                        return;
                    }
                }
                break;
        }

        // 이 경우는 어쩔 수 없는 에러.
        if (selectUnit.IsValid() == false)
        {
            CpDebug.Log("오류");
            return;
        }

        UpdateUI(selectUnit);
        // 귀찮지만 그냥 다 갱신해서 Selected Flag 업데이트
        m_This.m_CpUIList_Unit.UpdateListAll();

        if (UnitProfile.m_CpUI_UnitProfile != null)
        {
            UnitProfile.m_UnitInfo = selectUnit;
            CpUI_UnitProfile.UpdateUI();
        }
    }

    /// <summary>
    /// Prepares and opens the evolution screen for the shown unit. The serial is stored as both
    /// base and previous before any check, so those statics change even when the method stops. It
    /// stops with a message when there is no evolution data, when the unit is Legend, or when its
    /// level is below the grade cap. A Rare at level 35 against a cap of 40 is one such case, and
    /// the cap is formatted into that message.
    /// </summary>
    public static void OpenHeroPromotion(int nSubState)
    {
        UnitEvolution.m_lBaseUnit = m_UnitInfo.data.Serial;
        UnitEvolution.m_PrevSerial = UnitEvolution.m_lBaseUnit;
        CUnitInfo pInfo = null;

        switch(m_eState)
        {
            case eState.UnitProfile:
                {
                    CUnitInfo unitInfo = UnitProfile.m_UnitInfo;
                    if (unitInfo == null || unitInfo.tbl == null)
                    {
                        return;
                    }

                    switch (unitInfo.tbl.unitDataType)
                    {
                        case eUnitDataType.Pet: pInfo = User.GetPet(UnitEvolution.m_lBaseUnit); break;
                        default: pInfo = User.GetUnit(UnitEvolution.m_lBaseUnit); break;
                    }
                }
                break;
            default:
                {
                    pInfo = User.GetUnit(UnitEvolution.m_lBaseUnit);
                }
                break;
        }

        if (pInfo == null || pInfo.tbl == null)
        {
            return;
        }

        CEvolutionData pData = EvolutionDataTbl.GetData(pInfo.tbl.EvolutionCode);
        if (pData == null)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_UNITUPGRADE_07"));
            return;
        }

        switch (pInfo.tbl.grade)
        {
            // Legend is set to 70 here without the byUpgrade bonus, and Legend units are turned
            // away right after.
            case eGrade.Normal: m_nUnitMaxLV = 20; break;
            case eGrade.Magic: m_nUnitMaxLV = 30; break;
            case eGrade.Master: m_nUnitMaxLV = 50; break;
            case eGrade.Unique: m_nUnitMaxLV = 60; break;
            case eGrade.Legend: m_nUnitMaxLV = 70; break;
            case eGrade.Rare: m_nUnitMaxLV = 40; break;
        }
        if (pInfo.tbl.grade == eGrade.Legend)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_UNITUPGRADE_08"), KW.Get("STR_TITLE_11"));
            return;
        }
        if (pInfo.data.byLevel < m_nUnitMaxLV)
        {
            MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_MSG_UNITUPGRADE_07"), m_nUnitMaxLV), KW.Get("STR_TITLE_11"));
            return;
        }
        // The shared type fields of the upgrade, evolution, succession and transcendence screens
        // are all set from the shown unit just before opening.
        if (m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
        {
            UnitUpgrade.m_eUpGradeUnit = UnitUpgrade.eUpGradeUnit.Pet;
        }
        else
        {
            UnitUpgrade.m_eUpGradeUnit = UnitUpgrade.eUpGradeUnit.Unit;
        }

        UnitEvolution.m_eUnit = m_UnitInfo.tbl.unitDataType;
        UnitSuccession.m_eUnit = m_UnitInfo.tbl.unitDataType;
        UnitTranscendence.m_eUnit = m_UnitInfo.tbl.unitDataType;

        UIMgr.Show(eUI.UnitEvolution, nSubState);
    }

    /// <summary>
    /// List callback that fills pooled slot nListIdx with data row nDataIdx, from the pet or unit
    /// roster chosen the same way as in UpdateUI_CpUIList. Rows with no valid unit hide the slot.
    /// Party members get the party mark. The leader mark and mask are hidden here in every case,
    /// and the selection frame shows when the row's serial equals the shown unit's.
    /// </summary>
    public void UpdateUI_Slot_Unit(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aUnit.Length)
        {
            return;
        }

        CUnitInfo pInfo = null;

        switch (m_eState)
        {
            case eState.UnitProfile:
                {
                    CUnitInfo unitInfo = UnitProfile.m_UnitInfo;
                    if (unitInfo == null || unitInfo.tbl == null)
                    {
                        return;
                    }

                    switch (unitInfo.tbl.unitDataType)
                    {
                        case eUnitDataType.Pet: pInfo = User.GetPetAt(nDataIdx); break;
                        default: pInfo = User.GetUnitAt(nDataIdx); break;
                    }
                }
                break;
            default:
                {
                    pInfo = User.GetUnitAt(nDataIdx);
                }
                break;
        }

        if (pInfo == null || pInfo.IsValid() == false)
        {
            m_aUnit[nListIdx].gameObject.SetActive(false);
            return;
        }

        m_aUnit[nListIdx].gameObject.SetActive(true);
        m_aUnit[nListIdx].UpdateUI(pInfo, true);

        if (Party.IsPartyMember(pInfo) == true)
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

        m_aUnit[nListIdx].m_mask.gameObject.SetActive(false);

        if (m_UnitInfo != null && m_UnitInfo.data.Serial == pInfo.data.Serial)
        {
            m_aUnit[nListIdx].m_select.gameObject.SetActive(true);
        }
        else
        {
            m_aUnit[nListIdx].m_select.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws all list rows after an equip change. Does nothing before loading.
    /// </summary>
    public static void Update_EquipUnequipItem()
    {
        if (m_This == null)
        {
            return;
        }

        m_This.m_CpUIList_Unit.UpdateListAll();
    }

    /// <summary>
    /// Book layout: moves the whole panel to the top tray layer, raises the preview camera to depth
    /// 30 and moves the panel to z -170. It hides the experience widgets, menu, list, equipment,
    /// medal and name background, and shows the upgrade and level buttons. UpdateUI_State_Reset
    /// undoes these changes when the panel is hidden.
    /// </summary>
    public static void UpdateUI_Book()
    {
        Utility.SetLayer(m_This.gameObject, LayerMask.NameToLayer("GUI_TOP_TRAY"), true);

        m_This.m_CpCmd_BtnClose.gameObject.SetActive(false);
        m_This.m_BG.gameObject.SetActive(false);
        m_This.m_BG.enabled = false;
        m_This.m_udpUnit.gameObject.SetActive(true);
        m_This.m_usUnitListBG.gameObject.SetActive(true);
        m_This.m_goPosRoot.transform.localPosition = Vector3.zero;
        m_This.m_UnitCam.depth = 30;
        Vector3 vLocal = m_This.gameObject.transform.localPosition;
        m_This.transform.localPosition = new Vector3(vLocal.x, vLocal.y, -170);
        m_This.m_ExpRate.gameObject.SetActive(false);
        m_This.m_ExpGage.gameObject.SetActive(false);
        m_This.m_ExpGageBg.gameObject.SetActive(false);
        m_This.m_goMenu.SetActive(false);

        m_This.m_udpUnit.gameObject.SetActive(false);
        m_This.m_Equip_0.gameObject.SetActive(false);
        m_This.m_Equip_1.gameObject.SetActive(false);
        m_This.m_Equip_2.gameObject.SetActive(false);
        m_This.m_Equip_3.gameObject.SetActive(false);
        m_This.m_Class.gameObject.SetActive(true);

        m_This.m_usUnitListBG.gameObject.SetActive(false);

        for (int i = 0; i < m_This.m_goEquipBtn.Length; ++i)
        {
            m_This.m_goEquipBtn[i].gameObject.SetActive(false);
        }

        m_This.m_goMedal.gameObject.SetActive(false);
        m_This.m_goUpGradeBtn.SetActive(true);
        m_This.m_goUpLevelBtn.SetActive(true);
        m_This.m_usUnitNameBG.gameObject.SetActive(false);
        m_This.m_ulLvMax.gameObject.SetActive(false);


        // The buy price comes from a table row offset from the shown unit by grade: Normal +2,
        // Magic +1, Rare 0, Master -1, Unique -2, Legend -3. A Normal unit at index 100 reads row
        // 102, and a Legend at 103 reads row 100. A price of -1 or less hides the buy button;
        // otherwise the button shows that price.
        ushort wIdx = m_UnitInfo.tbl.wIdx;
        switch (m_UnitInfo.tbl.grade)
        {
            case eGrade.Normal:
                {
                    wIdx += 2;
                }
                break;
            case eGrade.Magic:
                {
                    wIdx += 1;
                }
                break;
            case eGrade.Master:
                {
                    wIdx -= 1;
                }
                break;
            case eGrade.Unique:
                {
                    wIdx -= 2;
                }
                break;
            case eGrade.Legend:
                {
                    wIdx -= 3;
                }
                break;
        }

        if(UnitTbl.GetData(wIdx).nHeroBuy <= -1)
        {
            m_This.m_goUnitBuy.SetActive(false);
            return;
        }

        m_This.m_goUnitBuy.SetActive(true);
        Utility.SetTextWithFont(m_This.m_ulHCoin, UnitTbl.GetData(wIdx).nHeroBuy.ToString(), true, true);
    }

    /// <summary>
    /// Chatting layout: the same layer, depth and z changes as Book, but the upgrade and level
    /// buttons stay hidden. It computes the same grade-offset row as Book and writes that row's
    /// price into the coin label.
    /// </summary>
    public static void UpdateUI_Chatting()
    {
        Utility.SetLayer(m_This.gameObject, LayerMask.NameToLayer("GUI_TOP_TRAY"), true);

        m_This.m_CpCmd_BtnClose.gameObject.SetActive(false);
        m_This.m_BG.gameObject.SetActive(false);
        m_This.m_BG.enabled = false;
        m_This.m_udpUnit.gameObject.SetActive(true);
        m_This.m_usUnitListBG.gameObject.SetActive(true);
        m_This.m_goPosRoot.transform.localPosition = Vector3.zero;
        m_This.m_UnitCam.depth = 30;
        Vector3 vLocal = m_This.gameObject.transform.localPosition;
        m_This.transform.localPosition = new Vector3(vLocal.x, vLocal.y, -170);
        m_This.m_ExpRate.gameObject.SetActive(false);
        m_This.m_ExpGage.gameObject.SetActive(false);
        m_This.m_ExpGageBg.gameObject.SetActive(false);
        m_This.m_goMenu.SetActive(false);

        m_This.m_udpUnit.gameObject.SetActive(false);
        m_This.m_Equip_0.gameObject.SetActive(false);
        m_This.m_Equip_1.gameObject.SetActive(false);
        m_This.m_Equip_2.gameObject.SetActive(false);
        m_This.m_Equip_3.gameObject.SetActive(false);
        m_This.m_Class.gameObject.SetActive(true);

        m_This.m_usUnitListBG.gameObject.SetActive(false);

        for (int i = 0; i < m_This.m_goEquipBtn.Length; ++i)
        {
            m_This.m_goEquipBtn[i].gameObject.SetActive(false);
        }

        m_This.m_goMedal.gameObject.SetActive(false);
        m_This.m_goUpGradeBtn.SetActive(false);
        m_This.m_goUpLevelBtn.SetActive(false);
        m_This.m_usUnitNameBG.gameObject.SetActive(false);
        m_This.m_ulLvMax.gameObject.SetActive(false);

        ushort wIdx = m_UnitInfo.tbl.wIdx;
        switch (m_UnitInfo.tbl.grade)
        {
            case eGrade.Normal:
                {
                    wIdx += 2;
                }
                break;
            case eGrade.Magic:
                {
                    wIdx += 1;
                }
                break;
            case eGrade.Master:
                {
                    wIdx -= 1;
                }
                break;
            case eGrade.Unique:
                {
                    wIdx -= 2;
                }
                break;
            case eGrade.Legend:
                {
                    wIdx -= 3;
                }
                break;
        }

        if (UnitTbl.GetData(wIdx).nHeroBuy <= -1)
        {
            m_This.m_goUnitBuy.SetActive(false);
            return;
        }

        m_This.m_goUnitBuy.SetActive(false);
        Utility.SetTextWithFont(m_This.m_ulHCoin, UnitTbl.GetData(wIdx).nHeroBuy.ToString(), true, true);
    }

    /// <summary>
    /// Restores the default layout. The panel goes back to GUI_MID, then the camera child, effect
    /// labels, top panel, tray panel and both status effects are set to their own layers. The panel
    /// returns to z -30, the camera to depth 2, and the widgets hidden by Book or Chatting are
    /// shown again. The exp percent label and buy button stay hidden.
    /// </summary>
    public static void UpdateUI_State_Reset()
    {
        Utility.SetLayer(m_This.gameObject, LayerMask.NameToLayer("GUI_MID"), true);
        // These child paths are looked up by name in the prefab, so "cam" and the two scale/pos
        // effect objects must keep these names for the reset to work.
        Utility.SetLayer(m_This.transform.FindChild("cam").gameObject, LayerMask.NameToLayer("GUI_TOP"), true);
        Utility.SetLayer(m_This.m_goAbilEffect, LayerMask.NameToLayer("GUI_TOP"), true);
        Utility.SetLayer(m_This.m_upTop.gameObject, LayerMask.NameToLayer("GUI_TOP"), true);
        Utility.SetLayer(m_This.m_upTopTray.gameObject, LayerMask.NameToLayer("GUI_TOP_TRAY"), true);
        Utility.SetLayer(m_This.transform.FindChild("scale/pos/UI_StatusUp_Effect").gameObject, LayerMask.NameToLayer("GUI_TOP"), true);
        Utility.SetLayer(m_This.transform.FindChild("scale/pos/UI_StatusDown_Effect").gameObject, LayerMask.NameToLayer("GUI_TOP"), true);

        Vector3 vLocal = m_This.gameObject.transform.localPosition;
        m_This.transform.localPosition = new Vector3(vLocal.x, vLocal.y, -30);
        m_This.m_UnitCam.depth = 2;
        m_This.m_ExpRate.gameObject.SetActive(false);
        m_This.m_ExpGage.gameObject.SetActive(true);
        m_This.m_ExpGageBg.gameObject.SetActive(true);
        m_This.m_goMenu.SetActive(true);

        m_This.m_udpUnit.gameObject.SetActive(true);
        m_This.m_Equip_0.gameObject.SetActive(true);
        m_This.m_Equip_1.gameObject.SetActive(true);
        m_This.m_Equip_2.gameObject.SetActive(true);
        m_This.m_Equip_3.gameObject.SetActive(true);
        m_This.m_Class.gameObject.SetActive(true);
        m_This.m_goUpGradeBtn.SetActive(false);
        m_This.m_goUpLevelBtn.SetActive(false);

        m_This.m_usUnitListBG.gameObject.SetActive(true);

        for (int i = 0; i < m_This.m_goEquipBtn.Length; ++i)
        {
            m_This.m_goEquipBtn[i].SetActive(true);
        }

        m_This.m_goMedal.SetActive(true);
        m_This.m_usUnitNameBG.gameObject.SetActive(true);
        m_This.m_ulLvMax.gameObject.SetActive(false);
        m_This.m_goUnitBuy.SetActive(false);
    }

    /// <summary>
    /// Chooses which growth buttons show; UserProfile and Book modes are skipped. Heroes get only
    /// the hero upgrade button. A pet exactly at its grade cap gets transcendence plus fusion when
    /// the shown unit is Legend, or transcendence plus promotion otherwise. Below the cap, a pet
    /// gets the pet upgrade and transcendence buttons.
    /// </summary>
    public void UpdateUI_UnitButton(CUnitInfo unitInfo)
    {
        if (unitInfo == null || m_eState == eState.UserProfile || m_eState == eState.Book)
        {
            return;
        }

        // The cap is first set with the Legend bonus. For pets it is recomputed below without the
        // bonus, so a Legend pet stays at 70.
        switch (unitInfo.tbl.grade)
        {
            case eGrade.Normal: m_nUnitMaxLV = 20; break;
            case eGrade.Magic: m_nUnitMaxLV = 30; break;
            case eGrade.Master: m_nUnitMaxLV = 50; break;
            case eGrade.Unique: m_nUnitMaxLV = 60; break;
            case eGrade.Legend: m_nUnitMaxLV = 70 + unitInfo.data.byUpgrade * 2; break;
            case eGrade.Rare: m_nUnitMaxLV = 40; break;
        }

        m_This.m_goUpgradeBtn_Hero.SetActive(true);
        m_This.m_goUpgradeBtn_Pet.SetActive(false);
        m_This.m_goPromotionButton.SetActive(false);
        m_This.m_goTranscendenceButton.SetActive(false);
        m_This.m_goFusionButton.SetActive(false);

        if (unitInfo.tbl.unitDataType == eUnitDataType.Pet)
        {
            switch (unitInfo.tbl.grade)
            {
                case eGrade.Normal: m_nUnitMaxLV = 20; break;
                case eGrade.Magic: m_nUnitMaxLV = 30; break;
                case eGrade.Master: m_nUnitMaxLV = 50; break;
                case eGrade.Unique: m_nUnitMaxLV = 60; break;
                case eGrade.Legend: m_nUnitMaxLV = 70; break;
                case eGrade.Rare: m_nUnitMaxLV = 40; break;
            }
            if (unitInfo.data.byLevel == m_nUnitMaxLV)
            {
                if (m_UnitInfo.tbl.grade == eGrade.Legend)
                {
                    m_This.m_goPromotionButton.SetActive(false);
                    m_This.m_goFusionButton.SetActive(true);
                }
                else
                {
                    m_This.m_goPromotionButton.SetActive(true);
                    m_This.m_goFusionButton.SetActive(false);
                }
                m_This.m_goTranscendenceButton.SetActive(true);
                m_This.m_goUpgradeBtn_Pet.SetActive(false);
                m_This.m_goUpgradeBtn_Hero.SetActive(false);
            }
            else
            {
                m_This.m_goPromotionButton.SetActive(false);
                m_This.m_goUpgradeBtn_Hero.SetActive(false);
                m_This.m_goUpgradeBtn_Pet.SetActive(true);
                m_This.m_goTranscendenceButton.SetActive(true);
                m_This.m_goFusionButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Prepares the succession screen. It stores the serial as base and previous and clears the
    /// material; for non-pets it then pre-selects the material that PickMaterialUnit returns, while
    /// pets get none. A missing or invalid unit stops the method before the screen opens, with the
    /// serial statics already set. The cap comes from CUnitInfo.GetMaxLevel.
    /// </summary>
    public static void OpenHeroSuccession(int nSubState)
    {
        UnitSuccession.m_lBaseUnit = m_UnitInfo.data.Serial;
        UnitSuccession.m_PrevSerial = UnitSuccession.m_lBaseUnit;
        UnitSuccession.m_MaterialUnit = 0;

        CUnitInfo pInfo = null;
        switch (m_UnitInfo.tbl.unitDataType)
        {
            case eUnitDataType.Pet:
                {
                    pInfo = User.GetPet(UnitSuccession.m_lBaseUnit);
                    if (pInfo == null || pInfo.IsValid() == false)
                    {
                        return;
                    }
                    UnitUpgrade.m_eUpGradeUnit = UnitUpgrade.eUpGradeUnit.Pet;
                    UnitEvolution.m_eUnit = pInfo.tbl.unitDataType;
                    UnitSuccession.m_eUnit = pInfo.tbl.unitDataType;
                    UnitTranscendence.m_eUnit = pInfo.tbl.unitDataType;
                }
                break;
            default:
                {
                    pInfo = User.GetUnit(UnitSuccession.m_lBaseUnit);
                    if (pInfo == null || pInfo.IsValid() == false)
                    {
                        return;
                    }
                    UnitUpgrade.m_eUpGradeUnit = UnitUpgrade.eUpGradeUnit.Unit;
                    UnitEvolution.m_eUnit = pInfo.tbl.unitDataType;
                    UnitSuccession.m_eUnit = pInfo.tbl.unitDataType;
                    UnitTranscendence.m_eUnit = pInfo.tbl.unitDataType;

                    CUnitInfo materialUnit = UnitSuccession.PickMaterialUnit(pInfo);
                    if (materialUnit != null && materialUnit.IsValid() == true)
                    {
                        UnitSuccession.m_MaterialUnit = materialUnit.data.Serial;
                    }
                }
                break;
        }

        m_nUnitMaxLV = CUnitInfo.GetMaxLevel(pInfo);
        UIMgr.Show(eUI.UnitSuccession, nSubState);
    }

    /// <summary>
    /// Prepares the transcendence screen. It requires the base unit to be below upgrade 5, picks a
    /// material unit from the roster, then sets the level cap and the shared type fields before
    /// opening. Pets scan up to 20 rows and units up to the unit slot count.
    /// </summary>
    public static void OpenHeroTranscendence(int nSubState)
    {
        UnitTranscendence.m_lBaseUnit = m_UnitInfo.data.Serial;
        UnitTranscendence.m_PrevSerial = UnitTranscendence.m_lBaseUnit;

        CUnitInfo pBaseInfo = null;
        int nUnitMaxCnt = 0;
        switch (m_UnitInfo.tbl.unitDataType)
        {
            case eUnitDataType.Pet:
                {
                    pBaseInfo = User.GetPet(UnitTranscendence.m_lBaseUnit);
                    nUnitMaxCnt = 20;
                }
                break;
            default:
                {
                    pBaseInfo = User.GetUnit(UnitTranscendence.m_lBaseUnit);
                    nUnitMaxCnt = User.data.byUnitSlotCnt;
                }
                break;
        }

        if (pBaseInfo == null || pBaseInfo.IsValid() == false)
        {
            return;
        }

        CUnitInfo target = null;
        CUnitInfo current = null;

        // Upgrade 5 is the limit here. Pets and heroes get different messages, and the screen does
        // not open.
        if (pBaseInfo.data.byUpgrade >= 5)
        {
            if (pBaseInfo.tbl.unitDataType == eUnitDataType.Pet)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_PET43"));
            }
            else
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_TRANSCENDENCE_09"));
            }
            return;
        }

        current = null;
        target = null;
        // The scan stops at the first empty or invalid row, so rows after it are not considered.
        for (int i = 0; i < nUnitMaxCnt; ++i)
        {
            if (m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
            {
                current = User.GetPetAt(i);

                if (current == null || current.IsValid() == false)
                {
                    break;
                }

                // A pet qualifies when it shares the base code and is not the base itself, is in
                // neither the party nor the defense team, has no upgrade and is not the leader.
                // Among those, the lowest grade wins, then the lowest level at equal grade. The
                // first qualifying pet is always taken because target starts null.
                if (current.tbl.strBaseCode == pBaseInfo.tbl.strBaseCode &&
                    current.data.Serial != UnitTranscendence.m_lBaseUnit &&
                    Party.IsPartyMember(current) == false &&
                    Party.IsDefenseMember(current) == false &&
                    current.data.byUpgrade <= 0 &&
                    current.data.Serial != User.data.m_nLeaderUnitSerial)
                {
                    if (UnitTranscendence.m_MaterialUnit == 0 || target == null)
                    {
                        UnitTranscendence.m_MaterialUnit = current.data.Serial;
                        target = current;
                    }
                    else if (current.tbl.grade < target.tbl.grade)
                    {
                        UnitTranscendence.m_MaterialUnit = current.data.Serial;
                        target = current;
                    }
                    else if (current.tbl.grade == target.tbl.grade && current.data.byLevel < target.data.byLevel)
                    {
                        UnitTranscendence.m_MaterialUnit = current.data.Serial;
                        target = current;
                    }
                }
            }
            else
            {
                current = User.GetUnitAt(i);

                if (current == null || current.IsValid() == false)
                {
                    break;
                }

                // A unit with this fixed table index is taken as material at once and ends the
                // scan.
                if (current.data.wIdx == 30069)
                {
                    UnitTranscendence.m_MaterialUnit = current.data.Serial;
                    break;
                }

                // Otherwise, a Legend with the same base code that passes the same exclusions as
                // pets, or a unit with code EventCh04, becomes the material. Later rows replace
                // earlier ones, so the last match in roster order wins.
                if (current.tbl.strBaseCode == pBaseInfo.tbl.strBaseCode &&
                    current.tbl.grade == eGrade.Legend &&
                    current.data.Serial != UnitTranscendence.m_lBaseUnit &&
                    Party.IsPartyMember(current) == false &&
                    Party.IsDefenseMember(current) == false &&
                    current.data.byUpgrade <= 0 &&
                    current.data.Serial != User.data.m_nLeaderUnitSerial)
                {
                    UnitTranscendence.m_MaterialUnit = current.data.Serial;
                }
                else if (current.tbl.Code == "EventCh04")
                {
                    UnitTranscendence.m_MaterialUnit = current.data.Serial;
                }
            }
        }

        // Legend heroes get 70 plus two per upgrade, so upgrade 4 gives 78. Pets and other grades
        // use the fixed steps from 20 to 70.
        if (pBaseInfo.tbl.unitDataType == eUnitDataType.Pet)
        {
            switch (pBaseInfo.tbl.grade)
            {
                case eGrade.Normal: m_nUnitMaxLV = 20; break;
                case eGrade.Magic: m_nUnitMaxLV = 30; break;
                case eGrade.Master: m_nUnitMaxLV = 50; break;
                case eGrade.Unique: m_nUnitMaxLV = 60; break;
                case eGrade.Legend: m_nUnitMaxLV = 70; break;
                case eGrade.Rare: m_nUnitMaxLV = 40; break;
            }
        }
        else
        {
            switch (pBaseInfo.tbl.grade)
            {
                case eGrade.Normal: m_nUnitMaxLV = 20; break;
                case eGrade.Magic: m_nUnitMaxLV = 30; break;
                case eGrade.Master: m_nUnitMaxLV = 50; break;
                case eGrade.Unique: m_nUnitMaxLV = 60; break;
                case eGrade.Legend: m_nUnitMaxLV = 70 + pBaseInfo.data.byUpgrade * 2; break;
                case eGrade.Rare: m_nUnitMaxLV = 40; break;
            }
        }

        if (m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
        {
            UnitUpgrade.m_eUpGradeUnit = UnitUpgrade.eUpGradeUnit.Pet;
        }
        else
        {
            UnitUpgrade.m_eUpGradeUnit = UnitUpgrade.eUpGradeUnit.Unit;
        }

        UnitEvolution.m_eUnit = m_UnitInfo.tbl.unitDataType;
        UnitSuccession.m_eUnit = m_UnitInfo.tbl.unitDataType;
        UnitTranscendence.m_eUnit = m_UnitInfo.tbl.unitDataType;

        UIMgr.Show(eUI.UnitTranscendence, nSubState);
    }

    /// <summary>
    /// Shows the auto-equip button and spreads the growth buttons around it, or hides it and uses a
    /// compact arrangement. Pets always get the hidden arrangement. It reads m_UnitInfo, so
    /// UpdateUI must have stored a unit first.
    /// </summary>
    public void UpdateUI_AutoEquip(bool bShow)
    {
        if (m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
        {
            bShow = false;
        }

        if (bShow == true)
        {
            m_goUpgradeBtn_Hero.transform.localPosition = new Vector3(-40.0f, 7.0f, 25.0f);
            m_goUpgradeBtn_Pet.transform.localPosition = new Vector3(31.0f, 7.0f, 25.0f);
            // Promotion and fusion share one position; UpdateUI_UnitButton shows at most one of
            // them.
            m_goPromotionButton.transform.localPosition = new Vector3(-110, 7.0f, 25.0f);
            m_goFusionButton.transform.localPosition = new Vector3(-110, 7.0f, 25.0f);

            m_goTranscendenceButton.transform.localPosition = new Vector3(31.0f, 7.0f, 25.0f);
        }
        else
        {
            m_goUpgradeBtn_Hero.transform.localPosition = new Vector3(-79.0f, -2.0f, 25.0f);
            m_goUpgradeBtn_Pet.transform.localPosition = new Vector3(-79.0f, -2.0f, 25.0f);
            m_goPromotionButton.transform.localPosition = new Vector3(-79.0f, -2.0f, 25.0f);
            m_goFusionButton.transform.localPosition = new Vector3(-79.0f, -2.0f, 25.0f);
            m_goTranscendenceButton.transform.localPosition = new Vector3(82.0f, -2.0f, 25.0f);
        }

        m_goAutoEquip.SetActive(bShow);
    }

    /// <summary>
    /// Auto-equip request, handed to TooltipItem.SendUnequipItem with a null item and the flag
    /// true.
    /// </summary>
    public static void AutoEquip(int nValue)
    {
        TooltipItem.SendUnequipItem(null, true);
    }

    /// <summary>
    /// True only while the panel is shown and a recommend item panel instance exists.
    /// </summary>
    public static bool IsShowRecommend()
    {
        if (IsShow() == true && CpUI_RecommendItem.m_This != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Shows a badge sprite for transcendence levels 1 to 5 on non-pet units. Level zero and pets
    /// hide it, and values above 5 fall back to the level 1 sprite. MakePixelPerfect resizes the
    /// sprite to its image after the swap.
    /// </summary>
    public void UpdateUI_Transcendence(CUnitInfo unitInfo)
    {
        if (unitInfo.tbl.unitDataType == eUnitDataType.Pet || unitInfo.data.byUpgrade <= 0)
        {
            m_usTranscendence.gameObject.SetActive(false);
            return;
        }

        m_usTranscendence.gameObject.SetActive(true);

        switch(unitInfo.data.byUpgrade)
        {
            case 1: m_usTranscendence.spriteName = "Img_Unit_Transcendence_1"; break;
            case 2: m_usTranscendence.spriteName = "Img_Unit_Transcendence_2"; break;
            case 3: m_usTranscendence.spriteName = "Img_Unit_Transcendence_3"; break;
            case 4: m_usTranscendence.spriteName = "Img_Unit_Transcendence_4"; break;
            case 5: m_usTranscendence.spriteName = "Img_Unit_Transcendence_5"; break;
            default: m_usTranscendence.spriteName = "Img_Unit_Transcendence_1"; break;
        }
        m_usTranscendence.MakePixelPerfect();
    }
}
