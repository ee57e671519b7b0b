/*
 * Shows a popup that compares a unit's current equipment with the best items the user owns for
 * each of four slots, ranked by a chosen sort type, and can equip that set. Show creates the
 * single instance and stores the unit in static m_UnitInfo. ShowRecommendEquip then fills the base
 * slots, UpdateUI_RecommendEquip builds m_EquipList, and SetEquipOption turns that list into the
 * stat effects that would change. The option list then draws one row per changed effect through
 * UpdateUI_Option. SetSortType saves the sort type and reruns that chain, and SendEquipItem
 * applies the set to TooltipUnit's unit and sends the equip request.
 */
using System.Collections.Generic;
using UnityEngine;
using NETWORK;
using System;
using NETWORK.Protocol;

public class CpUI_RecommendItem : MonoBehaviour
{
    /// <summary>
    /// Single live instance; the static members reach the UI through it and dereference it, except
    /// where they check for null, so Show(true) must have run first.
    /// </summary>
    public static CpUI_RecommendItem m_This = null;
    /// <summary>
    /// Unit being compared, set by Show and read by ShowRecommendEquip, UpdateUI_RecommendEquip and
    /// SetEquipOption.
    /// </summary>
    public static CUnitInfo m_UnitInfo;

    public GameObject m_goRecommendEquip;

    /// <summary>
    /// Four entries each, indexed by slot 0 to 3 cast to eEquipSlot; a slot shows either its item
    /// widget or its matching empty-slot sprite, never both.
    /// </summary>
    public CpUI_ItemSlot[] m_aBaseEquip = new CpUI_ItemSlot[4];
    public CpUI_ItemSlot[] m_aRecommendEquip = new CpUI_ItemSlot[4];
    public UISprite[] m_usBaseItemSlot = new UISprite[4];
    public UISprite[] m_usRecommendItemSlot = new UISprite[4];

    public UIDraggablePanel m_DraggablePanelOption;
    /// <summary>
    /// Copies of m_UnitInfo rebuilt by SetEquipOption: lhs keeps the current equipment, rhs takes
    /// the recommended items; UpdateUI_Option subtracts lhs from rhs for each row.
    /// </summary>
    private CUnitInfo m_lhsUnit;
    private CUnitInfo m_rhsUnit;
    /// <summary>
    /// Effects whose add or multiply value differs between m_lhsUnit and m_rhsUnit; its count sets
    /// how many rows the option list has.
    /// </summary>
    private List<eContEff> m_ContEffList = new List<eContEff>();
    /// <summary>
    /// One entry per slot, added in slot order by UpdateUI_RecommendEquip and read by index 0 to 3
    /// in SetEquipOption, so it must hold four entries before that runs.
    /// </summary>
    private List<CItem> m_EquipList = new List<CItem>();

    /// <summary>
    /// Pooled row widgets for the option list; a row index past this array is ignored by
    /// UpdateUI_Option.
    /// </summary>
    public CpUI_Item_Option_Slot[] m_ItemOptionSlot = new CpUI_Item_Option_Slot[16];

    public GameObject m_goSortToggle;
    public GameObject m_goSortToggleEx;

    public UILabel m_ulMenu;
    public UILabel m_ulExStandard;
    public UILabel m_ulExGold;
    public UILabel m_ulExItem;
    public UILabel m_ulExExp;
    public UILabel m_ulEquipBtn;
    public UILabel m_ulEquipCancelBtn;

    public UILabel m_ulBeforeEquip;
    public UILabel m_ulAfterEquip;

    public CpUIList m_CpUIList_Item;


    private static CItem[] m_aTempItem = new CItem[2];
    public static CItem[] aItem { get { return m_aTempItem; } }
    private static CItemData[] m_aTempItemTbl = new CItemData[2];
    public static CItemData[] aItemTbl { get { return m_aTempItemTbl; } }

    /// <summary>
    /// Whether the sort dropdown is open; flipped by ShowSortToggle and applied in
    /// UpdateUI_ToggleSortMenu.
    /// </summary>
    public static bool m_bToggle;
    /// <summary>
    /// Sort type passed to User.GetBestItem; SetSortType saves it under TU_SORT_TYPE.
    /// </summary>
    public static eSortBestItem m_eSortType = eSortBestItem.Standard;

    public static CpUI_RecommendItem Show(bool bShow, CUnitInfo unitInfo = null, int nState = -1, bool bDestroyImmediately = false)
    {
        // Hiding destroys the instance instead of deactivating it, so the next Show builds it
        // again from the prefab.
        if (!bShow)
        {
            if (m_This == null)
                return null;

            Destroy(m_This.gameObject);
            m_This = null;
            return null;
        }

        if (m_This == null)
        {
            GameObject goResource = (GameObject)ResourceMgr.Instantiate("UI", "RecommendItem");

            m_This = goResource.GetComponent<CpUI_RecommendItem>();

            if (m_This == null)
            {
                CpDebug.Log("CpUI_Option is Nothing. Prefabs/UI/RecommendItem");
                return null;
            }

            // Parented under the clipping root at z -60 with unit scale, then sized to the screen.
            goResource.transform.parent = UIMgr.UIClipping.transform;
            goResource.transform.localPosition = new Vector3(0f, 0f, -60f);
            goResource.transform.localScale = Vector3.one;

            UIMgr.AdjustUISize(goResource);

            CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once);
        }

        // This is set on every Show, even a null one. A null unit closes the screen instead of
        // building it.
        m_UnitInfo = unitInfo;

        if (unitInfo == null)
        {
            Debug.LogFormat("툴팁유닛에서 넘어온 UnitInfo가 null임.");
            return Show(false);
        }

        ShowRecommendEquip(true);

        return m_This;
    }

    /// <summary>
    /// Turning off clears the comparison state. Turning on rebuilds in a fixed order: base slots,
    /// recommendations, effect difference, then the list, whose row callback needs m_ContEffList
    /// and both compared units already set.
    /// </summary>
    public static void ShowRecommendEquip(bool bShow)
    {
        m_This.m_goRecommendEquip.SetActive(bShow);
        m_This.m_DraggablePanelOption.gameObject.SetActive(bShow);

        if (!bShow)
        {
            m_This.m_lhsUnit = null;
            m_This.m_rhsUnit = null;
            m_This.m_EquipList.Clear();
            m_This.m_ContEffList.Clear();
            return;
        }


        // Base slots mirror the unit's own equipment; a slot whose item has no table data shows
        // the empty-slot sprite.
        for (int i = 0; i < m_This.m_aBaseEquip.Length; i++)
        {
            CItemData tblData = m_UnitInfo.equip[i].m_Tbl;
            if (tblData == null)
            {
                m_This.m_aBaseEquip[i].gameObject.SetActive(false);
                m_This.m_usBaseItemSlot[i].gameObject.SetActive(true);
            }
            else
            {
                m_This.m_aBaseEquip[i].UpdateData(m_UnitInfo.equip[i]);
                m_This.m_aBaseEquip[i].gameObject.SetActive(true);
                m_This.m_usBaseItemSlot[i].gameObject.SetActive(false);
            }
        }
        m_This.UpdateUI_RecommendEquip();
        m_This.SetEquipOption();

        m_This.m_CpUIList_Item.onUpdateList = m_This.UpdateUI_Option;
        UpdateUI_CpUIList_Item();

        // On a first game the saved type is reset to Standard and m_eSortType keeps its current
        // value; otherwise the saved type is loaded into m_eSortType.
        if (PlayerPrefs.GetInt("FIRST_GAME") == 0) // 첫번째 게임인지?
            PlayerPrefs.SetInt("TU_SORT_TYPE", (int)eSortBestItem.Standard);
        else
            m_eSortType = (eSortBestItem)PlayerPrefs.GetInt("TU_SORT_TYPE");

        UpdateUI_ToggleSortMenu();
        Utility.SetTextWithFont(m_This.m_ulEquipBtn, KW.Get("STR_OK"));
        Utility.SetTextWithFont(m_This.m_ulEquipCancelBtn, KW.Get("STR_CANCLE"));
        Utility.SetTextWithFont(m_This.m_ulBeforeEquip, KW.Get("STR_Item_Tap05"));
        Utility.SetTextWithFont(m_This.m_ulAfterEquip, KW.Get("STR_Item_Tap06"));
    }

    /// <summary>
    /// Builds m_EquipList with exactly one entry per slot. The best owned item wins. Without one, a
    /// slot falls back to the unit's current item if it is a weapon, armor, necklace or ring, and
    /// otherwise to an empty CItem. Example: with no better ring and a ring already worn, the slot
    /// shows and keeps that ring, so it adds no difference.
    /// </summary>
    public void UpdateUI_RecommendEquip()
    {
        m_EquipList.Clear();

        for (int i = 0; i < m_aRecommendEquip.Length; i++)
        {
            CItem cItem              = new CItem();
                  cItem.Copy(User.GetBestItem(TooltipUnit.m_UnitInfo, (eEquipSlot)i, m_eSortType));

            if (cItem == null || cItem.m_Tbl == null)
            {
                CItemData tblData    = m_UnitInfo.equip[i].m_Tbl;
                if (tblData == null)
                {
                    m_aRecommendEquip[i].gameObject.SetActive(false);
                    m_This.m_usRecommendItemSlot[i].gameObject.SetActive(true);
                    // An empty item is still added so the list index keeps matching the slot
                    // index.
                    m_EquipList.Add(cItem);
                }                
                else if (tblData.itemType == eItemType.Weapon || 
                         tblData.itemType == eItemType.Armor  ||
                         tblData.itemType == eItemType.Necklace ||
                         tblData.itemType == eItemType.Ring)
                {
                    m_aRecommendEquip[i].UpdateData(m_UnitInfo.equip[i]);
                    m_aRecommendEquip[i].gameObject.SetActive(true);
                    m_This.m_usRecommendItemSlot[i].gameObject.SetActive(false);
                    m_EquipList.Add(m_UnitInfo.equip[i]);
                }
                else
                {                    
                    CItem tempItem = new CItem(); 
                    m_aRecommendEquip[i].gameObject.SetActive(false);
                    m_This.m_usRecommendItemSlot[i].gameObject.SetActive(true);                    
                    m_EquipList.Add(tempItem);
                }
            }
            else
            {
                m_aRecommendEquip[i].UpdateData(cItem);
                m_aRecommendEquip[i].gameObject.SetActive(true);
                m_This.m_usRecommendItemSlot[i].gameObject.SetActive(false);
                m_EquipList.Add(cItem);
            }
        }
    }

    /// <summary>
    /// Works out the stat change that switching to m_EquipList would make. Both copies get cleared
    /// effects, then passive, medal, enchant, transcendence and equip effects and an ability
    /// update, in the same order. Any remaining difference therefore comes from the equipment
    /// alone: lhs keeps the unit's items, while rhs gets each list entry through Swarp before its
    /// pass.
    /// </summary>
    public void SetEquipOption()
    {
        m_ContEffList.Clear();

        m_lhsUnit                                 = new CUnitInfo();
        m_rhsUnit                                 = new CUnitInfo();
        m_lhsUnit.Copy(m_UnitInfo);
        m_rhsUnit.Copy(m_UnitInfo);

        for (int i = 0; i < m_rhsUnit.aContEffect.Length; i++)
        {
            m_lhsUnit.aContEffect[i].Init();
            m_rhsUnit.aContEffect[i].Init();
        }

        CUnit.ApplyPassive(m_lhsUnit, 0);
        CUnit.ApplyMedal(m_lhsUnit);    
        CUnit.ApplyEnchant(m_lhsUnit);    
        CUnit.ApplyTranscendence(m_lhsUnit);    
        CUnit.ApplyEquip(m_lhsUnit);        
        CUnitInfo.UpdateAbility(m_lhsUnit); 

        for (int i = 0; i < 4; i++)
        {
            if(m_EquipList[i] == null)
                continue;
            m_EquipList[i].Swarp(m_rhsUnit.equip[i]);
        }

        CUnit.ApplyPassive(m_rhsUnit, 0);
        CUnit.ApplyMedal(m_rhsUnit);    
        CUnit.ApplyEnchant(m_rhsUnit);    
        CUnit.ApplyTranscendence(m_rhsUnit);    
        CUnit.ApplyEquip(m_rhsUnit);        
        CUnitInfo.UpdateAbility(m_rhsUnit);

        // Collects every effect that is non-zero in either unit, without duplicates, so an effect
        // only one side has still gets compared.
        List<eContEff> tempList = new List<eContEff>();
        for (int i = 0; i < (int)eContEff.CNT; i++)
        {
            if(m_lhsUnit.aContEffect[i].fAddValue != 0 || m_lhsUnit.aContEffect[i].fMultiValue != 0 )
                tempList.Add((eContEff)i);
        }
        for (int i = 0; i < (int)eContEff.CNT; i++)
        {
            if (m_rhsUnit.aContEffect[i].fAddValue != 0 || m_rhsUnit.aContEffect[i].fMultiValue != 0)
            {
                if(!tempList.Contains((eContEff)i))
                    tempList.Add((eContEff)i);
            }
        }

        // Keeps only effects whose add or multiply value changed; for example, add 120 before and
        // 150 after gives 30 and is kept, while identical values on both sides are dropped.
        for (int i = 0; i < tempList.Count; i++)
        {
            float fValue1 = m_rhsUnit.aContEffect[(int)tempList[i]].fAddValue    - m_lhsUnit.aContEffect[(int)tempList[i]].fAddValue;
            float fValue2 = m_rhsUnit.aContEffect[(int)tempList[i]].fMultiValue  - m_lhsUnit.aContEffect[(int)tempList[i]].fMultiValue;

            if (fValue1 != 0 || fValue2 != 0)
            {
                m_ContEffList.Add(tempList[i]);
            }
        }


    }

    /// <summary>
    /// Sets the list length to the effect count; UpdateListAll then drives onUpdateList
    /// (UpdateUI_Option) for the rows, and the panel position is reset.
    /// </summary>
    public static void UpdateUI_CpUIList_Item()
    {
        m_This.m_CpUIList_Item.m_nItemCnt = m_This.m_ContEffList.Count;
        m_This.m_CpUIList_Item.Reposition();
        m_This.m_CpUIList_Item.UpdateListAll();
        m_This.m_DraggablePanelOption.ResetPosition();
    }

    /// <summary>
    /// Does nothing when the popup is absent or its panel is hidden. A sort type outside the four
    /// cases leaves the menu label unchanged.
    /// </summary>
    public static void UpdateUI_ToggleSortMenu()
    {
        if (m_This == null)
            return;

        if(m_This.m_goRecommendEquip.activeSelf == false)
            return;

        Utility.SetTextWithFont(m_This.m_ulExStandard, KW.Get("STR_Item_Tap01"));
        Utility.SetTextWithFont(m_This.m_ulExGold, KW.Get("STR_Item_Tap02"));
        Utility.SetTextWithFont(m_This.m_ulExItem, KW.Get("STR_Item_Tap03"));
        Utility.SetTextWithFont(m_This.m_ulExExp, KW.Get("STR_Item_Tap04"));

        switch (m_eSortType)
        {
            case eSortBestItem.Standard :
                Utility.SetTextWithFont(m_This.m_ulMenu, KW.Get("STR_Item_Tap01"));
            break;
            case eSortBestItem.GainGold:
                Utility.SetTextWithFont(m_This.m_ulMenu, KW.Get("STR_Item_Tap02"));
            break;
            case eSortBestItem.GainItem:
                Utility.SetTextWithFont(m_This.m_ulMenu, KW.Get("STR_Item_Tap03"));
            break;
            case eSortBestItem.GainExp:
                Utility.SetTextWithFont(m_This.m_ulMenu, KW.Get("STR_Item_Tap04"));
            break;
        }

        m_This.m_goSortToggleEx.SetActive(m_bToggle);
    }


    /// <summary>
    /// Draws one effect row: nListIdx picks the pooled widget and nDataIdx the effect, and rows
    /// with no effect are hidden. The columns are the before value, the after value and a signed
    /// difference, with "-" marking a side whose value is zero.
    /// </summary>
    public void UpdateUI_Option(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_ItemOptionSlot.Length)
            return;

        if (nDataIdx < 0 || nDataIdx >= m_ContEffList.Count)
        {
            m_ItemOptionSlot[nListIdx].gameObject.SetActive(false);
            return;
        }

        m_ItemOptionSlot[nListIdx].gameObject.SetActive(true);

        float fValue1 = m_rhsUnit.aContEffect[(int)m_ContEffList[nDataIdx]].fAddValue - m_lhsUnit.aContEffect[(int)m_ContEffList[nDataIdx]].fAddValue;
        float fValue2 = m_rhsUnit.aContEffect[(int)m_ContEffList[nDataIdx]].fMultiValue - m_lhsUnit.aContEffect[(int)m_ContEffList[nDataIdx]].fMultiValue;

        string str1 = string.Empty;
        string str2 = string.Empty;
        string str3 = string.Empty;

        // A flat difference takes precedence; the percentage branch runs only when the add values
        // are equal.
        if (fValue1 != 0)
        {
            // Gains get one color tag and a plus sign, losses another color tag; a loss shows the
            // number's own minus sign.
            if (fValue1 > 0)
                str3 += "[72FF00]+";
            else
                str3 += "[FF0000]";

            // n0 rounds to a whole number with group separators, e.g. 1234.6 becomes 1,235.
            str3 += fValue1.ToString("n0");

            if (m_lhsUnit.aContEffect[(int)m_ContEffList[nDataIdx]].fAddValue == 0)
                str1 = "-";
            else                
                str1 = TooltipItem.GetValueString(m_lhsUnit.aContEffect[(int)m_ContEffList[nDataIdx]]);

            if (m_rhsUnit.aContEffect[(int)m_ContEffList[nDataIdx]].fAddValue == 0)
                str2 = "-";
            else                
                str2 = TooltipItem.GetValueString(m_rhsUnit.aContEffect[(int)m_ContEffList[nDataIdx]]);

        }
        else if (fValue2 != 0)
        {
            if (fValue2 > 0)
                str3 += "[72FF00]+";
            else
                str3 += "[FF0000]";

            // Multiply values are fractions shown as a percent with one decimal, e.g. 0.052
            // becomes 5.2%.
            str3 += (fValue2 * 100.0f).ToString("f1") + "%";

            if (m_lhsUnit.aContEffect[(int)m_ContEffList[nDataIdx]].fMultiValue == 0)
                str1 = "-";
            else                
                str1 = TooltipItem.GetValueString(m_lhsUnit.aContEffect[(int)m_ContEffList[nDataIdx]]);

            if (m_rhsUnit.aContEffect[(int)m_ContEffList[nDataIdx]].fMultiValue == 0)
                str2 = "-";
            else                
                str2 = TooltipItem.GetValueString(m_rhsUnit.aContEffect[(int)m_ContEffList[nDataIdx]]);
        }

        m_ItemOptionSlot[nListIdx].m_ulOption_Name.transform.localScale = new Vector3(24, 24, 1);
        Utility.SetTextWithFont(m_ItemOptionSlot[nListIdx].m_ulOption_Name, TooltipItem.GetOptionString(m_ContEffList[nDataIdx]));
        CpLabel.ResizeLabel_X(m_ItemOptionSlot[nListIdx].m_ulOption_Name, 280);
        Utility.SetTextWithFont(m_ItemOptionSlot[nListIdx].m_ulOption_Value, str1);
        Utility.SetTextWithFont(m_ItemOptionSlot[nListIdx].m_ulAfterOption_Value, str2);
        Utility.SetTextWithFont(m_ItemOptionSlot[nListIdx].m_ulAfterOption_deviation, str3);
    }

    /// <summary>
    /// Saves the type, flips the dropdown through ShowSortToggle, then recomputes the
    /// recommendations, the difference and the list in that order. A live instance is needed,
    /// because m_This is dereferenced after ShowSortToggle's null check.
    /// </summary>
    public static void SetSortType(int nValue)
    {
        m_eSortType = (eSortBestItem)nValue;
        PlayerPrefs.SetInt("TU_SORT_TYPE", (int)m_eSortType);
        ShowSortToggle();



        m_This.UpdateUI_RecommendEquip();
        m_This.SetEquipOption();
        UpdateUI_CpUIList_Item();
    }

    public static void ShowSortToggle()
    {
        bool bToggle = true;

        if (m_This == null)
            return;

        if (m_This.m_goRecommendEquip.activeSelf == false)
            return;

        // XOR with true flips the flag, so open becomes closed and closed becomes open.
        m_bToggle ^= bToggle;
        UpdateUI_ToggleSortMenu();
    }

    /// <summary>
    /// Equips each slot's best item on TooltipUnit's unit locally, then asks the server for the
    /// change. Missing, invalid and pet units are skipped.
    /// </summary>
    public static void SendEquipItem(MonoBehaviour component)
    {
        if (TooltipUnit.m_UnitInfo == null ||
            TooltipUnit.m_UnitInfo.IsValid() == false ||
            TooltipUnit.m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
            return;

        byte btSlot = 0;
        EQUIP_ITEM_REQ_C_TO_S protocol = new EQUIP_ITEM_REQ_C_TO_S(true);

        btSlot = 0xFF;

        if (TooltipUnit.m_UnitInfo == null)
            return;

        // Snapshot of the unit before any item changes, with equipment applied and abilities
        // updated.
        TooltipUnit.m_TempUnequipUnit.Init();
        TooltipUnit.m_TempUnequipUnit.Copy(TooltipUnit.m_UnitInfo);
        CUnit.ApplyEquip(TooltipUnit.m_TempUnequipUnit);
        CUnitInfo.UpdateAbility(TooltipUnit.m_TempUnequipUnit);

        int nUnEqiupCnt = 0;
        for (int i = 0; i < 4; i++)
        {
            // Slots with no valid best item are skipped and keep whatever the protocol constructor
            // put in aItemSerial.
            CItem cItem = User.GetBestItem(TooltipUnit.m_UnitInfo, (eEquipSlot)i, m_eSortType);

            if (cItem == null || cItem.IsValid() == false)
                continue;

            protocol.aItemSerial[i] = cItem.m_Data.Serial;
            cItem.Swarp(TooltipUnit.m_UnitInfo.equip[i]);
            nUnEqiupCnt++;      // 변경된 장비 갯수
        }

        // When nothing changed, no snapshot, effect, sound or request follows.
        if (nUnEqiupCnt == 0)
            return;


        TooltipUnit.m_TempEquipUnit.Init();
        TooltipUnit.m_TempEquipUnit.Copy(TooltipUnit.m_UnitInfo);
        CUnit.ApplyEquip(TooltipUnit.m_TempEquipUnit);
        CUnitInfo.UpdateAbility(TooltipUnit.m_TempEquipUnit);


        // Effects are rebuilt from cleared values in the same order SetEquipOption uses, so the
        // unit's stats reflect the new items.
        for (int i = 0; i < TooltipUnit.m_UnitInfo.aContEffect.Length; i++)
        {
            TooltipUnit.m_UnitInfo.aContEffect[i].Init();
        }

        CUnit.ApplyPassive(TooltipUnit.m_UnitInfo, 0);
        CUnit.ApplyMedal(TooltipUnit.m_UnitInfo);
        CUnit.ApplyEnchant(TooltipUnit.m_UnitInfo);
        CUnit.ApplyTranscendence(TooltipUnit.m_UnitInfo);
        CUnit.ApplyEquip(TooltipUnit.m_UnitInfo);
        CUnitInfo.UpdateAbility(TooltipUnit.m_UnitInfo);

        TooltipUnit.ProcEquipChangeTextEffect(TooltipUnit.m_UnitInfo, btSlot);

        // Equip sounds play only when the language is KR.
        if (Main.m_eLanguage == eLanguage.KR)
        {
            CUnitData UnitTbl                   = TooltipUnit.m_UnitInfo.tbl;
            SoundMgr.PlayGameEffectSound(UnitTbl.EquipItemSound, type: eLoadType.AssetBundle);
            SoundMgr.PlayUIEffectSound("Equip", type: eLoadType.AssetBundle);
        }


        // Only the unit profile and item inventory screens are told of the change; other screens
        // get no event.
        switch (UIMgr.CurUIState)
        {
            case eUI.UnitProfile:
                {
                    UnitProfile.PostEvent_EquipUnequipItem();
                }
                break;
            case eUI.Inven_Item:
                {
                    InvenItem.PostEvent_EquipUnequipItem((eEquipSlot)btSlot);
                }
                break;
        }

        // The request goes out after the local state has already changed, carrying the unit serial
        // and the serials gathered above.
        protocol.UnitSerial = TooltipUnit.m_UnitInfo.data.Serial;
        Net.Send(LINE.GAME, MSGT.USER, (int)MSG_USER.EQUIP_ITEM_REQ_C_TO_S, protocol);
    }



}
