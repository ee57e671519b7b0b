/*
 * Builds and drives the collection book screen as one prefab instance held in the static m_This,
 * with four scrolling slot grids for units, items, cards and pets. Show creates everything on
 * first use through LoadRes, which spawns fixed pools of slot objects, wires each grid's refresh
 * callback, precomputes the gap rows between sections and then leaves the screen hidden. Every
 * Show(true) calls UpdateUI, which reads Book.UISubState to pick the highlighted tab, the visible
 * panel and the section header positions, then asks the matching grid to refresh. The grid calls
 * back into the UpdateUI_Slot_* methods, which map pooled slot objects onto entries of Book's
 * lists. Label text is rewritten last by UpdateKW, which also depends on the sub-state.
 */
using UnityEngine;

public class CpUI_Book : MonoBehaviour {
    /// <summary>
    /// Scroll panels, one per grid. UpdateUI indexes this array with (int)Book.eUISubState for
    /// HERO, ITEM, CARD and PET, so those four states must cast to 0..3; the soul stone view reuses
    /// the ITEM entry.
    /// </summary>
    public UIPanel[] m_upPanel = new UIPanel[4];

    /// <summary>
    /// Tab backgrounds in the order hero, pet, item, card, soul stone, as UpdateUI assigns them.
    /// The selected tab gets the Enable sprite and depth 6, the others the Disable sprite and depth
    /// 2, so the selected one draws on top.
    /// </summary>
    public UISprite[] m_aTabBg = new UISprite[5];//도감 탭배경
    public UISprite[] m_aSortBg = new UISprite[2];

    /// <summary>
    /// Tab captions in the same order as m_aTabBg. UpdateUI colours the selected one (1, 0.72, 0)
    /// and the rest a grey of 0.6666667 on each channel; UpdateKW fills their text.
    /// </summary>
    public UILabel[] m_ulTabText = new UILabel[5];
    public UILabel[] m_ulSortText = new UILabel[2];//도감 유닛 정렬 표시 

    /// <summary>
    /// Section header captions for the four unit groups; their positions come from moving the
    /// matching m_goUnit objects.
    /// </summary>
    public UILabel[] m_ulUnitText = new UILabel[4];
    /// <summary>
    /// Shared by the item and soul stone views: UpdateKW writes item captions into indices 0..3 or
    /// soul stone captions into 0..4, depending on Book.UISubState.
    /// </summary>
    public UILabel[] m_ulItemText = new UILabel[5];
    public UILabel[] m_ulCardText = new UILabel[2];
    public UILabel[] m_ulPetText = new UILabel[1];

    /// <summary>
    /// Header objects that UpdateUI places between sections of the unit grid; each is hidden when
    /// its table list is empty.
    /// </summary>
    public GameObject[] m_goUnit = new GameObject[4];//일반,악세,몬스터,이벤트유닛 해금 표시
    public GameObject[] m_goItem = new GameObject[5];//무기,방어구,악세,이벤트아이템 해금 표시및 소울스톤
    public GameObject[] m_goCard = new GameObject[2];//카드 해금 표시
    public GameObject[] m_goPet = new GameObject[1];//펫 해금 표시

    public CpUIList m_CpUIList_Unit;
    public CpUIList m_CpUIList_Item;
    public CpUIList m_CpUIList_Card;
    public CpUIList m_CpUIList_Pet;

    /// <summary>
    /// Pooled slot components. Array sizes must equal the loop counts in LoadRes (48, 48, 42, 48),
    /// since each loop writes one element per index. The pet pool holds CpUI_BookUnitSlot
    /// components, the same type as the unit pool.
    /// </summary>
    [HideInInspector] public CpUI_BookUnitSlot[] m_aUnit        = new CpUI_BookUnitSlot[48];
    public CpUI_BookItemSlot[] m_aItem        = new CpUI_BookItemSlot[48];
    public CpUI_BookCardSlot[] m_aCard        = new CpUI_BookCardSlot[42];
    public CpUI_BookUnitSlot[] m_aPet         = new CpUI_BookUnitSlot[48];

    public static CUnit                m_Unit               = null;

    public GameObject                  m_Menu_Sort;

    public enum eShowType {
        HERO,  ITEM,  CARD, PET, CNT //CpUI_Book.eShowType.CNT
    }

    #region 전역처리
    /// <summary>
    /// The single live instance. It stays null until LoadRes runs, and every static method below
    /// dereferences it, so they must only run after LoadRes has succeeded.
    /// </summary>
    public static CpUI_Book m_This                          = null;
    /// <summary>
    /// Instantiates the book prefab, fills the four slot pools, hooks each grid to its refresh
    /// method, parents the screen under UIMgr.UIClipping and hides it. The order matters: m_This is
    /// assigned before anything reads it, and each grid's Init runs before the Init*List calls at
    /// the end read m_ItemPerLine.
    /// </summary>
    public static void LoadRes() {
        GameObject goBook = ResourceMgr.Instantiate("UI", "Book", eLoadType.AssetBundle );

        m_This = goBook.GetComponent<CpUI_Book>();
        
        // If the prefab has no CpUI_Book component, this logs and returns with m_This still null
        // and no slots created.
        if( m_This == null ) {
            CpDebug.Log( "CpUI_Book 없음 Prefabs/UI/Book" );
            return;
        }
        
        //유닛 슬롯생성
        GameObject goSlotPrefab = ResourceMgr.Load( "UI", "Book_UnitSlot", eLoadType.AssetBundle ) as GameObject;

        // Creates 48 unit slots, one per m_aUnit element; a larger count would overrun the array.
        for( int nSlot = 0; nSlot < 48; nSlot++ ) {
            GameObject goSlot = (GameObject)GameObject.Instantiate( goSlotPrefab );

            // Setting transform.parent keeps the slot's world transform, and the slots are laid
            // out by Reposition afterwards.
            goSlot.transform.parent = m_This.m_CpUIList_Unit.transform;
            // Each slot object is named with its pool index as a string, e.g. "0" through "47".
            goSlot.name = nSlot.ToString();

            m_This.m_aUnit[nSlot] = goSlot.GetComponent<CpUI_BookUnitSlot>();

            // Cmd에 슬롯인덱스 셋팅
            m_This.m_aUnit[nSlot].GetComponent<CpCmd>().Value[0] = nSlot;
        }

        // The grid is initialised before its callback is set; the callback later receives a pool
        // index and a data index, which UpdateUI_Slot_Unit checks against m_aUnit and
        // Book.m_list_unit.
        m_This.m_CpUIList_Unit.Init();
        m_This.m_CpUIList_Unit.onUpdateList = m_This.UpdateUI_Slot_Unit;
        m_This.m_CpUIList_Unit.Reposition();


        //아이템 슬롯생성
        GameObject goItemSlotPrefab = ResourceMgr.Load( "UI", "Book_ItemSlot", eLoadType.AssetBundle ) as GameObject;

        // Same pattern as the unit pool, with 48 item slots under the item grid.
        for( int nSlot = 0; nSlot < 48; nSlot++ ) {
            GameObject goSlot = (GameObject)GameObject.Instantiate( goItemSlotPrefab );

            goSlot.transform.parent = m_This.m_CpUIList_Item.transform;
            goSlot.name = nSlot.ToString();

            m_This.m_aItem[nSlot] = goSlot.GetComponent<CpUI_BookItemSlot>();

            // Cmd에 슬롯인덱스 셋팅
            m_This.m_aItem[nSlot].GetComponent<CpCmd>().Value[0] = nSlot;
        }

        // Hooks the item grid to UpdateUI_Slot_Item; the soul stone view uses this same grid and
        // callback.
        m_This.m_CpUIList_Item.Init();
        m_This.m_CpUIList_Item.onUpdateList = m_This.UpdateUI_Slot_Item;
        m_This.m_CpUIList_Item.Reposition();

        //카드 슬롯생성
        GameObject goCardSlotPrefab = ResourceMgr.Load( "UI", "Book_CardSlot", eLoadType.AssetBundle ) as GameObject;

        // Only 42 card slots, matching the length of m_aCard.
        for( int nSlot = 0; nSlot < 42; nSlot++ ) {
            GameObject goSlot = (GameObject)GameObject.Instantiate( goCardSlotPrefab );
            
            goSlot.transform.parent = m_This.m_CpUIList_Card.transform;
            goSlot.name = nSlot.ToString();

            m_This.m_aCard[nSlot] = goSlot.GetComponent<CpUI_BookCardSlot>();

            // Cmd에 슬롯인덱스 셋팅
            m_This.m_aCard[nSlot].GetComponent<CpCmd>().Value[0] = nSlot;
        }

        // Hooks the card grid to UpdateUI_Slot_Card and lays out the new slots.
        m_This.m_CpUIList_Card.Init();
        m_This.m_CpUIList_Card.onUpdateList = m_This.UpdateUI_Slot_Card;
        m_This.m_CpUIList_Card.Reposition();

        //펫 슬롯생성
        GameObject goPetSlotPrefab = ResourceMgr.Load( "UI", "Book_PetSlot", eLoadType.AssetBundle ) as GameObject;

        // Pet slots come from their own prefab but are read through the CpUI_BookUnitSlot
        // component, so that prefab must carry it.
        for( int nSlot = 0; nSlot < 48; nSlot++ ) {
            GameObject goSlot = (GameObject)GameObject.Instantiate( goPetSlotPrefab );

            goSlot.transform.parent = m_This.m_CpUIList_Pet.transform;
            goSlot.name = nSlot.ToString();

            m_This.m_aPet[nSlot] = goSlot.GetComponent<CpUI_BookUnitSlot>();

            //Cmd에 슬롯인덱스 셋팅
            m_This.m_aPet[nSlot].GetComponent<CpCmd>().Value[0] = nSlot;
        }

        // Hooks the pet grid to UpdateUI_Slot_Pet and lays out the new slots.
        m_This.m_CpUIList_Pet.Init();
        m_This.m_CpUIList_Pet.onUpdateList = m_This.UpdateUI_Slot_Pet;
        m_This.m_CpUIList_Pet.Reposition();

        // Reparenting keeps world values, so local position and scale are reset right after to sit
        // the screen at the origin of UIMgr.UIClipping at unit scale.
        goBook.transform.parent = UIMgr.UIClipping.transform;
        goBook.transform.localPosition = Vector3.zero;
        goBook.transform.localScale = Vector3.one;
        UIMgr.AdjustUISize(goBook);

        // 다 만들어지면 보이지 않게
        goBook.SetActive(false);

        // The gap lists are built while the screen is hidden; each reads m_ItemPerLine from a grid
        // that was initialised above.
        InitUnitList();
        InitItemList();
        InitCardList();
        InitPetList();
    }
    

    /// <summary>
    /// Hides the screen with bShow false, or creates it when needed, shows it and refreshes it. It
    /// returns the instance when showing and null when hiding.
    /// </summary>
    public static CpUI_Book Show( bool bShow, bool bDestroyImmediately = false ) {
        // 끄는 일 처리
        if( bShow == false ) {
            // 아직 생성도 안되었다면 처리할게 없다
            if( m_This == null ) {
                return null;
            }

            // Hiding only deactivates the object; the instance and its slot pools are kept for the
            // next Show(true).
            m_This.gameObject.SetActive(false);

            return null;
        }

        // 처음 하는 것이면
        if( m_This == null ) {
            // LoadRes ends with the screen inactive, so the first show always takes the fade-in
            // path below.
            LoadRes();
        }

        bool	bFirst			= false;
        // bFirst is true only when the screen was inactive, so calling Show(true) while it is open
        // refreshes the content without fading again.
        if( m_This.gameObject.activeSelf == false ) {
            bFirst = true;
        }

        m_This.gameObject.SetActive(true);

        // The content is rebuilt from Book.UISubState on every show, not only the first.
        m_This.UpdateUI();

        if( bFirst == true ) {
            // 처음 켤 때 패널을 서서히 나타나게 한다
            UIPanel[]	aPanel		= m_This.gameObject.GetComponents<UIPanel>();
            // Each panel on the root is set fully transparent before its tween starts, so it fades
            // in over 0.3 instead of flashing at full opacity first.
            for( int i = 0; i < aPanel.Length; ++i ) {
                aPanel[i].alpha			= 0;
                CpTweenCmd.Alpha( aPanel[i].gameObject, 0.3f, 1, 0 );
            }

            // GetComponentsInChildren also returns components on the object itself, so this pass
            // covers the root panels as well as every nested one.
            aPanel					= m_This.gameObject.GetComponentsInChildren<UIPanel>();
            for( int i = 0; i < aPanel.Length; ++i ) {
                aPanel[i].alpha			= 0;
                CpTweenCmd.Alpha( aPanel[i].gameObject, 0.3f, 1, 0 );
            }
        }

        return m_This;
    }

    // 유닛, 카드, 펫용 - 해금여부 더하기
    public static void InitUnitList()
    {
        // Passes running totals of grid rows to the unit grid as section boundaries. With 6 items
        // per line and 14 heroes, 5 special units and 0 monsters, the values are 0, ceil(14/6)=3
        // and 3+ceil(5/6)=4; the monster call is skipped.
        int nItemCnt = m_This.m_CpUIList_Unit.m_ItemPerLine;
        int nTotalCnt = 0;
        // The gap size of 80 and the first boundary at 0 are only set when there is at least one
        // hero; with no heroes, nTotalCnt starts from 0 for the later groups.
        if (0 < UnitTbl.m_aBook_Hero.Count) 
        {
            m_This.m_CpUIList_Unit.InitGapSize(80);
            m_This.m_CpUIList_Unit.AddGapList (0);
            nTotalCnt = Mathf.CeilToInt(UnitTbl.m_aBook_Hero.Count/(float)nItemCnt);
            m_This.m_CpUIList_Unit.AddGapList(nTotalCnt); // 빈칸 추가
        }

        // Each later group adds its own row count to nTotalCnt, so every value passed is
        // cumulative rather than per group.
        if (0 < UnitTbl.m_aBook_EvilRegion.Count) 
        {
            nTotalCnt += Mathf.CeilToInt(UnitTbl.m_aBook_EvilRegion.Count/(float)nItemCnt);
            m_This.m_CpUIList_Unit.AddGapList(nTotalCnt); // 빈칸 추가
        }
        if (0 < UnitTbl.m_aBook_Monster.Count) 
        {
            nTotalCnt += Mathf.CeilToInt(UnitTbl.m_aBook_Monster.Count/(float)nItemCnt);
            m_This.m_CpUIList_Unit.AddGapList(nTotalCnt); // 빈칸 추가
        }
        if (0 < UnitTbl.m_aBook_Event.Count) 
        {
            nTotalCnt += Mathf.CeilToInt(UnitTbl.m_aBook_Event.Count/(float)nItemCnt);
            m_This.m_CpUIList_Unit.AddGapList(nTotalCnt); // 빈칸 추가
        }
    }

    /// <summary>
    /// Starts with InitGapList, which lets UpdateUI call this again on every ITEM visit; the soul
    /// stone view changes the shared item grid in between. Items use a gap size of 70.
    /// </summary>
    public static void InitItemList()
    {
        int nTotalCount = 0;
        int nItemCnt = m_This.m_CpUIList_Item.m_ItemPerLine;
        m_This.m_CpUIList_Item.InitGapList();
        m_This.m_CpUIList_Item.InitGapSize(70);
        m_This.m_CpUIList_Item.AddGapList (0);

        // Example: with 5 items per line, 12 weapons, 7 armours and 3 necklaces, the values are 0,
        // 3, 5 and 6. An empty group adds 0 rows, so two equal values follow each other.
        nTotalCount = Mathf.CeilToInt(ItemTbl.m_aBook_Weapon.Count/(float)nItemCnt);
        m_This.m_CpUIList_Item.AddGapList(nTotalCount); // 빈칸 추가
        nTotalCount += Mathf.CeilToInt(ItemTbl.m_aBook_Armor.Count/(float)nItemCnt);
        m_This.m_CpUIList_Item.AddGapList(nTotalCount); // 빈칸 추가
        nTotalCount += Mathf.CeilToInt(ItemTbl.m_aBook_Necklace.Count/(float)nItemCnt);
        m_This.m_CpUIList_Item.AddGapList(nTotalCount); // 빈칸 추가
    }

    /// <summary>
    /// Cards have two sections, so one boundary after the rows of ItemTbl.m_aBook_card_hero,
    /// besides the one at 0.
    /// </summary>
    public static void InitCardList()
    {
        int nItemCnt = m_This.m_CpUIList_Card.m_ItemPerLine;
        m_This.m_CpUIList_Card.InitGapSize(80);
        m_This.m_CpUIList_Card.AddGapList (0);
        m_This.m_CpUIList_Card.AddGapList(Mathf.CeilToInt(ItemTbl.m_aBook_card_hero.Count/(float)nItemCnt));
    }
    /// <summary>
    /// Pets form a single section, so only the boundary at 0 is added.
    /// </summary>
    public static void InitPetList()
    {
        int nItemCnt = m_This.m_CpUIList_Pet.m_ItemPerLine;
        m_This.m_CpUIList_Pet.InitGapSize(80);
        m_This.m_CpUIList_Pet.AddGapList (0); // 빈칸 추가
    }

    /// <summary>
    /// Lays out the screen for the current Book.UISubState: highlights the tab, shows one scroll
    /// panel, places the section headers, then sets the grid's item count and refreshes it. Tabs
    /// map as HERO 0, PET 1, ITEM 2, CARD 3, SOULSTONE 4.
    /// </summary>
    public void UpdateUI()
    {
        switch( Book.UISubState)
        {
            // 정렬 보여주고 스크롤 패널 보여줌
            case Book.eUISubState.HERO:
                m_Menu_Sort.SetActive(true);

                m_aTabBg[0].spriteName = "Btn_RN_Tab01_Enable";
                m_aTabBg[1].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[2].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[3].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[4].spriteName = "Btn_RN_Tab01_Disable";

                m_aTabBg[0].depth = 6;
                m_aTabBg[1].depth = 2;
                m_aTabBg[2].depth = 2;
                m_aTabBg[3].depth = 2;
                m_aTabBg[4].depth = 2;

                m_ulTabText[0].color	= new Color( 1.00f, 0.72f, 0.00f, 1 );
                m_ulTabText[1].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[2].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[3].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[4].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );

                // Accumulates the vertical distance from the top of the unit grid to each header:
                // for every previous group, its rows times cellHeight plus the grid's gap size.
                float fUnitGapY = 0;

                // 영웅
                int nUnitCnt = 0;
                Vector3 vLocalPos = m_CpUIList_Unit.transform.localPosition;

                // The hero header sits 35 above the grid's local y; when there are no heroes it is
                // hidden and nUnitCnt stays 0.
                if (0 < UnitTbl.m_aBook_Hero.Count) 
                {
                    m_goUnit[0].transform.localPosition = new Vector3 (0, vLocalPos.y + 35);
                    nUnitCnt = UnitTbl.m_aBook_Hero.Count;
                }
                else
                {
                    m_goUnit[0].SetActive(false);
                }

                // 특수
                if (0 < UnitTbl.m_aBook_EvilRegion.Count) 
                {
                    // nUnitCnt holds the count of the group shown just before. Example: cellHeight
                    // 100, 6 per line, 14 heroes and gap 80 give 100*3+80=380, so the special
                    // header goes to grid y minus 380 plus 50.
                    fUnitGapY += m_CpUIList_Unit.cellHeight*Mathf.CeilToInt((nUnitCnt)/(float)m_CpUIList_Unit.m_ItemPerLine) + m_CpUIList_Unit.GetGapSize();
                    m_goUnit[1].transform.localPosition = new Vector3 (0, (vLocalPos.y - fUnitGapY) + 50);
                    // Updated only after the offset is added, so the next header is pushed down by
                    // this group's rows.
                    nUnitCnt = UnitTbl.m_aBook_EvilRegion.Count;
                }
                else
                {
                    m_goUnit[1].SetActive(false);
                }
                // 괴수
                if (0 < UnitTbl.m_aBook_Monster.Count) 
                {
                    fUnitGapY += m_CpUIList_Unit.cellHeight*Mathf.CeilToInt((nUnitCnt)/(float)m_CpUIList_Unit.m_ItemPerLine) + m_CpUIList_Unit.GetGapSize();
                    m_goUnit[2].transform.localPosition = new Vector3 (0, (vLocalPos.y - fUnitGapY) + 50);
                    nUnitCnt = UnitTbl.m_aBook_Monster.Count;
                }
                else
                {
                    m_goUnit[2].SetActive(false);
                }
                // 이벤트
                if (0 < UnitTbl.m_aBook_Event.Count) 
                {
                    fUnitGapY += m_CpUIList_Unit.cellHeight*Mathf.CeilToInt((nUnitCnt)/(float)m_CpUIList_Unit.m_ItemPerLine)+ m_CpUIList_Unit.GetGapSize();
                    m_goUnit[3].transform.localPosition = new Vector3 (0, (vLocalPos.y - fUnitGapY) + 50);
                    nUnitCnt = UnitTbl.m_aBook_Event.Count;
                }
                else
                {
                    m_goUnit[3].SetActive(false);
                }

                // Only the hero panel stays active; the other three are turned off by their enum
                // index.
                m_upPanel[(int)Book.eUISubState.HERO].gameObject.SetActive( true );
                m_upPanel[(int)Book.eUISubState.ITEM].gameObject.SetActive( false );
                m_upPanel[(int)Book.eUISubState.CARD].gameObject.SetActive( false );
                m_upPanel[(int)Book.eUISubState.PET].gameObject.SetActive( false );

                // Both sort backgrounds and captions are hidden in this view even though the sort
                // menu itself is shown.
                m_aSortBg[0].gameObject.SetActive( false );
                m_aSortBg[1].gameObject.SetActive( false );
                m_ulSortText[0].gameObject.SetActive( false );
                m_ulSortText[1].gameObject.SetActive( false );

                // The grid's item count is taken from Book.m_list_unit before
                // Book.UpdateList_UnitSort runs.
                m_CpUIList_Unit.m_nItemCnt = Book.m_list_unit.Count;
                Book.UpdateList_UnitSort();

                // Refreshes every pooled slot through UpdateUI_Slot_Unit, then re-lays them out.
                m_CpUIList_Unit.UpdateListAll();
                m_CpUIList_Unit.Reposition();
            break;

            case Book.eUISubState.PET:
                m_Menu_Sort.SetActive(true);

                m_aTabBg[0].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[1].spriteName = "Btn_RN_Tab01_Enable";
                m_aTabBg[2].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[3].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[4].spriteName = "Btn_RN_Tab01_Disable";
                
                m_aTabBg[0].depth = 2;
                m_aTabBg[1].depth = 6;
                m_aTabBg[2].depth = 2;
                m_aTabBg[3].depth = 2;
                m_aTabBg[4].depth = 2;
                
                m_ulTabText[0].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[1].color	= new Color( 1.00f, 0.72f, 0.00f, 1 );
                m_ulTabText[2].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[3].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[4].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );

                float fPetGapY = 0;

                // EP 펫
                Vector3 vLocalPetPos = m_CpUIList_Pet.transform.localPosition;
                // The only pet header, 35 above the pet grid; pets have no further sections.
                m_goPet[0].transform.localPosition = new Vector3 (0, vLocalPetPos.y + 35);

                m_upPanel[(int)Book.eUISubState.HERO].gameObject.SetActive( false );
                m_upPanel[(int)Book.eUISubState.ITEM].gameObject.SetActive( false );
                m_upPanel[(int)Book.eUISubState.CARD].gameObject.SetActive( false );
                m_upPanel[(int)Book.eUISubState.PET].gameObject.SetActive( true );

                m_aSortBg[0].gameObject.SetActive( false );
                m_aSortBg[1].gameObject.SetActive( false );
                m_ulSortText[0].gameObject.SetActive( false );
                m_ulSortText[1].gameObject.SetActive( false );

                // Same refresh sequence as the hero view, using Book.m_list_pet and the pet grid.
                m_CpUIList_Pet.m_nItemCnt = Book.m_list_pet.Count;
                Book.UpdateList_PetSort();

                m_CpUIList_Pet.UpdateListAll();
                m_CpUIList_Pet.Reposition();
                break;

            // 정렬 숨기고 스크롤 패널 숨김
            case Book.eUISubState.ITEM:
                // Item view: sort menu hidden; headers are placed on the shared item grid 55 above
                // each section.
                m_Menu_Sort.SetActive(false);

                m_aTabBg[0].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[1].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[2].spriteName = "Btn_RN_Tab01_Enable";
                m_aTabBg[3].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[4].spriteName = "Btn_RN_Tab01_Disable";
                
                m_aTabBg[0].depth = 2;
                m_aTabBg[1].depth = 2;
                m_aTabBg[2].depth = 6;
                m_aTabBg[3].depth = 2;
                m_aTabBg[4].depth = 2;
                
                m_ulTabText[0].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[1].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[2].color	= new Color( 1.00f, 0.72f, 0.00f, 1 );
                m_ulTabText[3].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[4].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );

                float fItemGapY = 0;

                // 무기
                Vector3 vLocalPos_Item = m_CpUIList_Item.transform.localPosition;
                m_goItem[0].transform.localPosition = new Vector3 (0, vLocalPos_Item.y + 55);
                // 방어구
                fItemGapY += m_CpUIList_Item.cellHeight*Mathf.CeilToInt((ItemTbl.m_aBook_Weapon.Count)/(float)m_CpUIList_Item.m_ItemPerLine) + m_CpUIList_Item.GetGapSize();
                // Example: cellHeight 90, 5 per line, 12 weapons and gap 70 give 90*3+70=340, so
                // the armour header goes to grid y minus 340 plus 55.
                m_goItem[1].transform.localPosition = new Vector3 (0, (vLocalPos_Item.y - fItemGapY) + 55);
                // 악세사리
                fItemGapY += m_CpUIList_Item.cellHeight*Mathf.CeilToInt((ItemTbl.m_aBook_Armor.Count)/(float)m_CpUIList_Item.m_ItemPerLine) + m_CpUIList_Item.GetGapSize();
                m_goItem[2].transform.localPosition = new Vector3 (0, (vLocalPos_Item.y - fItemGapY) + 55);
                // 이벤트
                fItemGapY += m_CpUIList_Item.cellHeight*Mathf.CeilToInt((ItemTbl.m_aBook_Necklace.Count)/(float)m_CpUIList_Item.m_ItemPerLine) + m_CpUIList_Item.GetGapSize();
                // The fourth header is placed after the necklace rows; the fifth header belongs to
                // the soul stone view and is hidden here.
                m_goItem[3].transform.localPosition = new Vector3 (0, (vLocalPos_Item.y - fItemGapY)  + 55);
                // 소울스톤
                m_goItem[4].SetActive (false); 

                m_upPanel[(int)Book.eUISubState.HERO].gameObject.SetActive( false );
                // The item panel is shown here, and the soul stone view activates this same panel.
                m_upPanel[(int)Book.eUISubState.ITEM].gameObject.SetActive( true );
                m_upPanel[(int)Book.eUISubState.CARD].gameObject.SetActive( false );
                m_upPanel[(int)Book.eUISubState.PET].gameObject.SetActive( false );

                // Rebuilds the item gap boundaries every visit, because the soul stone view shares
                // this grid.
                InitItemList();
                Book.UpdateList_ItemSort();

                // m_nItemCnt is read after both calls above, so it reflects whatever they leave in
                // Book.m_list_item.
                m_CpUIList_Item.m_nItemCnt = Book.m_list_item.Count;

                m_CpUIList_Item.UpdateListAll();
                m_CpUIList_Item.Reposition();
                // Both views share this draggable panel, so spring motion is stopped and the
                // scroll position reset on each switch.
                m_upPanel[(int)Book.eUISubState.ITEM].GetComponent<UIDraggablePanel>().DisableSpring();
                m_upPanel[(int)Book.eUISubState.ITEM].GetComponent<UIDraggablePanel>().ResetPosition();
            break;

            case Book.eUISubState.CARD:
                m_Menu_Sort.SetActive(false);

                m_aTabBg[0].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[1].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[2].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[3].spriteName = "Btn_RN_Tab01_Enable";
                m_aTabBg[4].spriteName = "Btn_RN_Tab01_Disable";
                
                m_aTabBg[0].depth = 2;
                m_aTabBg[1].depth = 2;
                m_aTabBg[2].depth = 2;
                m_aTabBg[3].depth = 6;
                m_aTabBg[4].depth = 2;
                
                m_ulTabText[0].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[1].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[2].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[3].color	= new Color( 1.00f, 0.72f, 0.00f, 1 );
                m_ulTabText[4].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );

                float fCardGapY = 0;

                // 아군
                Vector3 vLocalPos_Card = m_CpUIList_Card.transform.localPosition;
                // The first card header is 65 above the card grid.
                m_goCard[0].transform.localPosition = new Vector3 (0, vLocalPos_Card.y + 65);
                // The second header is offset by the rows of hero cards plus the gap, e.g. 4 per
                // line, 10 cards, cellHeight 120 and gap 80 give 120*3+80=440.
                fCardGapY += m_CpUIList_Card.cellHeight*Mathf.CeilToInt((ItemTbl.m_aBook_card_hero.Count)/(float)m_CpUIList_Card.m_ItemPerLine) + m_CpUIList_Card.GetGapSize();
                // 적군
                m_goCard[1].transform.localPosition = new Vector3 (0, (vLocalPos_Card.y - fCardGapY) + 65);

                m_upPanel[(int)Book.eUISubState.HERO].gameObject.SetActive( false );
                m_upPanel[(int)Book.eUISubState.ITEM].gameObject.SetActive( false );
                m_upPanel[(int)Book.eUISubState.CARD].gameObject.SetActive( true );
                m_upPanel[(int)Book.eUISubState.PET].gameObject.SetActive( false );

                // The count is taken from Book.m_list_card before Book.UpdateList_CardSort runs.
                m_CpUIList_Card.m_nItemCnt = Book.m_list_card.Count;
                Book.UpdateList_CardSort();

                m_CpUIList_Card.Reposition();
                m_CpUIList_Card.UpdateListAll();
            break;

            // 정렬 숨기고 스크롤 패널 숨김
            case Book.eUISubState.SOULSTONE:
                // The soul stone view reuses the item grid, panel and header objects, with one
                // more header than the item view.
                m_Menu_Sort.SetActive(false);

                m_aTabBg[0].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[1].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[2].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[3].spriteName = "Btn_RN_Tab01_Disable";
                m_aTabBg[4].spriteName = "Btn_RN_Tab01_Enable";
                
                m_aTabBg[0].depth = 2;
                m_aTabBg[1].depth = 2;
                m_aTabBg[2].depth = 2;
                m_aTabBg[3].depth = 2;
                m_aTabBg[4].depth = 6;
                
                m_ulTabText[0].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[1].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[2].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[3].color	= new Color( 0.6666667f, 0.6666667f, 0.6666667f, 1 );
                m_ulTabText[4].color	= new Color( 1.00f, 0.72f, 0.00f, 1 );

                float fSoulStoneGapY = 0;

                // 고유
                Vector3 vLocalPos_SoulStone = m_CpUIList_Item.transform.localPosition;
                // Headers follow ItemTbl.m_aBook_SoulStone in the order UNIQUE, HERO, MINERALS,
                // SPECIAL; each offset adds the rows of the group before it plus the gap.
                m_goItem[0].transform.localPosition = new Vector3 (0, vLocalPos_SoulStone.y + 55);
                // 영웅
                fSoulStoneGapY += m_CpUIList_Item.cellHeight*Mathf.CeilToInt((ItemTbl.m_aBook_SoulStone[(int)Book.eSOULSTONE_SORT.UNIQUE].Count)/(float)m_CpUIList_Item.m_ItemPerLine) + m_CpUIList_Item.GetGapSize();
                m_goItem[1].transform.localPosition = new Vector3 (0, (vLocalPos_SoulStone.y - fSoulStoneGapY) + 55);
                // 광물
                fSoulStoneGapY += m_CpUIList_Item.cellHeight*Mathf.CeilToInt((ItemTbl.m_aBook_SoulStone[(int)Book.eSOULSTONE_SORT.HERO].Count)/(float)m_CpUIList_Item.m_ItemPerLine) + m_CpUIList_Item.GetGapSize();
                m_goItem[2].transform.localPosition = new Vector3 (0, (vLocalPos_SoulStone.y - fSoulStoneGapY) + 55);
                // 특수
                fSoulStoneGapY += m_CpUIList_Item.cellHeight*Mathf.CeilToInt((ItemTbl.m_aBook_SoulStone[(int)Book.eSOULSTONE_SORT.MINERALS].Count)/(float)m_CpUIList_Item.m_ItemPerLine) + m_CpUIList_Item.GetGapSize();
                m_goItem[3].transform.localPosition = new Vector3 (0, (vLocalPos_SoulStone.y - fSoulStoneGapY) + 55);
                // The fifth header is enabled only in this view; the item view turns it off.
                m_goItem[4].SetActive(true);
                // Etc
                fSoulStoneGapY += m_CpUIList_Item.cellHeight*Mathf.CeilToInt((ItemTbl.m_aBook_SoulStone[(int)Book.eSOULSTONE_SORT.SPECIAL].Count)/(float)m_CpUIList_Item.m_ItemPerLine) + m_CpUIList_Item.GetGapSize();
                m_goItem[4].transform.localPosition = new Vector3 (0, (vLocalPos_SoulStone.y - fSoulStoneGapY) + 55);

                m_upPanel[(int)Book.eUISubState.HERO].gameObject.SetActive( false );
                // The ITEM panel, which holds the shared item grid, is the one shown here.
                m_upPanel[(int)Book.eUISubState.ITEM].gameObject.SetActive( true );
                m_upPanel[(int)Book.eUISubState.CARD].gameObject.SetActive( false );
                m_upPanel[(int)Book.eUISubState.PET].gameObject.SetActive( false );

                // Book.InitSoulStoneList and Book.UpdateList_SoulStoneSort run before m_nItemCnt
                // is read from Book.m_list_item.
                Book.InitSoulStoneList();
                Book.UpdateList_SoulStoneSort();

                m_CpUIList_Item.m_nItemCnt = Book.m_list_item.Count;
                m_CpUIList_Item.Reposition();
                m_CpUIList_Item.UpdateListAll();
                // Resets the shared panel's scroll, as in the item view.
                m_upPanel[(int)Book.eUISubState.ITEM].GetComponent<UIDraggablePanel>().DisableSpring();
                m_upPanel[(int)Book.eUISubState.ITEM].GetComponent<UIDraggablePanel>().ResetPosition();
            break;
        }
        
        // Runs after the switch so the item header captions match the sub-state chosen above.
        UpdateKW();
    }

    // 유닛, 펫, 아이템, 카드 리스트 세팅
    public void UpdateUI_Slot_Unit(int nListIdx, int nDataIdx ) {
        // Grid callback for units. A pool index outside m_aUnit is ignored; a data index outside
        // Book.m_list_unit hides that pooled slot, e.g. when the grid has more slots than entries.
        if( nListIdx < 0 || nListIdx >= m_aUnit.Length ) {
            return;
        }
        
        if( nDataIdx < 0 || nDataIdx >= Book.m_list_unit.Count ) {
            m_aUnit[nListIdx].gameObject.SetActive(false);
            return;
        }
        else
        {
            m_aUnit[nListIdx].gameObject.SetActive(true);
            InitUnitSlot(m_aUnit[nListIdx],nListIdx,nDataIdx);
        }
    }

    /// <summary>
    /// Pet callback; same checks against m_aPet and Book.m_list_pet.
    /// </summary>
    public void UpdateUI_Slot_Pet(int nListIdx, int nDataIdx ) {
        if( nListIdx < 0 || nListIdx >= m_aPet.Length ) {
            return;
        }
        
        if( nDataIdx < 0 || nDataIdx >= Book.m_list_pet.Count ) {
            m_aPet[nListIdx].gameObject.SetActive(false);
            return;
        }
        else
        {
            m_aPet[nListIdx].gameObject.SetActive(true);
            InitPetSlot(m_aPet[nListIdx],nListIdx,nDataIdx);
        }
    }

    /// <summary>
    /// Item callback, also used by the soul stone view since both fill Book.m_list_item.
    /// </summary>
    public void UpdateUI_Slot_Item(int nListIdx, int nDataIdx ) {
        if( nListIdx < 0 || nListIdx >= m_aItem.Length ) {
            return;
        }
        
        if( nDataIdx < 0 || nDataIdx >= Book.m_list_item.Count ) {
            m_aItem[nListIdx].gameObject.SetActive(false);
            return;
        }
        else
        {
            m_aItem[nListIdx].gameObject.SetActive(true);
            InitItemSlot(m_aItem[nListIdx],nListIdx,nDataIdx);
        }
    }
    /// <summary>
    /// Card callback; checks against m_aCard (42 slots) and Book.m_list_card.
    /// </summary>
    public void UpdateUI_Slot_Card(int nListIdx, int nDataIdx ) {
        if( nListIdx < 0 || nListIdx >= m_aCard.Length ) {
            return;
        }
        
        if( nDataIdx < 0 || nDataIdx >= Book.m_list_card.Count ) {
            m_aCard[nListIdx].gameObject.SetActive(false);
            return;
        }
        else
        {
            m_aCard[nListIdx].gameObject.SetActive(true);
            InitCardSlot(m_aCard[nListIdx],nListIdx,nDataIdx);
        }
    }

    /// <summary>
    /// Fills one unit slot from Book.m_list_unit[nDataIdx]. The caller has already checked nDataIdx
    /// against the list, and nListIdx is not used here.
    /// </summary>
    public void InitUnitSlot(CpUI_BookUnitSlot data, int nListIdx, int nDataIdx ) {
        if (Book.m_list_unit.Count <= 0) 
        {
            return;
        }
        // A null entry keeps the slot object active but hides its icon, name, cost, coin and
        // background.
        if(Book.m_list_unit[nDataIdx] == null) 
        {
            data.m_CpUI_UnitIcon.gameObject.SetActive(false);
            data.m_name.gameObject.SetActive(false);
            data.m_ulCost.gameObject.SetActive(false);
            data.m_utHCoin.gameObject.SetActive(false);
            data.m_utBG.gameObject.SetActive(false);
            data.m_goCost.SetActive(false);
            // The button is disabled so an empty slot sends no click message.
            data.GetComponent<UIButtonMessage>().enabled = false;
            return;
        }
        else
        {
            data.m_CpUI_UnitIcon.gameObject.SetActive(true);
            data.m_goCost.SetActive(true);
            data.GetComponent<UIButtonMessage>().enabled = true;
            // Non-null entries re-enable the icon, cost group, button and slot before the slot
            // draws the entry itself.
            data.gameObject.SetActive(true);

            data.UpdateUI(Book.m_list_unit[nDataIdx] );
        }
    }
    /// <summary>
    /// Same as InitUnitSlot, reading Book.m_list_pet instead.
    /// </summary>
    public void InitPetSlot(CpUI_BookUnitSlot data, int nListIdx, int nDataIdx ) {
        if (Book.m_list_pet.Count <= 0) 
        {
            return;
        }
        if(Book.m_list_pet[nDataIdx] == null) 
        {
            data.m_CpUI_UnitIcon.gameObject.SetActive(false);
            data.m_name.gameObject.SetActive (false);
            data.m_ulCost.gameObject.SetActive (false);
            data.m_utHCoin.gameObject.SetActive(false);
            data.m_utBG.gameObject.SetActive (false);
            data.m_goCost.SetActive(false);
            data.GetComponent<UIButtonMessage>().enabled = false;
            return;
        }
        else
        {
            data.m_CpUI_UnitIcon.gameObject.SetActive(true);
            data.m_goCost.SetActive(true);
            data.GetComponent<UIButtonMessage>().enabled = true;
            data.gameObject.SetActive(true);
            
            data.UpdateUI(Book.m_list_pet[nDataIdx] );
            }
    }
    /// <summary>
    /// Item slots: a null entry hides icon, grade and background and disables the button; otherwise
    /// the button is enabled and UpdateData draws the entry.
    /// </summary>
    public void InitItemSlot(CpUI_BookItemSlot data, int nListIdx, int nDataIdx ) {
        if (Book.m_list_item.Count <= 0) 
        {
            return;
        }
        if(Book.m_list_item[nDataIdx] == null) 
        {
            data.m_Icon.gameObject.SetActive(false);
            data.m_Grade.gameObject.SetActive(false);
            data.m_Bg.gameObject.SetActive(false);
            data.GetComponent<UIButtonMessage>().enabled = false;
            return;
        }
        else
        {
            data.GetComponent<UIButtonMessage>().enabled = true;
            data.gameObject.SetActive(true);

            data.UpdateData(Book.m_list_item[nDataIdx] );
        }
    }

    /// <summary>
    /// Card slots: a null entry hides texture, name and grade and disables the button; otherwise
    /// those three are shown again before UpdateData.
    /// </summary>
    public void InitCardSlot(CpUI_BookCardSlot data, int nListIdx, int nDataIdx ) {
        if (Book.m_list_card.Count <= 0) 
        {
            return;
        }
        if(Book.m_list_card[nDataIdx] == null) 
        {
            data.m_texcard.gameObject.SetActive(false);
            data.m_name.gameObject.SetActive(false);
            data.m_grade.gameObject.SetActive(false);
            data.GetComponent<UIButtonMessage>().enabled = false;
            return;
        }
        else
        {
            data.m_texcard.gameObject.SetActive(true);
            data.m_name.gameObject.SetActive(true);
            data.m_grade.gameObject.SetActive(true);
            data.GetComponent<UIButtonMessage>().enabled = true;

            data.UpdateData(Book.m_list_card[nDataIdx] );
        }
    }

    /// <summary>
    /// Writes the localised captions through KW.Get into the tab, sort, section and header labels
    /// of m_This, so it needs LoadRes to have run.
    /// </summary>
    public static void UpdateKW()
    {
        // 탭
        Utility.SetTextWithFont(m_This.m_ulTabText[0], KW.Get("STR_BOOK02"), true, true);
        Utility.SetTextWithFont(m_This.m_ulTabText[1], KW.Get("STR_BOOK13"), true, true);
        Utility.SetTextWithFont(m_This.m_ulTabText[2], KW.Get("STR_BOOK03"), true, true);
        Utility.SetTextWithFont(m_This.m_ulTabText[3], KW.Get("STR_BOOK04"), true, true);
        Utility.SetTextWithFont(m_This.m_ulTabText[4], KW.Get("STR_SOUL_STONE_00"), true, true);
        // 정렬
        m_This.m_ulSortText[0].gameObject.transform.localScale = new Vector3 (30,30,0);
        m_This.m_ulSortText[1].gameObject.transform.localScale = new Vector3 (30,30,0);
        Utility.SetTextWithFont(m_This.m_ulSortText[0], KW.Get("STR_BOOK05"), true, true);
        Utility.SetTextWithFont(m_This.m_ulSortText[1], KW.Get("STR_BOOK06"), true, true);
        CpLabel.ResizeLabel_X( m_This.m_ulSortText[0], 100 );
        CpLabel.ResizeLabel_X( m_This.m_ulSortText[1], 100 );

        // 일반, 악세, 몬스터, 이벤트
        Utility.SetTextWithFont(m_This.m_ulUnitText[0], KW.Get("STR_BOOK07"), true, true);
        Utility.SetTextWithFont(m_This.m_ulUnitText[1], KW.Get("STR_BOOK15"), true, true);
        Utility.SetTextWithFont(m_This.m_ulUnitText[2], KW.Get("STR_BOOK08"), true, true);
        Utility.SetTextWithFont(m_This.m_ulUnitText[3], KW.Get("STR_BOOK14"), true, true);

        // 무기, 방어구, 악세, 이벤트, 소울스톤
        switch (Book.UISubState)
        {
            // Item view captions go into indices 0..3 only.
            case Book.eUISubState.ITEM:
                Utility.SetTextWithFont(m_This.m_ulItemText[0], KW.Get("STR_BOOK09"), true, true);
                Utility.SetTextWithFont(m_This.m_ulItemText[1], KW.Get("STR_BOOK10"), true, true);
                Utility.SetTextWithFont(m_This.m_ulItemText[2], KW.Get("STR_BOOK11"), true, true);
                Utility.SetTextWithFont(m_This.m_ulItemText[3], KW.Get("STR_BOOK12"), true, true);
            break;
            // Soul stone captions fill all five item labels, including index 4, which only this
            // view uses.
            case Book.eUISubState.SOULSTONE:
                Utility.SetTextWithFont(m_This.m_ulItemText[0], KW.Get("STR_SOUL_STONE_08"), true, true);
                Utility.SetTextWithFont(m_This.m_ulItemText[1], KW.Get("STR_SOUL_STONE_09"), true, true);
                Utility.SetTextWithFont(m_This.m_ulItemText[2], KW.Get("STR_SOUL_STONE_10"), true, true);
                Utility.SetTextWithFont(m_This.m_ulItemText[3], KW.Get("STR_SOUL_STONE_11"), true, true);
                Utility.SetTextWithFont(m_This.m_ulItemText[4], KW.Get("STR_SOUL_STONE_12"), true, true);
            break;
        }

        // EP 펫
        Utility.SetTextWithFont(m_This.m_ulPetText[0], KW.Get ("STR_BOOK13"), true, true);
        // 아군, 적군
        Utility.SetTextWithFont(m_This.m_ulCardText[0], KW.Get ("STR_BOOK07"), true, true);
        // The card headers use the same keys as unit captions 0 and 2, STR_BOOK07 and STR_BOOK08,
        // and the pet header uses STR_BOOK13 like tab 1.
        Utility.SetTextWithFont(m_This.m_ulCardText[1], KW.Get ("STR_BOOK08"), true, true);
    }
    #endregion
    }
