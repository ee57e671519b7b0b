/*
 * Drives one shared party screen that covers hero management (sell and extract), party editing,
 * leader and friend picking, and the battle-entry screens of several game modes. LoadRes builds
 * the prefab once and fills pooled list items; Show stores the old and new static UIState and
 * calls UpdateUI. UpdateUI then runs a fixed chain of UpdateUI_* methods that read the static
 * Party, User, Stage and Tutorial data and switch widgets on and off. Drag callbacks on the six
 * party slots edit Party.m_TempParty and call UpdateUI again. The CpUIList callbacks
 * UpdateUI_Slot_Unit, UpdateUI_Slot_Friend and UpdateUI_Slot_Skill fill recycled rows whenever a
 * list refreshes.
 */
using UnityEngine;
using System;

/// <summary>
/// 파티 편성, 영웅 관리(판매/추출), 친구 선택, 각 콘텐츠 전투 준비 화면을 담당하는 UI
/// </summary>

public class CpUI_PartyEx : MonoBehaviour
{
	/// <summary>
	/// UpdateUI_PartyInfo resets this to 0 and adds up the current party's power. In raid and
	/// endless dungeon states, UpdateUI_EnterBattle reuses it as a per-group running total, so
	/// afterwards it holds the last group's sum, not the main party's.
	/// </summary>
	private float m_fPower; // 파티의 배틀파워

	/// <summary>
	/// Picks which menus, lists and behaviours are active. CNT is the default argument of Show and
	/// matches no case in most switches, so it falls through to their default branches.
	/// </summary>
	public enum eState
	{
		HeroManagement,			// 영웅 관리 페이지
		EditParty,				// 파티 편성 페이지
		SelectLeader,			// 리더 선택 페이지
		SelectFriend,			// 친구 선택 페이지
		EditBattleArenaParty,	// 결투장 방어 파티 편성
		EnterWanted,			// 수배범 인원 선택
		EnterRaid,				// 레이드 전투 준비
		EnterTrialTower,		// 시험의 탑 전투 준비
		EnterEndlessDungeon,	// 무한의 전당 전투 준비
		SellHero,				// 유닛 판매
		ExtractHero,			// 유닛 추출
		EnterBattleArena_Atk,	// 결투장 전투 준비
		EnterHallOfHeroes,		// 영웅전시장 전투 준비
		SelectingFriend,		// 친구 파티에 들어 갈 사람을 고르는 중
		EnterLabyrinth,			// 미궁 전투 준비
		EnterGuildRaid,			// 길드 레이드 전투 준비
		EditGuildWarParty,		// 길드 전쟁 방어 파티 편성
		EnterDefenseDungeon,	// 수호의 제단 전투 준비
		EnterRealTimeRaid,		// 실시간 레이드 전투 준비
		EndlessTutorial,		// 무한의 전당 튜토리얼
		CNT,
	}

	/// <summary>
	/// Chooses the data source for the unit list. Pet switches the lookups to the User pet
	/// functions and shows a fixed cap of 20 instead of the user's unit slot count.
	/// </summary>
	public enum eListState
	{
		Hero,
		Pet,
		CNT,
	}
	/// <summary>
	/// Written only by Show and read by nearly every refresh and callback, so a state change only
	/// takes effect through Show or a later UpdateUI.
	/// </summary>
	public static CpUI_PartyEx.eState UIState;
	/// <summary>
	/// Holds the state that was active before the last Show call. The trial tower checks read it so
	/// that an edit screen opened from the trial tower entry still masks and marks units by that
	/// stage's rules.
	/// </summary>
	public static CpUI_PartyEx.eState OldUIState;

	/// <summary>
	/// Set back to Hero whenever the screen is hidden through Show(false), so a reopened screen
	/// starts on the hero tab.
	/// </summary>
	public static eListState ListState = eListState.Hero; 
	/// <summary>
	/// Added to the party power for a friend slot that has no own unit, whether or not
	/// User.PartyFriendUnit is valid at that moment.
	/// </summary>
	public float m_fCurSelectFriendPower; // 현재 선택된 친구 파워

	/// <summary>
	/// Five party index buttons; UpdateUI_PartyInfo lights the one matching
	/// Party.m_TempParty.m_byCurPartyIdx and greys the rest.
	/// </summary>
	public UISprite[] m_aSelectIndex = new UISprite[5]; 
	/// <summary>
	/// Anchor positions of the six slots. Spring moves use them as targets, and the drop test
	/// builds the party rectangle from entries 0, 2 and 4.
	/// </summary>
	public UISprite[] m_aSlotPos; 					    // SlotItem 위치
	/// <summary>
	/// Shown in the SelectLeader and SelectingFriend states and hidden in every other state by
	/// UpdateUI.
	/// </summary>
	public UIPanel m_MsgBlock;						    // UI 조정시 발동될 ‘막’ 판넬

	/// <summary>
	/// The six slot widgets. Drag swaps reorder this array together with
	/// Party.m_TempParty.CurParty, so entry i keeps showing member i, and each swap rewrites CpCmd
	/// Value[0] to the new index.
	/// </summary>
	public CpUI_PartyEx_PartyMember_Item[] m_aSlot = new CpUI_PartyEx_PartyMember_Item[6];
	/// <summary>
	/// Indexed like the party slots but read only for the first five, so the sixth slot never shows
	/// a forbidden mark.
	/// </summary>
	public UITexture[] m_aSlotForbid;					// 트라이얼 타워 속성 금지시 발동되는 타입텍스쳐
	public UILabel m_SelectLeader_KW;					// "STR_MENU_LEADER" 리더 선택
	public UILabel m_SelectLeaderExplain_KW;			// "STR_MSG_PARTY_00"과 "STR_MSG_PARTYFRIEND_01" 조건에 만족하는 캐릭터만 선택 가능합니다
	public UILabel m_EditParty_KW;						// "STR_MENU_PARTYORGANIZE" 파티 편성
	public UILabel m_ulHeroSelling;						// "STR__INVEN00" 드래그 시킨 후 파티 편성 버튼을 누르세요
	public UILabel m_ulEditingParty;					// "STR__INVEN02" 파티 편성 중입니다
	public UILabel m_Auto_KW;							// "STR_MENU_AUTO" 자동 편성

	public UILabel[] m_aSelectIndexLabel = new UILabel[5];
	public UILabel m_ulFrontLayer;						// "STR_MSG_UNITINVEN_02" 앞줄
	public UILabel m_ulBackLayer;						// "STR_MSG_UNITINVEN_01" 뒷줄
	public UILabel m_ulParty;							// "STR_MSG_UNITINVEN_00" 파티
	public UILabel[] m_ulPartyEdit;						// "STR_MENU_PARTYORGANIZE"
	public UILabel m_ulUnitSell;
	public UILabel m_ulHero;							// "STR_MSG_UNITINVEN_08" 영웅
	public UILabel m_ulHeroSell;						// "STR_MSG_UNITINVEN_12" 영웅 판매 버튼 
	public UILabel m_ulPartyEditCancel;					// "STR_MSG_UNITINVEN_13" 파티 편성 취소
	public UILabel m_ulPartyEditApply;					// "STR_MSG_UNITINVEN_14" 파티 편성 적용
	public UILabel m_ulSellComplete;					// "STR_MSG_UNITINVEN_15" 판매 종료
	public UILabel m_ulSellCancel;						// "STR_MSG_UNITINVEN_16" 판매 취소
	public UILabel m_ulSellPiece;						// "STR_MSG_INVEN_00" 조각당
	public UILabel m_ulSellPrice;						// "STR_MSG_INVEN_01" 가격
	public UILabel[] m_ulBattleStart;					// "STR_ED_BATTLESTART" 전투 시작
	public UILabel m_ulPower;							// 파티 배틀파워 텍스트

	public UILabel m_uISelectFriendExplain_KW;			//"HT_FRIEND_7_26" 친구 선택 설명 텍스트
	public UILabel m_ulBtnFriendPartyAoto;				// "STR_MENU_AUTO" 자동 편성 버튼
	public UILabel m_ulBtnBattlePartyAoto;				//"STR_MENU_AUTO" 전투 준비 자동 편성 버튼

	/// <summary>
	/// Pool of 20 recycled unit rows built in LoadRes; CpUIList maps data indices onto them via
	/// UpdateUI_Slot_Unit.
	/// </summary>
	[HideInInspector]
	public CpUI_UnitSlot[] m_aUnit = new CpUI_UnitSlot[20];
	[HideInInspector]
	public CpUI_PartyEx_Friend_Item[] m_aFriendListItem = new CpUI_PartyEx_Friend_Item[10];	
	public UISprite[] m_aSortBg = new UISprite[3];
	public UILabel[] m_aSortText = new UILabel[3]; // 정렬방식(등급별/레벨별/최근획득)

	/// <summary>
	/// Five party selector buttons; UpdateUI_BtnPos shows three of them for defense party editing
	/// and all five elsewhere.
	/// </summary>
	public GameObject[] m_goPartyBtn = new GameObject[5];

	// HeroManagement UI
	public GameObject m_goMenu_Base;			// 메뉴_베이스 ON / OFF
	public GameObject m_goMenu_HeroManagement;	// 메뉴_영웅관리 ON / OFF
	public GameObject m_goHeroTab;				// 영웅 탭메뉴 ON / OFF
	
	public GameObject m_goMenu_SellHero;		// 메뉴_영웅판매 ON / OFF
	public UILabel m_lbMenu_SellHero_Count;		// 메뉴_영웅판매 현재 판매 카운트 텍스트
	public UILabel m_lbMenu_SellHero_Cost;		// 메뉴_영웅판매 판매 가격 텍스트
	public UILabel m_lbMenu_SellHero_Alarm;		// 메뉴_텍스트강조

	public GameObject m_goMenu_ExtractHero;		// 메뉴_영웅추출 ON / OFF
	public UILabel m_lbMenu_ExtractHero_Count;	// 메뉴_영웅추출 현재 판매 카운트 텍스트
	public UILabel m_lbMenu_ExtractHero_Cost;	// 메뉴_영웅추출 현재 포인트 텍스트
	public UILabel m_lbMenu_ExtractHero_Alarm;	// 메뉴_영웅추출 현재 텍스트강조
	public UISprite m_usMenu_Extract_Gage_Yellow; // 메뉴_영웅추출 현재포인트 이미지
	public UISprite m_usMenu_Extract_Gage_Red;	// 메뉴_영웅추출 바뀔포인트 이미지

	// Editparty
	public GameObject m_goMenu_EditParty;		// 메뉴_파티편성 ON / OFF
	public UILabel m_lbMenu_EditParty_Alarm;	// 메뉴_파티편성 텍스트강조

	// EnterBattle
	public GameObject m_goMenu_SelectFriend;	// 메뉴_친구선택 ON / OFF
	public UILabel m_lbEnterStageCost;			// 메뉴_스테이지 비용 입장 비용 텍스트

	public GameObject m_goMenu_EnterBattle;		// 메뉴_전투준비 ON / OFF
	public UILabel m_lbEnterBattleCost;			// 메뉴_전투준비 입장 비용 텍스트

	public UILabel m_EnterBattleMsg;			// 전투 준비 시 상단부 설명 텍스트
	public UILabel m_EnterBattleDesc;			// 전투 준비 시 하단부 설명 텍스트
	public UISprite m_EnterBattleUs;
	public UITexture m_EnterBattleBg;			// 전투 준비 시 배경
	/// <summary>
	/// Two cost icons, both given the same sprite by UpdateUI_CostIcon and hidden together when
	/// there is no cost.
	/// </summary>
	public UISprite[] m_usCostType;				// 코스트 타입 ( SP / AP/ SP와 AP/ 없음)

	public GameObject m_goGuildRaidBtn;
	public UISprite m_usGuildRaidToday;			// 당일 길드 레이드 이미지(요일 목록)
	public UILabel m_ulGuildRaidNotice;			// 당일 길드 레이드 설명(요일 목록)

	public GameObject m_goEnterBattle_Default;
	public GameObject m_goEnterBattle_Endless_Main;
	public GameObject m_goEnterBattle_Endless_Sub;

	// EnterBattle_EndlessDungeon
	public GameObject m_goEndlessDungeonPartyInfo;

	/// <summary>
	/// Five group panels for the endless dungeon and raid entry screen, stacked in LoadRes and
	/// filled from Party.m_TempParty[i].
	/// </summary>
	[HideInInspector]
	public CpUI_Battle_ED_Party[] m_aEDParty = new CpUI_Battle_ED_Party[5];
	public UILabel m_lbEnterEndlessDungeonCost;	// 메뉴_스테이지 무한의 전당 텍스트
	public UILabel m_ulClearProc;				// 클리어 조건 텍스트
	public UILabel m_ulClearTitle;				// "STR_Area_Clear00" 달성조건:

	// Extract UI : ExtractHero
	public UILabel m_ulExtract_Menu, m_ulExtract_OK, m_ulExtract_Cancle, m_ulExtract_Doing, m_ulExtract_Select, m_ulExtract_Point;
	/*
	 * m_ulExtract_Menu : "STR_EXTRACTION_00" (영웅 정수 추출)
	 * m_ulExtract_OK : "STR_EXTRACTION_01" (추출 적용)
	 * m_ulExtract_Cancle : "STR_EXTRACTION_02" (추출 취소)
	 * m_ulExtract_Doing : "STR__INVEN01" 영웅 정수 추출 중
	 * m_ulExtract_Select : "STR_CHOICENUMBER" (추출할 영웅을 선택하시오)
	 * m_ulExtract_Point : "STR_EXTRACTION_04" (영웅 추출 포인트)
	 */

	public UISprite m_usPartyFrameBG;			// 파티목록 프레임배경
	public UISprite m_usHeroFrameBG;			// 영웅목록 프레임배경
	public UISprite m_usSelectPartyBG;			// 파티목록 선택배경
	public UISprite m_usSelectHeroBG;			// 영웅목록 선택배경
	public UISprite m_usHeroBG;					// 영웅&파티 배경

	public UISprite m_usHeroTab;				// 탭메뉴_영웅
	public UISprite m_usPetTab;					// 탭메뉴_펫
	public UILabel m_ulHeroTab;					// "STR_TITLE_23" 영웅 탭 라벨
	public UILabel m_ulPetTab;					// "STR_BOOK13" 펫 탭 라벨

	public UIDraggablePanel m_upPanelUnit;		// 유닛 목록 스크롤 판넬
	public CpUIList m_CpUIList_Unit;			// 유닛 리스트 UI
	public UILabel m_lbUnitSlotCnt;				// 유닛슬롯의 갯수를 표시하는 텍스트
	
	public UIDraggablePanel m_upPanelFriend;	// 친구 파티를 고르게 되면 쓰이는 스크롤 판넬
	public CpUIList m_CpUIList_Friend;			// 친구 리스트 UI
	
	public UIDraggablePanel m_udDefenseSkill;	// 수호의 제단 방어 시 쓰이는 스크롤 판넬
	public CpUIList m_CpUIList_Skill;			// 스킬 리스트 UI
	[HideInInspector]
	public CpUI_SkillSlot[] m_CpUI_SkillSlot = new CpUI_SkillSlot[10];	// 선택가능한 스킬 개체들

	/// <summary>
	/// These three day arrays are indexed 0 to 6 and compared against (int)Guild.m_eToday, so the
	/// UI order must match that enum's order.
	/// </summary>
	public UITexture[] m_utGuildRaidDay = new UITexture[7];		// 길드 레이드 요일 텍스쳐
	public UILabel[] m_ulGuildRaidDay = new UILabel[7];			// 길드 레이드 요일 텍스트
	public UISprite[] m_usGuildRaidLock = new UISprite[7];		// 참가하지 않는 요일에 쓰이는 자물쇠 텍스쳐
	public UISprite[] m_usBtnStart = new UISprite[2];
	
	public GameObject m_goDefenseDungeon;		// 수호의 제단 UI
	public UILabel m_ulBattleTip;				// "STR_DefenseTip" + 스테이지 번호, 전투 팁
	public UILabel m_ulUseSkill;				// "STR_DefenseDungeon_02" 선택한 스킬

	public GameObject m_goSlimeBtn;

	/// <summary>
	/// Singleton instance created by LoadRes; static methods and some instance code reach the
	/// widgets through it.
	/// </summary>
	static public CpUI_PartyEx m_This = null;

	/// <summary>
	/// Builds the screen once: instantiates the prefab, creates 20 unit rows, 10 friend rows, 5
	/// endless party panels and 10 skill rows, hooks the list callbacks, then attaches to the
	/// clipping root. It must run before any refresh; Show calls it when m_This is null.
	/// </summary>
	static public void LoadRes()
	{
		GameObject go = ResourceMgr.Instantiate("UI", "PartyEx" , eLoadType.AssetBundle);
		m_This = go.GetComponent<CpUI_PartyEx>();
		
		// If the prefab lacks this component the method returns at once, leaving m_This null and
		// no pools built.
		if( m_This == null )
		{
			CpDebug.Log("CpUI_Option is Nothing. Prefabs/UI/Party");
			return;
		}

		// 유닛 리스트 초기화
		// 선택 가능한 유닛 초기화
		GameObject goUnitSlot = ResourceMgr.Load("UI", "PartyEx_UnitSlot", eLoadType.AssetBundle) as GameObject;
		
		// The row name and CpCmd Value[0] are both set to the pool index, so click handlers can
		// tell which row was pressed and pass it to methods like Select_Unit.
		for(int i=0; i < 20; i++)
		{
			GameObject goUnit = GameObject.Instantiate(goUnitSlot) as GameObject;
			goUnit.transform.parent = m_This.m_CpUIList_Unit.transform;
			goUnit.name = i.ToString();
			
			m_This.m_aUnit[i] = goUnit.GetComponent<CpUI_UnitSlot>();
			m_This.m_aUnit[i].GetComponent<CpCmd>().Value[0] = i;
		}

		m_This.m_CpUIList_Unit.Init();
		// CpUIList calls this back with (list index, data index) whenever rows need refilling, for
		// example after UpdateListAll.
		m_This.m_CpUIList_Unit.onUpdateList = m_This.UpdateUI_Slot_Unit;
		// 현재 UI 리스트는 정렬을 하지 않습니다
		m_This.m_CpUIList_Unit.Reposition();

		// 파티 친구를 고르는 리스트 초기화
		// 선택 가능한 친구 초기화
		GameObject goFriend = ResourceMgr.Load( "UI", "PartyEx_FriendSlot", eLoadType.AssetBundle ) as GameObject;
		
		for(int i=0; i < 10; i++)
		{
			GameObject goUnit = GameObject.Instantiate(goFriend) as GameObject;
			goUnit.transform.parent = m_This.m_CpUIList_Friend.transform;
			goUnit.name = i.ToString();
			
			m_This.m_aFriendListItem[i] = goUnit.GetComponent<CpUI_PartyEx_Friend_Item>();
			// The select button carries the list row index, which SelectFriend receives as
			// nListIdx and converts to a data index itself.
			m_This.m_aFriendListItem[i].m_cmdSelectBtn.Value[0] = i;
		}
		
		m_This.m_CpUIList_Friend.Init();
		m_This.m_CpUIList_Friend.onUpdateList = m_This.UpdateUI_Slot_Friend;

		// 무한의 전당 파티 초기화
		GameObject goEndlessParty = ResourceMgr.Load( "UI", "PartyEx_EndlessParty", eLoadType.AssetBundle ) as GameObject;
		
		for(int i=0; i < 5; i++)
		{
			GameObject goParty = GameObject.Instantiate( goEndlessParty ) as GameObject;
			goParty.transform.parent = m_This.m_goEndlessDungeonPartyInfo.transform;
			m_This.m_aEDParty[i] = goParty.GetComponent<CpUI_Battle_ED_Party>();
			// Panels stack downward 110 units apart: i = 0 sits at y 183, i = 2 at y -37 and i = 4
			// at y -257.
			goParty.transform.localPosition = new Vector3( -185, 183 - (i * 110), -10 );
		}

		// 수호의 제단 스킬 초기화

		GameObject goDefenseSkill = ( ResourceMgr.Load( "UI", "PartyEx_SkillSlot", eLoadType.AssetBundle ) as GameObject );
		
		for(int i=0; i < 10; i++)
		{
			GameObject goUnit = GameObject.Instantiate( goDefenseSkill ) as GameObject;
			goUnit.transform.parent = m_This.m_CpUIList_Skill.transform;
			goUnit.name = i.ToString();
			
			m_This.m_CpUI_SkillSlot[i] = goUnit.GetComponent<CpUI_SkillSlot>();
		}
		
		m_This.m_CpUIList_Skill.Init();
		// Skill rows get no CpCmd index; the skill list is filled purely by position through
		// UpdateUI_Slot_Skill.
		m_This.m_CpUIList_Skill.onUpdateList = m_This.UpdateUI_Slot_Skill;

		// After reparenting, the local position and scale are reset so the screen sits at the
		// clipping root's origin at unit scale before AdjustUISize runs.
		go.transform.parent = UIMgr.UIClipping.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		UIMgr.AdjustUISize( go );
		Utility.SetTextWithFont( m_This.m_SelectLeader_KW, KW.Get("STR_MENU_LEADER"), true, true );
		Utility.SetTextWithFont( m_This.m_Auto_KW, KW.Get("STR_MENU_AUTO"), true, true );

		// The screen starts inactive, so the first Show sees activeSelf false and plays the
		// fade-in.
		go.SetActive(false);
	}
	/// <summary>
	/// 파티 UI를 지정한 상태로 표시하거나 숨긴다.
	/// </summary>
	static public CpUI_PartyEx Show( bool bShow, eState state = eState.CNT, bool bDestroyImmediately = false )
	{
		#region 숨김 처리

		// Hiding only deactivates the object and resets ListState; UIState and OldUIState keep
		// their last values, and the return value is null.
		if(bShow == false){
			if( m_This != null ){
				m_This.gameObject.SetActive(false);
				ListState = eListState.Hero;
			}

			return null;
		}

		#endregion

		// Loads lazily, so the first Show(true) also pays the cost of building all pools.
		if( m_This == null )
		{
			CpUI_PartyEx.LoadRes();
		}
		
		// Marks a hidden-to-visible transition. Calling Show(true) again while the screen is
		// visible changes the state without replaying the fade.
		bool bFirstShow = false;
	
		if ( m_This.gameObject.activeSelf == false){
			bFirstShow = true;
		}
		
		// The previous state is saved before being overwritten. For example, Show(true, EditParty)
		// called while in EnterTrialTower leaves OldUIState as EnterTrialTower, which
		// UpdateUI_Slot_Unit and TrialPartyCheck read.
		OldUIState = CpUI_PartyEx.UIState;
		UIState = state;

		// The object is activated before UpdateUI so that refreshes and tweens run on active
		// objects.
		m_This.gameObject.SetActive(true);
		m_This.UpdateUI();

		#region 처 음 보 일 때 ,

		// On first show, every panel found on the root and in its children starts at alpha 0 and
		// tweens to 1 over 0.3 seconds with ease-out.
		if( bFirstShow == true )
		{
			UIPanel[] up = m_This.gameObject.GetComponents<UIPanel>();
			foreach( UIPanel up_value in up )
			{
				up_value.alpha = 0;
				CpTweenCmd.Alpha( up_value.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once );
			}

			UIPanel[] childrenUp = m_This.gameObject.GetComponentsInChildren<UIPanel>();
			foreach( UIPanel childrenup in childrenUp )
			{
				childrenup.alpha = 0;
				CpTweenCmd.Alpha( childrenup.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once );
			}
		}

		#endregion

		return m_This;
	}

	/// <summary>
	/// Full refresh for the current UIState. It resets the slot commands and drag permissions,
	/// positions the message block and icon depth, clears the forbidden marks, then runs the
	/// sub-updaters in an order they rely on. Sort mode is set before sorting, cost labels are
	/// placed before button layout reads them, and menus are toggled before button layout checks
	/// which menu is active.
	/// </summary>
	public void UpdateUI()
	{
		// Runs on every refresh. Dragging is enabled only in EditParty, EditBattleArenaParty,
		// EnterBattleArena_Atk and EditGuildWarParty, and the start and finish handlers are
		// attached there.
		for(int i=0; i != 6; i++)
		{
			m_aSlot[i].GetComponent<CpCmd>().Value[0] = i;
			CpDrag drag = m_aSlot[i].GetComponent<CpDrag>();
	
			// 편성이 가능한 상태에서만 드래그를 허용
			if( UIState != eState.EditParty && UIState != eState.EditBattleArenaParty && UIState != eState.EnterBattleArena_Atk && UIState != eState.EditGuildWarParty )
			{
				drag.enabled = false;
			}
			else
			{
				drag.enabled = true;
				drag.onDragFinished = this.onPartyMemberDragFinished;
				drag.onDragStart = this.onPartyMemberDragStart;
			}
		}

		// Snaps the unit scroll panel back to local y 0, keeping x and z, so each refresh shows
		// the list from its top edge.
		m_upPanelUnit.gameObject.transform.localPosition = new Vector3(m_upPanelUnit.gameObject.transform.localPosition.x,0,m_upPanelUnit.gameObject.transform.localPosition.z);

		switch( UIState )
		{
		// Slot icons move to z -30 while the message block is up; the default branch returns them
		// and the friend list to z 0.
		case eState.SelectLeader:
			// 리더 설정 중일 때는, MsgBlock을 활성화.
			m_MsgBlock.gameObject.SetActive(true);
			for(int i=0; i != 6; i++){
				Vector3 pos = m_aSlot[i].m_UnitIcon.transform.localPosition;
				pos.z = -30;
				m_aSlot[i].m_UnitIcon.transform.localPosition = pos;
			}
			break;
		// Same as leader selection, but the friend list is also pulled to z -30 so it sits with
		// the slot icons during friend picking.
		case eState.SelectingFriend:
			m_MsgBlock.gameObject.SetActive(true);
			for(int i=0; i != 6; i++){
				Vector3 pos = m_aSlot[i].m_UnitIcon.transform.localPosition;
				pos.z = -30;
				m_aSlot[i].m_UnitIcon.transform.localPosition = pos;
			}

			Vector3 pos2 = m_CpUIList_Friend.transform.localPosition;
			pos2.z = -30;
			m_CpUIList_Friend.transform.localPosition = pos2;
			break;
		default:
			// 리더 설정 중이 아닐 때는, MsgBlock을 비 활성화.
			m_MsgBlock.gameObject.SetActive(false);
			for(int i=0; i != 6; i++){
				Vector3 pos = m_aSlot[i].m_UnitIcon.transform.localPosition;
				pos.z = 0;
				m_aSlot[i].m_UnitIcon.transform.localPosition = pos;
			}

			Vector3 pos3 = m_CpUIList_Friend.transform.localPosition;
			pos3.z = 0;
			m_CpUIList_Friend.transform.localPosition = pos3;

			break;
		}

		// Clears all five forbidden marks up front; TrialPartyCheck, reached through
		// UpdateUI_State, turns on the ones that apply.
		for(int i=0; i != 5; i++)
		{
			m_aSlotForbid[i].gameObject.SetActive(false);
		}

		// UpdateUI_PartyInfo runs first and writes m_ulPower before UpdateUI_State can reuse
		// m_fPower for the endless group totals.
		UpdateUI_PartyInfo();
		UpdateUI_Sort();
		UpdateUI_Layout();
		UpdateUI_CostIcon();
		UpdateUI_State();
		UpdateUI_KW();
		UpdateUI_Tutorial();
		UpdateUI_BtnPos();
	}

	/// <summary>
	/// Dispatches to the per-state updaters. Management and edit states refresh the sorted unit
	/// list, sell and extract also recompute their totals, friend-select states refresh the friend
	/// list, and battle-entry states run UpdateUI_EnterBattle. EndlessTutorial and CNT do nothing
	/// here.
	/// </summary>
	public void UpdateUI_State()
	{
		// 상태별 세부 UI 갱신
		switch (UIState)
		{
		case eState.HeroManagement:
		case eState.EditParty:
		case eState.SelectLeader:
			UpdateUI_HeroManagement_EditParty();
			break;
		
		case eState.EditBattleArenaParty:
		case eState.EditGuildWarParty:
			UpdateUI_HeroManagement_EditParty();
			break;

		case eState.SellHero:
			UpdateUI_HeroManagement_EditParty();
			UpdateUI_SellHero();
			break;

		case eState.ExtractHero:
			UpdateUI_HeroManagement_EditParty();
			UpdateUI_ExtractHero();
			break;

		case eState.SelectFriend:
		case eState.EnterWanted:
		case eState.EnterLabyrinth:
			UpdateUI_SelectFriend();
			break;

		case eState.EnterRaid:
		case eState.EnterTrialTower:
		case eState.EnterEndlessDungeon:

		case eState.EnterBattleArena_Atk:
		case eState.EnterHallOfHeroes:
		case eState.EnterGuildRaid:

		case eState.EnterDefenseDungeon:

		case eState.EnterRealTimeRaid:
			UpdateUI_EnterBattle();
			break;
		}
	}

	/// <summary>
	/// Forces a fixed sort while certain tutorials run, so the list order the tutorial expects
	/// matches. The first matching tutorial wins; with none running, InvenSort keeps whatever order
	/// the user chose.
	/// </summary>
	public void UpdateUI_Sort()
	{
		// 튜토리얼 진행 중에는 정렬 방식을 고정한다.
		if (Tutorial.IsTutorialIng(eTutorial_0.Skill_Upgrade_0) ||
		    Tutorial.IsTutorialIng(eTutorial_0.Skill_Upgrade_1) ||
		    Tutorial.IsTutorialIng(eTutorial_0.Skill_Upgrade_2)) {
			// The skill upgrade tutorials sort by attack from high to low. Atk is not one of the
			// three sort buttons, so UpdateUI_HeroManagement_EditParty then lights none of them.
			InvenSort.m_Sort_Unit = eSortUnit.Atk;
			InvenSort.m_Sort_Unit_HighLow = eHighLow.High;
		}
		
		else if (Tutorial.IsTutorialIng(eTutorial_0.Equip_Item_0)) {
			InvenSort.m_Sort_Unit = eSortUnit.Date;
			InvenSort.m_Sort_Unit_HighLow = eHighLow.Low;
		}
		
		else if (Tutorial.IsTutorialIng(eTutorial_0.Upgrade_Unit_0)) {
			InvenSort.m_Sort_Unit = eSortUnit.Grade;
			InvenSort.m_Sort_Unit_HighLow = eHighLow.High;
		}

		else if(UIState == eState.ExtractHero)
		{
			// The extract tutorials only force the date order while the screen is in ExtractHero;
			// in other states these tutorials do not affect sorting.
			if (Tutorial.IsTutorialIng(eTutorial_0.Extract_Essence_0) ||
			    Tutorial.IsTutorialIng(eTutorial_0.Extract_Essence_1) ||
			    Tutorial.IsTutorialIng(eTutorial_0.Extract_Essence_2)) 
			{
				InvenSort.m_Sort_Unit = eSortUnit.Date;
				InvenSort.m_Sort_Unit_HighLow = eHighLow.High;
			}
		}
	}

	/// <summary>
	/// Finds the entry cost for the current mode, from a fixed stage table row for arena, guild
	/// war, raid and endless, from the current stage index for the hall of heroes, or from the
	/// current Stage otherwise. It then sets the cost icons, the three cost labels and the start
	/// label x offset.
	/// </summary>
	public void UpdateUI_CostIcon()
	{
		//무한의전당, 결투장, 스테이지 내부, 영웅전시장구분이 필요합니다. 
		int costType = -1; 
		int nCostSP = -1;
		CStageData Data_Stage = null;

		// The -1 defaults remain when no data is found, for example when Stage.m_Stage is null in
		// the default case, and they lead to the hidden-cost branch.
		switch (UIState) 
		{
		case eState.EditGuildWarParty:
			Data_Stage = StageTbl.GetData("GuildWar0");
			break;
		case eState.EditBattleArenaParty:
		case eState.EnterBattleArena_Atk:
			Data_Stage = StageTbl.GetData("StageBa00");
			break;
		case eState.EnterRaid:
			Data_Stage = StageTbl.GetData("StageRai0");
			break;
		case eState.EnterEndlessDungeon:
			Data_Stage = EndlessDungeonTbl.GetData("Edg000000");
			break;
		case eState.EnterHallOfHeroes:
			Data_Stage = StageTbl.GetData((ushort)Party.m_nCurrentStageIndex);
			break;
		default:
			if(Stage.m_Stage != null) 
			{
				costType = Stage.m_Stage.tbl.nCostType;
				nCostSP = Stage.m_Stage.tbl.nCostSP;
			}
			break;
		}

		// Table data, when found, overrides anything taken from the current stage.
		if (Data_Stage != null) 
		{
			costType = Data_Stage.nCostType;
			nCostSP = Data_Stage.nCostSP;
		}

		// 비용이 없으면 비용 표시를 숨긴다
		if( nCostSP == 0 )
		{
			// A zero cost forces type 2, which no case handles, so a free stage hides its icons
			// and shows empty labels, the same as a missing stage.
			costType = 2;
		}

		// Example: cost type 0 with nCostSP 5 shows the SP sprite, sets each cost label to "-5"
		// and moves the start labels to x -31.54.
		switch (costType)
		{
		case 0: //SP
			m_usCostType[0].spriteName = "Img_SP";
			m_usCostType[0].gameObject.SetActive(true);
			
			m_usCostType[1].spriteName = "Img_SP";
			m_usCostType[1].gameObject.SetActive(true);

			Utility.SetTextWithFont( m_lbEnterBattleCost, "-" + nCostSP.ToString(), true, true );
			Utility.SetTextWithFont( m_lbEnterStageCost, "-" + nCostSP.ToString(), true, true  );
			Utility.SetTextWithFont( m_lbEnterEndlessDungeonCost, "-" + nCostSP.ToString(), true, true );

			m_ulBattleStart[0].gameObject.transform.localPosition = new Vector3(-31.54012f, 0f, 0f);
			m_ulBattleStart[1].gameObject.transform.localPosition = new Vector3(-31.54012f, 0f, 0f);

			break;

		// AP costs use the AP sprite and a wider start-label shift to x -86.4; the cost text
		// format is the same as for SP.
		case 1: //AP
			m_usCostType[0].spriteName = "Img_AP";
			m_usCostType[0].gameObject.SetActive(true);
			
			m_usCostType[1].spriteName = "Img_AP";
			m_usCostType[1].gameObject.SetActive(true);

			Utility.SetTextWithFont( m_lbEnterBattleCost, "-" + nCostSP.ToString(), true, true );
			Utility.SetTextWithFont( m_lbEnterStageCost, "-" + nCostSP.ToString(), true, true  );
			Utility.SetTextWithFont( m_lbEnterEndlessDungeonCost, "-" + nCostSP.ToString(), true, true );

			m_ulBattleStart[0].gameObject.transform.localPosition = new Vector3(-86.4f, 0f, 0f);
			m_ulBattleStart[1].gameObject.transform.localPosition = new Vector3(-86.4f, 0f, 0f);
			break;
		// Handles type 2 and any other value, including -1: icons hidden, labels emptied, start
		// labels centred at x -57.
		default:
			m_usCostType[0].gameObject.SetActive(false);
			m_usCostType[1].gameObject.SetActive(false);

			Utility.SetTextWithFont( m_lbEnterBattleCost, string.Empty , true, true );
			Utility.SetTextWithFont( m_lbEnterStageCost, string.Empty , true, true  );
			Utility.SetTextWithFont( m_lbEnterEndlessDungeonCost, string.Empty , true, true );

			m_ulBattleStart[0].gameObject.transform.localPosition = new Vector3(-57f, 0f, 0f);
			m_ulBattleStart[1].gameObject.transform.localPosition = new Vector3(-57f, 0f, 0f);

			break;
		}
	}

	/// <summary>
	/// Reapplies every localized label on each refresh, then applies overrides. Pet mode renames
	/// the sell and extract menus, some states replace the leader explanation or the hero title,
	/// and the party label is rescaled at the end.
	/// </summary>
	public void UpdateUI_KW()
	{
		Utility.SetTextWithFont( m_ulParty,KW.Get("STR_MSG_UNITINVEN_00") ,true, true);
		Utility.SetTextWithFont( m_ulBackLayer, KW.Get("STR_MSG_UNITINVEN_01") ,true, true );
		Utility.SetTextWithFont( m_ulFrontLayer, KW.Get("STR_MSG_UNITINVEN_02") ,true, true );

		Utility.SetTextWithFont( m_aSelectIndexLabel[0],KW.Get("STR_MSG_UNITINVEN_03"), true, true );
		Utility.SetTextWithFont( m_aSelectIndexLabel[1],KW.Get("STR_MSG_UNITINVEN_04"), true, true );
		Utility.SetTextWithFont( m_aSelectIndexLabel[2],KW.Get("STR_MSG_UNITINVEN_05"), true, true );
		Utility.SetTextWithFont( m_aSelectIndexLabel[3],KW.Get("STR_MSG_UNITINVEN_06"), true, true );
		Utility.SetTextWithFont( m_aSelectIndexLabel[4],KW.Get("STR_MSG_UNITINVEN_07"), true, true );
		
		Utility.SetTextWithFont( m_ulHero, KW.Get("STR_MSG_UNITINVEN_08"), true, true );

		Utility.SetTextWithFont( m_aSortText[0], KW.Get("STR_MSG_UNITINVEN_09"), true, true );
		Utility.SetTextWithFont( m_aSortText[1], KW.Get("STR_MSG_UNITINVEN_10"), true, true );
		Utility.SetTextWithFont( m_aSortText[2], KW.Get("STR_MSG_UNITINVEN_11"), true, true );

		Utility.SetTextWithFont( m_ulHeroSell, KW.Get("STR_MSG_UNITINVEN_12"), true, true	 );
		Utility.SetTextWithFont( m_ulPartyEditCancel,KW.Get("STR_MSG_UNITINVEN_13") ,true, true  );
		Utility.SetTextWithFont( m_ulPartyEditApply, KW.Get("STR_MSG_UNITINVEN_14"), true, true );
		Utility.SetTextWithFont( m_ulSellComplete, KW.Get("STR_MSG_UNITINVEN_15"), true, true );
		Utility.SetTextWithFont( m_ulSellCancel, KW.Get("STR_MSG_UNITINVEN_16"), true, true );

		Utility.SetTextWithFont( m_EditParty_KW, KW.Get("STR_MENU_PARTYORGANIZE"), true, true );
		Utility.SetTextWithFont( m_ulPartyEdit[1], KW.Get("STR_MENU_PARTYORGANIZE"), true, true );
		Utility.SetTextWithFont( m_ulPartyEdit[2], KW.Get("STR_MENU_PARTYORGANIZE"), true, true );
		Utility.SetTextWithFont( m_ulEditingParty, KW.Get("STR__INVEN02"), true, true );
		Utility.SetTextWithFont( m_ulHeroSelling, KW.Get("STR__INVEN00"), true, true );
		
		Utility.SetTextWithFont( m_ulSellPiece, KW.Get("STR_MSG_INVEN_00"), true, true );
		Utility.SetTextWithFont( m_ulSellPrice, KW.Get("STR_MSG_INVEN_01"), true, true );

		Utility.SetTextWithFont( m_ulBattleStart[0] , KW.Get("STR_ED_BATTLESTART"), true, true );
		Utility.SetTextWithFont( m_ulBattleStart[1] , KW.Get("STR_ED_BATTLESTART"), true, true );

		Utility.SetTextWithFont( m_ulExtract_Menu, KW.Get("STR_EXTRACTION_00"), true, true );
		Utility.SetTextWithFont( m_ulExtract_OK, KW.Get("STR_EXTRACTION_01"), true, true );
		Utility.SetTextWithFont( m_ulExtract_Cancle, KW.Get("STR_EXTRACTION_02"), true, true );
		Utility.SetTextWithFont( m_ulExtract_Doing, KW.Get("STR__INVEN01"), true, true );
		Utility.SetTextWithFont( m_ulExtract_Select, KW.Get("STR_CHOICENUMBER"), true, true );
		Utility.SetTextWithFont( m_ulExtract_Point, KW.Get("STR_EXTRACTION_04"), true, true );

		Utility.SetTextWithFont( m_SelectLeader_KW, KW.Get("STR_MENU_LEADER"), true, true );
		Utility.SetTextWithFont( m_Auto_KW, KW.Get("STR_MENU_AUTO"), true, true );
		
		Utility.SetTextWithFont( m_uISelectFriendExplain_KW, KW.Get("HT_FRIEND_7_26"), true, true );
		Utility.SetTextWithFont( m_ulBtnFriendPartyAoto, KW.Get("STR_MENU_AUTO"), true, true );
		Utility.SetTextWithFont( m_ulBtnBattlePartyAoto, KW.Get("STR_MENU_AUTO"), true, true );

		// m_This is the same object as this once LoadRes has run, so it sets this instance's
		// clear-title label.
		Utility.SetTextWithFont( m_This.m_ulClearTitle,KW.Get("STR_Area_Clear00"), true, true);

		Utility.SetTextWithFont( m_ulHeroTab, KW.Get("STR_TITLE_23"), true, true );
		Utility.SetTextWithFont( m_ulPetTab, KW.Get("STR_BOOK13"), true, true );

		// These must come after the base assignments above, or the hero texts would overwrite the
		// pet texts.
		if(ListState == eListState.Pet)
		{
			Utility.SetTextWithFont( m_ulHeroSell, KW.Get("STR_PET20"), true, true );
			Utility.SetTextWithFont( m_ulExtract_Menu, KW.Get("STR_PET21"), true, true );
		}

		// Only these states touch m_SelectLeaderExplain_KW or replace the hero title; other states
		// keep the text set above or from earlier refreshes.
		switch(UIState)
		{
		case eState.SelectLeader:
			Utility.SetTextWithFont( m_SelectLeaderExplain_KW, KW.Get("STR_MSG_PARTY_00"), true, true);
			break;
		case eState.SelectingFriend:
			Utility.SetTextWithFont( m_SelectLeaderExplain_KW, KW.Get("STR_MSG_PARTYFRIEND_01"), true, true);
			break;
		case eState.SelectFriend:
		case eState.EnterWanted:
		case eState.EnterTrialTower:
		case eState.EnterLabyrinth:
		case eState.EnterGuildRaid:
		case eState.EnterDefenseDungeon:
			Utility.SetTextWithFont( m_ulHero, KW.Get("STR_TITLE_27"), true, true);
			break;
		}

		// The label is given a fixed scale of 38 and then fitted to a maximum width of 250.
		m_ulParty.gameObject.transform.localScale = new Vector3(38f, 38f, 1f);
		CpLabel.ResizeLabel_X(m_ulParty, 250f);
	}

	/// <summary>
	/// Fills the six party slots from Party.m_TempParty.CurParty and sums the party power. Own
	/// units add CUnit.Calc_Power, friend placeholders add m_fCurSelectFriendPower, and empty slots
	/// add nothing. It then shows the total and highlights the selected party index button.
	/// </summary>
	public void UpdateUI_PartyInfo()
	{
		// The reset happens before the range check, so an out-of-range party index leaves m_fPower
		// at 0 but m_ulPower showing its old text.
		m_fPower = 0;

		// Party.m_eParty must map to 0..5; anything else skips all slot and button updates.
		int iCurPartyIndex = (int)Party.m_eParty;

		if(iCurPartyIndex < 0 || iCurPartyIndex >= 6)
		{
			return;
		}

		// Each slot takes one of three paths: own unit (icon, power, leader mark), friend marker
		// with no own unit (friend icon or blank, plus friend power), or empty (all parts hidden).
		for(int i = 0; i < 6; i++)
		{
			if(Party.m_TempParty.CurParty[i].unit == null)
			{
				if(Party.m_TempParty.CurParty[i].bFriend == true)
				{			
					// With a valid friend unit, the icon draws User.PartyFriendUnit with the
					// friend mark on and the leader mark off; an invalid friend hides the icon but
					// still counts the friend power.
					if(User.PartyFriendUnit.IsValid() == true)
					{
						m_aSlot[i].m_UnitIcon.m_Lv.gameObject.SetActive(true);
						m_aSlot[i].m_UnitIcon.m_Attribute.gameObject.SetActive(true);
						m_aSlot[i].m_UnitIcon.m_Icon.gameObject.SetActive(true);
						m_aSlot[i].m_FriendMark.gameObject.SetActive(true);
						m_aSlot[i].m_UnitIcon.m_Type.gameObject.SetActive(true);
						m_aSlot[i].m_UnitIcon.m_Grade.gameObject.SetActive(true);
						m_aSlot[i].m_UnitIcon.m_usTrans.gameObject.SetActive(true);
						m_aSlot[i].m_UnitIcon.m_ulEnchant.gameObject.SetActive(true);

						m_aSlot[i].m_FriendBg.gameObject.SetActive(false);
						m_aSlot[i].m_UnitIcon.UpdateUI(User.PartyFriendUnit, true, true, true );					
						m_aSlot[i].m_LeaderMark.gameObject.SetActive(false);
						
						// Example: own units worth 1000 and 800, plus a friend slot with
						// m_fCurSelectFriendPower 900, give a displayed power of 2700.
						m_fPower += m_fCurSelectFriendPower;
					}
					else
					{
						m_aSlot[i].m_UnitIcon.m_Lv.gameObject.SetActive(false);
						m_aSlot[i].m_UnitIcon.m_Attribute.gameObject.SetActive(false);
						m_aSlot[i].m_UnitIcon.m_Icon.gameObject.SetActive(false);
						m_aSlot[i].m_UnitIcon.m_Type.gameObject.SetActive(false);
						m_aSlot[i].m_UnitIcon.m_Grade.gameObject.SetActive(false);
						m_aSlot[i].m_UnitIcon.m_usTrans.gameObject.SetActive(false);
						m_aSlot[i].m_UnitIcon.m_ulEnchant.gameObject.SetActive(false);
						m_aSlot[i].m_LeaderMark.gameObject.SetActive(false);

						m_aSlot[i].m_FriendMark.gameObject.SetActive(false);
						m_aSlot[i].m_FriendBg.gameObject.SetActive(false);
						
						m_fPower += m_fCurSelectFriendPower;
					}
				}
				else
				{
					m_aSlot[i].m_UnitIcon.m_Lv.gameObject.SetActive(false);
					m_aSlot[i].m_UnitIcon.m_Attribute.gameObject.SetActive(false);
					m_aSlot[i].m_UnitIcon.m_Icon.gameObject.SetActive(false);
					m_aSlot[i].m_UnitIcon.m_Type.gameObject.SetActive(false);
					m_aSlot[i].m_UnitIcon.m_Grade.gameObject.SetActive(false);
					m_aSlot[i].m_UnitIcon.m_usTrans.gameObject.SetActive(false);
					m_aSlot[i].m_UnitIcon.m_ulEnchant.gameObject.SetActive(false);
					m_aSlot[i].m_LeaderMark.gameObject.SetActive(false);

					m_aSlot[i].m_FriendMark.gameObject.SetActive(false);
					m_aSlot[i].m_FriendBg.gameObject.SetActive(false);
				}
			}
			else
			{
				m_aSlot[i].gameObject.SetActive(true);
				m_aSlot[i].m_UnitIcon.m_Lv.gameObject.SetActive(true);
				m_aSlot[i].m_UnitIcon.m_Attribute.gameObject.SetActive(true);
				m_aSlot[i].m_UnitIcon.m_Icon.gameObject.SetActive(true);
				m_aSlot[i].m_UnitIcon.m_Type.gameObject.SetActive(true);
				m_aSlot[i].m_UnitIcon.m_Grade.gameObject.SetActive(true);
				m_aSlot[i].m_UnitIcon.m_usTrans.gameObject.SetActive(true);
				m_aSlot[i].m_UnitIcon.m_ulEnchant.gameObject.SetActive(true);
								
				m_aSlot[i].m_FriendMark.gameObject.SetActive(false);
				m_aSlot[i].m_FriendBg.gameObject.SetActive(false);
				m_aSlot[i].m_UnitIcon.UpdateUI(Party.m_TempParty.CurParty[i].unit, true, true, true );

				// Only this branch activates the slot object itself; the friend and empty branches
				// leave its active state as it was.
				m_fPower += CUnit.Calc_Power(Party.m_TempParty.CurParty[i].unit);

				if(Party.m_TempParty.CurParty[i].bLeader == true)
				{
					m_aSlot[i].m_LeaderMark.gameObject.SetActive(true);
				}
				else
				{
					m_aSlot[i].m_LeaderMark.gameObject.SetActive(false);
				}
			}
		}

		// The [ffba00] prefix is an NGUI colour tag that tints the power number orange.
		Utility.SetTextWithFont( m_ulPower, "[ffba00]" + m_fPower.ToString(), true, true);
		
		// Compares each of the five buttons with m_byCurPartyIdx; the match gets the enabled
		// sprite and the orange label, the others the grey pair.
		for(int i=0 ; i < 5 ; i++) 
		{
			if(Party.m_TempParty.m_byCurPartyIdx == i) 
			{
				m_aSelectIndex[i].spriteName = "ChkBtn_RN_01_Enable";
				m_aSelectIndexLabel[i].color = new Color( 1f, 0.72f, 0f );
			}
			else 
			{
				m_aSelectIndex[i].spriteName = "ChkBtn_RN_01_Disable";
				m_aSelectIndexLabel[i].color = new Color( 0.45f, 0.48f, 0.52f );
			}
		}			
	}

	/// <summary>
	/// Switches the menu groups, lists and backgrounds for each state. Each case sets the menus
	/// explicitly, but some cases leave m_ulParty untouched, keeping its previous state. Unlisted
	/// states such as EndlessTutorial and CNT change nothing.
	/// </summary>
	public void UpdateUI_Layout()
	{
		switch (UIState)
		{
		case eState.HeroManagement:
			this.m_goMenu_Base.gameObject.SetActive(true);
			this.m_goMenu_HeroManagement.SetActive(true);
			this.m_goMenu_EditParty.SetActive(false);
			this.m_goMenu_SellHero.SetActive(false);
			this.m_goMenu_ExtractHero.SetActive(false);
			this.m_goMenu_SelectFriend.SetActive(false);
			this.m_goMenu_EnterBattle.SetActive(false);

			this.m_upPanelUnit.gameObject.SetActive(true);
			this.m_upPanelFriend.gameObject.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);
			this.m_usSelectPartyBG.gameObject.SetActive(false);
			this.m_usSelectHeroBG.gameObject.SetActive(false);
			this.m_usHeroBG.gameObject.SetActive(true);
			this.m_ulHero.gameObject.SetActive(false);
			this.m_ulParty.gameObject.SetActive(true);
			this.m_goHeroTab.SetActive(true);
			this.m_goGuildRaidBtn.SetActive(false);

			// The slime button appears in hero management only while the hero list is shown; the
			// pet tab hides it.
			if (ListState == eListState.Pet)
			{
				this.m_goSlimeBtn.SetActive(false);
			}
			else
			{
				this.m_goSlimeBtn.SetActive(true);
			}

			break;

		case eState.SellHero:
			this.m_goMenu_Base.gameObject.SetActive(true);
			this.m_goMenu_HeroManagement.SetActive(false);
			this.m_goMenu_EditParty.SetActive(false);
			this.m_goMenu_SellHero.SetActive(true);
			this.m_goMenu_ExtractHero.SetActive(false);
			this.m_goMenu_SelectFriend.SetActive(false);
			this.m_goMenu_EnterBattle.SetActive(false);

			this.m_upPanelUnit.gameObject.SetActive(true);
			this.m_upPanelFriend.gameObject.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);
			this.m_usSelectPartyBG.gameObject.SetActive(false);
			this.m_usSelectHeroBG.gameObject.SetActive(true);
			this.m_usHeroBG.gameObject.SetActive(true);
			this.m_ulHero.gameObject.SetActive(false);
			this.m_goHeroTab.SetActive(false);
			this.m_goGuildRaidBtn.SetActive(false);
			// The first call, with zero duration and target 0, resets the alarm label's alpha; the
			// second starts a 1.5 second ping-pong pulse toward alpha 1 so the hint blinks.
			CpTweenCmd.Alpha( this.m_lbMenu_SellHero_Alarm.gameObject, 0.0f, 0.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once );
			CpTweenCmd.Alpha( this.m_lbMenu_SellHero_Alarm.gameObject, 1.5f, 1.0f, 0.0f, UITweener.Method.EaseInOut, UITweener.Style.PingPong );

			break;

		case eState.ExtractHero:
			this.m_goMenu_Base.gameObject.SetActive(true);
			this.m_goMenu_HeroManagement.SetActive(false);
			this.m_goMenu_EditParty.SetActive(false);
			this.m_goMenu_SellHero.SetActive(false);
			this.m_goMenu_ExtractHero.SetActive(true);
			this.m_goMenu_SelectFriend.SetActive(false);
			this.m_goMenu_EnterBattle.SetActive(false);
			this.m_upPanelUnit.gameObject.SetActive(true);
			this.m_upPanelFriend.gameObject.SetActive(false);
			this.m_ulHero.gameObject.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);
			this.m_usSelectPartyBG.gameObject.SetActive(false);
			this.m_usSelectHeroBG.gameObject.SetActive(true);
			this.m_usHeroBG.gameObject.SetActive(true);
			this.m_goHeroTab.SetActive(false);
			this.m_goGuildRaidBtn.SetActive(false);
			CpTweenCmd.Alpha( this.m_lbMenu_ExtractHero_Alarm.gameObject, 0.0f, 0.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once );
			CpTweenCmd.Alpha( this.m_lbMenu_ExtractHero_Alarm.gameObject, 1.5f, 1.0f, 0.0f, UITweener.Method.EaseInOut, UITweener.Style.PingPong );
			
			break;

		case eState.EditBattleArenaParty:
		case eState.EditGuildWarParty:
			this.m_goMenu_Base.gameObject.SetActive(true);
			this.m_goMenu_HeroManagement.SetActive(false);
			this.m_goMenu_EditParty.SetActive(true);
			this.m_goMenu_SellHero.SetActive(false);
			this.m_goMenu_ExtractHero.SetActive(false);
			this.m_goMenu_SelectFriend.SetActive(false);
			this.m_goMenu_EnterBattle.SetActive(false);

			this.m_upPanelUnit.gameObject.SetActive(true);
			this.m_upPanelFriend.gameObject.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);
			this.m_usSelectPartyBG.gameObject.SetActive(true);
			this.m_usSelectHeroBG.gameObject.SetActive(false);
			this.m_usHeroBG.gameObject.SetActive(true);
			this.m_ulHero.gameObject.SetActive(false);
			this.m_ulParty.gameObject.SetActive(false);
			this.m_goHeroTab.SetActive(true);
			this.m_goGuildRaidBtn.SetActive(false);
			CpTweenCmd.Alpha( this.m_lbMenu_EditParty_Alarm.gameObject, 0.0f, 0.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once );
			CpTweenCmd.Alpha( this.m_lbMenu_EditParty_Alarm.gameObject, 1.5f, 1.0f, 0.0f, UITweener.Method.EaseInOut, UITweener.Style.PingPong );
			break;

		case eState.EditParty:
			this.m_goMenu_Base.gameObject.SetActive(true);
			this.m_goMenu_HeroManagement.SetActive(false);
			this.m_goMenu_EditParty.SetActive(true);
			this.m_goMenu_SellHero.SetActive(false);
			this.m_goMenu_ExtractHero.SetActive(false);
			this.m_goMenu_SelectFriend.SetActive(false);
			this.m_goMenu_EnterBattle.SetActive(false);
			this.m_upPanelUnit.gameObject.SetActive(true);
			this.m_upPanelFriend.gameObject.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);
			this.m_usSelectPartyBG.gameObject.SetActive(true);
			this.m_usSelectHeroBG.gameObject.SetActive(false);
			this.m_usHeroBG.gameObject.SetActive(true);
			this.m_ulHero.gameObject.SetActive(false);
			this.m_ulParty.gameObject.SetActive(false);
			this.m_goHeroTab.SetActive(true);
			this.m_goGuildRaidBtn.SetActive(false);
			CpTweenCmd.Alpha( this.m_lbMenu_EditParty_Alarm.gameObject, 0.0f, 0.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once );
			CpTweenCmd.Alpha( this.m_lbMenu_EditParty_Alarm.gameObject, 1.5f, 1.0f, 0.0f, UITweener.Method.EaseInOut, UITweener.Style.PingPong );
			break;

		case eState.SelectLeader:
			this.m_goMenu_Base.gameObject.SetActive(true);
			this.m_goMenu_HeroManagement.SetActive(false);
			this.m_goMenu_EditParty.SetActive(true);
			this.m_goMenu_SellHero.SetActive(false);
			this.m_goMenu_ExtractHero.SetActive(false);
			this.m_goMenu_SelectFriend.SetActive(false);
			this.m_goMenu_EnterBattle.SetActive(false);
			this.m_upPanelUnit.gameObject.SetActive(true);
			this.m_upPanelFriend.gameObject.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);
			this.m_usSelectPartyBG.gameObject.SetActive(false);
			this.m_usSelectHeroBG.gameObject.SetActive(false);
			this.m_usHeroBG.gameObject.SetActive(true);
			this.m_ulHero.gameObject.SetActive(false);
			this.m_goHeroTab.SetActive(true);
			this.m_goGuildRaidBtn.SetActive(false);
			break;

		case eState.SelectFriend:
		case eState.EnterWanted:
		case eState.EnterLabyrinth:
			this.m_goMenu_Base.gameObject.SetActive(false);
			this.m_goMenu_HeroManagement.SetActive(false);
			this.m_goMenu_EditParty.SetActive(false);
			this.m_goMenu_SellHero.SetActive(false);
			this.m_goMenu_ExtractHero.SetActive(false);
			this.m_goMenu_SelectFriend.SetActive(true);
			this.m_goMenu_EnterBattle.SetActive(false);

			this.m_upPanelUnit.gameObject.SetActive(false);
			this.m_upPanelFriend.gameObject.SetActive(true);
			this.m_udDefenseSkill.gameObject.SetActive(false);
			this.m_usSelectPartyBG.gameObject.SetActive(false);
			this.m_usSelectHeroBG.gameObject.SetActive(false);
			this.m_usHeroBG.gameObject.SetActive(true);
			this.m_ulHero.gameObject.SetActive(false);
			this.m_ulParty.gameObject.SetActive(true);
			this.m_goHeroTab.SetActive(false);
			this.m_goGuildRaidBtn.SetActive(false);
			// In friend-select states the stage clear condition is shown under the friend list;
			// UpdateUI_ClearProc reads Stage.m_Stage.tbl, so a current stage is needed here.
			this.UpdateUI_ClearProc();
			break;

		case eState.EnterRaid:
		case eState.EnterTrialTower:
		case eState.EnterEndlessDungeon:

		case eState.EnterBattleArena_Atk:
		case eState.EnterHallOfHeroes:
		case eState.EnterDefenseDungeon:
		case eState.EnterRealTimeRaid:
			// These battle-entry states turn the defense skill panel on here;
			// UpdateUI_EnterBattle, run later in UpdateUI, turns it back off for every one except
			// EnterDefenseDungeon.
			this.m_goMenu_Base.gameObject.SetActive(false);
			this.m_goMenu_HeroManagement.SetActive(false);
			this.m_goMenu_EditParty.SetActive(false);
			this.m_goMenu_SellHero.SetActive(false);
			this.m_goMenu_ExtractHero.SetActive(false);
			this.m_goMenu_SelectFriend.SetActive(false);
			this.m_goMenu_EnterBattle.SetActive(true);

			this.m_upPanelUnit.gameObject.SetActive(false);
			this.m_upPanelFriend.gameObject.SetActive(false);
			this.m_usSelectPartyBG.gameObject.SetActive(false);
			this.m_usSelectHeroBG.gameObject.SetActive(false);
			this.m_usHeroBG.gameObject.SetActive(false);
			this.m_ulHero.gameObject.SetActive(false);
			this.m_ulParty.gameObject.SetActive(true);
			this.m_udDefenseSkill.gameObject.SetActive(true);

			this.m_goHeroTab.SetActive(false);
			this.m_goGuildRaidBtn.SetActive(false);
			break;
		// Guild raid matches the other entry states except that it keeps the skill panel off and
		// shows the guild raid day strip button.
		case eState.EnterGuildRaid:
			this.m_goMenu_Base.gameObject.SetActive(false);
			this.m_goMenu_HeroManagement.SetActive(false);
			this.m_goMenu_EditParty.SetActive(false);
			this.m_goMenu_SellHero.SetActive(false);
			this.m_goMenu_ExtractHero.SetActive(false);
			this.m_goMenu_SelectFriend.SetActive(false);
			this.m_goMenu_EnterBattle.SetActive(true);

			this.m_upPanelUnit.gameObject.SetActive(false);
			this.m_upPanelFriend.gameObject.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);
			this.m_usSelectPartyBG.gameObject.SetActive(false);
			this.m_usSelectHeroBG.gameObject.SetActive(false);
			this.m_usHeroBG.gameObject.SetActive(false);
			this.m_ulHero.gameObject.SetActive(false);
			this.m_ulParty.gameObject.SetActive(true);

			this.m_goHeroTab.SetActive(false);
			this.m_goGuildRaidBtn.SetActive(true);
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Sorts the unit inventory with InvenSort, reflects the sort mode on the three sort buttons,
	/// sets the hero or pet tab look and the count label, and reloads the unit list from the top.
	/// </summary>
	public void UpdateUI_HeroManagement_EditParty() //파티관리,편성
	{
		InvenSort.Sort(eInven.eUnit);

		// Grade, Level and Date light buttons 0, 1 and 2; any other mode, such as Atk forced by a
		// tutorial, leaves all three grey.
		switch(InvenSort.m_Sort_Unit)
		{
		case eSortUnit.Grade:
			m_aSortBg[0].spriteName = "ChkBtn_RN_01_Enable";
			m_aSortBg[1].spriteName = "ChkBtn_RN_01_Disable";
			m_aSortBg[2].spriteName = "ChkBtn_RN_01_Disable";
			
			m_aSortText[0].color = new Color( 1f, 0.72f, 0f );
			m_aSortText[1].color = new Color( 0.45f, 0.48f, 0.52f );
			m_aSortText[2].color = new Color( 0.45f, 0.48f, 0.52f );
			break;
		case eSortUnit.Level:
			m_aSortBg[0].spriteName = "ChkBtn_RN_01_Disable";
			m_aSortBg[1].spriteName = "ChkBtn_RN_01_Enable";
			m_aSortBg[2].spriteName = "ChkBtn_RN_01_Disable";
			
			m_aSortText[0].color = new Color( 0.45f, 0.48f, 0.52f );
			m_aSortText[1].color = new Color( 1f, 0.72f, 0f );
			m_aSortText[2].color = new Color( 0.45f, 0.48f, 0.52f );
			break;
		case eSortUnit.Date:
			m_aSortBg[0].spriteName = "ChkBtn_RN_01_Disable";
			m_aSortBg[1].spriteName = "ChkBtn_RN_01_Disable";
			m_aSortBg[2].spriteName = "ChkBtn_RN_01_Enable";
			
			m_aSortText[0].color = new Color( 0.45f, 0.48f, 0.52f );
			m_aSortText[1].color = new Color( 0.45f, 0.48f, 0.52f );
			m_aSortText[2].color = new Color( 1f, 0.72f, 0f );
			break;
		default:
			m_aSortBg[0].spriteName = "ChkBtn_RN_01_Disable";
			m_aSortBg[1].spriteName = "ChkBtn_RN_01_Disable";
			m_aSortBg[2].spriteName = "ChkBtn_RN_01_Disable";
			
			m_aSortText[0].color = new Color( 0.45f, 0.48f, 0.52f );
			m_aSortText[1].color = new Color( 0.45f, 0.48f, 0.52f );
			m_aSortText[2].color = new Color( 0.45f, 0.48f, 0.52f );

			break;
		}

		int nUnitCnt;

		switch(CpUI_PartyEx.ListState)
		{
		case eListState.Pet:
			m_usHeroTab.spriteName = "Btn_RN_Tab01_Disable";
			m_usPetTab.spriteName = "Btn_RN_Tab01_Enable";
			
			m_ulHeroTab.color = new Color(170/255f , 170/255f , 170/255f);
			m_ulPetTab.color = new Color( 1f, 0.72f, 0f );
			
			// Pets show a fixed cap of 20, for example "12 / 20", while heroes use the user's own
			// slot count from User.data.byUnitSlotCnt.
			nUnitCnt = User.GetPetCnt();
			Utility.SetTextWithFont( m_lbUnitSlotCnt, nUnitCnt.ToString() + " / " + 20, true, true );			
			break;

		case eListState.Hero:
		default:
			m_usHeroTab.spriteName = "Btn_RN_Tab01_Enable";
			m_usPetTab.spriteName = "Btn_RN_Tab01_Disable";

			m_ulHeroTab.color = new Color( 1f, 0.72f, 0f );
			m_ulPetTab.color = new Color(170/255f , 170/255f , 170/255f);

			nUnitCnt = User.GetUnitCnt();
			Utility.SetTextWithFont( m_lbUnitSlotCnt, nUnitCnt.ToString() + " / " + User.data.byUnitSlotCnt.ToString(), true, true );
			break;
		}

		m_CpUIList_Unit.m_nStartLineIdx = 0;
		m_CpUIList_Unit.m_nItemCnt = nUnitCnt; 
		m_CpUIList_Unit.UpdateListAll();
		m_upPanelUnit.DisableSpring();
	}

	/// <summary>
	/// Shows how many units are selected against a displayed cap of 10, and recomputes
	/// Party.m_nSellCost from scratch on each call as the sum of the selected units' sale prices.
	/// </summary>
	public void UpdateUI_SellHero()
	{
		Utility.SetTextWithFont( m_lbMenu_SellHero_Count , Party.m_SelectList_Unit.Count.ToString() + "/" + 10.ToString() , true, true);

		Party.m_nSellCost = 0;
		for(int i= 0; i < (int)Party.m_SelectList_Unit.Count; ++i)
		{
			CUnitInfo Unit_Sell;

			switch(CpUI_PartyEx.ListState)
			{
			case eListState.Pet:
				Unit_Sell = User.GetPet(Party.m_SelectList_Unit[i]);
				break;

			case eListState.Hero:
			default:
				Unit_Sell = User.GetUnit(Party.m_SelectList_Unit[i]);
				break;
			}

			if(Unit_Sell != null) 
			{
				float nUpgradeCost = Unit_Sell.tbl.nUpgradeCost;
				// The price per unit is (upgrade cost + upgrade cost × level × 0.1) × 0.3,
				// truncated. Example: cost 1000 at level 5 gives (1000 + 500) × 0.3 = 450. Serials
				// that fail the lookup add nothing.
				Party.m_nSellCost += (int)((nUpgradeCost + nUpgradeCost * Unit_Sell.data.byLevel * 0.1f) * 0.3f);
			}

		}
		Utility.SetTextWithFont( m_lbMenu_SellHero_Cost, Party.m_nSellCost.ToString(), true, true );
	} 
	
	/// <summary>
	/// Shows the selection count and how many extraction points remain after spending 5 points per
	/// selected unit that resolves, with the gauges on a scale of 100.
	/// </summary>
	public void UpdateUI_ExtractHero()
	{
		Utility.SetTextWithFont(m_lbMenu_ExtractHero_Count,Party.m_SelectList_Unit.Count.ToString() + "/" + 10.ToString(), true, true);

		int nPoint_Calc = 0;
		for(int i= 0; i < (int)Party.m_SelectList_Unit.Count; ++i)
		{
			CUnitInfo Unit_Sell;
			
			switch(CpUI_PartyEx.ListState)
			{
			case eListState.Pet:
				Unit_Sell = User.GetPet(Party.m_SelectList_Unit[i]);
				break;
				
			case eListState.Hero:
			default:
				Unit_Sell = User.GetUnit(Party.m_SelectList_Unit[i]);
				break;
			}

			if(Unit_Sell != null) 
			{
				nPoint_Calc += 5;
			}
		}

		// Example: nGp 60 with three selected units shows "45/100"; the red gauge stays at the
		// current 0.6 and the yellow one drops to 0.45 to preview the spend.
		Utility.SetTextWithFont( m_lbMenu_ExtractHero_Cost, ( User.data.nGp - nPoint_Calc ) + "/" + 100 , true, true );
		m_usMenu_Extract_Gage_Red.fillAmount = (User.data.nGp)/100f;
		m_usMenu_Extract_Gage_Yellow.fillAmount = ( User.data.nGp - nPoint_Calc )/100f;
	}

	/// <summary>
	/// The friend list count follows Party.m_FriendList, and rows are repositioned before refilling
	/// so a changed count lays out correctly.
	/// </summary>
	public void UpdateUI_SelectFriend()
	{
		m_CpUIList_Friend.m_nItemCnt = Party.m_FriendList.Count;
		m_CpUIList_Friend.Reposition();
		m_CpUIList_Friend.UpdateListAll();
	}

	/// <summary>
	/// Sets the state-specific parts of the battle-entry screen: background art, messages, the
	/// endless or raid group summary, defense skills, guild raid days or trial tower marks.
	/// Unlisted states clear both messages and hide the skill panel.
	/// </summary>
	public void UpdateUI_EnterBattle()
	{
		switch(UIState)
		{
		case eState.EditBattleArenaParty:
		case eState.EnterBattleArena_Atk:
		case eState.EditGuildWarParty:
			m_EnterBattleBg.gameObject.SetActive(true);
			CpTweenCmd.Texture(this.m_EnterBattleBg.gameObject, "UITexture_Etc", "Img_BArena_Start", 0.0f, false, eShader.Alpha );
			this.m_goEnterBattle_Default.gameObject.SetActive(false);
			this.m_goEndlessDungeonPartyInfo.SetActive(false);

			this.m_goDefenseDungeon.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);

			this.m_EnterBattleUs.gameObject.SetActive(false);
			break;
		case eState.EnterDefenseDungeon:
			m_EnterBattleBg.gameObject.SetActive(false);
			this.m_EnterBattleDesc.gameObject.SetActive(false);
			this.m_EnterBattleMsg.gameObject.SetActive(false);
			this.m_EnterBattleUs.gameObject.SetActive(false);

			this.m_goEnterBattle_Default.gameObject.SetActive(false);
			this.m_goEndlessDungeonPartyInfo.SetActive(false);

			this.m_goDefenseDungeon.SetActive(true);

			// The tip key is the prefix plus the stage index from DefenseDungeon.DefenseStageIdx;
			// an index of 3 gives "STR_DefenseTip3".
			string sTemp = "STR_DefenseTip" + DefenseDungeon.DefenseStageIdx();
			Utility.SetTextWithFont( m_ulBattleTip , KW.Get(sTemp) , true, true );
			Utility.SetTextWithFont( m_ulUseSkill , KW.Get("STR_DefenseDungeon_02") , true, true);

			// The scroll spring is stopped and the position reset before the skill rows refill, so
			// the list opens at its start.
			m_udDefenseSkill.DisableSpring();
			m_udDefenseSkill.ResetPosition();
			m_udDefenseSkill.gameObject.SetActive(true);
			UpdateUI_Skill();
			break;
		case eState.EnterTrialTower:
			Utility.SetTextWithFont( this.m_EnterBattleDesc, KW.Get("STR_Stage_Condition00"), true, true );
			Utility.SetTextWithFont( this.m_EnterBattleMsg, TrialTower.TrialConditionString(), true, true );
			this.m_EnterBattleDesc.gameObject.SetActive(true);
			this.m_EnterBattleMsg.gameObject.SetActive(true);
			this.m_EnterBattleUs.gameObject.SetActive(true);
			this.m_EnterBattleBg.gameObject.SetActive(true);
			CpTweenCmd.Texture(this.m_EnterBattleBg.gameObject, "UITexture_Etc" , "Img_Trial_Start" ,0.0f,false,eShader.Alpha);
			this.m_goEnterBattle_Default.gameObject.SetActive(false);
			this.m_goEndlessDungeonPartyInfo.SetActive(false);
			this.m_goDefenseDungeon.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);
			// After the trial layout is set, TrialPartyCheck turns on the forbidden marks for
			// party units that break the stage's restrictions.
			this.TrialPartyCheck();
			break;

		case eState.EnterWanted:
			Utility.SetTextWithFont( this.m_EnterBattleMsg, KW.Get("STR_MESSAGE_56"), true, true );
			Utility.SetTextWithFont( this.m_EnterBattleDesc, KW.Get("STR_MESSAGE_57"), true, true );
			CpTweenCmd.Texture(this.m_EnterBattleBg.gameObject, "UITexture_Etc" , "Img_Wanted_Start" ,0.0f,false,eShader.Alpha );
			this.m_goEnterBattle_Default.gameObject.SetActive(true);
			this.m_goEndlessDungeonPartyInfo.SetActive(false);
			this.m_goDefenseDungeon.SetActive(false);
			this.m_EnterBattleUs.gameObject.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);
			break;

		case eState.EnterRaid:
		case eState.EnterEndlessDungeon:
			Utility.SetTextWithFont( this.m_EnterBattleMsg, string.Empty, true, true );
			Utility.SetTextWithFont( this.m_EnterBattleDesc, string.Empty, true, true );
			this.m_EnterBattleBg.gameObject.SetActive(false);
			this.m_goEndlessDungeonPartyInfo.SetActive(true);
			this.m_goDefenseDungeon.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);

			// Five groups, each summed separately: m_fPower is reset per group. Example: group 0
			// with two units of 500 power shows "[ffaa00]1000", and empty member positions hide
			// their icons.
			for(int i=0; i<5; ++i)
			{
				m_fPower = 0;
				for(int j = 0; j < this.m_aEDParty[i].m_aUnitIcon.Length; ++j)
				{
					if(Party.m_TempParty[i][j].unit == null)
					{
						this.m_aEDParty[i].m_aUnitIcon[j].gameObject.SetActive(false);
					}
					else
					{
						this.m_aEDParty[i].m_aUnitIcon[j].gameObject.SetActive(true);
						this.m_aEDParty[i].m_aUnitIcon[j].UpdateUI(Party.m_TempParty[i][j].unit, true, true, true);
						m_fPower += CUnit.Calc_Power(Party.m_TempParty[i][j].unit);
					}
				}
				Utility.SetTextWithFont( m_aEDParty[i].m_ulPower , "[ffaa00]" + m_fPower.ToString() , true, true );
				// Team labels reuse the same five keys as the party index buttons, so group i and
				// party button i share a name.
				switch(i)
				{
				case 0:
					Utility.SetTextWithFont(this.m_aEDParty[i].m_ulTeam, KW.Get("STR_MSG_UNITINVEN_03"), true, true);
					break;
				case 1:
					Utility.SetTextWithFont(this.m_aEDParty[i].m_ulTeam, KW.Get("STR_MSG_UNITINVEN_04"), true, true);
					break;
				case 2:
					Utility.SetTextWithFont(this.m_aEDParty[i].m_ulTeam, KW.Get("STR_MSG_UNITINVEN_05"), true, true);
					break;
				case 3:
					Utility.SetTextWithFont(this.m_aEDParty[i].m_ulTeam, KW.Get("STR_MSG_UNITINVEN_06"), true, true);
					break;
				case 4:
					Utility.SetTextWithFont(this.m_aEDParty[i].m_ulTeam, KW.Get("STR_MSG_UNITINVEN_07"), true, true);
					break;
				}
			}

			this.m_goEnterBattle_Default.gameObject.SetActive(false);
			this.m_goEnterBattle_Endless_Main.gameObject.SetActive(true);
			this.m_goEnterBattle_Endless_Sub.gameObject.SetActive(false);
			this.m_EnterBattleUs.gameObject.SetActive(false);
			break;

		case eState.EnterHallOfHeroes:
			m_EnterBattleBg.gameObject.SetActive(true);
			CpTweenCmd.Texture(this.m_EnterBattleBg.gameObject, "UITexture_Etc", "Img_Hero_Start", 0.0f, false, eShader.Alpha );
			this.m_goEnterBattle_Default.gameObject.SetActive(false);
			this.m_goEndlessDungeonPartyInfo.SetActive(false);
			this.m_EnterBattleDesc.gameObject.SetActive(false);
			this.m_EnterBattleMsg.gameObject.SetActive(false);
			this.m_EnterBattleUs.gameObject.SetActive(false);
			
			this.m_goDefenseDungeon.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);
			break;
		case eState.EnterGuildRaid:
			m_EnterBattleBg.gameObject.SetActive(false);

			this.m_goEnterBattle_Default.gameObject.SetActive(false);
			this.m_goEndlessDungeonPartyInfo.SetActive(false);
			this.m_EnterBattleDesc.gameObject.SetActive(false);
			this.m_EnterBattleMsg.gameObject.SetActive(false);
			this.m_EnterBattleUs.gameObject.SetActive(false);
			
			this.m_goDefenseDungeon.SetActive(false);
			this.m_udDefenseSkill.gameObject.SetActive(false);

			Utility.SetTextWithFont( m_ulGuildRaidDay[0], KW.Get("STR_GUILDRAIDINFO07"), true, true );
			Utility.SetTextWithFont( m_ulGuildRaidDay[1], KW.Get("STR_GUILDRAIDINFO08"), true, true );
			Utility.SetTextWithFont( m_ulGuildRaidDay[2], KW.Get("STR_GUILDRAIDINFO09"), true, true );
			Utility.SetTextWithFont( m_ulGuildRaidDay[3], KW.Get("STR_GUILDRAIDINFO10"), true, true );
			Utility.SetTextWithFont( m_ulGuildRaidDay[4], KW.Get("STR_GUILDRAIDINFO11"), true, true );
			Utility.SetTextWithFont( m_ulGuildRaidDay[5], KW.Get("STR_GUILDRAIDINFO12"), true, true );
			Utility.SetTextWithFont( m_ulGuildRaidDay[6], KW.Get("STR_GUILDRAIDINFO13"), true, true );

			// Only the entry matching Guild.m_eToday is drawn white and unlocked; the other six
			// turn grey with a lock.
			for(int i = 0; i < m_ulGuildRaidDay.Length; ++i)
			{
				if( i == (int)Guild.m_eToday )
				{
					this.m_ulGuildRaidDay[i].color = new Color( 1f, 1f, 1f );
					this.m_usGuildRaidLock[i].gameObject.SetActive(false);
				}
				else
				{
					this.m_ulGuildRaidDay[i].color = new Color( 0.45f, 0.48f, 0.52f );
					this.m_usGuildRaidLock[i].gameObject.SetActive(true);
				}
			}


			// Each case writes to a fixed texture slot, 0 for Sunday through 6 for Saturday,
			// picking the today artwork and setting the notice text when the loop index equals
			// m_eToday, and the inactive artwork otherwise.
			for(int i = 0 ; i < 7; ++i)
			{
				switch((Guild.eUIGuildDay)i)
				{
				case Guild.eUIGuildDay.Sunday:
					if( i == (int)Guild.m_eToday )
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[0].gameObject, "UITexture_Etc" , "Img_guildraid_06" ,0.0f,false,eShader.Alpha);
						Utility.SetTextWithFont( m_ulGuildRaidNotice, KW.Get("STR_GUILDRAIDINFO00"), true, true );
					}
					else
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[0].gameObject, "UITexture_Etc" , "Img_guildraid_13" ,0.0f,false,eShader.Alpha );
					}
					break;
				case Guild.eUIGuildDay.Monday:
					if( i == (int)Guild.m_eToday )
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[1].gameObject, "UITexture_Etc" , "Img_guildraid_00" ,0.0f,false,eShader.Alpha );
						Utility.SetTextWithFont( m_ulGuildRaidNotice, KW.Get("STR_GUILDRAIDINFO01"), true, true );
					}
					else
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[1].gameObject, "UITexture_Etc" , "Img_guildraid_07" ,0.0f,false,eShader.Alpha );
					}
					break;
				case Guild.eUIGuildDay.Tuesday:
					if( i == (int)Guild.m_eToday )
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[2].gameObject, "UITexture_Etc" , "Img_guildraid_01" ,0.0f,false,eShader.Alpha );
						Utility.SetTextWithFont( m_ulGuildRaidNotice, KW.Get("STR_GUILDRAIDINFO02"), true, true );
					}
					else
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[2].gameObject, "UITexture_Etc" , "Img_guildraid_08" ,0.0f,false,eShader.Alpha);
					}
					break;
				case Guild.eUIGuildDay.Wednesday:
					if( i == (int)Guild.m_eToday )
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[3].gameObject, "UITexture_Etc" , "Img_guildraid_02" ,0.0f,false,eShader.Alpha);
						Utility.SetTextWithFont( m_ulGuildRaidNotice, KW.Get("STR_GUILDRAIDINFO03"), true, true );
					}
					else
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[3].gameObject, "UITexture_Etc" , "Img_guildraid_09" ,0.0f,false,eShader.Alpha);
					}
					break;
				case Guild.eUIGuildDay.Thursday:
					if( i == (int)Guild.m_eToday )
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[4].gameObject, "UITexture_Etc", "Img_guildraid_03", 0.0f, false, eShader.Alpha );
						Utility.SetTextWithFont( m_ulGuildRaidNotice, KW.Get("STR_GUILDRAIDINFO04"), true, true );
					}
					else
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[4].gameObject, "UITexture_Etc" , "Img_guildraid_10" ,0.0f,false,eShader.Alpha);
					}
					break;
				case Guild.eUIGuildDay.Friday:
					if( i == (int)Guild.m_eToday )
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[5].gameObject, "UITexture_Etc" , "Img_guildraid_04" ,0.0f,false,eShader.Alpha);
						Utility.SetTextWithFont( m_ulGuildRaidNotice, KW.Get("STR_GUILDRAIDINFO05"), true, true );
					}
					else
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[5].gameObject, "UITexture_Etc" , "Img_guildraid_11" ,0.0f,false,eShader.Alpha);
					}
					break;
				case Guild.eUIGuildDay.Saturday:
					if( i == (int)Guild.m_eToday )
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[6].gameObject, "UITexture_Etc" , "Img_guildraid_05" ,0.0f,false,eShader.Alpha );
						Utility.SetTextWithFont( m_ulGuildRaidNotice, KW.Get("STR_GUILDRAIDINFO06"), true, true );
					}
					else
					{
						CpTweenCmd.Texture(this.m_utGuildRaidDay[6].gameObject, "UITexture_Etc" , "Img_guildraid_12" ,0.0f,false,eShader.Alpha);
					}
					break;
				}
			}

			// The today marker is moved to today's texture position, 1 unit lower; its z comes out
			// as 0 because the two-argument Vector3 constructor is used.
			Vector3 vPos_Today = m_utGuildRaidDay[(int)Guild.m_eToday].transform.localPosition;
			m_usGuildRaidToday.transform.localPosition = new Vector3( vPos_Today.x ,vPos_Today.y - 1 );
			break;
		default:
			Utility.SetTextWithFont( this.m_EnterBattleMsg, string.Empty, true, true );
			Utility.SetTextWithFont( this.m_EnterBattleDesc, string.Empty, true, true );
			this.m_udDefenseSkill.gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Places the start button icon for whichever entry menu is active and lays out the party
	/// selector buttons. The defense party states show three buttons at x -66, 0 and 66,
	/// SelectLeader leaves them alone, and other states show all five, 66 apart from -132 to 132.
	/// </summary>
	public void UpdateUI_BtnPos()
	{
		Vector3 vPos = Vector3.zero;

		// Index 0 serves the friend-select menu and index 1 the battle-entry menu; when neither
		// menu is active, the start button is not moved.
		if (this.m_goMenu_SelectFriend.activeSelf)
		{
			SetBtnPos( 0 );
		}
		else if (this.m_goMenu_EnterBattle.activeSelf)
		{
			SetBtnPos( 1 );
		}

		switch (UIState)
		{
		// 방어 파티 편성은 3개 파티만 사용
		case eState.EditBattleArenaParty:
		case eState.EditGuildWarParty:
			// Only the x coordinate changes; each button keeps its prefab y and z.
			Vector3 vTemp = this.m_goPartyBtn[0].transform.localPosition;
			vTemp = new Vector3( -66, vTemp.y, vTemp.z );
			this.m_goPartyBtn[0].transform.localPosition = vTemp;

			vTemp = this.m_goPartyBtn[1].transform.localPosition;
			vTemp = new Vector3( 0, vTemp.y, vTemp.z );
			this.m_goPartyBtn[1].transform.localPosition = vTemp;
			
			vTemp = this.m_goPartyBtn[2].transform.localPosition;
			vTemp = new Vector3( 66, vTemp.y, vTemp.z );
			this.m_goPartyBtn[2].transform.localPosition = vTemp;

			this.m_goPartyBtn[0].SetActive( true );
			this.m_goPartyBtn[1].SetActive( true );
			this.m_goPartyBtn[2].SetActive( true );
			this.m_goPartyBtn[3].SetActive( false );
			this.m_goPartyBtn[4].SetActive( false );
			break;

		case eState.SelectLeader:			
			break;

		default:
			// Reactivates all five, undoing the two hidden by the defense party states, before
			// spacing them evenly around x 0.
			foreach( GameObject guPartyBtn in m_goPartyBtn )
				guPartyBtn.SetActive(true);
			
			vTemp = this.m_goPartyBtn[0].transform.localPosition;
			vTemp = new Vector3( -132, vTemp.y, vTemp.z );
			this.m_goPartyBtn[0].transform.localPosition = vTemp;
			
			vTemp = this.m_goPartyBtn[1].transform.localPosition;
			vTemp = new Vector3( -66, vTemp.y, vTemp.z );
			this.m_goPartyBtn[1].transform.localPosition = vTemp;
			
			vTemp = this.m_goPartyBtn[2].transform.localPosition;
			vTemp = new Vector3( 0, vTemp.y, vTemp.z );
			this.m_goPartyBtn[2].transform.localPosition = vTemp;
			
			vTemp = this.m_goPartyBtn[3].transform.localPosition;
			vTemp = new Vector3( 66, vTemp.y, vTemp.z );
			this.m_goPartyBtn[3].transform.localPosition = vTemp;
			
			vTemp = this.m_goPartyBtn[4].transform.localPosition;
			vTemp = new Vector3( 132, vTemp.y, vTemp.z );
			this.m_goPartyBtn[4].transform.localPosition = vTemp;
			break;
		}
	}

	/// <summary>
	/// Puts the start icon beside the "battle start" label and the three cost labels beside the
	/// icon. Indexes that are out of range for either array are ignored.
	/// </summary>
	public void SetBtnPos( int nIdx )
	{
		if (this.m_usBtnStart.Length <= nIdx ||
		    this.m_ulBattleStart.Length <= nIdx)
		{
			return;
		}

		Vector3 vPos = Vector3.zero;
		float fDist = 0;
		float fMargin = 10;
		
		// CpLabel.GetComposeDist gives the offset from the label, with a 10-unit margin, for a
		// centred label-and-icon layout; the icon keeps its own y and z.
		fDist = CpLabel.GetComposeDist( CpLabel.eSortType.CENTER, m_ulBattleStart[nIdx], fMargin );
		vPos = this.m_ulBattleStart[nIdx].transform.localPosition;
		this.m_usBtnStart[nIdx].transform.localPosition = new Vector3( vPos.x + fDist, this.m_usBtnStart[nIdx].transform.localPosition.y, this.m_usBtnStart[nIdx].transform.localPosition.z );
		
		vPos = m_usBtnStart[nIdx].transform.localPosition;
		// The cost labels sit right of the icon by half the label's x scale plus the margin.
		// Example: icon at x 40 and label scale 60 put the cost labels at 40 + 30 + 10 = 80.
		fDist = m_ulBattleStart[nIdx].transform.localScale.x * 0.5f + fMargin;
		this.m_lbEnterBattleCost.transform.localPosition = new Vector3( vPos.x + fDist, this.m_lbEnterBattleCost.transform.localPosition.y, this.m_lbEnterBattleCost.transform.localPosition.z );
		
		this.m_lbEnterStageCost.transform.localPosition = new Vector3( vPos.x + fDist, this.m_lbEnterStageCost.transform.localPosition.y, this.m_lbEnterStageCost.transform.localPosition.z );
		
		this.m_lbEnterEndlessDungeonCost.transform.localPosition = new Vector3( vPos.x + fDist, this.m_lbEnterEndlessDungeonCost.transform.localPosition.y, this.m_lbEnterEndlessDungeonCost.transform.localPosition.z );		
	}

	/// <summary>
	/// Walks the tutorial milestones in a fixed order and stops at the first one not yet done,
	/// starting it only when all its prerequisite steps are done. At most one tutorial starts per
	/// call, and it runs on every UpdateUI.
	/// </summary>
	public void UpdateUI_Tutorial()
	{
		// 튜토_0_5
		if (Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_3) == false)
		{
			// Example: steps 0_0 to 0_2 done and 0_3 not done starts 0_3; if any earlier step is
			// missing nothing starts, and the later milestones are not checked either.
			if (Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_0) == true &&
			    Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_1) == true &&
			    Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_2) == true)
			{
				Tutorial.StartTutorial(eTutorial_0.Enter_Stage_0_3);
			}
		}
		// 튜토_0_6
		else if (Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_4) == false)
		{
			if (Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_0) == true &&
			    Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_1) == true &&
			    Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_2) == true &&
			    Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_3) == true)
			{
				Tutorial.StartTutorial(eTutorial_0.Skill_Upgrade_4);
			}
		}
		// 튜토_0_7
		else if (Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_1_2) == false)
		{
			if (Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_1_0) == true &&
			    Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_1_1) == true)
			{
				Tutorial.StartTutorial(eTutorial_0.Enter_Stage_1_2);
			}
		}
		// 튜토_1_0
		else 
		{
			//무한의 전당
			// 튜토_1_0_2
			if(Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_2) == false)
			{
				// The endless dungeon chain needs each earlier endless step before the next one
				// starts; the world-move and item-upgrade milestones are only reached once all
				// endless steps are done.
				if( Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_0 ) == true && Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_1 ) == true )
				{
					Tutorial.StartTutorial( eTutorial_1.Endless_Dungeon_2 );
				}
			}
			// 튜토_1_0_3
			else if(Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_3) == false)
			{
				if( Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_0 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_1 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_2 ) == true )
				{
					Tutorial.StartTutorial( eTutorial_1.Endless_Dungeon_3 );
				}
			}
			// 튜토_1_0_4
			else if(Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_4) == false)
			{
				if( Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_0 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_1 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_2 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_3 ) == true )
				{
					Tutorial.StartTutorial( eTutorial_1.Endless_Dungeon_4 );
				}
			}
			// 튜토_1_0_5
			else if(Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_5) == false)
			{
				if( Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_0 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_1 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_2 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_3 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Endless_Dungeon_4 ) == true )
				{
					Tutorial.StartTutorial( eTutorial_1.Endless_Dungeon_5 );
				}
			}
			// 튜토_1_0_7
			else if(Tutorial.CheckTutorial(eTutorial_1.Move_World_3) == false)
			{
				if( Tutorial.CheckTutorial( eTutorial_1.Move_World_0 ) == true && Tutorial.CheckTutorial( eTutorial_1.Move_World_1 ) == true && Tutorial.CheckTutorial( eTutorial_1.Move_World_2 ) == true )
				{
					Tutorial.StartTutorial( eTutorial_1.Move_World_3 );
				}
			}
			// 튜토_2_6
			else if(Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_6) == false)
			{
				if( Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_0 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_1 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_2 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_3 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_4 ) == true && 
				    Tutorial.CheckTutorial( eTutorial_1.Upgrade_Item_5 ) == true 
				    )
				{
					Tutorial.StartTutorial( eTutorial_1.Upgrade_Item_6 );
				}
			}
		}
	}
	/// <summary>
	/// Lifts the grabbed slot to z -20 and scales it to 1.2 so it draws above the others, and stops
	/// any spring still moving it so the drag takes over.
	/// </summary>
	public void onPartyMemberDragStart( CpDrag cpDrag )
	{
		Vector3 vPos = cpDrag.gameObject.transform.localPosition;
		vPos.z = -20;
		cpDrag.gameObject.transform.localPosition = vPos;
		TweenScale.Begin( cpDrag.gameObject, 0.1f, new Vector3( 1.2f, 1.2f, 1.2f ) );
		CpSpringPanel.End( cpDrag.gameObject );
	}

	/// <summary>
	/// Adapter for the CpDrag callback; the GameObject overload does the work, so it can also be
	/// called without a drag component.
	/// </summary>
	public void onPartyMemberDragFinished( CpDrag cpDrag )
	{
		this.onPartyMemberDragFinished( cpDrag.gameObject );
	}

	/// <summary>
	/// Decides what a drop means for a slot. An empty non-friend slot springs back. A drop outside
	/// the party area removes the member, reassigning the leader or clearing the friend if needed.
	/// A drop inside swaps with the nearest slot, except that slot 5 neither moves nor takes a
	/// swap.
	/// </summary>
	public void onPartyMemberDragFinished( GameObject gameObject )
	{
		if( gameObject == null )
			return;

		int nSelectIndex = -1;

		for( int i=0; i<6; ++i )
		{
			if( this.m_aSlot[i].gameObject == gameObject )
			{
				nSelectIndex = i;
				break;
			}
		}

		// An object that is not one of the six slots is ignored. After this, an empty slot that is
		// not a friend placeholder only springs home, scale 0.6 for slot 5 and 0.85 for the
		// others, with no data change.
		if( nSelectIndex == -1 )
			return;

		// 무효UI일 경우 다시 복구함
		if( Party.m_TempParty.CurParty[ nSelectIndex ].IsValid() == false && 
			Party.m_TempParty.CurParty[ nSelectIndex ].bFriend == false )
		{
			// 6번째 슬롯은 0.6 배율
			if( nSelectIndex == 5 )
			{
				TweenScale.Begin( gameObject, 0.1f, new Vector3( 0.6f, 0.6f, 0.6f ) );
			}
			else
			{
				TweenScale.Begin( gameObject, 0.1f, new Vector3( 0.85f, 0.85f, 0.85f ) );
			}

			CpSpringPanel.Begin( gameObject, this.m_aSlotPos[nSelectIndex].transform.localPosition ,10 ).onFinished = onSpringFinished;
			return;
		}

		// 파티 영역 안에 놓았는지 검사
		bool bDrag_return_pos = false;

		// The party rectangle uses slot 2's size for every edge: top from slot 2, left and bottom
		// from slot 4, right from slot 0. Example: slot 2 at y 100 with height 80 and scale 1
		// gives a top edge at 140.
		Vector2 vTotalSize = this.m_aSlotPos[2].relativeSize;

		float fTop = this.m_aSlotPos[2].transform.localPosition.y + vTotalSize.y * this.m_aSlotPos[2].transform.localScale.y * 0.5f; 
		float fLeft = this.m_aSlotPos[4].transform.localPosition.x - vTotalSize.x * this.m_aSlotPos[4].transform.localScale.x * 0.5f;
		float fBottom = this.m_aSlotPos[4].transform.localPosition.y - vTotalSize.y * this.m_aSlotPos[4].transform.localScale.y * 0.5f;
		float fRight = this.m_aSlotPos[0].transform.localPosition.x + vTotalSize.x * this.m_aSlotPos[0].transform.localScale.x * 0.5f; 
		
		if( 
			gameObject.transform.localPosition.x < fRight && gameObject.transform.localPosition.x > fLeft &&
				gameObject.transform.localPosition.y < fTop && gameObject.transform.localPosition.y > fBottom )
		{
			bDrag_return_pos = true;
		}

		// 파티 영역 밖으로 끌어내면 파티에서 제외
		if( bDrag_return_pos == false )
		{
			// Removal path. The slot springs home at z -10 and the member is cleared from
			// CurParty, then the party and the whole UI are refreshed.
			for( int i=0; i<6; ++i )
			{
				if( this.m_aSlot[i].gameObject == gameObject )
				{
					float fScale = 0.85f;
					if( i == 5 )
					{
						fScale = 0.6f;
					}
					
					TweenScale.Begin( gameObject, 0.1f, new Vector3( fScale, fScale, fScale ) );

					Vector3 vPos = this.m_aSlotPos[i].transform.localPosition;
					vPos.z = -10;
					CpSpringPanel.Begin( gameObject, vPos ,10 ).onFinished = onSpringFinished;

					// 리더를 빼면 다른 멤버를 리더로 바꾼다
					if( Party.m_TempParty.CurParty[i].bLeader == true )
					{
						// If the removed member led the party, the first other slot with a nonzero
						// serial, scanning from 0, becomes leader; if none exists, no leader is
						// set.
						for( int j=0; j<6; ++j )
						{
							if( j == i )
							{
								continue;
							}
							else
							{
								if( Party.m_TempParty.CurParty[j].serial != 0 )
								{
									Party.m_TempParty.CurParty[j].bLeader = true;
									break;
								}
							}
						}
					}

					// 친구를 빼면 친구 선택을 초기화
					if( Party.m_TempParty.CurParty[i].bFriend == true )
					{
						// Removing the friend slot resets the party's friend data and clears the
						// friend highlight through SelectFriend(-1).
						Party.InitPartyFriend();
						Party.m_CpUI_Party.SelectFriend(-1);
					}

					Party.m_TempParty.CurParty[i].Init(true);

					Party.m_TempParty.UpdateParty();

					this.UpdateUI();
					return;
				}
			}
		}

		// 가장 가까운 슬롯 찾기
		float fDistMin = float.MaxValue;
		// Picks the nearest slot anchor by squared world distance; skipping the square root keeps
		// the same order.
		int nSladt = -1;
		
		for( int i=0; i<6; ++i )
		{
			float fDist = Vector3.SqrMagnitude( this.m_aSlotPos[i].transform.position - gameObject.transform.position );

			if( fDist < fDistMin )
			{
				fDistMin = fDist;
				nSladt = i;
			}
		}

		if( nSladt == -1 )
			return;

		// 특별한 케이스 처리
		// 6번째 슬롯에서 드래그 하는 경우
		if( nSelectIndex == 5 )
		{
			// Slot 5 is fixed: dragging from it or onto it springs the dragged slot back to where
			// it came from, and nothing is swapped.
			TweenScale.Begin( gameObject, 0.1f, new Vector3( 0.6f, 0.6f, 0.6f ) );
			CpSpringPanel.Begin( gameObject, this.m_aSlotPos[nSelectIndex].transform.localPosition ,10 ).onFinished = onSpringFinished;
			return;			
		}
		// 6번째 슬롯으로 드래그 하는 경우
		else if( nSladt == 5 )
		{
			if( nSelectIndex == 5 )
			{
				TweenScale.Begin( gameObject, 0.1f, new Vector3( 0.6f, 0.6f, 0.6f ) );
				CpSpringPanel.Begin( gameObject, this.m_aSlotPos[nSelectIndex].transform.localPosition ,10 ).onFinished = onSpringFinished;
			}
			else
			{
				TweenScale.Begin( gameObject, 0.1f, new Vector3( 0.85f, 0.85f, 0.85f ) );
				CpSpringPanel.Begin( gameObject, this.m_aSlotPos[nSelectIndex].transform.localPosition ,10 ).onFinished = onSpringFinished;
			}
			return;	
		}

		// 자기 자리에 놓은 경우
		if( this.m_aSlot[nSladt].gameObject == gameObject )
		{
			// Dropped nearest its own anchor: it springs home with no data change.
			float fScale = 0.85f;
			if( nSladt == 5 )
			{
				fScale = 0.6f;
			}

			TweenScale.Begin( gameObject, 0.1f, new Vector3( fScale, fScale, fScale ) );
			
			CpSpringPanel.Begin( gameObject, this.m_aSlotPos[nSladt].transform.localPosition ,10 ).onFinished = onSpringFinished;
			return;
		}

		// Swap path. The dragged slot springs to the target anchor while the target's widget
		// springs to the source anchor. The widget array, the CpCmd indices and the CurParty
		// members are then swapped together, so index i keeps matching member i. Example: dropping
		// slot 1 on slot 3 exchanges members 1 and 3.
		TweenScale.Begin( gameObject, 0.1f, new Vector3( 0.85f, 0.85f, 0.85f ) );

		Vector3 vPos1 = this.m_aSlotPos[nSladt].transform.localPosition;
		vPos1.z = -10;
		CpSpringPanel.Begin( gameObject, vPos1 ,10 ).onFinished = onSpringFinished;

		Vector3 vPos2 = this.m_aSlotPos[nSelectIndex].transform.localPosition;
		vPos2.z = -10;
		CpSpringPanel.Begin( this.m_aSlot[nSladt].gameObject, vPos2 ,10 ).onFinished = onSpringFinished;
		
		CpUI_PartyEx_PartyMember_Item temp = this.m_aSlot[nSladt];
		this.m_aSlot[nSladt] = this.m_aSlot[nSelectIndex];
		this.m_aSlot[nSelectIndex] = temp;		
		
		this.m_aSlot[nSelectIndex].GetComponent<CpCmd>().Value[0] = nSelectIndex;
		this.m_aSlot[nSladt].GetComponent<CpCmd>().Value[0] = nSladt;
		
		CPartyInfo.CParty.CMember member = Party.m_TempParty.CurParty[nSladt];
		Party.m_TempParty.CurParty[nSladt] = Party.m_TempParty.CurParty[nSelectIndex];
		Party.m_TempParty.CurParty[nSelectIndex] = member;

		Party.m_TempParty.UpdateParty();
		this.UpdateUI();
	}

	/// <summary>
	/// Shared spring-finished handler; it settles every moved slot at z -10 whatever depth it had
	/// during the drag or the spring.
	/// </summary>
	public static void onSpringFinished( CpSpringPanel sp )
	{		
		Vector3 vFinalPos = sp.transform.localPosition;
		vFinalPos.z = -10;
		sp.transform.localPosition = vFinalPos;
	}

	/// <summary>
	/// Fills pooled unit row nListIdx with unit nDataIdx of the hero or pet list, hiding the row
	/// when there is no valid unit. It shows a party marker for party or defense members and then
	/// applies state masks: sell and extract mask party members and the leader unit and mark
	/// selected serials, and editing from the trial tower masks units that fail
	/// TrialTower.TrialEnterCheck.
	/// </summary>
	public void UpdateUI_Slot_Unit( int nListIdx , int nDataIdx )
	{
		if( nListIdx < 0 || nListIdx >= this.m_aUnit.Length ) 
		{
			return;
		}

		CUnitInfo unit_data = null;

		switch(CpUI_PartyEx.ListState)
		{
		case eListState.Pet:
			unit_data = User.GetPetAt(nDataIdx);

			if (unit_data == null || !unit_data.IsValid())
			{
				this.m_aUnit[ nListIdx ].gameObject.SetActive( false );
				return;
			}

			this.m_aUnit[ nListIdx ].gameObject.SetActive( true );
			this.m_aUnit[ nListIdx ].UpdateUI(unit_data, true);

			if( Party.IsPartyMember(unit_data) == true || Party.IsDefenseMember(unit_data) == true )
			{
				this.m_aUnit[ nListIdx ].m_party.enabled = true;
				this.m_aUnit[ nListIdx ].m_party.spriteName = "Img_MarkParty";
				this.m_aUnit[ nListIdx ].m_leader.gameObject.SetActive( false );
			}
			else
			{
				this.m_aUnit[ nListIdx ].m_party.enabled = false;
				this.m_aUnit[ nListIdx ].m_leader.gameObject.SetActive( false );				
			}

			// The mask and select marks are cleared before the state checks, so a recycled row
			// does not keep marks from the unit it showed before.
			this.m_aUnit[ nListIdx ].m_mask.gameObject.SetActive( false );
			this.m_aUnit[ nListIdx ].m_select.gameObject.SetActive( false );
			break;
		
		case eListState.Hero:
		default:

			unit_data = User.GetUnitAt(nDataIdx);

			if (unit_data == null || !unit_data.IsValid())
			{
				this.m_aUnit[nListIdx].gameObject.SetActive(false);
				return;
			}

			this.m_aUnit[nListIdx].gameObject.SetActive(true);
			this.m_aUnit[nListIdx].UpdateUI(unit_data, true);

			if (Party.IsPartyMember(unit_data) == true || Party.IsDefenseMember(unit_data) == true)
			{
				this.m_aUnit[nListIdx].m_party.enabled = true;
				this.m_aUnit[nListIdx].m_party.spriteName = "Img_MarkParty";
				this.m_aUnit[nListIdx].m_leader.gameObject.SetActive(false);
			}
			else
			{
				this.m_aUnit[nListIdx].m_party.enabled = false;
				this.m_aUnit[nListIdx].m_leader.gameObject.SetActive(false);
			}

			this.m_aUnit[nListIdx].m_mask.gameObject.SetActive(false);
			this.m_aUnit[nListIdx].m_select.gameObject.SetActive(false);
			break;
		}

		// 상태별 마스크 / 선택 표시
		switch(UIState)
		{
		case eState.SellHero:
		case eState.ExtractHero:
			// Party members, defense members and the user's leader unit get the mask in sell and
			// extract, but masking does not remove them from Party.m_SelectList_Unit.
			if( Party.IsPartyMember(unit_data) == true || Party.IsDefenseMember(unit_data) == true || unit_data.data.Serial == User.data.m_nLeaderUnitSerial )
			{
				this.m_aUnit[ nListIdx ].m_mask.gameObject.SetActive( true );
			}

			this.m_aUnit[ nListIdx ].m_select.gameObject.SetActive( false );

			for(int i=0; i<Party.m_SelectList_Unit.Count; ++i)
			{
				if( Party.m_SelectList_Unit[i] == unit_data.data.Serial )
				{
					this.m_aUnit[ nListIdx ].m_select.gameObject.SetActive( true );
					break;
				}
			}
			break;
		case eState.EditParty:
			// 시험의 탑에서 들어온 경우 입장 불가 유닛을 가린다
			if(OldUIState == eState.EnterTrialTower)
			{
				if(TrialTower.TrialEnterCheck(unit_data.data.Serial) == false)
				{
					this.m_aUnit[ nListIdx ].m_mask.gameObject.SetActive( true );
				}
			}
			break;
		}
	}

	/// <summary>
	/// Fills friend row nListIdx from Party.m_FriendList[nDataIdx], hiding the row past the end of
	/// the list. An out-of-range row index only logs the data index.
	/// </summary>
	public void UpdateUI_Slot_Friend( int nListIdx , int nDataIdx )
	{
		if( nListIdx < 0 || nListIdx >= this.m_aFriendListItem.Length ) 
		{
			CpDebug.Log( nDataIdx );
			return;
		}
		
		if( nDataIdx < 0 || nDataIdx >= Party.m_FriendList.Count ) 
		{
			this.m_aFriendListItem[ nListIdx ].gameObject.SetActive( false );
			return;
		}

		this.m_aFriendListItem[ nListIdx ].gameObject.SetActive( true );
		this.m_aFriendListItem[ nListIdx ].UpdateUI( Party.m_FriendList[ nDataIdx ] );

		// The highlight follows the data index in Party.m_nCurSelFriendIdx rather than the row, so
		// it stays on the right friend as rows are recycled while scrolling.
		if( nDataIdx == Party.m_nCurSelFriendIdx )
		{
			this.m_aFriendListItem[ nListIdx ].UpdateUI_Select( true );
		}
		else
		{
			this.m_aFriendListItem[ nListIdx ].UpdateUI_Select( false );
		}
	}

	/// <summary>
	/// Returns whether the friend in list row nListIdx can be chosen and highlights that row if so.
	/// A row index out of range clears all highlights, refreshes the whole UI and returns false. It
	/// never writes Party.m_nCurSelFriendIdx itself.
	/// </summary>
	public bool SelectFriend( int nListIdx )
	{
		// 선택되지 않은 인덱스
		if( nListIdx < 0 || nListIdx >= this.m_aFriendListItem.Length ) 
		{
			for(uint i=0; i<10; ++i)
			{
				if(this.m_aFriendListItem[i] == null)
				{
					continue;
				}

				this.m_aFriendListItem[i].UpdateUI_Select(false);
			}

			this.UpdateUI();
			return false;
		}

		int nDataIdx = this.m_CpUIList_Friend.GetDataIdx(nListIdx);
				
		// 없는 유닛이면 선택안됨
		if( Party.m_FriendList[ nDataIdx ] == null )
		{
			return false;
		}

		// 유효하지 않은 유닛이면
		if( Party.m_FriendList[ nDataIdx ].LeaderUnit.IsValid() == false )
		{
			return false;
		}

		// 탐험 중인 친구는 선택 불가
		System.DateTime dateTimeExplore = new DateTime( 1970, 1, 1, 9, 0, 0 ).AddSeconds( Party.m_FriendList[ nDataIdx ].data.tExplore );
		// tExplore is read as seconds added to the base time given to the constructor and compared
		// with local now. Example: a result 10 minutes ahead gives a positive span, so the friend
		// is still exploring and is rejected.
		System.TimeSpan timeSpan = dateTimeExplore - System.DateTime.Now;

		if( timeSpan > new System.TimeSpan( 0, 0, 0 ) )
		{
			return false;
		}

		// Highlights only the row whose index equals nListIdx and un-highlights the others,
		// skipping rows that were never created.
		for(uint i=0; i< this.m_aFriendListItem.Length; ++i)
		{
			if(this.m_aFriendListItem[i] == null)
			{
				continue;
			}

			if(nListIdx == i)
			{				
				this.m_aFriendListItem[i].UpdateUI_Select(true);
			}
			else
			{
				this.m_aFriendListItem[i].UpdateUI_Select(false);
			}
		}

		return true;
	}

	/// <summary>
	/// Shows or hides the select mark on pooled unit row nUIIdx; out-of-range indices are ignored.
	/// </summary>
	public void Select_Unit(int nUIIdx, bool bShow = true)
	{
		if ( nUIIdx < 0 || nUIIdx >= this.m_aUnit.Length ) 
		{
			return;
		}

		if(nUIIdx != -1)
		{
			this.m_aUnit[nUIIdx].m_select.gameObject.SetActive( bShow );
		}
	}

	/// <summary>
	/// Turns on the forbidden marks for the first five party units that break the current stage's
	/// restrictions, and only does so when the current or previous state is EnterTrialTower. It
	/// adds marks but does not remove them for occupied slots, so it relies on UpdateUI having
	/// cleared them first; Stage.m_Stage must be set.
	/// </summary>
	public void TrialPartyCheck()
	{
		// 시험의 탑 진입 상태가 아니면 금지 표시를 모두 끈다
		if ( UIState != CpUI_PartyEx.eState.EnterTrialTower && OldUIState != CpUI_PartyEx.eState.EnterTrialTower )
		{
			for ( int i = 0; i < 5; i++ )
			{
				m_aSlotForbid[i].gameObject.SetActive( false );
			}
			return;
		}

		// 파티 유닛 정보 수집
		CUnitInfo[] Unit_TempInfo = new CUnitInfo[5];
		// Occupied slots are looked up again by serial through User.GetUnit; empty slots stay null
		// and are skipped by every rule below.
		int nUnitCnt = 0;

		for(int i=0; i < 5; ++i)
		{
			if(Party.m_TempParty.CurParty[i].unit == null)
			{
				this.m_aSlotForbid[i].gameObject.SetActive(false);
			}
			else
			{
				nUnitCnt++;

				Unit_TempInfo[i] = User.GetUnit(Party.m_TempParty.CurParty[i].serial);
			}
		}

		// 스테이지 금지 조건 검사 (인덱스별로 조건 종류가 정해짐, 음수는 조건 없음)
		for(int i=0; i < 6; ++i)
		{
			// aEventRate entries 1 to 5 each hold one rule, with the kind of rule set by the
			// entry's index, and a negative value turns that rule off. Entry 0 is read but matches
			// no case.
			if( (int)Stage.m_Stage.tbl.aEventRate[i] < 0 )
			{
				continue;
			}
			
			switch(i)
			{
			// Equal values ban: a unit whose unitDataType equals the table value is marked.
			case 1: // 유닛 데이터 타입
				for(int j = 0; j < 5; ++j)
				{
					if(Unit_TempInfo[j] == null)
					{
						continue;
					}

					if((int)Stage.m_Stage.tbl.aEventRate[i] == (int)Unit_TempInfo[j].tbl.unitDataType )
					{
						this.m_aSlotForbid[j].gameObject.SetActive(true);
					}
				}
				break;

			case 2: // 클래스 타입
				for(int j = 0; j < 5; ++j)
				{
					if(Unit_TempInfo[j] == null)
					{
						continue;
					}

					// For class, values below 4 ban that exact class type. Values 4 to 7 instead
					// allow only one class (Defencer, Attacker, Supporter or Mage) and ban every other
					// class.
					if((int)Stage.m_Stage.tbl.aEventRate[i] < 4 )
					{						
						if( (int)Stage.m_Stage.tbl.aEventRate[i] == (int)Unit_TempInfo[j].tbl.classType )
						{
							this.m_aSlotForbid[j].gameObject.SetActive(true);		
						}
					}
					else if ((int)Stage.m_Stage.tbl.aEventRate[i] == 4 && ( Unit_TempInfo[j].tbl.classType != eClassType.Defencer ) )
					{
						this.m_aSlotForbid[j].gameObject.SetActive(true);
					}
					else if ( (int)Stage.m_Stage.tbl.aEventRate[i] == 5 && ( Unit_TempInfo[j].tbl.classType != eClassType.Attacker ) )
					{
						this.m_aSlotForbid[j].gameObject.SetActive(true);
					}
					else if ( (int)Stage.m_Stage.tbl.aEventRate[i] == 6 && ( Unit_TempInfo[j].tbl.classType != eClassType.Supporter ) )
					{
						this.m_aSlotForbid[j].gameObject.SetActive(true);
					}
					else if ( (int)Stage.m_Stage.tbl.aEventRate[i] == 7 && ( Unit_TempInfo[j].tbl.classType != eClassType.Mage ) )
					{
						this.m_aSlotForbid[j].gameObject.SetActive(true);
					}
				}
				break;

			case 3: // 성별
				// Gender works like the data type rule: a unit whose gender equals the table value
				// is marked.
				for(int j = 0; j < 5; ++j)
				{
					if(Unit_TempInfo[j] == null)
					{
						continue;
					}
					
					if( (int)Stage.m_Stage.tbl.aEventRate[i] == (int)Unit_TempInfo[j].tbl.gender )
					{
						this.m_aSlotForbid[j].gameObject.SetActive(true);		
					}
				}
				break;

			case 4: // 공격 타입
				// Attack type also bans on equality with the table value.
				for(int j = 0; j < 5; ++j)
				{
					if(Unit_TempInfo[j] == null)
					{
						continue;
					}

					if( (int)Stage.m_Stage.tbl.aEventRate[i] == (int)Unit_TempInfo[j].tbl.attackType )
					{
						this.m_aSlotForbid[j].gameObject.SetActive(true);		
					}
				}
				break;

			case 5: // 속성
				// Example: a value of 6 marks every non-Fire unit, while a value of 2 marks only
				// units whose attribute equals 2.
				for(int j = 0; j < 5; ++j)
				{
					if(Unit_TempInfo[j] == null)
					{
						continue;
					}
					
					// For attribute, values below 5 ban that exact attribute. Values 5 to 9
					// instead allow only Tree, Fire, Earth, Iron or Water and ban the rest.
					if((int)Stage.m_Stage.tbl.aEventRate[i] < 5 )
					{
						if( (int)Stage.m_Stage.tbl.aEventRate[i] == (int)Unit_TempInfo[j].tbl.attribute )
						{
							this.m_aSlotForbid[j].gameObject.SetActive(true);		
						}
					}
					else if( (int)Stage.m_Stage.tbl.aEventRate[i] == 5 && ( Unit_TempInfo[j].tbl.attribute != eAttribute.Tree ) )
					{
						this.m_aSlotForbid[j].gameObject.SetActive(true);		
					}
					else if( (int)Stage.m_Stage.tbl.aEventRate[i] == 6 && ( Unit_TempInfo[j].tbl.attribute != eAttribute.Fire ) )
					{
						this.m_aSlotForbid[j].gameObject.SetActive(true);		
					}
					else if( (int)Stage.m_Stage.tbl.aEventRate[i] == 7 && ( Unit_TempInfo[j].tbl.attribute != eAttribute.Earth ) )
					{
						this.m_aSlotForbid[j].gameObject.SetActive(true);		
					}
					else if( (int)Stage.m_Stage.tbl.aEventRate[i] == 8 && ( Unit_TempInfo[j].tbl.attribute != eAttribute.Iron ) )
					{
						this.m_aSlotForbid[j].gameObject.SetActive(true);		
					}
					else if( (int)Stage.m_Stage.tbl.aEventRate[i] == 9 && ( Unit_TempInfo[j].tbl.attribute != eAttribute.Water ) )
					{
						this.m_aSlotForbid[j].gameObject.SetActive(true);		
					}										
				}
				break;
			}
		}
	}


	#region 수호의 제단 스킬


	/// <summary>
	/// The defense skill list always asks for 10 rows; UpdateUI_Slot_Skill hides rows whose skill
	/// entry has no table data.
	/// </summary>
	public void UpdateUI_Skill()
	{
		m_CpUIList_Skill.m_nItemCnt = 10;
		m_CpUIList_Skill.Reposition();
		m_CpUIList_Skill.UpdateListAll();
	}

	/// <summary>
	/// Fills pooled skill row nListIdx from DefenseDungeon.m_aDefenseSkill[nDataIdx]. Name text
	/// comes from the table in the current language, the description from SkillSys with no owner
	/// and the argument 0, and the icon from the skill icon atlas. Rows past 10 or without table
	/// data are hidden.
	/// </summary>
	public void UpdateUI_Slot_Skill( int nListIdx , int nDataIdx )
	{
		if( nListIdx < 0 || nListIdx >= this.m_CpUI_SkillSlot.Length ) 
		{
			CpDebug.Log( nDataIdx );
			return;
		}
		
		if( nDataIdx < 0 || nDataIdx >= 10 ) 
		{
			this.m_CpUI_SkillSlot[ nListIdx ].gameObject.SetActive( false );
			return;
		}
		if( DefenseDungeon.m_aDefenseSkill[ nDataIdx ].tbl == null) 
		{
			this.m_CpUI_SkillSlot[ nListIdx ].gameObject.SetActive( false );
			return;
		}

		this.m_CpUI_SkillSlot[ nListIdx ].gameObject.SetActive(true);
		Utility.SetTextWithFont(m_CpUI_SkillSlot[nListIdx].m_ulSkillName, DefenseDungeon.m_aDefenseSkill[ nDataIdx ].tbl.aName[(int)Main.m_eLanguage], true, true);
		Utility.SetTextWithFont(m_CpUI_SkillSlot[nListIdx].m_ulSkillDesc, SkillSys.GetSkillDescription(null, DefenseDungeon.m_aDefenseSkill[ nDataIdx ].tbl, 0), true, true);
		UITexture utSkillIcon = m_CpUI_SkillSlot[nListIdx].m_utSkillIcon;
		CpTweenCmd.Texture(utSkillIcon.gameObject, "UITexture_Icon_Skill", DefenseDungeon.m_aDefenseSkill[ nDataIdx ].tbl.icon, 0.0f, false, eShader.Alpha ); 
	}

	#endregion

	/// <summary>
	/// Like the list part of UpdateUI_HeroManagement_EditParty, but it skips sorting and tab
	/// styling and also repositions rows and resets the scroll position, snapping the list to its
	/// start for the current hero or pet count.
	/// </summary>
	public void UnitListPosReset()
	{
		int nUnitCnt;

		switch(CpUI_PartyEx.ListState)
		{
		case eListState.Pet:
			nUnitCnt = User.GetPetCnt();
			break;

		case eListState.Hero:
		default:
			nUnitCnt = User.GetUnitCnt();
			break;
		}

		m_CpUIList_Unit.m_nStartLineIdx = 0;
		m_CpUIList_Unit.m_nItemCnt = nUnitCnt;
		m_CpUIList_Unit.Reposition();
		m_CpUIList_Unit.UpdateListAll();
		m_upPanelUnit.DisableSpring();
		m_upPanelUnit.ResetPosition();
	}

	/// <summary>
	/// For Normal stages it shows the clear condition title and a formatted condition; other stage
	/// types hide both labels. A value below 1 is shown as a percentage, so 0.5 formats as 50,
	/// while 3 formats as 3. An empty condition string hides the text but keeps the title.
	/// </summary>
	public void UpdateUI_ClearProc()
	{
		CStageData Data_Stage = Stage.m_Stage.tbl;

		if( Data_Stage.StageType == eStageType.Normal )
		{
			m_ulClearProc.gameObject.SetActive(true);
			m_ulClearTitle.gameObject.SetActive(true);

			string sClearProc = Get_ClearProc_Str(Data_Stage.nClearProc);

			if( sClearProc == string.Empty )
			{
				m_ulClearProc.gameObject.SetActive(false);
			}
			else if( Data_Stage.fClearProc < 1f )
			{
				Utility.SetTextWithFont( m_This.m_ulClearProc, string.Format(sClearProc, Data_Stage.fClearProc * 100f), true, true );
			}
			else
			{
				Utility.SetTextWithFont( m_This.m_ulClearProc, string.Format(sClearProc, Data_Stage.fClearProc), true, true );
			}
		}
		else
		{
			m_ulClearProc.gameObject.SetActive(false);
			m_ulClearTitle.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Maps a clear type to its localized format string. None and unlisted types return an empty
	/// string, which makes UpdateUI_ClearProc hide the condition text.
	/// </summary>
	private string Get_ClearProc_Str( eStageClearType clearType )
	{
		string sClearProc = string.Empty;

		switch(clearType)
		{
		case eStageClearType.None:
			Debug.Log("클리어조건없음.");
			break;
		case eStageClearType.All_Survive:
			sClearProc = KW.Get("STR_Area_ClearIF00");
			break;
		case eStageClearType.Keep_Party_Hp:
			sClearProc = KW.Get("STR_Area_ClearIF01");
			break;
		case eStageClearType.Not_All_Mem:
			sClearProc = KW.Get("STR_Area_ClearIF02");
			break;
		case eStageClearType.None_Active:
			sClearProc = KW.Get("STR_Area_ClearIF03");
			break;
		case eStageClearType.None_Special:
			sClearProc = KW.Get("STR_Area_ClearIF04");
			break;
		case eStageClearType.Kill_Boss_Skill:
			sClearProc = KW.Get("STR_Area_ClearIF05");
			break;
		case eStageClearType.Kill_Boss_Special:
			sClearProc = KW.Get("STR_Area_ClearIF06");
			break;
		case eStageClearType.Party_Make_Mon:
			sClearProc = KW.Get("STR_Area_ClearIF07");
			break;
		default:
			break;
		}

		return sClearProc;
	}
}
