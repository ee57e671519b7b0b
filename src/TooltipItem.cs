/*
 * Shows an item or card tooltip that can be open on up to two sides at once, and sends the sell,
 * use, equip, card-slot and crafting requests started from its buttons. The static Show overloads
 * check their input, store the item or card in per-side static slots (m_aTempItem, m_aTempCard,
 * m_aTempItemTbl, m_aTTType), create the prefab instance for that side on first use, and then run
 * the layout passes, which read only those slots through m_eSide. Init must be called before any
 * Show, because Show calls Copy on the scratch objects that Init allocates. The layout passes
 * stack sections downward by passing a running y offset (rHeight) from one pass to the next, so
 * their call order is the order on screen. The static Recv handlers apply server replies to User
 * data, recompute the stats of the unit wearing the item, and refresh any open tooltip whose item
 * serial matches.
 */
using UnityEngine;
using System.Text;
using NETWORK.Protocol;
using NETWORK;

/// <summary>
/// Each side has at most one instance. It is a clone of the Tooltip_Item prefab, created in Show
/// and destroyed in Close, so its serialized fields come from that prefab.
/// </summary>
public class TooltipItem : MonoBehaviour
{

    /// <summary>
    /// Records the context the tooltip was opened from. It is stored in m_eMenu and read by
    /// _UpdateUI_BottomType, _UpdateUI_BottomMenu and _UpdateUI. The compare arrows are drawn only
    /// when slot 0's tooltip is in UnitEquip.
    /// </summary>
    public enum eUIState : int
    {
        Default,
        Equip,
        UnitEquip,
        UnitEvolution_Material,
        Store,
        UserProfile,        // 프로필 보기
        Book,              // 도감에서 아이템, 카드 펼쳐보기
        SoulScroll,         // 영혼의 서
        CNT,
    }

    /// <summary>
    /// Indexes m_Desc and the arrays sized by CNT. Default holds the base stat and item options,
    /// Upgrade the upgrade bonuses, Card the options of cards in the item's card slots, and SetItem
    /// the set bonuses.
    /// </summary>
    public enum eDescType : int
    {
        Default,
        Upgrade,
        Card,
        SetItem,

        CNT,
    }

    /// <summary>
    /// Indexes m_goMenu and m_ulMenu, so each value must match the position of its button object
    /// and caption label in those arrays.
    /// </summary>
    public enum eBtn : int
    {
        Sell,
        Dismantle,
        Upgrade,
        Equip,
        Unequip,
        Explore,
        Store,
        Use,
        MakePiece,
        ResetOption,
        CNT
    }

    /// <summary>
    /// Set by Set_ShowType from the item type and UI state. _UpdateUI_BottomType and
    /// _UpdateUI_UIType read it.
    /// </summary>
    public enum eLayerType : int
    {
        Default,
        MakeItem,
        Store,
        CNT
    }

    /// <summary>
    /// One tooltip section: a header label with its value label, a second header used by the card
    /// layouts, an arrow for the base stat, a separator line, a container object toggled per
    /// section, and up to four rows, each with an option name, a value and a compare arrow. The row
    /// arrays are parallel: index i of m_ulRand, m_ulRand_val and m_usArrow belong to the same row.
    /// </summary>
    [System.Serializable]
    public class S_Descript
    {
        // A - ulOption
        public UILabel   m_ulOption;
        public UILabel   m_ulOptionEtc;
        public UILabel   m_ulOption_val;
        /// <summary>
        /// Compare arrow for row 0, the base stat. _UpdateUI_CompareArrow sets its sprite and moves
        /// it to the y of value row 0.
        /// </summary>
        public UISprite  m_usBaseArrow;
        public UISprite  m_usLine;

        /// <summary>
        /// _UpdateUI_Tooltip hides this change group in every section on each refresh.
        /// </summary>
        public GameObject m_goChange;
        public UISprite   m_usChange;
        public UILabel    m_ulChange;
        public UILabel    m_ulChangeCount;

        // Obj
        public GameObject m_goObj;

        // B - ulRands
        public UILabel[]  m_ulRand = new UILabel[4];
        /// <summary>
        /// Value labels. When the matching name wraps to two lines, the layout passes place the
        /// value 15 units lower than the name, or 10 in the Book layout.
        /// </summary>
        public UILabel[]  m_ulRand_val = new UILabel[4];

        /// <summary>
        /// Compare arrows. Arrow k is aligned with value row k + 1 because row 0 carries the base
        /// stat and has its own arrow.
        /// </summary>
        public UISprite[] m_usArrow = new UISprite[4];
    }

    /// <summary>
    /// Scratch units used only by _UpdateUI_CompareArrow. Each is given one slot's item so that
    /// their computed effects can be subtracted.
    /// </summary>
    public static CUnitInfo[] m_aUnit = new CUnitInfo[2];
    /// <summary>
    /// The live tooltip for each side, or null when that side is closed. IsShow tests this array
    /// and Close clears it.
    /// </summary>
    private static TooltipItem[] m_aThis = new TooltipItem[2] { null, null };
    /// <summary>
    /// Whether each side shows an item or a card. The option passes, the Use handler and the
    /// compare check branch on it.
    /// </summary>
    private static eTTType[]      m_aTTType = new eTTType[2];
    /// <summary>
    /// Per-side item objects. Show fills them with Copy instead of storing the caller's reference,
    /// and the Recv handlers call Copy again when a matching item changes.
    /// </summary>
    private static CItem[]        m_aTempItem = new CItem[2];
    /// <summary>
    /// Per-side card objects, filled by the card overload of Show in the same way.
    /// </summary>
    private static CCard[]        m_aTempCard = new CCard[2];
    /// <summary>
    /// Per-side table row of what is shown, taken from the item's or card's m_Tbl. Every type
    /// switch in the layout reads the item type from here, not from the item or card object.
    /// </summary>
    private static CItemData[]    m_aTempItemTbl = new CItemData[2];

    /// <summary>
    /// The static slot index this instance reads. Show sets it before any layout pass runs.
    /// </summary>
    [HideInInspector]
    public eTTSide m_eSide;

    /// <summary>
    /// Read-only handles to the per-side arrays. They return the live arrays, so writing through
    /// them changes tooltip state.
    /// </summary>
    public static eTTType[]      aTTType { get { return m_aTTType; } }
    public static CItem[]       aItem { get { return m_aTempItem; } }
    public static CCard[]       aCard { get { return m_aTempCard; } }
    public static CItemData[]    aItemTbl { get { return m_aTempItemTbl; } }

    /// <summary>
    /// Allocates the scratch item, card and unit objects for both slots. It must run before the
    /// first Show, because the Show overloads call Copy on these objects and would hit null
    /// otherwise. Calling it again replaces them with fresh objects.
    /// </summary>
    public static void Init()
    {
        for ( int i = 0; i < 2; ++i )
            m_aTempItem[i] = new CItem();

        for ( int i = 0; i < 2; ++i )
            m_aTempCard[i] = new CCard();

        for ( int i = 0; i < 2; ++i )
            m_aUnit[i] = new CUnitInfo();
    }

    /// <summary>
    /// True while a tooltip instance exists on that side. Unlike Show and Close, this method does
    /// not range-check the side, so an out-of-range value throws IndexOutOfRangeException.
    /// </summary>
    public static bool IsShow(eTTSide side = eTTSide.Right)
    {
        if (m_aThis[(int)side] != null)
            return true;

        return false;
    }
    /// <summary>
    /// Entry point for items. Returns null for an out-of-range side or a null or invalid item.
    /// Otherwise it records the item for that side and hands off to Show(state, side), which
    /// creates or reuses the instance.
    /// </summary>
    public static TooltipItem Show(CItem item = null, TooltipItem.eUIState state = TooltipItem.eUIState.Default, eTTSide side = eTTSide.Right)
    {
        if ((int)side < 0 || (int)side >= (int)eTTSide.CNT )
            return null;

        // An invalid item is rejected before any slot is written, so the side's previous contents
        // stay intact.
        if (item == null || !item.IsValid())
        {
            CpDebug.Log("test");
            return null;
        }

        // The type is recorded first because _UpdateUI_Tooltip_ItemOption,
        // _UpdateUI_Tooltip_ItemCardOption and ProcUseItem choose item or card data from it.
        m_aTTType[(int)side] = eTTType.Item;
        // Copy fills this side's own item object, so the caller's object is not kept.
        m_aTempItem[(int)side].Copy(item);
        m_aTempItemTbl[(int)side] = item.m_Tbl;

        return Show(state, side); ;
    }
    /// <summary>
    /// Entry point for cards, with the same checks as the item overload. The card's table row goes
    /// into m_aTempItemTbl, so the layout switches see eItemType from that row.
    /// </summary>
    public static TooltipItem Show(CCard card = null, TooltipItem.eUIState state = TooltipItem.eUIState.Default, eTTSide side = eTTSide.Right)
    {
        if ((int)side < 0 || (int)side >= (int)eTTSide.CNT)
            return null;

        if (card == null || !card.IsValid())
        {
            CpDebug.Log("test");
            return null;
        }

        m_aTTType[(int)side] = eTTType.Card;
        m_aTempCard[(int)side].Copy(card);
        // Only the card slot and the shared table slot are written. This side's m_aTempItem keeps
        // whatever it held before.
        m_aTempItemTbl[(int)side] = card.m_Tbl;

        return Show(state, side);
    }
    /// <summary>
    /// Shared path for both overloads. It creates the side's instance on first use and restores the
    /// saved row positions. It then runs, in order: state setup, clearing the new mark, button
    /// captions, the full layout and the compare arrows. Returns the instance, or null for an
    /// out-of-range side.
    /// </summary>
    public static TooltipItem Show(TooltipItem.eUIState state, eTTSide side)
    {
        if ((int)side < 0 || (int)side >= (int)eTTSide.CNT)
            return null;

        // A side keeps a single instance. Later calls reuse it and only rerun the refresh below.
        if (m_aThis[(int)side] == null )
        {
            // Loaded from the UI asset bundle and parented under the clipping root. Unit scale
            // keeps the prefab at its authored size.
            GameObject go = ResourceMgr.Instantiate("UI", "Tooltip_Item", eLoadType.AssetBundle);
            go.transform.parent = UIMgr.UIClipping.transform;
            go.transform.localScale = Vector3.one;

            // The left tooltip is shifted 627 units left, scaled by the UI resolution rate, so it
            // sits beside the right one. For example, fResRate 1.5 gives an x of -940.5. The left
            // tooltip sits at z -55 and the right one at z -60.
            if ( side == eTTSide.Left )
                go.transform.localPosition = new Vector3(-627f * UIMgr.fResRate, 0f, -55);
            else
            {
                go.transform.localPosition = new Vector3(0f, 0f, -60f);
            }

            UIMgr.AdjustUISize(go);

            m_aThis[(int)side] = go.GetComponent<TooltipItem>();
            m_aThis[(int)side].m_udpDragPanel.RestrictWithinBounds(true);
            // Passing true records the prefab's row positions in the static arrays. This runs only
            // at creation, before any layout pass has moved the rows.
            m_aThis[(int)side].Init_ItemOptionPos(true);
        }

        // Every Show restores those positions. Some passes, such as _UpdateUI_Tooltip_EquipType,
        // place labels relative to their current position and would otherwise drift further on
        // each refresh.
        m_aThis[(int)side].Init_ItemOptionPos(false);

        // m_eSide and m_eMenu must be set before the calls below, which index the static slots by
        // m_eSide and branch on m_eMenu.
        m_aThis[(int)side].m_eSide = side;
        m_aThis[(int)side].m_eMenu = state;

        // Receives this side's stored item. On the card path that slot still holds whatever it
        // held before. The call sets m_eLayerType from the state.
        m_aThis[(int)side].Set_ShowType(m_aTempItem[(int)side], state);

        // Clears the new-item mark for this serial before the tooltip is drawn.
        m_aThis[(int)side].Update_NewAlram();
             
        // Sets every button caption and, for pieces, the piece description text.
        m_aThis[(int)side].UpdateUI_KW();
        m_aThis[(int)side]._UpdateUI();

        // Runs after _UpdateUI because the Book card layout turns m_goNextCard on. While the chat
        // window is open it is forced off.
        if (Chatting.IsShow()) m_aThis[(int)side].m_goNextCard.SetActive(false);

        // Runs last because _UpdateUI_Tooltip hides every arrow and positions the value rows that
        // the arrows align to.
        m_aThis[(int)side]._UpdateUI_CompareArrow();

        // Each time a tooltip is shown, this may start the next equip or upgrade tutorial step.
        CheckTutorial();

        return m_aThis[(int)side];
    }

    /// <summary>
    /// Destroys one side's tooltip and clears its slot. For any in-range side it also hides the
    /// item-make popup, even when no tooltip is open on that side. The static item and card objects
    /// are left in place.
    /// </summary>
    public static void Close(eTTSide side = eTTSide.Right )
    {
        if ((int)side < 0 || (int)side >= (int)eTTSide.CNT)
            return;
        CpUI_ItemMake_Popup.Show(false);

        if (m_aThis[(int)side] == null)
            return;

        // Unity destroys the object at the end of the frame, but the slot is cleared immediately,
        // so IsShow turns false at once.
        Destroy(m_aThis[(int)side].gameObject);

        if ( (int)side >= 0 && (int)side < (int)eTTSide.CNT )
            m_aThis[(int)side] = null;
    }

    /// <summary>
    /// Bottom buttons and their captions, indexed by eBtn.
    /// </summary>
    public GameObject[] m_goMenu = new GameObject[9];
    public UILabel[] m_ulMenu = new UILabel[9];

    /// <summary>
    /// Sections indexed by eDescType. _UpdateUI_Tooltip loops over every entry, so each one must be
    /// assigned.
    /// </summary>
    public TooltipItem.S_Descript[] m_Desc = new TooltipItem.S_Descript[(int)TooltipItem.eDescType.CNT];
    public GameObject[] m_goDesc = new GameObject[(int)TooltipItem.eDescType.CNT];

    /// <summary>
    /// Result rows of the design tooltip. Index 0 holds the base stat range and later indices hold
    /// the guaranteed options.
    /// </summary>
    public UILabel[] m_ulMakeOpt = new UILabel[(int)TooltipItem.eDescType.CNT];  
    public UILabel[] m_ulMakeOptValue = new UILabel[(int)TooltipItem.eDescType.CNT];  

    // Item
    public CpUI_ItemSlot m_Item;
    // Card
    public CpUI_CardSlot m_Card;

    /// <summary>
    /// The eUIState passed to Show. Set_ShowType also sets it.
    /// </summary>
    [HideInInspector]
    public TooltipItem.eUIState m_eMenu = TooltipItem.eUIState.Default;
    /// <summary>
    /// MakeItem for designs opened in Default state, Store for the Store state, and Default
    /// otherwise.
    /// </summary>
    [HideInInspector]
    public TooltipItem.eLayerType m_eLayerType = TooltipItem.eLayerType.Default;

    public UILabel m_ulOption;
    public UILabel m_ulCategory;

    // uiPanel
    public UIDraggablePanel m_udpDragPanel;

    // DefaultBtn GameObjects
    public GameObject m_goDefaultMenu;

    // Default tooltip GameObjects
    public UILabel m_ulName;
    public GameObject m_goTitleBtn;
    public UISprite m_usItemType;

    public GameObject m_goDefaultTooltip;
    public UILabel m_ulPieceDesc;
    public UILabel m_ulPieceCnt;
    public UISprite m_usPieceGauge;
    public UISprite m_usPieceGaugeBG;
    public UISprite m_usPieceLine;
    public CpUI_CardSlot m_Card_0;
    public CpUI_CardSlot m_Card_1;

    public UISprite m_usCardInfo_0;
    public UISprite m_usCardInfo_1;
    public GameObject m_goCardSlot_bg_0;
    public GameObject m_goCardSlot_bg_1;

    public UISprite m_usSelect_0;
    public UISprite m_usSelect_1;

    public UILabel m_ulEquipType;
    public UISprite m_usEquipLine;
    public UILabel m_ulOpCount;

    /// <summary>
    /// Position of bottom button slot 0. Get_BtnPos adds m_fInterval along x for each further slot.
    /// </summary>
    private Vector3 m_vInitBtnPos = new Vector3(140f, -305f, -1f);
    private float m_fInterval = 136f;

    public UISprite m_usPanelBG;
    public UISprite m_usBG;
    public UISprite m_usTitleFrame;
    public UITexture m_utBlack;

    public GameObject m_goCardGrade;

    public GameObject m_goScale;
    public GameObject m_goNextCard;

    public Transform m_tfDescParent;

    public SET_ITEM_TBL_INFO[] m_aTempSetItemCheck = new SET_ITEM_TBL_INFO[4];

    /// <summary>
    /// Vertical step between option rows in the item layout passes, and the drop after the
    /// equip-type label.
    /// </summary>
    public static float m_fFontSize = 36;

    /// <summary>
    /// Sprite names for the up and down compare arrows.
    /// </summary>
    private string STR_ARROW_UP =   "Img_RN_ValueArrow_up";
    private string STR_ARROW_DOWN = "Img_RN_ValueArrow_down";

    #region 제작 슬롯 Grid

    /// <summary>
    /// Result panel of the design tooltip. _UpdateUI_Tooltip_Design fills it and the piece and
    /// default layouts hide it.
    /// </summary>
    public GameObject m_goMakeInfo;

    public UILabel m_ulMakeInfoTitle;
    public UILabel m_ulMakeItemName;
    public UILabel m_ulMakeAbility;
    public UILabel m_ulMakeAbilValue;
    public UILabel m_ulRandomOpCount;

    /// <summary>
    /// Slots used by the design layout: the design item itself, the resulting item, or the
    /// resulting unit.
    /// </summary>
    public CpUI_ItemSlot m_cpDesignItem;
    public CpUI_ItemSlot m_cpMakeSlot;
    public CpUI_UnitIcon m_cpMakeUnit;

    #endregion

    public UILabel m_ulOption_title;
    public GameObject m_goItemResetOption;
    public UILabel[] m_ulResetOptionTitle;
    public UISprite m_usLine;
    public CpUI_Item_Option_Slot[] m_ItemOptions;
    public CpUI_ItemSlot m_ResetItem;
    public UILabel m_ulItemResetOptionTitle;
    public UISprite m_usItemResetOptionMark;

    #region 색상

    /// <summary>
    /// GrayColor marks set bonuses not yet reached and GreenColor marks reached ones. RedColor and
    /// WhiteColor show whether the shown unit can use the item's equip class.
    /// </summary>
    public static Color GrayColor = new Color(0.45f, 0.48f, 0.51f);
    public static Color GreenColor = new Color(0.36f, 0.85f, 0.18f);
    public static Color RedColor = new Color(1f, 0.02f, 0f);
    public static Color WhiteColor = new Color(1f, 1f, 1f);

    #endregion
    /// <summary>
    /// Hides every compare arrow on the slot-1 tooltip, including the base arrow. Does nothing when
    /// slot 1 is closed.
    /// </summary>
    public static void _UpdateUI_CompareArrowOff()
    {
        if (m_aThis[1] == null)
            return;

        m_aThis[1].m_Desc[0].m_usBaseArrow.gameObject.SetActive(false);
        for (int i = 0; i < m_aThis[1].m_Desc.Length; ++i)
            for (int j = 0; j < m_aThis[1].m_Desc[i].m_ulRand.Length; ++j)
                m_aThis[1].m_Desc[i].m_usArrow[j].gameObject.SetActive(false);
    }

    /// <summary>
    /// Marks each stat row of the slot-1 tooltip with an up or down arrow by comparing two scratch
    /// units, each wearing only one slot's item. It runs only when both tooltips exist, slot 0 was
    /// opened in UnitEquip, both items are valid and neither slot shows a card. In any other case
    /// the existing arrows are left untouched.
    /// </summary>
    public void _UpdateUI_CompareArrow()
    {
        if ( m_aThis[1] == null )
            return;

        if (m_aThis[0] == null)
            return;

        if (m_aThis[0].m_eMenu != TooltipItem.eUIState.UnitEquip)
            return;

        if (m_aTempItem[0] == null || !m_aTempItem[0].IsValid() || m_aTempItem[1] == null || !m_aTempItem[1].IsValid())
            return;

        if (m_aTTType[0] == eTTType.Card || m_aTTType[1] == eTTType.Card)
            return;

        // Each scratch unit is reset and given its item in equip slot 0, whatever the item type.
        // Equipment effects and abilities are then recomputed, so the difference below reflects
        // that item alone.
        for( int i = 0; i < 2; ++i )
        {
            m_aUnit[i].Init();
            m_aUnit[i].equip[0].Copy(m_aTempItem[i]);
            CUnit.ApplyEquip(m_aUnit[i]);
            CUnitInfo.UpdateAbility(m_aUnit[i]);            
        }

        // Arrows are cleared first, so rows whose value is unchanged end up with no arrow.
        _UpdateUI_CompareArrowOff();
        float rHeight = 0;

        // The base stat compared depends on the slot-1 item's type. Any other type leaves rHeight
        // at 0, which hides the base arrow. Example: a slot-1 AD add value of 120 against 95 in
        // slot 0 gives 25, an up arrow.
        switch (m_aTempItem[1].m_Tbl.itemType)
        { 
            case eItemType.Weapon:
            {
                rHeight = m_aUnit[1].aContEffect[(int)eContEff.AD].fAddValue - m_aUnit[0].aContEffect[(int)eContEff.AD].fAddValue;
                break;
            }
            case eItemType.Ring:
            {
                rHeight = m_aUnit[1].aContEffect[(int)eContEff.AP].fAddValue - m_aUnit[0].aContEffect[(int)eContEff.AP].fAddValue;
                break;
            }
            case eItemType.Necklace:
            {
                rHeight = m_aUnit[1].aContEffect[(int)eContEff.APReg].fAddValue - m_aUnit[0].aContEffect[(int)eContEff.APReg].fAddValue;
                break;
            }
            case eItemType.Armor:
            {
                rHeight = m_aUnit[1].aContEffect[(int)eContEff.ADDef].fAddValue - m_aUnit[0].aContEffect[(int)eContEff.ADDef].fAddValue;
                break;
            }
        }

        if (rHeight > 0)
        {
            m_aThis[1].m_Desc[0].m_usBaseArrow.spriteName = STR_ARROW_UP;
            m_aThis[1].m_Desc[0].m_usBaseArrow.MakePixelPerfect();
            m_aThis[1].m_Desc[0].m_usBaseArrow.gameObject.SetActive(true);
            // The arrow keeps its x and z but takes the y of value row 0, so it lines up with the
            // base stat.
            m_aThis[1].m_Desc[0].m_usBaseArrow.transform.localPosition = new Vector3(m_aThis[1].m_Desc[0].m_usBaseArrow.transform.localPosition.x, m_aThis[1].m_Desc[0].m_ulRand_val[0].transform.localPosition.y, m_aThis[1].m_Desc[0].m_usBaseArrow.transform.localPosition.z);
        }
        else if (rHeight < 0)
        {
            m_aThis[1].m_Desc[0].m_usBaseArrow.spriteName = STR_ARROW_DOWN;
            m_aThis[1].m_Desc[0].m_usBaseArrow.MakePixelPerfect();
            m_aThis[1].m_Desc[0].m_usBaseArrow.gameObject.SetActive(true);
            m_aThis[1].m_Desc[0].m_usBaseArrow.transform.localPosition = new Vector3(m_aThis[1].m_Desc[0].m_usBaseArrow.transform.localPosition.x, m_aThis[1].m_Desc[0].m_ulRand_val[0].transform.localPosition.y, m_aThis[1].m_Desc[0].m_usBaseArrow.transform.localPosition.z);
        }
        else
        {
            m_aThis[1].m_Desc[0].m_usBaseArrow.gameObject.SetActive(false);
        }

        // nArrowCnt advances only for options whose effect is in range.
        // _UpdateUI_Tooltip_ItemOption skips the same entries when it fills rows 1 to 4, so the
        // two stay in step.
        int nArrowCnt = 0;
        for (int i = 0; i < 4; ++i)
        {
            // Options come from the slot-1 item. Slot 0's unit is compared on the same effect
            // index.
            eContEff effect = m_aTempItem[1].m_aOption[i].eEffect;

            if ((int)effect < 0 || (int)effect >= (int)eContEff.CNT)
                continue;

            rHeight = 0f;
            // The flat part is compared when the option carries one, otherwise the multiplier
            // part. With neither, the difference stays 0 and the arrow is hidden.
            if (m_aTempItem[1].m_aOption[i].fAddValue != 0)
            {
                rHeight = m_aUnit[1].aContEffect[(int)effect].fAddValue - m_aUnit[0].aContEffect[(int)effect].fAddValue;
            }
            else if (m_aTempItem[1].m_aOption[i].fMultiValue != 0)
            {
                rHeight = m_aUnit[1].aContEffect[(int)effect].fMultiValue - m_aUnit[0].aContEffect[(int)effect].fMultiValue;
            }

            if (rHeight > 0)
            {
                m_aThis[1].m_Desc[0].m_usArrow[nArrowCnt].spriteName = STR_ARROW_UP;
                m_aThis[1].m_Desc[0].m_usArrow[nArrowCnt].MakePixelPerfect();
                m_aThis[1].m_Desc[0].m_usArrow[nArrowCnt].gameObject.SetActive(true);
                Vector3 vPos = m_aThis[1].m_Desc[0].m_usArrow[nArrowCnt].transform.localPosition;
                // Option arrow k takes the y of value row k + 1, since row 0 is the base stat.
                vPos.y = m_aThis[1].m_Desc[0].m_ulRand_val[nArrowCnt + 1].transform.localPosition.y;
                m_aThis[1].m_Desc[0].m_usArrow[nArrowCnt].transform.localPosition = vPos;
            }
            else if (rHeight == 0)
            {
                m_aThis[1].m_Desc[0].m_usArrow[nArrowCnt].gameObject.SetActive(false);
            }
            else
            {
                m_aThis[1].m_Desc[0].m_usArrow[nArrowCnt].spriteName = STR_ARROW_DOWN;
                m_aThis[1].m_Desc[0].m_usArrow[nArrowCnt].MakePixelPerfect();
                m_aThis[1].m_Desc[0].m_usArrow[nArrowCnt].gameObject.SetActive(true);
                Vector3 vPos = m_aThis[1].m_Desc[0].m_usArrow[nArrowCnt].transform.localPosition;
                vPos.y = m_aThis[1].m_Desc[0].m_ulRand_val[nArrowCnt + 1].transform.localPosition.y;
                m_aThis[1].m_Desc[0].m_usArrow[nArrowCnt].transform.localPosition = vPos;
            }

            ++nArrowCnt;
        }
    }

    /// <summary>
    /// With true, records the current positions of rows 0 to 3 of the Default, Upgrade and Card
    /// sections in the static arrays. With false, writes those positions back. In each array,
    /// indices 0 to 3 hold the name labels and 4 to 7 the value labels. The SetItem section is
    /// neither saved nor restored here.
    /// </summary>
    public void Init_ItemOptionPos(bool setting)
    {
        if (setting)
        {
            for (int i = 0; i < 4; ++i)
            {
                //Default
                m_Default_Item[i] = m_Desc[0].m_ulRand[i].transform.localPosition;
                m_Default_Item[i + 4] = m_Desc[0].m_ulRand_val[i].transform.localPosition;

                //Upgrade
                m_Upgrade_Item[i] = m_Desc[1].m_ulRand[i].transform.localPosition;
                m_Upgrade_Item[i + 4] = m_Desc[1].m_ulRand_val[i].transform.localPosition;

                //Card
                m_Card_Item[i] = m_Desc[2].m_ulRand[i].transform.localPosition;
                m_Card_Item[i + 4] = m_Desc[2].m_ulRand_val[i].transform.localPosition;
            }
        }
        else
        {
            // The arrays are static, so both sides restore the positions recorded by whichever
            // instance was created last.
            for (int i = 0; i < 4; ++i)
            {
                //Default
                m_Desc[0].m_ulRand[i].transform.localPosition = m_Default_Item[i];
                m_Desc[0].m_ulRand_val[i].transform.localPosition = m_Default_Item[i + 4];

                //Upgrade
                m_Desc[1].m_ulRand[i].transform.localPosition = m_Upgrade_Item[i];
                m_Desc[1].m_ulRand_val[i].transform.localPosition = m_Upgrade_Item[i + 4];

                //Card
                m_Desc[2].m_ulRand[i].transform.localPosition = m_Card_Item[i];
                m_Desc[2].m_ulRand_val[i].transform.localPosition = m_Card_Item[i + 4];

            }
        }
    }

    /// <summary>
    /// Returns the position of slot nIdx of the bottom bar, with slots m_fInterval apart. Example:
    /// nIdx 2 gives (140 + 272, -305, -1) = (412, -305, -1).
    /// </summary>
    public Vector3 Get_BtnPos(int nIdx)
    {
        Vector3 vInit = m_vInitBtnPos;
        vInit.x += m_fInterval * nIdx;
        return vInit;
    }

    /// <summary>
    /// Removes the new-mark key for the shown serial and refreshes the inventory views so their
    /// markers update. Cards use the card object's serial; every other type uses the item object's.
    /// </summary>
    public void Update_NewAlram()
    {
        switch (m_aTempItemTbl[(int)m_eSide].itemType)
        {
            case eItemType.Card:
                {
                    if (m_aTempCard[(int)m_eSide] == null)
                        return;

                    DB.Delete_NewKey(m_aTempCard[(int)m_eSide].m_Data.Serial.ToString());

                    if (InvenItem.m_CpUI_InvenItem != null)
                        InvenItem.m_CpUI_InvenItem.UpdateUI();
                }
                break;
            default:
                {
                    if (m_aTempItem[(int)m_eSide] == null)
                        return;

                    DB.Delete_NewKey(m_aTempItem[(int)m_eSide].m_Data.Serial.ToString());

                    if (InvenItem.m_CpUI_InvenItem != null)
                        InvenItem.m_CpUI_InvenItem.UpdateUI();

                    // Only the non-card branch also refreshes the item list popup.
                    CpUI_InvenItemPopUp.UpdateUI_ItemList(true);
                }
                break;
        }
    }

    /// <summary>
    /// Walks three tutorial chains and starts at most one step per call. Equip_Item_4 starts once
    /// steps 0 to 3 are done. Once step 4 is done, Equip_Item_9 starts when steps 0 to 8 are done.
    /// Once step 9 is also done, Upgrade_Item_2 starts when Upgrade_Item_0 and 1 are done.
    /// </summary>
    public static void CheckTutorial()
    {
        if (!Tutorial.CheckTutorial(eTutorial_0.Equip_Item_4))
        {
            if (Tutorial.CheckTutorial(eTutorial_0.Equip_Item_0) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_1) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_2) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_3))
            {
                Tutorial.StartTutorial(eTutorial_0.Equip_Item_4);
            }
        }
        else if (!Tutorial.CheckTutorial(eTutorial_0.Equip_Item_9))
        {
            if (Tutorial.CheckTutorial(eTutorial_0.Equip_Item_0) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_1) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_2) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_3) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_4)
            && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_5) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_6) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_7) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_8))
            {
                Tutorial.StartTutorial(eTutorial_0.Equip_Item_9);
            }
        }
        else if (!Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_2))
        {
            if (Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_0) && Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_1))
            {
                Tutorial.StartTutorial(eTutorial_1.Upgrade_Item_2);                
            }
        }
    }

    /// <summary>
    /// Redraws one side in place without rereading any item, so callers update that side's item
    /// object first. Does nothing for an out-of-range or closed side.
    /// </summary>
    public static void UpdateUI(eTTSide side = eTTSide.Right)
    {
        if ((int)side < 0 || (int)side >= (int)eTTSide.CNT)
            return;

        if (m_aThis[(int)side] == null)
            return;

        m_aThis[(int)side]._UpdateUI();
        m_aThis[(int)side]._UpdateUI_CompareArrow();
    }

    /// <summary>
    /// Full redraw for this instance's side. Later passes rely on earlier ones; for example, the
    /// Book layout overrides row positions that _UpdateUI_Tooltip has just set.
    /// </summary>
    public void _UpdateUI()
    {
        _UpdateUI_BottomType();
        _UpdateUI_BottomMenu();
        _UpdateUI_UIType();

        _UpdateUI_ItemTypeSprite();
        _UpdateUI_ItemInfo();

        _UpdateUI_CardSlot();

        _UpdateUI_Tooltip();

        switch (m_eMenu)
        {
            case eUIState.Default:
            case eUIState.Equip:
            case eUIState.UnitEquip:
            case eUIState.UnitEvolution_Material:
            case eUIState.Store:
            case eUIState.UserProfile:
                break;
            // Book mode lays the tooltip out again using the type in slot 1, and it passes the
            // right-side data whichever side this instance is.
            case eUIState.Book:
                switch (aTTType[1])
                {
                    case eTTType.Item:
                        _UpdateUI_Tooltip_ItemOption_Book(m_aTempItem[(int)eTTSide.Right].m_Tbl, aTTType[(int)eTTSide.Right]);
                        break;
                    case eTTType.Card:
                        _UpdateUI_Tooltip_ItemOption_Book(m_aTempCard[(int)eTTSide.Right].m_Tbl, aTTType[(int)eTTSide.Right]);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Shows the default button bar for every layer type in Default state and for the Equip,
    /// UnitEquip and UnitEvolution_Material states. Store hides the bar and the title button. Other
    /// states leave both as they were.
    /// </summary>
    public void _UpdateUI_BottomType()
    {
        switch (m_eMenu)
        {
            case eUIState.Default:
                switch (m_eLayerType)
                {
                    case eLayerType.Default:
                    case eLayerType.MakeItem:
                    case eLayerType.Store:
                        m_goDefaultMenu.SetActive(true);
                        break;
                }
                break;
            case eUIState.Equip:
            case eUIState.UnitEquip:
            case eUIState.UnitEvolution_Material:
                m_goDefaultMenu.SetActive(true);
                break;
            case eUIState.Store:
                m_goDefaultMenu.SetActive(false);
                m_goTitleBtn.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Chooses which bottom buttons appear, and where, from the shown item type and, for some
    /// types, the UI state and the side. Buttons are packed left to right through Get_BtnPos in the
    /// order each case assigns. A case that does not mention a button leaves that button as it was.
    /// </summary>
    public void _UpdateUI_BottomMenu()
    {
        eItemType eType = m_aTempItemTbl[(int)m_eSide].itemType;

        switch (eType)
        {
            case eItemType.Weapon:
            case eItemType.Armor:
            case eItemType.Necklace:
            case eItemType.Ring:
                {
                    // In a profile view every button of this list is hidden for equipment.
                    if (m_eMenu == eUIState.UserProfile)
                    {
                        m_goMenu[(int)eBtn.Sell].SetActive(false);
                        m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                        m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                        m_goMenu[(int)eBtn.Equip].SetActive(false);
                        m_goMenu[(int)eBtn.Unequip].SetActive(false);
                        m_goMenu[(int)eBtn.Explore].SetActive(false);
                        m_goMenu[(int)eBtn.Store].SetActive(false);
                        m_goMenu[(int)eBtn.Use].SetActive(false);
                        m_goMenu[(int)eBtn.MakePiece].SetActive(false);
                    }
                    else if (m_eMenu == eUIState.UnitEquip)
                    {
                        m_goMenu[(int)eBtn.Sell].SetActive(false);
                        m_goMenu[(int)eBtn.Dismantle].SetActive(true);
                        m_goMenu[(int)eBtn.Upgrade].SetActive(true);
                        m_goMenu[(int)eBtn.Equip].SetActive(false);
                        m_goMenu[(int)eBtn.Unequip].SetActive(true);
                        m_goMenu[(int)eBtn.Explore].SetActive(false);
                        m_goMenu[(int)eBtn.Store].SetActive(false);
                        m_goMenu[(int)eBtn.Use].SetActive(false);
                        m_goMenu[(int)eBtn.MakePiece].SetActive(false);

                        // Order when the item is worn by a unit: Upgrade, then Unequip, then
                        // Dismantle.
                        m_goMenu[(int)eBtn.Upgrade].transform.localPosition = Get_BtnPos(0);
                        m_goMenu[(int)eBtn.Unequip].transform.localPosition = Get_BtnPos(1);
                        m_goMenu[(int)eBtn.Dismantle].transform.localPosition = Get_BtnPos(2);
                    }
                    else
                    {
                        m_goMenu[(int)eBtn.Sell].SetActive(true);
                        m_goMenu[(int)eBtn.Dismantle].SetActive(true);
                        m_goMenu[(int)eBtn.Upgrade].SetActive(true);
                        m_goMenu[(int)eBtn.Equip].SetActive(true);
                        m_goMenu[(int)eBtn.Unequip].SetActive(false);
                        m_goMenu[(int)eBtn.Explore].SetActive(false);
                        m_goMenu[(int)eBtn.Store].SetActive(false);
                        m_goMenu[(int)eBtn.Use].SetActive(false);
                        m_goMenu[(int)eBtn.MakePiece].SetActive(false);

                        // The left tooltip hides Equip but keeps Sell, Dismantle and Upgrade at
                        // slots 0 to 2.
                        if ((int)m_eSide == (int)eTTSide.Left)
                        {
                            m_goMenu[(int)eBtn.Equip].SetActive(false);
                        }

                        m_goMenu[(int)eBtn.Sell].transform.localPosition = Get_BtnPos(0);
                        m_goMenu[(int)eBtn.Dismantle].transform.localPosition = Get_BtnPos(1);
                        m_goMenu[(int)eBtn.Upgrade].transform.localPosition = Get_BtnPos(2);
                        m_goMenu[(int)eBtn.Equip].transform.localPosition = Get_BtnPos(3);
                    }
                }
                break;
            // Designs and misc items offer only Sell, and not in a profile view.
            case eItemType.Design:
            case eItemType.Etc:
                m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                m_goMenu[(int)eBtn.Equip].SetActive(false);
                m_goMenu[(int)eBtn.Unequip].SetActive(false);
                m_goMenu[(int)eBtn.Explore].SetActive(false);
                m_goMenu[(int)eBtn.Store].SetActive(false);
                m_goMenu[(int)eBtn.Use].SetActive(false);
                m_goMenu[(int)eBtn.MakePiece].SetActive(false);
                if (m_eMenu == eUIState.UserProfile)
                {
                    m_goMenu[(int)eBtn.Sell].SetActive(false);
                }
                else
                {
                    m_goMenu[(int)eBtn.Sell].SetActive(true);
                    m_goMenu[(int)eBtn.Sell].transform.localPosition = Get_BtnPos(0); 
                }
                break;
            // Potions show Sell, Store and Use in slots 0, 1 and 2.
            case eItemType.SpPotion:
            case eItemType.ApPotion:
                m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                m_goMenu[(int)eBtn.Equip].SetActive(false);
                m_goMenu[(int)eBtn.Unequip].SetActive(false);
                m_goMenu[(int)eBtn.Explore].SetActive(false);
                m_goMenu[(int)eBtn.MakePiece].SetActive(false);
                m_goMenu[(int)eBtn.Sell].SetActive(true);
                m_goMenu[(int)eBtn.Sell].transform.localPosition = Get_BtnPos(0);
                m_goMenu[(int)eBtn.Store].SetActive(true);
                m_goMenu[(int)eBtn.Store].transform.localPosition = Get_BtnPos(1);
                m_goMenu[(int)eBtn.Use].SetActive(true);
                m_goMenu[(int)eBtn.Use].transform.localPosition = Get_BtnPos(2);
                break;
            case eItemType.UpgradeStone:
                m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                m_goMenu[(int)eBtn.Equip].SetActive(false);
                m_goMenu[(int)eBtn.Unequip].SetActive(false);
                m_goMenu[(int)eBtn.Explore].SetActive(false);
                m_goMenu[(int)eBtn.Use].SetActive(false);
                m_goMenu[(int)eBtn.Store].SetActive(false);
                m_goMenu[(int)eBtn.MakePiece].SetActive(false);
                m_goMenu[(int)eBtn.Sell].SetActive(true);
                m_goMenu[(int)eBtn.Sell].transform.localPosition = Get_BtnPos(0);
                break;
           // In a profile view, Store takes slot 0 in place of Sell; otherwise Sell comes first
           // and then Store.
           case eItemType.UnitUpgrade:
                m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                m_goMenu[(int)eBtn.Equip].SetActive(false);
                m_goMenu[(int)eBtn.Unequip].SetActive(false);
                m_goMenu[(int)eBtn.Explore].SetActive(false);
                m_goMenu[(int)eBtn.Use].SetActive(false);
                m_goMenu[(int)eBtn.MakePiece].SetActive(false);
                if (m_eMenu == eUIState.UserProfile)
                {
                    m_goMenu[(int)eBtn.Sell].SetActive(false);
                    m_goMenu[(int)eBtn.Store].SetActive(true);
                    m_goMenu[(int)eBtn.Store].transform.localPosition = Get_BtnPos(0);
                }
                else
                {
                    m_goMenu[(int)eBtn.Sell].SetActive(true);
                    m_goMenu[(int)eBtn.Sell].transform.localPosition = Get_BtnPos(0);
                    m_goMenu[(int)eBtn.Store].SetActive(true);
                    m_goMenu[(int)eBtn.Store].transform.localPosition = Get_BtnPos(1);
                }
                break;
            // Explore stays at slot 1 in both branches, leaving slot 0 to Sell or Store.
            case eItemType.HeroStone:
            case eItemType.Source:
                m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                m_goMenu[(int)eBtn.Equip].SetActive(false);
                m_goMenu[(int)eBtn.Unequip].SetActive(false);
                m_goMenu[(int)eBtn.Explore].SetActive(true);
                m_goMenu[(int)eBtn.Use].SetActive(false);
                m_goMenu[(int)eBtn.MakePiece].SetActive(false);
                if (m_eMenu == eUIState.UserProfile)
                {
                    m_goMenu[(int)eBtn.Sell].SetActive(false);
                    m_goMenu[(int)eBtn.Store].SetActive(true);
                    m_goMenu[(int)eBtn.Store].transform.localPosition = Get_BtnPos(0);
                }
                else
                {
                    m_goMenu[(int)eBtn.Store].SetActive(false);
                    m_goMenu[(int)eBtn.Sell].SetActive(true);
                    m_goMenu[(int)eBtn.Sell].transform.localPosition = Get_BtnPos(0);
                }
                m_goMenu[(int)eBtn.Explore].transform.localPosition = Get_BtnPos(1);
                break;
            case eItemType.Essence:
                m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                m_goMenu[(int)eBtn.Equip].SetActive(false);
                m_goMenu[(int)eBtn.Unequip].SetActive(false);
                m_goMenu[(int)eBtn.Store].SetActive(false);
                m_goMenu[(int)eBtn.Sell].SetActive(false);
                m_goMenu[(int)eBtn.MakePiece].SetActive(false);
                m_goMenu[(int)eBtn.Explore].SetActive(true);
                m_goMenu[(int)eBtn.Explore].transform.localPosition = Get_BtnPos(0);
                // A makeCode equal to the string "-1" hides Use. Any other code shows Use at slot
                // 1, next to Explore.
                if (m_aTempItemTbl[(int)m_eSide].makeCode == "-1")
                {
                    m_goMenu[(int)eBtn.Use].SetActive(false);
                }
                else
                {                    
                    m_goMenu[(int)eBtn.Use].SetActive(true);
                    m_goMenu[(int)eBtn.Use].transform.localPosition = Get_BtnPos(1);
                }
                break;
            // Random boxes, magic jewels and VIP exp items show Sell, then Use.
            case eItemType.RandomBox:
            case eItemType.MagicJewel:
            case eItemType.VipExp:
                m_goMenu[(int)eBtn.Sell].SetActive(true);
                m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                m_goMenu[(int)eBtn.Equip].SetActive(false);
                m_goMenu[(int)eBtn.Unequip].SetActive(false);
                m_goMenu[(int)eBtn.Explore].SetActive(false);
                m_goMenu[(int)eBtn.Store].SetActive(false);
                m_goMenu[(int)eBtn.Use].SetActive(true);
                m_goMenu[(int)eBtn.MakePiece].SetActive(false);
                m_goMenu[(int)eBtn.Sell].transform.localPosition = Get_BtnPos(0);
                m_goMenu[(int)eBtn.Use].transform.localPosition = Get_BtnPos(1);
                break;
            // Cards show Sell, Use and Equip in slots 0, 1 and 2.
            case eItemType.Card:
                m_goMenu[(int)eBtn.Sell].SetActive(true);
                m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                m_goMenu[(int)eBtn.Equip].SetActive(true);
                m_goMenu[(int)eBtn.Unequip].SetActive(false);
                m_goMenu[(int)eBtn.Explore].SetActive(false);
                m_goMenu[(int)eBtn.Store].SetActive(false);
                m_goMenu[(int)eBtn.Use].SetActive(true);
                m_goMenu[(int)eBtn.MakePiece].SetActive(false);
                m_goMenu[(int)eBtn.Sell].transform.localPosition = Get_BtnPos(0);
                m_goMenu[(int)eBtn.Use].transform.localPosition = Get_BtnPos(1);
                m_goMenu[(int)eBtn.Equip].transform.localPosition = Get_BtnPos(2);
                break;
            case eItemType.Piece:
                m_goMenu[(int)eBtn.Sell].SetActive(true);
                m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                m_goMenu[(int)eBtn.Equip].SetActive(false);
                m_goMenu[(int)eBtn.Unequip].SetActive(false);
                m_goMenu[(int)eBtn.Explore].SetActive(false);
                m_goMenu[(int)eBtn.Store].SetActive(false);
                m_goMenu[(int)eBtn.Use].SetActive(false);
                // The same makeCode test as for essences decides whether MakePiece shows. Its slot
                // 1 position is set either way.
                if (m_aTempItemTbl[(int)m_eSide].makeCode == "-1")
                {
                    m_goMenu[(int)eBtn.MakePiece].SetActive(false);
                }
                else
                {
                    m_goMenu[(int)eBtn.MakePiece].SetActive(true);
                }                
                m_goMenu[(int)eBtn.Sell].transform.localPosition = Get_BtnPos(0);
                m_goMenu[(int)eBtn.MakePiece].transform.localPosition = Get_BtnPos(1);
                break;
            // Medals show none of the buttons set in this case.
            case eItemType.Medal:
                m_goMenu[(int)eBtn.Sell].SetActive(false);
                m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                m_goMenu[(int)eBtn.Equip].SetActive(false);
                m_goMenu[(int)eBtn.Unequip].SetActive(false);
                m_goMenu[(int)eBtn.Explore].SetActive(false);
                m_goMenu[(int)eBtn.Store].SetActive(false);
                m_goMenu[(int)eBtn.Use].SetActive(false);
                break;
            // Soul stones depend on the side: the right side offers Sell, Equip and Use, and the
            // left side offers Unequip. Equip and Unequip share slot 1, since a side shows only
            // one of them.
            case eItemType.SoulStone:
                m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                switch (m_eSide)
                {
                    case eTTSide.Right:
                        {
                            m_goMenu[(int)eBtn.Sell].SetActive(true);
                            m_goMenu[(int)eBtn.Equip].SetActive(true);
                            m_goMenu[(int)eBtn.Unequip].SetActive(false);
                            m_goMenu[(int)eBtn.Use].SetActive(true);
                        }             
                        break;
                    case eTTSide.Left:
                        {
                            m_goMenu[(int)eBtn.Sell].SetActive(false);
                            m_goMenu[(int)eBtn.Equip].SetActive(false);
                            m_goMenu[(int)eBtn.Unequip].SetActive(true);
                        }
                        break;
                }               
                m_goMenu[(int)eBtn.Explore].SetActive(false);
                m_goMenu[(int)eBtn.Store].SetActive(false);
                m_goMenu[(int)eBtn.MakePiece].SetActive(false);
                m_goMenu[(int)eBtn.Sell].transform.localPosition = Get_BtnPos(0);
                m_goMenu[(int)eBtn.Use].transform.localPosition = Get_BtnPos(2);
                m_goMenu[(int)eBtn.Equip].transform.localPosition = Get_BtnPos(1);
                m_goMenu[(int)eBtn.Unequip].transform.localPosition = Get_BtnPos(1);
                break;
            // Any other type offers only Sell, at slot 0.
            default:
                m_goMenu[(int)eBtn.Sell].SetActive(true);
                m_goMenu[(int)eBtn.Dismantle].SetActive(false);
                m_goMenu[(int)eBtn.Upgrade].SetActive(false);
                m_goMenu[(int)eBtn.Equip].SetActive(false);
                m_goMenu[(int)eBtn.Unequip].SetActive(false);
                m_goMenu[(int)eBtn.Explore].SetActive(false);
                m_goMenu[(int)eBtn.Store].SetActive(false);
                m_goMenu[(int)eBtn.Use].SetActive(false);
                m_goMenu[(int)eBtn.Sell].transform.localPosition = Get_BtnPos(0);
                break;
        }
       
    }

    /// <summary>
    /// Every layer type activates both the default tooltip body and the drag panel.
    /// </summary>
    public void _UpdateUI_UIType()
    {
        switch (m_eLayerType)
        {
            case eLayerType.MakeItem:
                m_goDefaultTooltip.SetActive(true);
                m_udpDragPanel.gameObject.SetActive(true);
                break;
            case eLayerType.Default:
            case eLayerType.Store:
            default:
                m_goDefaultTooltip.SetActive(true);
                m_udpDragPanel.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Sets the icon for the type header, taken from GetItemTypeSprite.
    /// </summary>
    public void _UpdateUI_ItemTypeSprite()
    {
        m_usItemType.spriteName = GetItemTypeSprite(m_aTempItemTbl[(int)m_eSide].itemType);
    }

    /// <summary>
    /// Picks the slot widget: the card slot for cards, the design slot for designs, and the item
    /// slot otherwise. Pieces hide the item slot's grade, upgrade and count overlays.
    /// </summary>
    public void _UpdateUI_ItemInfo()
    {
        switch (m_aTempItemTbl[(int)m_eSide].itemType)
        { 
            case eItemType.Card:
                m_Item.gameObject.SetActive(false);
                m_Card.gameObject.SetActive(true);
                // The card slot is given the table row, not the card object.
                m_Card.UpdateData(m_aTempItemTbl[(int)m_eSide]);
                break;
            case eItemType.Design:
                m_Card.gameObject.SetActive(false);
                m_Item.gameObject.SetActive(false);
                m_cpDesignItem.gameObject.SetActive(true);
                m_cpDesignItem.UpdateData(m_aTempItem[(int)m_eSide]);
                break;
            case eItemType.Piece:
                m_Card.gameObject.SetActive(false);
                m_Item.gameObject.SetActive(true);
                m_Item.UpdateData(m_aTempItem[(int)m_eSide]);
                m_Item.m_Grade.gameObject.SetActive(false);
                m_Item.m_Upgrade.gameObject.SetActive(false);
                m_Item.m_Count.gameObject.SetActive(false);
                break;
            default:
                m_Card.gameObject.SetActive(false);
                m_Item.gameObject.SetActive(true);
                m_Item.UpdateData(m_aTempItem[(int)m_eSide]);
                break;
        }
    }

    /// <summary>
    /// Equipment shows its two card slots, each drawn as locked, empty or filled. Other types hide
    /// both slots and their backgrounds.
    /// </summary>
    public void _UpdateUI_CardSlot()
    {
        switch (m_aTempItemTbl[(int)m_eSide].itemType)
        {
            case eItemType.Weapon:
            case eItemType.Armor:
            case eItemType.Necklace:
            case eItemType.Ring:
                // A nonzero lock byte takes priority: the slot shows the lock sprite and hides the
                // card widget, even if a card serial is recorded there.
                if (m_aTempItem[(int)m_eSide].m_Data.bLock[0] != 0)
                {
                    m_Card_0.gameObject.SetActive(false);
                    m_usCardInfo_0.spriteName = "Img_Lock";
                    m_usCardInfo_0.MakePixelPerfect();                    
                }
                else if (!m_aTempItem[(int)m_eSide].m_aCard[0].IsValid())
                {
                    m_Card_0.gameObject.SetActive(false);
                    m_usCardInfo_0.spriteName = "Img_plus";
                    m_usCardInfo_0.MakePixelPerfect();
                    m_Card_0.gameObject.SetActive(false);
                    // An empty slot shows the plus sprite when the user owns any card, and the
                    // disabled plus sprite otherwise.
                    if (User.HaveCard())
                        m_usCardInfo_0.spriteName = "Img_plus";
                    else
                        m_usCardInfo_0.spriteName = "Img_plus_Disable";
                }
                else
                {
                    m_Card_0.gameObject.SetActive(true);
                    m_Card_0.UpdateData(m_aTempItem[(int)m_eSide].m_aCard[0].m_Tbl);
                }

                if (m_aTempItem[(int)m_eSide].m_Data.bLock[1] != 0)
                {
                    m_Card_1.gameObject.SetActive(false);
                    m_usCardInfo_1.spriteName = "Img_Lock";
                    m_usCardInfo_1.MakePixelPerfect();
                    
                }
                else if (!m_aTempItem[(int)m_eSide].m_aCard[1].IsValid())
                {
                    m_Card_1.gameObject.SetActive(false);
                    if (User.HaveCard())
                        m_usCardInfo_1.spriteName = "Img_plus";
                    else
                        m_usCardInfo_1.spriteName = "Img_plus_Disable";
                    m_usCardInfo_1.MakePixelPerfect();
                }
                else
                {
                    m_Card_1.gameObject.SetActive(true);
                    m_Card_1.UpdateData(m_aTempItem[(int)m_eSide].m_aCard[1].m_Tbl);
                }

                m_goCardSlot_bg_0.SetActive(true);
                m_goCardSlot_bg_1.SetActive(true);
                break;
            default:
                m_Card_0.gameObject.SetActive(false);
                m_Card_1.gameObject.SetActive(false);
                m_goCardSlot_bg_0.SetActive(false);
                m_goCardSlot_bg_1.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Rebuilds the description area. It clears the option label, hides the equip-type line and
    /// every row, arrow, change group and section container, sets the name, and then lays out the
    /// sections for the item type.
    /// </summary>
    public void _UpdateUI_Tooltip()
    {
        Utility.SetTextWithFont(m_ulOption, string.Empty);
        if ( m_ulOption == null )
        {
            CpDebug.Log("uilabel can't find");
            return;   
        }

        m_ulEquipType.gameObject.SetActive(false);
        m_usEquipLine.gameObject.SetActive(false);

        // Every section is reset here, so the per-type passes below only turn on what they fill.
        for ( int j = 0; j < m_Desc.Length; ++j )
        {
            for ( int i = 0; i < m_Desc[j].m_ulRand.Length; ++i )
            {
                m_Desc[j].m_ulRand[i].gameObject.SetActive(false);
                m_Desc[j].m_ulRand_val[i].gameObject.SetActive(false);
                m_Desc[j].m_usArrow[i].gameObject.SetActive(false);
            }
            m_Desc[j].m_goChange.SetActive(false);
            m_Desc[j].m_goObj.SetActive(false);
        }

        _UpdateUI_Tooltip_Name();

        switch (m_aTempItemTbl[(int)m_eSide].itemType)
        { 
            case eItemType.Weapon:
            case eItemType.Armor:
            case eItemType.Necklace:
            case eItemType.Ring:
                if (m_aTempItem[(int)m_eSide] == null)
                    return;

                m_ulCategory.gameObject.SetActive(false);
                m_ulOption.gameObject.SetActive(false);
                m_Desc[0].m_ulRand[0].gameObject.SetActive(true);
                m_Desc[0].m_ulRand_val[0].gameObject.SetActive(true);
                // Row 0 of the Default section holds the base stat and uses the color (1, 0.72,
                // 0).
                m_Desc[0].m_ulRand[0].color = new Color(1f, 0.72f, 0,1);

                switch (m_aTempItemTbl[(int)m_eSide].itemType)
                { 
                    case eItemType.Weapon:
                        {
                            Utility.SetTextWithFont(m_Desc[0].m_ulRand[0], GetOptionString(eContEff.AD));
                            break;
                        }
                    case eItemType.Armor:
                        {
                            Utility.SetTextWithFont(m_Desc[0].m_ulRand[0], GetOptionString(eContEff.ADDef));
                            break;
                        }
                    case eItemType.Ring:
                        {
                            Utility.SetTextWithFont(m_Desc[0].m_ulRand[0], GetOptionString(eContEff.AP));
                            break;
                        }
                    case eItemType.Necklace:
                        {
                            Utility.SetTextWithFont(m_Desc[0].m_ulRand[0], GetOptionString(eContEff.APReg));  
                            break;
                        }
                }
                // The value is the stored base value plus the upgrade add value, truncated to int.
                // Example: nValue 120 and m_fUpAddValue 15.7 give "+135".
                Utility.SetTextWithFont(m_Desc[0].m_ulRand_val[0], "+" + (m_aTempItem[(int)m_eSide].m_Data.nValue + (int)m_aTempItem[(int)m_eSide].m_fUpAddValue).ToString());
                
                // rHeight is the running y offset. Each pass places its rows at the offset left by
                // the previous pass and then moves it down, so this call order is the on-screen
                // order of the sections.
                float rHeight = 0f;              

                _UpdateUI_Tooltip_EquipType(ref rHeight); 
                _UpdateUI_Tooltip_ItemOption(ref rHeight);
                _UpdateUI_Tooltip_ItemUpgradeOption(ref rHeight);
                _UpdateUI_Tooltip_SetItemOption(ref rHeight);
                _UpdateUI_Tooltip_ItemCardOption(ref rHeight);
                break;
            case eItemType.Design:
                if (m_aTempItem[(int)m_eSide] == null)
                    return;
                Utility.SetTextWithFont(m_ulCategory, string.Empty);
                Utility.SetTextWithFont(m_ulOption, m_aTempItemTbl[(int)m_eSide].desc[(int)Main.m_eLanguage]);
                // The description takes the category label's place, and the design panel goes
                // below it.
                m_ulOption.transform.localPosition = m_ulCategory.transform.localPosition;

                m_ulCategory.gameObject.SetActive(true);
                m_ulOption.gameObject.SetActive(true);

                // A label's height is its scale times its line count. Example: scale 30 and 2
                // lines put the design panel 60 units lower.
                Vector3 posDesign = m_ulOption.transform.localPosition;
                posDesign.y -= m_ulOption.transform.localScale.y * m_ulOption.relativeSize.y;
                _UpdateUI_Tooltip_Design(m_aTempItem[(int)m_eSide], posDesign.y);
                break;
            case eItemType.Card:
                _UpdateUI_Tooltip_CardOption();
                break;
            case eItemType.Piece:
                // The same makeCode "-1" test as in the button pass decides whether the piece
                // gauge and counter show.
                if (m_aTempItemTbl[(int)m_eSide].makeCode == "-1")
                {
                    m_ulPieceDesc.gameObject.SetActive(false);
                    m_ulPieceCnt.gameObject.SetActive(false);
                    m_usPieceGauge.gameObject.SetActive(false);
                    m_usPieceGaugeBG.gameObject.SetActive(false);
                }
                else
                {
                    m_ulPieceDesc.gameObject.SetActive(true);
                    m_ulPieceCnt.gameObject.SetActive(true);
                    m_usPieceGauge.gameObject.SetActive(true);
                    m_usPieceGaugeBG.gameObject.SetActive(true);
                }
                
                Utility.SetTextWithFont(m_ulCategory, string.Empty);
                Utility.SetTextWithFont(m_ulOption, m_aTempItemTbl[(int)m_eSide].desc[(int)Main.m_eLanguage]);
                
                // Without make data, the option label is moved to the piece description and the
                // method returns before the gauge is filled.
                CItemMakeData data = ItemMakeDataTbl.GetData(m_aTempItemTbl[(int)m_eSide].makeCode);
                if (data == null)
                {
                    m_ulOption.transform.localPosition = new Vector3(m_ulPieceDesc.transform.localPosition.x, m_ulPieceDesc.transform.localPosition.y, m_ulPieceDesc.transform.localPosition.z);
                    return;
                }
                int nMaxCnt = data.aInfo.material.aItem[0].nCnt;
                // The gauge fill is the owned count divided by the count the first material needs.
                // Example: 30 owned and 50 needed give 0.6 and the text "30 / 50".
                float rPieceCntSize = (float)((float)m_aTempItem[(int)m_eSide].m_Data.nCount / (float)nMaxCnt);
                m_usPieceGauge.fillAmount = rPieceCntSize;
                Utility.SetTextWithFont(m_ulPieceCnt, m_aTempItem[(int)m_eSide].m_Data.nCount + " / " + nMaxCnt);
                m_goMakeInfo.SetActive(false);
                // The category and option text start 120 units below the piece description.
                m_ulCategory.transform.localPosition = new Vector3(m_ulPieceDesc.transform.localPosition.x, m_ulPieceDesc.transform.localPosition.y - 120, m_ulPieceDesc.transform.localPosition.z);
                m_ulOption.transform.localPosition = m_ulCategory.transform.localPosition;

                m_ulCategory.gameObject.SetActive(true);
                m_usPieceLine.gameObject.SetActive(true);
                m_ulOption.gameObject.SetActive(true);                
                break;
            // Soul stones stack the equip type, options and soul set bonuses. Row 0 is not filled
            // with a base stat.
            case eItemType.SoulStone:
                if (m_aTempItem[(int)m_eSide] == null)
                    return;

                m_ulCategory.gameObject.SetActive(false);
                m_ulOption.gameObject.SetActive(false);

                float rHeight2 = 0f;

                _UpdateUI_Tooltip_EquipType(ref rHeight2);
                _UpdateUI_Tooltip_ItemOption(ref rHeight2);                
                _UpdateUI_Tooltip_SoulStoneSetItemOption(ref rHeight2);
                break;
            // Any other type shows only the table description, at the category position.
            default:
                m_goMakeInfo.SetActive(false);
                Utility.SetTextWithFont(m_ulCategory, string.Empty);
                Utility.SetTextWithFont(m_ulOption, m_aTempItemTbl[(int)m_eSide].desc[(int)Main.m_eLanguage]);
                m_ulOption.transform.localPosition = m_ulCategory.transform.localPosition;

                m_ulCategory.gameObject.SetActive(true);
                m_ulOption.gameObject.SetActive(true);

                break;
        }
    }

    /// <summary>
    /// Sets the name label from the table row in the current language, colored by grade, and
    /// appends " +N" for upgraded equipment. The name must not be empty, because its first
    /// character is read.
    /// </summary>
    public void _UpdateUI_Tooltip_Name()
    {
        string strItemName = m_aTempItemTbl[(int)m_eSide].aName[(int)Main.m_eLanguage];

        // A name starting with '[' keeps the label's current color, since NGUI reads a leading
        // bracket as inline color markup. Grades outside 0 to 5 also keep the current color.
        if (strItemName[0] != '[')
        {
            switch (m_aTempItemTbl[(int)m_eSide].nGrade)
            {
                case 0:
                    m_ulName.color = ItemNameColor.m_Item_NormalColor;
                    break;
                case 1:
                    m_ulName.color = ItemNameColor.m_Item_MagicColor;
                    break;
                case 2:
                    m_ulName.color = ItemNameColor.m_Item_RareColor;
                    break;
                case 3:
                    m_ulName.color = ItemNameColor.m_Item_MasterColor;
                    break;
                case 4:
                    m_ulName.color = ItemNameColor.m_Item_UniqueColor;
                    break;
                case 5:
                    m_ulName.color = ItemNameColor.m_Item_LegendColor;
                    break;
            }
        }

        switch (m_aTempItemTbl[(int)m_eSide].itemType)
        {
            case eItemType.Weapon:
            case eItemType.Armor:
            case eItemType.Necklace:
            case eItemType.Ring:
                // Example: upgrade level 7 appends " +7" to the name.
                if (m_aTempItem[(int)m_eSide].m_Data.byUpgrade > 0)
                {
                    strItemName += " +" + m_aTempItem[(int)m_eSide].m_Data.byUpgrade;
                }
                break;
        }

        // Book mode enlarges the label scale to 34 before the text is set.
        if (m_eMenu == eUIState.Book)
        {
            m_ulName.gameObject.transform.localScale = new Vector3(34f,34f,1f);
        }
        Utility.SetTextWithFont(m_ulName, strItemName);
        // The line width is capped at 460, and ResizeLabel_X is given the same limit.
        float rMaxX = 460f;
        m_ulName.lineWidth = 460;
        CpLabel.ResizeLabel_X(m_ulName, rMaxX);
    }

    #region 장착 종류
    /// <summary>
    /// Runs the equip-type line again on the slot-1 tooltip, starting from offset 0.
    /// </summary>
    public static void _UpdateUI_EquipType_Value()
    {
        if (m_aThis[1] == null)
            return;

        float nHeight = 0f;

        m_aThis[1]._UpdateUI_Tooltip_EquipType(ref nHeight);
    }
    /// <summary>
    /// Shows the item's required class and colors it red when the unit tooltip's unit is of another
    /// class. The label moves by rHeight from where it currently sits, and rHeight then drops by
    /// the font size plus 26. Example: an rHeight of 0 on entry leaves -62 on return.
    /// </summary>
    public void _UpdateUI_Tooltip_EquipType(ref float rHeight)
    {
        // Equip types outside the range from Defencer (the first class) up to, but not including,
        // CNT get no class line.
        if ((int)m_aTempItem[(int)m_eSide].m_Tbl.eEquipType < (int)eClassType.Defencer || (int)m_aTempItem[(int)m_eSide].m_Tbl.eEquipType >= (int)eClassType.CNT)
        {
            m_ulEquipType.gameObject.SetActive(false);
            m_usEquipLine.gameObject.SetActive(false);
            return;
        }

        eClassType eClass = eClassType.CNT;
        bool bEquipAble = true;

        // Only the right side checks the class. On the left, eClass stays CNT and bEquipAble stays
        // true, so the label is always white.
        if (m_eSide == eTTSide.Right )
        {
            if (TooltipUnit.IsShow())
            {
                eClass = TooltipUnit.m_Unit.getClassType();
            }
            else
            {
                // Without the unit tooltip, the right side returns before showing the line. The
                // line stays as it was, hidden when called from _UpdateUI_Tooltip, and rHeight is
                // unchanged.
                CpDebug.Log("Can't find equipType");
                return;
            }
            
            if (eClass != m_aTempItem[(int)m_eSide].m_Tbl.eEquipType)
                bEquipAble = false;
        }    

        m_ulEquipType.gameObject.SetActive(true);
        m_usEquipLine.gameObject.SetActive(true);

        Utility.SetTextWithFont(m_ulEquipType, GetEquipTypeString(m_aTempItem[(int)m_eSide].m_Tbl.eEquipType));
        float fTemp = m_ulEquipType.transform.localPosition.y;

        // With rHeight 0, as every caller in this class passes, the label keeps its current y.
        m_ulEquipType.transform.localPosition = new Vector3(m_ulEquipType.transform.localPosition.x, rHeight + fTemp, 0);

        rHeight -= m_fFontSize;
        
        // The separator sits 4 units under the row one font step below the label.
        m_usEquipLine.transform.localPosition = new Vector3(m_usEquipLine.transform.localPosition.x, rHeight + fTemp - 4, 0);

        rHeight -= 26f;

        if (!bEquipAble)
        {
            m_ulEquipType.color = RedColor;
        }
        else
        {
            m_ulEquipType.color = WhiteColor;
        }
    }

    /// <summary>
    /// Returns the localized class name for the four classes. Any other value gives null.
    /// </summary>
    public static string GetEquipTypeString(eClassType EquipType)
    {
        switch (EquipType)
        {
            case eClassType.Defencer:
                return KW.Get("STR_EQUIPTYPE00");
            case eClassType.Attacker:
                return KW.Get("STR_EQUIPTYPE01");
            case eClassType.Supporter:
                return KW.Get("STR_EQUIPTYPE02");
            case eClassType.Mage:
                return KW.Get("STR_EQUIPTYPE03");
        }

        return null;
    }

    #endregion

    #region 아이템 처리 Tooltip

    /// <summary>
    /// Fills Default rows 1 to 4 from the shown item's or card's options, skipping entries whose
    /// effect is outside eContEff. It then lays the active rows downward from just above the
    /// equip-type label.
    /// </summary>
    public void _UpdateUI_Tooltip_ItemOption(ref float rHeight)
    {        
        CONT_EFFECT[] aCont = null;
        
        switch (m_aTTType[(int)m_eSide])
        {
            case eTTType.Item:
                aCont = m_aTempItem[(int)m_eSide].m_aOption;
                break;
            case eTTType.Card:
                aCont = m_aTempCard[(int)m_eSide].m_aOption;
                break;
        }
                     
        // Returns with rHeight unchanged when the side's type is neither item nor card.
        if (aCont == null)
            return;

        // Starts at 1 because row 0 already holds the base stat. It ends one past the last filled
        // row.
        int nItemOptionCnt = 1;
        for (int i = 0; i < (int)eDefine.DF_ITEMOPTION_COUNT; ++i)
        {
            if ((int)aCont[i].eEffect < 0 || (int)aCont[i].eEffect >= (int)eContEff.CNT)
                continue;

            Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulRand[nItemOptionCnt],GetOptionString(aCont[i].eEffect));
            Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulRand_val[nItemOptionCnt],GetValueString(aCont[i]));
            m_Desc[(int)eDescType.Default].m_ulRand[nItemOptionCnt].gameObject.SetActive(true);
            m_Desc[(int)eDescType.Default].m_ulRand_val[nItemOptionCnt].gameObject.SetActive(true);
            nItemOptionCnt += 1;
        }

        // Rows after the last filled one are hidden, so options from a previous item do not
        // remain.
        for (int nDelete = nItemOptionCnt; nDelete < m_Desc[(int)eDescType.Default].m_ulRand.Length; ++nDelete)
        {
            m_Desc[(int)eDescType.Default].m_ulRand[nDelete].gameObject.SetActive(false);
            m_Desc[(int)eDescType.Default].m_ulRand_val[nDelete].gameObject.SetActive(false);
        }


        m_Desc[(int)eDescType.Default].m_usLine.gameObject.SetActive(false);
        m_Desc[(int)eDescType.Default].m_ulOptionEtc.gameObject.SetActive(false);

        m_Desc[(int)eDescType.Default].m_goObj.SetActive(true);

        float Temp = 0f;
        float nLinePos = 0;
        float nPlusPos = 0;
        // The base y is 5 above the equip-type label, which _UpdateUI_Tooltip_EquipType has
        // already placed.
        float vPos = m_ulEquipType.transform.localPosition.y + 5;

        for (int i = 0; i < m_Desc[(int)eDescType.Default].m_ulRand.Length; ++i )
        {
            if (!m_Desc[(int)eDescType.Default].m_ulRand[i].gameObject.activeSelf)
                continue;

            // Temp collects the extra shift from wrapped rows: each row that follows a two-line
            // row moves 25 units further down.
            if (i >= 1 )
                if ( m_Desc[(int)eDescType.Default].m_ulRand[i - 1].relativeSize.y >= 2 )
                    Temp -= 25;
            // A two-line row drops its value 15 units so it lines up with the wrapped name. If it
            // is the last filled row, the next section also moves 30 units further down.
            if ( m_Desc[(int)eDescType.Default].m_ulRand[i].relativeSize.y >= 2 )
            {
                nLinePos = -15f;
                if ( i == nItemOptionCnt - 1 )
                    nPlusPos -= 30;
            }
            // Example: vPos 105 and rHeight -62 put row 0 at 43 and row 1 at 7, since rHeight
            // drops 36 per row.
            m_Desc[(int)eDescType.Default].m_ulRand[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Default].m_ulRand[i].transform.localPosition.x, vPos + rHeight + Temp, 0);
            m_Desc[(int)eDescType.Default].m_ulRand_val[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Default].m_ulRand_val[i].transform.localPosition.x, vPos + rHeight + nLinePos + Temp, 0);
            rHeight -= m_fFontSize;
            nLinePos = 0f;
        }

        if ( nItemOptionCnt <= 0 )
        {
            rHeight = m_Desc[(int)eDescType.Default].m_ulOption.transform.localPosition.y - 28f + nPlusPos;
        }
        else
        {
            // rHeight becomes an absolute y: 28 below the last filled row, or 30 further when that
            // row wraps. It reads row 0 when the item has no valid option.
            rHeight = m_Desc[(int)eDescType.Default].m_ulRand[nItemOptionCnt - 1].transform.localPosition.y - 28f + nPlusPos;
        }
    }

    
    /// <summary>
    /// Set bonus section: a header, one row per bonus tier carrying that tier's piece count, and
    /// green on tiers the wearing unit already meets. It needs the item's set table; without it the
    /// method returns with rHeight unchanged.
    /// </summary>
    public void _UpdateUI_Tooltip_SetItemOption(ref float rHeight)
    {
        if (m_aTempItem[(int)m_eSide].m_SetTbl == null)
            return;

        int nSetItemCnt = 0;

        // Rows are reset to hidden and gray before the piece count decides which turn green.
        for (int i = 0; i < 4; ++i )
        {
            m_Desc[(int)eDescType.SetItem].m_ulRand[i].gameObject.SetActive(false);
            m_Desc[(int)eDescType.SetItem].m_ulRand_val[i].gameObject.SetActive(false);
            m_Desc[(int)eDescType.SetItem].m_ulRand[i].color = GrayColor;
            m_Desc[(int)eDescType.SetItem].m_ulRand_val[i].color = GrayColor;
        }

        // Pieces are counted only when the item is worn by the unit in the unit tooltip, matched
        // by serial. The count includes the item itself.
        if (TooltipUnit.m_Unit != null && TooltipUnit.m_UnitInfo != null)
        {
            for (int i = 0; i < TooltipUnit.m_UnitInfo.equip.Length; ++i)
            {
                if ( TooltipUnit.m_UnitInfo.equip[i].m_Data.Serial == m_aTempItem[(int)m_eSide].m_Data.Serial )
                {
                    for (int j = 0; j < 4; ++j)
                    {
                        if (m_aTempItem[(int)m_eSide].m_SetTbl == TooltipUnit.m_UnitInfo.equip[j].m_SetTbl)
                        {
                            ++nSetItemCnt;
                        }
                    }
                    break;
                }
            }
        }

        int nSetOptionCnt = 0;
        Utility.SetTextWithFont(m_Desc[(int)eDescType.SetItem].m_ulOption, KW.Get("STR_SetItem01"));
        m_Desc[(int)eDescType.SetItem].m_ulOption.gameObject.SetActive(true);

        CONT_EFFECT[] aCont = m_aTempItem[(int)m_eSide].m_SetTbl.EffData;

        if (aCont == null)
            return;

        // Every EffData entry but the last is listed, stopping at the first effect outside
        // eContEff.
        for (int i = 0; i < aCont.Length - 1; ++i)
        {
            if ((int)aCont[i].eEffect < 0 || (int)aCont[i].eEffect >= (int)eContEff.CNT)
                break;

            // Row i is labelled with piece count i + 2, so the first row is the two-piece bonus.
            Utility.SetTextWithFont(m_Desc[(int)eDescType.SetItem].m_ulRand[i], KW.Get("STR_SetItem00") + (i + 2).ToString() + " " + GetOptionString(aCont[i].eEffect));
            Utility.SetTextWithFont(m_Desc[(int)eDescType.SetItem].m_ulRand_val[i], GetValueString(aCont[i]));
            m_Desc[(int)eDescType.SetItem].m_ulRand[i].gameObject.SetActive(true);
            m_Desc[(int)eDescType.SetItem].m_ulRand_val[i].gameObject.SetActive(true);
            nSetOptionCnt += 1;

            // Tier i is met when at least i + 2 pieces are worn. Example: 3 pieces turn rows 0 and
            // 1 green and leave row 2 gray.
            if (nSetItemCnt - i >= 2)
            {
                m_Desc[(int)eDescType.SetItem].m_ulRand[i].color = GreenColor;
                m_Desc[(int)eDescType.SetItem].m_ulRand_val[i].color = GreenColor;
            }
        }

        // The separator goes 4 units under the incoming offset, the header 26 units below that,
        // and the rows start 26 units below the header.
        m_Desc[(int)eDescType.SetItem].m_usLine.gameObject.SetActive(true);
        m_Desc[(int)eDescType.SetItem].m_usLine.transform.localPosition = new Vector3(m_Desc[(int)eDescType.SetItem].m_usLine.transform.localPosition.x, rHeight - 4, 0);
        rHeight -= 26f;

        m_Desc[(int)eDescType.SetItem].m_ulOption.transform.localPosition = new Vector3(m_Desc[(int)eDescType.SetItem].m_ulOption.transform.localPosition.x, rHeight, 0);
        m_Desc[(int)eDescType.SetItem].m_ulOption_val.transform.localPosition = new Vector3(m_Desc[(int)eDescType.SetItem].m_ulOption_val.transform.localPosition.x, rHeight, 0);
        rHeight -= 26f;

        float Temp = 0f;
        float nLinePos = 0;
        float nPlusPos = 0;

        // Wrapped rows are handled as in the option pass, but with a 30-unit shift.
        for ( int i = 0; i < 4; ++i )
        {
            if (!m_Desc[(int)eDescType.SetItem].m_ulRand[i].gameObject.activeSelf)
                continue;

            if ( i >= 1 )
                if ( m_Desc[(int)eDescType.SetItem].m_ulRand[i - 1].relativeSize.y >= 2 )
                    Temp -= 30;
            if ( m_Desc[(int)eDescType.SetItem].m_ulRand[i].relativeSize.y >= 2 )
            {
                nLinePos = -15f;
                if ( i == nSetOptionCnt - 1 )
                    nPlusPos -= 30;
            }
            m_Desc[(int)eDescType.SetItem].m_ulRand[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.SetItem].m_ulRand[i].transform.localPosition.x, rHeight + Temp, 0);
            m_Desc[(int)eDescType.SetItem].m_ulRand_val[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.SetItem].m_ulRand_val[i].transform.localPosition.x, rHeight + nLinePos + Temp , 0);
            nLinePos = 0f;
            rHeight -= m_fFontSize;
        }

        m_Desc[(int)eDescType.SetItem].m_ulOptionEtc.gameObject.SetActive(false);

        m_Desc[(int)eDescType.SetItem].m_goObj.SetActive(true);       

        // The next section starts 26 units below the last bonus row.
        rHeight = m_Desc[(int)eDescType.SetItem].m_ulRand[nSetOptionCnt - 1].transform.localPosition.y - 26f + nPlusPos;
    }

    /// <summary>
    /// Soul stone version of the set section. Pieces are counted from the five equip slots of the
    /// open soul scroll tooltip, and every EffData entry is listed, including the last.
    /// </summary>
    public void _UpdateUI_Tooltip_SoulStoneSetItemOption(ref float rHeight)
    {
        if (m_aTempItem[(int)m_eSide].m_SetTbl == null)
            return;

        int nSetItemCnt = 0;

        for (int i = 0; i < 4; ++i)
        {
            m_Desc[(int)eDescType.SetItem].m_ulRand[i].gameObject.SetActive(false);
            m_Desc[(int)eDescType.SetItem].m_ulRand_val[i].gameObject.SetActive(false);
            m_Desc[(int)eDescType.SetItem].m_ulRand[i].color = GrayColor;
            m_Desc[(int)eDescType.SetItem].m_ulRand_val[i].color = GrayColor;
        }
        // Without the soul scroll tooltip, no pieces are counted and every tier stays gray.
        if (TooltipSoulScroll.IsShow())
        {
            for (int i = 0; i < TooltipSoulScroll.m_This.m_aEquip.Length; ++i)
            {
                if (TooltipSoulScroll.m_This.m_aEquip[i] == null)
                    continue;
                if ( TooltipSoulScroll.m_This.m_aEquip[i].m_Tbl == m_aTempItem[(int)m_eSide].m_Tbl)
                {                    
                    // Counting happens once, for the first scroll slot whose stone has this item's
                    // table row.
                    for (int j = 0; j < 5; ++j)
                    {
                        if (TooltipSoulScroll.m_This.m_aEquip[j].m_Item == null)
                            continue;
                        if (m_aTempItem[(int)m_eSide].m_SetTbl == TooltipSoulScroll.m_This.m_aEquip[j].m_Item.m_SetTbl)
                        {
                            ++nSetItemCnt;
                        }
                    }
                    break;
                }
            }
        }
        
        int nSetOptionCnt = 0;
        Utility.SetTextWithFont(m_Desc[(int)eDescType.SetItem].m_ulOption, KW.Get("STR_SetItem01"));
        m_Desc[(int)eDescType.SetItem].m_ulOption.gameObject.SetActive(true);

        CONT_EFFECT[] aCont = m_aTempItem[(int)m_eSide].m_SetTbl.EffData;

        if (aCont == null)
            return;

        for (int i = 0; i < aCont.Length; ++i)
        {
            if ((int)aCont[i].eEffect < 0 || (int)aCont[i].eEffect >= (int)eContEff.CNT)
                break;

            Utility.SetTextWithFont(m_Desc[(int)eDescType.SetItem].m_ulRand[i], KW.Get("STR_SetItem00") + (i + 2).ToString() + " " + GetOptionString(aCont[i].eEffect));
            Utility.SetTextWithFont(m_Desc[(int)eDescType.SetItem].m_ulRand_val[i], GetValueString(aCont[i]));
            m_Desc[(int)eDescType.SetItem].m_ulRand[i].gameObject.SetActive(true);
            m_Desc[(int)eDescType.SetItem].m_ulRand_val[i].gameObject.SetActive(true);
            nSetOptionCnt += 1;

            if (nSetItemCnt - i >= 2)
            {
                m_Desc[(int)eDescType.SetItem].m_ulRand[i].color = GreenColor;
                m_Desc[(int)eDescType.SetItem].m_ulRand_val[i].color = GreenColor;
            }
        }

        m_Desc[(int)eDescType.SetItem].m_usLine.gameObject.SetActive(true);
        m_Desc[(int)eDescType.SetItem].m_usLine.transform.localPosition = new Vector3(m_Desc[(int)eDescType.SetItem].m_usLine.transform.localPosition.x, rHeight - 4, 0);
        rHeight -= 26f;

        m_Desc[(int)eDescType.SetItem].m_ulOption.transform.localPosition = new Vector3(m_Desc[(int)eDescType.SetItem].m_ulOption.transform.localPosition.x, rHeight, 0);
        m_Desc[(int)eDescType.SetItem].m_ulOption_val.transform.localPosition = new Vector3(m_Desc[(int)eDescType.SetItem].m_ulOption_val.transform.localPosition.x, rHeight, 0);
        rHeight -= 26f;

        float Temp = 0f;
        float nLinePos = 0;
        float nPlusPos = 0;

        for (int i = 0; i < 4; ++i)
        {
            if (!m_Desc[(int)eDescType.SetItem].m_ulRand[i].gameObject.activeSelf)
                continue;

            if (i >= 1)
                if (m_Desc[(int)eDescType.SetItem].m_ulRand[i - 1].relativeSize.y >= 2)
                    Temp -= 30;
            if (m_Desc[(int)eDescType.SetItem].m_ulRand[i].relativeSize.y >= 2)
            {
                nLinePos = -15f;
                if (i == nSetOptionCnt - 1)
                    nPlusPos -= 30;
            }
            m_Desc[(int)eDescType.SetItem].m_ulRand[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.SetItem].m_ulRand[i].transform.localPosition.x, rHeight + Temp, 0);
            m_Desc[(int)eDescType.SetItem].m_ulRand_val[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.SetItem].m_ulRand_val[i].transform.localPosition.x, rHeight + nLinePos + Temp, 0);
            nLinePos = 0f;
            rHeight -= m_fFontSize;
        }

        m_Desc[(int)eDescType.SetItem].m_ulOptionEtc.gameObject.SetActive(false);

        m_Desc[(int)eDescType.SetItem].m_goObj.SetActive(true);

        rHeight = m_Desc[(int)eDescType.SetItem].m_ulRand[nSetOptionCnt - 1].transform.localPosition.y - 26f + nPlusPos;
    }


    /// <summary>
    /// Upgrade section for an upgraded item: a header with the level, row 0 with the base stat
    /// bonus from the upgrade table, and one extra option for every five levels. At level 0 the
    /// rows stay hidden and rHeight is unchanged.
    /// </summary>
    public void _UpdateUI_Tooltip_ItemUpgradeOption(ref float rHeight)
    {
        for (int i = 0; i < 4; ++i)
        {
            m_Desc[(int)eDescType.Upgrade].m_ulRand[i].gameObject.SetActive(false);
            m_Desc[(int)eDescType.Upgrade].m_ulRand_val[i].gameObject.SetActive(false);
        }


        if (m_aTempItem[(int)m_eSide].m_Data.byUpgrade <= 0)
            return;
        
        // The header value is the level followed by a localized suffix.
        Utility.SetTextWithFont(m_Desc[(int)eDescType.Upgrade].m_ulOption,KW.Get("STR_CARDTOOLTIP_03"));
        Utility.SetTextWithFont(m_Desc[(int)eDescType.Upgrade].m_ulOption_val, m_aTempItem[(int)m_eSide].m_Data.byUpgrade.ToString() + KW.Get("STR_ITUPGRADE_21_20"));
        m_Desc[(int)eDescType.Upgrade].m_ulOption.gameObject.SetActive(true);
        m_Desc[(int)eDescType.Upgrade].m_ulOption_val.gameObject.SetActive(true);

        // A missing upgrade row is logged and leaves row 0's value as it was, but the section is
        // still laid out.
        CEquipUpgradeData UpgradeTbl = EquipUpgradeTbl.GetData(m_aTempItemTbl[(int)m_eSide].UpgradeCode);
        if (UpgradeTbl == null)
        {
            CpDebug.Log("Wrong EquipUpgrade Data - call by DC");
        }
        int nCount = 0;
        Utility.SetTextWithFont(m_Desc[(int)eDescType.Upgrade].m_ulRand[nCount], GetOptionFromItemType(m_aTempItemTbl[(int)m_eSide].itemType));
        if (UpgradeTbl != null)
        {
            // aPlus is indexed by level minus one. Example: level 12 reads aPlus[11].
            Utility.SetTextWithFont(m_Desc[(int)eDescType.Upgrade].m_ulRand_val[nCount], "+" + UpgradeTbl.aPlus[m_aTempItem[(int)m_eSide].m_Data.byUpgrade - 1]);
        }
        
        m_Desc[(int)eDescType.Upgrade].m_ulRand[nCount].gameObject.SetActive(true);
        m_Desc[(int)eDescType.Upgrade].m_ulRand_val[nCount].gameObject.SetActive(true);
        ++nCount;

        CONT_EFFECT[] aCont = m_aTempItem[(int)m_eSide].m_aUpExOption;

        if (aCont == null)
            return;

        // One extra option per five levels, using integer division. Example: level 12 gives 2,
        // which reads m_aUpExOption[0] and [1]; level 4 gives none.
        int nMaxUpgradeCount = m_aTempItem[(int)m_eSide].m_Data.byUpgrade / 5;

        for (int i = 0; i < nMaxUpgradeCount; ++i)
        {
            if ((int)aCont[i].eEffect < 0 || (int)aCont[i].eEffect >= (int)eContEff.CNT)
                continue;

            Utility.SetTextWithFont(m_Desc[(int)eDescType.Upgrade].m_ulRand[nCount], GetOptionString(aCont[i].eEffect));
            Utility.SetTextWithFont(m_Desc[(int)eDescType.Upgrade].m_ulRand_val[nCount], GetValueString(aCont[i]));
            m_Desc[(int)eDescType.Upgrade].m_ulRand[nCount].gameObject.SetActive(true);
            m_Desc[(int)eDescType.Upgrade].m_ulRand_val[nCount].gameObject.SetActive(true);
            nCount += 1;
        }

        if ( nCount <= 0 )
        {
            m_Desc[(int)eDescType.Upgrade].m_goObj.SetActive(false);
            return;
        }

        m_Desc[(int)eDescType.Upgrade].m_usLine.gameObject.SetActive(true);
       
        m_Desc[(int)eDescType.Upgrade].m_usLine.transform.localPosition = new Vector3(m_Desc[(int)eDescType.Upgrade].m_usLine.transform.localPosition.x, rHeight - 4, 0);
        rHeight -= 26f;
        m_Desc[(int)eDescType.Upgrade].m_ulOption.transform.localPosition = new Vector3(m_Desc[(int)eDescType.Upgrade].m_ulOption.transform.localPosition.x, rHeight, 0);
        m_Desc[(int)eDescType.Upgrade].m_ulOption_val.transform.localPosition = new Vector3(m_Desc[(int)eDescType.Upgrade].m_ulOption_val.transform.localPosition.x, rHeight, 0);
        rHeight -= 26f;

        float Temp = 0f;
        float nLinePos = 0;
        float nPlusPos = 0;
        // Rows are laid out as in the other sections, and values drop 15 units for wrapped names.
        for (int i = 0; i < 4; ++i)
        {
            if (!m_Desc[(int)eDescType.Upgrade].m_ulRand[i].gameObject.activeSelf)
                continue;

            if (i >= 1)
                if (m_Desc[(int)eDescType.Upgrade].m_ulRand[i - 1].relativeSize.y >= 2)
                    Temp -= 30;

            if (m_Desc[(int)eDescType.Upgrade].m_ulRand[i].relativeSize.y >= 2)
            {
                nLinePos = -15f;
                if (i == nCount - 1)
                    nPlusPos -= 30;
            }

            m_Desc[(int)eDescType.Upgrade].m_ulRand[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Upgrade].m_ulRand[i].transform.localPosition.x, rHeight + Temp, 0);
            m_Desc[(int)eDescType.Upgrade].m_ulRand_val[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Upgrade].m_ulRand_val[i].transform.localPosition.x, rHeight + nLinePos + Temp, 0);
            nLinePos = 0f;
            rHeight -= m_fFontSize;
        }
        m_Desc[(int)eDescType.Upgrade].m_ulOptionEtc.gameObject.SetActive(false);

        m_Desc[(int)eDescType.Upgrade].m_goObj.SetActive(true);
        
        // The next section starts 26 units below the last upgrade row.
        rHeight = m_Desc[(int)eDescType.Upgrade].m_ulRand[nCount - 1].transform.localPosition.y - 26f + nPlusPos;
    }

    /// <summary>
    /// Lists the options of the cards in the item's two card slots. Only part of each card's
    /// options applies: weapons and rings show card options 0 and 1, and other equipment shows
    /// options 2 and above. The section is hidden when the tooltip shows a card or when no card
    /// contributes a row.
    /// </summary>
    public void _UpdateUI_Tooltip_ItemCardOption(ref float rHeight)
    {
        // 옵션이 카드일 경우
        if (m_aTTType[(int)m_eSide] == eTTType.Card)
        {
            m_Desc[(int)eDescType.Card].m_goObj.SetActive(false);
            return;
        }

        int nCardCount = 0;
        // Rows are filled in order across both cards, so a single nCardCount indexes them.
        for (int i = 0; i < 2; ++i)
        {
            if (!m_aTempItem[(int)m_eSide].m_aCard[i].IsValid())
                continue;

            CONT_EFFECT[] aCont = m_aTempItem[(int)m_eSide].m_aCard[i].m_aOption;

            if (aCont == null)
                continue;

            for (int j = 0; j < (int)eDefine.DF_ITEMOPTION_COUNT; ++j)
            {
                if (m_aTempItemTbl[(int)m_eSide].itemType == eItemType.Weapon || m_aTempItemTbl[(int)m_eSide].itemType == eItemType.Ring)
                {
                    if (j >= 2)
                        continue;
                }
                else
                {
                    if (j < 2)
                        continue;
                }

                if ((int)aCont[j].eEffect < 0 || (int)aCont[j].eEffect >= (int)eContEff.CNT)
                    continue;
                else
                {
                    Utility.SetTextWithFont(m_Desc[(int)eDescType.Card].m_ulRand[nCardCount],GetOptionString(aCont[j].eEffect));
                    Utility.SetTextWithFont(m_Desc[(int)eDescType.Card].m_ulRand_val[nCardCount],GetValueString(aCont[j]));
                    m_Desc[(int)eDescType.Card].m_ulRand[nCardCount].gameObject.SetActive(true);
                    m_Desc[(int)eDescType.Card].m_ulRand_val[nCardCount].gameObject.SetActive(true);
                    nCardCount += 1;
                }

            }
        }

        // Rows past the last filled one are hidden.
        for ( int i = nCardCount; i < 4; ++i )
        {
            m_Desc[(int)eDescType.Card].m_ulRand[i].gameObject.SetActive(false);
            m_Desc[(int)eDescType.Card].m_ulRand_val[i].gameObject.SetActive(false);
        }

        if (nCardCount <= 0)
        {
            m_Desc[(int)eDescType.Card].m_goObj.SetActive(false);
            return;
        }

        m_Desc[(int)eDescType.Card].m_ulOption.gameObject.SetActive(true);
        m_Desc[(int)eDescType.Card].m_ulOption_val.gameObject.SetActive(false);
        Utility.SetTextWithFont(m_Desc[(int)eDescType.Card].m_ulOption, KW.Get("STR_CARDTOOLTIP_02"));
        m_Desc[(int)eDescType.Card].m_usLine.gameObject.SetActive(true);
        
        // The separator goes 4 units under the incoming offset, the header 26 units below that,
        // and the rows 26 units below the header. The value label beside the header is hidden.
        m_Desc[(int)eDescType.Card].m_usLine.transform.localPosition = new Vector3(m_Desc[(int)eDescType.Card].m_usLine.transform.localPosition.x, rHeight - 4, 0);
        rHeight -= 26f;
        m_Desc[(int)eDescType.Card].m_ulOption.transform.localPosition = new Vector3(m_Desc[(int)eDescType.Card].m_ulOption.transform.localPosition.x, rHeight, 0);
        rHeight -= 26f;


        float Temp = 0f;
        float nLinePos = 0;
        for (int i = 0; i < 4; ++i)
        {
            if (!m_Desc[(int)eDescType.Card].m_ulRand[i].gameObject.activeSelf)
                continue;

            if (i >= 1)
                if (m_Desc[(int)eDescType.Card].m_ulRand[i - 1].relativeSize.y >= 2)
                    Temp -= 30;

            if (m_Desc[(int)eDescType.Card].m_ulRand[i].relativeSize.y >= 2)
            {
                nLinePos = -15f;
            }

            m_Desc[(int)eDescType.Card].m_ulRand[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Card].m_ulRand[i].transform.localPosition.x, rHeight + Temp, 0);
            m_Desc[(int)eDescType.Card].m_ulRand_val[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Card].m_ulRand_val[i].transform.localPosition.x, rHeight + nLinePos + Temp, 0);
            nLinePos = 0f;
            rHeight -= m_fFontSize;
        }

        m_Desc[(int)eDescType.Card].m_ulOptionEtc.gameObject.SetActive(false);

        m_Desc[(int)eDescType.Card].m_goObj.SetActive(true);
        
        // Here the next section starts 26 units below the last row, with no extra shift for a
        // wrapped last row as in the other sections.
        rHeight = m_Desc[(int)eDescType.Card].m_ulRand[nCardCount - 1].transform.localPosition.y - 26f;
    }

    /// <summary>
    /// Card tooltip layout: the first two card options go under one header and the rest under a
    /// second header. It starts at y 139 and steps 30 per row.
    /// </summary>
    public void _UpdateUI_Tooltip_CardOption()
    {
        CONT_EFFECT[] aCont = m_aTempCard[(int)m_eSide].m_aOption;

        if (aCont == null)
            return;

        float rHeight = 139f;
        m_Desc[(int)eDescType.Default].m_ulOption.gameObject.SetActive(false);
        m_Desc[(int)eDescType.Default].m_ulOption_val.gameObject.SetActive(false);
        m_Desc[(int)eDescType.Default].m_goObj.SetActive(true);

        m_Desc[(int)eDescType.Default].m_ulOptionEtc.gameObject.SetActive(true);
        m_Desc[(int)eDescType.Default].m_usLine.gameObject.SetActive(false);

        int nCardCount = 0;
        for (int i = 0; i < 2; ++i)
        {
            // Options 0 and 1 fill rows 0 and 1 directly, so a missing option leaves its row
            // hidden.
            if ((int)aCont[i].eEffect < 0 || (int)aCont[i].eEffect >= (int)eContEff.CNT)
            {
                m_Desc[(int)eDescType.Default].m_ulRand[i].gameObject.SetActive(false);
                m_Desc[(int)eDescType.Default].m_ulRand_val[i].gameObject.SetActive(false);
            }
            else
            {
                Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulRand[i], GetOptionString(aCont[i].eEffect));
                Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulRand_val[i], GetValueString(aCont[i]));
                m_Desc[(int)eDescType.Default].m_ulRand[i].gameObject.SetActive(true);
                m_Desc[(int)eDescType.Default].m_ulRand_val[i].gameObject.SetActive(true);
                nCardCount += 1;
            }
        }

        float Temp = 0f;
        float nLinePos = 0f;
        float nPlusPos = 0f;
        if ( nCardCount > 0 )
        {
            m_Desc[(int)eDescType.Default].m_ulOption.gameObject.SetActive(true);
            // The header is scaled to 35, and the rows start 40 units below the starting y.
            m_Desc[(int)eDescType.Default].m_ulOption.transform.localScale = new Vector3(35f, 35f, 35f);
            Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulOption, KW.Get("STR_CARDTOOLTIP_00"));
            rHeight -= 40;

            for (int i = 0; i < 2; ++i)
            {
                if (m_Desc[(int)eDescType.Default].m_ulRand[i].gameObject.activeSelf)
                {
                    if (i >= 1)
                        if (m_Desc[(int)eDescType.Default].m_ulRand[i - 1].relativeSize.y >= 2)
                            Temp -= 30;

                    // A wrapped row drops its value 15 units and, through nPlusPos, pushes the
                    // second group 30 units down.
                    if (m_Desc[(int)eDescType.Default].m_ulRand[i].relativeSize.y >= 2)
                    {
                        nLinePos = -15f;
                        nPlusPos -= 30;
                    }

                    m_Desc[(int)eDescType.Default].m_ulRand[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Default].m_ulRand[i].transform.localPosition.x, rHeight + Temp, 0);
                    m_Desc[(int)eDescType.Default].m_ulRand_val[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Default].m_ulRand_val[i].transform.localPosition.x, rHeight + Temp + nLinePos, 0);

                    rHeight -= 30f;
                    nLinePos = 0f;
                }
            }
        }

        // nCardCount is reused to count the second group.
        nCardCount = 0;
        for (int i = 2; i < (int)eDefine.DF_ITEMOPTION_COUNT; ++i)
        {
            if ((int)aCont[i].eEffect < 0 || (int)aCont[i].eEffect >= (int)eContEff.CNT)
            {
                m_Desc[(int)eDescType.Default].m_ulRand[i].gameObject.SetActive(false);
                m_Desc[(int)eDescType.Default].m_ulRand_val[i].gameObject.SetActive(false);
            }
            else
            {
                Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulRand[i], GetOptionString(aCont[i].eEffect));
                Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulRand_val[i], GetValueString(aCont[i]));
                m_Desc[(int)eDescType.Default].m_ulRand[i].gameObject.SetActive(true);
                m_Desc[(int)eDescType.Default].m_ulRand_val[i].gameObject.SetActive(true);
                nCardCount += 1;
            }
        }

        // The second header goes 20 units below the last first-group row, plus any wrap shift, and
        // its rows start 40 units below the header.
        if (nCardCount > 0)
        {
            rHeight -= 20f;
            m_Desc[(int)eDescType.Default].m_ulOptionEtc.gameObject.SetActive(true);
            m_Desc[(int)eDescType.Default].m_ulOptionEtc.transform.localScale = new Vector3(35f, 35f, 35f);
            Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulOptionEtc, KW.Get("STR_CARDTOOLTIP_01"));
            m_Desc[(int)eDescType.Default].m_ulOptionEtc.transform.localPosition = new Vector3(m_Desc[(int)eDescType.Default].m_ulOptionEtc.transform.localPosition.x, rHeight + nPlusPos, 0);
            rHeight -= 40;

            Temp = 0;
            for (int i = 2; i < (int)eDefine.DF_ITEMOPTION_COUNT; ++i)
            {
                if (m_Desc[(int)eDescType.Default].m_ulRand[i].gameObject.activeSelf)
                {
                    if (i >= 1)
                        if (m_Desc[(int)eDescType.Default].m_ulRand[i - 1].relativeSize.y >= 2)
                            Temp -= 30;

                    if (m_Desc[(int)eDescType.Default].m_ulRand[i].relativeSize.y >= 2)
                    {
                        nLinePos = -15f;
                    }

                    m_Desc[(int)eDescType.Default].m_ulRand[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Default].m_ulRand[i].transform.localPosition.x, rHeight + Temp + nPlusPos, 0);
                    m_Desc[(int)eDescType.Default].m_ulRand_val[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Default].m_ulRand_val[i].transform.localPosition.x, rHeight + Temp + nLinePos + nPlusPos, 0);

                    rHeight -= 30f;
                    nLinePos = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Fills the make-info panel for a design: the resulting unit or item and, for an item, its
    /// base stat range, each guaranteed option, and a line giving how many random options follow.
    /// Returns early for non-designs or when the option label arrays are null.
    /// </summary>
    public void _UpdateUI_Tooltip_Design(CItem item, float fPosY)
    {
        if (item.m_Tbl.itemType != eItemType.Design)
            return;

        if (m_ulMakeOpt == null || m_ulMakeOptValue == null)
        {
            CpDebug.Log("m_ulMakeOpt or m_ulMakeOptValue null");
            return;
        }

        m_Item.gameObject.SetActive(false);
        m_ulMakeAbility.gameObject.SetActive(false);
        m_ulMakeAbilValue.gameObject.SetActive(false);

        // When no make data exists for the design's code, the panel keeps its previous state.
        CItemMakeData data = ItemMakeDataTbl.GetData(item.m_Tbl.makeCode);

        if (data != null)
        {
            switch (data.aInfo.nResultType)
            { 
                case 0: // Unit
                    {
                        CUnitData unitResult = UnitTbl.GetData(data.aInfo.resultItem);
                        if (unitResult != null)
                        {
                            m_cpMakeSlot.gameObject.SetActive(false);
                            // A unit result shows only its icon, name and title. All option rows
                            // and the random-option line are hidden.
                            m_cpMakeUnit.UpdateUI(unitResult,false);
                            m_cpMakeUnit.m_Grade.gameObject.SetActive(true);
                            m_cpMakeUnit.gameObject.SetActive(true);
                            Utility.SetTextWithFont(m_ulMakeInfoTitle, KW.Get("STR_ITMAKE_23_1"));
                            Utility.SetTextWithFont(m_ulMakeItemName, unitResult.aName[(int)Main.m_eLanguage]);
                            for ( int i = 0; i < m_ulMakeOpt.Length; ++i )
                            {
                                m_ulMakeOpt[i].gameObject.SetActive(false);
                            }
                            for ( int i = 0; i < m_ulMakeOptValue.Length; ++i )
                            {
                                m_ulMakeOptValue[i].gameObject.SetActive(false);
                            }
                            m_ulRandomOpCount.gameObject.SetActive(false);
                            m_goMakeInfo.SetActive(true);
                        }
                    }
                    break;
                case 1: // item
                    {
                        CItemData itemResult = ItemTbl.GetData(data.aInfo.resultItem);
                        if ( itemResult != null )
                        {
                            m_cpMakeSlot.gameObject.SetActive(true);
                            m_cpMakeUnit.gameObject.SetActive(false);
                            m_cpMakeSlot.UpdateData(itemResult);
                            int nCount = 0;
                            Utility.SetTextWithFont(m_ulMakeInfoTitle, KW.Get("STR_ITMAKE_23_1"));
                            Utility.SetTextWithFont(m_ulMakeItemName, itemResult.aName[(int)Main.m_eLanguage]);
                            // Row 0 names the result's base stat and shows the min ~ max of its
                            // base value. Non-equipment leaves the name empty.
                            switch (itemResult.itemType)
                            { 
                                case eItemType.Weapon:
                                    {
                                        Utility.SetTextWithFont(m_ulMakeOpt[nCount],GetOptionString(eContEff.AD));
                                        break;
                                    }
                                case eItemType.Ring:
                                    {
                                        Utility.SetTextWithFont(m_ulMakeOpt[nCount],GetOptionString(eContEff.AP));
                                        break;
                                    }
                                case eItemType.Necklace:
                                    {
                                        Utility.SetTextWithFont(m_ulMakeOpt[nCount],GetOptionString(eContEff.APReg));
                                        break;
                                    }
                                case eItemType.Armor:
                                    {
                                        Utility.SetTextWithFont(m_ulMakeOpt[nCount],GetOptionString(eContEff.ADDef));
                                        break;
                                    }
                                default:
                                    {
                                        Utility.SetTextWithFont(m_ulMakeOpt[nCount],string.Empty);
                                        break;
                                    }
                            }
                            Utility.SetTextWithFont(m_ulMakeOptValue[nCount], itemResult.nValueMin.ToString() + " ~ " + itemResult.nValueMax.ToString());
                            int nRandOptionCount = 0;
                            int nTotalOptionCount = 0;
                            int nTotalOption = 0;
                            // Three counts are taken over the result's option table. nTotalOption
                            // counts entries with a positive rate. nRandOptionCount counts those
                            // with a rate of 1000 or more. nTotalOptionCount counts those whose
                            // option row also has a first rate of 1000 or more; only these get a
                            // row.
                            for ( int i = 0; i < itemResult.aItemOpt.Length; ++i )
                            {
                                if (itemResult.aItemOpt[i].nRate <= 0)
                                    continue;

                                if (itemResult.aItemOpt[i].nRate >= 1000)
                                {
                                    CItemOptionData temp = ItemOptionTbl.GetData(itemResult.aItemOpt[i].option);
                                    CONT_EFFECT conttemp = new CONT_EFFECT();
                                    conttemp.eEffect = (eContEff)temp.aOption[0].nOption;
                                    ++nRandOptionCount;
                                    if (temp.aOption[0].nRate >= 1000)
                                    {
                                        ++nCount;
                                        ++nTotalOptionCount;
                                        CItem.ConvertOptionEffToContEff((eOptionEff)temp.aOption[0].nOption,temp.aOption[0].fMin, ref conttemp);
                                        Utility.SetTextWithFont(m_ulMakeOpt[nCount], "[FAA802]" + KW.Get("STR_MENU_OPTION") + nTotalOptionCount.ToString() + " [737A82]" + GetOptionString(conttemp.eEffect));
                                        // A minimum below 1 is shown as a formatted range through
                                        // GetValueString, with the flat part zeroed first so the
                                        // first value is read from the multiplier. Otherwise the
                                        // raw min and max are printed.
                                        if (temp.aOption[0].fMin < 1f)
                                        {
                                            conttemp.fAddValue = 0f;
                                            Utility.SetTextWithFont(m_ulMakeOptValue[nCount], GetValueString(conttemp));
                                            CItem.ConvertOptionEffToContEff((eOptionEff)temp.aOption[0].nOption, temp.aOption[0].fMax, ref conttemp);
                                            Utility.SetTextWithFont(m_ulMakeOptValue[nCount], m_ulMakeOptValue[nCount].text + " ~ " + GetValueString(conttemp));
                                        }
                                        else
                                        {
                                            Utility.SetTextWithFont(m_ulMakeOptValue[nCount], temp.aOption[0].fMin.ToString() + " ~ " + temp.aOption[0].fMax.ToString());
                                        }
                                        
                                        m_ulMakeOpt[nCount].gameObject.SetActive(true);
                                        m_ulMakeOptValue[nCount].gameObject.SetActive(true);
                                        // After the first table entry, each row stacks below the
                                        // previous row by 28 per line of that row. The value label
                                        // takes the row's y, lowered 14 for each line beyond the
                                        // first. Example: a previous one-line row at -40 puts this
                                        // row at -68; if this row wraps to two lines, its value
                                        // sits at -82.
                                        if (i > 0)
                                        {
                                            Vector3 vTemp = m_ulMakeOpt[nCount - 1].transform.localPosition;
                                            vTemp.y -= 28f * m_ulMakeOpt[nCount - 1].relativeSize.y;
                                            m_ulMakeOpt[nCount].transform.localPosition = vTemp;
                                            vTemp = m_ulMakeOptValue[nCount - 1].transform.localPosition;
                                            vTemp.y = m_ulMakeOpt[nCount].transform.localPosition.y;
                                            vTemp.y += 14f * (1f - m_ulMakeOpt[nCount].relativeSize.y);
                                            m_ulMakeOptValue[nCount].transform.localPosition = vTemp;
                                        }
                                    }
                                }
                                ++nTotalOption;
                            }

                            // nTempCount is the number of options that got no row, and nTempTemp
                            // is how many of those have a rate of 1000 or more. Equal counts print
                            // one number; otherwise a range is printed. Example: 5 positive-rate
                            // entries, 3 of them at 1000 or more, and 2 listed give "1 ~ 3".
                            int nTempCount = nTotalOption - nTotalOptionCount;
                            int nTempTemp = nRandOptionCount - nTotalOptionCount;
                            if (nTempCount > 0)
                            {
                                if (nTempTemp == nTempCount)
                                {
                                    Utility.SetTextWithFont(m_ulRandomOpCount, "[FFFFFF]+" + KW.Get("STR_TT_RANDOPTION") + "[FDB120] " + nTempCount.ToString() + "[-][FFFFFF]" + KW.Get("STR_MSG_PIECE"));
                                    m_ulRandomOpCount.gameObject.SetActive(true);
                                    // The random-option line goes below the last listed row, 29
                                    // units per line of that row.
                                    m_ulRandomOpCount.transform.localPosition = new Vector3(m_ulRandomOpCount.transform.localPosition.x, m_ulMakeOpt[nCount].transform.localPosition.y - (m_ulMakeOpt[nCount].relativeSize.y * 29f), m_ulRandomOpCount.transform.localPosition.z);
                                }
                                else
                                {
                                    Utility.SetTextWithFont(m_ulRandomOpCount, "[FFFFFF]+" + KW.Get("STR_TT_RANDOPTION") + "[FDB120] " + nTempTemp.ToString() + " ~ " + nTempCount.ToString() + " [-][FFFFFF]" + KW.Get("STR_MSG_PIECE"));
                                    m_ulRandomOpCount.gameObject.SetActive(true);
                                    m_ulRandomOpCount.transform.localPosition = new Vector3(m_ulRandomOpCount.transform.localPosition.x, m_ulMakeOpt[nCount].transform.localPosition.y - (m_ulMakeOpt[nCount].relativeSize.y * 29f), m_ulRandomOpCount.transform.localPosition.z);                                    
                                }
                            }
                            else
                            {
                                m_ulRandomOpCount.gameObject.SetActive(false);
                            }

                            // Rows past the last listed one are hidden.
                            for ( int i = nCount + 1; i < m_ulMakeOpt.Length; ++i )
                            {
                                m_ulMakeOpt[i].gameObject.SetActive(false);
                                m_ulMakeOptValue[i].gameObject.SetActive(false);
                            }

                            m_goMakeInfo.SetActive(true);
                        }
                    }
                    break;
            }            
        }
    }

    /// <summary>
    /// Book layout. It moves the right-side tooltip to the top tray layer, shows the black
    /// backdrop, fixes the clip range and row positions for a wider panel, and hides every button.
    /// For cards it then rebuilds the option list from the table row, showing each option name with
    /// its maximum value.
    /// </summary>
    public void _UpdateUI_Tooltip_ItemOption_Book(CItemData item, eTTType type)
    {
        bool bCard = false;
        // Uses the right-side instance whichever instance this is, consistent with _UpdateUI,
        // which always passes the right-side data.
        Utility.SetLayer(m_aThis[(int)eTTSide.Right].gameObject, LayerMask.NameToLayer("GUI_TOP_TRAY"), true);
        m_utBlack.gameObject.SetActive(true);
        m_usBG.gameObject.SetActive(false);

        m_goCardGrade.SetActive(false);
        m_Item.gameObject.transform.localPosition = new Vector3(87f, 114f, -1f);
        Vector4 vRange = m_udpDragPanel.panel.clipRange;
        // The clip centre x and width scale with the resolution rate; the height is kept.
        m_udpDragPanel.panel.clipRange = new Vector4(311f * UIMgr.fResRate, -15f, 610f * UIMgr.fResRate, vRange.w);

        // Rows sit 30 units apart starting at y 195, with names at x 225 and values at x 617.
        for ( int i = 0; i < m_Desc[(int)eDescType.Default].m_ulRand.Length; ++i )
        {
            m_Desc[(int)eDescType.Default].m_ulRand[i].transform.localPosition = new Vector3(225f, 195 - (30f * i), 0);
            m_Desc[(int)eDescType.Default].m_ulRand_val[i].transform.localPosition = new Vector3(617f, 195 - (30f * i), 0);
            m_Desc[(int)eDescType.Default].m_ulRand[i].transform.localScale = new Vector3(25f, 25f, 1f);
            m_Desc[(int)eDescType.Default].m_ulRand_val[i].transform.localScale = new Vector3(23f, 23f, 1f);
        }

        for ( int i = 0; i < m_goMenu.Length; ++i)
            m_goMenu[i].SetActive(false);

        m_goCardSlot_bg_0.SetActive(false);
        m_goCardSlot_bg_1.SetActive(false);
        m_usTitleFrame.gameObject.SetActive(false);
        switch (type)
        {
            case eTTType.Item:

                break;
            case eTTType.Card:
                // Fixed card positions. The drag panel and the scale root move left by about 300
                // units, scaled by the resolution rate, and the other values place the frame,
                // title, slot and headers.
                m_aThis[(int)eTTSide.Right].m_udpDragPanel.transform.localPosition = new Vector3(-294f * UIMgr.fResRate, -76f * UIMgr.fResRate, -70f);
                m_aThis[(int)eTTSide.Right].m_goScale.transform.localPosition = new Vector3(-310f * UIMgr.fResRate, 0, -60f);

                m_utBlack.transform.localPosition = new Vector3(310f, 0f, 10f);
                m_usPanelBG.spriteName = "Frame_RN01_NoTitleLine";
                m_usPanelBG.transform.localPosition = new Vector3(311f, -6f, 0f);
                m_usPanelBG.transform.localScale = new Vector3(720f, 382f, 1f);

                m_Card.transform.localPosition = new Vector3(64, -4f, 0);
                m_usItemType.transform.localPosition = new Vector3(0, 153f, -4f);
                m_ulName.transform.localPosition = new Vector3(49f, 150f, -5f);
                m_goTitleBtn.GetComponentInChildren<UISprite>().transform.localScale = new Vector3(33, 33, 1);
                m_goTitleBtn.transform.localPosition = new Vector3(634, 153f, -10);
                m_goTitleBtn.GetComponent<BoxCollider>().size = new Vector3(60, 60, 0);

                m_Desc[(int)eDescType.Default].m_ulOption.transform.localPosition = new Vector3(200f, 163f, 0);
                m_Desc[(int)eDescType.Default].m_ulOption.transform.localScale = new Vector3(33, 32, 1);
                m_Desc[(int)eDescType.Default].m_ulOptionEtc.transform.localPosition = new Vector3(200f, 27f, -1.5f);
                m_Desc[(int)eDescType.Default].m_ulOptionEtc.transform.localScale = new Vector3(33, 32, 1);

                m_Desc[(int)eDescType.Default].m_ulRand[0].transform.localPosition = new Vector3(191f, 109f, 0);
                m_Desc[(int)eDescType.Default].m_ulRand[2].transform.localPosition = new Vector3(191f, -10f, 0);
                m_Desc[(int)eDescType.Default].m_ulRand_val[0].transform.localPosition = new Vector3(640f, 109f, 0);
                m_Desc[(int)eDescType.Default].m_ulRand_val[0].transform.localScale = new Vector3(23f, 24f, 0);
                m_Desc[(int)eDescType.Default].m_ulRand_val[2].transform.localPosition = new Vector3(640f, -11f, 0);
                m_Desc[(int)eDescType.Default].m_ulRand_val[2].transform.localScale = new Vector3(23f, 24f, 0);

                                
                m_goCardGrade.SetActive(true);
                Utility.SetTextWithFont(m_goCardGrade.GetComponentInChildren<UILabel>(), KW.Get("STR_LODING_33_1"));
                m_aThis[(int)eTTSide.Right].m_goNextCard.SetActive(true);
                float rHeight = 140f;
                m_Desc[(int)eDescType.Default].m_ulOption.gameObject.SetActive(false);
                m_Desc[(int)eDescType.Default].m_ulOption_val.gameObject.SetActive(false);
                m_Desc[(int)eDescType.Default].m_goObj.SetActive(true);

                m_Desc[(int)eDescType.Default].m_ulOptionEtc.gameObject.SetActive(true);
                m_Desc[(int)eDescType.Default].m_usLine.gameObject.SetActive(false);

                int nCardCount = 0;
                for (int i = 0; i < 2; ++i)
                {
                    // The table's option list ends at the first option code of "-1".
                    if (item.aItemOpt[i].option == "-1")
                        break;

                    CItemOptionData temp = ItemOptionTbl.GetData(item.aItemOpt[i].option);
                    CONT_EFFECT conttemp = new CONT_EFFECT();
                    conttemp.eEffect = (eContEff)temp.aOption[0].nOption;
                    m_Desc[(int)eDescType.Default].m_ulRand[i].gameObject.SetActive(true);
                    m_Desc[(int)eDescType.Default].m_ulRand_val[i].gameObject.SetActive(true);
                    nCardCount += 1;
                    // The effect is converted once from the option's minimum to get the name, and
                    // again from its maximum to get the value.
                    CItem.ConvertOptionEffToContEff((eOptionEff)temp.aOption[0].nOption, temp.aOption[0].fMin, ref conttemp);
                    Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulRand[i], "[FFFFFF]" + GetOptionString(conttemp.eEffect));
                    CItem.ConvertOptionEffToContEff((eOptionEff)temp.aOption[0].nOption, temp.aOption[0].fMax, ref conttemp);
                    Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulRand_val[i], GetValueString(conttemp));                    
                }

                float Temp = 0f;
                float nLinePos = 0f;
                float nPlusPos = 0f;
                if (nCardCount > 0)
                {
                    m_Desc[(int)eDescType.Default].m_ulOption.gameObject.SetActive(true);
                    Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulOption, KW.Get("STR_CARDTOOLTIP_00"));
                    rHeight -= 38;

                    for (int i = 0; i < 2; ++i)
                    {
                        if (m_Desc[(int)eDescType.Default].m_ulRand[i].gameObject.activeSelf)
                        {
                            if (i >= 1)
                                if (m_Desc[(int)eDescType.Default].m_ulRand[i - 1].relativeSize.y >= 2)
                                    Temp -= 25;

                            // Book rows use 25-unit steps and a 10-unit value drop for wrapped
                            // names.
                            if (m_Desc[(int)eDescType.Default].m_ulRand[i].relativeSize.y >= 2)
                            {
                                nLinePos = -10f;
                                nPlusPos -= 25;
                            }

                            m_Desc[(int)eDescType.Default].m_ulRand[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Default].m_ulRand[i].transform.localPosition.x, rHeight + Temp, 0);
                            m_Desc[(int)eDescType.Default].m_ulRand_val[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Default].m_ulRand_val[i].transform.localPosition.x, rHeight + Temp + nLinePos, 0);

                            rHeight -= 25f;
                            nLinePos = 0f;
                        }
                    }
                }

                for (int i = 2; i < (int)eDefine.DF_ITEMOPTION_COUNT; ++i)
                {
                    if (item.aItemOpt[i].option == "-1")
                        break;

                    CItemOptionData temp = ItemOptionTbl.GetData(item.aItemOpt[i].option);
                    CONT_EFFECT conttemp = new CONT_EFFECT();
                    conttemp.eEffect = (eContEff)temp.aOption[0].nOption;
                    m_Desc[(int)eDescType.Default].m_ulRand[i].gameObject.SetActive(true);
                    m_Desc[(int)eDescType.Default].m_ulRand_val[i].gameObject.SetActive(true);
                    nCardCount += 1;
                    CItem.ConvertOptionEffToContEff((eOptionEff)temp.aOption[0].nOption,temp.aOption[0].fMin, ref conttemp);
                    Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulRand[i], "[FFFFFF]" + GetOptionString(conttemp.eEffect));
                    CItem.ConvertOptionEffToContEff((eOptionEff)temp.aOption[0].nOption,temp.aOption[0].fMax, ref conttemp);
                    Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulRand_val[i], GetValueString(conttemp));
                }

                if (nCardCount > 0)
                {
                    rHeight -= 45f;
                    m_Desc[(int)eDescType.Default].m_ulOptionEtc.gameObject.SetActive(true);
                    Utility.SetTextWithFont(m_Desc[(int)eDescType.Default].m_ulOptionEtc, KW.Get("STR_CARDTOOLTIP_01"));
                    m_Desc[(int)eDescType.Default].m_ulOptionEtc.transform.localPosition = new Vector3(m_Desc[(int)eDescType.Default].m_ulOptionEtc.transform.localPosition.x, rHeight + nPlusPos, 0);
                    rHeight -= 46f;

                    Temp = 0;
                    for (int i = 2; i < (int)eDefine.DF_ITEMOPTION_COUNT; ++i)
                    {
                        if (m_Desc[(int)eDescType.Default].m_ulRand[i].gameObject.activeSelf)
                        {
                            if (i >= 1)
                                if (m_Desc[(int)eDescType.Default].m_ulRand[i - 1].relativeSize.y >= 2)
                                    Temp -= 25;

                            if (m_Desc[(int)eDescType.Default].m_ulRand[i].relativeSize.y >= 2)
                            {
                                nLinePos = -10f;
                            }

                            m_Desc[(int)eDescType.Default].m_ulRand[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Default].m_ulRand[i].transform.localPosition.x, rHeight + Temp + nPlusPos, 0);
                            m_Desc[(int)eDescType.Default].m_ulRand_val[i].transform.localPosition = new Vector3(m_Desc[(int)eDescType.Default].m_ulRand_val[i].transform.localPosition.x, rHeight + Temp + nLinePos + nPlusPos, 0);

                            rHeight -= 25f;
                            nLinePos = 0f;
                        }
                    }
                }
                break;
        }
    }


    #endregion

    /// <summary>
    /// Saved prefab row positions used by Init_ItemOptionPos. Indices 0 to 3 are name labels and 4
    /// to 7 are value labels.
    /// </summary>
    static Vector3[] m_Default_Item = new Vector3[8];
    static Vector3[] m_Upgrade_Item = new Vector3[8];
    static Vector3[] m_Card_Item = new Vector3[8];

    /// <summary>
    /// Returns the sprite name for the type header icon. Types not listed, such as SoulStone and
    /// Piece, fall through to the default sprite.
    /// </summary>
    public static string GetItemTypeSprite(eItemType type)
    {
        string sprate = string.Empty;
        switch (type)
        { 
            case eItemType.Weapon:
                sprate = "Img_tooltip_01";
                break;
            case eItemType.Armor:
                sprate = "Img_tooltip_02";
                break;
            case eItemType.Source:
                sprate = "Img_tooltip_06";
                break;
            case eItemType.Card:
                sprate = "Img_tooltip_03";
                break;
            case eItemType.Design:
                sprate = "Img_tooltip_04";
                break;
            case eItemType.Etc:
                sprate = "Img_tooltip_05";
                break;
            case eItemType.SpPotion:
                sprate = "Img_tooltip_03";
                break;
            case eItemType.ApPotion:
                sprate = "Img_tooltip_03";
                break;
            case eItemType.UpgradeStone:
                sprate = "Img_tooltip_06";
                break;
            case eItemType.MagicJewel:
                sprate = "Img_tooltip_03";
                break;
            case eItemType.QuadRuple:
                sprate = "Img_tooltip_03";
                break;
            case eItemType.UnitUpgrade:
                sprate = "Img_tooltip_03";
                break;
            case eItemType.Necklace:
                sprate = "Img_tooltip_02";
                break;
            case eItemType.Ring:
                sprate = "Img_tooltip_01";
                break;
            case eItemType.HeroStone:
                sprate = "Img_tooltip_03";
                break;
            case eItemType.Essence:
                sprate = "Img_tooltip_03";
                break;
            case eItemType.RandomBox:
                sprate = "Img_tooltip_05";
                break;
            case eItemType.GiftTicket:
                sprate = "Img_tooltip_05";
                break;
            case eItemType.RaidTicket:
                sprate = "Img_tooltip_05";
                break;
            default:
                sprate = "Img_tooltip_05";
                break;
        }

        return sprate;
    }

    /// <summary>
    /// Records the UI state, picks the layer type, and calls Copy on this side's item object with
    /// the given item. A null item or null table still updates m_eMenu.
    /// </summary>
    public void Set_ShowType(CItem item, TooltipItem.eUIState type)
    {
        m_eMenu = type;

        if (item == null)
            return;

        if (item.m_Tbl == null)
            return;

        switch (type)
        {
            case TooltipItem.eUIState.Default:
                {
                    eItemType it = item.m_Tbl.itemType;
                    // Only designs opened in Default state use the MakeItem layer.
                    if (it == eItemType.Design)
                    {
                        m_eLayerType = TooltipItem.eLayerType.MakeItem;
                        m_aTempItem[(int)m_eSide].Copy(item);
                    }
                    else
                    {
                        m_eLayerType = TooltipItem.eLayerType.Default;
                        m_aTempItem[(int)m_eSide].Copy(item);
                    }
                }
                break;
            case eUIState.Store:
                m_eLayerType = TooltipItem.eLayerType.Store;
                m_aTempItem[(int)m_eSide].Copy(item);
                break;
            default:
                m_eLayerType = TooltipItem.eLayerType.Default;
                m_aTempItem[(int)m_eSide].Copy(item);
                break;
        }
    }

    /// <summary>
    /// Sets every button caption. It then replaces the Use caption for cards, essences and soul
    /// stones, and sets the piece description for pieces. Random boxes and potions are given the
    /// same Use caption again.
    /// </summary>
    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_ulMenu[(int)eBtn.Sell],KW.Get("STR_SALE"));
        Utility.SetTextWithFont(m_ulMenu[(int)eBtn.Dismantle], KW.Get("STR_EQUIPOPTION"));
        Utility.SetTextWithFont(m_ulMenu[(int)eBtn.Upgrade], KW.Get("HT_ITEM_4_29"));
        Utility.SetTextWithFont(m_ulMenu[(int)eBtn.Equip], KW.Get("HT_ITEM_4_30"));
        Utility.SetTextWithFont(m_ulMenu[(int)eBtn.Unequip], KW.Get("STR_UNEQUIP"));
        Utility.SetTextWithFont(m_ulMenu[(int)eBtn.Explore], KW.Get("STR_EXPLORATION_20_1"));
        Utility.SetTextWithFont(m_ulMenu[(int)eBtn.Store], KW.Get("STR_MENU_STORE"));
        Utility.SetTextWithFont(m_ulMenu[(int)eBtn.MakePiece], KW.Get("STR_MSG_MAKING"));
        Utility.SetTextWithFont(m_ulMenu[(int)eBtn.Use], KW.Get("STR_USE_00"));
        // The Dismantle caption is resized to fit 125 units.
        CpLabel.ResizeLabel_X(m_ulMenu[(int)eBtn.Dismantle], 125f);
        if (m_aTempItemTbl[(int)m_eSide] != null)
        {
            switch (m_aTempItemTbl[(int)m_eSide].itemType)
            {
                case eItemType.Medal:
                    break;
                case eItemType.Card:
                case eItemType.Essence:
                case eItemType.SoulStone:
                    Utility.SetTextWithFont(m_ulMenu[(int)eBtn.Use], KW.Get("STR_CARDMIX_15_2"));
                    break;
                case eItemType.RandomBox:
                case eItemType.SpPotion:
                case eItemType.ApPotion:
                    Utility.SetTextWithFont(m_ulMenu[(int)eBtn.Use], KW.Get("STR_USE_00"));
                    break;
                case eItemType.Piece:
                    Utility.SetTextWithFont(m_ulPieceDesc, KW.Get("STR_PIECE_02"));
                    break;
            }
        }
        
    }

    /// <summary>
    /// Sell button handler. It works out the count (1 for a card, the stack size otherwise) and
    /// asks for confirmation on items of grade 1 or higher. It then sends the sell request for the
    /// type, or opens the quantity box for stacks of two or more.
    /// </summary>
    public static void SellItem_Direct(MonoBehaviour component)
    {
        // The component must be exactly a TooltipItem; null and subclass instances are rejected.
        if (component == null || component.GetType() != typeof(TooltipItem))
            return;

        TooltipItem Tooltip = (TooltipItem)component;

        if (m_aTempItemTbl[(int)Tooltip.m_eSide] == null)
            return;

        int nCount = 0;
        if (m_aTempItemTbl[(int)Tooltip.m_eSide].itemType == eItemType.Card)
        {
            if (!m_aTempCard[(int)Tooltip.m_eSide].IsValid())
                return;

            nCount = 1;
        }
        else
        {
            if (!m_aTempItem[(int)Tooltip.m_eSide].IsValid())
                return;

            nCount = (int)m_aTempItem[(int)Tooltip.m_eSide].m_Data.nCount;
        }

        // An empty stack sends nothing.
        if (nCount == 0)
            return;

        #region 마법 아이템 판매시 메세지 창

        // The warning repeats one localized mark grade + 1 times and shows the sell price times
        // the count. Example: grade 2, price 300 and 4 items give three marks and 1200.
        if (m_aTempItemTbl[(int)Tooltip.m_eSide].nGrade >= 1)
        {
            string strStar = string.Empty;
            string strMessage = string.Empty;
            for (int i = 0; i <= m_aTempItemTbl[(int)Tooltip.m_eSide].nGrade; ++i)
            {
                strStar += KW.Get("STR_MESSAGE_14");
            }

            strMessage = string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), strStar);
            strMessage += "\n" + KW.Get("STR_MSG_SELL") + "\n\n";
            strMessage += KW.Get("STR_MSG_SELLPRICE") + " " + (m_aTempItemTbl[(int)Tooltip.m_eSide].priceInfo.nSellPrice * nCount);

            // The confirm button carries this component and the TI_SellItem_Direct command. If
            // this method is entered again while a box is showing, the warning is skipped and the
            // sale goes ahead.
            if (!MsgBox.bShow)
            {
                MsgBox.Open(eMsgBoxType.TwoButton, strMessage, KW.Get("STR_MSG_WARNING"), eCmd.TI_SellItem_Direct, eCmd.CloseMsgBox);

                if ( MsgBox.Btn != null )
                    MsgBox.Btn[0].cmdComponent = component;
                return;
            }
        }

        #endregion

        switch (m_aTempItemTbl[(int)Tooltip.m_eSide].itemType)
        {
            case eItemType.Card:
                // Cards are sold through the selection list, which is cleared and given only this
                // card.
                InvenItem.m_LastSelect_Card = m_aTempCard[(int)Tooltip.m_eSide].m_Data.Serial;
                InvenItem.m_SelectList_Card.Clear();
                InvenItem.m_SelectList_Card.Add(InvenItem.m_LastSelect_Card);
                InvenItem.SendSellCardReq();
                break;
            case eItemType.Essence:
                InvenItem.m_LastSelect_Essence = m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial;
                // Stacks of two or more open the quantity box instead of selling at once.
                if (nCount >= 2)
                {
                    SellBox.Open(nCount, eItemType.Essence);
                }
                else
                {
                    InvenItem.SendSellEssence(component);
                }
                break;
            case eItemType.Piece:
                InvenItem.m_LastSelect_Piece = m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial;
                if (nCount >= 2)
                {
                    SellBox.Open(nCount, eItemType.Piece);
                }
                else
                {
                    InvenItem.SendSellPiece(component);
                }
                break;
            case eItemType.Medal:
                InvenItem.m_LastSelect_Medal = m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial;
                if (nCount >= 2)
                {
                    SellBox.Open(nCount, eItemType.Medal);
                }
                else
                {
                    InvenItem.SendSellMedal(component);
                }
                break;
            // Soul stones are always sold directly.
            case eItemType.SoulStone:
                InvenItem.m_LastSelect_SoulStone = m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial;
                InvenItem.SendSellSoulStone(component);
                break;
            default:
                InvenItem.m_LastSelect_Item = m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial;
                if (nCount >= 2)
                {
                    SellBox.Open(nCount);
                }
                else
                {
                    InvenItem.SendSellItem(component);
                }
                break;
        }
    }

    /// <summary>
    /// Opens the explore tooltip for the shown item's table row when the item object is valid.
    /// </summary>
    public static void Open_ExploreInfo(MonoBehaviour component)
    {
        if (component == null || component.GetType() != typeof(TooltipItem))
            return;

        TooltipItem Tooltip = (TooltipItem)component;

        if (m_aTempItem[(int)Tooltip.m_eSide] == null || !m_aTempItem[(int)Tooltip.m_eSide].IsValid())
            return;

        TooltipExplore.Show(true,m_aTempItemTbl[(int)Tooltip.m_eSide]);
    }

    #region 장착 해제
    /// <summary>
    /// Equips the shown item on the unit in the unit tooltip and sends EQUIP_ITEM_REQ, updating the
    /// unit's local data before the request goes out. Pet units are refused. With bEquipAll true
    /// the per-item block is skipped, so the slot stays 0 and the packet keeps its constructor
    /// values apart from the unit serial.
    /// </summary>
    public static void SendEquipItem(MonoBehaviour component, bool bEquipAll)
    {
        if (TooltipUnit.m_UnitInfo == null ) return;

        if (!TooltipUnit.m_UnitInfo.IsValid() ) return;

        if ( TooltipUnit.m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet ) return;

        byte byEquipSlot = 0;
        
        EQUIP_ITEM_REQ_C_TO_S sendData = new EQUIP_ITEM_REQ_C_TO_S(true);
        
        if (!bEquipAll)
        {
            if (component == null || component.GetType() != typeof(TooltipItem))
                return;

            TooltipItem Tooltip = (TooltipItem)component;

            if (m_aTempItem[(int)Tooltip.m_eSide] == null || !m_aTempItem[(int)Tooltip.m_eSide].IsValid())
                return;
			
			// Equipment types map to their equip slot; other types keep slot 0.
			switch ( m_aTempItemTbl[(int)Tooltip.m_eSide].itemType )
			{
				case eItemType.Weapon:      byEquipSlot = (byte)eEquipSlot.Weapon;      break;
				case eItemType.Armor:       byEquipSlot = (byte)eEquipSlot.Armor;       break;
				case eItemType.Necklace:    byEquipSlot = (byte)eEquipSlot.Necklace;    break;
				case eItemType.Ring:        byEquipSlot = (byte)eEquipSlot.Ring;        break;
			}

            // The class check only runs when the unit tooltip is open and the item's equip type
            // falls in the range from Defencer (the first class) up to, but not including, CNT.
            // Items outside that range can be equipped by any class.
            if (TooltipUnit.IsShow() && (int)m_aTempItem[(int)Tooltip.m_eSide].m_Tbl.eEquipType >= (int)eClassType.Defencer && (int)m_aTempItem[(int)Tooltip.m_eSide].m_Tbl.eEquipType < (int)eClassType.CNT )
            {
                // A class mismatch shows a message and returns before any local change.
                if (TooltipUnit.m_Unit.getClassType() != m_aTempItem[(int)Tooltip.m_eSide].m_Tbl.eEquipType)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_EQUIPLIMIT00"));
                    return;
                }
            }

            // 유저의 정보는 갱신하지 않고, 착용하는 유닛의 변경사항만 반영한다
            CItem pItem = User.GetItem(m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial);
            // m_TempEquip is copied before Swarp and m_TempUnequip after it, so the two copies
            // capture pItem on each side of that call.
            TooltipUnit.m_TempEquip.Copy(pItem);
            // The unit's equip serial is set locally before the server replies.
            TooltipUnit.m_UnitInfo.data.Equip[byEquipSlot] = pItem.m_Data.Serial;
            TooltipUnit.m_UnitInfo.equip[byEquipSlot].Swarp(pItem);                        
           
            // 착용된 장비의 정보가 반영되어 있는 SimpleInfo를 갱신
            for (int i = 0; i < TooltipUnit.m_UnitInfo.aContEffect.Length; ++i)
            {
                // Effects are cleared, then passive, medal, enchant, transcendence and equipment
                // are applied in that order and abilities recomputed. The card and unequip
                // handlers below repeat the same sequence.
                TooltipUnit.m_UnitInfo.aContEffect[i].Init();
            }

            CUnit.ApplyPassive(TooltipUnit.m_UnitInfo, (int)TooltipUnit.m_UnitInfo.tbl.fRare, null);
            CUnit.ApplyMedal(TooltipUnit.m_UnitInfo, 0);
            CUnit.ApplyEnchant(TooltipUnit.m_UnitInfo, 0);
            CUnit.ApplyTranscendence(TooltipUnit.m_UnitInfo, 0);
            CUnit.ApplyEquip(TooltipUnit.m_UnitInfo);            
            CUnitInfo.UpdateAbility(TooltipUnit.m_UnitInfo);

            TooltipUnit.m_TempUnequip.Copy(pItem);
            
            // 나머지 슬롯은 Clear
            sendData.aItemSerial[0] = m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial;
            // Only the first serial carries the item; the other three are sent as 0.
            sendData.aItemSerial[1] = 0;
            sendData.aItemSerial[2] = 0;
            sendData.aItemSerial[3] = 0;

            // Tutorial chain: Equip_Item_5 starts once steps 0 to 4 are done; after step 5,
            // Upgrade_Item_2 starts once Upgrade_Item_0 and 1 are done.
            if (!Tutorial.CheckTutorial(eTutorial_0.Equip_Item_5))
            {
                if (Tutorial.CheckTutorial(eTutorial_0.Equip_Item_0) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_1) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_2) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_3) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_4))
                {
                    Tutorial.StartTutorial(eTutorial_0.Equip_Item_5);
                }
            }
            else if (!Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_2))
            {
                if (Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_0) && Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_1))
                {
                    Tutorial.StartTutorial(eTutorial_1.Upgrade_Item_2);
                }
            }
        }

        TooltipUnit.ProcEquipChangeTextEffect(TooltipUnit.m_UnitInfo, (byte)byEquipSlot);

        // 언어가 한글일경우 사운드 재생
        if (Main.m_eLanguage == eLanguage.KR)
        {           
            SoundMgr.PlayGameEffectSound(TooltipUnit.m_UnitInfo.tbl.EquipItemSound, 0f, 1f, -1f, eLoadType.AssetBundle);
            SoundMgr.PlayUIEffectSound("Equip");
        }

        // Lets the current screen react to the change. Other screens are not notified.
        switch (UIMgr.CurUIState)
        {
            case eUI.UnitProfile:
                UnitProfile.PostEvent_EquipUnequipItem();
                break;
            case eUI.Inven_Item:
                InvenItem.PostEvent_EquipUnequipItem((eEquipSlot)byEquipSlot);
                break;
        }

        // Send Packet
        sendData.UnitSerial = TooltipUnit.m_UnitInfo.data.Serial;
        // The unit serial is filled last, on both the single-item and the all-items path.
        NETWORK.Net.Send(LINE.GAME, MSGT.USER, (int)USER.EQUIP_ITEM_REQ, sendData);
    }

    /// <summary>
    /// Equips the shown soul stone into the open scroll page, in the slot given by its sub type. It
    /// then sends all five serials of that page and closes the right tooltip.
    /// </summary>
    public static void SendEquipSoulStone(MonoBehaviour component)
    {
        if (component == null || component.GetType() != typeof(TooltipItem))
            return;

        TooltipItem Tooltip = (TooltipItem)component;

        if (m_aTempItem[(int)Tooltip.m_eSide] == null || !m_aTempItem[(int)Tooltip.m_eSide].IsValid())
            return;

        int nMaxPage = (int)TooltipSoulScroll.m_eScrollPage;
        int nSlotSub = 0;

        CItem soulStone = User.GetSoulStone(m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial);

        // Sub types 0 to 4 map to the slot of the same number. Any other sub type is logged and
        // uses slot 0.
        switch (soulStone.m_Tbl.nSubType)
        {
            case 0: nSlotSub = 0; break;
            case 1: nSlotSub = 1; break;
            case 2: nSlotSub = 2; break;
            case 3: nSlotSub = 3; break;
            case 4: nSlotSub = 4; break;
            default:                    
                    Debug.Log("비정상적인 서브타입"); break;
        }

        // Refuses when the slot already holds a valid stone of that sub type, or when the slot is
        // locked.
        if (User.aSoulScroll[nMaxPage].m_aEquip[nSlotSub].IsValid() && User.aSoulScroll[nMaxPage].m_aEquip[nSlotSub].m_Tbl.nSubType == nSlotSub || User.aSoulScroll[nMaxPage].m_Data.aLock[nSlotSub] != 0)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_SOUL07"));
            return;
        }

        // The local scroll page is changed before sending, and the request carries every slot of
        // the page, not only the changed one.
        User.aSoulScroll[nMaxPage].m_aEquip[nSlotSub].Swarp(soulStone);

        EQUIP_SOULSTONE_REQ_C_TO_S sendData = new EQUIP_SOULSTONE_REQ_C_TO_S(true);
        sendData.byIdx = nMaxPage;
        for (int i = 0; i < 5; ++i)
            sendData.aItemSerial[i] = User.aSoulScroll[nMaxPage].m_aEquip[i].m_Data.Serial;

        NETWORK.Net.Send(LINE.GAME, MSGT.USER, (int)USER.EQUIP_SOULSTONE_REQ, sendData);

        TooltipSoulScroll.UpdateUI();
        CpUI_InvenItemPopUp.UpdateUI(CpUI_InvenItemPopUp.m_eUIState, CpUI_InvenItemPopUp.m_eTab);
        // Close with no argument closes the right side.
        Close();
    }

    /// <summary>
    /// Asks the user to confirm unequipping a soul stone at a cost of (grade + 1) × 5000; for
    /// example, grade 2 costs 15000. When money is short, it shows a one-button message instead.
    /// This method only opens the dialog, whose TI_UnequipSoulStone command carries the cost on.
    /// </summary>
    public static void SendUnequipSoulStone(MonoBehaviour component)
    {
        if (component == null || component.GetType() != typeof(TooltipItem))
            return;

        TooltipItem Tooltip = (TooltipItem)component;

        if (m_aTempItem[(int)Tooltip.m_eSide] == null || !m_aTempItem[(int)Tooltip.m_eSide].IsValid())
            return;

        int nCost = (m_aTempItem[(int)Tooltip.m_eSide].m_Tbl.nGrade + 1) * 5000;
        string strMsg = string.Format(KW.Get("STR_SOUL08"), nCost);
        if (User.data.nMoney < nCost)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_SOUL09"));
            return;
        }

        // Nothing happens while another message box is showing.
        if (!MsgBox.bShow)
        {
            MsgBox.Open(eMsgBoxType.TwoButton, strMsg, "default", eCmd.TI_UnequipSoulStone, eCmd.CloseMsgBox, "default", "default", "default", -1, nCost);
            return;
        }
    }
    #endregion

    #region Card Equip

    /// <summary>
    /// Equips the right-side card into the left-side equipment. Both tooltips must be open, with a
    /// card on the right and a weapon, armor, ring or necklace on the left. The first unlocked,
    /// empty card slot is used. The request is sent without changing local data; RecvEquipItemCard
    /// applies the result.
    /// </summary>
    public static void SendEquipCardToItem(MonoBehaviour component)
    {
        if (component == null || component.GetType() != typeof(TooltipItem))
            return;

        TooltipItem Tooltip = (TooltipItem)component;

        if (Tooltip.m_eSide != eTTSide.Right)
            return;

        if (m_aTempCard[(int)eTTSide.Right] == null || !m_aTempCard[(int)eTTSide.Right].IsValid())
            return;

        if (m_aTempItemTbl[(int)eTTSide.Right].itemType != eItemType.Card)
            return;

        // If the left side is closed or holds anything else, the HT_ITEM_4_8 message is shown.
        if (!IsShow(eTTSide.Left) || m_aTempItemTbl[(int)eTTSide.Left] == null || (m_aTempItemTbl[(int)eTTSide.Left].itemType != eItemType.Weapon && m_aTempItemTbl[(int)eTTSide.Left].itemType != eItemType.Armor && m_aTempItemTbl[(int)eTTSide.Left].itemType != eItemType.Ring && m_aTempItemTbl[(int)eTTSide.Left].itemType != eItemType.Necklace))
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_ITEM_4_8"));
            return;
        }

        CItem Item = User.GetItem(m_aTempItem[(int)eTTSide.Left].m_Data.Serial);

        if (Item == null || !Item.IsValid())
            return;

        // When both slots have lock byte 1, the STR_CARDTOOLTIP_04 message is shown.
        if (Item.m_Data.bLock[0] == 1 && Item.m_Data.bLock[1] == 1)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CARDTOOLTIP_04"));
            return;
        }

        // Example: slot 0 filled and slot 1 unlocked and empty gives slot 1. With both slots
        // filled, the same message is shown.
        byte Slot = 0;
        if (!Item.m_aCard[0].IsValid() && Item.m_Data.bLock[0] == 0)
        {
            Slot = 0;
        }
        else if (!Item.m_aCard[1].IsValid() && Item.m_Data.bLock[1] == 0)
        {
            Slot = 1;
        }
        else
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CARDTOOLTIP_04"));
            return;
        }

        EQUIP_CARD_REQ_C_TO_S sendData = new EQUIP_CARD_REQ_C_TO_S(true);

        sendData.ItemSerial = m_aTempItem[(int)eTTSide.Left].m_Data.Serial;
        sendData.CardSerial = m_aTempCard[(int)eTTSide.Right].m_Data.Serial;
        sendData.byEquipSlot = Slot;

        NETWORK.Net.Send(LINE.GAME, MSGT.USER, (int)USER.EQUIP_CARD_REQ, sendData);

        SoundMgr.PlayUIEffectSound("Equip");
    }

    /// <summary>
    /// Sends the same request as SendEquipCardToItem, without checking the component's side or that
    /// the right side holds a valid card.
    /// </summary>
    public static void SendTu_EquipCardToItem(MonoBehaviour component)
    {
        if (component == null || component.GetType() != typeof(TooltipItem))
            return;

        if (!IsShow(eTTSide.Left) || m_aTempItemTbl[(int)eTTSide.Left] == null || (m_aTempItemTbl[(int)eTTSide.Left].itemType != eItemType.Weapon && m_aTempItemTbl[(int)eTTSide.Left].itemType != eItemType.Armor && m_aTempItemTbl[(int)eTTSide.Left].itemType != eItemType.Ring && m_aTempItemTbl[(int)eTTSide.Left].itemType != eItemType.Necklace))
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_ITEM_4_8"));
            return;
        }

        CItem Item = User.GetItem(m_aTempItem[(int)eTTSide.Left].m_Data.Serial);

        if (Item == null || !Item.IsValid())
            return;

        if (Item.m_Data.bLock[0] == 1 && Item.m_Data.bLock[1] == 1)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CARDTOOLTIP_04"));
            return;
        }

        byte Slot = 0;
        if (!Item.m_aCard[0].IsValid() && Item.m_Data.bLock[0] == 0)
        {
            Slot = 0;
        }
        else if (!Item.m_aCard[1].IsValid() && Item.m_Data.bLock[1] == 0)
        {
            Slot = 1;
        }
        else
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CARDTOOLTIP_04"));
            return;
        }

        EQUIP_CARD_REQ_C_TO_S sendData = new EQUIP_CARD_REQ_C_TO_S(true);

        sendData.ItemSerial = m_aTempItem[(int)eTTSide.Left].m_Data.Serial;
        sendData.CardSerial = m_aTempCard[(int)eTTSide.Right].m_Data.Serial;
        sendData.byEquipSlot = Slot;

        NETWORK.Net.Send(LINE.GAME, MSGT.USER, (int)USER.EQUIP_CARD_REQ, sendData);

        SoundMgr.PlayUIEffectSound("Equip");
    }

    /// <summary>
    /// Applies a card-equip reply. It records the card serial in the item's slot, moves the card
    /// object into it, recomputes the stats of the unit wearing the item, and refreshes whichever
    /// tooltip shows that item. When one side showed the item and the other the card, the card side
    /// is closed and the card popup opens there instead.
    /// </summary>
    public static void RecvEquipItemCard(ref EQUIP_CARD_RES_S_TO_C recv)
    {
        CItem Item = User.GetItem(recv.ItemSerial);
        Item.m_Data.CardSerial[recv.byEquipSlot] = recv.EquipCardSerial;

        // If the card is found in the card inventory, Swarp moves it into the item's card slot.
        CCard Card = User.GetCard(recv.EquipCardSerial);

        if (Card != null)
        {
            CpDebug.Log("Swap");
            Item.m_aCard[recv.byEquipSlot].Swarp(Card);
        }

        CUnitInfo EquipUnit = null;

        // Searches every unit slot for the unit wearing the item, by serial. An item no unit wears
        // skips the stat refresh.
        for (int i = 0; i < (int)eDefine.DF_INVENTORY_MAX; ++i)
        {
            CUnitInfo temp = User.GetUnitAt(i);

            if (temp == null || !temp.IsValid())
                continue;

            for (int j = 0; j < temp.equip.Length; ++j)
            {
                if (temp.equip[j].m_Data.Serial == Item.m_Data.Serial)
                {
                    EquipUnit = temp;
                    break;
                }
            }

            if (EquipUnit != null)
                break;
        }

        if (EquipUnit != null)
        {
            for (int i = 0; i < EquipUnit.aContEffect.Length; ++i)
            {
                EquipUnit.aContEffect[i].Init();
            }
            CUnit.ApplyPassive(EquipUnit, (int)EquipUnit.tbl.fRare, null);
            CUnit.ApplyMedal(EquipUnit, 0);
            CUnit.ApplyEnchant(EquipUnit, 0);
            CUnit.ApplyTranscendence(EquipUnit, 0);
            CUnit.ApplyEquip(EquipUnit);
            CUnitInfo.UpdateAbility(EquipUnit);
        }

        // The right side is checked first; the left side is considered only if the right did not
        // match.
        if (IsShow(eTTSide.Right) && m_aTTType[(int)eTTSide.Right] == eTTType.Item && aItem[(int)eTTSide.Right].IsValid() && Item.m_Data.Serial == aItem[(int)eTTSide.Right].m_Data.Serial)
        {
            aItem[(int)eTTSide.Right].Copy(Item);
            UpdateUI();

            if (IsShow(eTTSide.Left) && m_aTTType[(int)eTTSide.Left] == eTTType.Card)
            {
                Close(eTTSide.Left);
                CpUI_InvenCardPopUp.Show(eTTSide.Left, CpUI_InvenCardPopUp.eUIState.Default);
            }
        }
        else if (IsShow(eTTSide.Left) && m_aTTType[(int)eTTSide.Left] == eTTType.Item && aItem[(int)eTTSide.Left].IsValid() && Item.m_Data.Serial == aItem[(int)eTTSide.Left].m_Data.Serial)
        {
            aItem[(int)eTTSide.Left].Copy(Item);
            UpdateUI(eTTSide.Left);

            if (IsShow(eTTSide.Right) && m_aTTType[(int)eTTSide.Right] == eTTType.Card)
            {
                Close(eTTSide.Right);
                CpUI_InvenCardPopUp.Show(eTTSide.Right, CpUI_InvenCardPopUp.eUIState.Default);
            }
        }

        // The card inventory is sorted again, since a card has left it.
        InvenSort.Sort_Card();

        if (InvenItem.m_CpUI_InvenItem != null)
            InvenItem.m_CpUI_InvenItem.UpdateUI();

        CheckTutorial();

    }

    #endregion

    #region Item Unequip
    /// <summary>
    /// Unequips one item, or with bUnequipAll every item of the unit-tooltip unit. Items move into
    /// empty inventory slots locally, the unit is recomputed, and UNEQUIP_ITEM_REQ is sent. Slot
    /// 0xff in the request marks the all-items case.
    /// </summary>
    public static void SendUnequipItem(MonoBehaviour component, bool bUnequipAll)
    {
        CUnitInfo pUnit = null;
        CItem pItem = null;
        int nExec = -1;
        byte byUnequipSlot = 0;
        if (bUnequipAll)
        {
            byUnequipSlot = 0xff;
            if ( TooltipUnit.m_UnitInfo == null ) return;

            pUnit = TooltipUnit.m_UnitInfo;

            int nEquipedItemCnt = 0;
            for (int i = 0; i < pUnit.equip.Length; ++i)
                if (pUnit.equip[i].IsValid())
                    ++nEquipedItemCnt;

            // The all-items path needs one empty slot per equipped item before anything moves.
            if (User.GetEmptyItemSlotCnt() < nEquipedItemCnt)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNEQUIPITEM"));
                return;
            }

            // m_TempUnequipUnit is a snapshot taken with the items still on, and m_TempEquipUnit
            // one taken after they move. Each has equipment applied and abilities recomputed.
            TooltipUnit.m_TempUnequipUnit.Init();
            TooltipUnit.m_TempUnequipUnit.Copy(pUnit);
            CUnit.ApplyEquip(TooltipUnit.m_TempUnequipUnit);
            CUnitInfo.UpdateAbility(TooltipUnit.m_TempUnequipUnit);
            for (int i = 0; i < pUnit.equip.Length; ++i)
            {
                if (pUnit.equip[i].IsValid())
                {
                    // Each equipped item goes into the next empty inventory slot. The count check
                    // above ensures enough empty slots for FindEmptyItemSlot.
                    nExec = User.FindEmptyItemSlot();
                    User.Item[nExec].Swarp(pUnit.equip[i]);
                }
            }
            TooltipUnit.m_TempEquipUnit.Init();
            TooltipUnit.m_TempEquipUnit.Copy(pUnit);
            CUnit.ApplyEquip(TooltipUnit.m_TempEquipUnit);
            CUnitInfo.UpdateAbility(TooltipUnit.m_TempEquipUnit);
        }
        else
        {
            if (component == null || component.GetType() != typeof(TooltipItem))
                return;

            TooltipItem Tooltip = (TooltipItem)component;

            if (m_aTempItem[(int)Tooltip.m_eSide] == null || !m_aTempItem[(int)Tooltip.m_eSide].IsValid())
                return;

            // The item is looked up among unit equipment, not in the inventory.
            pItem = User.GetItem(m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial, eFromType.UnitEquip);
            if (pItem == null || !pItem.IsValid())
                return;

            nExec = User.FindEmptyItemSlot();
            if (nExec == -1)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNEQUIPITEM"));
                return;
            }

            // Finds the wearing unit by serial. If no unit wears the item, nothing changes and
            // nothing is sent.
            for (int i = 0; i < (int)eDefine.DF_INVENTORY_MAX; ++i)
            {
                CUnitInfo temp = User.GetUnitAt(i);

                if (temp == null || !temp.IsValid())
                    continue;

                for (int j = 0; j < temp.equip.Length; ++j)
                {
                    if (temp.equip[j].m_Data.Serial == m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial)
                    {
                        pUnit = temp;
                        break;
                    }
                }

                if (pUnit != null)
                    break;
            }

            if (pUnit == null)
                return;
            switch (pItem.m_Tbl.itemType)
            {
                case eItemType.Weapon:      byUnequipSlot = (byte)eEquipSlot.Weapon;    break;
                case eItemType.Armor:       byUnequipSlot = (byte)eEquipSlot.Armor;     break;
                case eItemType.Necklace:    byUnequipSlot = (byte)eEquipSlot.Necklace;  break;
                case eItemType.Ring:        byUnequipSlot = (byte)eEquipSlot.Ring;      break;
            }
            // Same before and after copies as in SendEquipItem, taken around the Swarp into the
            // inventory slot.
            TooltipUnit.m_TempUnequip.Copy(pItem);            
            User.Item[nExec].Swarp(pItem);
            TooltipUnit.m_TempEquip.Copy(pItem);
        }
        
        for (int i = 0; i < pUnit.aContEffect.Length; ++i)
        {
            pUnit.aContEffect[i].Init();
        }
        CUnit.ApplyPassive(pUnit, (int)pUnit.tbl.fRare, null);
        CUnit.ApplyMedal(pUnit, 0);
        CUnit.ApplyEnchant(pUnit,0);
        CUnit.ApplyTranscendence(pUnit, 0);
        CUnit.ApplyEquip(pUnit);
        CUnitInfo.UpdateAbility(pUnit);

        // The text effect runs for the unit-tooltip unit with the unequipped slot.
        TooltipUnit.ProcEquipChangeTextEffect(TooltipUnit.m_UnitInfo, (byte)byUnequipSlot);

        switch (UIMgr.CurUIState)
        {
            case eUI.UnitProfile:
                UnitProfile.PostEvent_EquipUnequipItem();
                break;
            case eUI.Inven_Item:
                InvenItem.PostEvent_EquipUnequipItem((eEquipSlot)byUnequipSlot);
                break;
        }

		SoundMgr.PlayUIEffectSound("Equip");

        UNEQUIP_ITEM_REQ_C_TO_S sendData = new UNEQUIP_ITEM_REQ_C_TO_S(true);

		sendData.UnitSerial							= pUnit.data.Serial;
		sendData.byUnequipSlot						= byUnequipSlot;

        NETWORK.Net.Send(LINE.GAME, MSGT.USER, (int)USER.UNEQUIP_ITEM_REQ, sendData);
    }
    #endregion

    #region Card Unequip

    /// <summary>
    /// Removes a card from an item slot in two calls. The first call, made while no message box is
    /// shown, asks for confirmation and stores the slot and component on the confirm button. A
    /// later call, made while a box is showing, checks card inventory space and sends
    /// UNEQUIP_CARD_REQ. Money is checked on both calls against the cost from CalcUnEquipCardCost.
    /// </summary>
    public static void SendUnequipItemCard(MonoBehaviour component, int nCardSlot)
    {
        if (component == null || component.GetType() != typeof(TooltipItem))
            return;

        TooltipItem Tooltip = (TooltipItem)component;

        if (m_aTempItem[(int)Tooltip.m_eSide] == null || !m_aTempItem[(int)Tooltip.m_eSide].IsValid())
            return;

        // Valid slots run from 0 to DF_ITEMOPTION_COUNT - 3.
        if (nCardSlot < 0 || nCardSlot >= (int)eDefine.DF_ITEMOPTION_COUNT - 2)
            return;
        // An empty slot (serial 0) is logged and ignored.
        if (m_aTempItem[(int)Tooltip.m_eSide].m_aCard[nCardSlot].m_Data.Serial == 0)
        {
            CpDebug.Log("Already UnEquip card");
            return;
        }

        int nCost = CCard.CalcUnEquipCardCost(m_aTempItem[(int)Tooltip.m_eSide].m_aCard[nCardSlot].m_Tbl.nGrade);

        if (User.data.nMoney < nCost)
        {
            string TempStr = new string("".ToCharArray());
            SetAppendFormat(ref TempStr, "STR_MSG_CARDCLEAR01", nCost);
            MsgBox.Open(eMsgBoxType.OneButton, TempStr);
            return;
        }
        if (!MsgBox.bShow)
        {
            string TempStr = new string("".ToCharArray());
            SetAppendFormat(ref TempStr, "STR_MSG_CARDCLEAR00", nCost);
            MsgBox.Open(eMsgBoxType.TwoButton, TempStr, "default", eCmd.TI_UnEquipCard, eCmd.CloseMsgBox);

            if ( MsgBox.Btn != null )
            {
                MsgBox.Btn[0].aCmdValue[0] = nCardSlot;
                MsgBox.Btn[0].cmdComponent = component;
            }
            return;
        }

        // A full card inventory stops the request.
        if (User.GetEmptySlotCnt() < 1)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNEQUIPCARD"));
            return;
        }

        UNEQUIP_CARD_REQ_C_TO_S sendData = new UNEQUIP_CARD_REQ_C_TO_S(true);

        sendData.byUnequipSlot = (byte)nCardSlot;
        sendData.ItemSerial = m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial;

        // The slot value stored on the confirm button is reset to 0 after use.
        if (MsgBox.Btn != null)
            MsgBox.Btn[0].aCmdValue[0] = 0;

        NETWORK.Net.Send(LINE.GAME, MSGT.USER, (int)USER.UNEQUIP_CARD_REQ, sendData);
    }

    /// <summary>
    /// Reusable buffer for SetAppendFormat; each call resets its length.
    /// </summary>
    static StringBuilder sbCost = new StringBuilder();

    /// <summary>
    /// Formats nNum with group separators and no decimals, and puts it into the localized pattern
    /// for KwCode. Example: 12500 becomes "12,500" under an English culture.
    /// </summary>
    public static void SetAppendFormat(ref string TempStr, string KwCode, int nNum)
    {
        sbCost.Length = 0;
        sbCost.AppendFormat("{0}", nNum.ToString("n0"));
        TempStr = string.Format(KW.Get(KwCode), sbCost);
    }

    /// <summary>
    /// On success, sets money from the reply, clears the item's card serial, moves the card into
    /// the first empty card inventory slot, recomputes the wearing unit and redraws both tooltips.
    /// A failure is only logged.
    /// </summary>
    public static void RecvUnequipItemCard(ref UNEQUIP_CARD_RES_S_TO_C recv)
    {
        CpDebug.Log("RecvUnequipItemCard");
        switch ((NETWORK.Protocol.NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    User.data.nMoney = recv.nMoney;
                    CItem Item = User.GetItem(recv.ItemSerial);

                    Item.m_Data.CardSerial[recv.byUnequipSlot] = 0;

                    // With no empty card slot, the method returns after money and the serial have
                    // already been updated, skipping the move and the refreshes.
                    int nCardSlot = User.FindEmptySlot();
                    if (nCardSlot == -1) return;
                    User.Card[nCardSlot].Swarp(Item.m_aCard[recv.byUnequipSlot]);

                    CUnitInfo EquipUnit = null;

                    for (int i = 0; i < (int)eDefine.DF_INVENTORY_MAX; ++i)
                    {
                        CUnitInfo temp = User.GetUnitAt(i);

                        if (temp == null || !temp.IsValid())
                            continue;

                        for (int j = 0; j < temp.equip.Length; ++j)
                        {
                            if (temp.equip[j].m_Data.Serial == Item.m_Data.Serial)
                            {
                                EquipUnit = temp;
                                break;
                            }
                        }

                        if (EquipUnit != null)
                            break;
                    }

                    if (EquipUnit != null)
                    {
                        for (int i = 0; i < EquipUnit.aContEffect.Length; ++i)
                        {
                            EquipUnit.aContEffect[i].Init();
                        }
                        CUnit.ApplyPassive(EquipUnit, (int)EquipUnit.tbl.fRare, null);
                        CUnit.ApplyMedal(EquipUnit, 0);
                        CUnit.ApplyEnchant(EquipUnit, 0);
                        CUnit.ApplyTranscendence(EquipUnit, 0);
                        CUnit.ApplyEquip(EquipUnit);
                        CUnitInfo.UpdateAbility(EquipUnit);
                    }

                    if (InvenItem.m_CpUI_InvenItem != null)
                        InvenItem.m_CpUI_InvenItem.UpdateUI();

                    CpUI_TrayUserInfo.UpdateUI_UserInfo();

                    // Both sides are checked, since either one may show the item.
                    if (IsShow(eTTSide.Right) && m_aTTType[(int)eTTSide.Right] == eTTType.Item && aItem[(int)eTTSide.Right].IsValid() && Item.m_Data.Serial == aItem[(int)eTTSide.Right].m_Data.Serial)
                    {
                        aItem[(int)eTTSide.Right].Copy(Item);
                    }

                    if (IsShow(eTTSide.Left) && m_aTTType[(int)eTTSide.Left] == eTTType.Item && aItem[(int)eTTSide.Left].IsValid() && Item.m_Data.Serial == aItem[(int)eTTSide.Left].m_Data.Serial)
                    {
                        aItem[(int)eTTSide.Left].Copy(Item);
                    }

                    // UpdateUI does nothing for a closed side, so calling it for both sides covers
                    // whichever layout is open.
                    UpdateUI(eTTSide.Left);
                    UpdateUI(eTTSide.Right);

                    if (CpUI_InvenCardPopUp.IsShow())
                        CpUI_InvenCardPopUp.UpdateUI();
                }
                break;
            case NET_RESULT.RES_FAILED:
                CpDebug.Log("RecvUnequipItemCard is Failed");
                break;
        }
    }

    #endregion

    /// <summary>
    /// Applies a card-slot unlock reply. It clears the lock byte, sets the gem total, and refreshes
    /// the tray, the inventory and any tooltip showing that item.
    /// </summary>
    public static void RecvAddItemCardSlot(ref ADD_ITEM_CARDSLOT_RES_S_TO_C recv)
    {
        CItem Item = User.GetItem(recv.ItemSerial);

        Item.m_Data.bLock[recv.byEquipSlot] = 0;

        User.data.nGem = recv.nGem;

        CpUI_TrayUserInfo.UpdateUI_UserInfo();

        if (InvenItem.m_CpUI_InvenItem != null)
        {
            InvenItem.m_CpUI_InvenItem.UpdateUI();
        }

        if (IsShow(eTTSide.Right) && m_aTTType[(int)eTTSide.Right] == eTTType.Item && aItem[(int)eTTSide.Right].IsValid() && Item.m_Data.Serial == aItem[(int)eTTSide.Right].m_Data.Serial)
        {
            aItem[(int)eTTSide.Right].Copy(Item);
            UpdateUI(eTTSide.Right);
        }

        if (IsShow(eTTSide.Left) && m_aTTType[(int)eTTSide.Left] == eTTType.Item && aItem[(int)eTTSide.Left].IsValid() && Item.m_Data.Serial == aItem[(int)eTTSide.Left].m_Data.Serial)
        {
            aItem[(int)eTTSide.Left].Copy(Item);
            UpdateUI(eTTSide.Left);
        }
    }

    /// <summary>
    /// Card slot click. A filled slot starts card removal, an empty one opens the card popup on the
    /// right so a card can be chosen, and a locked one asks to unlock it for gems. It works only in
    /// the item inventory and unit profile screens.
    /// </summary>
    public static void ProcClickCardSlot(MonoBehaviour component, int nIdx)
    {
        // At this tutorial step, the component is replaced with the tooltip found under the
        // clipping root by its clone name, and card sorting is set to Date, High.
        if (!Tutorial.CheckTutorial(eTutorial_0.Equip_Item_7))
        {
            if (Tutorial.CheckTutorial(eTutorial_0.Equip_Item_0) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_1) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_2) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_3) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_4) && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_5)
            && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_6))
            {
                component = UIMgr.UIClipping.transform.FindChild("Tooltip_Item(Clone)").GetComponent<MonoBehaviour>();
                Tutorial.StartTutorial(eTutorial_0.Equip_Item_7);
                InvenSort.m_Sort_Card = eSortCard.Date;
                InvenSort.m_Sort_Card_HighLow = eHighLow.High;
            }
        }

        if (component == null)
            return;

        if (component.GetType() != typeof(TooltipItem))
            return;

        TooltipItem Tooltip = (TooltipItem)component;

        if (m_aTempItem[(int)Tooltip.m_eSide] == null || !m_aTempItem[(int)Tooltip.m_eSide].IsValid())
            return;

        // Uses the same slot range as SendUnequipItemCard.
        if (nIdx < 0 || nIdx >= (int)eDefine.DF_ITEMOPTION_COUNT - 2)
            return;

        if ( UIMgr.CurUIState != eUI.Inven_Item && UIMgr.CurUIState != eUI.UnitProfile )
            return;

        if (m_aTempItem[(int)Tooltip.m_eSide].m_Data.bLock[nIdx] == 0) //장착되있거나, 빈슬롯
        {
            if (m_aTempItem[(int)Tooltip.m_eSide].m_Data.CardSerial[nIdx] != 0) // 걸려 있는 카드 빼기
            {
                SendUnequipItemCard(component, nIdx);
            }
            else // 착용
            {
                if (!User.HaveCard())
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_EMPTYCARD"));
                    return;
                }

                switch (Tooltip.m_eSide)
                { 
                    case eTTSide.Left:
                        // From the left side, the card popup replaces the right tooltip.
                        CpUI_InvenCardPopUp.Show(eTTSide.Right, CpUI_InvenCardPopUp.eUIState.Default);
                        Close(eTTSide.Right);
                        if ( CpUI_InvenItemPopUp.IsShow() && CpUI_InvenItemPopUp.m_eSide == eTTSide.Right )
                            CpUI_InvenItemPopUp.Close();
                    break;
                    case eTTSide.Right:
                        TooltipUnit.ShowActorAndTopLayer(false);
                        // From the right side, the item first moves to the left. Show copies from
                        // the right-side slot, so it must run before Close(Right). The card popup
                        // then opens on the right.
                        Show(m_aTempItem[(int)Tooltip.m_eSide], eUIState.Default, eTTSide.Left);
                        Close(eTTSide.Right);
                        CpUI_InvenCardPopUp.Show(eTTSide.Right, CpUI_InvenCardPopUp.eUIState.Default);
                        if (CpUI_InvenItemPopUp.IsShow() && CpUI_InvenItemPopUp.m_eSide == eTTSide.Right)
                            CpUI_InvenItemPopUp.Close();
                    break;
                }
            }
        }
        else //잠겨있으면 잠금해제
        {
            // With too few gems, the buy-gem box opens with the current and required amounts.
            if (User.data.nGem < (int)eDefine.DF_ADD_ITEM_CARSLOT)
            {
                MsgBox.Open(eMsgBoxType.BuyGem, "default", KW.Get("STR_CARDSLOTOPEN00"), eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", User.data.nGem, (int)eDefine.DF_ADD_ITEM_CARSLOT);
                return;
            }
            // Same two-call pattern as card removal: the confirm button stores the slot and
            // component, and a later call made while a box is showing sends ADD_ITEM_CARDSLOT_REQ.
            if (!MsgBox.bShow)
            {
                string TempStr = string.Format(KW.Get("STR_MSG_ADDCARDSLOT"), (int)eDefine.DF_ADD_ITEM_CARSLOT);
                MsgBox.Open(eMsgBoxType.TwoButton, TempStr, "default", eCmd.TI_UnlockCardSlot, eCmd.CloseMsgBox);
                if ( MsgBox.Btn != null )
                {
                    MsgBox.Btn[0].aCmdValue[0] = nIdx;
                    MsgBox.Btn[0].cmdComponent = component;
                }
                return;
            }

            ADD_ITEM_CARDSLOT_REQ_C_TO_S sendData = new ADD_ITEM_CARDSLOT_REQ_C_TO_S(true);
            sendData.ItemSerial = m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial;
            sendData.byEquipSlot = (byte)nIdx;

            NETWORK.Net.Send(LINE.GAME, MSGT.USER, (int)USER.ADD_ITEM_CARDSLOT_REQ, sendData);
        }
    }
    /// <summary>
    /// Opens item upgrade on its ADupgrade tab when the shown item is valid.
    /// </summary>
    public static void ProcShowItemUpgrade(MonoBehaviour component)
    {
        CpDebug.Log("ProcUnlockCardSlot");
        if (component == null)
            return;

        if (component.GetType() != typeof(TooltipItem))
            return;

        TooltipItem Tooltip = (TooltipItem)component;

        if (m_aTempItem[(int)Tooltip.m_eSide] == null || !m_aTempItem[(int)Tooltip.m_eSide].IsValid())
            return;

        ItemUpgrade.Init();
        ItemUpgrade.Show(true, (int)eUpgradeTab.ADupgrade);
    }

    #region Text Get
    /// <summary>
    /// Returns the localized base stat name for each equipment type. Other types give an empty
    /// string.
    /// </summary>
    public static string GetOptionFromItemType(eItemType type)
    {
        string strTemp = string.Empty;
        switch (type)
        { 
            case eItemType.Armor:
                strTemp = GetOptionString(eContEff.ADDef);
            break;
            case eItemType.Weapon:
                strTemp = GetOptionString(eContEff.AD);
            break;
            case eItemType.Necklace:
                strTemp = GetOptionString(eContEff.APReg);
                break;
            case eItemType.Ring:
                strTemp = GetOptionString(eContEff.AP);
                break;
        }

        return strTemp;
    }
    /// <summary>
    /// Maps an ability to the matching effect name. Unlisted abilities give null, unlike the
    /// eContEff overload.
    /// </summary>
    public static string GetOptionString(eAbility ability)
    {
        switch (ability)
        {
            case eAbility.Str:      return GetOptionString(eContEff.Strength);
            case eAbility.Dex:      return GetOptionString(eContEff.Dexterity);
            case eAbility.Int:      return GetOptionString(eContEff.Intelligence);
            case eAbility.AD:       return GetOptionString(eContEff.AD);
            case eAbility.AP:       return GetOptionString(eContEff.AP);
            case eAbility.ADDef:    return GetOptionString(eContEff.ADDef);
            case eAbility.APReg:    return GetOptionString(eContEff.APReg);
			case eAbility.AttackSpeed:  return GetOptionString(eContEff.AttackSpeed);
			case eAbility.AttackDist:   return GetOptionString(eContEff.AttackDist);
			case eAbility.Health_Max:   return GetOptionString(eContEff.Health_Max);
			case eAbility.HitRate:      return GetOptionString(eContEff.HitRate);
			case eAbility.DodgeRate:    return GetOptionString(eContEff.DodgeRate);
			case eAbility.CriticalRate: return GetOptionString(eContEff.CriticalRate);
			case eAbility.Tenacity:     return GetOptionString(eContEff.Tenacity);
        }

        return null;
    }
    /// <summary>
    /// Returns the localized name for an eContEff value. Unlisted effects give an empty string,
    /// which leaves the row label blank.
    /// </summary>
    public static string GetOptionString(eContEff effect)
    {
        switch (effect)
        { 
            case eContEff.AD:                   return KW.Get("STR_ATTACK");            
            case eContEff.AP:                   return KW.Get("STR_AP");            
            case eContEff.ADDef:                return KW.Get("STR_PHYDEFENCE");            
            case eContEff.APReg:                return KW.Get("STR_MAGDEFENCE");            
            case eContEff.Health_Max:           return KW.Get("STR_HEALTH");            
            case eContEff.AttackSpeed:          return KW.Get("STR_ATTACKSPEED");            
            case eContEff.HitRate:              return KW.Get("STR_HITRATE");            
            case eContEff.DodgeRate:            return KW.Get("STR_DODGERATE");            
            case eContEff.CriticalRate:         return KW.Get("STR_CRITICALRATE");
			case eContEff.AbsorbDmg:			return KW.Get("STR_AbsorbDmg");
			case eContEff.AddBuffTime:			return KW.Get("STR_AddBuffTime");
			case eContEff.ReduceCoolTime:		return KW.Get("STR_AddCoolTime");
			case eContEff.Provoke:				return KW.Get("STR_Provoke");
			case eContEff.GainGold:				return KW.Get("STR_ITEMOPTION_16");
			case eContEff.ChangeAttribute:		return KW.Get("STR_ChangeAttribute");
			case eContEff.AddAttributeDmg:		return KW.Get("STR_AddAttributeDmg");
			case eContEff.Stun:					return KW.Get("STR_Stun");
			case eContEff.DotDmgBleeding:		return KW.Get("STR_DotDmg");
			case eContEff.RecoveryRate:			return KW.Get("STR_RecoveryRate");
			case eContEff.AddDmg:				return KW.Get("STR_AddDmg");
			case eContEff.Fear:					return KW.Get("STR_Fear");
			case eContEff.Slience:				return KW.Get("STR_Slience");	
			case eContEff.Blind:				return KW.Get("STR_Blind");	
			case eContEff.DotHeal:				return KW.Get("STR_DotHeal");	
			case eContEff.ImmuneContEff:		return KW.Get("STR_ImuneContEff");	
			case eContEff.AddHeal:				return KW.Get("STR_AddHeal");	
			case eContEff.ImmuneDmg:			return KW.Get("STR_ImmuneDmg");	
			case eContEff.GainAllUnitExp:		return KW.Get("STR_Item_Tap04");				
			case eContEff.SizeChange:			return KW.Get("STR_SizeUp");	
			case eContEff.FixedDamage:			return KW.Get("STR_EFFECT_1");	
			case eContEff.AddDmgToDefencer:		return KW.Get("STR_ITEMOPTION_12");	
			case eContEff.AddDmgToAttacker:		return KW.Get("STR_ITEMOPTION_13");	
			case eContEff.AddDmgToSupporter:	return KW.Get("STR_ITEMOPTION_14");		
			case eContEff.AddDmgToMage:			return KW.Get("STR_ITEMOPTION_15");		
			case eContEff.LifeSteal:			return KW.Get("STR_ITEMOPTION_00");		
			case eContEff.AddSpecialGage:		return KW.Get("STR_ITEMOPTION_01");		
			case eContEff.AddCriDmg:			return KW.Get("STR_ITEMOPTION_02");		
			case eContEff.Tenacity:				return KW.Get("STR_ITEMOPTION_03");		
			case eContEff.AddSkillLv_Active:	return KW.Get("STR_ITEMOPTION_04");		
			case eContEff.AddSkillLv_Passive:	return KW.Get("STR_ITEMOPTION_05");		
			case eContEff.AddSkillLv_All:		return KW.Get("STR_ITEMOPTION_06");		
			case eContEff.AddDmgToTree:			return KW.Get("STR_ITEMOPTION_07");		
			case eContEff.AddDmgToFire:			return KW.Get("STR_ITEMOPTION_08");		
			case eContEff.AddDmgToWater:		return KW.Get("STR_ITEMOPTION_09");		
			case eContEff.AddDmgToEarth:		return KW.Get("STR_ITEMOPTION_10");		
			case eContEff.AddDmgToIron:			return KW.Get("STR_ITEMOPTION_11");
			case eContEff.GainItem:				return KW.Get("STR_ITEMOPTION_17");
			case eContEff.GainUnitExp:			return KW.Get("STR_ITEMOPTION_18");
			case eContEff.ReflectADDmg:			return KW.Get("STR_ITEMOPTION_19");
			case eContEff.ReflectAPDmg:			return KW.Get("STR_ITEMOPTION_20");
			case eContEff.AddDmgToHuman:		return KW.Get("STR_HUMANDAMAGE");
			case eContEff.AddDmgToMonster:		return KW.Get("STR_MONSTERDAMAGE");
			case eContEff.Strength:				return KW.Get("STR_STRENGTH");
			case eContEff.Dexterity:			return KW.Get("STR_DEXTERITY");
			case eContEff.Intelligence:			return KW.Get("STR_INTELLIGENCE");
			case eContEff.AddAllStatus:         return KW.Get("STR_ALLSTATUS00");
			case eContEff.ImmuneSkill:          return KW.Get("STR_IMMUNESKILL01");
            case eContEff.AddDmgToBerkas:       return KW.Get("STR_AddDmgToBerkas");
            case eContEff.ReduceDmgByDefencer:  return KW.Get("STR_ReduceDmgByDefencer");
			case eContEff.ReduceDmgByAttacker:  return KW.Get("STR_ReduceDmgByAttacker");
			case eContEff.ReduceDmgBySupporter: return KW.Get("STR_ReduceDmgBySupporter");
			case eContEff.ReduceDmgByMage:      return KW.Get("STR_ReduceDmgByMage");
			case eContEff.ReduceDmgByTree:      return KW.Get("STR_ReduceDmgByTree");
			case eContEff.ReduceDmgByFire:      return KW.Get("STR_ReduceDmgByFire");
			case eContEff.ReduceDmgByWater:     return KW.Get("STR_ReduceDmgByWater");
			case eContEff.ReduceDmgByEarth:     return KW.Get("STR_ReduceDmgByEarth");
			case eContEff.ReduceDmgByIron:      return KW.Get("STR_ReduceDmgByIron");
			case eContEff.ReduceDmgByHuman:     return KW.Get("STR_ReduceDmgByHuman");
			case eContEff.ReduceDmgByMonster:   return KW.Get("STR_ReduceDmgByMonster");
			case eContEff.ReduceDmgByBerkas:    return KW.Get("STR_ReduceDmgByBerkas");
			case eContEff.ReduceDmgByAD:        return KW.Get("STR_ReduceDmgByAD");
			case eContEff.ReduceDmgByAP:        return KW.Get("STR_ReduceDmgByAP");
			case eContEff.ReduceDmg:            return KW.Get("STR_ReduceDmg");
            case eContEff.AddDmgToBasin:        return KW.Get("STR_AddDmgToBasin");
			case eContEff.ReduceDmgByBasin:     return KW.Get("STR_ReduceDmgByBasin");
			case eContEff.MezResist:			return KW.Get("STR_MezResist");
			case eContEff.ADDmgOnHitAfterSkill:	return KW.Get("STR_ADDmgOnHitAfterSkill");
			case eContEff.APDmgOnHitAfterSkill:	return KW.Get("STR_APDmgOnHitAfterSkill");
			case eContEff.TargetRecoveryRateByHit:	return KW.Get("STR_TargetRecoveryRateByHit");
			case eContEff.Resurrect:				return KW.Get("STR_Resurrect");
			case eContEff.ReduceCooltimeByHit:	return KW.Get("STR_ReduceCoolTimeByHit");
        }

        return string.Empty;
    }

    /// <summary>
    /// Formats an effect value. ImmuneSkill shows nothing. A nonzero flat value takes priority and
    /// shows as "+N" rounded to whole units. Otherwise the multiplier shows as a percent with one
    /// decimal, and nothing shows when both are zero.
    /// </summary>
    public static string GetValueString(CONT_EFFECT effect)
    {
		if( effect.eEffect == eContEff.ImmuneSkill )
			return string.Empty;

        if ( effect.fAddValue != 0 )
        {
            // Example: a flat value of 12.4 gives "+12".
            return "+" + effect.fAddValue.ToString("n0");
        }

        if ( effect.fMultiValue != 0 )
        {
			// Cooldown reduction shows a minus sign whatever the multiplier's sign. Example: 0.1
			// gives "-10.0%".
			if( effect.eEffect == eContEff.ReduceCoolTime )
				return "-" + ( effect.fMultiValue * 100.0f ).ToString("f1") + "%";

			// Example: 0.25 gives "+25.0%" and -0.2 gives "-20.0%".
			if ( effect.fMultiValue > 0 )
				return "+" + ( effect.fMultiValue * 100.0f ).ToString("f1") + "%";
            else
				return ( effect.fMultiValue * 100.0f ).ToString("f1") + "%";
        }

        return string.Empty;
    }

    #endregion

    /// <summary>
    /// Use button handler. It checks the shown item or card, starts the action for its type, and
    /// then, for stacks of more than one, sets InvenItem.m_bSort to false. Paths that return early,
    /// such as the magic jewel picker, skip that second step.
    /// </summary>
    public static void ProcUseItem(MonoBehaviour component)//사용
    {
        if (component == null || component.GetType() != typeof(TooltipItem))
            return;

        TooltipItem Tooltip = (TooltipItem)component;

        switch (m_aTTType[(int)Tooltip.m_eSide])
        {
            case eTTType.Item:
                if (m_aTempItem[(int)Tooltip.m_eSide] == null || !m_aTempItem[(int)Tooltip.m_eSide].IsValid())
                    return;
                break;
            case eTTType.Card:
                if (m_aTempCard[(int)Tooltip.m_eSide] == null || !m_aTempCard[(int)Tooltip.m_eSide].IsValid())
                    return;
                break;
        }

        switch (m_aTempItemTbl[(int)Tooltip.m_eSide].itemType)
        {
            case eItemType.Essence:
                CItem Essence = User.GetEssence(m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial);
                if (Essence == null || !Essence.IsValid())
                    return;

                SendItemMix(Essence);
                break;
            case eItemType.Card:
                CCard Card = User.GetCard(m_aTempCard[(int)Tooltip.m_eSide].m_Data.Serial);
                if (Card == null || !Card.IsValid())
                    return;

                InvenItem.ProcShowCardMix();
                break;
            case eItemType.RandomBox:
                CItem RandomBox = User.GetItem(m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial);
                if (RandomBox == null || !RandomBox.IsValid())
                    return;

                SendUseRandomBox(RandomBox);
                break;
            case eItemType.ApPotion:
                CItem ApPotion = User.GetItem(m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial);
                if (ApPotion == null || !ApPotion.IsValid())
                    return;

                // When nFuncValue is negative and AP is at its maximum, a message is shown instead
                // of the request. The SP case below works the same way.
                if (ApPotion.m_Tbl.nFuncValue < 0 && ApPotion.m_Tbl.itemType == eItemType.ApPotion && User.data.nAp >= User.data.nApMax)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_APMSG02"));
                    return;
                }
                InvenItem.SendUseApPotion(ApPotion);
                break;
            case eItemType.SpPotion:
                CItem SpPotion = User.GetItem(m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial);
                if (SpPotion == null || !SpPotion.IsValid())
                    return;

                if (SpPotion.m_Tbl.nFuncValue < 0 && SpPotion.m_Tbl.itemType == eItemType.SpPotion && User.data.nSp >= User.data.nSpMax)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_SPMSG02"));
                    return;
                }
                InvenItem.SendUseSpPotion(SpPotion);
                break;
            case eItemType.MagicJewel:
                // A magic jewel opens the gacha picker with its serial and table row, then
                // returns.
                CItemData magicJewelTbl = ItemTbl.GetData(m_aTempItem[(int)Tooltip.m_eSide].m_Data.wIdx);
                if (magicJewelTbl != null && magicJewelTbl.itemType == eItemType.MagicJewel)
                {
                    CpUI_SelectGacha.Serial = m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial;
                    CpUI_SelectGacha.m_CItemData = magicJewelTbl;
                    CpUI_SelectGacha.Show(true);
                    return;
                }
                break;
            case eItemType.VipExp:
                CItem VIPExpBox = User.GetItem(m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial);
                if (VIPExpBox == null || !VIPExpBox.IsValid())
                    return;

                SendUseVipExp(VIPExpBox);
                break;
        }

        // Stack counts are read before any server reply, so they are the counts from before the
        // use.
        switch (m_aTempItemTbl[(int)Tooltip.m_eSide].itemType)
        { 
            case eItemType.Essence:
                CItem Essence = User.GetEssence(m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial);
                if (Essence != null && Essence.m_Data.nCount > 1)
                {
                    InvenItem.m_bSort = false;
                }
                break;
            // Soul stones open the mix menu here.
            case eItemType.SoulStone:
                CpCmd.Cmd_II_ShowMixMenu();
                break;
            default:
                CItem Item = User.GetItem(m_aTempItem[(int)Tooltip.m_eSide].m_Data.Serial);
                if (Item != null && Item.m_Data.nCount > 1)
                {
                    InvenItem.m_bSort = false;
                }
                break;
        }
    }

    /// <summary>
    /// Requests crafting from an essence when the user holds at least the count the first material
    /// needs. Otherwise it shows the needed count.
    /// </summary>
    public static void SendItemMix(CItem item)
    {
        if (item == null || !item.IsValid())
            return;

        CItemMakeData data = ItemMakeDataTbl.GetData(item.m_Tbl.makeCode);
        if (data == null)
            return;

        int nMyCnt = User.GetEssenceCnt(data.aInfo.material.aItem[0].code);
        int nNeedCnt = data.aInfo.material.aItem[0].nCnt;
        if (nMyCnt < nNeedCnt)
        {
            string TempStr = string.Format(KW.Get("STR_EXTRACTION_08"), nNeedCnt.ToString());
            MsgBox.Open(eMsgBoxType.OneButton, TempStr);
            return;
        }

        ITEM_MAKE_REQ_C_TO_S sendData = new ITEM_MAKE_REQ_C_TO_S(true);

        sendData.byMakeIdx = 2;
        sendData.aSerial[0] = item.m_Data.Serial;

        NETWORK.Net.Send(LINE.GAME, MSGT.USER, (int)USER.ITEM_MAKE_REQ, sendData);
    }

    /// <summary>
    /// Sends a random box use request when the box's makeCode has a gacha table entry.
    /// </summary>
    public static void SendUseRandomBox(CItem item)
    {
        if (item == null || !item.IsValid())
            return;

        CGachaData gachaData = GachaTbl.GetData(item.m_Tbl.makeCode);
        if (gachaData == null)
            return;

        ITEM_USE_RANDOMBOX_REQ_C_TO_S sendData = new ITEM_USE_RANDOMBOX_REQ_C_TO_S(true);

        sendData.ItemSerial = item.m_Data.Serial;

        NETWORK.Net.Send(LINE.GAME, MSGT.USER, (int)USER.ITEM_USE_RANDOMBOX_REQ, sendData);
    }

    /// <summary>
    /// The listed inventory-full results each show a message. Any other result, including success,
    /// is treated as a reward: six rewards are added to the user and to the reward list, then
    /// either the unit reward screen or the reward sequence starts.
    /// </summary>
    public static void RecvUseRandomBoxRes(ref ITEM_USE_RANDOMBOX_RES_S_TO_C recv)
    {
        switch ((NETWORK.Protocol.NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_UNIT_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNUIT"));
                break;
            case NET_RESULT.RES_PET_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERPET"));
                break;
            case NET_RESULT.RES_ITEM_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNEQUIP"));
                break;
            case NET_RESULT.RES_CARD_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUCARD"));
                break;
            case NET_RESULT.RES_PIECE_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_PIECE_03"));
                break;
            case NET_RESULT.RES_SOULSTONE_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNEQUIP"));
                break;
            default:
                if (CpUI_SelectGacha.IsShow())
                    CpUI_SelectGacha.Show(false);

                for (int i = 0; i < 6; ++i)
                {
                    User.AddReward(new REWARD(recv.aReward[i]));
                    RewardSys.m_aReward[i] = new REWARD(recv.aReward[i]);
                }

                // A first reward of type 0 with an index from 1 to 29999 opens the unit reward
                // screen, using that index's unit table row.
                if (recv.aReward[0].byType == 0 && recv.aReward[0].wIdx > 0 && recv.aReward[0].wIdx < 30000)
                {
                    UNIT_DATA unit = new UNIT_DATA(true);
                    unit.byLevel = 1;
                    unit.wIdx = recv.aReward[0].wIdx;
                    unit.Serial = recv.aReward[0].Serial;
                    unit.tDate = recv.aReward[0].tDate;

                    Store.m_UnitTbl = UnitTbl.GetData(recv.aReward[0].wIdx);

                    CpUI_Store_Reward.Show(true, eRewardType.Unit);
                }
                else
                {
                    RewardSys.Begin(RewardSys.eType.Reward);
                }

                // The box's remaining count comes from the reply; a count of 0 clears the item.
                CItem Item = User.GetItem(recv.randomBox.Serial);

                if (Item != null)
                {
                    if (recv.randomBox.wCnt == 0)
                    {
                        Item.Init();
                    }
                    else
                    {
                        Item.m_Data.nCount = recv.randomBox.wCnt;
                    }
                }

                if (CpUI_InvenItem.m_This != null)
                    CpUI_InvenItem.m_This.UpdateUI();

                // An open right tooltip on that box is redrawn while boxes remain and closed when
                // none remain.
                if (IsShow(eTTSide.Right) && aItem[(int)eTTSide.Right].IsValid() && recv.randomBox.Serial == aItem[(int)eTTSide.Right].m_Data.Serial)
                {
                    if (Item != null && recv.randomBox.wCnt != 0)
                    {
                        aItem[(int)eTTSide.Right].Copy(Item);
                        UpdateUI();
                    }
                    else
                    {
                        Close(eTTSide.Right);
                    }
                }

                CpUI_TrayUserInfo.UpdateUI_UserInfo();
                
                break;
        }
    }

    /// <summary>
    /// Sends a VIP exp use request for a valid VIP exp item.
    /// </summary>
    public static void SendUseVipExp(CItem item)
    {
        if (item == null || !item.IsValid() || item.m_Tbl.itemType != eItemType.VipExp)
            return;

        ITEM_USE_VIPEXP_REQ_C_TO_S sendData = new ITEM_USE_VIPEXP_REQ_C_TO_S(true);

        sendData.ItemSerial = item.m_Data.Serial;

        NETWORK.Net.Send(LINE.GAME, MSGT.USER, (int)USER.ITEM_USE_VIPEXP_REQ, sendData);
    }

    /// <summary>
    /// Any nonzero result is ignored. On success, the whole stack is cleared locally, the inventory
    /// is sorted again, a right tooltip showing it is closed, and a message shows the count used.
    /// </summary>
    public static void RecvUseVipExpRes(ref ITEM_USE_VIPEXP_RES_S_TO_C recv)
    {
        if (recv.nResult != 0)
            return;
 
        CItem Item = User.GetItem(recv.ItemSerial);
        // The count is read before Init so the message can still show it.
        int nVipExpCount = Item != null ? Item.m_Data.nCount : 0;
        if (Item != null)
        {
            Item.Init();
        }

        if (CpUI_InvenItem.m_This != null)
        {
            InvenItem.m_bSort = true;
            CpUI_InvenItem.m_This.UpdateUI();
        }
 
        if (IsShow(eTTSide.Right) && aItem[(int)eTTSide.Right].IsValid() && recv.ItemSerial == aItem[(int)eTTSide.Right].m_Data.Serial)
        {
            Close(eTTSide.Right);
        }
        CpUI_TrayUserInfo.UpdateUI_UserInfo();
        // The message is skipped when another box is already open.
        if (!MsgBox.bShow)
        {
            MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_NVIP26"), nVipExpCount));
        }
    }

    /// <summary>
    /// Static name setter for any label and item. It uses the same grade colors and upgrade suffix
    /// as the instance version, without the Book scaling, and sizes the label through ResizeLabel_X
    /// with a limit of 0.
    /// </summary>
    public static void _UpdateUI_Tooltip_Name(ref UILabel uiLabel, ref CItem item)
    {
        string strItemName = item.m_Tbl.aName[(int)Main.m_eLanguage];

        if (strItemName[0] != '[')
        {
            switch (item.m_Tbl.nGrade)
            {
                case 0:
                    uiLabel.color = ItemNameColor.m_Item_NormalColor;
                    break;
                case 1:
                    uiLabel.color = ItemNameColor.m_Item_MagicColor;
                    break;
                case 2:
                    uiLabel.color = ItemNameColor.m_Item_RareColor;
                    break;
                case 3:
                    uiLabel.color = ItemNameColor.m_Item_MasterColor;
                    break;
                case 4:
                    uiLabel.color = ItemNameColor.m_Item_UniqueColor;
                    break;
                case 5:
                    uiLabel.color = ItemNameColor.m_Item_LegendColor;
                    break;
            }
        }

        switch (item.m_Tbl.itemType)
        {
            case eItemType.Weapon:
            case eItemType.Armor:
            case eItemType.Necklace:
            case eItemType.Ring:
                if (item.m_Data.byUpgrade > 0)
                {
                    strItemName += " +" + item.m_Data.byUpgrade;
                }
                break;
        }

        Utility.SetTextWithFont(uiLabel, strItemName);
        float rMaxX = 0f;
        CpLabel.ResizeLabel_X(uiLabel, rMaxX);
    }

    /// <summary>
    /// Crafts a unit from the right-side piece. It needs make data, a unit result and enough
    /// pieces, then sends the serial of the first matching piece.
    /// </summary>
    public static void SendMakePiece()
    {
        CItemMakeData itemMakeTbl = ItemMakeDataTbl.GetData(m_aTempItemTbl[(int)eTTSide.Right].makeCode);
        if (itemMakeTbl == null)
        {
            MsgBox.Open(eMsgBoxType.OneButton, "MakeData 없음");
            return;
        }

        CUnitData unitTbl = UnitTbl.GetData(itemMakeTbl.aInfo.resultItem);
        if (unitTbl == null)
        {
            MsgBox.Open(eMsgBoxType.OneButton, "결과 데이터 없음");
            return;
        }

        if (User.GetPieceCnt(m_aTempItemTbl[(int)eTTSide.Right]) < itemMakeTbl.aInfo.material.aItem[0].nCnt)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_PIECE_04")); //제작에 필요한 재료가 부족합니다.
            return;
        }

        //결과에 해당하는 재료 LIST
        long[] aSerial = new long[itemMakeTbl.aInfo.material.aItem.Length];

        //초기화
        for (int i = 0; i < aSerial[i]; ++i)
            aSerial[i] = 0;

        //재료에 해당하는 serial을 찾음
        int nTemp = 0;
        // Only the first piece whose code matches the first material is used; the search stops
        // there.
        for ( int i = 0; i < (int)eDefine.DF_PIECE_MAX; ++i )
        {
            if (!User.Piece[i].IsValid())
                continue;

            if ( User.Piece[i].m_Tbl.code == itemMakeTbl.aInfo.material.aItem[0].code )
            {
                aSerial[nTemp] = User.Piece[i].m_Data.Serial;
                nTemp += 1;
                break;
            }
        }

        MAKE_PIECE_REQ_C_TO_S sendData = new MAKE_PIECE_REQ_C_TO_S(true);
        sendData.aSerial[0] = aSerial[0];
        sendData.aSerial[1] = aSerial[1];
        sendData.aSerial[2] = aSerial[2];
        sendData.aSerial[3] = aSerial[3];
        NETWORK.Net.Send(LINE.GAME, MSGT.USER, (int)USER.MAKE_PIECE_REQ, sendData);
    }

    /// <summary>
    /// Piece-crafting reply. Error results show a message. On success, it sets the piece count from
    /// the reply, clears the piece at 0 or below, refreshes the inventory, closes the right tooltip
    /// and shows the crafted unit.
    /// </summary>
    public static void RecvMakePiece(ref MAKE_PIECE_RES_S_TO_C recv)
    {
        switch((NET_RESULT)recv.nResult)
        { 
            case NET_RESULT.RES_ITEM_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_PIECE_03"));
                break;
            case NET_RESULT.RES_MAKE_PIECE_GET_PIECE_FAILED:
                MsgBox.Open(eMsgBoxType.OneButton, "조각 보유 오류");
                break;
            case NET_RESULT.RES_MAKE_PIECE_PIECE_TABLE_FAILED:
                MsgBox.Open(eMsgBoxType.OneButton, "조각 테이블 오류");
                break;
            case NET_RESULT.RES_MAKE_PIECE_MAKE_TABLE_FAILED:
                MsgBox.Open(eMsgBoxType.OneButton, "조각 제작 테이블 오류");
                break;
            case NET_RESULT.RES_MAKE_PIECE_RESULT_TABLE_FAILED:
                MsgBox.Open(eMsgBoxType.OneButton, "조각 제작 결과 오류");
                break;
            case NET_RESULT.RES_SUCCESS:
                //소비
                 CItem item = User.GetPiece(recv.Item.Serial);
                if (item == null) return;
                item.m_Data.nCount = recv.Item.wCnt;
                if (item.m_Data.nCount <= 0)
				{
					// 유니크인벤에 이 조각이 들어가고 있을 수 있으니까 강제로 처리
					item.Init();
				}

                CpUI_InvenItem.m_This.UpdateUI();
				Close();

                Store.m_UnitTbl = UnitTbl.GetData(recv.wIdx);

                CpUI_Store_Reward.Show(true, eRewardType.Unit);
				break;
        }
    }
}
