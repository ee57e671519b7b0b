/*
 * Builds and drives a singleton inventory screen with tabs for items, cards, essences, pieces,
 * medals and soul stones. LoadRes instantiates the screen from an asset bundle and creates pooled
 * slot objects: 22 each for the scrolling item, card and piece lists, plus 10 fixed essence slots.
 * Show loads the screen on first use and fades it in. It then calls UpdateUI, which reads
 * InvenItem.UISubState to pick the tab, menus, sort buttons and panels to show. The scroll lists
 * call the UpdateUI_Slot_* callbacks with a slot index and a data index. Those callbacks read User
 * data and the shared InvenItem selection lists, so selection changes must be made there before a
 * refresh.
 */
using UnityEngine;

public class CpUI_InvenItem : MonoBehaviour
{
	/// <summary>
	/// Set only by LoadRes. Show checks it for null to decide whether to build the screen, and
	/// every static path goes through it.
	/// </summary>
	public static CpUI_InvenItem m_This = null;

	public CpUIList m_CpUIList_Item;
	public CpUIList m_CpUIList_Card;
	public CpUIList m_CpUIList_Piece;
	[HideInInspector]
	public CpUI_ItemSlot[] m_aItem = new CpUI_ItemSlot[22];
	[HideInInspector]
	public CpUI_CardSlot[] m_aCard = new CpUI_CardSlot[22];
	/// <summary>
	/// Indexed by eShowType. The ITEM panel also hosts soul stones, and the ESSENCE panel also
	/// hosts medals, so hiding one of these panels hides both views.
	/// </summary>
	public UIPanel[] m_upPanel = new UIPanel[(int)CpUI_InvenItem.eShowType.CNT];			//유아이 패널
	/// <summary>
	/// Sort button roots indexed by eSortType. UpdateUI_Sort shows a subset of them and packs the
	/// visible ones side by side.
	/// </summary>
	public GameObject[] m_aSort = new GameObject[3];

	[HideInInspector]
	public CpUI_ItemSlot[] m_aEssence = new CpUI_ItemSlot[10];
	[HideInInspector]
	public CpUI_ItemSlot[] m_aPiece = new CpUI_ItemSlot[22];
	
	public GameObject m_Menu_Default;			//기본메뉴
	public GameObject m_goTab;			//탭
	public GameObject m_btnSell;
	public GameObject m_btnCardMix;
	public GameObject m_btnDismantle;			//분해
	public GameObject m_btnChangeAttribute;			//속성교체
	public GameObject m_btnChangeAttributeCancle;			//속성교체 취소
	public GameObject m_btnPieceMake;
	
	public GameObject m_Menu_Exchange;			//속성교체
	public GameObject m_Menu_Sort;
	public GameObject m_Menu_SlotCnt;
	
	public GameObject m_Menu_Sell;			//판매
	public UILabel m_Menu_Sell_Count;
	public UILabel m_Menu_Sell_CostText;
	public UILabel m_Menu_Sell_Alarm;
	
	public GameObject m_Menu_Dismantle;			//분해
	public UILabel m_Menu_Dismantle_Count;
	public UILabel m_Menu_Dismantle_Alarm;

	/// <summary>
	/// The tab arrays below are all indexed by eShowType and sized by its CNT, so adding a show
	/// type needs a matching entry in each.
	/// </summary>
	public UISprite[] m_aTabBg = new UISprite[(int)CpUI_InvenItem.eShowType.CNT];
	public UISprite[] m_aTabIcon = new UISprite[(int)CpUI_InvenItem.eShowType.CNT];
	public UISprite[] m_aSortBg = new UISprite[3];
	public UILabel[] m_aSortText = new UILabel[3];
	public UILabel[] m_aTabText = new UILabel[(int)CpUI_InvenItem.eShowType.CNT];

	/// <summary>
	/// Per-tab alert markers, switched on and off by UpdateUI_Alram.
	/// </summary>
	public UISprite[] m_aAlram = new UISprite[(int)CpUI_InvenItem.eShowType.CNT];

	/// <summary>
	/// Button shown in the Item state. Several other states leave it untouched, so it keeps
	/// whatever the previous state set.
	/// </summary>
	public GameObject m_goBtnSelect10_Sell;
	/// <summary>
	/// Shared "valid / capacity" label. Whichever panel update runs for the current state
	/// overwrites it.
	/// </summary>
	public UILabel m_lbSlotCnt;

	public UISprite m_usFrameBG;
	public UISprite m_usCenterBG;

	/// <summary>
	/// Indexes the three sort button arrays. CNT equals 3, the length those arrays are created
	/// with.
	/// </summary>
	public enum eSortType
	{
		GRADE = 0,		//0
		DATE,			//1
		COUNT,			//2
		
		CNT				//3
	}

	
	public UILabel m_KWBtnCardSell;
	public UILabel m_KWSelling;
	public UILabel m_KWBtnSell;
	public UILabel m_KWBtnCardMix;
	public UILabel m_KWBtnDismantle;
	public UILabel m_KWDismantling;
	public UILabel m_KWBtnDismantleCancel;
	public UILabel m_KWBtnDismantleApply;
	public UILabel m_KWDismantleCnt;
	public UILabel m_KWBtnSellCancel;
	public UILabel m_KWBtnSellApply;
	public UILabel m_KWSellPiece;
	public UILabel m_KWSellPrice;
	public UILabel m_KWBtnReturn;
	public UILabel m_KWBtnChangeAttribute;
	public UILabel m_KWBtnChangeAttributeCancle;
	public UILabel m_KWBtnMakePiece;
	public UILabel m_KWExchange;

	/// <summary>
	/// Order matters: the value is a tab array index and is also formatted into tab icon sprite
	/// names. For example, PIECE (3) loads "Img_Inventory_03".
	/// </summary>
	public enum eShowType
	{
		ITEM = 0,
		CARD,
		ESSENCE,
		PIECE,
		MEDAL,
		SOULSTONE,
		CNT
	}
	/// <summary>
	/// Must run before anything touches m_This. Show calls it lazily. Each block below loads a slot
	/// prefab, clones it into a parent, names the clone by index and stores its component. The
	/// list-backed blocks then Init their CpUIList and hook its update callback.
	/// </summary>
	public static void	LoadRes()
	{
		// 소재 스크롤 리스트
		GameObject goInven = ResourceMgr.Instantiate("UI", "Inven_Item", eLoadType.AssetBundle);
		m_This = goInven.GetComponent<CpUI_InvenItem>();
		// A prefab without the component makes this return before any slots are built, leaving
		// m_This null.
		if(m_This == null){
			CpDebug.Log("CpUI_InvenItem 없음 Prefabs/UI/Inven_Item");
			return;
		}

		//아이템슬롯
		GameObject goSlot =  ((GameObject)ResourceMgr.Load("UI", "Inven_Item_ItemSlot", eLoadType.AssetBundle));
		// The loop count matches the 22-element m_aItem array; changing one means changing the
		// other.
		for(int i=0; i<22; i++)
		{
            GameObject goInst = GameObject.Instantiate(goSlot) as GameObject;

            goInst.transform.parent = m_This.m_CpUIList_Item.transform;			//부모 지정
			goInst.name = i.ToString();			//이름 지정
			m_This.m_aItem[i] = goInst.gameObject.GetComponent<CpUI_ItemSlot>();			//컴포넌트 등록
			// Records the slot's own array index on its CpCmd, so the command attached to the slot
			// carries which pooled slot it belongs to.
			m_This.m_aItem[i].GetComponent<CpCmd>().Value[0] = i;
		}
		// Init runs after all children are parented so the list sees the 22 slots. The callback is
		// assigned afterwards and is later swapped by UpdateUI_Item and UpdateUI_SoulStone.
		m_This.m_CpUIList_Item.Init();
		m_This.m_CpUIList_Item.onUpdateList = m_This.UpdateUI_Slot_Item;

		//카드슬롯
		GameObject goSlotCard = ((GameObject)ResourceMgr.Load("UI", "Inven_Item_CardSlot", eLoadType.AssetBundle));
		for (int i=0; i<22; i++)
		{
            GameObject goInst = GameObject.Instantiate(goSlotCard) as GameObject;

            goInst.transform.parent = m_This.m_CpUIList_Card.transform;			//부모 지정
			goInst.name = i.ToString();			//이름 지정
			m_This.m_aCard[i] = goInst.gameObject.GetComponent<CpUI_CardSlot>();			//컴포넌트 등록
			m_This.m_aCard[i].GetComponent<CpCmd>().Value[0] = i;
		}
		m_This.m_CpUIList_Card.Init();
		m_This.m_CpUIList_Card.onUpdateList = m_This.UpdateUI_Slot_Card;

		//조각
		GameObject goSlotPiece = ((GameObject)ResourceMgr.Load("UI", "Inven_Item_PieceSlot", eLoadType.AssetBundle));
		for (int i=0; i<22; i++)
		{
            GameObject goInst = GameObject.Instantiate(goSlotPiece) as GameObject;

            goInst.transform.parent = m_This.m_CpUIList_Piece.transform;			//부모 지정
			goInst.name = i.ToString();			//이름 지정
			m_This.m_aPiece[i] = goInst.gameObject.GetComponent<CpUI_ItemSlot>();			//컴포넌트 등록
			m_This.m_aPiece[i].GetComponent<CpCmd>().Value[0] = i;
		}
		m_This.m_CpUIList_Piece.Init();
		m_This.m_CpUIList_Piece.onUpdateList = m_This.UpdateUI_Slot_Piece;

		//정수
		GameObject goSlotEss =  ((GameObject)ResourceMgr.Load("UI", "Inven_Item_EssenceSlot", eLoadType.AssetBundle));
		// Essence slots are not in a scroll list; they are placed by hand as a fixed two-row grid
		// on the ESSENCE panel.
		for(int i=0; i<10; i++)
		{
            GameObject goInst = GameObject.Instantiate(goSlotEss) as GameObject;

            goInst.transform.parent = m_This.m_upPanel[(int)CpUI_InvenItem.eShowType.ESSENCE].transform;			//부모 지정
			goInst.name = i.ToString();			//이름 지정

			//10개 배치
			if(i%2 == 0){
				goInst.transform.localPosition = new Vector3(-362 + (i/2)*181, 60, 0);
			}
			else{
				goInst.transform.localPosition = new Vector3(-362 + (i/2)*181, -161, 0);
			}

			m_This.m_aEssence[i] = goInst.gameObject.GetComponent<CpUI_ItemSlot>();			//컴포넌트 등록
			m_This.m_aEssence[i].GetComponent<CpCmd>().Value[0] = i;
		}
		// The screen is attached under the UI clipping root with a reset transform and sized by
		// UIMgr. It is then left inactive, so the first Show sees it as newly opened and plays the
		// fade.
		m_This.transform.parent = UIMgr.UIClipping.transform;
		m_This.transform.localPosition = new Vector3(0,0,0);
		m_This.transform.localScale = new Vector3(1,1,1);
		UIMgr.AdjustUISize(m_This.gameObject);
		m_This.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hiding only deactivates the object and returns null; nothing is destroyed, so slots and
	/// state survive for the next Show. Showing returns the singleton after a full UpdateUI.
	/// </summary>
	public static CpUI_InvenItem Show(bool bShow, bool bDestroyImmediately = false)
	{
		if(bShow == false)
		{
			if(m_This == null){
				return null;
			}
			m_This.gameObject.SetActive(false);
			return null;
		}

		if(m_This == null){
			LoadRes();
		}

		// Captured before SetActive(true), because afterwards activeSelf is always true and every
		// call would look like a first open.
		bool bInit = false;
		if(m_This.gameObject.activeSelf == false){
			bInit = true;
		}

		m_This.gameObject.SetActive(true);
		// Refreshes content while the panels are still at their old alpha. The fade that follows
		// applies only on the transition from hidden to shown.
		m_This.UpdateUI();

		if(bInit)
		{
			// Each UIPanel on the root and in its children is set to alpha 0 and then given an
			// EaseOut, Once alpha tween through CpTweenCmd.
			UIPanel[] upPanel = m_This.gameObject.GetComponents<UIPanel>();
			foreach(UIPanel p in upPanel)
			{
				p.alpha = 0.0f;
				CpTweenCmd.Alpha(p.gameObject, 0.3f, 1f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			}

			UIPanel[] upPanel2 = m_This.gameObject.GetComponentsInChildren<UIPanel>();
			foreach(UIPanel p in upPanel2)
			{
				p.alpha = 0.0f;
				CpTweenCmd.Alpha(p.gameObject, 0.3f, 1f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			}			
		}

		return m_This;
	}

	//인벤 할때
	//튜토리얼에서 어느 부분 체크
	public void UpdateUI()
	{
		//원소 강화 교육 하기.
		if(Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_1) == false)
		{
			// Tutorial chaining runs first because it can change the sub state and sort order read
			// below. A later step starts only when CheckTutorial is true for the earlier step and
			// false for the later one.
			if(Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_0) == true)
			{
				Tutorial.StartTutorial(eTutorial_1.Upgrade_Item_1);
			}
		}

		//아이템 만들기 튜토리얼
		if(Tutorial.CheckTutorial(eTutorial_1.Item_Make_2) == false)
		{
			// Entering this tutorial step forces the Item sub state and date sorting, so the tab
			// mapping and list built in this same call follow the forced values.
			if(Tutorial.CheckTutorial(eTutorial_1.Item_Make_1) == true)
			{
				Tutorial.StartTutorial(eTutorial_1.Item_Make_2);

				//튜토리얼 상태는 아이템을 보여주면서 아이템 만들기 선택 상태로 해주고
				InvenItem.UISubState = InvenItem.eUISubState.Item;
				
				//정렬은 날짜순으로
				InvenSort.m_Sort_Item = eSortItem.Date;
			}
		}

		//보여줄 타입 지정
		CpUI_InvenItem.eShowType eType = CpUI_InvenItem.eShowType.CNT;
		// Maps every sub state, including sell, dismantle, exchange and make variants, onto the
		// tab that owns it. A state not listed leaves CNT, which the loop below never matches, so
		// no tab is highlighted.
		switch(InvenItem.UISubState)
		{
		case InvenItem.eUISubState.Item:
		case InvenItem.eUISubState.Sell_Item:
		case InvenItem.eUISubState.Dismantle_Item:
			eType = CpUI_InvenItem.eShowType.ITEM;
			break;
		case InvenItem.eUISubState.Card:
		case InvenItem.eUISubState.Sell_Card:
			eType = CpUI_InvenItem.eShowType.CARD;
			break;
		case InvenItem.eUISubState.Essence:
		case InvenItem.eUISubState.Sell_Essence:
		case InvenItem.eUISubState.Exchange_Essence:
			eType = CpUI_InvenItem.eShowType.ESSENCE;
			break;
		case InvenItem.eUISubState.Piece:
		case InvenItem.eUISubState.Sell_Piece:
		case InvenItem.eUISubState.Make_Piece:
			eType = CpUI_InvenItem.eShowType.PIECE;
			break;
		case InvenItem.eUISubState.Medal:
		case InvenItem.eUISubState.Sell_Medal:
			eType = CpUI_InvenItem.eShowType.MEDAL;
			break;
		case InvenItem.eUISubState.SoulStone:
		case InvenItem.eUISubState.Sell_SoulStone:
			eType = CpUI_InvenItem.eShowType.SOULSTONE;
			break;
		}

		// The active tab gets the enabled background, the colored icon and gold text; the others
		// get the disabled set.
		for(int i=0; i<(int)CpUI_InvenItem.eShowType.CNT; i++)
		{
			if(i == (int)eType)
			{
				m_aTabBg[i].spriteName = "Btn_RN_Tab01_Enable";
				m_aTabIcon[i].spriteName = string.Format("Img_Inventory_0{0}",i);
				m_aTabText[i].color = new Color(1.0f, 0.72f, 0.0f);
			}
			else
			{
				m_aTabBg[i].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabIcon[i].spriteName = string.Format("Img_Inventory_off_0{0}",i);
				m_aTabText[i].color = new Color(0.45f, 0.48f, 0.52f);
			}
		}
		
		// Order matters. Layout clears the selection lists in the browse states before the panel
		// updates make the scroll lists call the slot callbacks, which read those lists to draw
		// selection marks.
		UpdateUI_Sort();
		
		//좌우 홈 배치
		UpdateUI_Layout();
		
		//좌우 세팅
		UpdateUI_ItemSoulStone();
		UpdateUI_Card();
		UpdateUI_EssenceMedal();
		UpdateUI_Piece();
		UpdateUI_KW();

		UpdateUI_Alram();
	}

	/// <summary>
	/// Each tab marker is driven by its own NewAlram query.
	/// </summary>
	public void UpdateUI_Alram()
	{
		//정수 알람 체크
		m_aAlram[(int)eShowType.ESSENCE].gameObject.SetActive(NewAlram.Get_TabInvenEssence());
		
		//아이템 알람 체크
		m_aAlram[(int)eShowType.ITEM].gameObject.SetActive(NewAlram.Get_TabInvenItem());
		
		//카드 알람 체크
		m_aAlram[(int)eShowType.CARD].gameObject.SetActive(NewAlram.Get_TabInvenCard());

		//조각 알람 체크
		m_aAlram[(int)eShowType.PIECE].gameObject.SetActive(NewAlram.Get_TabInvenPiece());
		
		//훈장 알람 체크
		m_aAlram[(int)eShowType.MEDAL].gameObject.SetActive(NewAlram.Get_TabInvenMedal());

		//영혼석 알람 체크
		m_aAlram[(int)eShowType.SOULSTONE].gameObject.SetActive(NewAlram.Get_TabInvenSoulStone());

		// MakePixelPerfect runs only on markers that were just made visible.
		for(int i=0; i<(int)CpUI_InvenItem.eShowType.CNT; i++)
		{
			if(m_aAlram[i].gameObject.activeSelf)
			{
				m_aAlram[i].MakePixelPerfect();
			}
		}
	}

	/// <summary>
	/// Writes the localized captions. Sort labels have their scale reset to 30 x 30 before their
	/// text and ResizeLabel_X are applied, so each call starts from the same scale rather than the
	/// result of the previous one.
	/// </summary>
	public void UpdateUI_KW()
	{
		m_aSortText[(int)eSortType.GRADE].transform.localScale = new Vector3(30.0f,30.0f,1.0f);
		m_aSortText[(int)eSortType.DATE].transform.localScale = new Vector3(30.0f,30.0f,1.0f);
		m_aSortText[(int)eSortType.COUNT].transform.localScale = new Vector3(30.0f,30.0f,1.0f);
		Utility.SetTextWithFont(m_aSortText[(int)eSortType.GRADE], KW.Get("STR_LODING_33_1"));
		Utility.SetTextWithFont(m_aSortText[(int)eSortType.DATE], KW.Get("STR_MSG_UNITINVEN_11"));
		Utility.SetTextWithFont(m_aSortText[(int)eSortType.COUNT], KW.Get("STR_PIECE_05"));
		
		CpLabel.ResizeLabel_X(m_aSortText[(int)eSortType.GRADE], 60.0f);
		CpLabel.ResizeLabel_X(m_aSortText[(int)eSortType.DATE], 60.0f);
		CpLabel.ResizeLabel_X(m_aSortText[(int)eSortType.COUNT], 60.0f);
		
		Utility.SetTextWithFont(m_KWBtnSell, KW.Get("STR_SALE"));
		Utility.SetTextWithFont(m_KWBtnCardMix, KW.Get("STR_CARDMIX_15_2"));
		Utility.SetTextWithFont(m_KWBtnDismantle, KW.Get("HT_ITEM_4_31"));
		Utility.SetTextWithFont(m_KWDismantling, KW.Get("STR__INVEN03"));
		Utility.SetTextWithFont(m_KWBtnDismantleCancel, KW.Get("STR_ITEMBREAK_04"));
		Utility.SetTextWithFont(m_KWBtnDismantleApply, KW.Get("STR_ITEMBREAK_03"));
		Utility.SetTextWithFont(m_KWDismantleCnt, KW.Get("STR_ITEMBREAK_01"));
		Utility.SetTextWithFont(m_KWBtnSellCancel, KW.Get("STR_MSG_UNITINVEN_16"));
		Utility.SetTextWithFont(m_KWBtnSellApply, KW.Get("STR_MSG_UNITINVEN_15"));
		Utility.SetTextWithFont(m_KWSelling, KW.Get("STR__INVEN00"));
		Utility.SetTextWithFont(m_KWSellPiece, KW.Get("STR_MSG_INVEN_00"));
		Utility.SetTextWithFont(m_KWSellPrice, KW.Get("STR_MSG_INVEN_01"));
		Utility.SetTextWithFont(m_KWBtnChangeAttribute, KW.Get("STR_CHANGEATTRIBUTE00"));
		Utility.SetTextWithFont(m_KWBtnChangeAttributeCancle, KW.Get("STR_CANCLE"));
		Utility.SetTextWithFont(m_KWBtnMakePiece, KW.Get("STR_MSG_MAKING"));
		Utility.SetTextWithFont(m_KWExchange, KW.Get("STR_CHANGEATTRIBUTE03"));
	}

	//여기서 좌우 홈 배치 바꿔줌. 
	public void UpdateUI_Layout()
	{
		// The first switch resets selection and background per state group. The six browse states
		// clear every selection list and set each last-selected index to -1. The sell and exchange
		// states refresh the sell summary and start the pulsing prompt tweens. Dismantle and
		// Make_Piece reset only three and four of the last-selected indexes respectively.
		switch(InvenItem.UISubState)
		{
		case InvenItem.eUISubState.Item:
		case InvenItem.eUISubState.Card:
		case InvenItem.eUISubState.Essence:
		case InvenItem.eUISubState.Piece:
		case InvenItem.eUISubState.Medal:
		case InvenItem.eUISubState.SoulStone:
		{
			// Selection lists are cleared on every UpdateUI in a browse state, so returning from a
			// sell or dismantle state discards any picks.
			InvenItem.m_SelectList_Item.Clear();			//선택 리스트를 모두 클리어
			InvenItem.m_SelectList_Card.Clear();
			InvenItem.m_SelectList_Essence.Clear();
			InvenItem.m_SelectList_Piece.Clear();
			InvenItem.m_SelectList_Medal.Clear();
			InvenItem.m_SelectList_SoulStone.Clear();

			m_usFrameBG.spriteName = "Frame_RN01_NoTitleLine";

			InvenItem.m_LastSelect_Item = -1;
			InvenItem.m_LastSelect_Card = -1;
			InvenItem.m_LastSelect_Essence = -1;
			InvenItem.m_LastSelect_Piece = -1;
			InvenItem.m_LastSelect_Medal = -1;
			InvenItem.m_LastSelect_SoulStone = -1;

			CardMix.Show(false, 6);

			// The browse states use a center width of 1246, and the sell and make states use 1240.
			m_usCenterBG.transform.localScale = new Vector3(1246.0f, 464.0f, 1.0f);
		}break;
		case InvenItem.eUISubState.Sell_Item:
		case InvenItem.eUISubState.Sell_Card:
		case InvenItem.eUISubState.Sell_Essence:
		case InvenItem.eUISubState.Exchange_Essence:
		case InvenItem.eUISubState.Sell_Piece:
		case InvenItem.eUISubState.Sell_Medal:
		case InvenItem.eUISubState.Sell_SoulStone:
		{
			UpdateUI_Sell();

			m_usFrameBG.spriteName = "Frame_RN01_Y";
			m_usCenterBG.transform.localScale = new Vector3(1240.0f, 464.0f, 1.0f);

			// Each prompt is given a pair of alpha tweens: a Linear, Once call with all-zero
			// arguments, then an EaseInOut PingPong call.
			CpTweenCmd.Alpha(m_Menu_Sell_Alarm.gameObject, 0f, 0f, 0f, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Alpha(m_Menu_Sell_Alarm.gameObject, 1.5f, 1.0f, 0f, UITweener.Method.EaseInOut, UITweener.Style.PingPong, false);			//판매 문구

			CpTweenCmd.Alpha(m_Menu_Exchange.gameObject, 0f, 0f, 0f, UITweener.Method.Linear, UITweener.Style.Once, false);			//돌아가기, 판매하기
			CpTweenCmd.Alpha(m_Menu_Exchange.gameObject, 1.5f, 1.0f, 0f, UITweener.Method.EaseInOut, UITweener.Style.PingPong, false);

			InvenItem.m_LastSelect_Item = -1;
			InvenItem.m_LastSelect_Card = -1;
			InvenItem.m_LastSelect_Essence = -1;
			InvenItem.m_LastSelect_Piece = -1;
			InvenItem.m_LastSelect_Medal = -1;
			InvenItem.m_LastSelect_SoulStone = -1;
			
			ItemUpgrade.Show(false, 6);
			CardMix.Show(false, 6);
		}
		break;
		case InvenItem.eUISubState.Dismantle_Item:
		{
			// Refreshes the "n / 10" dismantle counter before the menu is shown by the second
			// switch.
			UpdateUI_Dismantle();
			
			m_usFrameBG.spriteName = "Frame_RN01_Y";
			
			CpTweenCmd.Alpha(m_Menu_Dismantle_Alarm.gameObject, 0f, 0f, 0f, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Alpha(m_Menu_Dismantle_Alarm.gameObject, 1.5f, 1.0f, 0f, UITweener.Method.EaseInOut, UITweener.Style.PingPong, false);
			
			InvenItem.m_LastSelect_Item = -1;
			InvenItem.m_LastSelect_Card = -1;
			InvenItem.m_LastSelect_Essence = -1;
			
			ItemUpgrade.Show(false, 6);
			CardMix.Show(false, 6);
		}break;
		// Make_Piece reuses the sell prompt tweens but does not call UpdateUI_Sell, so the sell
		// count and cost labels are not refreshed here.
		case InvenItem.eUISubState.Make_Piece:
		{
			m_usFrameBG.spriteName = "Frame_RN01_Y";
			m_usCenterBG.transform.localScale = new Vector3(1240.0f, 464.0f, 1.0f);

			CpTweenCmd.Alpha(m_Menu_Sell_Alarm.gameObject, 0f, 0f, 0f, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Alpha(m_Menu_Sell_Alarm.gameObject, 1.5f, 1.0f, 0f, UITweener.Method.EaseInOut, UITweener.Style.PingPong, false);			//판매 문구

			CpTweenCmd.Alpha(m_Menu_Exchange.gameObject, 0f, 0f, 0f, UITweener.Method.Linear, UITweener.Style.Once, false);			//돌아가기, 판매하기
			CpTweenCmd.Alpha(m_Menu_Exchange.gameObject, 1.5f, 1.0f, 0f, UITweener.Method.EaseInOut, UITweener.Style.PingPong, false);

			InvenItem.m_LastSelect_Item = -1;
			InvenItem.m_LastSelect_Card = -1;
			InvenItem.m_LastSelect_Essence = -1;
			InvenItem.m_LastSelect_Piece = -1;
			
			ItemUpgrade.Show(false, 6);
			CardMix.Show(false, 6);
		}
		break;
		}

		//여기는 외부 메뉴 버튼
		switch(InvenItem.UISubState)
		{
			//그외(아이템, 카드)
		case InvenItem.eUISubState.Item:
		{
			//판매, 분해버튼 활성화
			m_btnSell.SetActive(true);
			// The second switch sets which buttons and menus appear. A case only touches the
			// objects it names, so anything it omits keeps the state left by the previous sub
			// state. The Sell_* cases, for example, never change m_btnSell or the select-10
			// button.
			m_btnDismantle.SetActive(true);			
			m_btnCardMix.SetActive(false);
			m_Menu_Default.SetActive(true);
			
			//판매, 분해 위치
			m_btnSell.transform.localPosition = new Vector3(-80, m_btnSell.transform.localPosition.y, m_btnSell.transform.localPosition.z);
			// With two buttons visible they sit at x -80 and 80. The single-button states centre
			// the remaining button at x 0.
			m_btnDismantle.transform.localPosition = new Vector3(80, m_btnDismantle.transform.localPosition.y, m_btnDismantle.transform.localPosition.z);

			m_btnChangeAttribute.SetActive(false);
			m_btnChangeAttributeCancle.SetActive(false);
			m_btnPieceMake.SetActive(false);
			
			//결과 표시 UI 제거
			m_Menu_Sell.SetActive(false);
			m_Menu_Dismantle.SetActive(false);
			
			m_Menu_Sort.SetActive(true);
			m_Menu_SlotCnt.SetActive(true);
			m_Menu_Exchange.SetActive(false);
			
			//판매에 10개씩 선택 버튼
			m_goBtnSelect10_Sell.SetActive(true);

			m_goTab.SetActive(true);
		}break;
		case InvenItem.eUISubState.Card:
		{
			//판매, 합성 버튼 활성화
			m_btnSell.SetActive(true);
			m_btnCardMix.SetActive(true);
			m_btnDismantle.SetActive(false);
			m_Menu_Default.SetActive(true);

			m_goBtnSelect10_Sell.SetActive(false);

			//판매, 합성 위치
			m_btnSell.transform.localPosition = new Vector3(-80, m_btnSell.transform.localPosition.y, m_btnSell.transform.localPosition.z);
			m_btnCardMix.transform.localPosition = new Vector3(80, m_btnCardMix.transform.localPosition.y, m_btnCardMix.transform.localPosition.z);

			m_btnChangeAttribute.SetActive(false);
			m_btnChangeAttributeCancle.SetActive(false);
			m_btnPieceMake.SetActive(false);
			
			//결과 표시 UI 제거
			m_Menu_Sell.SetActive(false);
			m_Menu_Dismantle.SetActive(false);
			
			m_Menu_Sort.SetActive(true);
			m_Menu_SlotCnt.SetActive(true);
			m_Menu_Exchange.SetActive(false);

			m_goTab.SetActive(true);
		}break;
		case InvenItem.eUISubState.Sell_Item:
		case InvenItem.eUISubState.Sell_Card:
		case InvenItem.eUISubState.Sell_SoulStone:
		{
			//판매 정산
			m_Menu_Default.SetActive(false);

			//분해, 합성버튼 제거
			m_btnDismantle.SetActive(false);
			// Sell_Item, Sell_Card and Sell_SoulStone share this branch: the default menu and tab
			// bar hide, and the sell result menu shows.
			m_btnCardMix.SetActive(false);		//합성
			m_btnChangeAttribute.SetActive(false);
			m_btnChangeAttributeCancle.SetActive(false);
			m_btnPieceMake.SetActive(false);
			
			//결과 표시 UI
			m_Menu_Sell.SetActive(true);
			m_Menu_Dismantle.SetActive(false);
			
			m_Menu_Sort.SetActive(true);
			m_Menu_SlotCnt.SetActive(true);
			m_Menu_Exchange.SetActive(false);

			m_goTab.SetActive(false);
		}break;
		case InvenItem.eUISubState.Dismantle_Item:
		{		
			//분해 정산
			m_Menu_Default.SetActive(false);

			//분해, 합성버튼 제거
			m_btnDismantle.SetActive(false);
			m_btnCardMix.SetActive(false);		//합성
			
			m_btnChangeAttribute.SetActive(false);
			m_btnChangeAttributeCancle.SetActive(false);
			m_btnPieceMake.SetActive(false);
			
			//결과 표시 UI
			m_Menu_Sell.SetActive(false);
			m_Menu_Dismantle.SetActive(true);
			
			m_Menu_Sort.SetActive(true);
			m_Menu_SlotCnt.SetActive(true);
			m_Menu_Exchange.SetActive(false);

			m_goTab.SetActive(false);
		}break;
			
		//원소
		case InvenItem.eUISubState.Essence:
		{
			m_Menu_Default.SetActive(true);

			m_btnSell.SetActive(false);
			// Essence shows only the attribute change button, centred. Sort and slot count are
			// hidden because the essence grid has a fixed size.
			m_btnChangeAttribute.transform.localPosition = new Vector3(0, m_btnChangeAttribute.transform.localPosition.y, m_btnChangeAttribute.transform.localPosition.z);

			m_btnDismantle.SetActive(false);
			m_btnCardMix.SetActive(false);
			
			m_btnChangeAttributeCancle.SetActive(false);
			m_btnChangeAttribute.SetActive(true);
			m_btnPieceMake.SetActive(false);
			
			//결과 표시 UI 제거
			m_Menu_Sell.SetActive(false);
			m_Menu_Dismantle.SetActive(false);
			
			m_Menu_Sort.SetActive(false);
			m_Menu_SlotCnt.SetActive(false);
			m_Menu_Exchange.SetActive(false);

			m_goTab.SetActive(true);
		}break;
		case InvenItem.eUISubState.Sell_Essence:
		{
			m_btnChangeAttribute.SetActive(false);
			m_btnChangeAttributeCancle.SetActive(false);
			m_btnPieceMake.SetActive(false);
			
			
			m_Menu_Default.SetActive(false);
			m_Menu_Sell.SetActive(true);
			m_Menu_Dismantle.SetActive(false);
			
			m_Menu_Sort.SetActive(false);
			m_Menu_SlotCnt.SetActive(false);
			m_Menu_Exchange.SetActive(false);

			m_goTab.SetActive(false);
		}break;
		case InvenItem.eUISubState.Exchange_Essence:
		{
			m_btnChangeAttribute.SetActive(false);
			// Exchange_Essence swaps in the cancel button and the exchange menu and hides the tab
			// bar, so the player cannot switch tabs mid-exchange.
			m_btnChangeAttributeCancle.SetActive(true);
			m_btnPieceMake.SetActive(false);
			
			m_Menu_Default.SetActive(true);
			m_Menu_Sell.SetActive(false);
			m_Menu_Dismantle.SetActive(false);
			
			m_Menu_Sort.SetActive(false);
			m_Menu_SlotCnt.SetActive(false);
			m_Menu_Exchange.SetActive(true);

			m_goTab.SetActive(false);
		}break;
			
		//조각
		case InvenItem.eUISubState.Piece:
		{
			m_Menu_Default.SetActive(true);

			m_btnSell.SetActive(true);
			m_btnDismantle.SetActive(false);
			m_btnCardMix.SetActive(false);		//합성
			
			m_btnPieceMake.SetActive(false);
			
			m_btnSell.transform.localPosition = new Vector3(0, m_btnSell.transform.localPosition.y, m_btnSell.transform.localPosition.z);

			m_btnChangeAttribute.SetActive(false);
			m_btnChangeAttributeCancle.SetActive(false);
			
			//결과 표시 UI 제거
			m_Menu_Sell.SetActive(false);
			m_Menu_Dismantle.SetActive(false);
			
			m_Menu_Sort.SetActive(true);
			m_Menu_SlotCnt.SetActive(true);
			m_Menu_Exchange.SetActive(false);

			//판매에 10개씩 버튼
			m_goBtnSelect10_Sell.SetActive(false);

			m_goTab.SetActive(true);
		}break;
		case InvenItem.eUISubState.Sell_Piece:
		{
			m_Menu_Default.SetActive(false);

			//분해, 합성버튼 제거
			m_btnDismantle.SetActive(false);
			m_btnCardMix.SetActive(false);		//합성
			
			m_btnChangeAttribute.SetActive(false);
			m_btnChangeAttributeCancle.SetActive(false);
			
			//결과 표시 UI
			m_Menu_Sell.SetActive(true);
			m_Menu_Dismantle.SetActive(false);
			
			m_Menu_Sort.SetActive(true);
			m_Menu_SlotCnt.SetActive(true);
			m_Menu_Exchange.SetActive(false);

			m_goTab.SetActive(false);
		}
		break;
		case InvenItem.eUISubState.Make_Piece:
		{
			//판매 버튼 활성화
			m_btnSell.SetActive(true);
			m_btnDismantle.SetActive(false);
			m_btnCardMix.SetActive(false);
			m_Menu_Default.SetActive(true);
			
			m_btnPieceMake.SetActive(false);
			m_btnSell.transform.localPosition = new Vector3(0, m_btnSell.transform.localPosition.y, m_btnSell.transform.localPosition.z);
			
			m_btnChangeAttribute.SetActive(false);
			m_btnChangeAttributeCancle.SetActive(false);
			
			//결과 표시 UI 제거
			m_Menu_Sell.SetActive(false);
			m_Menu_Dismantle.SetActive(false);
			
			m_Menu_Sort.SetActive(false);
			// Make_Piece keeps the slot counter but hides the sort menu, although UpdateUI_Sort
			// still sets the piece sort buttons.
			m_Menu_SlotCnt.SetActive(true);
			m_Menu_Exchange.SetActive(false);

			//판매에 10개씩 선택 버튼
			m_goBtnSelect10_Sell.SetActive(false);

			m_goTab.SetActive(true);
		}
		break;
			
		//훈장
		case InvenItem.eUISubState.Medal:
		{
			// Medal hides the default menu and every action button, leaving only the tab bar.
			m_Menu_Default.SetActive(false);

			m_btnSell.SetActive(false);
			m_btnDismantle.SetActive(false);
			m_btnCardMix.SetActive(false);
			
			m_btnChangeAttributeCancle.SetActive(false);
			m_btnChangeAttribute.SetActive(false);
			m_btnPieceMake.SetActive(false);
			
			//결과 표시 UI
			m_Menu_Sell.SetActive(false);
			m_Menu_Dismantle.SetActive(false);
			
			m_Menu_Sort.SetActive(false);
			m_Menu_SlotCnt.SetActive(false);
			m_Menu_Exchange.SetActive(false);

			m_goTab.SetActive(true);
		}
		break;
		case InvenItem.eUISubState.Sell_Medal:
		{
			m_btnChangeAttribute.SetActive(false);
			m_btnChangeAttributeCancle.SetActive(false);
			m_btnPieceMake.SetActive(false);
			
			//결과 표시 UI
			m_Menu_Default.SetActive(false);
			m_Menu_Sell.SetActive(false);
			m_Menu_Dismantle.SetActive(false);
			
			m_Menu_Sort.SetActive(false);
			m_Menu_SlotCnt.SetActive(false);
			m_Menu_Exchange.SetActive(false);


			//판매에 10개씩 선택 버튼
			m_goBtnSelect10_Sell.SetActive(false);

			m_goTab.SetActive(false);
		}break;
		case InvenItem.eUISubState.SoulStone:
		{
			//판매, 합성 버튼 활성화
			m_btnSell.SetActive(true);
			m_btnCardMix.SetActive(true);
			m_btnDismantle.SetActive(false);
			m_Menu_Default.SetActive(true);
			
			m_goBtnSelect10_Sell.SetActive(false);
			
			//판매, 합성 위치
			m_btnSell.transform.localPosition = new Vector3(-80, m_btnSell.transform.localPosition.y, m_btnSell.transform.localPosition.z);
			m_btnCardMix.transform.localPosition = new Vector3(80, m_btnCardMix.transform.localPosition.y, m_btnCardMix.transform.localPosition.z);
			
			m_btnChangeAttribute.SetActive(false);
			m_btnChangeAttributeCancle.SetActive(false);
			m_btnPieceMake.SetActive(false);
			
			//결과 표시 UI 제거
			m_Menu_Sell.SetActive(false);
			m_Menu_Dismantle.SetActive(false);
			
			m_Menu_Sort.SetActive(true);
			m_Menu_SlotCnt.SetActive(true);
			m_Menu_Exchange.SetActive(false);
			
			m_goTab.SetActive(true);
		}break;
		}
	}

	public void UpdateUI_Sell()
	{
		// Sets the "picked / 10" counter and the total sale price for the current sell state. Card
		// prices are summed here from each selected card's table sell price; cards that
		// User.GetCard does not return are skipped. Other types delegate to
		// InvenItem.UpdateSellPrice_*, and m_nSellCost is read afterwards. For example, two cards
		// priced 100 and 250 give "2 / 10" and 350.
		switch(InvenItem.UISubState)
		{
		case InvenItem.eUISubState.Sell_Item:
			Utility.SetTextWithFont(m_Menu_Sell_Count, InvenItem.m_SelectList_Item.Count + " / " + 10);			//선택할 수 있는 숫자
			InvenItem.UpdateSellPrice_Item();
			Utility.SetTextWithFont(m_Menu_Sell_CostText, InvenItem.m_nSellCost.ToString());
			break;
		case InvenItem.eUISubState.Sell_Card:
			Utility.SetTextWithFont(m_Menu_Sell_Count, InvenItem.m_SelectList_Card.Count + " / " + 10);			//선택할 수 있는 숫자
			// m_nSellCost is shared across types, so it is zeroed before summing cards. Otherwise
			// a total left from another type would carry over.
			InvenItem.m_nSellCost = 0;
			for(int i=0; i<InvenItem.m_SelectList_Card.Count; i++)
			{
				CCard card = User.GetCard(InvenItem.m_SelectList_Card[i]);
				if(card != null) InvenItem.m_nSellCost += card.m_Tbl.priceInfo.nSellPrice;
			}
			Utility.SetTextWithFont(m_Menu_Sell_CostText, InvenItem.m_nSellCost.ToString());
			break;
		case InvenItem.eUISubState.Sell_Essence:
			Utility.SetTextWithFont(m_Menu_Sell_Count, InvenItem.m_SelectList_Essence.Count + " / " + 10);			//선택할 수 있는 숫자
			InvenItem.UpdateSellPrice_Essence();
			Utility.SetTextWithFont(m_Menu_Sell_CostText, InvenItem.m_nSellCost.ToString());
			break;
		case InvenItem.eUISubState.Sell_Piece:
			Utility.SetTextWithFont(m_Menu_Sell_Count, InvenItem.m_SelectList_Piece.Count + " / " + 10);			//선택할 수 있는 숫자
			InvenItem.UpdateSellPrice_Piece();
			Utility.SetTextWithFont(m_Menu_Sell_CostText, InvenItem.m_nSellCost.ToString());
			break;
		case InvenItem.eUISubState.Sell_Medal:
			Utility.SetTextWithFont(m_Menu_Sell_Count, InvenItem.m_SelectList_Medal.Count + " / " + 10);			//선택할 수 있는 숫자
			InvenItem.UpdateSellPrice_Medal();
			Utility.SetTextWithFont(m_Menu_Sell_CostText, InvenItem.m_nSellCost.ToString());
			break;
		case InvenItem.eUISubState.Sell_SoulStone:
			Utility.SetTextWithFont(m_Menu_Sell_Count, InvenItem.m_SelectList_SoulStone.Count + " / " + 10);			//선택할 수 있는 숫자
			InvenItem.UpdateSellPrice_SoulStone();
			Utility.SetTextWithFont(m_Menu_Sell_CostText, InvenItem.m_nSellCost.ToString());
			break;
		}
	}

	public void UpdateUI_Dismantle()
	{
		// Only Dismantle_Item has a counter. It reads the item selection list, which is the same
		// list the item sell state uses.
		switch(InvenItem.UISubState)
		{
		case InvenItem.eUISubState.Dismantle_Item:
			Utility.SetTextWithFont(m_Menu_Dismantle_Count, InvenItem.m_SelectList_Item.Count + " / " + 10);
			break;
		}
	}

	/// <summary>
	/// Zeroes the y of the panel's local position and of its clip range while keeping x and the
	/// clip size, which moves the panel's view back to its vertical origin.
	/// </summary>
	public void Init_Panel(UIPanel upPanel)
	{
		Vector3 v = upPanel.transform.localPosition;
		Vector4 v2 = upPanel.clipRange;
		
		v.y = 0.0f;
		v2.y = 0.0f;

		upPanel.transform.localPosition = v;
		upPanel.clipRange = v2;
	}

	public void UpdateUI_ItemSoulStone()
	{
		// Items and soul stones share the ITEM panel and scroll list, so this chooses which one
		// fills it. Every other state hides the panel.
		switch(InvenItem.UISubState)
		{
		case InvenItem.eUISubState.Item:
		case InvenItem.eUISubState.Sell_Item:
		case InvenItem.eUISubState.Dismantle_Item:
			{
			UpdateUI_Item();
		}break;
		case InvenItem.eUISubState.SoulStone:
		case InvenItem.eUISubState.Sell_SoulStone:
			{
			UpdateUI_SoulStone();
		}break;
		default :
		{
			m_upPanel[(int)eShowType.ITEM].gameObject.SetActive(false);
		}break;
		}
	}

	public void UpdateUI_Item()
	{
		//아이템슬롯
		m_This.m_CpUIList_Item.onUpdateList = m_This.UpdateUI_Slot_Item;
		
		switch(InvenItem.UISubState)
		{	//1. 아이템, 판매, 분해 상태일 때
		case InvenItem.eUISubState.Item:
		case InvenItem.eUISubState.Sell_Item:
		case InvenItem.eUISubState.Dismantle_Item:
			{
			m_upPanel[(int)eShowType.ITEM].gameObject.SetActive(true);
			
			//튜토리얼들
			if(Tutorial.IsTutorialIng(eTutorial_0.Equip_Item_0))			//2-4 장비강화
			{
				// Active tutorials override the chosen sort, so the item a tutorial points at
				// lands in a predictable slot.
				InvenSort.m_Sort_Item = eSortItem.Atk;
				InvenSort.m_Sort_Item_HighLow = eHighLow.High;
			}
			//아이템 만들기 교육
			else if(Tutorial.IsTutorialIng(eTutorial_1.Item_Make_1))
			{
				InvenSort.m_Sort_Item = eSortItem.Grade;
				InvenSort.m_Sort_Item_HighLow = eHighLow.High;
			}
			//(백버튼) 원소강화 교육 - 워크샵 하기전에 선행
			else if(Tutorial.IsTutorialIng(eTutorial_1.Upgrade_Item_1))
			{
				InvenSort.m_Sort_Item = eSortItem.Date;
				InvenSort.m_Sort_Item_HighLow = eHighLow.High;
			}			
			
			//정렬 bool값
			if(InvenItem.m_bSort){InvenSort.Sort(eInven.eItem);}
			else{InvenItem.m_bSort = true;}
			
			// Counts only valid entries, while the list size is the slot capacity, so empty slots
			// still get drawn. For example, 17 items in 40 slots shows "17 / 40".
			int cnt = 0;
			for(int i=0; i<User.Item.Count; i++)
			{
				if(User.Item[i].IsValid())
				{
					cnt++;
				}
			}

			Utility.SetTextWithFont(m_lbSlotCnt, cnt.ToString() + " / " + User.data.byItemSlotCnt.ToString());

				// The capacity, not the valid count, becomes the list length. UpdateUI_Slot_Item
				// uses the same bound to hide data indexes at or beyond it.
				m_CpUIList_Item.m_nItemCnt = User.data.byItemSlotCnt;

				m_CpUIList_Item.Reposition();
				
				m_CpUIList_Item.UpdateListAll();
		}break;
		default :
		{
			//강제로 아이템 리스트 비활성화.
			m_upPanel[(int)eShowType.ITEM].gameObject.SetActive(false);
		}break;
		}
	}

	public void UpdateUI_SoulStone()
	{
		//아이템슬롯
		m_This.m_CpUIList_Item.onUpdateList = m_This.UpdateUI_Slot_SoulStone;
				
		switch(InvenItem.UISubState)
		{	//1. 영혼석, 판매 상태일 때
		case InvenItem.eUISubState.SoulStone:
		case InvenItem.eUISubState.Sell_SoulStone:
		{
			m_upPanel[(int)eShowType.ITEM].gameObject.SetActive(true);
			
			//정렬 bool값
			if(InvenItem.m_bSort){InvenSort.Sort(eInven.eSoulStone);}
			else{InvenItem.m_bSort = true;}

			int cnt = 0;
			for(int i=0; i<User.SoulStone.Count; i++)
			{
				if(User.SoulStone[i].IsValid())
				{
					cnt++;
				}
			}
			
			// Capacity comes from bySoulStoneSlotCnt, which UpdateUI_Slot_SoulStone also uses as
			// its data bound.
			Utility.SetTextWithFont(m_lbSlotCnt, cnt.ToString() + " / " + User.data.bySoulStoneSlotCnt.ToString());

			m_CpUIList_Item.m_nItemCnt = User.data.bySoulStoneSlotCnt;
			
			m_CpUIList_Item.Reposition();
			
			m_CpUIList_Item.UpdateListAll();

		}break;
		default :
		{
			//강제로 아이템 리스트 비활성화.
			m_upPanel[(int)eShowType.ITEM].gameObject.SetActive(false);
		}break;
		}
	}

	//1. 카드, 카드 판매 UI
	public void UpdateUI_Card()
	{
		// Unlike items and soul stones, cards are sorted on every refresh, with no m_bSort check.
		switch(InvenItem.UISubState)
		{		//1. 카드, 카드 판매 UI
		case InvenItem.eUISubState.Card:
		case InvenItem.eUISubState.Sell_Card:			//카드 인벤
		{
			m_upPanel[(int)eShowType.CARD].gameObject.SetActive(true);
			
			//정렬해서 
			InvenSort.Sort(eInven.eCard);
			
			int cnt = 0;
			for(int i=0; i<User.Card.Count; i++)
			{
				if(User.Card[i].IsValid())
				{
					cnt++;
				}
			}

			Utility.SetTextWithFont(m_lbSlotCnt, cnt + " / " + User.data.byCardSlotCnt);
			m_CpUIList_Card.m_nItemCnt = User.data.byCardSlotCnt;

			m_CpUIList_Card.Reposition();
			m_CpUIList_Card.UpdateListAll();
			
		}break;			//카드UI
		default :
		{
			//강제로 카드 리스트 비활성 화
			m_upPanel[(int)eShowType.CARD].gameObject.SetActive(false);
		}break;
		}
	}

	//원소
	public void UpdateUI_Essence()
	{
		// Fills the ten fixed essence slots. GetEssenceCodeByUIIdx gives each slot's item code. An
		// essence the user holds is shown directly; otherwise a placeholder CItem built from the
		// item table shows the count from GetEssenceCnt. Selection marks are always cleared here.
		switch(InvenItem.UISubState)
		{		//1. 원소 일반, 원소 판매 상황
		case InvenItem.eUISubState.Essence:
		case InvenItem.eUISubState.Sell_Essence:
		{			
			//정수카운트 갱신해주기
			CItem invenItem = new CItem();
			for(int i=0; i<10; i++)
			{
				string itemCode = InvenItem.GetEssenceCodeByUIIdx(i);
				CItem item = User.GetEssence(itemCode);
				if(item == null){
					invenItem.m_Tbl = ItemTbl.GetData(itemCode);
					int cnt = User.GetEssenceCnt(invenItem.m_Tbl);
					
					// In this branch the mask is only switched on (count 0 or less), never off.
					if(cnt <= 0 && !m_aEssence[i].m_Mask.gameObject.activeSelf){
						m_aEssence[i].m_Mask.gameObject.SetActive(true);
					}
					if(m_aEssence[i].m_Select.gameObject.activeSelf){
						m_aEssence[i].m_Select.gameObject.SetActive(false);
					}

					invenItem.m_Data.nCount = cnt;
					m_aEssence[i].UpdateData(invenItem);
					Utility.SetTextWithFont(m_aEssence[i].m_Count, cnt.ToString());
				}
				else{
					if(m_aEssence[i].m_Mask.gameObject.activeSelf){
						m_aEssence[i].m_Mask.gameObject.SetActive(false);
					}
					if(m_aEssence[i].m_Select.gameObject.activeSelf){
						m_aEssence[i].m_Select.gameObject.SetActive(false);
					}
					
					m_aEssence[i].UpdateData(item);
					Utility.SetTextWithFont(m_aEssence[i].m_Count, item.m_Data.nCount.ToString());
				}
			}

			m_upPanel[(int)eShowType.ESSENCE].gameObject.SetActive(true);
		}break;
			//원소 교체
		case InvenItem.eUISubState.Exchange_Essence:
		{
			//정수카운트 갱신해주기
			CItem invenItem = new CItem();
			for(int i=0; i<10; i++)
			{
				string itemCode = InvenItem.GetEssenceCodeByUIIdx(i);
				CItemData itemData = ItemTbl.GetData(itemCode);
				// In exchange mode, any entry whose table makeCode is not the string "-1" is
				// masked, regardless of the count held.
				if(itemData.makeCode != "-1"){
					m_aEssence[i].m_Mask.gameObject.SetActive(true);
				}				
				else{
					m_aEssence[i].m_Mask.gameObject.SetActive(false);
				}
				
				if(m_aEssence[i].m_Select.gameObject.activeSelf){
					m_aEssence[i].m_Select.gameObject.SetActive(false);
				}
				
				CItem item = User.GetEssence(itemCode);
				if(item == null){
					invenItem.m_Tbl = itemData;
					invenItem.m_Data.nCount = User.GetEssenceCnt(itemData);
					m_aEssence[i].UpdateData(invenItem);
					Utility.SetTextWithFont(m_aEssence[i].m_Count, invenItem.m_Data.nCount.ToString());
				}
				else{
					m_aEssence[i].UpdateData(item);
					Utility.SetTextWithFont(m_aEssence[i].m_Count, item.m_Data.nCount.ToString());
				}
			}			
			
			m_upPanel[(int)eShowType.ESSENCE].gameObject.SetActive(true);
		}break;
		default :
		{
			m_upPanel[(int)eShowType.ESSENCE].gameObject.SetActive(false);
		}break;
		}	
	}

	//조각
	public void UpdateUI_Piece()
	{
		// Pieces use a fixed capacity of 50 for both the counter and the list length.
		// UpdateUI_Slot_Piece uses the same 50 as its data bound, so the three values must change
		// together.
		switch(InvenItem.UISubState)
		{		//1. 조각, 판매, 제작 상태일 때
		case InvenItem.eUISubState.Piece:
		case InvenItem.eUISubState.Sell_Piece:
		case InvenItem.eUISubState.Make_Piece:
		{
			m_upPanel[(int)eShowType.PIECE].gameObject.SetActive(true);

			//정렬해서 
			InvenSort.Sort(eInven.ePiece);
			
			int cnt = 0;
			for(int i=0; i<User.Piece.Count; i++)
			{
				if(User.Piece[i].IsValid())
				{
					cnt++;
				}
			}		
			
			Utility.SetTextWithFont(m_lbSlotCnt, cnt + " / " + 50);
			m_CpUIList_Piece.m_nItemCnt = 50;

			m_CpUIList_Piece.Reposition();
			m_CpUIList_Piece.UpdateListAll();
		}
		break;
		default :
		{
			//강제로 조각 리스트 비활성화.
			m_upPanel[(int)eShowType.PIECE].gameObject.SetActive(false);
		}break;
		}

		// Runs for every state, hiding grade and upgrade badges on all 22 piece slots, including
		// ones currently inactive.
		for(int i=0; i<m_aPiece.Length;++i)
		{
            m_aPiece[i].m_Grade.gameObject.SetActive(false);
            m_aPiece[i].m_Upgrade.gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// Same flow as the essence refresh, but it reads medal codes and counts into the shared
	/// m_aEssence slots and shows the ESSENCE panel.
	/// </summary>
	public void UpdateUI_Medal()
	{
		switch(InvenItem.UISubState)
		{		//1. 훈장 일반, 훈장 판매 상황
		case InvenItem.eUISubState.Medal:
		case InvenItem.eUISubState.Sell_Medal:
		{			
			//훈장카운트 갱신해주기
			CItem invenItem = new CItem();
			for(int i=0; i<10; i++)
			{
				string itemCode = InvenItem.GetMedalCodeByUIIdx(i);
				CItem item = User.GetMedal(itemCode);
				if(item == null){
					invenItem.m_Tbl = ItemTbl.GetData(itemCode);
					int cnt = User.GetMedalCnt(invenItem.m_Tbl);

					if(cnt <= 0 && !m_aEssence[i].m_Mask.gameObject.activeSelf){
						m_aEssence[i].m_Mask.gameObject.SetActive(true);
					}
					if(m_aEssence[i].m_Select.gameObject.activeSelf){
						m_aEssence[i].m_Select.gameObject.SetActive(false);
					}

					invenItem.m_Data.nCount = cnt;
					m_aEssence[i].UpdateData(invenItem);
					Utility.SetTextWithFont(m_aEssence[i].m_Count, cnt.ToString());
				}
				else{
					if(m_aEssence[i].m_Mask.gameObject.activeSelf){
						m_aEssence[i].m_Mask.gameObject.SetActive(false);
					}
					if(m_aEssence[i].m_Select.gameObject.activeSelf){
						m_aEssence[i].m_Select.gameObject.SetActive(false);
					}
					
					m_aEssence[i].UpdateData(item);
					Utility.SetTextWithFont(m_aEssence[i].m_Count, item.m_Data.nCount.ToString());
				}
			}

			m_upPanel[(int)eShowType.ESSENCE].gameObject.SetActive(true);
		}break;
		default :
		{
			m_upPanel[(int)eShowType.ESSENCE].gameObject.SetActive(false);
		}break;
		}	
	}

	public void UpdateUI_EssenceMedal()
	{
		// Essences and medals share the ESSENCE panel; other states hide it.
		switch(InvenItem.UISubState)
		{
		case InvenItem.eUISubState.Essence:
		case InvenItem.eUISubState.Sell_Essence:
		case InvenItem.eUISubState.Exchange_Essence:
			{
			UpdateUI_Essence();
		}break;
		case InvenItem.eUISubState.Medal:
		case InvenItem.eUISubState.Sell_Medal:
			UpdateUI_Medal();
			break;
		default :
		{
			m_upPanel[(int)eShowType.ESSENCE].gameObject.SetActive(false);
		}break;
		}
	}

	//정렬 버튼
	public void UpdateUI_Sort()
	{
		// Each state group chooses which two sort buttons appear and highlights the one matching
		// its stored InvenSort order. Pieces use DATE and COUNT; items, cards and soul stones use
		// GRADE and DATE. Essence and medal states match no case, so visibility and highlight stay
		// as they were.
		switch(InvenItem.UISubState)
		{
		case InvenItem.eUISubState.Item:
		case InvenItem.eUISubState.Sell_Item:
		case InvenItem.eUISubState.Dismantle_Item:
		{
			m_aSort[(int)eSortType.GRADE].SetActive(true);
			m_aSort[(int)eSortType.DATE].SetActive(true);
			m_aSort[(int)eSortType.COUNT].SetActive(false);
			SetSortButton(eSortType.GRADE, InvenSort.m_Sort_Item == eSortItem.Grade);
			SetSortButton(eSortType.DATE, InvenSort.m_Sort_Item == eSortItem.Date);
		}break;
		case InvenItem.eUISubState.Card:
		case InvenItem.eUISubState.Sell_Card:
		{
			m_aSort[(int)eSortType.GRADE].SetActive(true);
			m_aSort[(int)eSortType.DATE].SetActive(true);
			m_aSort[(int)eSortType.COUNT].SetActive(false);
			SetSortButton(eSortType.GRADE, InvenSort.m_Sort_Card == eSortCard.Grade);
			SetSortButton(eSortType.DATE, InvenSort.m_Sort_Card == eSortCard.Date);
		}break;
		case InvenItem.eUISubState.Piece:
		case InvenItem.eUISubState.Sell_Piece:
		case InvenItem.eUISubState.Make_Piece:
		{
			m_aSort[(int)eSortType.GRADE].SetActive(false);
			m_aSort[(int)eSortType.DATE].SetActive(true);
			m_aSort[(int)eSortType.COUNT].SetActive(true);
			SetSortButton(eSortType.DATE, InvenSort.m_Sort_Piece == eSortItem.Date);
			SetSortButton(eSortType.COUNT, InvenSort.m_Sort_Piece == eSortItem.Count);
		}break;
		case InvenItem.eUISubState.SoulStone:
		case InvenItem.eUISubState.Sell_SoulStone:
		{
			m_aSort[(int)eSortType.GRADE].SetActive(true);
			m_aSort[(int)eSortType.DATE].SetActive(true);
			m_aSort[(int)eSortType.COUNT].SetActive(false);
			SetSortButton(eSortType.GRADE, InvenSort.m_Sort_SoulStone == eSortItem.Grade);
			SetSortButton(eSortType.DATE, InvenSort.m_Sort_SoulStone == eSortItem.Date);
		}break;
		}

		//보이는 정렬 버튼만 차례로 배치
		int nPos = 0;
		// Visible buttons are packed from x 0 in steps of 92. For pieces, GRADE is hidden, so DATE
		// lands at 0 and COUNT at 92.
		for(int i=0; i<m_aSort.Length; i++)
		{
			if(m_aSort[i].activeSelf == false){
				continue;
			}
			m_aSort[i].transform.localPosition = new Vector3(92.0f * nPos, 0.0f, 0.0f);
			nPos++;
		}
	}

	/// <summary>
	/// Uses the same gold and grey colors as the tab highlight.
	/// </summary>
	void SetSortButton(eSortType eType, bool bEnable)
	{
		if(bEnable)
		{
			m_aSortBg[(int)eType].spriteName = "ChkBtn_RN_01_Enable";
			m_aSortText[(int)eType].color = new Color(1.0f, 0.72f, 0.0f);
		}
		else
		{
			m_aSortBg[(int)eType].spriteName = "ChkBtn_RN_01_Disable";
			m_aSortText[(int)eType].color = new Color(0.45f, 0.48f, 0.52f);
		}
	}
	
	/// <summary>
	/// List callback: nListIdx picks the pooled slot and nDataIdx indexes User.Item. It relies on
	/// User.Item holding at least byItemSlotCnt entries, since any index below that is read.
	/// </summary>
	public void UpdateUI_Slot_Item(int nListIdx, int nDataIdx)			//인벤UI의 아이템슬롯 업데이트 UI 함수. 스크롤 이동하므.
	{
		if(nListIdx < 0 || nListIdx >= m_aItem.Length){
			CpDebug.Log(nListIdx);
			return;
		}

		//5을 열어놓고 제작을 3번하면 데이터가 뜨지 않는 버그 때문에 추가
		if(nDataIdx < 0 || 
		   nDataIdx >= User.data.byItemSlotCnt)
		{
			// Data indexes outside the unlocked slot count hide the slot instead of drawing it.
			m_aItem[nListIdx].gameObject.SetActive(false);
			return;
		}
	
		m_aItem[nListIdx].gameObject.SetActive(true);

		// An invalid entry is an empty unlocked slot: every overlay is hidden and the empty frame
		// sprite is shown.
		if(User.Item[nDataIdx].IsValid() == false)
		{
			m_aItem[nListIdx].m_goNewObj.SetActive(false);
			m_aItem[nListIdx].m_Icon.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Select.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Count.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Mask.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Grade.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Upgrade.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Bg.spriteName = "Frame_RN_ItemEmpty";
			return;
		}

		m_aItem[nListIdx].m_Icon.gameObject.SetActive(true);
        m_aItem[nListIdx].m_Count.gameObject.SetActive(true);
		m_aItem[nListIdx].m_Grade.gameObject.SetActive(true);
		m_aItem[nListIdx].m_Upgrade.gameObject.SetActive(true);
		m_aItem[nListIdx].UpdateData(User.Item[nDataIdx]);
		m_aItem[nListIdx].m_Bg.spriteName = "Frame_RN_Item";
		//리스트 슬롯에서 선택 초기화
		switch(InvenItem.UISubState)
		{
		case InvenItem.eUISubState.Item:
			m_aItem[nListIdx].m_Mask.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Select.gameObject.SetActive(false);
			break;
		// Selection is matched by serial against the entries in m_SelectList_Item, so the mark
		// follows the item when the list scrolls and slots are reused.
		case InvenItem.eUISubState.Sell_Item:
			m_aItem[nListIdx].m_Mask.gameObject.SetActive(false);
			
			//판매 선택한 것 표시
			m_aItem[nListIdx].m_Select.gameObject.SetActive(false);
			for(int i=0; i<InvenItem.m_SelectList_Item.Count; ++i)
			{
				if(User.Item[nDataIdx].m_Data.Serial == InvenItem.m_SelectList_Item[i].m_nSerial)
				{
					m_aItem[nListIdx].m_Select.gameObject.SetActive(true);
					break;
				}
			}
			break;
		case InvenItem.eUISubState.Dismantle_Item:
			//분해 가능한 타입만 마스크 해제
			switch(User.Item[nDataIdx].m_Tbl.itemType)
			{
			case eItemType.Weapon:
			case eItemType.Armor:
			case eItemType.Necklace:
			case eItemType.Ring:
            {
                m_aItem[nListIdx].m_Mask.gameObject.SetActive(false);
			}
			break;
			default:
			{
				m_aItem[nListIdx].m_Mask.gameObject.SetActive(true);
			}
            break;
			}

			//분해 선택한 것 표시
			m_aItem[nListIdx].m_Select.gameObject.SetActive(false);
			for(int i=0; i<InvenItem.m_SelectList_Item.Count; ++i)
			{
				if(User.Item[nDataIdx].m_Data.Serial == InvenItem.m_SelectList_Item[i].m_nSerial)
				{
					m_aItem[nListIdx].m_Select.gameObject.SetActive(true);
					break;
				}
			}
			break;
		default: 
			m_aItem[nListIdx].m_Mask.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Select.gameObject.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Same bounds and empty-slot handling as the item callback, but against User.Card and
	/// byCardSlotCnt.
	/// </summary>
	public void UpdateUI_Slot_Card(int nListIdx, int nDataIdx)			//인벤UI의 카드슬롯 업데이트 UI 함수. 스크롤 이동하므.
	{
		if(nListIdx < 0 || nListIdx >= m_aCard.Length){
			CpDebug.Log(nDataIdx);
			return;
		}

		//5을 열어놓고 제작을 3번하면 데이터가 뜨지 않는 버그 때문에 추가
		if(nDataIdx < 0 || 
		   nDataIdx >= User.data.byCardSlotCnt)
		{
			m_aCard[nListIdx].gameObject.SetActive(false);
			return;
		}
		
		m_aCard[nListIdx].gameObject.SetActive(true);

		if(User.Card[nDataIdx].IsValid() == false)			//슬롯에 아이템이 없으면
		{
			m_aCard[nListIdx].m_name.gameObject.SetActive(false);
			m_aCard[nListIdx].m_new.gameObject.SetActive(false);
			m_aCard[nListIdx].m_select.gameObject.SetActive(false);
			m_aCard[nListIdx].m_texcard.gameObject.SetActive(false);
			m_aCard[nListIdx].m_grade.spriteName = "Frame_RN_CardEmpty";
			return;
		}

		m_aCard[nListIdx].m_name.gameObject.SetActive(true);
		// The selection mark is enabled here and then set per state by the switch below.
		m_aCard[nListIdx].m_select.gameObject.SetActive(true);
		m_aCard[nListIdx].m_texcard.gameObject.SetActive(true);

		//리스트 슬롯에서 선택 초기화
		switch(InvenItem.UISubState)
		{
		case InvenItem.eUISubState.Card:
			{
				//싱글 클릭시 표시
				if(InvenItem.m_LastSelect_Card == User.Card[nDataIdx].m_Data.Serial)
				{
					m_aCard[nListIdx].m_select.gameObject.SetActive(true);
				}
				else
				{
					m_aCard[nListIdx].m_select.gameObject.SetActive(false);
				}
			}
			break;
		case InvenItem.eUISubState.Sell_Card:
			//판매 선택한 것 표시
			m_aCard[nListIdx].m_select.gameObject.SetActive(false);
			for(int i=0; i<InvenItem.m_SelectList_Card.Count; ++i)
			{
				// m_SelectList_Card holds serials directly, unlike the item and piece lists, whose
				// entries carry m_nSerial.
				if(InvenItem.m_SelectList_Card[i] == User.Card[nDataIdx].m_Data.Serial)
				{
					m_aCard[nListIdx].m_select.gameObject.SetActive(true);
					break;
				}
			}
			break;
		default: 
			m_aCard[nListIdx].m_select.gameObject.SetActive(false);
			break;
		}

		// UpdateData runs after the selection mark is set.
		m_aCard[nListIdx].UpdateData(User.Card[nDataIdx]);
	}

	/// <summary>
	/// Piece callback: it bounds data indexes by the fixed capacity of 50 and draws a progress
	/// gauge toward the count needed to make the piece's item.
	/// </summary>
	public void UpdateUI_Slot_Piece(int nListIdx, int nDataIdx)
	{
		if(nListIdx < 0 || nListIdx >= m_aPiece.Length){
			CpDebug.Log(nListIdx);
			return;
		}
		
		if(nDataIdx < 0 || nDataIdx >= 50)
		{
			m_aPiece[nListIdx].gameObject.SetActive(false);
			return;
		}
		
		m_aPiece[nListIdx].gameObject.SetActive(true);

		if(User.Piece[nDataIdx].IsValid() == false)
		{
			m_aPiece[nListIdx].m_goNewObj.SetActive(false);
			m_aPiece[nListIdx].m_Icon.gameObject.SetActive(false);
			m_aPiece[nListIdx].m_Select.gameObject.SetActive(false);
			m_aPiece[nListIdx].m_Count.gameObject.SetActive(false);
			m_aPiece[nListIdx].m_Mask.gameObject.SetActive(false);
			m_aPiece[nListIdx].m_Grade.gameObject.SetActive(false);
			m_aPiece[nListIdx].m_Upgrade.gameObject.SetActive(false);
			m_aPiece[nListIdx].m_usGauge.gameObject.SetActive(false);
			m_aPiece[nListIdx].m_usGaugeBG.gameObject.SetActive(false);
			m_aPiece[nListIdx].m_Bg.spriteName = "Frame_RN_ItemEmpty";
			return;
		}

        m_aPiece[nListIdx].m_Count.gameObject.SetActive(true);
        m_aPiece[nListIdx].m_Grade.gameObject.SetActive(false);
        m_aPiece[nListIdx].m_Upgrade.gameObject.SetActive(false);
        m_aPiece[nListIdx].m_Icon.gameObject.SetActive(true);
        m_aPiece[nListIdx].m_usGauge.gameObject.SetActive(true);
        m_aPiece[nListIdx].m_usGaugeBG.gameObject.SetActive(true);
        m_aPiece[nListIdx].UpdateData(User.Piece[nDataIdx]);
        m_aPiece[nListIdx].m_Bg.spriteName = "Frame_RN_Item";

		// A piece with no table entry returns right after UpdateData, leaving the mask, selection
		// and gauge as the reused slot last had them.
		if(User.Piece[nDataIdx].m_Tbl == null){
			return;
		}
		
		//리스트 슬롯에서 선택 초기화
		switch(InvenItem.UISubState)
		{
		case InvenItem.eUISubState.Piece:
			m_aPiece[nListIdx].m_Mask.gameObject.SetActive(false);
			m_aPiece[nListIdx].m_Select.gameObject.SetActive(false);
			break;
		case InvenItem.eUISubState.Sell_Piece:
			m_aPiece[nListIdx].m_Mask.gameObject.SetActive(false);
			
			//판매 선택한 것 표시
			m_aPiece[nListIdx].m_Select.gameObject.SetActive(false);
			for(int i=0; i<InvenItem.m_SelectList_Piece.Count; ++i)
			{
				if(User.Piece[nDataIdx].m_Data.Serial == InvenItem.m_SelectList_Piece[i].m_nSerial)
				{
					m_aPiece[nListIdx].m_Select.gameObject.SetActive(true);
					break;
				}
			}
			break;	
		case InvenItem.eUISubState.Make_Piece:
			m_aPiece[nListIdx].m_Mask.gameObject.SetActive(false);
			
			//선택한 것 표시
			m_aPiece[nListIdx].m_Select.gameObject.SetActive(false);
			for(int i=0; i<InvenItem.m_SelectList_Piece.Count; ++i)
			{
				if(User.Piece[nDataIdx].m_Data.Serial == InvenItem.m_SelectList_Piece[i].m_nSerial)
				{
					m_aPiece[nListIdx].m_Select.gameObject.SetActive(true);
					break;
				}
			}

			//이 조각의 수집 개수 가져오기
			CItemMakeData makeData = ItemMakeDataTbl.GetData(User.Piece[nDataIdx].m_Tbl.makeCode);
	
			// In Make_Piece, a piece is masked when its count is below the first material's
			// required count; the selection mark is still drawn.
			if(makeData != null && User.Piece[nDataIdx].m_Data.nCount < makeData.aInfo.material.aItem[0].nCnt)
			{
				m_aPiece[nListIdx].m_Mask.gameObject.SetActive(true);
			}
            break;
		default: 
			m_aPiece[nListIdx].m_Mask.gameObject.SetActive(false);
			m_aPiece[nListIdx].m_Select.gameObject.SetActive(false);
			break;
		}
		
		//게이지
		CItemMakeData data = ItemMakeDataTbl.GetData(User.Piece[nDataIdx].m_Tbl.makeCode);		//제작 데이터
		if(data == null){
			m_aPiece[nListIdx].m_usGauge.gameObject.SetActive(false);
			m_aPiece[nListIdx].m_usGaugeBG.gameObject.SetActive(false);
			return;
		}
		// Only the first material entry sets the target count.
		int itemCnt = data.aInfo.material.aItem[0].nCnt;		//구해야 하는 개수
		// The count is cast to float first, so this is float division. For example, 7 of 10 gives
		// 0.7 and the label "7 / 10", while 15 of 10 is clamped to 1 but still labelled "15 / 10".
		// A target of 0 yields infinity, which the clamp turns into 1, or NaN when the count is
		// also 0.
		float fGauge = (float)User.Piece[nDataIdx].m_Data.nCount / itemCnt;
		if(fGauge > 1.0f){
			fGauge = 1.0f;
		}

		m_aPiece[nListIdx].m_usGauge.fillAmount = fGauge;
		Utility.SetTextWithFont(m_aPiece[nListIdx].m_Count, User.Piece[nDataIdx].m_Data.nCount + " / " + itemCnt);
	}

	//영혼석 슬롯
	public void UpdateUI_Slot_SoulStone(int nListIdx, int nDataIdx)			//인벤UI의 아이템슬롯 업데이트 UI 함수. 스크롤 이동하므.
	{
		// Soul stone callback on the shared item slots. Data is bounded by bySoulStoneSlotCnt, and
		// the count and upgrade badges stay hidden for valid entries.
		if(nListIdx < 0 || nListIdx >= m_aItem.Length){
			CpDebug.Log(nListIdx);
			return;
		}

		if(nDataIdx < 0 || nDataIdx >= User.data.bySoulStoneSlotCnt)
		{
			m_aItem[nListIdx].gameObject.SetActive(false);
			return;
		}
	
		m_aItem[nListIdx].gameObject.SetActive(true);

		if(User.SoulStone[nDataIdx].IsValid() == false)
		{
			m_aItem[nListIdx].m_goNewObj.SetActive(false);
			m_aItem[nListIdx].m_Icon.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Select.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Count.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Mask.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Grade.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Upgrade.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Bg.spriteName = "Frame_RN_ItemEmpty";
			return;
		}

        m_aItem[nListIdx].m_Icon.gameObject.SetActive(true);
        m_aItem[nListIdx].m_Count.gameObject.SetActive(false);
        m_aItem[nListIdx].m_Grade.gameObject.SetActive(true);
        m_aItem[nListIdx].m_Upgrade.gameObject.SetActive(false);
        m_aItem[nListIdx].UpdateData(User.SoulStone[nDataIdx]);
        m_aItem[nListIdx].m_Bg.spriteName = "Frame_RN_Item";

		//리스트 슬롯에서 선택 초기화
		switch(InvenItem.UISubState)
		{
		case InvenItem.eUISubState.SoulStone:
			m_aItem[nListIdx].m_Mask.gameObject.SetActive(false);
			m_aItem[nListIdx].m_Select.gameObject.SetActive(false);
			break;
		case InvenItem.eUISubState.Sell_SoulStone:
			m_aItem[nListIdx].m_Mask.gameObject.SetActive(false);
			
			//판매 선택한 것 표시
			m_aItem[nListIdx].m_Select.gameObject.SetActive(false);
			// Sell selection is matched by serial against m_SelectList_SoulStone entries, as with
			// items.
			for(int i=0; i<InvenItem.m_SelectList_SoulStone.Count; ++i)
			{
				if(User.SoulStone[nDataIdx].m_Data.Serial == InvenItem.m_SelectList_SoulStone[i].m_nSerial)
				{
					m_aItem[nListIdx].m_Select.gameObject.SetActive(true);
					break;
				}
			}
			break;
		default: 
			m_aItem[nListIdx].m_Mask.gameObject.SetActive(false);			
			m_aItem[nListIdx].m_Select.gameObject.SetActive(false);			
			break;
		}
	}

	/// <summary>
	/// Only the card panel is recognised: this returns eCard while that panel is active and CNT in
	/// every other case.
	/// </summary>
	public eInven GetLeftUIState()
	{
		if(m_upPanel[(int)CpUI_InvenItem.eShowType.CARD].gameObject.activeSelf){
			return eInven.eCard;
		}

		return eInven.CNT;
	}


	/// <summary>
	/// Toggles only the visual mark on a pooled slot; the InvenItem selection lists are not
	/// changed. Indexes out of range, including -1, return before the nested check.
	/// </summary>
	public void Select_Item(int nUIIdx, bool bShow = true)
	{
		if(nUIIdx < 0 || nUIIdx >= m_aItem.Length)
		{
			CpDebug.Log("return");
			return;
		}

		if(nUIIdx != -1)
		{
            if (bShow == false)
            {
                CpDebug.Log(bShow);
            }

            m_aItem[nUIIdx].m_Select.gameObject.SetActive(bShow);
		}		
	}

	/// <summary>
	/// Same as Select_Item for card slots, but without logging.
	/// </summary>
	public void Select_Card(int nUIIdx, bool bShow = true)
	{
		if(nUIIdx < 0 || nUIIdx >= m_aCard.Length){
			return;
		}

		if(nUIIdx != -1)
		{
			m_aCard[nUIIdx].m_select.gameObject.SetActive(bShow);
		}
	}

	/// <summary>
	/// Marks one of the ten fixed essence slots.
	/// </summary>
	public void Select_Essence(int nUIIdx, bool bShow = true)
	{
		if(nUIIdx < 0 || nUIIdx >= m_aEssence.Length)
		{
			CpDebug.Log("return");
			return;
		}

		if(nUIIdx != -1)
		{
            if (bShow == false)
            {
                CpDebug.Log(bShow);
            }

            m_aEssence[nUIIdx].m_Select.gameObject.SetActive(bShow);
		}		
	}	
	
	/// <summary>
	/// Marks a pooled piece slot by its array index.
	/// </summary>
	public void Select_Piece(int nUIIdx, bool bShow = true)
	{
		if(nUIIdx < 0 || nUIIdx >= m_aPiece.Length)
		{
			CpDebug.Log("return");
			return;
		}
		
		if(nUIIdx != -1)
		{
            if(bShow == false)
            {
                CpDebug.Log(bShow);
            }

            m_aPiece[nUIIdx].m_Select.gameObject.SetActive(bShow);
		}		
	}	

	/// <summary>
	/// Medals use the essence slot array, so this and Select_Essence act on the same objects.
	/// </summary>
	public void Select_Medal(int nUIIdx, bool bShow = true)
	{
		
		if(nUIIdx < 0 || nUIIdx >= m_aEssence.Length)
		{
			CpDebug.Log("return");
			return;
		}
		
		if(nUIIdx != -1)
		{
            if (bShow == false)
            {
                CpDebug.Log(bShow);
            }

            m_aEssence[nUIIdx].m_Select.gameObject.SetActive(bShow);
		}	
	}	

	/// <summary>
	/// Clears marks on all ten shared slots, so it also clears medal marks; the selection lists are
	/// left as they are.
	/// </summary>
	public void ReleaseSelect_Essence()
	{
		for(int i=0; i<m_aEssence.Length; ++i){
			m_aEssence[i].m_Select.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clears marks on all 22 item slots, including soul stone views, which share them.
	/// </summary>
	public void ReleaseSelect_Item()
	{
		for(int i=0; i<m_aItem.Length; ++i){
			m_aItem[i].m_Select.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clears marks on all 22 piece slots.
	/// </summary>
	public void ReleaseSelect_Piece()
	{
		for(int i=0; i<m_aPiece.Length;++i)
		{
            m_aPiece[i].m_Select.gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// Same objects as ReleaseSelect_Essence, because medals reuse the essence slots.
	/// </summary>
	public void ReleaseSelect_Medal()
	{
		for(int i=0; i<m_aEssence.Length; ++i){
			m_aEssence[i].m_Select.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Checks the item slot's mark with activeInHierarchy, so it returns false whenever the slot or
	/// its panel is inactive, even if the mark itself is on.
	/// </summary>
	public bool IsSelect(int nListIdx)
	{
		CpDebug.Log("isSelect");
		if(nListIdx < 0 || nListIdx >= m_aItem.Length){
			return false;
		}

		return m_aItem[nListIdx].m_Select.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Clears marks on every card slot without touching m_SelectList_Card.
	/// </summary>
	public void ReleaseSelect_Card()
	{
		for(int i=0; i<m_aCard.Length; ++i){
			m_aCard[i].m_select.gameObject.SetActive(false);
		}
	}
	
	public void UpdateUpgradItemMask(eIUSlot type)
	{
	}
}
