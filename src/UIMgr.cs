/*
 * Keeps one screen of the game UI active at a time and gives it a back button. It records the
 * current screen and sub-state in static fields, and pushes the outgoing screen into a 50-slot
 * ring buffer of history. Show hides every other screen, closes shared overlays and calls the
 * per-screen Show_ helper. Return closes any open sub-popup first, then walks the history
 * backwards, with ProcReturn deciding which entries to skip. Awake must run before the static
 * methods that use the singleton, because it sets the instance and the horizontal resolution rate.
 * That rate feeds UISize and AdjustUISize, and the tween helpers are small fade, scale and slide
 * wrappers.
 */
using UnityEngine;
using System.Collections;

//--------------------------------------------------------------------
// 이름 : UIMgr
// 용도 : UI 관리
// 버전 : 1.0
//--------------------------------------------------------------------
public class UIMgr : MonoBehaviour 
{
	// 전역변수 
	public const int UI_HISTORY_CNT 						= 50;										// UI 히스토리 갯수

	// 전역변수 (static)
	static UIMgr 					m_This					= null;										// 싱글톤 체크
	/// <summary>
	/// Index of the most recently written history slot. SetHistoryInfo advances it before writing,
	/// so the first push goes into slot 1, not slot 0.
	/// </summary>
	static int 						m_nCurHistoryIdx		= 0;										// 현재 히스토리 인덱스
	/// <summary>
	/// Fixed ring of UI_HISTORY_CNT entries, written in place. When the buffer wraps, the oldest
	/// entries are overwritten without any notice.
	/// </summary>
	static sUIHistory[] 			m_aUIHistory			= new sUIHistory[UI_HISTORY_CNT];			// UI 히스토리 배열
	/// <summary>
	/// Screen currently shown. It starts as Lobby and changes only inside Show.
	/// </summary>
	static eUI 						m_CurUIState 			= eUI.Lobby;								// 현재 UI 상태
	/// <summary>
	/// Sub-state passed along with the current screen. Its meaning depends on which screen is
	/// current.
	/// </summary>
	static int 						m_nCurUISubState		= 0;										// 현재 UI 서브 상태
	/// <summary>
	/// Actual screen width divided by the width a 1280x720 layout would have at the current height.
	/// It stays 1.0 on an exact 16:9 screen.
	/// </summary>
	static float 					m_fResRate				= 1.0f;										// 해상도 비율
	
	// 변수
	public GameObject 				UI_CAMERA				= null;										// UI 카메라
	/// <summary>
	/// Root for ordinary UI. Only its x scale is stretched by the resolution rate.
	/// </summary>
	public GameObject 				UI_Normal				= null;										// UI 노말
	/// <summary>
	/// Root for clipped UI, exposed through UIClipping. This class does not scale it directly.
	/// </summary>
	public GameObject	 			UI_Clipping				= null;										// UI 클리핑
	public Material					m_matNanumBarunGothicBold			= null;					// 나눔 바른 고딕 머티리얼
	public Texture					m_texNanumBarunGothicBold			= null;					// 나눔 바른 고딕 텍스쳐
	public Material					m_matNanumGothicBold				= null;					// 나눔 고딕 머티리얼
	public Texture					m_texNanumGothicBold				= null;					// 나눔 고딕 텍스쳐
	/// <summary>
	/// Filled in Awake by a shader name lookup. It is static, so it is shared across instances.
	/// </summary>
	public static Shader 			m_DynamicFontShader 				= null;					// 다이나믹 폰트 셰이더


	// 프로퍼티 (static)
	public static UIMgr  			Instance 				{ get { return m_This;			} }	// UIMgr
	/// <summary>
	/// Read-only view of the rate computed in Awake or UISize.
	/// </summary>
	public static float				fResRate				{ get { return m_fResRate;		} }	// 해상도 비율
	/// <summary>
	/// Read-only view of the current screen. Only Show writes it.
	/// </summary>
	public static eUI				CurUIState				{ get { return m_CurUIState;	} }	// 현재 UI 상태
	public static int				nCurUISubState			{ get { return m_nCurUISubState;} }	// 현재 UI 서브 상태
	/// <summary>
	/// Returns null rather than throwing when no instance has awoken. ToggleAll relies on this.
	/// </summary>
	public static GameObject		UICamera				{ get { if(m_This != null) return m_This.UI_CAMERA;   return null; }}		// UI 카메라
	/// <summary>
	/// Same null-when-no-instance rule as UICamera.
	/// </summary>
	public static GameObject		UINormal				{ get { if(m_This != null) return m_This.UI_Normal;   return null; }}		// UI 노말
	/// <summary>
	/// Same null-when-no-instance rule as UICamera.
	/// </summary>
	public static GameObject		UIClipping				{ get { if(m_This != null) return m_This.UI_Clipping; return null; }}		// UI 클리핑
	
	
	//--------------------------------------------------------------------
	// 이름 : Awake()
	// 버전 : 1.0
	// 내용 : Awake
	//-------------------------------------------------------------------- 
	public void Awake()
	{
		// A second instance is only logged, not blocked. The next line still overwrites the
		// singleton, so the last instance to awake wins.
		if(m_This != null) 			CpDebug.Log("중복 생성되어서는 안됩니다.");
        // Must be set before any static member that dereferences m_This is called.
        m_This = this;
		// 해상도 조정
        float curWidth = (float)Screen.width;
		// Works from the real pixel size; only the height feeds the 16:9 reference width.
		float curHeight = (float)Screen.height;
		// Width a 1280x720 design would need at this height. For example, a height of 1080 gives
		// 1280*1080/720 = 1920.
		float newWidth = 1280.0f * curHeight / 720.0f;
		// At 2340x1080 the rate is 2340/1920 = 1.21875. At 1024x768 the reference width is about
		// 1365.33, so the rate is 0.75.
		m_fResRate = curWidth/newWidth;
		// Only the x axis is stretched; y and z stay at 1.
		m_This.UI_Normal.transform.localScale = new Vector3(m_fResRate, 1.0f, 1.0f);

		// 다이나믹 폰트 UI용 셰데가 포함된 번들파일이 로딩이 작게 나와서 에셋에서 찾기로 변경
		m_DynamicFontShader = Shader.Find("GUI/Text Shader");

		// 폰트 초기화
		GC_Font.Init_Font();
		// Font setup runs on every Awake, duplicates included, after the rate and shader are in
		// place.
		GC_Font.Init_Scale();
        
	}

	//--------------------------------------------------------------------
	// 이름 : StartPreAsynLoad()
	// 버전 : 1.0
	// 내용 : UI 미리 로딩
	//-------------------------------------------------------------------- 
	public static IEnumerator StartPreAsynLoad()
	{
		// Each LoadAsync runs as its own coroutine on the singleton, so all loads run at the same
		// time and this method waits for none of them. m_This must already be set, or this throws.
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "PartyEx" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "PartyEx_UnitSlot" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "PartyEx_FriendSlot" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "PartyEx_EndlessParty" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "PartyEx_SkillSlot" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "UnitProfile" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Reward_Quest" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Friend" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Friend_Item" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "GiftNoteBox" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "GiftNoteBox_GiftItem" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "GiftNoteBox_NoteItem" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Inven_Item" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Inven_Item_ItemSlot" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Inven_Item_CardSlot" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Inven_Item_PieceSlot" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Inven_Item_EssenceSlot" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Quest" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Quest_Item" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Store" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Store_Item" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Book" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Book_UnitSlot" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Book_ItemSlot" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Book_CardSlot" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Book_PetSlot" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "WorldMap" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "WorldMap_StageInfo" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "WorldMap_StageSlot" , eLoadType.AssetBundle ));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Tooltip_Unit", eLoadType.AssetBundle));
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "Tooltip_Unit_UnitSlot", eLoadType.AssetBundle));
		// LobbyEx is the last bundle queued. The list of names here is the whole preload set.
		m_This.StartCoroutine(ResourceMgr.LoadAsync("UI", "LobbyEx", eLoadType.AssetBundle));

		// Yields once and ends. A caller that yields on this coroutine resumes before the loads
		// have finished.
		yield return null;
	}

	//--------------------------------------------------------------------
	// 이름 : UISize()
	// 버전 : 1.0
	// 내용 : UI 사이즈 설정
	//-------------------------------------------------------------------- 
	public static void UISize()
	{
		// Does nothing before Awake has set the singleton.
		if(m_This == null){ 
			return;
		}

		// 해상도 비율 조정
		float curWidth = (float)Screen.width;
		// Same 16:9 reference calculation as Awake. Call it again after the window size changes.
		float curHeight = (float)Screen.height;
		float newWidth = 1280.0f * curHeight / 720.0f;
		// Overwrites the shared rate. Objects already passed to AdjustUISize keep their old scale
		// until they are adjusted again.
		m_fResRate = curWidth/newWidth;

		// UI_Normal 조정
		m_This.UI_Normal.transform.localScale = new Vector3(m_fResRate, 1.0f, 1.0f);
	}
	
	//--------------------------------------------------------------------
	// 이름 : AdjustUISize()
	// 버전 : 1.0
	// 내용 : UI 사이즈 해상도에 맞게 설정
	//-------------------------------------------------------------------- 
	public static void AdjustUISize(GameObject ui)
	{
		// A null object is ignored.
		if(ui == null) 						return;
		
		// 일반 UI는 전체 크기만 조정
		if(ui.tag != "ui_clipping")
		{
			// An object not tagged ui_clipping has its own transform stretched on x, and the value
			// is set absolutely.
			ui.transform.localScale = new Vector3(m_fResRate, 1.0f, 1.0f);
		}
		// 클리핑 UI는 클리핑 레인지와 내부 scale만 조정
		else
		{
			// scale 조정
			Transform t = ui.transform.FindChild("scale");
			// A clipping UI without a "scale" child still has its clipping panels adjusted below.
			if(t != null)
			{
				t.localScale = new Vector3(m_fResRate, 1.0f, 1.0f);
			}
			
			// clipping panel 찾기 
			string name = string.Empty;
			// Only direct children are checked. A panel nested deeper is not found.
			for(int i = 0; i < ui.transform.childCount; ++i) 
			{
				name = string.Empty;
				// The match is on the child's name, not on its components.
				name = ui.transform.GetChild(i).name;
					
				// Substring match, so a child named like "panel_clipping_2" also qualifies.
				bool bl = name.Contains("panel_clipping");
				if(bl)
				{
					t = ui.transform.GetChild(i);
					// The clipping range is multiplied, not set. Calling this twice on the same
					// object compounds the stretch, so each instance should be adjusted once.
					AdjustUISize_Clipping(t, m_fResRate);
				}
			}
		}
	}
	
	//--------------------------------------------------------------------
	// 이름 : AdjustUISize_Clipping()
	// 버전 : 1.0
	// 내용 : UI 사이즈 해상도에 맞게 설정
	//-------------------------------------------------------------------- 
	public static void AdjustUISize_Clipping(Transform t, float fResRate)
	{
		// A null transform is ignored.
		if(t == null)						return;
		// Looks up the clipping panel component on this transform.
		UIPanel up = t.GetComponent<UIPanel>();
		// A transform without a UIPanel is left untouched, including any "scale" child it has.
		if(up == null)						return;
		
		// 클리핑 범위 조정
		up.clipRange = new Vector4(up.clipRange.x * fResRate, up.clipRange.y,up.clipRange.z * fResRate, up.clipRange.w);
		
		// scale 조정
		t = up.transform.FindChild("scale");
		// The panel's range is already scaled even when no "scale" child exists.
		if(t != null)
		{
			// Unlike the clip range, this scale is assigned rather than multiplied, so repeating
			// the call leaves it the same.
			t.localScale = new Vector3(fResRate, 1.0f, 1.0f);
		}		
	}
	
	//--------------------------------------------------------------------
	// 이름 : ApplyShader
	// 버전 : 1.0
	// 내용 : 쉐이더 적용
	//-------------------------------------------------------------------- 		
	public static void ApplyShader(GameObject Res)
	{
		// A null object is ignored.
		if(Res == null) 		 							return;
		// The true argument includes renderers on inactive children, so hidden parts of the object
		// are also processed.
		Renderer[] kRenderer = Res.transform.GetComponentsInChildren<Renderer>(true);
		// Goes through every renderer found, one at a time.
		for(int j = 0; j < kRenderer.Length; ++j)							// 모든 렌더러 체크 
		{ 
			// 머티리얼 적용
			if(kRenderer[j].sharedMaterials == null)						continue;
			// Each material slot of the renderer is checked.
			for(int k = 0; k < kRenderer[j].sharedMaterials.Length; ++k)	// 모든 머티리얼 체크             
			{                                                               
                // Empty material slots are skipped.
                if (kRenderer[j].sharedMaterials[k] != null)
                {
                    // Looks up a shader by the name the material already uses, and uses that
                    // lookup's result in place of the existing reference.
                    Shader shader = Shader.Find(kRenderer[j].sharedMaterials[k].shader.name);
                    // When the name does not resolve, the material keeps its current shader.
                    if (shader == null)
                    {
                        // Logs the unresolved shader name so it can be traced, then moves on to
                        // the next slot.
                        CpDebug.Log(kRenderer[j].sharedMaterials[k].shader.name);
                        continue;
                    }

                    // The shared material is changed, so every renderer that uses this material
                    // sees the new shader.
                    kRenderer[j].sharedMaterials[k].shader = shader;

                }
			}
		}
		kRenderer = null;
	}

	/// <summary>
	/// Pushes the screen being left, not the one being entered. It must therefore run before Show
	/// overwrites m_CurUIState.
	/// </summary>
	public static void SetHistoryInfo(eUI state)
	{
        // The listed screens, when shown again while already current, push nothing. Tab changes
        // inside them add no back step.
        if (CurUIState == state)
        {
            switch(state)
            {
                // The other screens push a duplicate entry when re-shown, for example Inven_Item
                // going from sub-state 0 to 2.
                case eUI.Quest: 
                case eUI.Friend: 
                case eUI.GiftNote:
                case eUI.Store:
                case eUI.UnitUpgrade:
                case eUI.UnitEvolution:
                case eUI.Guild:
                case eUI.GuildManager:
                // Leaves both the history and the index unchanged.
                return;

                default:
				break;
			}
		}

		// Advances first and then writes, so the index always points at the newest entry.
		++m_nCurHistoryIdx;
		// Wraps at UI_HISTORY_CNT. The 50th push lands in slot 0 and the 51st overwrites slot 1,
		// the first entry ever written.
		if(m_nCurHistoryIdx >= UI_HISTORY_CNT) 
		{
			// From here on the ring keeps only the most recent 50 screens.
			m_nCurHistoryIdx = 0;
		}
		
		// 상태 저장
		m_aUIHistory[m_nCurHistoryIdx].state = m_CurUIState;
		// The sub-state is stored alongside the state, so Return can restore the exact tab.
		m_aUIHistory[m_nCurHistoryIdx].nSubState  = m_nCurUISubState;
	}

	//--------------------------------------------------------------------
	// 이름 : Show()
	// 버전 : 1.0
	// 내용 : UI show
	//-------------------------------------------------------------------- 
	public static void Show(eUI state, int nSubState = 0, bool bHistory = true, int nUnitIdx = 0 )
	{
		// UI 설정 순서를 지키지 않으면 생기는 문제가 있음
		
		// 1. 히스토리 저장
		if(bHistory) 				SetHistoryInfo(state);
		
		// 2. 상태 저장 
		eUI lastState = m_CurUIState;
		// The previous state stays in lastState; the switch checks below compare against it.
		m_CurUIState = state;
		// Stored before the helpers run, so any code reading CurUIState during them sees the new
		// screen.
		m_nCurUISubState = nSubState;
		
		// 3. 범용 UI 삭제
		Webview.Show(false, string.Empty);
		// Closed with sub-state 0.
		Statistics.Show(false, 0);
		// Closed with sub-state 0.
		AreaMap.Show(false, 0);
		// Closes the stage-clear view as a shared overlay.
		Stage.ShowStageClear(false);
		// Ends any running reward sequence.
		RewardSys.End();
		// Closes the quest reward popup.
		CpUI_QuestReward.Show(false);
		// Battle options close here, so they never survive a screen change.
		CpUI_BattleOption.Show(false);
		// The lose type argument only goes along with the hide call.
		CpUI_Tutorial_Lose.Show(false, eLoseType.Lose1_10);
		// Closes the explore tooltip.
		TooltipExplore.Show(false);
		
		// 상세 정보 닫기
		if((int)state != (int)eUI.Inven_Item && (int)state != (int)eUI.Store)
		{
			// The right-side item tooltip stays open only for Inven_Item and Store. For example,
			// Show(Store) keeps it and Show(Lobby) closes it.
			TooltipItem.Close(eTTSide.Right);
		}
		else if((int)state == (int)eUI.Inven_Item && nSubState == 3)  // 서브 메뉴가 장착화면이라면
		{
			// Inven_Item closes the tooltip only for sub-state 3. Other inventory sub-states keep
			// it.
			TooltipItem.Close(eTTSide.Right);
		}
		
		// 유닛 하위 UI로 식별용
		bool isUpgradeSubUI = false;
		// Marks moves out of UnitUpgrade into one of its four sibling unit screens.
		if((int)lastState == (int)eUI.UnitUpgrade)
		{
			// Only Succession, Enchant, Transcendence and Evolution count as siblings here.
			if((int)m_CurUIState == (int)eUI.UnitSuccession ||
				(int)m_CurUIState == (int)eUI.UnitEnchant ||
				(int)m_CurUIState == (int)eUI.UnitTranscendence||
				(int)m_CurUIState == (int)eUI.UnitEvolution)
			{
				// For example, UnitUpgrade to UnitEnchant sets this flag to true.
				isUpgradeSubUI = true;
			}
		}

		// Marks the reverse move, from a sibling screen back into UnitUpgrade.
		if((int)m_CurUIState == (int)eUI.UnitUpgrade)
		{
			// Uses the same four siblings as the forward check.
			if((int)lastState == (int)eUI.UnitSuccession ||
				(int)lastState == (int)eUI.UnitEnchant ||
				(int)lastState == (int)eUI.UnitTranscendence||
				(int)lastState == (int)eUI.UnitEvolution)
			{
				// The flag goes both to the UnitUpgrade hide call and to Show_UnitUpgrade as its
				// third argument.
				isUpgradeSubUI = true;
			}
		}
		
		// 편성 switch로
		if((int)lastState != (int)m_CurUIState && (int)m_CurUIState == (int)eUI.Party)
		{
			// 동료 가져오기 상태값 바꾸기
			Party.ProcEnterUI();	
		}
		
		// 6. 새로운 UI 출력
		// 로그인관련 삭제
		if((int)state != (int)eUI.LogIn)				{ LogIn.Show(false, LogIn.eUISubState.CNT, false); }
		// Hides the patch screen unless it is the target.
		if((int)state != (int)eUI.Patch)				{ CpUI_Patch.Show(false, 0, false); }
		// Hides the world map unless it is the target.
		if((int)state != (int)eUI.World)				{ WorldMap.Show(false, 0, false);	}									
		// Hides the lobby unless it is the target.
		if((int)state != (int)eUI.Lobby)				{ CLobby.Show(false, false);		}
		// Hides the battle info screen unless it is the target.
		if((int)state != (int)eUI.BattleInfo)			{ BattleInfo.Show(false, 0, false);		}
		// Hides the battle record screen unless it is the target.
		if((int)state != (int)eUI.BattleRecord)			{ BattleRecord.Show(false, 0, false); 	}
		// Hides the item inventory unless it is the target.
		if((int)state != (int)eUI.Inven_Item)			{ InvenItem.Show(false, 0, 0, false);	}
		// The hide receives isUpgradeSubUI in place of the usual false, so leaving for a sibling
		// screen uses a different third argument.
		if((int)state != (int)eUI.UnitUpgrade)			{ UnitUpgrade.Show(false, 0, isUpgradeSubUI);		}
		// Hides unit evolution unless it is the target.
		if((int)state != (int)eUI.UnitEvolution)		{ UnitEvolution.Show(false, 0, false);	}
		// Hides unit succession unless it is the target.
		if((int)state != (int)eUI.UnitSuccession)		{ UnitSuccession.Show(false, 0, false);	}
		// Hides unit enchant unless it is the target.
		if((int)state != (int)eUI.UnitEnchant)			{ UnitEnchant.Show(false, 0, false);	}
		// Hides unit transcendence unless it is the target.
		if((int)state != (int)eUI.UnitTranscendence)	{ UnitTranscendence.Show(false, 0, false);	}
		// Hides the unit profile unless it is the target.
		if((int)state != (int)eUI.UnitProfile)			{ UnitProfile.Show(false, 0, false);	}
		// Hides the user profile unless it is the target.
		if((int)state != (int)eUI.UserProfile)			{ UserProfile.Show(false, 0, false);	}
		// Receives the sub-state of the screen being entered, not its own.
		if((int)state != (int)eUI.Quest)				{ Quest.Show(false, nSubState, false);	}
		// Also receives the new screen's sub-state.
		if((int)state != (int)eUI.Friend)				{ Friend.Show(false, nSubState, false);	}
		// Also receives the new screen's sub-state.
		if((int)state != (int)eUI.GiftNote)				{ GiftNote.Show(false, nSubState, false);	}
		// Hides the party screen unless it is the target.
		if((int)state != (int)eUI.Party)				{ Party.Show(false, 0, false);			}
		// Hides the battle view unless it is the target.
		if((int)state != (int)eUI.Battle)				{ Stage.ShowBattle(false, 0, false);	}
		// Hides the stage-clear view unless it is the target.
		if((int)state != (int)eUI.StageClear)			{ Stage.ShowStageClear(false, false);	}
		// Hides the store unless it is the target.
		if((int)state != (int)eUI.Store)				{ Store.Show(false, 0);					}
		// Hides the arena unless it is the target.
		if((int)state != (int)eUI.BattleArena)			{ BattleArena.Show(false, false);		}
		// Hides the wanted screen unless it is the target.
		if((int)state != (int)eUI.Wanted)				{ WantedSys.Show(false, 0, false);		}
		// Hides the endless dungeon unless it is the target.
		if((int)state != (int)eUI.EndlessDungeon)		{ EndlessDungeon.Show(false, 0, false);		}
		// Hides the labyrinth unless it is the target.
		if((int)state != (int)eUI.Labyrinth)			{ Labyrinth.Show(false, 0, false);		}
		// Hides the trial tower unless it is the target.
		if((int)state != (int)eUI.TrialTower)			{ TrialTower.Show(false);				}
		// Hides the event dungeon unless it is the target.
		if((int)state != (int)eUI.EventDungeon)			{ EventDungeonMgr.Show(false, 0, false); }
		// Hides the item option reset screen unless it is the target.
		if((int)state != (int)eUI.ItemResetOption)		{ CpResetItemOption.Show(false, eUIType.ResetOption, false); }
		// Hides the book unless it is the target.
		if((int)state != (int)eUI.Book)					{ Book.Show(false, 0, 0, false);		}
		// Guild is hidden twice, with sub-states 0 and 4, so both of those views are closed.
		if((int)state != (int)eUI.Guild)				{ Guild.Show(false, 0, false);
																// The second hide, with sub-state 4.
																Guild.Show(false, 4, false);	}
		// Hides guild manager unless it is the target.
		if((int)state != (int)eUI.GuildManager)			{ Guild.GuildManagerShow(false, 0, false); }
		// Hides the guild store unless it is the target.
		if((int)state != (int)eUI.GuildStore)			{ Guild.GuildStoreOpen(false); 			}
		// Hides guild skill unless it is the target.
		if((int)state != (int)eUI.GuildSkill)			{ Guild.GuildSkillOpen(false); 			}
		// Hides guild war unless it is the target.
		if((int)state != (int)eUI.GuildWar)			    { Guild.GuildWarOpen(false, 0); 		}
		// Hides guild raid unless it is the target.
		if((int)state != (int)eUI.GuildRaid)			{ Guild.GuildRaidOpen(false, 0);}
		// Hides guild war info unless it is the target.
		if((int)state != (int)eUI.GuildWarInfo)			{ Guild.GuildWarInfoOpen(false); 		}
		// Hides the defense dungeon unless it is the target.
		if((int)state != (int)eUI.DefenseDungeon)		{ DefenseDungeon.Show(false, 0, false); }
		// Hides the character board unless it is the target.
		if((int)state != (int)eUI.CharBoard)			{ CharBoard.Show(false, 0, false); } 
		// Hides the refresh store unless it is the target.
		if((int)state != (int)eUI.RefreshStore)			{ RefreshStore.Show(false, 0); } 
		// Hides VIP info unless it is the target.
		if((int)state != (int)eUI.VipInfo)				{ VipInfo.Show(false, 0); } 
		// Hides raid selection unless it is the target.
		if((int)state != (int)eUI.SelectRaid)			{ SelectRaid.Show(false, 0, 0, false); } 
		// Hides the real-time raid unless it is the target.
		if((int)state != (int)eUI.RealTimeRaid)			{ RealTimeRaid.Show(false, 0, false);	} 
		// Hides the mission screen unless it is the target.
		if((int)state != (int)eUI.Missioin)				{ Mission.Show(false, 0, false);} 
		// Hides the soul scroll screen unless it is the target.
		if((int)state != (int)eUI.SoulScroll)			{ SoulScroll.Show(false);	}
		// Hides the raid waiting panel unless it is the target.
		if((int)state != (int)eUI.RealRaidWating)		{ RaidWating.Show(false, 0, false);}  

		// Dispatches to the helper for the target. A state with no case here shows nothing, yet it
		// still becomes the current state.
		switch(state)
		{
		// The sub-state is forwarded to every helper that takes one.
		case eUI.LogIn:					Show_LogIn(nSubState); 					break;
		case eUI.Patch:					Show_Patch(nSubState);					break;
		case eUI.BattleInfo:			Show_BattleInfo(nSubState);				break;
		case eUI.BattleRecord:			Show_BattleRecord(nSubState);			break;
		// The lobby helper also closes the unit tooltip and item making.
		case eUI.Lobby:					Show_Lobby(nSubState); 					break;
		case eUI.World:					Show_World(nSubState); 					break;
		// Only the inventory also receives the unit index.
		case eUI.Inven_Item:			Show_Inven_Item(nSubState, nUnitIdx); 	break;
		// Opens unit evolution.
		case eUI.UnitEvolution:			Show_UnitEvolution(nSubState);			break;
		// The sibling flag becomes bDestroyImmediately for the upgrade screen.
		case eUI.UnitUpgrade:			Show_UnitUpgrade(nSubState, isUpgradeSubUI);		break;
		// Opens unit succession.
		case eUI.UnitSuccession:		Show_UnitSuccession(nSubState);			break;
		// Opens unit enchant.
		case eUI.UnitEnchant:			Show_UnitEnchant(nSubState);			break;
		// Opens unit transcendence.
		case eUI.UnitTranscendence:		Show_UnitTranscendence(nSubState);		break;
		// Opens the unit profile.
		case eUI.UnitProfile:			Show_UnitProfile(nSubState); 			break;
		// Opens the user profile.
		case eUI.UserProfile:			Show_UserProfile(nSubState); 			break;
		// Opens the party screen.
		case eUI.Party:					Show_Party(nSubState);					break;
		// Opens the battle view.
		case eUI.Battle:				Show_Battle(nSubState);					break;
		// Opens the stage-clear view.
		case eUI.StageClear:			Show_StageClear(nSubState);				break;
		// Opens the quest screen.
		case eUI.Quest:					Show_Quest(nSubState); 					break;
		// Opens the friend screen.
		case eUI.Friend:				Show_Friend(nSubState);					break;
		// Opens the gift note screen.
		case eUI.GiftNote:				Show_GiftNote(nSubState);				break;
		// Opens the opening screen.
		case eUI.Opening:				Show_Opening(nSubState);				break;
		// Opens the store.
		case eUI.Store:					Show_Store(nSubState); 					break;
		// Opens the arena.
		case eUI.BattleArena:			Show_BattleArena(nSubState);			break;
		// Opens the wanted screen.
		case eUI.Wanted:				Show_Wanted(nSubState);					break;
		// Opens the endless dungeon.
		case eUI.EndlessDungeon:		Show_EndlessDungeon(nSubState);			break;
		// The helpers called with empty parentheses ignore the caller's sub-state.
		case eUI.Labyrinth:				Show_Labyrinth(  );						break;
		// Opens the trial tower.
		case eUI.TrialTower:			Show_TrialTower(  );					break;
		// Opens the event dungeon.
		case eUI.EventDungeon:			Show_EventDungeon(  );					break;
		// Opens the book.
		case eUI.Book:					Show_Book(  );							break;
		// Opens the guild.
		case eUI.Guild:					Show_Guild( nSubState );				break;
		// Opens guild manager.
		case eUI.GuildManager:        	Show_GuildManager( nSubState );    		break;
		// Opens the guild store.
		case eUI.GuildStore:          	Show_GuildStore(  );    				break;
		// Opens guild skill.
		case eUI.GuildSkill:          	Show_GuildSkill(  );    				break;
        // Opens guild war.
        case eUI.GuildWar:          Show_GuildWar(  );    				    break;
        // Opens guild raid.
        case eUI.GuildRaid:				Show_GuildRaid( nSubState );			break;
        // Opens guild war info.
        case eUI.GuildWarInfo:			Show_GuildWarInfo(  );			        break;		
		// Opens the defense dungeon.
		case eUI.DefenseDungeon:		Show_DefenseDungeon( );					break;		
		// Opens the character board.
		case eUI.CharBoard:         	Show_CharBoard( );					    break;	
		// Opens the refresh store.
		case eUI.RefreshStore:			Show_RefreshStore( nSubState  );		break;	
		// Opens VIP info.
		case eUI.VipInfo:				Show_VipInfo( );						break;	
		// Opens raid selection.
		case eUI.SelectRaid:			Show_SelectRaid(  );					break;
		// Opens the real-time raid.
		case eUI.RealTimeRaid:			Show_RealTimeRaid(  );					break;
		// Opens the mission screen.
		case eUI.Missioin:				Show_Mission(  );						break;	
		// Opens the soul scroll screen.
		case eUI.SoulScroll:			Show_SoulScroll(  );					break;
		// Opens the raid waiting panel.
		case eUI.RealRaidWating:		Show_RealRaidWating(  );				break;
		
		}

		// 스킬 강화 사용자정보 출력문제
		if((int)m_CurUIState == (int)eUI.UnitProfile)
		{
			// UnitProfile with sub-state 1 is reported to the tray as Book. Only the local copy
			// changes, so m_CurUIState stays UnitProfile.
			if(nSubState == 1)  // 도감
			{
				// Changes only the value passed to the tray below.
				state = eUI.Book;
			}
		}

		// 최상단라인 유저정보
		Show_TrayUserInfo(state, nSubState);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Toggle
	// 버전 : 1.0
	// 내용 : 토글
	//-------------------------------------------------------------------- 
	public static void Toggle(eUI state)
	{
		// Showing the current screen again acts as back. Any other screen is shown with the
		// defaults, which record history.
		if(m_CurUIState == state)  // 현재 UI 이면 닫기
		{
			// Goes back through the same path as the back button.
			Return();
		}
		else
		{
			// Shows the screen with default sub-state and history on.
			Show(state);
		}
	}
	
	//--------------------------------------------------------------------
	// 이름 : ToggleAll()
	// 버전 : 1.0
	// 내용 : UI 카메라 토글
	//-------------------------------------------------------------------- 
	public static void ToggleAll()
	{
		// Nothing happens before the singleton exists or when no camera is assigned.
		if(UICamera == null) 		return;
		// Flips the camera's active flag, so the whole UI hides or shows in one step.
		UICamera.SetActive(!NGUITools.GetActive(UICamera));
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_TrayUserInfo()
	// 버전 : 1.0
	// 내용 : 최상단라인 유저정보
	//-------------------------------------------------------------------- 
	public static void Show_TrayUserInfo(eUI state, int nSubstate)
	{
		// The listed screens show the tray with the state as an int plus the sub-state.
		switch(state)
		{
		// Listed screens get the tray; the rest fall to the hide below.
		case eUI.Lobby:				
		case eUI.BattleInfo:		
		case eUI.BattleRecord:		
		case eUI.World:				
		case eUI.Inven_Item:		
		case eUI.UnitUpgrade:		
		case eUI.UnitSuccession:	
		case eUI.UnitEvolution:		
		case eUI.UnitEnchant:			
		case eUI.UnitTranscendence:	
		case eUI.UnitProfile:		
		case eUI.UserProfile:		
		case eUI.Party:				
		case eUI.Quest:				
		case eUI.Friend:			
		case eUI.GiftNote:			
		case eUI.Store:
		case eUI.BattleArena:
		case eUI.Wanted:
		case eUI.EndlessDungeon:
		case eUI.Labyrinth:
		case eUI.Book:
		case eUI.TrialTower:
		case eUI.EventDungeon:
		case eUI.Guild:
		case eUI.GuildManager:
		case eUI.GuildStore:
		case eUI.GuildSkill:
		case eUI.GuildWar:
		case eUI.GuildRaid:
		case eUI.GuildWarInfo:
		case eUI.DefenseDungeon:
		case eUI.CharBoard:
		case eUI.RefreshStore:
		case eUI.VipInfo:
		case eUI.SelectRaid:
		case eUI.RealTimeRaid:
		case eUI.SoulScroll:
		case eUI.RealRaidWating:
			// The tray gets the state's integer value, so its handling follows the enum's
			// numbering.
			CpUI_TrayUserInfo.Show(true, (int)state, nSubstate);
			break;
		default:
			// Any other state hides the tray. Examples are LogIn, Patch, Battle, StageClear,
			// Opening and Missioin.
			CpUI_TrayUserInfo.Show(false, 0, 0);
			break;
		}
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_Labyrinth()
	// 버전 : 1.0
	// 내용 : Labyrinth 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Labyrinth()
	{
		// Shows the labyrinth.
		Labyrinth.Show(true);	
	}

	//--------------------------------------------------------------------
	// 이름 : Show_TrialTower()
	// 버전 : 1.0
	// 내용 : 시련의 탑 출력
	//-------------------------------------------------------------------- 	
	public static void Show_TrialTower()
	{
		// Shows the trial tower.
		TrialTower.Show(true);	
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_EventDungeon()
	// 버전 : 1.0
	// 내용 : 이벤트던전 출력
	//-------------------------------------------------------------------- 	
	public static void Show_EventDungeon()
	{
		// Shows the event dungeon.
		EventDungeonMgr.Show(true);	
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_BattleInfo()
	// 버전 : 1.0
	// 내용 : BattleInfo 출력
	//-------------------------------------------------------------------- 	
	public static void Show_BattleInfo(int nSubState)
	{
		// Battle messages, the raid tutorial and the raid message are closed before the battle
		// info screen appears.
		BattleMsg.Show(false, BattleMsg.eType.CNT, false);								
		// Closes the raid tutorial.
		CpUI_Raid_Tutorial.Show(false);
		// Closes the raid message.
		RaidMsg.Show(false);
		// The trailing false goes along with the show call.
		BattleInfo.Show(true, nSubState, false);	
	}
	
	
	//--------------------------------------------------------------------
	// 이름 : Show_BattleRecord()
	// 버전 : 1.0
	// 내용 : BattleRecord 출력
	//-------------------------------------------------------------------- 	
	public static void Show_BattleRecord(int nSubState)
	{
		// Same cleanup as for battle info, except the raid message is left open.
		BattleMsg.Show(false, BattleMsg.eType.CNT, false);
		// Closes the raid tutorial.
		CpUI_Raid_Tutorial.Show(false);
		// Shows the battle record screen with the given sub-state.
		BattleRecord.Show(true, nSubState, false);	
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_Login()
	// 버전 : 1.0
	// 내용 : 로그인 출력
	//-------------------------------------------------------------------- 	
	public static void Show_LogIn(int nSubState)
	{
		// The sub-state is cast to the login screen's own enum, so callers must pass values from
		// LogIn.eUISubState.
		LogIn.Show(true, (LogIn.eUISubState)nSubState);
	}

	//--------------------------------------------------------------------
	// 이름 : Show_Patch
	// 버전 : 1.0
	// 내용 : 패치 화면 출력
	//--------------------------------------------------------------------
	public static void Show_Patch(int nSubState)
	{
		// The sub-state is forwarded unchanged.
		CpUI_Patch.Show(true, nSubState);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_Lobby()
	// 버전 : 1.0
	// 내용 : 로비 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Lobby(int nSubState)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);											// 유닛 상세
		// Item making is closed as well before the lobby opens.
		ItemMake.Show(false, 0);												// 아이템 제작
		// Closes the battle message box.
		BattleMsg.Show(false, BattleMsg.eType.CNT, false);								// 일반 메세지 박스 끔
		// Closes the raid tutorial.
		CpUI_Raid_Tutorial.Show(false);										// 레이드 튜토리얼 끔
		// Closes the raid message.
		RaidMsg.Show(false);
		// UI 출력
		CLobby.Show(true);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_World()
	// 버전 : 1.0
	// 내용 : 월드 출력
	//-------------------------------------------------------------------- 	
	public static void Show_World(int nSubState)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);						// 유닛 상세
		// Closes the battle message box.
		BattleMsg.Show(false, BattleMsg.eType.CNT, false);				// 일반 메세지 박스 끔
		// Closes the raid tutorial.
		CpUI_Raid_Tutorial.Show(false);						// 레이드 튜토리얼 끔
		// Closes the raid message.
		RaidMsg.Show(false);
		
		// UI 출력
		WorldMap.Show(true, nSubState);
	}
	
	
	//--------------------------------------------------------------------
	// 이름 : Show_Inven_Item()
	// 버전 : 1.0
	// 내용 : 인벤 아이템 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Inven_Item(int nSubState, int nUnitIdx)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		BattleMsg.Show(false, BattleMsg.eType.CNT, false);						// 일반 메세지 박스 끔
		// Closes the raid tutorial.
		CpUI_Raid_Tutorial.Show(false);									// 레이드 튜토리얼 끔
		// Closes the raid message.
		RaidMsg.Show(false);
		// Item upgrade is closed before the inventory opens.
		ItemUpgrade.Show(false, 6);
		// The unit index from Show is passed through here.
		InvenItem.Show(true, nSubState, nUnitIdx, false);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_UnitEvolution()
	// 버전 : 1.0
	// 내용 : 유닛 진화 출력
	//-------------------------------------------------------------------- 	
	public static void Show_UnitEvolution(int nSubState)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);										// 유닛 상세
		// UI 출력
		UnitEvolution.Show(true, nSubState);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_UnitUpgrade()
	// 버전 : 1.0
	// 내용 : 유닛 강화 출력
	//-------------------------------------------------------------------- 	
	public static void Show_UnitUpgrade(int nSubState, bool bDestroyImmediately = false)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);										// 유닛 상세
		// UI 출력
		UnitUpgrade.Show(true, nSubState, bDestroyImmediately);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_UnitSuccession()
	// 버전 : 1.0
	// 내용 : 유닛 계승 출력
	//-------------------------------------------------------------------- 	
	public static void Show_UnitSuccession(int nSubState)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);										// 유닛 상세
		// UI 출력
		UnitSuccession.Show(true, nSubState);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_UnitEnchant()
	// 버전 : 1.0
	// 내용 : 유닛 연성 출력
	//-------------------------------------------------------------------- 	
	public static void Show_UnitEnchant(int nSubState)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);										// 유닛 상세
		// UI 출력
		UnitEnchant.Show(true, nSubState);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_UnitTranscendence()
	// 버전 : 1.0
	// 내용 : 유닛 초월 출력
	//-------------------------------------------------------------------- 	
	public static void Show_UnitTranscendence(int nSubState)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);										// 유닛 상세
		// UI 출력
		UnitTranscendence.Show(true, nSubState);
	}
	
	
	
	//--------------------------------------------------------------------
	// 이름 : Show_UnitProfile()
	// 버전 : 1.0
	// 내용 : 유닛정보 출력
	//-------------------------------------------------------------------- 	
	public static void Show_UnitProfile(int nSubState)
	{
		// No overlays are closed first. Show's shared cleanup is the only cleanup.
		UnitProfile.Show(true, nSubState);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_UserProfile()
	// 버전 : 1.0
	// 내용 : 유저정보 출력
	//-------------------------------------------------------------------- 	
	public static void Show_UserProfile(int nSubState)
	{
		// Also relies only on Show's shared cleanup.
		UserProfile.Show(true, nSubState);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_Party()
	// 버전 : 1.0
	// 내용 : 파티편성 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Party(int nSubState)
	{
		// Closes any open message box before the party screen shows.
		if(MsgBox.bShow)
		{
			// Closes the box with false.
			MsgBox.Close(false);
		}

		// 다른 UI 끄기
		BattleMsg.Show(false, BattleMsg.eType.CNT, false);										// 일반 메세지 박스 끔
		// Closes the raid tutorial.
		CpUI_Raid_Tutorial.Show(false);													// 레이드 튜토리얼 끔
		// Closes the raid message.
		RaidMsg.Show(false);
		// 파티편성 출력
		Party.Show(true, nSubState);	
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_Battle()
	// 버전 : 1.0
	// 내용 : 전투 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Battle(int nSubState)
	{
		// The sub-state is forwarded to the battle view.
		Stage.ShowBattle(true, nSubState, false);	
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_StageClear()
	// 버전 : 1.0
	// 내용 : 스테이지 클리어 출력
	//-------------------------------------------------------------------- 	
	public static void Show_StageClear(int nSubState)
	{
		// The sub-state is ignored.
		Stage.ShowStageClear(true);	
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_Quest()
	// 버전 : 1.0
	// 내용 : 퀘스트 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Quest(int nSubState)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);										// 유닛 상세
		// UI 출력
		Quest.Show(true, nSubState);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_Friend()
	// 버전 : 1.0
	// 내용 : 친구 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Friend(int nSubState)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);										// 유닛 상세
		// The friend screen also closes battle messages and the raid overlays.
		BattleMsg.Show(false, BattleMsg.eType.CNT, false);										// 일반 메세지 박스 끔
		// Closes the raid tutorial.
		CpUI_Raid_Tutorial.Show(false);													// 레이드 튜토리얼 끔
		// Closes the raid message.
		RaidMsg.Show(false);

		// UI 출력
		Friend.Show(true, nSubState);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_GiftNote()
	// 버전 : 1.0
	// 내용 : 선물수신함 출력
	//-------------------------------------------------------------------- 	
	public static void Show_GiftNote(int nSubState)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);										// 유닛 상세
		// UI 출력
		GiftNote.Show(true, nSubState);	
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_Opening()
	// 버전 : 1.0
	// 내용 : 오프닝 동영상 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Opening(int nSubState)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);						// 유닛 상세
		// UI 출력
		CpUI_Openning.Show(true, 2);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_Store()
	// 버전 : 1.0
	// 내용 : 상점 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Store(int nSubState)
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		BattleMsg.Show(false, BattleMsg.eType.CNT, false);										// 일반 메세지 박스 끔
		// Closes the raid tutorial.
		CpUI_Raid_Tutorial.Show(false);													// 레이드 튜토리얼 끔
		// Closes the raid message.
		RaidMsg.Show(false);
		// The unit tooltip closes only when the store is switching to another sub-state. Showing
		// the same sub-state again keeps it.
		if((int)CpUI_Store.m_UIState != nSubState)	TooltipUnit.Show(false, null);	// 유닛 상세
				
		// UI 출력
		Store.Show(true, nSubState);	
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_BattleArena()
	// 버전 : 1.0
	// 내용 : 아레나 출력
	//-------------------------------------------------------------------- 	
	public static void Show_BattleArena(int nSubState)
	{
		// UI 출력
		BattleArena.Show(true);	
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_Wanted()
	// 버전 : 1.0
	// 내용 : 현상수배 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Wanted(int nSubState)
	{
		// UI 출력
		WantedSys.Show(true, nSubState);	
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_EndlessDungeon()
	// 버전 : 1.0
	// 내용 : 무한의던전 출력
	//-------------------------------------------------------------------- 	
	public static void Show_EndlessDungeon(int nSubState)
	{
		// UI 출력
		EndlessDungeon.Show(true, nSubState);	
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_Book()
	// 버전 : 1.0
	// 내용 : 도감 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Book()
	{
		// UI 출력
		Book.Show(true, 0, 0, false);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_Guild()
	// 버전 : 1.0
	// 내용 : 길드 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Guild( int nSubState )
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);						// 유닛 상세
		
		// UI 출력
		BattleMsg.Show(false, BattleMsg.eType.CNT, false);										// 일반 메세지 박스 끔
		// Closes the raid tutorial.
		CpUI_Raid_Tutorial.Show(false);													// 레이드 튜토리얼 끔
		// Closes the raid message.
		RaidMsg.Show(false);

		// The guild alarm is checked before the guild screen is shown.
		CpUI_LobbyGuild.Check_GuildAlarm();
		// Shows the guild with the given sub-state.
		Guild.Show(true, nSubState);
	}
	
	//--------------------------------------------------------------------
	// 이름 : Show_GuildManager()
	// 버전 : 1.0
	// 내용 : 길드 관리 출력
	//-------------------------------------------------------------------- 	
	public static void Show_GuildManager( int nSubState )
	{
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);						// 유닛 상세
		
		// UI 출력
		BattleMsg.Show(false, BattleMsg.eType.CNT, false);										// 일반 메세지 박스 끔
		// Closes the raid tutorial.
		CpUI_Raid_Tutorial.Show(false);													// 레이드 튜토리얼 끔
		// Closes the raid message.
		RaidMsg.Show(false);

		// Shows guild manager with the given sub-state.
		Guild.GuildManagerShow( true, nSubState );
	}

	//--------------------------------------------------------------------
	// 이름 : Show_GuildStore()
	// 버전 : 1.0
	// 내용 : 길드 상점 출력
	//-------------------------------------------------------------------- 	
	public static void Show_GuildStore()
	{
		// No overlays are closed here beyond Show's shared cleanup.
		Guild.GuildStoreOpen( true );
	}

	//--------------------------------------------------------------------
	// 이름 : Show_GuildSkill()
	// 버전 : 1.0
	// 내용 : 길드 스킬 출력
	//-------------------------------------------------------------------- 	
	public static void Show_GuildSkill()
	{
		// Opens guild skill; Show's shared cleanup is the only cleanup.
		Guild.GuildSkillOpen( true );
	}

	//--------------------------------------------------------------------
	// 이름 : Show_GuildWar()
	// 버전 : 1.0
	// 내용 : 길드전 출력
	//-------------------------------------------------------------------- 	
	public static void Show_GuildWar()
	{
		// Always opens with 0; Show's sub-state is not forwarded.
		Guild.GuildWarOpen( true, 0 );
	}

	//--------------------------------------------------------------------
	// 이름 : Show_GuildWarInfo()
	// 버전 : 1.0
	// 내용 : 길드전 정보 출력
	//-------------------------------------------------------------------- 	
	public static void Show_GuildWarInfo()
	{
		// Opens guild war info.
		Guild.GuildWarInfoOpen( true );
	}	
	
	//--------------------------------------------------------------------
	// 이름 : Show_DefenseDungeon()
	// 버전 : 1.0
	// 내용 : 수비던전 출력
	//-------------------------------------------------------------------- 	
	public static void Show_DefenseDungeon()
	{
		// Opens the defense dungeon.
		DefenseDungeon.Show(true );
	}	
	
	//--------------------------------------------------------------------
	// 이름 : Show_GuildRaid()
	// 버전 : 1.0
	// 내용 : 길드 레이드 출력
	//-------------------------------------------------------------------- 	
	public static void Show_GuildRaid( int nSubState )
	{
		// The only guild screen besides Guild and GuildManager that receives the sub-state.
		Guild.GuildRaidOpen( true, nSubState );
	}
	

	//--------------------------------------------------------------------
	// 이름 : Show_CharBoard()
	// 버전 : 1.0
	// 내용 : 캐릭터게시판 출력
	// -------------------------------------------------------------------- 	
	public static void Show_CharBoard()
	{
		// Always opened with 0.
		CharBoard.Show(true, 0);
	}	

	//--------------------------------------------------------------------
	// 이름 : Show_RefreshStore()
	// 버전 : 1.0
	// 내용 : 정기상점 UI
	// -------------------------------------------------------------------- 	
	public static void Show_RefreshStore(int nSubState)
	{
		// The sub-state is forwarded.
		RefreshStore.Show(true, nSubState);
	}	

	//--------------------------------------------------------------------
	// 이름 : Show_VipInfo()
	// 버전 : 1.0
	// 내용 : vip정보 UI
	// -------------------------------------------------------------------- 	
	public static void Show_VipInfo()
	{
		// Always opened with 0.
		VipInfo.Show(true, 0);
	}	

	//--------------------------------------------------------------------
	// 이름 : Show_SelectRaid()
	// 버전 : 1.0
	// 내용 : 실시간 레이드 던전선택
	// -------------------------------------------------------------------- 	
	public static void Show_SelectRaid()
	{
		// Always opened with zeros and false.
		SelectRaid.Show(true, 0, 0, false);
	}	
	
	//--------------------------------------------------------------------
	// 이름 : Show_RealTimeRaid()
	// 버전 : 1.0
	// 내용 : 실시간 전투
	// -------------------------------------------------------------------- 	
	public static void Show_RealTimeRaid()
	{
		// Always opened with 0 and false.
		RealTimeRaid.Show(true, 0, false);
	}	
	
	//--------------------------------------------------------------------
	// 이름 : Return()
	// 버전 : 1.0
	// 내용 : 뒤로 가기
	//-------------------------------------------------------------------- 	
	public static void Return()
	{
		// 1. 서브 UI 닫기 
		switch(m_CurUIState)
		{
		// In the lobby, back closes the first open overlay in this order: chat, options,
		// attendance, quest, mission. When none is open it asks to quit. The history is never
		// walked from here.
		case eUI.Lobby:
			// Chat has the highest priority.
			if(Chatting.IsShow())
			{
				Chatting.Show(false);
			}
			else if(Option.IsShow())
			{
				// Options come next.
				Option.Show(false);
			}
			else if(CpUI_Attendance.m_This != null)
			{
				// Attendance counts as open whenever its instance exists.
				CpUI_Attendance.Show(false, 0);
			}
			else if(CpUI_Quest.IsShow())
			{
				// Then the quest overlay.
				CpUI_Quest.Show(false, 1, false);
			}
			else if(CpUI_Mission.IsShow())
			{
				// Then the mission overlay.
				CpUI_Mission.Show(false, -1, false);
			}
			else
			{
				// Two-button message box whose confirm command is eCmd.TW_QuitGame.
				MsgBox.Open(eMsgBoxType.TwoButton, "確定要離開遊戲嗎？", "離開遊戲", eCmd.TW_QuitGame, eCmd.CloseMsgBox); 
			}
			// Every lobby branch ends here without touching the history.
			return;
		// When the guild war preview is open, only it closes. Otherwise the history walk below
		// runs.
		case eUI.GuildWarInfo:
			if(CpUI_Guild_War_Preview.m_This != null)
			{
				CpUI_Guild_War_Preview.Show(false);
				// Closing the preview uses up this back press.
				return;
			}
			// With no preview open, the history walk below runs.
			break;

		// An open chat closes first. Otherwise the history walk below runs.
		case eUI.Guild:
			if(Chatting.IsShow())
			{
				Chatting.Show(false);
				// Closing the chat uses up this back press.
				return;
			} 
			// With no chat open, the history walk below runs.
			break;
		// Back does nothing on the patch screen.
		case eUI.Patch:
			// The patch screen keeps both the history and the screen unchanged.
			return;

		// In battle, back never leaves the screen. It skips a raid opening, closes an overlay, or
		// toggles the battle options.
		case eUI.Battle:
			// The opening type 6 is excluded from the skip.
			if(Stage.m_Stage.tbl.StageType == eStageType.Raid && Stage.m_nOpeningType != 6)
			{
				// Skips the raid opening.
				CpCmd.Cmd_BT_SkipRaidOpenning();
			}
			else if(Option.IsShow())
			{
				// Closes options.
				Option.Show(false);
			}
			else if(Chatting.IsShow())
			{
				// Closes chat.
				Chatting.Show(false);
			}
			else if(CpUI_BattleOption.IsShow())
			{
				// Closes battle options when they are already open.
				CpUI_BattleOption.Show(false);
			}
			else
			{
				// Opens battle options when nothing else is open.
				CpUI_BattleOption.Show(true);
			}
			// Every battle branch ends here without touching the history.
			return;

		// 로비 대전 메뉴
		case eUI.BattleArena :
			// In the arena, back closes the first open arena popup: user info, rank, record, then
			// preview. With none open it shows the lobby.
			if(CpUI_BattleArena_UserInfo.m_This != null)
			{
				// Closes the user info popup.
				CpUI_BattleArena_UserInfo.Show(false, CpUI_BattleArena_UserInfo.eInfoType.RANK, -1);
			}
			else if(CpUI_BattleArena_Rank.m_This != null)
			{
				// Closes the rank popup.
				CpUI_BattleArena_Rank.Show(false);
			}
			else if(CpUI_BattleArena_Record.m_This != null)
			{
				// Closes the record popup.
				CpUI_BattleArena_Record.Show(false);
			}
			else if(CpUI_BattleArena_Preview.m_This != null)
			{
				// Closes the preview popup.
				CpUI_BattleArena_Preview.Show(false, -1);
			}
			else
			{
				// Shows the lobby, which records history as usual.
				Show(eUI.Lobby);
			}
			// Every arena branch ends here.
			return;

		// These screens leave through a scene change, not through history.
		case eUI.BattleInfo :
			// Changes scene to the lobby with false.
			SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, false);
			// The history walk does not run.
			return;
			
		// The endless dungeon and the labyrinth also leave through a scene change.
		case eUI.EndlessDungeon:
		case eUI.Labyrinth:
			// Changes scene to the lobby with false.
			SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, false);
			// The history walk does not run.
			return;
			
		// Leaving the party screen may first build a temporary party. It then asks Party whether
		// leaving is allowed.
		case eUI.Party:
			
			// Only the EditParty state builds the temporary party first.
			if(CpUI_PartyEx.UIState == CpUI_PartyEx.eState.EditParty)
				Party.MakeTempParty();

			// A false result cancels the back press completely.
			if(!Party.ProcLeaveUI(true))
			{
				// The history is left as it is.
				return;
			}
			
			// The endless tutorial returns to the lobby scene instead of walking history.
			if(CpUI_PartyEx.UIState == CpUI_PartyEx.eState.EndlessTutorial)
			{
				// Changes scene to the lobby with false.
				SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, false);
				// The history walk does not run.
				return;
			}
			// Any other party state continues to the history walk.
			break;
			
		// The inventory closes its innermost open layer first. It leaves to the lobby only from
		// the Item sub-state.
		case eUI.Inven_Item:
			// Checks for the recommendation popup first.
			if(TooltipUnit.IsShowRecommend())
			{
				// Closes the recommendation popup.
				CpUI_RecommendItem.Show(false, null, -1);
				// Closing it uses up this back press.
				return;
			}
			else if((SellBox.m_goSellBox != null))
			{
				// An open sell box is handled through the sell-box command with argument 1.
				CpCmd.Cmd_ClickSellBox( 1 );
				// Handling the sell box uses up this back press.
				return;
			}
			else if(TooltipItem.IsShow(eTTSide.Right) || ItemUpgrade.IsShow() ||
				CpUI_InvenItemPopUp.IsShow() ||CpUI_InvenCardPopUp.IsShow() || CpUI_SoulStoneMix.IsShow() || TooltipSoulScroll.GetThis() != null)
			{
				// Closes the soul scroll tooltip before re-showing the screen.
				TooltipSoulScroll.Show( false, TooltipSoulScroll.eState.Default );
				// Re-shows the current screen so Show's cleanup closes the popups. Inven_Item is
				// not in SetHistoryInfo's same-screen list, so this pushes another Inven_Item
				// entry.
				Show(m_CurUIState, m_nCurUISubState, true);
				// The history walk does not run.
				return;
			}
			else if((int)InvenItem.UISubState == (int)InvenItem.eUISubState.Item)
			{
				// From the Item sub-state the inventory leaves to the lobby scene.
				SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, false);
				// The history walk does not run.
				return;
			}
			// Other inventory sub-states continue to the history walk.
			break;
			
		// Only the default hall-of-heroes state leaves to the lobby. Other states go through
		// history.
		case eUI.BattleRecord:
			if((int)CpUI_HallOfHeroes.m_UIState == (int)CpUI_HallOfHeroes.eUIState.Default)
			{
				// Changes scene to the lobby with false.
				SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, false);
				// The history walk does not run.
				return;
			}
			// Other hall-of-heroes states continue to the history walk.
			break;
			
		// In the lobby scene, back just shows the lobby. From any other scene it loads the lobby
		// scene.
		case eUI.Wanted :
			if((int)SceneMgr.CurScene == (int)eScene.Lobby )
			{
				// Shows the lobby, which records history.
				Show(eUI.Lobby);
			}
			else
			{
				// Changes scene to the lobby with false.
				SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, false);
			}
			// Both branches skip the history walk.
			return;
			
		// The book closes an open item tooltip first. With no tooltip open it returns to the lobby
		// scene.
		case eUI.Book :
			if(TooltipItem.IsShow(eTTSide.Right))
			{
				// Closes the item tooltip.
				TooltipItem.Close(eTTSide.Right);
				// Closing it uses up this back press.
				return;
			}
			else if(!TooltipItem.IsShow(eTTSide.Right) && !TooltipUnit.IsShow())
			{
				// Changes scene to the lobby with false.
				SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, false);
				// The history walk does not run.
				return;
			}
			// With the unit tooltip open, the history walk runs.
			break;

		// The unit profile closes the recommendation popup, then the medal upgrade popup, before
		// falling back to history.
		case eUI.UnitProfile :
			if(TooltipUnit.IsShowRecommend())
			{
				// Closes the recommendation popup.
				CpUI_RecommendItem.Show(false, null, -1);
				// Closing it uses up this back press.
				return;
			}
			else if(MedalUpgrade.IsShow())
			{
				// Closes the medal upgrade popup.
				MedalUpgrade.Show( false );
				// Closing it uses up this back press.
				return;
			}
			// With neither popup open, the history walk runs.
			break;


		// The soul scroll tooltip and its popup are closed, and the walk still continues in the
		// same press.
		case eUI.SoulScroll:
			if(TooltipSoulScroll.GetThis() != null)
			{
				// Closes the soul scroll tooltip.
				TooltipSoulScroll.Show( false, TooltipSoulScroll.eState.Default );
				// Closes the soul stone popup.
				CpUI_Inven_SoulStone_Popup.Show( false );
			}
			// Falls through to the history walk.
			break;
		case eUI.RealRaidWating :
			// Leaves the dungeon and then still walks the history.
			RealTimeRaid.LeaveDungeon();
			// Falls through to the history walk.
			break;
		}

		// 2. 히스토리에서 이전 UI 찾기
		int nCnt = m_nCurHistoryIdx;
		// The counter only limits iterations; every lookup uses m_nCurHistoryIdx, which moves down
		// in step.
		for(int i = nCnt; i > 0; --i)
		{
			// UI 타입별 진행 분기 처리
			switch(m_aUIHistory[m_nCurHistoryIdx].state)
			{
			// A Battle entry is handled by what is current now: Party, BattleRecord, or a stage in
			// Reward or End. Otherwise it falls through to ProcReturn.
			case eUI.Battle:
				// From the party screen the exit depends on the party sub-state.
				if(m_CurUIState == eUI.Party)
				{
					// The sub-state is read as a party state.
					switch((CpUI_PartyEx.eState)m_nCurUISubState)
					{
						// The arena party states both send the arena rank request.
						case CpUI_PartyEx.eState.EditBattleArenaParty:
						// Shares the rank request with the arena edit state.
						case CpUI_PartyEx.eState.EnterBattleArena_Atk:
							// Sends the arena rank request with 0.
							BattleArena.SendBattleArenaUserRankReq( 0 );
						break;
						
						// Returns to the wanted screen with sub-state 0.
						case CpUI_PartyEx.eState.EnterWanted:
							// Shows the wanted screen, which records history.
							Show(eUI.Wanted, 0);
						break;
	
						// Returns to the battle info screen with sub-state 0.
						case CpUI_PartyEx.eState.EnterRaid:
							// Shows battle info, which records history.
							Show(eUI.BattleInfo, 0);
						break;
	
						// Any other party state goes to the lobby scene, opening the world screen.
						default:
							// Changes scene with the world screen and true.
							SceneMgr.ChangeScene(eScene.Lobby, eUI.World, true);
						break;
					}
					// The history index is not moved on this path.
					return;
				}
				else if(m_CurUIState == eUI.BattleRecord)
				{
					// Changes scene to the lobby with the battle record screen.
					SceneMgr.ChangeScene(eScene.Lobby, eUI.BattleRecord, true);
					// The history index is not moved on this path.
					return;
				}
				else if(Stage.m_eState == Stage.eState.Reward || Stage.m_eState == Stage.eState.End)
				{
					// A stage in Reward or End goes back to the lobby scene.
					SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, true);
					// The history index is not moved on this path.
					return;
				}
				// Otherwise ProcReturn decides about this entry.
				break;
				
				
			// A Lobby entry always ends the walk by loading the lobby scene. The index is not
			// moved.
			case eUI.Lobby:
				// Changes scene to the lobby with false.
				SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, false);
				// The walk ends here.
				return;
				
			// A Party entry reached from the world screen loads the lobby scene. Otherwise it goes
			// to ProcReturn.
			case eUI.Party:
				if(m_CurUIState == eUI.World)
				{
					// Changes scene to the lobby with true.
					SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, true);
					// The walk ends here.
					return;
				}
				// Otherwise ProcReturn decides about this entry.
				break;

			// A RefreshStore entry always ends the walk in the lobby scene.
			case eUI.RefreshStore: 
				// Changes scene to the lobby with false.
				SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, false);
				// The walk ends here.
				return;
			}

			// 히스토리 상태 진행
			if(ProcReturn()) break;
			// Skipping moves to the next older slot.
			--m_nCurHistoryIdx;
			// Wraps below zero to the last slot, UI_HISTORY_CNT - 1.
			if(m_nCurHistoryIdx < 0) m_nCurHistoryIdx = UI_HISTORY_CNT - 1;
		}

		// 히스토리 정보 체크 못했으면
		Show(m_aUIHistory[m_nCurHistoryIdx].state, m_aUIHistory[m_nCurHistoryIdx].nSubState, false);
		// The shown entry is consumed, so the index now points at the next older one.
		--m_nCurHistoryIdx;
		// Wraps below zero to the last slot.
		if(m_nCurHistoryIdx < 0) m_nCurHistoryIdx = UI_HISTORY_CNT - 1;
		
	}
	
	
	//--------------------------------------------------------------------
	// 이름 : ProcReturn()
	// 버전 : 1.0
	// 내용 : Return 할 때 진행 여부 체크
	// 반환 : true면 진행. false면 패스
	//-------------------------------------------------------------------- 
	public static bool	ProcReturn()
	{
		// 예외처리
		// 이전 state가 같으면 패스
		if(m_aUIHistory[m_nCurHistoryIdx].state == m_CurUIState && m_aUIHistory[m_nCurHistoryIdx].nSubState == m_nCurUISubState)
		{
	        // An entry equal to the current screen and sub-state is skipped. In the lobby it also
	        // opens the quit prompt, whose confirm command is eCmd.Destroy.
	        if(CurUIState == eUI.Lobby)
	        {
				// Opens the quit prompt.
				MsgBox.Open(eMsgBoxType.TwoButton, "게임을 종료하시겠습니까?", "종료", eCmd.Destroy, eCmd.CloseMsgBox);
	        }
			// The entry is skipped.
			return false;
		}

		// 이전 state가 RealRaidWating면 패스
		if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.RealRaidWating)
		{
			// Raid waiting entries are never returned to.
			return false;
		}

		// 현재 UI별 예외처리
		switch(m_CurUIState)
		{
		// Battle info and the store skip any entry of the same screen, whatever its sub-state.
		case eUI.BattleInfo :
		case eUI.Store :
			// Compares only the screen, not the sub-state.
			if(m_CurUIState == m_aUIHistory[m_nCurHistoryIdx].state)
			{
				// The entry is skipped.
				return false;
			}
		// A different screen goes on to be accepted.
		break;

		// 편성
		case eUI.Party :
			// Returning from Party to a World entry starts a scene change. Evaluation still
			// continues, and a World entry is then accepted.
			if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.World)
			{
				// Changes scene to the lobby with the world screen and true.
				SceneMgr.ChangeScene(eScene.Lobby, eUI.World, true);
			}
			else if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.BattleRecord && m_aUIHistory[m_nCurHistoryIdx].nSubState != 0)
			{
				// 랭킹이 아니면 패스
				return false;
			}
			
			// A Party entry is accepted only when the current sub-state is 1 and the entry's
			// sub-state is neither 1 nor 2. For example, current 1 with entry 0 is accepted.
			if(m_CurUIState == m_aUIHistory[m_nCurHistoryIdx].state)
			{
				// 명성의전당 도구창으로 갔다가 편성 상태에서 돌아오면 명선의전당으로 다시
				if(m_nCurUISubState == 1 && m_aUIHistory[m_nCurHistoryIdx].nSubState != 1 && m_aUIHistory[m_nCurHistoryIdx].nSubState != 2)
				{
					// The entry is accepted.
					return true;
				}
				// Any other Party entry is skipped.
				return false;
			}
			// Any other screen goes on to be accepted.
			break;
		// 유닛 인벤
		case eUI.Inven_Item :
			// Inventory entries are skipped when the entry's sub-state is 3, 4, 6, 9, 12 or 14, or
			// when the current sub-state is 1, 2, 8, 11 or 13. For example, current 0 with entry 5
			// is accepted.
			if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.Inven_Item)
			{
				// Checks the entry's own sub-state against the first skip list.
				if(m_aUIHistory[m_nCurHistoryIdx].nSubState == 3 || m_aUIHistory[m_nCurHistoryIdx].nSubState == 4 || 
				   m_aUIHistory[m_nCurHistoryIdx].nSubState == 9 || m_aUIHistory[m_nCurHistoryIdx].nSubState == 12 || m_aUIHistory[m_nCurHistoryIdx].nSubState == 14) // 강화 어빌리티 수정 위치
				{
					// The entry is skipped.
					return false;
				}
				else if(m_aUIHistory[m_nCurHistoryIdx].nSubState == 6) // 전체
				{
					// Sub-state 6 is skipped the same way.
					return false;
				}
				else if(m_nCurUISubState == 1 || m_nCurUISubState == 2 || m_nCurUISubState == 8 || m_nCurUISubState == 11 || m_nCurUISubState == 13) // 강화 어빌리티 수정 위치
				{
					// The entry is skipped.
					return false;
				}	
			}
			// Any remaining entry goes on to be accepted.
			break;
			
		// 퀘스트
		case eUI.Quest :
			// Any earlier quest entry is skipped, whatever its sub-state.
			if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.Quest)
			{
				// The entry is skipped.
				return false;
			}
			// Any other screen goes on to be accepted.
			break;	
			
		// 유닛진화
		case eUI.UnitEvolution :
			// 이전 화면이 같은 UI
			if(m_aUIHistory[m_nCurHistoryIdx].state == m_CurUIState)
			{
				// The entry is skipped.
				return false;
			}
			// 이전 화면이 풀스크린 인벤이 아니면 진행
			else if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.Inven_Item && 
					(int)m_aUIHistory[m_nCurHistoryIdx].nSubState != (int)InvenItem.eUISubState.Item)
			{
				// The entry is skipped.
				return false;
			}
			else if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitUpgrade || 
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitSuccession || 
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitEnchant ||
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitTranscendence)
			{
				// The entry is skipped.
				return false;
			}
			// 해당 유닛 정보가 없으면 패스
			else if(UnitProfile.m_UnitInfo == null || UnitProfile.m_UnitInfo.tbl == null)
			{
				// Steps the index down one extra slot without wrapping. Return then shows the
				// entry below the one examined. This relies on the index being at least 1, which
				// holds inside Return's loop.
				--m_nCurHistoryIdx;

				// The entry is accepted.
				return true;
			}
			// Any other entry goes on to be accepted.
			break;
			
		// 유닛강화
		case eUI.UnitUpgrade :
			// 이전 화면이 같은 UI
			if(m_aUIHistory[m_nCurHistoryIdx].state == m_CurUIState)
			{
				// Same rule as for UnitEvolution, with UnitUpgrade as the current screen.
				return false;
			}
			// 이전 화면이 풀스크린 인벤이 아니면 진행
			else if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.Inven_Item && 
					(int)m_aUIHistory[m_nCurHistoryIdx].nSubState != (int)InvenItem.eUISubState.Item)
			{
				// The entry is skipped.
				return false;
			}
			else if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitEvolution || 
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitSuccession || 
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitEnchant ||
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitTranscendence)
			{
				// The entry is skipped.
				return false;
			}
			// 해당 유닛 정보가 없으면 패스
			else if(UnitProfile.m_UnitInfo == null || UnitProfile.m_UnitInfo.tbl == null)
			{
				// Same extra non-wrapping decrement as for UnitEvolution.
				--m_nCurHistoryIdx;

				// The entry is accepted.
				return true;
			}
			// Any other entry goes on to be accepted.
			break;
			
		// 유닛계승 	
		case eUI.UnitSuccession :
			// 이전 화면이 같은 UI
			if(m_aUIHistory[m_nCurHistoryIdx].state == m_CurUIState)
			{
				// Same rule again, for UnitSuccession.
				return false;
			}
			// 이전 화면이 풀스크린 인벤이 아니면 진행
			else if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.Inven_Item && 
					(int)m_aUIHistory[m_nCurHistoryIdx].nSubState != (int)InvenItem.eUISubState.Item)
			{
				// The entry is skipped.
				return false;
			}
			else if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitEvolution || 
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitUpgrade || 
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitEnchant ||
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitTranscendence)
			{
				// The entry is skipped.
				return false;
			}
			// 해당 유닛 정보가 없으면 패스
			else if(UnitProfile.m_UnitInfo == null || UnitProfile.m_UnitInfo.tbl == null)
			{
				// Same extra non-wrapping decrement as for UnitEvolution.
				--m_nCurHistoryIdx;

				// The entry is accepted.
				return true;
			}
			// Any other entry goes on to be accepted.
			break;

		// 유닛 연성
		case eUI.UnitEnchant :
			// 이전 화면이 같은 UI
			if(m_aUIHistory[m_nCurHistoryIdx].state == m_CurUIState)
			{
				// Same rule again, for UnitEnchant.
				return false;
			}
			// 이전 화면이 풀스크린 인벤이 아니면 진행
			else if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.Inven_Item && 
					(int)m_aUIHistory[m_nCurHistoryIdx].nSubState != (int)InvenItem.eUISubState.Item)
			{
				// The entry is skipped.
				return false;
			}
			else if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitEvolution || 
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitUpgrade || 
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitSuccession ||
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitTranscendence)
			{
				// The entry is skipped.
				return false;
			}
			// 해당 유닛 정보가 없으면 패스
			else if(UnitProfile.m_UnitInfo == null || UnitProfile.m_UnitInfo.tbl == null)
			{
				// Same extra non-wrapping decrement as for UnitEvolution.
				--m_nCurHistoryIdx;

				// The entry is accepted.
				return true;
			}
			// Any other entry goes on to be accepted.
			break;

		// 유닛 초월 	
		case eUI.UnitTranscendence :
			// 이전 화면이 같은 UI
			if(m_aUIHistory[m_nCurHistoryIdx].state == m_CurUIState)
			{
				// Same rule again, for UnitTranscendence.
				return false;
			}
			// 이전 화면이 풀스크린 인벤이 아니면 진행
			else if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.Inven_Item && 
					(int)m_aUIHistory[m_nCurHistoryIdx].nSubState != (int)InvenItem.eUISubState.Item)
			{
				// The entry is skipped.
				return false;
			}
			else if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitEvolution || 
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitUpgrade || 
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitSuccession ||
					m_aUIHistory[m_nCurHistoryIdx].state == eUI.UnitEnchant)
			{
				// The entry is skipped.
				return false;
			}
			// 해당 유닛 정보가 없으면 패스
			else if(UnitProfile.m_UnitInfo == null || UnitProfile.m_UnitInfo.tbl == null)
			{
				// Same extra non-wrapping decrement as for UnitEvolution.
				--m_nCurHistoryIdx;

				// The entry is accepted.
				return true;
			}
			// Any other entry goes on to be accepted.
			break;
			
		// 세계지도
		case eUI.World :
			// From the world screen, Battle and World entries are skipped.
			if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.Battle)
			{
				// The entry is skipped.
				return false;
			}
			// Earlier world entries are skipped too.
			if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.World)
			{
				// The entry is skipped.
				return false;
			}
			// Any other entry goes on to be accepted.
			break;

		// 선물수신함
		case eUI.GiftNote:
			// Any earlier gift note entry is skipped.
			if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.GiftNote)
			{
				// The entry is skipped.
				return false;
			}
			// Any other entry goes on to be accepted.
			break;
		// Guild raid accepts only Guild entries. Every other entry is skipped, so back lands on a
		// Guild entry or reaches the end of the walk.
		case eUI.GuildRaid:
			if(m_aUIHistory[m_nCurHistoryIdx].state == eUI.Guild)
			{
				// The entry is accepted.
				return true;
			}
			// Any other entry is skipped.
			return false;
		}
		
		// 진행
		return true;
	}
	
	//--------------------------------------------------------------------
	// 이름 : seFade()
	// 버전 : 1.0
	// 내용 : Fade 연출
	//-------------------------------------------------------------------- 
	public static UITweener seFade(GameObject obj, bool bShow = true, float fDuration = 0.3f, float fDelay = 0)
	{
		// Tweens alpha from its current value to 1 when showing, or to 0 when hiding. The delay
		// and easing are set after Begin has created the tween.
		if(bShow)
		{
			// Fades in to alpha 1.
			TweenAlpha tw = TweenAlpha.Begin(obj, fDuration, 1);
			// The delay is set after Begin.
			tw.delay = fDelay;
			// Ease-out is set after Begin.
			tw.method = UITweener.Method.EaseOut;
			// The caller gets the tween, for example to attach a finish callback.
			return tw;
		}
		else
		{
			// Fades out to alpha 0.
			TweenAlpha tw = TweenAlpha.Begin(obj, fDuration, 0);
			// The delay is set after Begin.
			tw.delay = fDelay;
			// Ease-out is set after Begin.
			tw.method = UITweener.Method.EaseOut;
			// The caller gets the tween.
			return tw;
		}
	}
	
	//--------------------------------------------------------------------
	// 이름 : seScale()
	// 버전 : 1.0
	// 내용 : Scale 연출
	//-------------------------------------------------------------------- 
	public static UITweener seScale(GameObject obj, bool bShow = true, float fDuration = 0.3f, float fDelay = 0)
	{
		// Showing grows from 0.2 to full size. Hiding shrinks from the current scale to 0.2; it
		// does not shrink to zero.
		if(bShow)
		{
			// Begins a scale tween to full size.
			TweenScale tw = TweenScale.Begin(obj, fDuration, new Vector3(1.0f,1.0f,1.0f));
			// The start is forced to 0.2, so the pop-in plays even when the object is already at
			// full scale.
			tw.from = new Vector3(0.2f,0.2f,0.2f);
			// The delay is set after Begin.
			tw.delay = fDelay;
			// Ease-out is set after Begin.
			tw.method = UITweener.Method.EaseOut;
			// The caller gets the tween.
			return tw;
		}
		else
		{
			// Hiding starts from whatever scale the object has now.
			TweenScale tw = TweenScale.Begin(obj, fDuration, new Vector3(0.2f,0.2f,0.2f));
			// The delay is set after Begin.
			tw.delay = fDelay;
			// Ease-out is set after Begin.
			tw.method = UITweener.Method.EaseOut;
			// The caller gets the tween.
			return tw;
		}
	}
	
	//--------------------------------------------------------------------
	// 이름 : seSlideFromTop()
	// 버전 : 1.0
	// 내용 : 위에서 Slide
	//-------------------------------------------------------------------- 
	public static UITweener seSlideFromTop(GameObject obj, bool bShow = true, float fDist = 0.0f,  float fDuration = 0.3f, float fDelay = 0)
	{
		// A distance of 0 means half the screen height. For example, a height of 720 gives 360, so
		// an actual zero slide cannot be requested.
		float dist = fDist;
		// Only an exact zero selects the default.
		if(dist == 0.0f)
		{
			// Half the screen height in pixels.
			dist = Screen.height/2.0f;
		}
		
		// Showing moves the object off screen first, then tweens it in.
		if(bShow)
		{
			// x is reset to 0, so the slide always happens on the vertical center line.
			obj.transform.localPosition = new Vector3(0, dist, obj.transform.localPosition.z);
			
			// Reads z after the move, which keeps z unchanged.
			TweenPosition tw = TweenPosition.Begin(obj, fDuration,new Vector3(0, 0, obj.transform.localPosition.z));
			// The delay is set after Begin.
			tw.delay = fDelay;
			// Ease-out is set after Begin.
			tw.method = UITweener.Method.EaseOut;

			// The caller gets the tween.
			return tw;
		}
		else
		{
			// Hiding slides up to the offset distance.
			TweenPosition tw = TweenPosition.Begin(obj, fDuration, new Vector3(0, dist, obj.transform.localPosition.z));
			// The start is the origin, z included.
			tw.from = new Vector3(0, 0, 0);
			// The delay is set after Begin.
			tw.delay = fDelay;
			// Ease-out is set after Begin.
			tw.method = UITweener.Method.EaseOut;
			
			// The caller gets the tween.
			return tw;
		}
	}
	
	//--------------------------------------------------------------------
	// 이름 : seSlideFromBottom()
	// 버전 : 1.0
	// 내용 : 아래에서 Slide
	//-------------------------------------------------------------------- 
	public static UITweener seSlideFromBottom(GameObject obj, bool bShow = true, float fDist = 0.0f,  float fDuration = 0.3f, float fDelay = 0)
	{
		// Same default as the top slide: 0 means half the screen height, applied downward.
		float dist = fDist;
		// Only an exact zero selects the default.
		if(dist == 0.0f)
		{
			// Half the screen height in pixels.
			dist = Screen.height/2.0f;
		}
		
		// Showing moves the object below first, then tweens it in.
		if(bShow)
		{
			// The offset is negated, so the object starts below the center.
			obj.transform.localPosition = new Vector3(0, -1.0f*dist, obj.transform.localPosition.z);
			
			// Tweens back to the center.
			TweenPosition tw = TweenPosition.Begin(obj, fDuration, new Vector3(0, 0, obj.transform.localPosition.z));
			// The delay is set after Begin.
			tw.delay = fDelay;
			// Ease-out is set after Begin.
			tw.method = UITweener.Method.EaseOut;

			// The caller gets the tween.
			return tw;
		}
		else
		{
			// Hiding slides down to the negated offset.
			TweenPosition tw = TweenPosition.Begin(obj, fDuration, new Vector3(0, -1.0f*dist, obj.transform.localPosition.z));
			// Unlike the top slide, the start keeps the object's current z.
			tw.from = new Vector3(0, 0, obj.transform.localPosition.z);
			// The delay is set after Begin.
			tw.delay = fDelay;
			// Ease-out is set after Begin.
			tw.method = UITweener.Method.EaseOut;
			
			// The caller gets the tween.
			return tw;
		}
	}
	
	//--------------------------------------------------------------------
	// 이름 : seSlideFromLeft()
	// 버전 : 1.0
	// 내용 : 왼쪽에서 Slide
	//-------------------------------------------------------------------- 
	public static UITweener seSlideFromLeft(GameObject obj, bool bShow = true, float fDist = 0.0f,  float fDuration = 0.3f, float fDelay = 0)
	{
		// A distance of 0 means half the screen width.
		float dist = fDist;
		// Only an exact zero selects the default.
		if(dist == 0.0f)
		{
			// Half the screen width in pixels.
			dist = Screen.width/2.0f;
		}
		
		// The object is not moved first. The tween's start is overridden after Begin instead.
		if(bShow)
		{
			// Tweens to the center.
			TweenPosition tw = TweenPosition.Begin(obj, fDuration, new Vector3(0, 0, obj.transform.localPosition.z));

			// Starts at the negative offset on x, to the left.
			tw.from = new Vector3(-1*dist, 0, obj.transform.localPosition.z);
			// The delay is set after Begin.
			tw.delay = fDelay;
			// Ease-out is set after Begin.
			tw.method = UITweener.Method.EaseOut;
			
			// The caller gets the tween.
			return tw;
		}
		else
		{
			// Hiding slides to the left offset.
			TweenPosition tw = TweenPosition.Begin(obj, fDuration, new Vector3(-1*dist, 0, obj.transform.localPosition.z));
			// The start is the center, keeping z.
			tw.from = new Vector3(0, 0, obj.transform.localPosition.z);
			// The delay is set after Begin.
			tw.delay = fDelay;
			// Ease-out is set after Begin.
			tw.method = UITweener.Method.EaseOut;
			
			// The caller gets the tween.
			return tw;
		}
	}
	
	//--------------------------------------------------------------------
	// 이름 : seSlideFromRight()
	// 버전 : 1.0
	// 내용 : 오른쪽에서 Slide
	//-------------------------------------------------------------------- 
	public static UITweener seSlideFromRight(GameObject obj, bool bShow = true, float fDist = 0.0f,  float fDuration = 0.3f, float fDelay = 0)
	{
		// Mirror of the left slide, using a positive x offset.
		float dist = fDist;
		// Only an exact zero selects the default.
		if(dist == 0.0f)
		{
			// Half the screen width in pixels.
			dist = Screen.width/2.0f;
		}
		
		// Showing starts on the right and slides to the center.
		if(bShow)
		{
			// Tweens to the center.
			TweenPosition tw = TweenPosition.Begin(obj, fDuration, new Vector3(0, 0, obj.transform.localPosition.z));
			// Starts at the positive offset on x, to the right.
			tw.from = new Vector3(dist, 0, obj.transform.localPosition.z);
			// The delay is set after Begin.
			tw.delay = fDelay;
			// Ease-out is set after Begin.
			tw.method = UITweener.Method.EaseOut;
			
			// The caller gets the tween.
			return tw;
		}
		else
		{
			// Hiding slides to the right offset.
			TweenPosition tw = TweenPosition.Begin(obj, fDuration, new Vector3(dist, 0, obj.transform.localPosition.z));
			// The start is the center, keeping z.
			tw.from = new Vector3(0, 0, obj.transform.localPosition.z);
			// The delay is set after Begin.
			tw.delay = fDelay;
			// Ease-out is set after Begin.
			tw.method = UITweener.Method.EaseOut;
			
			// The caller gets the tween.
			return tw;	
		}
	}
	
	//--------------------------------------------------------------------
	// 이름 : cbDeactive()
	// 버전 : 1.0
	// 내용 : 비활성화
	//-------------------------------------------------------------------- 
	public void cbDeactive(UITweener ui)
	{
		// Deactivates the object that owns the given tween. A null tween is ignored.
		if(ui != null)
		{
			// Deactivates the tween's GameObject.
			ui.gameObject.SetActive(false);
		}
	}
	
	//--------------------------------------------------------------------
	// 이름 : DestroyAllUIImmediately()
	// 버전 : 1.0
	// 내용 : 모든 UI 삭제
	//-------------------------------------------------------------------- 
	public static void DestroyAllUIImmediately()
	{ 
		// 해당 UI에서 쓰는 다른 UI 끄기
		TooltipUnit.Show(false, null);						// 유닛 상세
		// Overlays are closed first, then every screen is hidden. The trailing true is passed
		// wherever the hide methods accept that flag.
		TooltipItem.Close(eTTSide.Right);					// 아이템 상세
		// Closes the soul scroll tooltip.
		TooltipSoulScroll.Show(false, TooltipSoulScroll.eState.Default);		// 소울 툴팁
		// Closes battle messages with true.
		BattleMsg.Show(false, BattleMsg.eType.CNT, true);   						// BattleMessage
		// Closes the raid tutorial with true.
		CpUI_Raid_Tutorial.Show(false, true);  								// 레이드 튜토리얼
		// Closes the raid message.
		RaidMsg.Show(false);
        // The connecting indicator is hidden with the same true flag.
        Connecting.Show(false, 10.0f, true);

		// UI show
		LogIn.Show(false, LogIn.eUISubState.LogIn, true);
		// Hides the world map with true.
		WorldMap.Show(false, 0, true);
		// The area map is hidden with sub-state 1.
		AreaMap.Show(false, 1, true);
		// Hides the battle view with true.
		Stage.ShowBattle(false, 0, true);
		// Hides the lobby with true.
		CLobby.Show(false, true);
		// Hides battle info with true.
		BattleInfo.Show(false, 0, true);
		// Hides the battle record screen with true.
		BattleRecord.Show(false, 0, true);
		// Hides card mixing.
		CardMix.Show(false, 6);
		// Hides the item inventory with true.
		InvenItem.Show(false, 0, 0, true);
		// Hides the unit inventory with true.
		InvenUnit.Show(false, 0, true);
		// Hides unit upgrade with true.
		UnitUpgrade.Show(false, 0, true);
		// Hides unit evolution with true.
		UnitEvolution.Show(false, 0, true);
		// Hides the unit profile with true.
		UnitProfile.Show(false, 0, true);
		// Hides the user profile with true.
		UserProfile.Show(false, 0, true); 
		// Hides item making with true.
		ItemMake.Show(false, 0, true);
		// Hides the quest screen with true.
		Quest.Show(false, 0, true);
		// Hides the friend screen with true.
		Friend.Show(false, 0, true);
		// Hides the party screen with true.
		Party.Show(false, 0, true);
		// Hides options with true.
		Option.Show(false, true);
		// Hides the arena with true.
		BattleArena.Show(false, true);
		// Hides the wanted screen with true.
		WantedSys.Show(false, 0, true);
		// Hides the guild with true.
		Guild.Show(false, 0, true);
		// Any running reward sequence is ended last.
		RewardSys.End();
	}

	//--------------------------------------------------------------------
	// 이름 : Escape()
	// 버전 : 1.0
	// 내용 : ESC
	//-------------------------------------------------------------------- 
	public static void Escape()
	{
		// Reads the current screen. Only the lobby reacts to escape.
		eUI state = CurUIState;
		// Branches on the current screen.
		switch(state)
		{
		// In the lobby, escape asks to quit.
		case eUI.Lobby :
			// While the patch screen is up, escape is ignored even in the lobby.
			if(CpUI_Patch.IsShow())return;
			// The prompt texts come from KW.Get, so they follow the loaded string table.
			// Confirming sends eCmd.Destroy.
			MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("STR_MSG_GAMECLOSE"), KW.Get("STR_GAMECLOSE"), eCmd.Destroy, eCmd.CloseMsgBox); 
			// Nothing else happens after the prompt.
			break;

		// Every other screen ignores escape.
		default :
			// Nothing happens.
			break;
		}
	}

	//--------------------------------------------------------------------
	// 이름 : Show_Mission()
	// 버전 : 1.0
	// 내용 : 미션 출력
	//-------------------------------------------------------------------- 	
	public static void Show_Mission()
	{
		// Always opened with 0 and false.
		Mission.Show(true, 0, false);	
	}
		
	//--------------------------------------------------------------------
	// 이름 : Show_SoulScroll()
	// 버전 : 1.0
	// 내용 : 인벤토리 소울 시트 출력
	//-------------------------------------------------------------------- 	
	public static void Show_SoulScroll()
	{
		// Opens the soul scroll screen.
		SoulScroll.Show(true);	
	}

	//--------------------------------------------------------------------
	// 이름 : Show_RealRaidWating
	// 버전 : 1.0
	// 내용 : 대기 패널 출력
	//-------------------------------------------------------------------- 	
	public static void Show_RealRaidWating()
	{
		// Always opened with sub-state 0.
		RaidWating.Show(true, 0);	
	}
	
}
