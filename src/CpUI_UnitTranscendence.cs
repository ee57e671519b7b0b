/*
 * Drives the unit and pet transcendence screen as a single static instance that Show creates from
 * a prefab, refreshes and destroys. Show stores the requested eState in the static UIState and
 * then calls UpdateUI, which looks up the base and material entries from the ids held by
 * UnitTranscendence. UpdateUI toggles the panels for that state and then runs the label, material,
 * result and cost/arrow updates, each of which branches on UIState again. In the Result state it
 * also plays a white fade, a language-specific effect and a sound, and builds a 3D model of the
 * base unit under m_UnitRoot.
 */
using UnityEngine;

public class CpUI_UnitTranscendence : MonoBehaviour
{
	public enum eState
	{
		BaseUnit,		// 초월 (베이스 유닛)
		MaterialUnit,	// 재료 유닛
		Result,			// 초월 성공 결과
		Default,		// 기본 모드
		CNT
	}

	/// <summary>
	/// Single live instance; Show sets it on creation and clears it on destroy, so a second
	/// Show(true) reuses the same object instead of instantiating again.
	/// </summary>
	public static CpUI_UnitTranscendence m_This = null;
	/// <summary>
	/// Shared with every UpdateUI_* method, which read it rather than taking the state as a
	/// parameter, so it must be set before UpdateUI runs.
	/// </summary>
	public static CpUI_UnitTranscendence.eState	UIState = eState.Default;

	public CpUI_TooltipUnitEvolution	m_SelectUnit;		// 선택한 유닛
	public CpUI_TooltipUnitEvolution	m_MaterialUnit;		// 재료유닛
	public CpUI_TooltipUnitEvolution	m_ResultUnit;		// 결과유닛

	public GameObject					m_UIBaseUnit_Root;
	public GameObject					m_UIMaterialUnit_Root;
	public GameObject					m_UIResultUnit_Root;

	public GameObject					m_White;
	public UIPanel						m_Bg_White;
	public UIPanel						m_Result_TouchScreen;

	public UILabel						m_Cost;

	// KW
	public UILabel						m_ulSelectHero;		// 초월할 영웅 = 진화할 영웅
	public UILabel						m_ulMaterialHero;	// 재료 영웅 = 진화 재료
	public UILabel						m_ulResultHero;		// 초월 영웅 = 진화 영웅
	public UILabel						m_ulUpGrade;		// 초월단계
	public UILabel						m_ulSuccession;		// 계승스킬
	public UILabel						m_ulEvolution;		// 진화
	public UILabel						m_ulEnchant;		// 강화
	public UILabel						m_ulTranscendence;		// 초월
	public UILabel						m_ulArousal;		// 각성
	public UILabel						m_ulTranscendenceCost;		// 초월 비용
	public UILabel						m_ulTranscendenceButton;		// 초월 버튼

	public GameObject					m_UIResult;

	public GameObject	m_goResultEffect_KR;
	public GameObject	m_goPetResultEffect_KR;
	public GameObject	m_goResultEffect_EN;
	public GameObject	m_goResultEffect_JP;

	
	public BoxCollider					m_Col;
	public GameObject					m_goArrowEnable;
	public GameObject					m_goArrowDisable;


	public Camera			m_UnitCam;
	public GameObject		m_UnitRoot;
	[HideInInspector]
	public GameObject		m_UnitEffect;
	[HideInInspector]
	public GameObject		m_Unit;
	
	// Evolution TAB
	public GameObject		m_tab_Enchant;			// 강화 탭
	public GameObject		m_tab_Transcendence;	// 초월 탭
	public GameObject		m_tab_Arousal;			// 각성 탭
	public Transform		m_helpBtn;				// 도움말 탭

	/// <summary>
	/// With bShow false it destroys the instance and returns null, even if state is passed.
	/// Otherwise it creates the instance if needed, then applies state and refreshes. It returns
	/// null when the prefab has no CpUI_UnitTranscendence component, and in that case UIState is
	/// left unchanged.
	/// </summary>
	public static CpUI_UnitTranscendence Show(bool bShow, eState state = CpUI_UnitTranscendence.eState.Default, bool bDestroyImmediately = false)
	{
		// 없애기
		if( bShow == false )
		{
			if( m_This == null)
				return null;

			Object.Destroy( m_This.gameObject );
			m_This = null;

			return null;
		}

		// 생성
		if( m_This == null ) 
		{
			GameObject go = ResourceMgr.Instantiate("UI", "UnitTranscendence", eLoadType.AssetBundle);
			m_This = go.GetComponent<CpUI_UnitTranscendence>();

			if( m_This == null )	
			{
				CpDebug.Log("CpUI_Option is Nothing. Prefabs/UI/UnitTranscendence");
				return null;
			}

			// Parenting under the clipping root and resetting the local position and scale puts
			// the prefab at the panel origin at unit size before the aspect adjustment.
			go.transform.parent		= UIMgr.UIClipping.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			

			UIMgr.AdjustUISize(go);		// 16:9 size
			// Fades the new window in; this runs only on creation, so later Show calls on a live
			// instance refresh without fading.
			CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 1f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
		}
		
		UIState = state;
		m_This.UpdateUI();	// 먼저 셋팅하고, 셋팅된 정보로 ON/OFF 가 되어야 겠다.(Tween 때문에)
		
		return m_This;
	}

	/// <summary>
	/// Every call repositions the tabs, resolves the base and material entries, applies the panel
	/// layout for UIState, and then always runs the four sub-updates in a fixed order, whatever the
	/// state.
	/// </summary>
	public void UpdateUI()
	{		
		SetTabButtonPos();

		// 포인터 체크
		CUnitInfo baseUnit = null;
		CUnitInfo materialUnit = null;
		// Pet ids are resolved through GetPet and every other type through GetUnit, so either
		// lookup may return null when the id is unknown; every later use checks for null and
		// IsValid.
		switch( UnitTranscendence.m_eUnit )
		{
		case eUnitDataType.Unit:
		default:					baseUnit = User.GetUnit( UnitTranscendence.m_lBaseUnit );
									materialUnit = User.GetUnit( UnitTranscendence.m_MaterialUnit );
									break;

		case eUnitDataType.Pet:		baseUnit = User.GetPet( UnitTranscendence.m_lBaseUnit );
									materialUnit = User.GetPet( UnitTranscendence.m_MaterialUnit );
									break;
		}


		TweenAlpha ta;
		switch( UIState )
		{
			//===================================================
		case CpUI_UnitTranscendence.eState.BaseUnit:
			
			
			m_UIMaterialUnit_Root.SetActive(true);

			m_UIResult.SetActive( false );

			m_Result_TouchScreen.gameObject.SetActive( false );

			m_White.gameObject.SetActive( false );
			
			// 선택된 유닛
			m_SelectUnit.gameObject.SetActive( true );
			m_SelectUnit.m_EvUnitInfo = null;
			// Clearing m_EvUnitInfo first means a missing or invalid base unit leaves no stale
			// unit on the tooltip; its position root is then hidden.
			if( baseUnit != null && baseUnit.IsValid() )
			{
				m_SelectUnit.m_goPosRoot.gameObject.SetActive( true );
				m_SelectUnit.UpdateUI( baseUnit, CpUI_TooltipUnitEvolution.eUnitUseType.UnitTranscendence );

				// 팝업창에서 부활시킨 재료유닛 보여주기
				if( materialUnit != null && materialUnit.IsValid() )
				{
					UnitTranscendence.ProcClickInvenUnitPopUpSlot( 0 );
				}
			}
			else
			{
				m_SelectUnit.m_goPosRoot.gameObject.SetActive( false );
			}

			break;

			//===================================================
		case CpUI_UnitTranscendence.eState.MaterialUnit:
			// Changes no panels itself; only the shared sub-updates below refresh this state.
			break;


			//===================================================
		case eState.Result:

			m_UIMaterialUnit_Root.SetActive(false);

			// 화이트화면
			m_White.gameObject.SetActive( true );
			// Starts the white cover fully opaque and fades it to zero over 2 seconds after a 0.2
			// second delay, producing a flash that clears.
			m_Bg_White.alpha = 1.0f;
			TweenAlpha ta2  = TweenAlpha.Begin( m_Bg_White.gameObject, 2.0f, 0.0f );
			ta2.delay = 0.2f;
			// 이펙트
			switch(Main.m_eLanguage)
			{
			case eLanguage.KR:
				if( UnitTranscendence.m_eUnit == eUnitDataType.Pet )
					m_goPetResultEffect_KR.SetActive( true );
				else
					m_goResultEffect_KR.SetActive( true );
				break;
			case eLanguage.JP:
				m_goResultEffect_JP.SetActive( true );
				break;
			default:
				m_goResultEffect_EN.SetActive( true );
				break;
			}

			// 결과 화면이 보인다
			m_UIResult.SetActive( true );
			TweenAlpha.Begin( m_UIResult, 0.1f, 1.0f );

			// 터치 가능
			m_Result_TouchScreen.gameObject.SetActive( true );
			m_Result_TouchScreen.alpha = 0.0f;
			// PingPong keeps the touch prompt pulsing between the alpha of 0 set above and 1 for
			// as long as the result view is shown.
			ta = TweenAlpha.Begin( m_Result_TouchScreen.gameObject, 0.6f, 1.0f );
			ta.style = UITweener.Style.PingPong;
			ta.method = UITweener.Method.EaseInOut;
			
			
			if( baseUnit != null && baseUnit.IsValid() )
			{
				// The model is built from the table row for the base unit's wIdx; if the row is
				// missing, no model, effect or sound is produced.
				CUnitData unitTbl = UnitTbl.GetData( baseUnit.data.wIdx );
				if( unitTbl != null )
					UpdateUI_UnitRes( unitTbl );
			}


			break;
			//===================================================
		case eState.Default:

			m_UIMaterialUnit_Root.SetActive(false);

			m_UIResult.SetActive( false );

			m_Result_TouchScreen.gameObject.SetActive( false );

			m_White.gameObject.SetActive( false );

			m_SelectUnit.m_goPosRoot.gameObject.SetActive( false );
			break;
		}

		UpdateUI_KW();
		UpdateUI_MaterialUnit( baseUnit, materialUnit );
		UpdateUI_ResultUnit( baseUnit, materialUnit );
		UpdateUI_ArrowAndGold( baseUnit, materialUnit );
	}

	/// <summary>
	/// Sets each label from a text key chosen by m_eUnit. In the Pet case m_ulEnchant and
	/// m_ulArousal are not set, because SetTabButtonPos hides those tabs for pets.
	/// </summary>
	public void UpdateUI_KW()
	{
		switch( UnitTranscendence.m_eUnit )
		{
		case eUnitDataType.Unit:
		default:
			Utility.SetTextWithFont( m_ulSelectHero, KW.Get("STR_MSG_EVOLUTION_00"), true, true );
			Utility.SetTextWithFont( m_ulMaterialHero, KW.Get("STR_MSG_EVOLUTION_00"), true, true );
			Utility.SetTextWithFont( m_ulResultHero, KW.Get("STR_TRANSCENDENCE_05"), true, true );
			Utility.SetTextWithFont( m_ulTranscendenceCost, KW.Get("STR_TRANSCENDENCE_04"), true, true );
			Utility.SetTextWithFont( m_ulTranscendenceButton, KW.Get("STR_TRANSCENDENCE_01"), true, true );
			Utility.SetTextWithFont( m_ulUpGrade, KW.Get("STR_MSG_UNITUPGRADE_04"), true, true );
			Utility.SetTextWithFont( m_ulSuccession, KW.Get("STR_SUCCESSION_01"), true, true );
			Utility.SetTextWithFont( m_ulEvolution, KW.Get("STR_MSG_UNITUPGRADE_05"), true, true);
			Utility.SetTextWithFont( m_ulTranscendence, KW.Get("STR_TRANSCENDENCE_01"), true, true );
			
			Utility.SetTextWithFont( m_ulEnchant, KW.Get("HT_ITEM_4_29"), true, true );
			Utility.SetTextWithFont( m_ulArousal, KW.Get("STR_AROUSAL01"), true, true );

			break;

		case eUnitDataType.Pet:
			Utility.SetTextWithFont( m_ulSelectHero, KW.Get("STR_PET04"), true, true );
			Utility.SetTextWithFont( m_ulMaterialHero, KW.Get("STR_PET04"), true, true );
			Utility.SetTextWithFont( m_ulResultHero, KW.Get("STR_PET12"), true, true );
			Utility.SetTextWithFont( m_ulTranscendenceCost, KW.Get("STR_PET10"), true, true );
			Utility.SetTextWithFont( m_ulTranscendenceButton, KW.Get("STR_PET11"), true, true );
			Utility.SetTextWithFont( m_ulUpGrade, KW.Get("STR_MSG_UNITUPGRADE_04"), true, true );
			Utility.SetTextWithFont( m_ulSuccession, KW.Get("STR_PET34"), true, true );
			Utility.SetTextWithFont( m_ulEvolution, KW.Get("STR_PET01"), true, true);
			Utility.SetTextWithFont( m_ulTranscendence, KW.Get("STR_PET11"), true, true );

			break;
		}
	}

	public void UpdateUI_MaterialUnit( CUnitInfo baseUnit, CUnitInfo materialUnit )
	{
		switch( UIState )
		{
		case CpUI_UnitTranscendence.eState.BaseUnit:			// 재료 유닛 없을 때
		case CpUI_UnitTranscendence.eState.MaterialUnit:		// 재료 유닛 있을 때
			
			m_MaterialUnit.m_EvUnitInfo = null;
			m_MaterialUnit.gameObject.SetActive( true );
			m_MaterialUnit.m_goPosRoot.gameObject.SetActive( true );
			// The panel is shown first and only its position root is hidden when either unit is
			// missing or invalid, so the slot frame stays visible while it is empty.
			if( baseUnit == null || !baseUnit.IsValid() || materialUnit == null || !materialUnit.IsValid() )
			{
				m_MaterialUnit.m_goPosRoot.gameObject.SetActive( false ); 
				return;
			}
			
			m_MaterialUnit.Init();
			m_MaterialUnit.UpdateUI( materialUnit, CpUI_TooltipUnitEvolution.eUnitUseType.UnitTranscendenceMaterial );
			
			
			break;	
			//===================================================
		case eState.Result:
			
			m_MaterialUnit.Init();
			m_MaterialUnit.gameObject.SetActive(false);
			m_MaterialUnit.m_goPosRoot.gameObject.SetActive( false );
			break;
			
			//===================================================
		case eState.Default:
			
			m_MaterialUnit.Init();
			m_MaterialUnit.gameObject.SetActive(false);
			m_MaterialUnit.m_goPosRoot.gameObject.SetActive( false );
			break;
		}
	}
	
	public void UpdateUI_ResultUnit( CUnitInfo baseUnit, CUnitInfo materialUnit )
	{
		switch( UIState )
		{
			//===================================================
		case CpUI_UnitTranscendence.eState.BaseUnit:			// 재료 유닛 없을 때
		case CpUI_UnitTranscendence.eState.MaterialUnit:			// 재료 유닛 있을 때

			m_ResultUnit.m_EvUnitInfo = null;
			// The preview exists only when both the base and material units are valid; otherwise
			// the whole result tooltip is hidden.
			if( baseUnit != null && baseUnit.IsValid() && materialUnit != null && materialUnit.IsValid() )
			{
				// 복사해서 그냥 넣어준다.
				UnitTranscendence.m_ResultUnit.Copy( baseUnit );

				// 초월 Lv 1 증가
				UnitTranscendence.m_ResultUnit.tbl = baseUnit.tbl;
				// 초월은 그 초월당계의 유닛을 진화시키는거 이기 때문에 어들 아들 순섭ㅇ이 변경과 같이 그 단계의 유닛을 복사해서 넣어줘서 슬롯이랑 초월도만 1Lv 업해준다
				UnitTranscendence.m_ResultUnit.data.byUpgrade ++;
				m_ResultUnit.Init();
				
				m_ResultUnit.UpdateUI( UnitTranscendence.m_ResultUnit , CpUI_TooltipUnitEvolution.eUnitUseType.UnitTranscendenceResult);
				m_ResultUnit.gameObject.SetActive( true );
				m_ResultUnit.m_goPosRoot.gameObject.SetActive( true );	// 코스트 표시

			}
			else
			{
				m_ResultUnit.gameObject.SetActive( false );
				m_ResultUnit.m_goPosRoot.gameObject.SetActive( false );
			}
			break;
			//===================================================
		case CpUI_UnitTranscendence.eState.Result:		// 초월 연출 중		
		case CpUI_UnitTranscendence.eState.Default:		// 기본 모드
			
			m_ResultUnit.Init();
			// In Result and Default the result tooltip object stays active, unlike in the
			// base/material branch, and only its position root is hidden.
			m_ResultUnit.m_goPosRoot.gameObject.SetActive( false );	// 코스트
			break;
			//===================================================
		}
	}
	
	public void UpdateUI_ArrowAndGold( CUnitInfo baseUnit, CUnitInfo materialUnit )
	{
		switch( UIState )
		{			
			//===================================================
		case CpUI_UnitTranscendence.eState.Result:		// 초월 연출 중		
		case CpUI_UnitTranscendence.eState.Default:		// 기본 모드
			// Result and Default always show a zero cost and the disabled arrow.
			Utility.SetTextWithFont(m_Cost, "0", true, true);
			m_goArrowEnable.SetActive( false );
			m_goArrowDisable.SetActive( true );
			break;
			//===================================================

		default:

			// Returning here skips the cost formula below, which reads baseUnit.data and would
			// fail on a null base.
			if( baseUnit == null )
			{
				m_Cost.text = "[feb41f]0";
				
				m_goArrowEnable.SetActive( false );
				m_goArrowDisable.SetActive( true );
				
				return;
			}
			
			// 베이스 유닛과 재료유닛이 없을 때
			if( baseUnit == null || !baseUnit.IsValid() || materialUnit == null || !materialUnit.IsValid() )
			{
				m_goArrowEnable.SetActive( false );
				m_goArrowDisable.SetActive( true );
			}
			else
			{
				m_goArrowEnable.SetActive( true );
				m_goArrowDisable.SetActive( false );
			}
			
			// 필요한 골드
			if( materialUnit != null )
			{
				// Cost grows linearly with the base's current level: byUpgrade 0 gives 50000 and
				// byUpgrade 3 gives 200000.
				int cost = 50000 * (baseUnit.data.byUpgrade + 1);
				// The cost turns red only when it exceeds the player's money; an exact match keeps
				// the normal colour.
				if( cost > User.data.nMoney )
				{
					Utility.SetTextWithFont(m_Cost, "[ff0000]" + cost.ToString(), true, true);
				}
				else
				{
					Utility.SetTextWithFont(m_Cost, "[feb41f]" + cost.ToString(), true, true);
				}
			}
			else
			{
				m_Cost.text = "[feb41f]0";
			}
			break;

		}
	}	


	// 유닛의 3d 모델링
	public void UpdateUI_UnitRes( CUnitData unitTbl )
	{
		if( unitTbl == null ) 
			return;

		if( m_Unit != null )
			Destroy( m_Unit );
		m_Unit = null;

		// A fresh CUnitInfo with a new UNIT_DATA and only tbl set, so the model reflects the table
		// row alone and not the player's own unit data.
		CUnitInfo unitInfo = new CUnitInfo();
		unitInfo.data   = new NETWORK.Protocol.UNIT_DATA(true);
		unitInfo.tbl = unitTbl;

		CUnit		tUnit = new CUnit();
		tUnit = UnitMgr.CreateUnit( unitInfo, eUnitType.ToolTip, ePartyPos.CNT );
		m_Unit	= tUnit.gameObject;
		
		m_Unit.transform.parent			= m_UnitRoot.transform;	
		m_Unit.transform.localPosition  = new Vector3( 0f, 0f, 0f);
		
		
		// 이펙트
		if( m_UnitEffect == null )
		{
			// Falls back to another effect resource when this one is missing; if both lookups
			// return null, Instantiate receives null.
			GameObject pObjEST = EffectMgr.GetData("UI_EvolutionEffect");
			if( pObjEST == null )
			{
				CpDebug.Log("evolutionEffect 이펙트 리소스를 찾을 수 없습니다.");
				pObjEST = EffectMgr.GetData("Bullet_Arrow001");
			}
			m_UnitEffect = GameObject.Instantiate( pObjEST ) as GameObject;
			if( m_UnitEffect != null )
			{
				m_UnitEffect.transform.parent = m_UnitRoot.transform;
				m_UnitEffect.transform.localPosition = new Vector3( 0f, 0f, 0f);
			}
		}
		
		// 성공 사운드
		SoundMgr.PlayUIEffectSound( "UnitEvolution_success" );
		
		
		// Applies the root's layer to the newly parented model and effect, which keep their own
		// layers otherwise.
		NGUITools.SetLayer( m_UnitRoot, m_UnitRoot.layer );
	}

	// 탭 버튼 위치조절 ( [펫] 다른 기능은 활성이 불가합니다. 라는 팩메시지 대응 )
	public void SetTabButtonPos()
	{
		// Pets hide the enchant and arousal tabs and move the transcendence tab and help button to
		// smaller x values to fill the gap; units restore both tabs and the original positions.
		switch( UnitTranscendence.m_eUnit )
		{
		case eUnitDataType.Unit:	
		default:
			m_tab_Enchant.SetActive			( true );		// 강화 탭
			m_tab_Transcendence.transform.localPosition 	= new Vector3(133f, 247f, 15f);	// 초월 탭
			m_tab_Arousal.SetActive				( true );		// 각성 탭
			m_helpBtn.localPosition					= new Vector3(405f, 252f, 15f);		// 도움말 버튼
			break;
			
		case eUnitDataType.Pet:		
			m_tab_Enchant.SetActive				( false );		// 강화 탭
			m_tab_Transcendence.transform.localPosition 	= new Vector3( -30f, 247f, 15f);	// 초월 탭
			m_tab_Arousal.SetActive				( false );		// 각성 탭
			m_helpBtn.localPosition					= new Vector3(83f, 252f, 15f);		// 도움말 버튼
			break;
		}
	}
}
