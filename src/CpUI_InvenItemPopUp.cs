/*
 * Shows a single popup that lists the player's inventory, filtered by a UI state (plain equipment
 * browsing, item upgrade, medal upgrade, soul stone mix) and a tab. Show builds the instance once
 * from an asset bundle, places and scales it, and hooks the list widget's per-slot callback. It
 * then calls UpdateUI, which stores the state and tab in static fields and rebuilds the filtered
 * list, the tab visuals and the tab labels. The list widget draws each visible slot through
 * UpdateUI_Slot_Item. Clicks go through ProcClickItemSlot, which sends the item to a tooltip or to
 * the upgrade or mix selection and then redraws without moving the scroll position. Most other
 * methods return early, or return null, while no popup exists, so Show must run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CpUI_InvenItemPopUp : MonoBehaviour
{
    /// <summary>
    /// Weapon to Ring are the four equipment tabs used in the Default state. FireSS to EarthSS
    /// filter soul stones by subtype 0 to 4 in the SoulStoneMix state, where Weapon means every
    /// soul stone. CNT only counts the values.
    /// </summary>
    public enum eTab
    {
        Weapon,
        Armor,
        Necklace,
        Ring,
        FireSS,
        WaterSS,
        TreeSS,
        IronSS,
        EarthSS,
        CNT,
    }

    /// <summary>
    /// Chooses both the filter in UpdateUI_ItemList and the click action in ProcClickItemSlot;
    /// ItemUpgrade and MedalUpgrade share the same frame layout.
    /// </summary>
    public enum eUIState
    {
        Default,
        ItemUpgrade,
        MedalUpgrade,
        SoulStoneMix,
        CNT,
    }

    /// <summary>
    /// Static, so the last state and tab outlive Close and are still set when the popup is shown
    /// again.
    /// </summary>
    public static eUIState m_eUIState = eUIState.Default;
    public static eTab m_eTab = eTab.Weapon;

    public GameObject m_goMoveRoot;
    public CpUIList m_CpUIList_Item;
    /// <summary>
    /// Recycled slot widgets, indexed by the list index the list widget passes to
    /// UpdateUI_Slot_Item; a list index of 40 or more is rejected there.
    /// </summary>
    public CpUI_ItemSlot[] m_aItem = new CpUI_ItemSlot[40];
    /// <summary>
    /// Indexed in eTab order, Weapon through Ring; the soul stone tabs have no entry here.
    /// </summary>
    public UISprite[] m_aTabBg = new UISprite[4];
    public UILabel[] m_aTabLabel = new UILabel[4];

    public GameObject m_goTab;
    public GameObject m_goSoulScrollTab;
    public UILabel m_ulSoulScroll;

    public UISprite m_usFrameBG;
    public UISprite m_usTitleBG;

    /// <summary>
    /// The only live popup; null means it is closed, and every static entry point checks this
    /// first.
    /// </summary>
    static CpUI_InvenItemPopUp m_This = null;

    /// <summary>
    /// Filtered items for the current state and tab, rebuilt by UpdateUI_ItemList and indexed by
    /// the list's data index.
    /// </summary>
    public static List<CItem> m_aInvenItem = new List<CItem>();
    /// <summary>
    /// Number of slots the list draws. It can exceed m_aInvenItem.Count, and the extra slots are
    /// drawn as empty frames.
    /// </summary>
    public static int m_nInvenSlotCnt = 0;
    /// <summary>
    /// Decides the popup's horizontal placement and whether class masking applies in
    /// UpdateUI_Slot_Item.
    /// </summary>
    public static eTTSide m_eSide = eTTSide.Right;

    /// <summary>
    /// Builds the popup only when none exists. Placement and the list callback are therefore set up
    /// once, and a later call with a different side does not move an open popup. Every call
    /// refreshes the contents, checks the equip tutorial and sorts the inventory.
    /// </summary>
    public static CpUI_InvenItemPopUp Show( eUIState state = eUIState.Default, eTab tab = eTab.Weapon, eTTSide side = eTTSide.Right )
    {
        if ( m_This == null ) {
            GameObject objPopUp = (GameObject)ResourceMgr.Instantiate( "UI", "Inven_Item_PopUp", eLoadType.AssetBundle );
            m_This = objPopUp.GetComponent< CpUI_InvenItemPopUp >();
            // When the prefab lacks this component, null is returned and m_This stays null, so the
            // next Show tries to build it again.
            if ( m_This == null ) {
                CpDebug.Log( "UnitProfile is Nothing. " + "Prefabs/UI/Inven_Item_PopUp" );
                return null;
            }

            // Attached under the shared clipping root and pushed back to z -20, with unit scale so
            // the prefab keeps its authored size.
            objPopUp.transform.parent = UIMgr.UIClipping.transform;
            objPopUp.transform.localPosition = new Vector3( 0, 0, -20 );
            objPopUp.transform.localScale = Vector3.one;

            // Only the x axis follows the resolution rate; the clipping panel is resized
            // separately by UIMgr.
            Transform trScale = objPopUp.transform.FindChild( "move_root/scale" );
            if ( trScale != null ) {
                trScale.localScale = new Vector3( UIMgr.fResRate, 1, 1 );
            }
            trScale = objPopUp.transform.FindChild( "move_root/panel_clipping" );
            UIMgr.AdjustUISize_Clipping( trScale, UIMgr.fResRate );

            // Must be wired before UpdateUI below, because UpdateUI_ItemList makes the list redraw
            // through this callback.
            m_This.m_CpUIList_Item.onUpdateList = m_This.UpdateUI_Slot_Item;
            m_eSide = side;
            switch ( m_eSide ) {
            case eTTSide.Left:
                {
                    // The left offset grows with resolution; for example, a fResRate of 1.5 puts
                    // the root at x = -930.
                    m_This.m_goMoveRoot.transform.localPosition = new Vector3( -( 620 * UIMgr.fResRate ), 0, 0 );
                }
                break;
            case eTTSide.Right:
                {
                    m_This.m_goMoveRoot.transform.localPosition = new Vector3( 0, 0, 0 );
                }
                break;
            }
        }

        // The list is filtered before the sort settings are changed and the sort runs. The
        // tutorial override below stays in InvenSort's static fields after this popup closes.
        UpdateUI( state, tab );
        CheckTutorial();
        if ( Tutorial.IsTutorialIng( eTutorial_1.Item_Make_1 ) ) {
            InvenSort.m_Sort_Item = eSortItem.Date;
            InvenSort.m_Sort_Item_HighLow = eHighLow.High;
        }
        InvenSort.Sort( eInven.eItem );

        return m_This;
    }

    /// <summary>
    /// Moves an open popup's root the same way Show does. m_eSide is not updated here, so tooltip
    /// side and masking still follow the side given at creation.
    /// </summary>
    public static void ChangePos( eTTSide side )
    {
        if ( m_This == null ) {
            return;
        }
        switch ( side ) {
        case eTTSide.Left:
            {
                m_This.m_goMoveRoot.transform.localPosition = new Vector3( -( 620 * UIMgr.fResRate ), 0, 0 );
            }
            break;
        case eTTSide.Right:
            {
                m_This.m_goMoveRoot.transform.localPosition = new Vector3( 0, 0, 0 );
            }
            break;
        }
        
    }

    /// <summary>
    /// Destroys the popup object and clears the reference. The static state, tab and filtered list
    /// are kept.
    /// </summary>
    public static void Close()
    {
        if ( m_This == null ) {
            return;
        }
        Destroy( m_This.gameObject );
        m_This = null;
    }

    public static bool IsShow()
    {
        if ( m_This == null ) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs on every Show. It starts equip tutorial step 3 only while steps 0 to 2 are done and
    /// step 3 is not.
    /// </summary>
    static void CheckTutorial()
    {
        if ( ( Tutorial.CheckTutorial( eTutorial_0.Equip_Item_3 ) == false ) && // 무기 3번 튜토리얼 아직 본 적 없음
             ( Tutorial.CheckTutorial( eTutorial_0.Equip_Item_0 ) == true ) && // 무기 0번 튜토리얼 봤음
             ( Tutorial.CheckTutorial( eTutorial_0.Equip_Item_1 ) == true ) && // 무기 1번 튜토리얼 봤음
             ( Tutorial.CheckTutorial( eTutorial_0.Equip_Item_2 ) == true ) ) { // 무기 2번 튜토리얼 봤음
            Tutorial.StartTutorial( eTutorial_0.Equip_Item_3 );
        }
    }

    /// <summary>
    /// Stores the state and tab first, because the list filter and the tab visuals both read those
    /// static fields. UpdateKW reads m_This without a check and depends on the early return here.
    /// </summary>
    public static void UpdateUI( eUIState state, eTab tab )
    {
        if ( m_This == null ) {
            return;
        }
        m_eUIState = state;
        m_eTab = tab;

        UpdateUI_ItemList();
        UpdateUI_TabImg();
        UpdateKW();
    }

    /// <summary>
    /// Sets the four tab labels in eTab order and the soul scroll label from localized keys. It
    /// needs a live popup.
    /// </summary>
    public static void UpdateKW()
    {
        Utility.SetTextWithFont( m_This.m_aTabLabel[ 0 ], KW.Get( "STR_WEAPON" ) );
        Utility.SetTextWithFont( m_This.m_aTabLabel[ 1 ], KW.Get( "STR_ARMOR" ) );
        Utility.SetTextWithFont( m_This.m_aTabLabel[ 2 ], KW.Get( "STR_NECKLACE" ) );
        Utility.SetTextWithFont( m_This.m_aTabLabel[ 3 ], KW.Get( "STR_RING" ) );
        Utility.SetTextWithFont( m_This.m_ulSoulScroll, KW.Get( "STR_SOUL_STONE_00" ) );
    }

    /// <summary>
    /// Default shows the four equipment tabs with the selected one highlighted. The two upgrade
    /// states hide all tabs and swap the frame background for the title background. SoulStoneMix
    /// shows the soul scroll tab instead of the equipment tabs.
    /// </summary>
    public static void UpdateUI_TabImg()
    {
        if ( m_This == null ) {
            return;
        }

        switch ( m_eUIState ) {
        case eUIState.Default:
            {
                m_This.m_goTab.SetActive( true );
                m_This.m_goSoulScrollTab.SetActive( false );

                m_This.m_usFrameBG.gameObject.SetActive( true );
                m_This.m_usTitleBG.gameObject.SetActive( false );

                // Only Weapon to Ring are handled, so a soul stone tab in the Default state leaves
                // the tab sprites and colours as they were.
                switch ( m_eTab ) {
                case eTab.Weapon:
                    {
                        m_This.m_aTabBg[ 0 ].spriteName = "Btn_RN_Tab01_Enable";
                        m_This.m_aTabBg[ 1 ].spriteName = "Btn_RN_Tab01_Disable";
                        m_This.m_aTabBg[ 2 ].spriteName = "Btn_RN_Tab01_Disable";
                        m_This.m_aTabBg[ 3 ].spriteName = "Btn_RN_Tab01_Disable";
                        // Every tab's height is forced to 59 while its x and z scale are kept, so
                        // selected and unselected tabs stay the same height.
                        m_This.m_aTabBg[ 0 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 0 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 0 ].transform.localScale.z );
                        m_This.m_aTabBg[ 1 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 1 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 1 ].transform.localScale.z );
                        m_This.m_aTabBg[ 2 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 2 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 2 ].transform.localScale.z );
                        m_This.m_aTabBg[ 3 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 3 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 3 ].transform.localScale.z );
                        // The selected tab's label is gold (1, 0.72, 0) and the others are grey
                        // (0.45, 0.48, 0.52).
                        m_This.m_aTabLabel[ 0 ].color = new Color( 1.0f, 0.72f, 0.0f );
                        m_This.m_aTabLabel[ 1 ].color = new Color( 0.45f, 0.48f, 0.52f );
                        m_This.m_aTabLabel[ 2 ].color = new Color( 0.45f, 0.48f, 0.52f );
                        m_This.m_aTabLabel[ 3 ].color = new Color( 0.45f, 0.48f, 0.52f );
                    }
                    break;
                case eTab.Armor:
                    {
                        m_This.m_aTabBg[ 0 ].spriteName = "Btn_RN_Tab01_Disable";
                        m_This.m_aTabBg[ 1 ].spriteName = "Btn_RN_Tab01_Enable";
                        m_This.m_aTabBg[ 2 ].spriteName = "Btn_RN_Tab01_Disable";
                        m_This.m_aTabBg[ 3 ].spriteName = "Btn_RN_Tab01_Disable";
                        m_This.m_aTabBg[ 0 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 0 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 0 ].transform.localScale.z );
                        m_This.m_aTabBg[ 1 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 1 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 1 ].transform.localScale.z );
                        m_This.m_aTabBg[ 2 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 2 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 2 ].transform.localScale.z );
                        m_This.m_aTabBg[ 3 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 3 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 3 ].transform.localScale.z );
                        m_This.m_aTabLabel[ 0 ].color = new Color( 0.45f, 0.48f, 0.52f );
                        m_This.m_aTabLabel[ 1 ].color = new Color( 1.0f, 0.72f, 0.0f );
                        m_This.m_aTabLabel[ 2 ].color = new Color( 0.45f, 0.48f, 0.52f );
                        m_This.m_aTabLabel[ 3 ].color = new Color( 0.45f, 0.48f, 0.52f );
                    }
                    break;
                case eTab.Necklace:
                    {
                        m_This.m_aTabBg[ 0 ].spriteName = "Btn_RN_Tab01_Disable";
                        m_This.m_aTabBg[ 1 ].spriteName = "Btn_RN_Tab01_Disable";
                        m_This.m_aTabBg[ 2 ].spriteName = "Btn_RN_Tab01_Enable";
                        m_This.m_aTabBg[ 3 ].spriteName = "Btn_RN_Tab01_Disable";
                        m_This.m_aTabBg[ 0 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 0 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 0 ].transform.localScale.z );
                        m_This.m_aTabBg[ 1 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 1 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 1 ].transform.localScale.z );
                        m_This.m_aTabBg[ 2 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 2 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 2 ].transform.localScale.z );
                        m_This.m_aTabBg[ 3 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 3 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 3 ].transform.localScale.z );
                        m_This.m_aTabLabel[ 0 ].color = new Color( 0.45f, 0.48f, 0.52f );
                        m_This.m_aTabLabel[ 1 ].color = new Color( 0.45f, 0.48f, 0.52f );
                        m_This.m_aTabLabel[ 2 ].color = new Color( 1.0f, 0.72f, 0.0f );
                        m_This.m_aTabLabel[ 3 ].color = new Color( 0.45f, 0.48f, 0.52f );
                    }
                    break;
                case eTab.Ring:
                    {
                        m_This.m_aTabBg[ 0 ].spriteName = "Btn_RN_Tab01_Disable";
                        m_This.m_aTabBg[ 1 ].spriteName = "Btn_RN_Tab01_Disable";
                        m_This.m_aTabBg[ 2 ].spriteName = "Btn_RN_Tab01_Disable";
                        m_This.m_aTabBg[ 3 ].spriteName = "Btn_RN_Tab01_Enable";
                        m_This.m_aTabBg[ 0 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 0 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 0 ].transform.localScale.z );
                        m_This.m_aTabBg[ 1 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 1 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 1 ].transform.localScale.z );
                        m_This.m_aTabBg[ 2 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 2 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 2 ].transform.localScale.z );
                        m_This.m_aTabBg[ 3 ].transform.localScale = new Vector3( m_This.m_aTabBg[ 3 ].transform.localScale.x, 59f, m_This.m_aTabBg[ 3 ].transform.localScale.z );
                        m_This.m_aTabLabel[ 0 ].color = new Color( 0.45f, 0.48f, 0.52f );
                        m_This.m_aTabLabel[ 1 ].color = new Color( 0.45f, 0.48f, 0.52f );
                        m_This.m_aTabLabel[ 2 ].color = new Color( 0.45f, 0.48f, 0.52f );
                        m_This.m_aTabLabel[ 3 ].color = new Color( 1.0f, 0.72f, 0.0f );
                    }
                    break;
                }
            }
            break;
        case eUIState.ItemUpgrade:
        case eUIState.MedalUpgrade:
            {
                m_This.m_goTab.SetActive( false );
                m_This.m_goSoulScrollTab.SetActive( false );

                m_This.m_usFrameBG.gameObject.SetActive( false );
                m_This.m_usTitleBG.gameObject.SetActive( true );
            }
            break;
        case eUIState.SoulStoneMix:
            {
                m_This.m_goTab.SetActive( false );
                m_This.m_goSoulScrollTab.SetActive( true );

                m_This.m_usFrameBG.gameObject.SetActive( true );
                m_This.m_usTitleBG.gameObject.SetActive( false );
            }
            break;
        }
    }

    /// <summary>
    /// Clears and refills m_aInvenItem from the user's collections in their stored order, and sets
    /// the slot count. Pass false for bResetPos after a selection, to redraw in place without
    /// resetting the list's item count or scroll position.
    /// </summary>
    public static void UpdateUI_ItemList( bool bResetPos = true )
    {
        if ( m_This == null ) {
            return;
        }

        m_nInvenSlotCnt = 0;
        m_aInvenItem.Clear();
        switch ( m_eUIState ) {
        case eUIState.Default:
            {
                // The slot count is the user's item capacity, not the filtered count. For example,
                // a capacity of 30 with 12 weapons draws 12 filled slots and 18 empty frames.
                m_nInvenSlotCnt = User.data.byItemSlotCnt;
                switch ( m_eTab ) {
                case eTab.Weapon:
                    {
                        // Each tab loop keeps only valid items whose table type matches the tab.
                        for ( int i = 0; i < User.Item.Count; ++i ) {
                            if ( false == User.Item[ i ].IsValid() ) {
                                continue;
                            }
                            if ( User.Item[ i ].m_Tbl.itemType != eItemType.Weapon ) {
                                continue;
                            }
                            m_aInvenItem.Add( User.Item[ i ] );
                        }
                    }
                    break;
                case eTab.Armor:
                    {
                        for ( int i = 0; i < User.Item.Count; ++i ) {
                            if ( false == User.Item[ i ].IsValid() ) {
                                continue;
                            }
                            if ( User.Item[ i ].m_Tbl.itemType != eItemType.Armor ) {
                                continue;
                            }
                            m_aInvenItem.Add( User.Item[ i ] );
                        }
                    }
                    break;
                case eTab.Necklace:
                    {
                        for ( int i = 0; i < User.Item.Count; ++i ) {
                            if ( false == User.Item[ i ].IsValid() ) {
                                continue;
                            }
                            if ( User.Item[ i ].m_Tbl.itemType != eItemType.Necklace ) {
                                continue;
                            }
                            m_aInvenItem.Add( User.Item[ i ] );
                        }
                    }
                    break;
                case eTab.Ring:
                    {
                        for ( int i = 0; i < User.Item.Count; ++i ) {
                            if ( false == User.Item[ i ].IsValid() ) {
                                continue;
                            }
                            if ( User.Item[ i ].m_Tbl.itemType != eItemType.Ring ) {
                                continue;
                            }
                            m_aInvenItem.Add( User.Item[ i ] );
                        }
                    }
                    break;
                }
            }
            break;
        case eUIState.ItemUpgrade:
            {
                m_nInvenSlotCnt = User.data.byItemSlotCnt;
                for ( int i = 0; i < User.Item.Count; ++i ) {
                    if ( false == User.Item[ i ].IsValid() ) {
                        continue;
                    }
                    // Keeps gear and upgrade stones. An item already chosen in ItemUpgrade is
                    // hidden once its count drops below 1: a chosen stone with nCount 2 stays
                    // listed, and one with nCount 0 is dropped.
                    if ( (
                          ( User.Item[ i ].m_Tbl.itemType != eItemType.Weapon ) &&
                          ( User.Item[ i ].m_Tbl.itemType != eItemType.Armor ) &&
                          ( User.Item[ i ].m_Tbl.itemType != eItemType.Necklace ) &&
                          ( User.Item[ i ].m_Tbl.itemType != eItemType.Ring ) &&
                          ( User.Item[ i ].m_Tbl.itemType != eItemType.UpgradeStone ) ) ||
                          ( ( ItemUpgrade.IsInSelectedItems( User.Item[ i ].m_Data.Serial ) ) &&
                          ( User.Item[ i ].m_Data.nCount < 1 ) ) ) {
                        continue;
                    }
                    m_aInvenItem.Add( User.Item[ i ] );
                }
            }
            break;
        case eUIState.MedalUpgrade:
            {
                // The slot count is the full medal count, including skipped entries. With 10
                // medals and 3 of them invalid or used up, 7 filled slots and 3 empty frames are
                // drawn.
                m_nInvenSlotCnt = User.Medal.Count;
                for ( int i = 0; i < User.Medal.Count; ++i ) {
                    if (  ( false == User.Medal[ i ].IsValid() ) ||
                          ( ( MedalUpgrade.IsInSelectedItems( User.Medal[ i ].m_Data.Serial ) ) &&
                          ( User.Medal[ i ].m_Data.nCount < 1 ) ) ) {
                        continue;
                    }
                    m_aInvenItem.Add( User.Medal[ i ] );
                }
            }
            break;
        case eUIState.SoulStoneMix:
            {
                m_nInvenSlotCnt = User.data.bySoulStoneSlotCnt;
                // On the Weapon tab, every valid soul stone is listed except those already chosen
                // for the mix, whatever their count, and the list is then ordered by grade, high
                // first.
                if ( m_eTab == eTab.Weapon ) {
                    for ( int i = 0; i < User.SoulStone.Count; ++i ) {
                        if ( ( false == User.SoulStone[ i ].IsValid() ) ||
                             ( SoulStoneMix.IsInSelectedSoulStones( User.SoulStone[ i ].m_Data.Serial ) ) ) {
                            continue;
                        }
                        m_aInvenItem.Add( User.SoulStone[ i ] );
                    }
                    m_aInvenItem.Sort( InvenSort.Sort_Item_Grade_High );
                }
                else {
                    // Tabs other than the five element tabs keep 5, so only stones whose nSubType
                    // is 5 pass the filter.
                    int nMatch = 5;
                    switch ( m_eTab ) 
                    {
                        case eTab.FireSS: nMatch = 0; break;
                        case eTab.WaterSS: nMatch = 1; break;
                        case eTab.TreeSS: nMatch = 2; break;
                        case eTab.IronSS: nMatch = 3; break;
                        case eTab.EarthSS: nMatch = 4; break;
                    }
                    
                    for ( int i = 0; i < User.SoulStone.Count; ++i ) {
                        if ( false == User.SoulStone[ i ].IsValid() ) {
                            continue;
                        }
                        // Unlike the Weapon branch, a chosen stone stays listed while its count is
                        // at least 1, and the stone must also match the tab's subtype.
                        if ( ( ( SoulStoneMix.IsInSelectedSoulStones( User.SoulStone[ i ].m_Data.Serial ) ) &&
                             ( User.SoulStone[ i ].m_Data.nCount < 1 ) ) ||
                             ( User.SoulStone[ i ].m_Tbl.nSubType != nMatch ) ) {
                            continue;
                        }
                        m_aInvenItem.Add( User.SoulStone[ i ] );
                    }
                }
            }
            break;
        }

        // The list's item count is updated only here, so with bResetPos false the previous slot
        // count stays in the widget.
        if ( bResetPos ) {
            m_This.m_CpUIList_Item.m_nItemCnt = m_nInvenSlotCnt;
            m_This.m_CpUIList_Item.Reposition();
        }
        m_This.m_CpUIList_Item.UpdateListAll();
    }

    /// <summary>
    /// Called by the list widget for each visible slot. nListIdx picks the widget and nDataIdx
    /// picks the entry in m_aInvenItem.
    /// </summary>
    public void UpdateUI_Slot_Item( int nListIdx, int nDataIdx )
    {
        // An index outside the 40 widgets is logged and ignored.
        if ( ( nListIdx < 0 ) ||
             ( nListIdx >= m_aItem.Length ) ) {
            CpDebug.Log( nListIdx );
            return;
        }

        // A data index at or beyond the slot count hides the whole widget.
        if ( ( nDataIdx < 0 ) || 
             ( nDataIdx >= m_nInvenSlotCnt ) ) {
            m_aItem[ nListIdx ].gameObject.SetActive( false );
            return;
        }

        m_aItem[ nListIdx ].gameObject.SetActive( true );
        // Inside the capacity but past the filtered items, the slot is drawn as an empty frame
        // with every overlay hidden.
        if ( ( nDataIdx >= m_aInvenItem.Count ) ||
             ( m_aInvenItem[ nDataIdx ].IsValid() == false ) ) {
            m_aItem[ nListIdx ].m_Icon.gameObject.SetActive( false );
            m_aItem[ nListIdx ].m_Select.gameObject.SetActive( false );
            m_aItem[ nListIdx ].m_Count.gameObject.SetActive( false );
            m_aItem[ nListIdx ].m_Grade.gameObject.SetActive( false );
            m_aItem[ nListIdx ].m_Mask.gameObject.SetActive( false );
            m_aItem[ nListIdx ].m_Upgrade.gameObject.SetActive( false );
            m_aItem[ nListIdx ].m_goNewObj.SetActive( false );
            m_aItem[ nListIdx ].m_Bg.spriteName = "Frame_RN_ItemEmpty";
            return;
        }

        m_aItem[ nListIdx ].m_Bg.spriteName = "Frame_RN_Item";
        m_aItem[ nListIdx ].m_Icon.gameObject.SetActive( true );
        m_aItem[ nListIdx ].m_Count.gameObject.SetActive( true );
        m_aItem[ nListIdx ].m_Grade.gameObject.SetActive( true );
        m_aItem[ nListIdx ].m_Upgrade.gameObject.SetActive( true );
        m_aItem[ nListIdx ].m_Select.gameObject.SetActive( false );
        // The mask checks below read the slot's m_Tbl after UpdateData has loaded this item.
        m_aItem[ nListIdx ].UpdateData( m_aInvenItem[ nDataIdx ] );
        // Class masking applies only while a unit tooltip is open and the popup sits on the right
        // side.
        if ( ( TooltipUnit.m_Unit != null ) && ( m_eSide == eTTSide.Right ) ) {
            m_aItem[ nListIdx ].m_Mask.gameObject.SetActive( false );

            eClassType eMyClass = TooltipUnit.m_Unit.getClassType();
            // Gear is left unmasked when the hero's class is outside the Defencer..CNT range, when
            // the item has no equip class (negative), or when the classes match; anything else is
            // greyed out.
            if ( ( eMyClass < eClassType.Defencer ) || ( eMyClass >= eClassType.CNT ) ||
                 ( m_aItem[ nListIdx ].m_Tbl.eEquipType < 0 ) || ( eMyClass == m_aItem[ nListIdx ].m_Tbl.eEquipType ) ) {
                m_aItem[ nListIdx ].m_Mask.gameObject.SetActive( false );
            }
            else {
                m_aItem[ nListIdx ].m_Mask.gameObject.SetActive( true );
                // The mask is pushed to z -10 so it draws in front of the slot's other parts.
                m_aItem[ nListIdx ].m_Mask.gameObject.transform.localPosition = new Vector3( m_aItem[ nListIdx ].m_Mask.gameObject.transform.localPosition.x, m_aItem[ nListIdx ].m_Mask.gameObject.transform.localPosition.y, -10 );
            }
        }
        else if ( ( m_eUIState == eUIState.SoulStoneMix ) && ( SoulStoneMix.m_aTempSoulStone[ 0 ] != null ) && ( SoulStoneMix.m_aTempSoulStone[ 0 ].m_Tbl != null ) ) {
            // While the first mix slot holds a stone, any stone with a different table entry is
            // masked. The comparison is by reference, not by code.
            if ( SoulStoneMix.m_aTempSoulStone[ 0 ].m_Tbl != m_aItem[ nListIdx ].m_Tbl ) {
                m_aItem[ nListIdx ].m_Mask.gameObject.SetActive( true );
                m_aItem[ nListIdx ].m_Mask.gameObject.transform.localPosition = new Vector3( m_aItem[ nListIdx ].m_Mask.gameObject.transform.localPosition.x, m_aItem[ nListIdx ].m_Mask.gameObject.transform.localPosition.y, -10 );
            }
            else {
                m_aItem[ nListIdx ].m_Mask.gameObject.SetActive( false );
            }
        }
        else {
            m_aItem[ nListIdx ].m_Mask.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Converts a widget index to a data index. Clicks on empty frames, out-of-range indexes and
    /// invalid items are ignored.
    /// </summary>
    public static void ProcClickItemSlot( int nUIIdx )
    {
        if ( m_This == null ) {
            return;
        }

        int nDataIdx = m_This.m_CpUIList_Item.GetDataIdx( nUIIdx );
        if ( ( nDataIdx < 0 ) ||
             ( nDataIdx >= m_aInvenItem.Count ) ) {
            return;
        }
        if ( m_aInvenItem[ nDataIdx ].IsValid() == false ) {
            return;
        }
        // While upgrade tutorial steps 0 to 3 are done and step 4 is not, clicking any item whose
        // code differs from the one named here triggers the tutorial exception for step 0, and the
        // click goes no further.
        if ( ( Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_4 ) == false ) && // 업그레이드 4번 튜토리얼 아직 본 적 없음
             ( Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_0 ) == true ) && // 업그레이드 0번 튜토리얼 봤음
             ( Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_1 ) == true ) && // 업그레이드 1번 튜토리얼 봤음
             ( Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_2 ) == true ) && // 업그레이드 2번 튜토리얼 봤음
             ( Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_3 ) == true ) && // 업그레이드 3번 튜토리얼 봤음
             (m_aInvenItem[ nDataIdx ].m_Tbl.code != "ArmoS0005") ) { // 업그레이드 2번 튜토리얼 아이템 외 아이템에 대하여
            Tutorial.Tutorial_Exception( eTutorial_1.Upgrade_Item_0 );
            return;
        }

        switch ( m_eUIState ) {
        case eUIState.Default:
            {
                // Browsing mode opens the equip tooltip on the popup's own side.
                TooltipItem.Show( m_aInvenItem[ nDataIdx ], TooltipItem.eUIState.Equip, m_eSide );
            }
            break;
        case eUIState.ItemUpgrade:
            {
                // If ItemUpgrade's first selection entry is 0, an upgrade stone cannot be picked;
                // a one-button message is shown and no selection is made.
                if ( ( ItemUpgrade.m_aItem[ 0 ] == 0 ) && 
                     ( m_aInvenItem[ nDataIdx ].m_Tbl.itemType == eItemType.UpgradeStone ) ) {
                    MsgBox.Open( eMsgBoxType.OneButton, KW.Get( "STR_ITUPGRADE_22_00" ), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
                    return;
                }
                ItemUpgrade.ProcSelectItemInInvenItemPopUp( m_aInvenItem[ nDataIdx ] );
                // Redraws in place. Items whose count fell below 1 after selection drop out, but
                // the slot count and scroll stay the same.
                UpdateUI_ItemList( false );

                if ( ( Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_4 ) == false ) && // 업그레이드 4번 튜토리얼 아직 본 적 없음
                     ( Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_0 ) == true ) && // 업그레이드 0번 튜토리얼 봤음
                     ( Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_1 ) == true ) && // 업그레이드 1번 튜토리얼 봤음
                     ( Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_2 ) == true ) && // 업그레이드 2번 튜토리얼 봤음
                     ( Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_3 ) == true ) ) { // 업그레이드 3번 튜토리얼 봤음
                    // After the selection, the same tutorial condition as the click gate starts
                    // step 4.
                    Tutorial.StartTutorial( eTutorial_1.Upgrade_Item_4 );
                }
            }
            break;
        case eUIState.MedalUpgrade:
            {
                MedalUpgrade.ProcSelectItemInInvenItemPopUp( m_aInvenItem[ nDataIdx ] );
                UpdateUI_ItemList( false );
            }
            break;
        case eUIState.SoulStoneMix:
            {
                // The tooltip opens, always on the right, only while the mix window is closed. The
                // selection below runs in both cases.
                if ( SoulStoneMix.IsShow() == false ) {
                    TooltipItem.Show( m_aInvenItem[ nDataIdx ], TooltipItem.eUIState.Default, eTTSide.Right );
                }

                SoulStoneMix.ProcSelectSoulStoneInInvenItemPopUp( m_aInvenItem[ nDataIdx ] );
                UpdateUI_ItemList( false );
            }
            break;
        }
    }

    /// <summary>
    /// Resolves a widget index the same way a click does. It returns null when no popup exists, the
    /// index is out of range or the item is invalid.
    /// </summary>
    public static CItem GetItemByUIIdx( int nUIIdx )
    {
        if ( m_This == null ) {
            return null;
        }

        int nDataIdx = m_This.m_CpUIList_Item.GetDataIdx( nUIIdx );
        if ( ( nDataIdx < 0 ) ||
             ( nDataIdx >= m_aInvenItem.Count ) ) {
            return null;
        }
        if ( m_aInvenItem[ nDataIdx ].IsValid() == false ) {
            return null;
        }
        return m_aInvenItem[ nDataIdx ];
    }
}
