/*
 * Runs a collection screen (a "book") of heroes, pets, equipment, cards and soul stones. It sorts
 * the static table lists once and flattens each category into a display list, padding each group
 * with null up to whole rows. Clicks load the picked entry into shared unit, card or item objects
 * and open a profile, tooltip or option popup. Grade, level and skill buttons then change table
 * indices and levels in place on UnitProfile.m_UnitInfo. Buying a unit takes a can-buy request, a
 * confirmation box on success, and a buy request whose reply updates coins and opens the reward
 * screen. m_unitInfo and m_Card stay null until Init runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

/// <summary>
/// Every member is static, so state set by one click stays for later calls and for later showings
/// of the screen.
/// </summary>
public class Book
{
    /// <summary>
    /// SetUIState casts a plain int from the UI to this type, so the order of the values is part of
    /// that contract. CNT counts the tabs and is not itself a tab.
    /// </summary>
    public enum eUISubState
    {
        HERO = 0,
        PET,
        ITEM,
        CARD,
        SOULSTONE,

        CNT,
    }

    /// <summary>
    /// SortList stores one of these values. CNT counts the choices.
    /// </summary>
    public enum eSortState
    {
        ClassType = 0,
        Attribute,

        CNT,
    }

    /// <summary>
    /// Direction for the grade and level step buttons. ClickUpGrade, ClickUpLevel,
    /// ClickUpGrade_Card and ClickUpGrade_SoulStone receive it as an int and cast it.
    /// </summary>
    public enum eBtnUpDown
    {
        UP = 0,
        DOWN,

        CNT,
    }

    /// <summary>
    /// Direction for the previous/next browse buttons. ClickSkillLevel also reads it, and there
    /// LEFT raises the skill level and RIGHT lowers it.
    /// </summary>
    public enum eBtnLeftRight
    {
        LEFT = 0,
        RIGHT,

        CNT,
    }

    /// <summary>
    /// Soul stone book groups, the index into ItemTbl.m_aBook_SoulStone (an item's nSubType).
    /// </summary>
    public enum eSOULSTONE_SORT
    {
        UNIQUE = 0,
        HERO,
        MINERALS,
        SPECIAL,
    }

    /// <summary>
    /// Screen returned by the last Show call. SetUIState and SortList call UpdateUI on it with no
    /// null check, so the screen must be shown before they run.
    /// </summary>
    public static CpUI_Book m_CpUI_Book = null;
    /// <summary>
    /// Current tab. It is set only through SetUIState.
    /// </summary>
    public static eUISubState UISubState = eUISubState.HERO;
    /// <summary>
    /// Current sort choice as stored by SortList.
    /// </summary>
    public static eSortState m_eSortState = eSortState.ClassType;
    /// <summary>
    /// Holds hero, evil-region, monster and event units, in that order. Each group is padded with
    /// null to a multiple of 8. ClickUnit and ClickNext index this list, not the raw tables.
    /// </summary>
    public static List<CUnitData> m_list_unit = new List<CUnitData>();
    /// <summary>
    /// Pets from UnitTbl.m_aBook_Pet, padded with null to a multiple of 8.
    /// </summary>
    public static List<CUnitData> m_list_pet = new List<CUnitData>();
    /// <summary>
    /// The equipment rebuild and the soul stone rebuild both clear and refill this one list, so it
    /// holds whichever of them ran last.
    /// </summary>
    public static List<CItemData> m_list_item = new List<CItemData>();
    /// <summary>
    /// Hero cards, then monster cards, each group padded with null to a multiple of 7.
    /// </summary>
    public static List<CItemData> m_list_card = new List<CItemData>();
    /// <summary>
    /// Set by Load. While it is true, Show does not load again.
    /// </summary>
    public static bool m_bLoad = false;
    /// <summary>
    /// ClickItem hands this item to CpResetItemOption, replacing only its m_Tbl on each click.
    /// </summary>
    public static CItem m_SelectedItemData = new CItem();
    /// <summary>
    /// True when ClickItem finds a crafting recipe whose result is the clicked item.
    /// </summary>
    public static bool m_bFindDesign = false;
    /// <summary>
    /// One UNIT_DATA object reused for every browsed unit. ClickUnit, ClickPet and ClickNext reset
    /// its levels to 1 and attach it to the profile, so the level buttons write into this same
    /// object.
    /// </summary>
    public static UNIT_DATA m_data = new UNIT_DATA(true);
    /// <summary>
    /// Null until Init. ClickUnit and ClickPet call Init on it and assign it to
    /// UnitProfile.m_UnitInfo, so both the book and the profile share this object.
    /// </summary>
    public static CUnitInfo m_unitInfo = null;
    /// <summary>
    /// Index into m_list_unit, not a screen slot. Screen slots are converted with GetDataIdx.
    /// </summary>
    public static int m_unitIdx = 0;
    /// <summary>
    /// Index into m_list_card, converted from a screen slot the same way.
    /// </summary>
    public static int m_cardIdx = 0;
    /// <summary>
    /// Index into m_list_pet.
    /// </summary>
    public static int m_petIdx = 0;
    /// <summary>
    /// Reset to 0 by Init, ClickUnit, ClickPet and ClickNext.
    /// </summary>
    public static int m_nGrade = 0;
    /// <summary>
    /// Card shown in the tooltip. ClickCard, ClickUpGrade_Card and ClickNext_Card replace only its
    /// m_Tbl.
    /// </summary>
    public static CCard m_Card = null;

    /// <summary>
    /// Loads the lists on the first show, so the tables must already be filled by then. Hiding goes
    /// through CpUI_Book.Show(false), and the returned screen is stored whether showing or hiding.
    /// </summary>
    public static void Show(bool bShow, int nUIState = 0, int nUnitIdx = 0, bool bDestroyImmediately = false)
    {
        if (m_bLoad == false && bShow == true)
        {
            Load();
        }
        if (bShow == false)
        {
            if (m_CpUI_Book != null)
            {
                CpUI_Book.Show(false, bDestroyImmediately);
            }
        }
        m_CpUI_Book = CpUI_Book.Show(bShow, bDestroyImmediately);
    }
    /// <summary>
    /// Resets the browse indices and allocates fresh objects. Replacing m_data detaches it from any
    /// profile that still holds the old UNIT_DATA.
    /// </summary>
    public static void Init()
    {
        m_unitIdx = 0;
        m_cardIdx = 0;
        m_nGrade = 0;
        m_data = new UNIT_DATA(true);
        m_unitInfo = new CUnitInfo();
        m_Card = new CCard();
    }
    /// <summary>
    /// Order matters: the soul stone rebuild runs after the equipment rebuild and clears the same
    /// m_list_item, so after Load that list holds soul stones.
    /// </summary>
    public static void Load()
    {
        UpdateList_UnitSort();
        UpdateList_ItemSort();
        UpdateList_SoulStoneSort();
        UpdateList_CardSort();
        UpdateList_PetSort();
        m_bLoad = true;
    }
    /// <summary>
    /// Builds row markers for the item list: a 0, then the running row count after each of the
    /// first four soul stone groups. Example with 8 per line and groups of 10, 3, 0 and 17: rows 2,
    /// 1, 0 and 3 give markers 0, 2, 3, 3, 6. CpUI_Book.m_This must exist.
    /// </summary>
    public static void InitSoulStoneList()
    {
        int nItemPerLine = CpUI_Book.m_This.m_CpUIList_Item.m_ItemPerLine;

        CpUI_Book.m_This.m_CpUIList_Item.InitGapList();
        CpUI_Book.m_This.m_CpUIList_Item.InitGapSize(70);
        CpUI_Book.m_This.m_CpUIList_Item.AddGapList(0);

        // Float division lets CeilToInt count a partial row as a full one. Integer division would
        // turn 10/8 into 1 instead of 2.
        int nGap = Mathf.CeilToInt((float)ItemTbl.m_aBook_SoulStone[0].Count / (float)nItemPerLine);
        CpUI_Book.m_This.m_CpUIList_Item.AddGapList(nGap);

        nGap += Mathf.CeilToInt((float)ItemTbl.m_aBook_SoulStone[1].Count / (float)nItemPerLine);
        CpUI_Book.m_This.m_CpUIList_Item.AddGapList(nGap);

        nGap += Mathf.CeilToInt((float)ItemTbl.m_aBook_SoulStone[2].Count / (float)nItemPerLine);
        CpUI_Book.m_This.m_CpUIList_Item.AddGapList(nGap);

        nGap += Mathf.CeilToInt((float)ItemTbl.m_aBook_SoulStone[3].Count / (float)nItemPerLine);
        CpUI_Book.m_This.m_CpUIList_Item.AddGapList(nGap);
    }
    /// <summary>
    /// Sorts the four unit tables in place by book number, then by name, and rebuilds m_list_unit.
    /// It returns early only when both hero and monster lists are empty, and then m_list_unit keeps
    /// its old contents.
    /// </summary>
    public static void UpdateList_UnitSort()
    {
        if (UnitTbl.m_aBook_Hero.Count <= 0 && UnitTbl.m_aBook_Monster.Count <= 0)
        {
            return;
        }
        Comparison<CUnitData> comparison = new Comparison<CUnitData>(Sort_Book_Unit_book);

        UnitTbl.m_aBook_Hero.Sort(comparison);
        UnitTbl.m_aBook_Monster.Sort(comparison);
        UnitTbl.m_aBook_Event.Sort(comparison);
        UnitTbl.m_aBook_EvilRegion.Sort(comparison);
        UpdateList_AllUnit();
    }
    /// <summary>
    /// Orders by classType and falls back to book order on a tie. Like every comparator here, it
    /// puts nulls after non-null entries and treats two nulls as equal.
    /// </summary>
    public static int Sort_Book_Unit_ClassType(CUnitData lhs, CUnitData rhs)
    {
        if (lhs == null && rhs == null)
        {
            return 0;
        }
        if (lhs != null && rhs == null)
        {
            return -1;
        }
        if (lhs == null && rhs != null)
        {
            return 1;
        }
        if (lhs.classType == rhs.classType)
        {
            return Sort_Book_Unit_book(lhs, rhs);
        }
        return (lhs.classType < rhs.classType ? -1 : 1);
    }
    /// <summary>
    /// Ascending nBook. Equal numbers fall back to comparing names in the current language, so the
    /// final order is stable by name.
    /// </summary>
    public static int Sort_Book_Unit_book(CUnitData lhs, CUnitData rhs)
    {
        if (lhs == null && rhs == null)
        {
            return 0;
        }
        if (lhs != null && rhs == null)
        {
            return -1;
        }
        if (lhs == null && rhs != null)
        {
            return 1;
        }

        if (lhs.nBook == rhs.nBook)
        {
            int nReturn = Sort_Book_Unit_name(lhs, rhs);
            return nReturn;
        }

        return (lhs.nBook < rhs.nBook ? -1 : 1);
    }
    /// <summary>
    /// Orders by attribute and falls back to book order on a tie.
    /// </summary>
    public static int Sort_Book_Unit_Attribute(CUnitData lhs, CUnitData rhs)
    {
        if (lhs == null && rhs == null)
        {
            return 0;
        }
        if (lhs != null && rhs == null)
        {
            return -1;
        }
        if (lhs == null && rhs != null)
        {
            return 1;
        }
        if (lhs.attribute == rhs.attribute)
        {
            return Sort_Book_Unit_book(lhs, rhs);
        }
        return (lhs.attribute < rhs.attribute ? -1 : 1);
    }
    /// <summary>
    /// Uses the culture-sensitive String.Compare on the name at index Main.m_eLanguage. Every entry
    /// needs an aName element at that index.
    /// </summary>
    public static int Sort_Book_Unit_name(CUnitData lhs, CUnitData rhs)
    {
        if (lhs == null && rhs == null)
        {
            return 0;
        }
        if (lhs != null && rhs == null)
        {
            return -1;
        }
        if (lhs == null && rhs != null)
        {
            return 1;
        }
        int nReturn = String.Compare(lhs.aName[(int)Main.m_eLanguage], rhs.aName[(int)Main.m_eLanguage]);
        return nReturn;
    }
    /// <summary>
    /// Lower nGrade comes first, and equal grades fall back to book order.
    /// </summary>
    public static int Sort_Book_Item_Grade_Low(CItemData lhs, CItemData rhs)
    {
        if (lhs == null && rhs == null)
        {
            return 0;
        }
        if (lhs != null && rhs == null)
        {
            return -1;
        }
        if (lhs == null && rhs != null)
        {
            return 1;
        }
        if (lhs.nGrade == rhs.nGrade)
        {
            return Sort_Book_Item_book(lhs, rhs);
        }
        return (lhs.nGrade < rhs.nGrade ? -1 : 1);
    }
    /// <summary>
    /// Ascending nBook for items, with ties broken by the localized name.
    /// </summary>
    public static int Sort_Book_Item_book(CItemData lhs, CItemData rhs)
    {
        if (lhs == null && rhs == null)
        {
            return 0;
        }
        if (lhs != null && rhs == null)
        {
            return -1;
        }
        if (lhs == null && rhs != null)
        {
            return 1;
        }
        if (lhs.nBook == rhs.nBook)
        {
            int nReturn = Sort_Book_Item_name(lhs, rhs);
            return nReturn;
        }
        return (lhs.nBook < rhs.nBook ? -1 : 1);
    }
    /// <summary>
    /// Compares item names at the current language index, using the culture-sensitive
    /// String.Compare.
    /// </summary>
    public static int Sort_Book_Item_name(CItemData lhs, CItemData rhs)
    {
        if (lhs == null && rhs == null)
        {
            return 0;
        }
        if (lhs != null && rhs == null)
        {
            return -1;
        }
        if (lhs == null && rhs != null)
        {
            return 1;
        }
        int nReturn = String.Compare(lhs.aName[(int)Main.m_eLanguage], rhs.aName[(int)Main.m_eLanguage]);
        return nReturn;
    }
    /// <summary>
    /// Sorts weapon, armor, necklace and ring tables in place. It returns before rebuilding only
    /// when all four are empty.
    /// </summary>
    public static void UpdateList_ItemSort()
    {
        if (ItemTbl.m_aBook_Weapon.Count <= 0 && ItemTbl.m_aBook_Armor.Count <= 0 && ItemTbl.m_aBook_Necklace.Count <= 0
            && ItemTbl.m_aBook_Ring.Count <= 0)
        {
            return;
        }
        Comparison<CItemData> comparison = new Comparison<CItemData>(Sort_Book_Item_book);

        ItemTbl.m_aBook_Weapon.Sort(comparison);
        ItemTbl.m_aBook_Armor.Sort(comparison);
        ItemTbl.m_aBook_Necklace.Sort(comparison);
        ItemTbl.m_aBook_Ring.Sort(comparison);
        UpdateList_AllItem();
    }
    /// <summary>
    /// Sorts pets by book order and rebuilds m_list_pet. An empty pet table leaves m_list_pet as it
    /// was.
    /// </summary>
    public static void UpdateList_PetSort()
    {
        if (UnitTbl.m_aBook_Pet.Count <= 0)
        {
            return;
        }
        Comparison<CUnitData> comparison = new Comparison<CUnitData>(Sort_Book_Unit_book);

        UnitTbl.m_aBook_Pet.Sort(comparison);
        UpdateList_AllPet();
    }
    /// <summary>
    /// Sorts both card tables and rebuilds m_list_card. It returns only when both are empty.
    /// </summary>
    public static void UpdateList_CardSort()
    {
        if (ItemTbl.m_aBook_card_hero.Count <= 0 && ItemTbl.m_aBook_card_monster.Count <= 0)
        {
            return;
        }
        Comparison<CItemData> comparison = new Comparison<CItemData>(Sort_Book_Item_book);

        ItemTbl.m_aBook_card_hero.Sort(comparison);
        ItemTbl.m_aBook_card_monster.Sort(comparison);
        UpdateList_AllCard();
    }
    /// <summary>
    /// Sorts soul stone groups 0 to 4 by book order. It has no empty check, so five group lists
    /// must exist in ItemTbl.m_aBook_SoulStone.
    /// </summary>
    public static void UpdateList_SoulStoneSort()
    {
        for (int i = 0; i < 5; ++i)
        {
            ItemTbl.m_aBook_SoulStone[i].Sort(new Comparison<CItemData>(Sort_Book_Item_book));
        }
        UpdateList_AllSoulStone();
    }

    /// <summary>
    /// Copies the pets and pads the tail to a full row. Example: 13 pets gives 13 % 8 = 5, so 3
    /// nulls are added and the list has 16 entries.
    /// </summary>
    static void UpdateList_AllPet()
    {
        m_list_pet.Clear();
        int nSlot = 8;
        int nCnt = 0;

        for (int i = 0; i < UnitTbl.m_aBook_Pet.Count; i++)
            m_list_pet.Add(UnitTbl.m_aBook_Pet[i]);

        nCnt = UnitTbl.m_aBook_Pet.Count % nSlot;
        if (nCnt != 0)
        {
            for (int j = 0; j < nSlot - nCnt; j++)
            {
                m_list_pet.Add(null);
            }
        }
    }

    /// <summary>
    /// Each group starts on a fresh row of 8. The null padding marks empty slots, which ClickUnit
    /// and the browse loops skip. Example: 10 heroes take 10 entries plus 6 nulls, so evil-region
    /// units start at index 16.
    /// </summary>
    static void UpdateList_AllUnit()
    {
        m_list_unit.Clear();
        int nSlot = 8;
        int nCnt = 0;
        
        for (int i = 0; i < UnitTbl.m_aBook_Hero.Count; i++)
            m_list_unit.Add(UnitTbl.m_aBook_Hero[i]);

        nCnt = UnitTbl.m_aBook_Hero.Count % nSlot;
        if (nCnt != 0)
        {
            for (int j = 0; j < nSlot - nCnt; j++)
            {
                m_list_unit.Add(null);
            }
        }

        // Evil-region units come second, before monsters, which differs from the order of the sort
        // calls.
        for (int i = 0; i < UnitTbl.m_aBook_EvilRegion.Count; i++)
            m_list_unit.Add(UnitTbl.m_aBook_EvilRegion[i]);

        nCnt = UnitTbl.m_aBook_EvilRegion.Count % nSlot;
        if (nCnt != 0)
        {
            for (int j = 0; j < nSlot - nCnt; j++)
            {
                m_list_unit.Add(null);
            }
        }

        for (int i = 0; i < UnitTbl.m_aBook_Monster.Count; i++)
            m_list_unit.Add(UnitTbl.m_aBook_Monster[i]);

        nCnt = UnitTbl.m_aBook_Monster.Count % nSlot;
        if (nCnt != 0)
        {
            for (int j = 0; j < nSlot - nCnt; j++)
            {
                m_list_unit.Add(null);
            }
        }

        for (int i = 0; i < UnitTbl.m_aBook_Event.Count; i++)
            m_list_unit.Add(UnitTbl.m_aBook_Event[i]);

        nCnt = UnitTbl.m_aBook_Event.Count % nSlot;
        if (nCnt != 0)
        {
            for (int j = 0; j < nSlot - nCnt; j++)
            {
                m_list_unit.Add(null);
            }
        }
    }
    /// <summary>
    /// Same row padding for the four equipment groups. This clears m_list_item, which the soul
    /// stone rebuild also uses.
    /// </summary>
    static void UpdateList_AllItem()
    {
        m_list_item.Clear();
        int nSlot = 8;
        int nCnt = 0;

        for (int i = 0; i < ItemTbl.m_aBook_Weapon.Count; i++)
            m_list_item.Add(ItemTbl.m_aBook_Weapon[i]);

        nCnt = ItemTbl.m_aBook_Weapon.Count % nSlot;
        if (nCnt != 0)
        {
            for (int j = 0; j < nSlot - nCnt; j++)
            {
                m_list_item.Add(null);
            }
        }

        for (int i = 0; i < ItemTbl.m_aBook_Armor.Count; i++)
            m_list_item.Add(ItemTbl.m_aBook_Armor[i]);

        nCnt = ItemTbl.m_aBook_Armor.Count % nSlot;
        if (nCnt != 0)
        {
            for (int j = 0; j < nSlot - nCnt; j++)
            {
                m_list_item.Add(null);
            }
        }

        for (int i = 0; i < ItemTbl.m_aBook_Necklace.Count; i++)
            m_list_item.Add(ItemTbl.m_aBook_Necklace[i]);

        nCnt = ItemTbl.m_aBook_Necklace.Count % nSlot;
        if (nCnt != 0)
        {
            for (int j = 0; j < nSlot - nCnt; j++)
            {
                m_list_item.Add(null);
            }
        }

        for (int i = 0; i < ItemTbl.m_aBook_Ring.Count; i++)
            m_list_item.Add(ItemTbl.m_aBook_Ring[i]);

        nCnt = ItemTbl.m_aBook_Ring.Count % nSlot;
        if (nCnt != 0)
        {
            for (int j = 0; j < nSlot - nCnt; j++)
            {
                m_list_item.Add(null);
            }
        }
    }
    /// <summary>
    /// Cards use 7 per row. Example: 15 hero cards give 15 % 7 = 1, so 6 nulls are added and
    /// monster cards start at index 21.
    /// </summary>
    static void UpdateList_AllCard()
    {
        m_list_card.Clear();
        int nSlot = 7;
        int nCnt = 0;

        for (int i = 0; i < ItemTbl.m_aBook_card_hero.Count; i++)
            m_list_card.Add(ItemTbl.m_aBook_card_hero[i]);

        nCnt = ItemTbl.m_aBook_card_hero.Count % nSlot;
        if (nCnt != 0)
        {
            for (int j = 0; j < nSlot - nCnt; j++)
            {
                m_list_card.Add(null);
            }
        }

        for (int i = 0; i < ItemTbl.m_aBook_card_monster.Count; i++)
            m_list_card.Add(ItemTbl.m_aBook_card_monster[i]);

        nCnt = ItemTbl.m_aBook_card_monster.Count % nSlot;
        if (nCnt != 0)
        {
            for (int j = 0; j < nSlot - nCnt; j++)
            {
                m_list_card.Add(null);
            }
        }
    }
    /// <summary>
    /// Refills m_list_item from soul stone groups 0 to 4, each padded to a multiple of 8, replacing
    /// any equipment placed there before.
    /// </summary>
    static void UpdateList_AllSoulStone()
    {
        m_list_item.Clear();
        int nSlot = 8;
        int nCnt = 0;
        List<CItemData> list = null;

        for (int i = 0; i < 5; i++)
        {
            list = ItemTbl.m_aBook_SoulStone[i];

            for (int j = 0; j < list.Count; j++)
                m_list_item.Add(list[j]);

            nCnt = list.Count % nSlot;
            if (nCnt != 0)
            {
                for (int j = 0; j < nSlot - nCnt; j++)
                {
                    m_list_item.Add(null);
                }
            }
        }
    }

    /// <summary>
    /// Stores the tab and redraws at once. Any int is cast without a range check.
    /// </summary>
    public static void SetUIState(int nValue)
    {
        UISubState = (eUISubState)nValue;
        m_CpUI_Book.UpdateUI();
    }
    /// <summary>
    /// Values other than ClassType and Attribute leave m_eSortState unchanged, but the screen is
    /// still redrawn.
    /// </summary>
    public static void SortList(int nValue)
    {
        switch ((eSortState)nValue)
        {
            case eSortState.ClassType:
                m_eSortState = eSortState.ClassType;
                break;
            case eSortState.Attribute:
                m_eSortState = eSortState.Attribute;
                break;
        }
        m_CpUI_Book.UpdateUI();
    }

    /// <summary>
    /// nValue is a screen slot. An icon without a table is a padding slot and is ignored. The slot
    /// is then mapped to an m_list_unit index before the entry is read.
    /// </summary>
    public static void ClickUnit(int nValue)
    {
        if (m_CpUI_Book.m_aUnit[nValue].m_CpUI_UnitIcon.m_Tbl == null)
        {
            return;
        }

        m_unitIdx = CpUI_Book.m_This.m_CpUIList_Unit.GetDataIdx(nValue);
        m_nGrade = 0;

        // Clears the shared info before the new table is set, so nothing from the last unit
        // carries over.
        m_unitInfo.Init();
        m_unitInfo.tbl = m_list_unit[m_unitIdx];
        UnitProfile.m_UnitInfo = m_unitInfo;

        // For each slot, looks up the skill table from the unit's skill codes and resets that
        // skill level to 1.
        for (int i = 0; i < (int)eSkillSlot.CNT; ++i)
        {
            UnitProfile.m_UnitInfo.aSkill[i].tbl = SkillTbl.GetData(UnitProfile.m_UnitInfo.tbl.aSkill[i]);
            m_data.aSkillLevel[i] = 1;
        }
        m_data.byLevel = 1;

        // Attaches the shared m_data. From here on, the level buttons edit m_data through the
        // profile.
        UnitProfile.m_UnitInfo.data = m_data;

        // Opens the profile and sets the tray title from the STR_BOOK01 text key.
        UIMgr.Show(eUI.UnitProfile, 1);
        Utility.SetTextWithFont(CpUI_TrayUserInfo.m_This.m_ulUIName, KW.Get("STR_BOOK01"), true, true);
    }
    /// <summary>
    /// Same steps as ClickUnit, but it reads the pet list and stores the index in m_petIdx.
    /// </summary>
    public static void ClickPet(int nValue)
    {
        if (m_CpUI_Book.m_aPet[nValue].m_CpUI_UnitIcon.m_Tbl == null)
        {
            return;
        }

        m_petIdx = CpUI_Book.m_This.m_CpUIList_Pet.GetDataIdx(nValue);
        m_nGrade = 0;

        m_unitInfo.Init();
        m_unitInfo.tbl = m_list_pet[m_petIdx];
        UnitProfile.m_UnitInfo = m_unitInfo;

        for (int i = 0; i < (int)eSkillSlot.CNT; ++i)
        {
            UnitProfile.m_UnitInfo.aSkill[i].tbl = SkillTbl.GetData(UnitProfile.m_UnitInfo.tbl.aSkill[i]);
            m_data.aSkillLevel[i] = 1;
        }
        m_data.byLevel = 1;

        UnitProfile.m_UnitInfo.data = m_data;

        UIMgr.Show(eUI.UnitProfile, 1);
        Utility.SetTextWithFont(CpUI_TrayUserInfo.m_This.m_ulUIName, KW.Get("STR_BOOK01"), true, true);
    }
    /// <summary>
    /// Resets the profile and tooltip state and calls DisableSpring on the skill, ability and story
    /// panels before UIMgr.Return leaves the profile.
    /// </summary>
    public static void ClickClose_Unit()
    {
        CpUI_UnitProfile.UpdateUI_State_Reset();
        TooltipUnit.UpdateUI_State_Reset();
        UnitProfile.m_CpUI_UnitProfile.m_udpSkill.DisableSpring();
        UnitProfile.m_CpUI_UnitProfile.m_udpAbility.DisableSpring();
        UnitProfile.m_CpUI_UnitProfile.m_udpStory.DisableSpring();
        UIMgr.Return();
    }

    /// <summary>
    /// Moves the profile to the next table index for UP and the previous one for DOWN. UP is
    /// refused at Legend or above, and DOWN at Normal or below. Going down also caps the level for
    /// the new grade. Pets and other units take identical steps here.
    /// </summary>
    public static void ClickUpGrade(int nValue)
    {
        if (UnitProfile.m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
        {
            switch ((eBtnUpDown)nValue)
            {
                case eBtnUpDown.UP:
                    if (UnitProfile.m_UnitInfo.tbl.grade >= eGrade.Legend)
                    {
                        return;
                    }
                    // The unsigned 16-bit cast matches the table index type. The grade check above
                    // keeps the index away from the top of the grade range.
                    ushort wIdxUp = (ushort)(UnitProfile.m_UnitInfo.tbl.wIdx + 1);
                    UnitProfile.m_UnitInfo.tbl = UnitTbl.GetData(wIdxUp);
                    for (int i = 0; i < (int)eSkillSlot.CNT; ++i)
                    {
                        // Skill tables come from the new entry's skill codes. Skill levels are
                        // left as they are until CheckAllSkillLevel runs.
                        UnitProfile.m_UnitInfo.aSkill[i].tbl = SkillTbl.GetData(UnitTbl.GetData(wIdxUp).aSkill[i]);
                    }
                    break;
                case eBtnUpDown.DOWN:
                    if (UnitProfile.m_UnitInfo.tbl.grade <= eGrade.Normal)
                    {
                        return;
                    }
                    ushort wIdxDown = (ushort)(UnitProfile.m_UnitInfo.tbl.wIdx - 1);
                    UnitProfile.m_UnitInfo.tbl = UnitTbl.GetData(wIdxDown);
                    for (int i = 0; i < (int)eSkillSlot.CNT; ++i)
                    {
                        UnitProfile.m_UnitInfo.aSkill[i].tbl = SkillTbl.GetData(UnitTbl.GetData(wIdxDown).aSkill[i]);
                    }

                    // Level cap by grade: Normal 20, Magic 30, Rare 40, Master 50, Unique 60,
                    // Legend 70. The grade is read after the table was replaced, so the cap is the
                    // new grade's.
                    int nMaxLevel = 0;
                    switch (UnitProfile.m_UnitInfo.tbl.grade)
                    {
                        case eGrade.Normal: nMaxLevel = 20; break;
                        case eGrade.Magic: nMaxLevel = 30; break;
                        case eGrade.Master: nMaxLevel = 50; break;
                        case eGrade.Unique: nMaxLevel = 60; break;
                        case eGrade.Legend: nMaxLevel = 70; break;
                        case eGrade.Rare: nMaxLevel = 40; break;
                    }
                    // Example: level 45 and a new grade of Rare gives a cap of 40, so the level
                    // becomes 40. A level already below the cap is kept.
                    if (UnitProfile.m_UnitInfo.data.byLevel >= nMaxLevel)
                    {
                        UnitProfile.m_UnitInfo.data.byLevel = (byte)nMaxLevel;
                    }

                    // Re-checks skill levels, because a lower grade or level can change what
                    // CanSkillLvUp allows.
                    CheckAllSkillLevel();

                    break;
            }
        }
        else
        {
            // Non-pet units take the same steps as the pet branch above.
            switch ((eBtnUpDown)nValue)
            {
                case eBtnUpDown.UP:
                    if (UnitProfile.m_UnitInfo.tbl.grade >= eGrade.Legend)
                    {
                        return;
                    }
                    ushort wIdxUp = (ushort)(UnitProfile.m_UnitInfo.tbl.wIdx + 1);
                    UnitProfile.m_UnitInfo.tbl = UnitTbl.GetData(wIdxUp);
                    for (int i = 0; i < (int)eSkillSlot.CNT; ++i)
                    {
                        UnitProfile.m_UnitInfo.aSkill[i].tbl = SkillTbl.GetData(UnitTbl.GetData(wIdxUp).aSkill[i]);
                    }
                    break;
                case eBtnUpDown.DOWN:
                    if (UnitProfile.m_UnitInfo.tbl.grade <= eGrade.Normal)
                    {
                        return;
                    }
                    ushort wIdxDown = (ushort)(UnitProfile.m_UnitInfo.tbl.wIdx - 1);
                    UnitProfile.m_UnitInfo.tbl = UnitTbl.GetData(wIdxDown);
                    for (int i = 0; i < (int)eSkillSlot.CNT; ++i)
                    {
                        UnitProfile.m_UnitInfo.aSkill[i].tbl = SkillTbl.GetData(UnitTbl.GetData(wIdxDown).aSkill[i]);
                    }

                    int nMaxLevel = 0;
                    switch (UnitProfile.m_UnitInfo.tbl.grade)
                    {
                        case eGrade.Normal: nMaxLevel = 20; break;
                        case eGrade.Magic: nMaxLevel = 30; break;
                        case eGrade.Master: nMaxLevel = 50; break;
                        case eGrade.Unique: nMaxLevel = 60; break;
                        case eGrade.Legend: nMaxLevel = 70; break;
                        case eGrade.Rare: nMaxLevel = 40; break;
                    }
                    if (UnitProfile.m_UnitInfo.data.byLevel >= nMaxLevel)
                    {
                        UnitProfile.m_UnitInfo.data.byLevel = (byte)nMaxLevel;
                    }

                    CheckAllSkillLevel();

                    break;
            }
        }

        // Deletes the unit held by the tooltip before UnitProfile.Show rebuilds the view for the
        // new entry.
        UnitMgr.Delete(TooltipUnit.m_Unit);
        UnitProfile.Show(true, 1, false);
    }
    /// <summary>
    /// Steps the unit level by one within 1 and the grade cap. A grade missing from the switch
    /// leaves the cap at 0, which blocks UP.
    /// </summary>
    public static void ClickUpLevel(int nValue)
    {
        int nMaxLevel = 0;
        switch (UnitProfile.m_UnitInfo.tbl.grade)
        {
            case eGrade.Normal: nMaxLevel = 20; break;
            case eGrade.Magic: nMaxLevel = 30; break;
            case eGrade.Master: nMaxLevel = 50; break;
            case eGrade.Unique: nMaxLevel = 60; break;
            case eGrade.Legend: nMaxLevel = 70; break;
            case eGrade.Rare: nMaxLevel = 40; break;
        }
        switch ((eBtnUpDown)nValue)
        {
            case eBtnUpDown.UP:
                if (UnitProfile.m_UnitInfo.data.byLevel >= nMaxLevel)
                {
                    return;
                }
                int nUpLevel = UnitProfile.m_UnitInfo.data.byLevel;
                // The cap is at most 70, so level + 1 always fits in a byte.
                UnitProfile.m_UnitInfo.data.byLevel = (byte)(nUpLevel + 1);
                break;
            case eBtnUpDown.DOWN:
                if (UnitProfile.m_UnitInfo.data.byLevel <= 1)
                {
                    return;
                }
                int nDownLevel = UnitProfile.m_UnitInfo.data.byLevel;
                UnitProfile.m_UnitInfo.data.byLevel = (byte)(nDownLevel - 1);
                break;
        }

        // Skill levels are re-checked after every level change, then the tooltip's level display
        // is refreshed.
        CheckAllSkillLevel();

        TooltipUnit.UpdateUI_Lv(UnitProfile.m_UnitInfo);
    }
    /// <summary>
    /// Browses m_list_unit with wrap-around and skips the null padding. Example with 13 units in a
    /// 16-entry list: RIGHT from 12 passes the nulls at 13 to 15, wraps to 0 and lands there.
    /// </summary>
    public static void ClickNext(int nValue)
    {
        switch ((eBtnLeftRight)nValue)
        {
            case eBtnLeftRight.LEFT:
                m_unitIdx--;
                while(true)
                {
                    if (m_unitIdx < 0)
                    {
                        m_unitIdx = m_list_unit.Count - 1;
                    }

                    if(m_list_unit[m_unitIdx] == null)
                    {
                        m_unitIdx--;
                        continue;
                    }

                    // Deletes the old tooltip unit only once a real entry has been found.
                    UnitMgr.Delete(TooltipUnit.m_Unit);
                    UnitProfile.m_UnitInfo.tbl = m_list_unit[m_unitIdx];

                    break;
                }
                break;
            case eBtnLeftRight.RIGHT:
                m_unitIdx++;
                while (true)
                {
                    if (m_unitIdx >= m_list_unit.Count)
                    {
                        m_unitIdx = 0;
                    }
                    if (m_list_unit[m_unitIdx] == null)
                    {
                        m_unitIdx++;
                        continue;
                    }
                    UnitMgr.Delete(TooltipUnit.m_Unit);
                    UnitProfile.m_UnitInfo.tbl = m_list_unit[m_unitIdx];

                    break;
                }
                break;
        }

        // Every browse resets skill and unit levels to 1 and reattaches m_data, just as ClickUnit
        // does.
        for (int i = 0; i < (int)eSkillSlot.CNT; ++i)
        {
            UnitProfile.m_UnitInfo.aSkill[i].tbl = SkillTbl.GetData(UnitProfile.m_UnitInfo.tbl.aSkill[i]);
            m_data.aSkillLevel[i] = 1;
        }
        m_data.byLevel = 1;
        m_nGrade = 0;

        UnitProfile.m_UnitInfo.data = m_data;

        UnitProfile.Show(true, 1, false);
    }

    /// <summary>
    /// nValue0 counts only the shown skills, which excludes Passive2 and invalid slots. Example: if
    /// slot 1 is invalid, nValue0 = 1 picks slot 2.
    /// </summary>
    public static void ClickSkillLevel(int nValue0, int nValue1)
    {
        int nCount = 0;
        int nIdx = -1;
        for (int i = 0; i < (int)eSkillSlot.CNT; ++i)
        {
            if (i == (int)eSkillSlot.Passive2)
            {
                continue;
            }
            if (UnitProfile.m_UnitInfo.aSkill[i].IsValid() == false)
            {
                continue;
            }

            if (nCount == nValue0)
            {
                nIdx = i;
                break;
            }

            nCount++;
        }

        switch ((eBtnLeftRight)nValue1)
        {
            case eBtnLeftRight.LEFT:
                // LEFT raises the level only while it is below GetSkillLvMax for the slot and
                // CanSkillLvUp allows it.
                if (UnitProfile.m_UnitInfo.data.aSkillLevel[nIdx] >= SkillSys.GetSkillLvMax(nIdx, 0))
                {
                    return;
                }
                if (SkillSys.CanSkillLvUp(UnitProfile.m_UnitInfo, nIdx) == false)
                {
                    return;
                }
                UnitProfile.m_UnitInfo.data.aSkillLevel[nIdx]++;
                break;
            case eBtnLeftRight.RIGHT:
                // RIGHT lowers the level, but never below 1.
                if (UnitProfile.m_UnitInfo.data.aSkillLevel[nIdx] <= 1)
                {
                    return;
                }
                UnitProfile.m_UnitInfo.data.aSkillLevel[nIdx]--;
                break;
        }
        TooltipUnit.UpdateUI_Lv(UnitProfile.m_UnitInfo);
    }

    /// <summary>
    /// Starts from 0 and counts up until CanSkillLvUp first returns false. The result is always at
    /// least 1 and is the first level the check refuses.
    /// </summary>
    public static void SkillMaxLv(int nSkillIdx)
    {
        UnitProfile.m_UnitInfo.data.aSkillLevel[nSkillIdx] = 0;
        while (true)
        {
            UnitProfile.m_UnitInfo.data.aSkillLevel[nSkillIdx]++;
            if (SkillSys.CanSkillLvUp(UnitProfile.m_UnitInfo, nSkillIdx) == false)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Reads the table straight from the screen slot, with no GetDataIdx mapping. The craft popup
    /// opens only when a recipe produces this item, and the option popup opens in every case.
    /// </summary>
    public static void ClickItem(int nValue)
    {
        m_SelectedItemData.m_Tbl = m_CpUI_Book.m_aItem[nValue].m_Tbl;
        m_bFindDesign = false;
        CItemMakeData data = ItemMakeDataTbl.GetDataByResultItem(m_SelectedItemData.m_Tbl.code);
        if (data != null)
        {
            m_bFindDesign = true;
            CpUI_ItemMake_Popup.Show(true);
        }
        CpResetItemOption.Show(true, eUIType.Book, false, m_SelectedItemData);
        Utility.SetTextWithFont(CpUI_TrayUserInfo.m_This.m_ulUIName, KW.Get("STR_BOOK01"), true, true);
    }
    /// <summary>
    /// Maps the slot to an m_list_card index for browsing, then shows the slot's card in the
    /// tooltip on the right side.
    /// </summary>
    public static void ClickCard(int nValue)
    {
        if (m_Card == null)
        {
            return;
        }
        m_cardIdx = CpUI_Book.m_This.m_CpUIList_Card.GetDataIdx(nValue);
        m_Card.m_Tbl = m_CpUI_Book.m_aCard[nValue].m_Tbl;
        TooltipItem.Show(m_Card, TooltipItem.eUIState.Book, eTTSide.Right);
        Utility.SetTextWithFont(CpUI_TrayUserInfo.m_This.m_ulUIName, KW.Get("STR_BOOK01"), true, true);
    }
    /// <summary>
    /// Takes the card shown in TooltipItem.aCard[1], then steps to the next or previous table index
    /// within grades 0 to 5 and reshows the tooltip.
    /// </summary>
    public static void ClickUpGrade_Card(int nValue)
    {
        if (TooltipItem.aCard[1] == null || TooltipItem.aCard[1].m_Tbl == null)
        {
            return;
        }
        m_Card.m_Tbl = TooltipItem.aCard[1].m_Tbl;
        switch ((eBtnUpDown)nValue)
        {
            case eBtnUpDown.UP:
                if (m_Card.m_Tbl.nGrade >= 5)
                {
                    return;
                }
                int nUpIdx = m_Card.m_Tbl.wIdx + 1;
                m_Card.m_Tbl = ItemTbl.GetData((ushort)nUpIdx);
                TooltipItem.Show(m_Card, TooltipItem.eUIState.Book, eTTSide.Right);
                break;
            case eBtnUpDown.DOWN:
                if (m_Card.m_Tbl.nGrade <= 0)
                {
                    return;
                }
                int nDownIdx = m_Card.m_Tbl.wIdx - 1;
                m_Card.m_Tbl = ItemTbl.GetData((ushort)nDownIdx);
                TooltipItem.Show(m_Card, TooltipItem.eUIState.Book, eTTSide.Right);
                break;
        }
    }
    /// <summary>
    /// Edits the item held by CpResetItemOption in place. Only soul stones are handled, and grade
    /// stays within 0 to 5 by moving one table index at a time.
    /// </summary>
    public static void ClickUpGrade_SoulStone(int nValue)
    {
        CItem item = CpResetItemOption.m_ResetOptionItem;
        if (item == null || item.m_Tbl == null || item.m_Tbl.itemType != eItemType.SoulStone)
        {
            return;
        }
        switch ((eBtnUpDown)nValue)
        {
            case eBtnUpDown.UP:
                if (item.m_Tbl.nGrade >= 5)
                {
                    return;
                }
                int nUpIdx = item.m_Tbl.wIdx + 1;
                item.m_Tbl = ItemTbl.GetData((ushort)nUpIdx);
                CpResetItemOption.Show(true, eUIType.Book, false, item);
                break;
            case eBtnUpDown.DOWN:
                if (item.m_Tbl.nGrade <= 0)
                {
                    return;
                }
                int nDownIdx = item.m_Tbl.wIdx - 1;
                item.m_Tbl = ItemTbl.GetData((ushort)nDownIdx);
                CpResetItemOption.Show(true, eUIType.Book, false, item);
                break;
        }
    }
    /// <summary>
    /// Browses m_list_card with wrap-around and skips the null padding, then reshows the tooltip
    /// with the card found.
    /// </summary>
    public static void ClickNext_Card(int nValue)
    {
        switch ((eBtnLeftRight)nValue)
        {
            case eBtnLeftRight.LEFT:
                m_cardIdx--;
                while (true)
                {
                    if (m_cardIdx < 0)
                    {
                        m_cardIdx = m_list_card.Count - 1;
                    }

                    if (m_list_card[m_cardIdx] == null)
                    {
                        m_cardIdx--;
                        continue;
                    }
                    m_Card.m_Tbl = m_list_card[m_cardIdx];

                    break;
                }
                break;
            case eBtnLeftRight.RIGHT:
                m_cardIdx++;
                while (true)
                {
                    if (m_cardIdx >= m_list_card.Count)
                    {
                        m_cardIdx = 0;
                    }
                    if (m_list_card[m_cardIdx] == null)
                    {
                        m_cardIdx++;
                        continue;
                    }
                    m_Card.m_Tbl = m_list_card[m_cardIdx];

                    break;
                }
                break;
        }

        TooltipItem.Show(m_Card, TooltipItem.eUIState.Book, eTTSide.Right);
    }
    /// <summary>
    /// Skips both passive slots and invalid slots. Where CanSkillLvUp is false at the current
    /// level, it resets to 1 and climbs while the check passes. Example: level 8 is refused and
    /// levels 1 to 4 pass, so it settles at 5. Slots that pass keep their level.
    /// </summary>
    public static void CheckAllSkillLevel()
    {
        for (int i = 0; i < (int)eSkillSlot.CNT; ++i)
        {
            if (i == (int)eSkillSlot.Passive1 || i == (int)eSkillSlot.Passive2)
            {
                continue;
            }
            if (UnitProfile.m_UnitInfo.aSkill[i].IsValid() == false)
            {
                continue;
            }
            if (SkillSys.CanSkillLvUp(UnitProfile.m_UnitInfo, i) == false)
            {
                UnitProfile.m_UnitInfo.data.aSkillLevel[i] = 1;
                while (true)
                {
                    if (SkillSys.CanSkillLvUp(UnitProfile.m_UnitInfo, i) == false)
                    {
                        break;
                    }
                    UnitProfile.m_UnitInfo.data.aSkillLevel[i]++;
                }
            }
        }
    }
    #region Send/Recv Packet
    /// <summary>
    /// With no hero coins, shows a message and sends nothing. Otherwise it converts the shown entry
    /// to a purchase index: pets go to their Normal entry and other units to their Rare entry.
    /// Example: a non-pet Legend at 205 becomes 202. The same mapping is repeated in
    /// RecvCanBuyUnit, SendBuyUnit and RecvBuyUnit.
    /// </summary>
    public static void SendCanBuyUnit()
    {
        if (User.data.nHCoin <= 0)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_HEROBUYMSG01"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, KW.Get("STR_OK"), "default", "default");
            return;
        }

        ushort wIdx = UnitProfile.m_UnitInfo.tbl.wIdx;
        if (UnitProfile.m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
        {
            switch (UnitProfile.m_UnitInfo.tbl.grade)
            {
                case eGrade.Normal:
                    break;
                case eGrade.Magic:
                    wIdx--;
                    break;
                case eGrade.Rare:
                    wIdx -= 2;
                    break;
                case eGrade.Master:
                    wIdx -= 3;
                    break;
                case eGrade.Unique:
                    wIdx -= 4;
                    break;
                case eGrade.Legend:
                    wIdx -= 5;
                    break;
            }
        }
        else
        {
            switch (UnitProfile.m_UnitInfo.tbl.grade)
            {
                case eGrade.Normal:
                    wIdx += 2;
                    break;
                case eGrade.Magic:
                    wIdx += 1;
                    break;
                case eGrade.Rare:
                    break;
                case eGrade.Master:
                    wIdx -= 1;
                    break;
                case eGrade.Unique:
                    wIdx -= 2;
                    break;
                case eGrade.Legend:
                    wIdx -= 3;
                    break;
            }
        }

        // The request carries only the mapped index.
        BUY_UNIT_CAN_REQ_C_TO_S sendPacket = new BUY_UNIT_CAN_REQ_C_TO_S(true);
        sendPacket.wIdx = wIdx;

        Net.Send(LINE.GAME, MSGT.USER, (int)USER.BUY_UNIT_CAN_REQ, sendPacket);
    }
    /// <summary>
    /// A full unit or pet inventory and a lack of hero coins each show a one-button message. On
    /// success, a two-button box shows the price and name of the mapped entry, and its OK runs
    /// BK_SendBuyUnit. Any other result shows nothing.
    /// </summary>
    public static void RecvCanBuyUnit(ref BUY_UNIT_CAN_RES_S_TO_C recv)
    {
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_UNIT_INVEN_NEED_EMPTY_SLOT:
            case NET_RESULT.RES_PET_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNUIT"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, KW.Get("STR_OK"), "default", "default");
                break;
            case NET_RESULT.RES_NEED_MORE_HEROCOIN:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_HEROBUYMSG01"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, KW.Get("STR_OK"), "default", "default");
                break;
            case NET_RESULT.RES_SUCCESS:
                ushort wIdx;
                string strMsg = string.Empty;

                wIdx = UnitProfile.m_UnitInfo.tbl.wIdx;
                if (UnitProfile.m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
                {
                    switch (UnitProfile.m_UnitInfo.tbl.grade)
                    {
                        case eGrade.Normal:
                            break;
                        case eGrade.Magic:
                            wIdx--;
                            break;
                        case eGrade.Rare:
                            wIdx -= 2;
                            break;
                        case eGrade.Master:
                            wIdx -= 3;
                            break;
                        case eGrade.Unique:
                            wIdx -= 4;
                            break;
                        case eGrade.Legend:
                            wIdx -= 5;
                            break;
                    }
                    // Pets use the STR_HEROBUYMSG02 text and other units STR_HEROBUYMSG00, both
                    // filled with nHeroBuy and the name.
                    strMsg = string.Format(KW.Get("STR_HEROBUYMSG02"), UnitTbl.GetData(wIdx).nHeroBuy, UnitTbl.GetData(wIdx).aName[(int)Main.m_eLanguage]);
                }
                else
                {
                    switch (UnitProfile.m_UnitInfo.tbl.grade)
                    {
                        case eGrade.Normal:
                            wIdx += 2;
                            break;
                        case eGrade.Magic:
                            wIdx += 1;
                            break;
                        case eGrade.Rare:
                            break;
                        case eGrade.Master:
                            wIdx -= 1;
                            break;
                        case eGrade.Unique:
                            wIdx -= 2;
                            break;
                        case eGrade.Legend:
                            wIdx -= 3;
                            break;
                    }
                    strMsg = string.Format(KW.Get("STR_HEROBUYMSG00"), UnitTbl.GetData(wIdx).nHeroBuy, UnitTbl.GetData(wIdx).aName[(int)Main.m_eLanguage]);
                }
                MsgBox.Open(eMsgBoxType.TwoButton, strMsg, "default", eCmd.BK_SendBuyUnit, eCmd.CloseMsgBox, KW.Get("STR_OK"), KW.Get("STR_CANCLE"), "default");
                break;
        }
    }

    /// <summary>
    /// Returns when no unit table is shown. Otherwise it maps the index the same way as
    /// SendCanBuyUnit.
    /// </summary>
    public static void SendBuyUnit()
    {
        if (UnitProfile.m_UnitInfo.tbl == null)
        {
            return;
        }

        ushort wIdx = UnitProfile.m_UnitInfo.tbl.wIdx;
        if (UnitProfile.m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
        {
            switch (UnitProfile.m_UnitInfo.tbl.grade)
            {
                case eGrade.Normal:
                    break;
                case eGrade.Magic:
                    wIdx--;
                    break;
                case eGrade.Rare:
                    wIdx -= 2;
                    break;
                case eGrade.Master:
                    wIdx -= 3;
                    break;
                case eGrade.Unique:
                    wIdx -= 4;
                    break;
                case eGrade.Legend:
                    wIdx -= 5;
                    break;
            }
        }
        else
        {
            switch (UnitProfile.m_UnitInfo.tbl.grade)
            {
                case eGrade.Normal:
                    wIdx += 2;
                    break;
                case eGrade.Magic:
                    wIdx += 1;
                    break;
                case eGrade.Rare:
                    break;
                case eGrade.Master:
                    wIdx -= 1;
                    break;
                case eGrade.Unique:
                    wIdx -= 2;
                    break;
                case eGrade.Legend:
                    wIdx -= 3;
                    break;
            }
        }

        BUY_UNIT_REQ_C_TO_S sendPacket = new BUY_UNIT_REQ_C_TO_S(true);
        sendPacket.wIdx = wIdx;

        Net.Send(LINE.GAME, MSGT.USER, (int)USER.BUY_UNIT_REQ, sendPacket);
    }
    /// <summary>
    /// Reads only nHCoin from the reply and recomputes the bought index from the current profile.
    /// The profile must still show the same entry as when the request was sent.
    /// </summary>
    public static void RecvBuyUnit(ref BUY_UNIT_RES_S_TO_C recv)
    {
        ushort wIdx = UnitProfile.m_UnitInfo.tbl.wIdx;
        if (UnitProfile.m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
        {
            switch (UnitProfile.m_UnitInfo.tbl.grade)
            {
                case eGrade.Normal:
                    break;
                case eGrade.Magic:
                    wIdx--;
                    break;
                case eGrade.Rare:
                    wIdx -= 2;
                    break;
                case eGrade.Master:
                    wIdx -= 3;
                    break;
                case eGrade.Unique:
                    wIdx -= 4;
                    break;
                case eGrade.Legend:
                    wIdx -= 5;
                    break;
            }
        }
        else
        {
            switch (UnitProfile.m_UnitInfo.tbl.grade)
            {
                case eGrade.Normal:
                    wIdx += 2;
                    break;
                case eGrade.Magic:
                    wIdx += 1;
                    break;
                case eGrade.Rare:
                    break;
                case eGrade.Master:
                    wIdx -= 1;
                    break;
                case eGrade.Unique:
                    wIdx -= 2;
                    break;
                case eGrade.Legend:
                    wIdx -= 3;
                    break;
            }
        }
        User.data.nHCoin = recv.nHCoin;

        // Store.m_UnitTbl carries the bought unit to the reward screen. It is null when the mapped
        // index has no table.
        Store.m_UnitTbl = UnitTbl.GetData(wIdx);

        // Queues return targets for the reward screen: chat first if it is open, then the unit
        // profile.
        if (Chatting.IsShow() == true)
        {
            CpUI_Store_Reward.addBackUIList(CpUI_Store_Reward.BackUIType.Chatting);
        }
        CpUI_Store_Reward.addBackUIList(CpUI_Store_Reward.BackUIType.UnitProfile);

        CpUI_Store_Reward.Show(true, eRewardType.HeroCoin);
        // The reward screen opens first, and the lobby is hidden afterwards.
        CLobby.Show(false, false);

        // A missing table stops here, before any chat announcement.
        if (Store.m_UnitTbl == null)
        {
            return;
        }

        // Units flagged with byChatting == 1 are announced in chat with the user ID, the Unit chat
        // type and the bought index.
        if (Store.m_UnitTbl.byChatting == 1)
        {
            CChatting chat = new CChatting();
            chat.m_strID = User.ID;
            chat.m_eType = eChatting.Unit;
            chat.m_wIndex = wIdx;

            Chatting.SendChattingMsg(chat.m_strID, chat.m_eType, chat.m_wIndex);
        }
    }
    #endregion
}
