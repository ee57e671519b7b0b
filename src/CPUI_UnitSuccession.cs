/*
 * Drives the succession screen, where a base unit or pet absorbs a material unit. Show creates or
 * destroys the single prefab instance held in the static m_This, stores the requested state in the
 * static UIState, and then calls UpdateUI. UpdateUI reads the unit kind and the selected serials
 * from UnitSuccession's static fields and looks the units up through User. It then writes a merged
 * preview into UnitSuccession.m_ResultUnit, toggles the slot roots, arrow and cost label, and
 * relabels everything through UpdateUI_KW. In the Result state it plays a language-specific
 * effect, spawns the model through UpdateUI_UnitRes, and deletes the material slot's displayed
 * unit.
 */
using UnityEngine;

public class CpUI_UnitSuccession : MonoBehaviour
{
	/// <summary>
	/// Selects which branch of UpdateUI runs: Default clears the slots, BaseUnit and MaterialUnit
	/// rebuild the preview, and Result plays the outcome.
	/// </summary>
	public enum eState{
		BaseUnit,
		MaterialUnit,
		Result,
		Default,
		CNT
	}

	/// <summary>
	/// Single live instance. Show sets it when the prefab is created and clears it when Show(false)
	/// destroys it.
	/// </summary>
	public static CpUI_UnitSuccession m_This;
	/// <summary>
	/// Shared with UpdateUI, which branches on it. Show writes it just before each refresh, so a
	/// direct UpdateUI call reuses the last state set.
	/// </summary>
	public static eState UIState;

	#region UI Slot
	public CpUI_TooltipUnitEvolution	m_SelectUnit;			// 승급할 영웅

	public CpUI_TooltipUnitEvolution	m_MaterialUnit;			// 필요 영웅용 영웅

	public CpUI_TooltipUnitEvolution	m_ResultUnit;			// 결과 영웅

	public UILabel						m_ulTargetPetSkill;

	public UILabel						m_ulResultPetSkill;

	public CpUI_SkillSlot[]				m_TargetPetSkill = new CpUI_SkillSlot[ 3 ];

	public CpUI_SkillSlot[]				m_ResultPetSkill = new CpUI_SkillSlot[ 3 ];

	public GameObject					m_UIBaseUnit_Root;		// 계승들 영웅 선택 UI Root
	public GameObject					m_UIMaterialUnit_Root;	// 재료 영웅 선택 UI Root

	public GameObject					m_UIResultUnit_Root;	// 결과 영웅 UI Root
	public GameObject					m_White;				// 하얀 화면 (결과 텍스트 못 쓰는 경우)

	public UIPanel						m_Bg_White;				// 하얀 화면
	public UIPanel						m_Result_TouchScreen;	// 터치시 화면영역 변화 판넬

	public UILabel						m_Cost;

	public UILabel						m_ulSelectHero;
	public UILabel						m_ulMaterialHero;
	public UILabel						m_ulResultHero;
	public UILabel						m_ulUpGrade;
	public UILabel						m_ulSuccession;
	public UILabel						m_ulEvolution;
	public UILabel						m_ulEnchant;
	public UILabel						m_ulTranscendence;
	public UILabel						m_ulArousal;
	public UILabel						m_ulSuccessionCost;
	public UILabel						m_ulSuccessionButton;
	public GameObject					m_UIResult;
	public GameObject					m_goResultEffect_KR;
	public GameObject					m_goPetResultEffect_KR;
	public GameObject					m_goResultEffect_EN;
	public GameObject					m_goResultEffect_JP;
	public BoxCollider					m_Col;
	public GameObject					m_goArrowEnable;
	public GameObject					m_goArrowDisable;
	public Camera						m_UnitCam;

	public GameObject					m_UnitRoot;
	[HideInInspector]
	public GameObject					m_UnitEffect;		// 영웅 에픽/레전드 이펙트
	[HideInInspector]
	public GameObject					m_Unit;

	public GameObject					m_tab_Enchant;
	public GameObject					m_tab_Transcendence;
	public GameObject					m_tab_Arousal;
	public Transform					m_helpBtn;
	#endregion


	/// <summary>
	/// With bShow false, destroys the current instance and returns null whether or not one exists.
	/// With bShow true, loads the prefab from the asset bundle only when no instance exists, then
	/// fades it in; an existing instance is reused without a new fade. In both cases state becomes
	/// UIState and the UI is rebuilt. Returns null if the loaded prefab lacks this component.
	/// </summary>
	public static CpUI_UnitSuccession Show( bool bShow, eState state = eState.Default, bool bDestroyImmediately = false )
	{
		if( !bShow )
		{
			if( m_This == null )
			{
				return null;
			}

			// Object.Destroy completes at the end of the frame, but m_This is cleared at once so
			// the next Show(true) builds a fresh instance.
			UnityEngine.Object.Destroy( m_This.gameObject );
			m_This = null;
			return null;
		}

		if( m_This == null )
		{
			GameObject go = ResourceMgr.Instantiate( "UI", "UnitSuccession", eLoadType.AssetBundle );
			m_This = go.GetComponent<CpUI_UnitSuccession>();
			if( m_This == null )
			{
				CpDebug.Log( "CpUI_Option is Nothing. Prefabs/UI/UnitSuccession" );
				return null;
			}

			// Local position and scale are reset after reparenting so the screen sits at the
			// clipping root's origin at unit scale.
			go.transform.parent = UIMgr.UIClipping.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;

			UIMgr.AdjustUISize( go );

			CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false );
		}

		UIState = state;
		m_This.UpdateUI();

		return m_This;
	}


	/// <summary>
	/// Rebuilds every slot from the stored selection for the current UIState. Whenever both a base
	/// and a material are valid, it previews the merged result into the shared
	/// UnitSuccession.m_ResultUnit.
	/// </summary>
	public void UpdateUI()
	{
		SetTabButtonPos();

		CUnitInfo	baseUnit = null;
		CUnitInfo	TargetUnit = null;

		// Pets and units are looked up in separate User collections by kind. Any kind other than
		// Pet is treated as a unit.
		switch( UnitSuccession.m_eUnit )
		{
			case eUnitDataType.Pet :
				baseUnit = User.GetPet( UnitSuccession.m_lBaseUnit );
				TargetUnit = User.GetPet( UnitSuccession.m_MaterialUnit );
			break;

			case eUnitDataType.Unit :
			default :
				baseUnit = User.GetUnit( UnitSuccession.m_lBaseUnit );
				TargetUnit = User.GetUnit( UnitSuccession.m_MaterialUnit );
			break;
		}

		switch( UIState )
		{
		case eState.BaseUnit :
			if( baseUnit != null && baseUnit.IsValid() )
			{
				m_SelectUnit.UpdateUI( baseUnit, CpUI_TooltipUnitEvolution.eUnitUseType.UnitSuccession );

				// For units the material is re-picked from the base every time, replacing any
				// stored serial. Pets keep whichever material serial was stored.
				if( UnitSuccession.m_eUnit != eUnitDataType.Pet )
				{
					TargetUnit = UnitSuccession.PickMaterialUnit( baseUnit );
				}

				if( TargetUnit != null && TargetUnit.IsValid() )
				{
					// Storing the picked serial lets later refreshes and the MaterialUnit state
					// find the same material.
					UnitSuccession.m_MaterialUnit = TargetUnit.data.Serial;

					m_MaterialUnit.UpdateUI( TargetUnit, CpUI_TooltipUnitEvolution.eUnitUseType.UnitSuccessionMaterial );

					// The preview starts as a copy of the base and then takes the higher level,
					// the higher grade's table row and each higher skill level from the material.
					CUnitInfo resultData = new CUnitInfo();
					resultData.Copy( baseUnit );

					if( baseUnit.data.byLevel < TargetUnit.data.byLevel )
					{
						resultData.data.byLevel = TargetUnit.data.byLevel;
					}

					if( baseUnit.tbl.grade < TargetUnit.tbl.grade )
					{
						resultData.tbl = TargetUnit.tbl;
					}
					else if( baseUnit.tbl.grade == TargetUnit.tbl.grade && baseUnit.data.byUpgrade == 0 && TargetUnit.data.byUpgrade == 0 )
					{
						// When grades are equal and both upgrade counts are zero, the level is
						// replaced by a fixed value per grade. For example, two Rare units give
						// level 40 whatever their own levels; grades outside these six cases keep
						// the higher level.
						switch( baseUnit.tbl.grade )
						{
						case eGrade.Normal:		resultData.data.byLevel = 20;	break;
						case eGrade.Magic:		resultData.data.byLevel = 30;	break;
						case eGrade.Rare:		resultData.data.byLevel = 40;	break;
						case eGrade.Master:		resultData.data.byLevel = 50;	break;
						case eGrade.Unique:		resultData.data.byLevel = 60;	break;
						case eGrade.Legend:		resultData.data.byLevel = 70;	break;
						}
					}

					// Total experience comes from the result level's row, in the column of the
					// result grade, e.g. level 40 Rare reads aNeedTotalExp[(int)eGrade.Rare]. If
					// the table has no row, the experience copied from the base stays.
					CUnitExpData levelData = UnitExpTbl.GetData( resultData.data.byLevel );

					if( levelData != null )
					{
						resultData.data.nExp = levelData.aNeedTotalExp[(int)resultData.tbl.grade];
					}

					// Each of the seven skill slots keeps the larger of the two levels, e.g. base
					// {3,1} and material {2,4} give {3,4}.
					for( int i = 0; i < 7; ++i )
					{
						if( baseUnit.data.aSkillLevel[i] < TargetUnit.data.aSkillLevel[i] )
						{
							resultData.data.aSkillLevel[i] = TargetUnit.data.aSkillLevel[i];
						}
					}

					// tbl is assigned explicitly after Copy so the shared result matches the
					// preview's row, including a row taken from the material.
					UnitSuccession.m_ResultUnit.Copy( resultData );
					UnitSuccession.m_ResultUnit.tbl = resultData.tbl;
					m_ResultUnit.Init();
					m_ResultUnit.UpdateUI( UnitSuccession.m_ResultUnit, CpUI_TooltipUnitEvolution.eUnitUseType.UnitSuccessionResult );

					m_SelectUnit.m_goPosRoot.gameObject.SetActive( true );
					m_MaterialUnit.m_goPosRoot.gameObject.SetActive( true );
					m_ResultUnit.m_goPosRoot.gameObject.SetActive( true );
					m_UIMaterialUnit_Root.SetActive( true );
					m_UIResultUnit_Root.SetActive( true );
					m_UIResult.SetActive( false );
					m_Result_TouchScreen.gameObject.SetActive( false );
					m_White.gameObject.SetActive( false );
				}
				else
				{
					m_SelectUnit.m_goPosRoot.gameObject.SetActive( true );
					{
						// Without a material, pets keep the material selection root visible so one
						// can be chosen, while units hide it.
						if( UnitSuccession.m_eUnit == eUnitDataType.Pet )
						{
							m_MaterialUnit.m_goPosRoot.gameObject.SetActive( false );
							m_UIMaterialUnit_Root.SetActive( true );
						}
						else
						{
							m_MaterialUnit.m_goPosRoot.gameObject.SetActive( false );
							m_UIMaterialUnit_Root.SetActive( false );
						}
					}
					m_ResultUnit.m_goPosRoot.gameObject.SetActive( false );
					m_UIResultUnit_Root.SetActive( false );
					m_UIResult.SetActive( false );
					m_Result_TouchScreen.gameObject.SetActive( false );
					m_White.gameObject.SetActive( false );
				}

				int cost = 0;

				// The enabled arrow and a computed cost appear only when both units are valid. The
				// cost is computed from each grade's ordinal plus one.
				if( baseUnit == null || !baseUnit.IsValid() || TargetUnit == null || !TargetUnit.IsValid() )
				{
					m_goArrowEnable.SetActive( false );
					m_goArrowDisable.SetActive( true );
				}
				else
				{
					cost = UnitSuccession.SuccessionCost( (int)baseUnit.tbl.grade + 1, (int)TargetUnit.tbl.grade + 1 );
					m_goArrowEnable.SetActive( true );
					m_goArrowDisable.SetActive( false );
				}

				// Pets always show this fixed cost, regardless of grades or whether a material is
				// set.
				if( UnitSuccession.m_eUnit == eUnitDataType.Pet ) cost = 50000;

				// The cost gets the first color prefix when it exceeds the user's money, and the
				// second otherwise.
				if( cost > User.data.nMoney ) Utility.SetTextWithFont( m_Cost, "[ff0000]" + cost.ToString() );
				else										Utility.SetTextWithFont( m_Cost, "[feb41f]" + cost.ToString() );
			}
			else
			{
				// Without a valid base everything is hidden, and the cost label is set to "0"
				// directly rather than through SetTextWithFont.
				m_SelectUnit.m_goPosRoot.gameObject.SetActive( false );
				m_MaterialUnit.m_goPosRoot.gameObject.SetActive( false );
				m_ResultUnit.m_goPosRoot.gameObject.SetActive( false );
				m_UIMaterialUnit_Root.SetActive( false );
				m_UIResultUnit_Root.SetActive( false );
				m_UIResult.SetActive( false );
				m_Result_TouchScreen.gameObject.SetActive( false );
				m_White.gameObject.SetActive( false );
				m_goArrowEnable.SetActive( false );
				m_goArrowDisable.SetActive( true );
				m_Cost.text = "0";
			}
			break;

		case eState.MaterialUnit :
			if( baseUnit != null && baseUnit.IsValid() )
			{
				// Unlike the BaseUnit state, a found material is kept, and a unit material is
				// picked only when none was found. The picked serial is not stored back, and
				// m_SelectUnit is not refreshed here.
				if( TargetUnit == null && UnitSuccession.m_eUnit != eUnitDataType.Pet )
				{
					TargetUnit = UnitSuccession.PickMaterialUnit( baseUnit );
				}

				if( TargetUnit != null && TargetUnit.IsValid() )
				{
					m_MaterialUnit.UpdateUI( TargetUnit, CpUI_TooltipUnitEvolution.eUnitUseType.UnitSuccessionMaterial );
				
					// Pets skip the merge and preview the base pet unchanged. Units follow the
					// same rules as the BaseUnit state.
					if( UnitSuccession.m_eUnit != eUnitDataType.Pet )
					{
						CUnitInfo resultData = new CUnitInfo();
						resultData.Copy( baseUnit );
			
						if( baseUnit.data.byLevel < TargetUnit.data.byLevel )
						{
							resultData.data.byLevel = TargetUnit.data.byLevel;
						}
			
						if( baseUnit.tbl.grade < TargetUnit.tbl.grade )
						{
							resultData.tbl = TargetUnit.tbl;
						}
						else if( baseUnit.tbl.grade == TargetUnit.tbl.grade && baseUnit.data.byUpgrade == 0 && TargetUnit.data.byUpgrade == 0 )
						{
							switch( baseUnit.tbl.grade )
							{
							case eGrade.Normal:		resultData.data.byLevel = 20;	break;
							case eGrade.Magic:		resultData.data.byLevel = 30;	break;
							case eGrade.Rare:		resultData.data.byLevel = 40;	break;
							case eGrade.Master:		resultData.data.byLevel = 50;	break;
							case eGrade.Unique:		resultData.data.byLevel = 60;	break;
							case eGrade.Legend:		resultData.data.byLevel = 70;	break;
							}
						}

						CUnitExpData levelData = UnitExpTbl.GetData( resultData.data.byLevel );
			
						if( levelData != null )
						{
							resultData.data.nExp = levelData.aNeedTotalExp[(int)resultData.tbl.grade];
						}
			
						for( int i = 0; i < 7; ++i )
						{
							if( baseUnit.data.aSkillLevel[i] < TargetUnit.data.aSkillLevel[i] )
							{
								resultData.data.aSkillLevel[i] = TargetUnit.data.aSkillLevel[i];
							}
						}
			
						UnitSuccession.m_ResultUnit.Copy( resultData );
						UnitSuccession.m_ResultUnit.tbl = resultData.tbl;
					}
					else
					{
						UnitSuccession.m_ResultUnit.Copy( baseUnit );
						UnitSuccession.m_ResultUnit.tbl = baseUnit.tbl;
					}

					m_ResultUnit.Init();
					m_ResultUnit.UpdateUI( UnitSuccession.m_ResultUnit, CpUI_TooltipUnitEvolution.eUnitUseType.UnitSuccessionResult );
			
					m_SelectUnit.m_goPosRoot.gameObject.SetActive( true );
					m_MaterialUnit.m_goPosRoot.gameObject.SetActive( true );
					m_ResultUnit.m_goPosRoot.gameObject.SetActive( true );
					m_UIMaterialUnit_Root.SetActive( true );
					m_UIResultUnit_Root.SetActive( true );
					m_UIResult.SetActive( false );
					m_Result_TouchScreen.gameObject.SetActive( false );
					m_White.gameObject.SetActive( false );
				}
				else
				{
					m_SelectUnit.m_goPosRoot.gameObject.SetActive( true );
					m_MaterialUnit.m_goPosRoot.gameObject.SetActive( false );
					m_ResultUnit.m_goPosRoot.gameObject.SetActive( false );
					m_UIMaterialUnit_Root.SetActive( false );
					m_UIResultUnit_Root.SetActive( false );
					m_UIResult.SetActive( false );
					m_Result_TouchScreen.gameObject.SetActive( false );
					m_White.gameObject.SetActive( false );
				}

				int cost = 0;

				// Base validity was checked above, so only the material decides the arrow and the
				// cost.
				if( TargetUnit == null || !TargetUnit.IsValid() )
				{
					m_goArrowEnable.SetActive( false );
					m_goArrowDisable.SetActive( true );
				}
				else
				{
					cost = UnitSuccession.SuccessionCost( (int)baseUnit.tbl.grade + 1, (int)TargetUnit.tbl.grade + 1 );
					m_goArrowEnable.SetActive( true );
					m_goArrowDisable.SetActive( false );
				}

				if( UnitSuccession.m_eUnit == eUnitDataType.Pet ) cost = 50000;

				if( cost > User.data.nMoney ) Utility.SetTextWithFont( m_Cost, "[ff0000]" + cost.ToString() );
				else										Utility.SetTextWithFont( m_Cost, "[feb41f]" + cost.ToString() );
			}
			else
			{
				m_SelectUnit.m_goPosRoot.gameObject.SetActive( false );
				m_MaterialUnit.m_goPosRoot.gameObject.SetActive( false );
				m_ResultUnit.m_goPosRoot.gameObject.SetActive( false );
				m_UIMaterialUnit_Root.SetActive( false );
				m_UIResultUnit_Root.SetActive( false );
				m_UIResult.SetActive( false );
				m_Result_TouchScreen.gameObject.SetActive( false );
				m_White.gameObject.SetActive( false );
				m_goArrowEnable.SetActive( false );
				m_goArrowDisable.SetActive( true );
			}
			break;
		
		// Hides the material picker and flashes a white panel that fades out over 2 seconds after
		// a 0.2 second delay. It then shows the outcome with a touch prompt that pulses.
		case eState.Result :
			m_UIMaterialUnit_Root.SetActive( false );
			m_White.gameObject.SetActive(true);

			m_Bg_White.alpha = 1f;
			TweenAlpha whiteFade = TweenAlpha.Begin( m_Bg_White.gameObject, 2f, 0f );
			whiteFade.delay = 0.2f;

			// Korean has separate hero and pet effects; Japanese has its own effect; EN, CH and
			// every other language use the English effect.
			switch( Main.m_eLanguage )
			{
			case eLanguage.KR :
				if( UnitSuccession.m_eUnit == eUnitDataType.Pet )
				{
					m_goPetResultEffect_KR.SetActive( true );
				}
				else
				{
					m_goResultEffect_KR.SetActive( true );
				}
				break;

			case eLanguage.JP :
				m_goResultEffect_JP.SetActive( true );
				break;

			default :
			case eLanguage.EN :
			case eLanguage.CH :
				m_goResultEffect_EN.SetActive( true );
				break;
			}

			m_UIResult.SetActive( true );

			TweenAlpha.Begin( m_UIResult, 0.1f, 1f );

			m_Result_TouchScreen.gameObject.SetActive( true );
			// Alpha starts at 0 so the ping-pong tween pulses between invisible and fully visible.
			m_Result_TouchScreen.alpha = 0f;

			TweenAlpha touch = TweenAlpha.Begin( m_Result_TouchScreen.gameObject, 0.6f, 1f );
			touch.style = UITweener.Style.PingPong;
			touch.method = UITweener.Method.EaseInOut;

			if( baseUnit != null && baseUnit.IsValid() )
			{
				// The model is built from the table row of the base unit's index, not from the
				// preview.
				CUnitData dataRes = UnitTbl.GetData( baseUnit.data.wIdx );

				if( dataRes != null )
				{
					UpdateUI_UnitRes( dataRes );
				}
			}

			// Material Data Destroy
			UnitMgr.Delete( m_MaterialUnit.m_EvUnit );
			// The reference is cleared after deletion so later refreshes do not touch the deleted
			// unit.
			m_MaterialUnit.m_EvUnit = null;
			break;

		// Clears the slots, resets the cost to "0" and shows the disabled arrow. The material
		// slot's own position root is not changed here.
		case eState.Default :
			m_UIMaterialUnit_Root.SetActive( false );
			m_UIResult.SetActive( false );
			m_Result_TouchScreen.gameObject.SetActive( false );
			m_White.gameObject.SetActive( false );
			m_SelectUnit.m_goPosRoot.gameObject.SetActive( false );
			m_ResultUnit.m_goPosRoot.gameObject.SetActive( false );
			Utility.SetTextWithFont( m_Cost, "0" );
			m_goArrowEnable.SetActive( false );
			m_goArrowDisable.SetActive( true );
			break;
		}

		// Labels are refreshed after every state so the text matches the current unit kind.
		UpdateUI_KW();
	}


	/// <summary>
	/// Picks pet or unit string keys for each label. The pet branch leaves the enchant and arousal
	/// labels untouched, since SetTabButtonPos hides those tabs for pets, and only the pet branch
	/// fills the two pet skill headings.
	/// </summary>
	public void UpdateUI_KW()
	{
		if( UnitSuccession.m_eUnit == eUnitDataType.Pet )
		{
			Utility.SetTextWithFont( m_ulSelectHero,			KW.Get( "STR_PET04" ) );
			Utility.SetTextWithFont( m_ulMaterialHero,			KW.Get( "STR_PET04" ) );
			Utility.SetTextWithFont( m_ulResultHero,			KW.Get( "STR_PET29" ) );
			Utility.SetTextWithFont( m_ulSuccessionCost,		KW.Get( "STR_PET28" ) );
			Utility.SetTextWithFont( m_ulSuccessionButton,		KW.Get( "STR_PET34" ) );

			Utility.SetTextWithFont( m_ulUpGrade,				KW.Get( "STR_MSG_UNITUPGRADE_04" ) );
			Utility.SetTextWithFont( m_ulSuccession,			KW.Get( "STR_PET34" ) );
			Utility.SetTextWithFont( m_ulEvolution,				KW.Get( "STR_PET01" ) );
			Utility.SetTextWithFont( m_ulTranscendence,			KW.Get( "STR_PET11" ) );
			Utility.SetTextWithFont( m_ulTargetPetSkill,		KW.Get( "STR_PET41" ) );
			Utility.SetTextWithFont( m_ulResultPetSkill,		KW.Get( "STR_PET42" ) );
		}
		else
		{
			Utility.SetTextWithFont( m_ulSelectHero,		KW.Get( "STR_MSG_EVOLUTION_00" ) );
			Utility.SetTextWithFont( m_ulMaterialHero,		KW.Get( "STR_MSG_EVOLUTION_00" ) );
			Utility.SetTextWithFont( m_ulResultHero,		KW.Get( "STR_SUCCESSION_05" ) );
			Utility.SetTextWithFont( m_ulSuccessionCost,	KW.Get( "STR_SUCCESSION_04" ) );
			Utility.SetTextWithFont( m_ulSuccessionButton,	KW.Get( "STR_SUCCESSION_01" ) ); // 계승

			Utility.SetTextWithFont( m_ulUpGrade,			KW.Get( "STR_MSG_UNITUPGRADE_04" ) );
			Utility.SetTextWithFont( m_ulSuccession,		KW.Get( "STR_SUCCESSION_01" ) );
			Utility.SetTextWithFont( m_ulEvolution,			KW.Get( "STR_MSG_UNITUPGRADE_05" ) );
			Utility.SetTextWithFont( m_ulTranscendence,		KW.Get( "STR_TRANSCENDENCE_01" ) );
			Utility.SetTextWithFont( m_ulEnchant,			KW.Get( "HT_ITEM_4_29" ) );
			Utility.SetTextWithFont( m_ulArousal,			KW.Get( "STR_AROUSAL01" ) );
		}
	}

	/// <summary>
	/// Replaces the result model with a tooltip unit built from a table row, adds the result effect
	/// once, and plays the success sound. Returns early on a null row.
	/// </summary>
	public void UpdateUI_UnitRes( CUnitData unitTbl )
	{
		if( unitTbl == null ) return;

		#region 모델
		if( m_Unit != null )
		{
			UnityEngine.Object.Destroy( m_Unit );
		}
		
		m_Unit = null;

		CUnitInfo unitinfo = new CUnitInfo();
		// Only the table row comes from the caller; data is a freshly constructed UNIT_DATA.
		unitinfo.data = new NETWORK.Protocol.UNIT_DATA( true );
		unitinfo.tbl = unitTbl;

		CUnit unit = new CUnit();
		unit = UnitMgr.CreateUnit( unitinfo, eUnitType.ToolTip, ePartyPos.CNT );

		m_Unit = unit.gameObject;
		m_Unit.transform.parent = m_UnitRoot.transform;
		m_Unit.transform.localPosition = new Vector3( 0, 0, 0 );
		#endregion

		#region 이펙트
		// If UI_EvolutionEffect cannot be loaded, a log line is written and a different effect is
		// loaded in its place.
		if( m_UnitEffect == null )
		{
			GameObject load = EffectMgr.GetData( "UI_EvolutionEffect" );
			if( load == null )
			{
				CpDebug.Log("evolutionEffect 이펙트 리소스를 찾을 수 없습니다.");
				load = EffectMgr.GetData( "Bullet_Arrow001" );
			}

			// The as-cast yields null when the instantiated object is not a GameObject, so
			// parenting is guarded.
			m_UnitEffect = UnityEngine.Object.Instantiate( load ) as GameObject;
			if( m_UnitEffect != null )
			{
				m_UnitEffect.transform.parent = m_UnitRoot.transform;
				m_UnitEffect.transform.localPosition = new Vector3( 0, 0, 0 );
			}
		}
		#endregion

		SoundMgr.PlayUIEffectSound( "UnitEvolution_success", 0f, 1f, -1, eLoadType.AssetBundle );

		// NGUITools.SetLayer applies the root's layer to all of its children, so the newly
		// parented model and effect share it.
		NGUITools.SetLayer( m_UnitRoot, m_UnitRoot.layer );
	}

	#region 펫 계승 UI 수정
	/// <summary>
	/// Called at the start of every UpdateUI. Pets hide the enchant and arousal tabs and move
	/// transcendence and the help button left; units show both tabs and use the wider positions.
	/// </summary>
	private void SetTabButtonPos()
	{
		switch( UnitSuccession.m_eUnit )
		{
		case eUnitDataType.Pet:
			m_tab_Enchant		.SetActive( false );					// ENCHANTMENT (인챈트)

			m_tab_Transcendence	.transform.localPosition = new Vector3( -30f , 247f, 15 );

			m_tab_Arousal		.SetActive( false );					// "Arousal"

			m_helpBtn			.localPosition = new Vector3( 83f , 252f, 15 );
			break;
		case eUnitDataType.Unit:
		default:
			m_tab_Enchant		.SetActive( true );

			m_tab_Transcendence	.transform.localPosition = new Vector3( 133f , 247f, 15 );

			m_tab_Arousal		.SetActive( true );

			m_helpBtn			.localPosition = new Vector3( 405f , 252f, 15 );
			break;
		}
	}
	#endregion
}
