/*
 * Runs the unit evolution and awakening screen as a single instance held in m_This, with the
 * current step kept in the static UIState. Show creates or destroys the screen and sets the state,
 * then UpdateUI redraws it: tabs and material layout first, then the panel for that state, then
 * the localized labels. The base-unit state reads the selected unit or pet and its evolution or
 * awaken table from the static UnitEvolution fields. It fills the material slot and gold cost and
 * writes a preview into UnitEvolution.m_ResultUnit. The result state spawns a 3D model of that
 * result, while Update runs a per-frame step counter in m_nStep that plays sounds and calls
 * UIMgr.Show with a result state value.
 */
using UnityEngine;
using System;
using NETWORK.Protocol;
using System.Text;

public class CpUI_UnitEvolution : MonoBehaviour
{
	/// <summary>
	/// Evolution states take values 0 to 3 and awaken states 4 to 7 in the same order, so each
	/// evolution state has an awaken twin four above it. UpdateUI, the tab code and the layout code
	/// each handle a twin pair in one case.
	/// </summary>
	public enum eState
	{
		Evolution_BaseUnit = 0,
		Evolution_Material,
		Evolution_Result,
		Evolution_Default,
		
		// 각성 추가
		Awaken_BaseUnit,
		Awaken_Material,
		Awaken_Result,
		Awaken_Default,
		
		CNT,
	};

	/// <summary>
	/// Single live instance; Show creates it on demand and sets it back to null when the screen is
	/// closed.
	/// </summary>
	public static CpUI_UnitEvolution m_This;
	/// <summary>
	/// Current screen step, static so UpdateUI, the tab and layout helpers and Update all read the
	/// same value; Show resets it to Evolution_BaseUnit on close.
	/// </summary>
	public static CpUI_UnitEvolution.eState UIState;

	public CpUI_TooltipUnitEvolution m_SelectUnit;
	public CpUI_TooltipUnitEvolution m_ResultUnit;

	public GameObject m_UIBaseUnit_Root;

	public GameObject m_Material;
	public CpUI_UnitSlot m_UIMaterialUnit;
	/// <summary>
	/// Three material item slots; the base-unit state fills only index 0, and a null m_Tbl on slot
	/// 0 is what CheckInfoSetSprite and the arrow check treat as no usable material.
	/// </summary>
	public CpUI_ItemSlot[] m_aUIMaterialItem = new CpUI_ItemSlot[3];

	public GameObject m_UIResultUnit_Root;
	public GameObject m_White;
	public UIPanel m_Bg_White;
	public UIPanel m_upResult;

	public UIPanel m_Result_TouchScreen;

	public UILabel m_Cost;
	public UILabel m_ulSelectHero;
	public UILabel m_ulResultHero;
	public UILabel m_ulUpGrade;
	public UILabel m_ulEvolution;
	public UILabel m_ulUpGradeCost;
	public UILabel m_ulUpGradeButton;
	public UILabel m_ulSuccession;
	public UILabel m_ulEnchant;
	public UILabel m_ulTranscendence;
	public UILabel m_ulTapArousal;
	public UISprite m_usTapEvolution;
	public UISprite m_usTapArousal;
	
	public GameObject m_UIResult;
	public GameObject m_goResultEffect_KR;
	public GameObject m_goPetResultEffect_KR;
	public GameObject m_goResultEffect_EN;
	public GameObject m_goResultEffect_JP;

	public BoxCollider m_Col;

	public GameObject m_goArrowEnable;
	public GameObject m_goArrowDisable;

	public Camera m_UnitCam;
	public GameObject m_UnitRoot;
	[HideInInspector]
	public GameObject m_UnitEffect;
	[HideInInspector]
	public GameObject m_Unit;
	public GameObject m_Effect_0;

	public GameObject m_MsgBlock;

	/// <summary>
	/// Collider size captured once when the screen is created; the result state shrinks m_Col to
	/// zero and the default state restores it from here.
	/// </summary>
	Vector3 m_vPosCol;

	/// <summary>
	/// Reused buffer for formatting the gold cost; each use clears it by setting Length to 0 before
	/// appending.
	/// </summary>
	StringBuilder sbGold =new StringBuilder();

	CUnitData m_cdResult;

	public GameObject m_tab_Enchant;
	public GameObject m_tab_Transcendence;
	public GameObject m_tab_Arousal;
	public Transform m_helpBtn;
	public GameObject m_goMaterialSlot_0;
	public GameObject m_goMaterialSlot_1;

	// evolution
	public UISprite m_usMaterialSlot_1_Icon;

	// awaken
	public GameObject m_goMaterialSlot_ItemIcon;

	/// <summary>
	/// With bShow false, destroys any live instance, resets UIState and returns null. With bShow
	/// true, instantiates and parents the prefab only when no instance exists, then sets UIState
	/// and redraws on every call. Returns null if the prefab lacks this component.
	/// </summary>
	public static CpUI_UnitEvolution Show( bool bShow, eState state = CpUI_UnitEvolution.eState.Evolution_Default, bool bDestroyImmediately = false )
	{
		if ( !bShow )
		{
			if ( m_This == null ) return null;
			// Object.Destroy is deferred to the end of the frame, but m_This is cleared at once so
			// the next Show call builds a fresh instance.
			UnityEngine.Object.Destroy( m_This.gameObject );
			UIState = CpUI_UnitEvolution.eState.Evolution_BaseUnit;
			m_This = null;
		}
		else
		{
			if ( m_This == null )
			{
				GameObject go = ResourceMgr.Instantiate( "UI", "UnitEvolution", eLoadType.AssetBundle );
				m_This = go.GetComponent<CpUI_UnitEvolution>();
				if ( m_This == null )
				{
					CpDebug.Log( "CpUI_Option is Nothing. Prefabs/UI/UnitEvolution" );
					return null;
				}
				
				// When opening straight into the evolution base-unit step with no unit chosen, the
				// previously used serial becomes the base unit.
				if (UnitEvolution.m_lBaseUnit == 0 && state == eState.Evolution_BaseUnit )
				{
					 UnitEvolution.m_lBaseUnit = UnitEvolution.m_PrevSerial;
				}

				go.transform.parent = UIMgr.UIClipping.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				
				UIMgr.AdjustUISize( go );
				
				m_This.m_vPosCol = m_This.m_Col.size;
				CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 1, 0f, UITweener.Method.EaseOut );
			}

			UIState = state;
			m_This.UpdateUI();
		}

		return m_This;
	}

	/// <summary>
	/// Order matters: tab and layout are set from UIState before the state case runs, and labels
	/// are written last. The Material case can return early, which skips UpdateUI_KW for that call.
	/// </summary>
	public void UpdateUI()
	{
		UpdateUI_Tab();
		UpdateUI_LayOut();
		
		switch ( UIState )
		{
			// 서로다른 신을 만들기 귀찮아서..
			case eState.Evolution_BaseUnit:
			case eState.Awaken_BaseUnit:
			{
				CUnitInfo ui = null;
				// The base unit is looked up by serial in the unit or pet list depending on
				// m_eUnit; any other type leaves ui null and falls through to NoneSelectBaseUnit.
				switch ( UnitEvolution.m_eUnit )
				{
					case eUnitDataType.Unit:
						ui = User.GetUnit ( UnitEvolution.m_lBaseUnit );
						break;
					case eUnitDataType.Pet:
						ui = User.GetPet ( UnitEvolution.m_lBaseUnit );
						break;
				}
				int nCost = 0;
				if( ui != null && ui.IsValid() )
				{
					m_SelectUnit.UpdateUI( ui, CpUI_TooltipUnitEvolution.eUnitUseType.UnitEvolution ); 
					
					// Evolution and awaken read different codes from the same unit row but look
					// them up in the same EvolutionDataTbl; only aInfo[0] of the result is used
					// below.
					CEvolutionData etl = null;
					if( UIState == eState.Evolution_BaseUnit ) 
					{
						etl = EvolutionDataTbl.GetData ( ui.tbl.EvolutionCode ); 
					}
					else if( UIState == eState.Awaken_BaseUnit ) 
					{
						etl = EvolutionDataTbl.GetData ( ui.tbl.AwakenCode ); 
					}

					if( etl != null )
					{
						UnitEvolution.m_EvolutionTbl = etl;
						
						// The loop runs for i = 0 only, so just the first material item is checked
						// and shown.
						for( int i = 0; i < 1; i++ )
						{
							CItemData idt = ItemTbl.GetData ( etl.aInfo[0].material.aItem[i].code );
							if( null == idt )
							{
								if( i == 0 )
								{
									m_aUIMaterialItem[0].m_Tbl = null;
								}
								else
								{
									continue;
								}
							}
							else
							{
								int nItemCnt = 0;
								// Essence items are counted through a separate user lookup from
								// other items.
								switch ( idt.itemType )
								{
									case eItemType.Essence:
										nItemCnt = User.GetEssenceCnt ( idt );
										break;
									default:
										nItemCnt = User.GetItemCnt( idt );
										break;
								}
							
								m_aUIMaterialItem[i].UpdateData ( idt );
								// When fewer are owned than needed, the owned count is wrapped in
								// red markup and the rest in white, e.g. 2 owned of 5 needed shows
								// a red 2 then /5; otherwise it reads plainly, e.g. 5/5.
								if ( nItemCnt < etl.aInfo[0].material.aItem[i].nCnt )
								{
									m_aUIMaterialItem[i].m_Count.text = "[ff0000]" + nItemCnt.ToString() + "[ffffff]/" + etl.aInfo[0].material.aItem[i].nCnt.ToString();
								}
								else
								{
									m_aUIMaterialItem[i].m_Count.text = nItemCnt.ToString() + "/" + etl.aInfo[0].material.aItem[i].nCnt.ToString();
								}
							}
						}

						// The gold cost turns red when it exceeds User.data.nMoney; an amount
						// exactly equal to the player's money counts as affordable.
						if ( etl.aInfo[0].material.nGold > User.data.nMoney )
						{
							sbGold.Length = 0;
							sbGold.AppendFormat( "{0}", etl.aInfo[0].material.nGold.ToString("n0") );
							Utility.SetTextWithFont( m_Cost, "[ff0000]" + sbGold.ToString(), true, true );
						}
						else
						{
							sbGold.Length = 0;
							sbGold.AppendFormat( "{0}", etl.aInfo[0].material.nGold.ToString("n0") );
							Utility.SetTextWithFont( m_Cost, "[feb41f]" + sbGold.ToString(), true, true );
						}
						
						nCost = etl.aInfo[0].material.nGold;
						
						CompareCriterion();
						// Hides the result preview, slot 0 and the cost when slot 0 was left
						// without an item table.
						CheckInfoSetSprite();
						
						{
							CUnitData uiData_Result;
							uiData_Result = UnitTbl.GetData( etl.aInfo[0].resultUnit );
							if ( uiData_Result != null )
							{
								// The preview starts from a copy of the owned unit and then swaps
								// in the result table row.
								UnitEvolution.m_ResultUnit.Copy( ui );
								UnitEvolution.m_ResultUnit.tbl = uiData_Result;
								
								// Experience is set to the total needed for the result grade: the
								// exp row is chosen by the copied level and the column by the
								// result grade's enum value, e.g. grade value 3 reads
								// aNeedTotalExp[3].
								CUnitExpData stExpData = UnitExpTbl.GetData( UnitEvolution.m_ResultUnit.data.byLevel );
								if ( stExpData != null )
                                    UnitEvolution.m_ResultUnit.data.nExp = stExpData.aNeedTotalExp[(int)uiData_Result.grade];
								
								m_ResultUnit.Init();
								m_ResultUnit.UpdateUI( UnitEvolution.m_ResultUnit, CpUI_TooltipUnitEvolution.eUnitUseType.UnitEvolutionResult );
							}
							else if( uiData_Result == null )
							{
								m_ResultUnit.m_goPosRoot.gameObject.SetActive( false );
							}
						}
					}
					else
					{
						NoneTable();
					}
				}
				else
				{
					NoneSelectBaseUnit();
				}
				
				// The arrow is enabled only when gold suffices and slot 0 has an item table; with
				// no base unit nCost stays 0, so the slot check alone decides.
				if ( nCost <= User.data.nMoney && m_aUIMaterialItem[0].m_Tbl != null )
				{
					m_goArrowEnable.SetActive ( true );
					m_goArrowDisable.SetActive ( false );
				}
				else
				{
					m_goArrowEnable.SetActive ( false );
					m_goArrowDisable.SetActive ( true );
				}
				
				// Entering the base-unit step clears any chosen material unit, so a later result
				// step takes the table-driven path.
				UnitEvolution.m_MaterialUnit = 0;
				m_UIMaterialUnit.gameObject.SetActive( false );
				m_Material.SetActive( true );
				
				m_SelectUnit.m_goPosRoot.gameObject.SetActive( true );
				if ( ui == null )
				{
					m_SelectUnit.m_goPosRoot.gameObject.SetActive( false );
					m_ResultUnit.gameObject.SetActive( false );
				}
				// 진화영웅선택시 잠깐띄우고 없에기
				if( ui !=null && ui.tbl.grade == eGrade.Legend && UIState == eState.Evolution_BaseUnit ) 
				{
					m_ResultUnit.gameObject.SetActive ( false );
				}
				
				m_UIResultUnit_Root.SetActive( true );
				TweenAlpha.Begin( m_UIResultUnit_Root, 0.1f, 1 );
				
				// Moves the result root back to x and y zero while keeping its current z.
				m_UIResultUnit_Root.transform.localPosition = new Vector3( 0, 0, m_UIResultUnit_Root.transform.localPosition.z );
				
				m_UIResult.SetActive( false );
				m_Result_TouchScreen.gameObject.SetActive( false );
				
				m_White.gameObject.SetActive( false );
				
				m_MsgBlock.SetActive( false );
				
				m_Effect_0.SetActive( false );
			}
			break;
			
			case eState.Evolution_Material:
			case eState.Awaken_Material:
			{
				// The material is a unit looked up by m_MaterialUnit; with no valid row the method
				// returns before the labels are refreshed.
				CUnitInfo uiRes = User.GetUnit ( UnitEvolution.m_MaterialUnit );
				if ( uiRes == null || uiRes.tbl == null )
				{
					return;
				}
				
				// Cost comes from the material's grade, not a table: Master 50,000, Unique
				// 100,000, Legend 200,000, and the Upslime03 code 100,000 even at Legend. Any
				// other grade returns early without touching the UI.
				int nCost = 0;
				
                // 각성 구조가 변경되지만 임시로.
                switch (uiRes.tbl.grade)
                {
                    case eGrade.Master:
                        nCost = 50000;
                        break;

                    case eGrade.Unique:
                        nCost = 100000;
                        break;

                    case eGrade.Legend:
                        if (uiRes.tbl.Code == "Upslime03")
                        {
                            nCost = 100000;
                        }
                        else
                        {
                            nCost = 200000;
                        }
                        break;
                    default:
                        return;
				}

				// Unlike the base-unit path, no item condition applies here, so gold alone enables
				// the arrow.
				if ( User.data.nMoney >= nCost )
				{
					m_goArrowEnable.SetActive ( true );
					m_goArrowDisable.SetActive ( false );
				}
				else
				{
					m_goArrowEnable.SetActive ( false );
					m_goArrowDisable.SetActive ( true );
				}

				if ( User.data.nMoney < nCost )
				{
					sbGold.Length = 0;
					sbGold.AppendFormat( "{0}", nCost.ToString("n0") );
					Utility.SetTextWithFont( m_Cost, "[ff0000]" + sbGold.ToString(), true, true );
				}
				else
				{
					sbGold.Length = 0;
					sbGold.AppendFormat( "{0}", nCost.ToString("n0") );
					Utility.SetTextWithFont( m_Cost, "[feb41f]" + sbGold.ToString(), true, true );
				}

				// All three item slots are hidden because the material here is a unit, shown in
				// m_UIMaterialUnit instead.
				for( int i = 0; i < 3; i++ )
				{
					m_aUIMaterialItem[i].gameObject.SetActive ( false );
				}

				m_UIMaterialUnit.gameObject.SetActive ( true );
				m_UIMaterialUnit.UpdateUI ( uiRes, true );

				// The base unit is looked up only in the unit list, never the pet list.
				CUnitInfo uiBase = User.GetUnit ( UnitEvolution.m_lBaseUnit );
				
				int nRes = 0;
				
				ushort wRes = uiBase.tbl.wIdx;
				
				// Result row index = base row index + grade difference in eGrade's integer values;
				// e.g. base wIdx 120 at grade value 2 with a material at grade value 4 gives row
				// 122. An Upslime03 material always advances exactly one row.
				nRes = uiRes.tbl.grade - uiBase.tbl.grade;
				

				if( uiRes.tbl.Code == "Upslime03" )
					nRes = 1;
				
				wRes += (ushort)nRes;
				
				CUnitData uiData_Result;
				uiData_Result = UnitTbl.GetData( wRes );
				// The preview is built as in the base-unit path; its tbl is what the result state
				// renders when a material unit was used.
				if ( uiData_Result != null )
				{
					UnitEvolution.m_ResultUnit.Copy( uiBase );
					UnitEvolution.m_ResultUnit.tbl = uiData_Result;
					
					CUnitExpData stExpData = UnitExpTbl.GetData( UnitEvolution.m_ResultUnit.data.byLevel );
					if ( stExpData != null )
                        UnitEvolution.m_ResultUnit.data.nExp = stExpData.aNeedTotalExp[(int)uiData_Result.grade];

					m_ResultUnit.Init();
					m_ResultUnit.UpdateUI( UnitEvolution.m_ResultUnit, CpUI_TooltipUnitEvolution.eUnitUseType.UnitEvolutionResult );
				}
				else
				{
					m_ResultUnit.m_goPosRoot.gameObject.SetActive( false );
				}
			}
			break;
			
			
			case eState.Evolution_Result:
			case eState.Awaken_Result:
			{
				// The white panel starts fully opaque and fades to 0 over 2 seconds after a 0.2
				// second delay, giving a flash over the result.
				m_Col.size = Vector3.zero;
				m_Material.SetActive ( false );
				
				m_White.gameObject.SetActive( true );
				m_Bg_White.alpha = 1;
				TweenAlpha ta =	TweenAlpha.Begin ( m_Bg_White.gameObject, 2f, 0 );
				ta.delay = 0.2f;
				
				CpCmd stCmd = m_upResult.GetComponent<CpCmd>();
				if ( stCmd != null )
				{
					// 진화 0, 재계약 1, 초월 4
					if( UIState == eState.Evolution_Result ) 
					{
						stCmd.Value[ 0 ] = 0;
					}
					else if( UIState == eState.Awaken_Result ) 
					{
						stCmd.Value[ 0 ] = 4;
					}
				}
				
				// Korean picks a pet or unit result effect, Japanese has its own, and every other
				// language uses the English effect.
				switch(Main.m_eLanguage)
				{
					case eLanguage.KR:
					{
						if( UnitEvolution.m_eUnit == eUnitDataType.Pet)
						{
                            m_goPetResultEffect_KR.SetActive(true);
						}
						else
						{
							m_goResultEffect_KR.SetActive (true);
						}
					}break;
					case eLanguage.JP:
						m_goResultEffect_JP.SetActive (true);
						break;
					default:
						m_goResultEffect_EN.SetActive (true);
						break;
				}
	
				m_UIResult.SetActive( true );
				TweenAlpha.Begin( m_UIResult, 0.1f, 1 );
				m_Result_TouchScreen.gameObject.SetActive ( true );
				
				// The touch prompt pulses by tweening alpha from 0 to 1 over 0.6 seconds in
				// ping-pong style.
				m_Result_TouchScreen.alpha = 0;
				ta = TweenAlpha.Begin ( m_Result_TouchScreen.gameObject, 0.6f, 1 );
				ta.style = UITweener.Style.PingPong;
				ta.method = UITweener.Method.EaseInOut;
				
				// Material unit 0 means table-driven evolution, so the model comes from
				// m_EvolutionTbl's result row; otherwise it comes from the row computed in the
				// Material state.
				if( UnitEvolution.m_MaterialUnit == 0 )
				{
					if( UnitEvolution.m_EvolutionTbl != null )
					{
						CUnitData ud = UnitTbl.GetData( UnitEvolution.m_EvolutionTbl.aInfo[0].resultUnit );
						if( ud != null ) UpdateUI_UnitRes( ud );
					}
				}
				else
				{
					CUnitData ud = UnitEvolution.m_ResultUnit.tbl;
					if( ud != null ) UpdateUI_UnitRes( ud );
					UnitEvolution.m_MaterialUnit = 0; // 진화 결과창 출력시 진화재료로 잡아먹은 유닛 이미지가 한번 더 보이지 않도록 초기화
				}
			}
			break;
			
			// Idle state: hides the panels, shows cost 0 and 0/0 counts, restores the collider
			// size saved at creation and disables the arrow.
			case eState.Evolution_Default:
			case eState.Awaken_Default:
			{
				m_Material.SetActive ( false );
				
				m_UIResult.SetActive ( false );
				
				m_Result_TouchScreen.gameObject.SetActive( false );
				
				m_White.gameObject.SetActive ( false );
				m_SelectUnit.m_goPosRoot.gameObject.SetActive( false );
				m_ResultUnit.m_goPosRoot.gameObject.SetActive( false );
				
				Utility.SetTextWithFont ( m_Cost, "0", true, true );
				for ( int i = 0; i < 3; i++ )
				{
					m_aUIMaterialItem[i].m_Count.text = "[ff0000]" + 0 + "[ffffff]/" + 0;
				}
				

				m_Col.size = m_vPosCol;

				m_goArrowEnable.SetActive ( false );
				m_goArrowDisable.SetActive ( true );
			}
			break;
		}
		
		UpdateUI_KW();
	}

	/// <summary>
	/// Pets get no enchant or awaken tab, so the transcendence tab and help button move to fixed
	/// positions, and the default branch puts them back. The evolution or awaken tab is then
	/// highlighted by sprite, depth and label color, according to which group UIState is in.
	/// </summary>
	public void UpdateUI_Tab()
	{
		switch ( UnitEvolution.m_eUnit )
		{
		case eUnitDataType.Pet:
			m_tab_Enchant.SetActive( false );
			m_tab_Transcendence.transform.localPosition = new Vector3( -30, 247, 15 );
			m_tab_Arousal.SetActive( false );
			m_helpBtn.localPosition = new Vector3( 83, 252, 15 );
			break;
		default:
			m_tab_Enchant.SetActive( true );
			m_tab_Transcendence.transform.localPosition = new Vector3( 133, 247, 15 );
			m_tab_Arousal.SetActive( true );
			m_helpBtn.localPosition = new Vector3( 405, 252, 15 );
			break;
		}

		switch ( UIState )
		{
			case CpUI_UnitEvolution.eState.Evolution_BaseUnit:
			case CpUI_UnitEvolution.eState.Evolution_Material:
			case CpUI_UnitEvolution.eState.Evolution_Result:
			case CpUI_UnitEvolution.eState.Evolution_Default:
				m_usTapEvolution.spriteName = "Btn_RN_Tab01_Enable";
				m_usTapEvolution.depth = 1;
				m_ulEvolution.color = new Color( 1f, 0.72f, 0f );
				m_usTapArousal.spriteName = "Btn_RN_Tab01_Disable";
				m_usTapArousal.depth = -2;
				m_ulTapArousal.color = new Color( 0.66f, 0.66f, 0.66f );
				break;

			case CpUI_UnitEvolution.eState.Awaken_BaseUnit:
			case CpUI_UnitEvolution.eState.Awaken_Material:
			case CpUI_UnitEvolution.eState.Awaken_Result:
			case CpUI_UnitEvolution.eState.Awaken_Default:
				m_usTapEvolution.spriteName = "Btn_RN_Tab01_Disable";
				m_usTapEvolution.depth = -2;
				m_ulEvolution.color = new Color( 0.66f, 0.66f, 0.66f );
				m_usTapArousal.spriteName = "Btn_RN_Tab01_Enable";
				m_usTapArousal.depth = 1;
				m_ulTapArousal.color = new Color( 1f, 0.72f, 0f );
				break;
		}
    }

	/// <summary>
	/// Awaken states hide the first material slot and raise the second slot and its item icon from
	/// y -120 to y -20, swapping the plus icon for the arousal stone icon; evolution states undo
	/// this. MakePixelPerfect resizes the sprite to its new image.
	/// </summary>
	public void UpdateUI_LayOut()
	{
		switch ( UIState )
		{
		case CpUI_UnitEvolution.eState.Evolution_BaseUnit:
		case CpUI_UnitEvolution.eState.Evolution_Material:
		case CpUI_UnitEvolution.eState.Evolution_Result:
		case CpUI_UnitEvolution.eState.Evolution_Default:
			m_goMaterialSlot_0.SetActive( true );
			m_goMaterialSlot_1.transform.localPosition = new Vector3( m_goMaterialSlot_1.transform.localPosition.x, -120, 0 );
			m_usMaterialSlot_1_Icon.spriteName = "Img_plus_Disable";
			m_usMaterialSlot_1_Icon.MakePixelPerfect();
			m_goMaterialSlot_ItemIcon.transform.localPosition = new Vector3( m_goMaterialSlot_ItemIcon.transform.localPosition.x, -120, 0 );
			break;

		case CpUI_UnitEvolution.eState.Awaken_BaseUnit:
		case CpUI_UnitEvolution.eState.Awaken_Material:
		case CpUI_UnitEvolution.eState.Awaken_Result:
		case CpUI_UnitEvolution.eState.Awaken_Default:
				m_goMaterialSlot_0.SetActive( false );
				m_goMaterialSlot_1.transform.localPosition = new Vector3( m_goMaterialSlot_1.transform.localPosition.x, -20, 0 );
			m_usMaterialSlot_1_Icon.spriteName = "Img_ArousalStone_Disable";
			m_usMaterialSlot_1_Icon.MakePixelPerfect();
			m_goMaterialSlot_ItemIcon.transform.localPosition = new Vector3( m_goMaterialSlot_ItemIcon.transform.localPosition.x, -20, 0 );
			break;
		}
	}

	/// <summary>
	/// Pets use one fixed set of label keys in every state. Units change the result, cost and
	/// button labels between the awaken and evolution groups.
	/// </summary>
	public void UpdateUI_KW()
	{
		if ( UnitEvolution.m_eUnit == eUnitDataType.Pet )
		{
			Utility.SetTextWithFont( m_ulSelectHero, KW.Get("STR_PET04"), true, true );
			Utility.SetTextWithFont( m_ulResultHero, KW.Get("STR_PET30"), true, true );
			Utility.SetTextWithFont( m_ulUpGradeCost, KW.Get("STR_PET31"), true, true );
			Utility.SetTextWithFont( m_ulUpGradeButton, KW.Get("STR_PET01"), true, true );
			Utility.SetTextWithFont( m_ulUpGrade, KW.Get("STR_MSG_UNITUPGRADE_04"), true, true );
			Utility.SetTextWithFont( m_ulSuccession, KW.Get("STR_PET34"), true, true );
			Utility.SetTextWithFont( m_ulEvolution, KW.Get("STR_PET01"), true, true );
			Utility.SetTextWithFont( m_ulTranscendence, KW.Get("STR_PET11"), true, true );
		}
		else
		{
			Utility.SetTextWithFont( m_ulSelectHero, KW.Get("STR_MSG_EVOLUTION_00"), true, true );
			switch ( UIState )
			{
				case eState.Awaken_BaseUnit:
				case eState.Awaken_Material:
				case eState.Awaken_Result:
				case eState.Awaken_Default:
					Utility.SetTextWithFont( m_ulResultHero, KW.Get("STR_AROUSAL02"), true, true );
					Utility.SetTextWithFont( m_ulUpGradeCost, KW.Get("STR_AROUSAL03"), true, true );
					Utility.SetTextWithFont( m_ulUpGradeButton, KW.Get("STR_AROUSAL01"), true, true );
					break;
					
				default:
					Utility.SetTextWithFont( m_ulResultHero, KW.Get("STR_MSG_EVOLUTION_01"), true, true );
					Utility.SetTextWithFont( m_ulUpGradeCost, KW.Get("STR_MSG_EVOLUTION_02"), true, true );
					Utility.SetTextWithFont( m_ulUpGradeButton, KW.Get("STR_MSG_EVOLUTION_03"), true, true );
					break;
			}
			Utility.SetTextWithFont( m_ulUpGrade, KW.Get("STR_MSG_UNITUPGRADE_04"), true, true );
			Utility.SetTextWithFont( m_ulEvolution, KW.Get("STR_MSG_UNITUPGRADE_05"), true, true );
			Utility.SetTextWithFont( m_ulSuccession, KW.Get("STR_SUCCESSION_01"), true, true );
			Utility.SetTextWithFont( m_ulTranscendence, KW.Get("STR_TRANSCENDENCE_01"), true, true );
			Utility.SetTextWithFont( m_ulEnchant, KW.Get("HT_ITEM_4_29"), true, true );
			Utility.SetTextWithFont( m_ulTapArousal, KW.Get("STR_AROUSAL01"), true, true );
		}
    }

	/// <summary>
	/// Recursively sets the alpha of each material with a _Color property under tf, children first.
	/// The return value only says whether tf itself has a Renderer; children are processed either
	/// way and their results are ignored.
	/// </summary>
	public bool SetAlpha( Transform tf, float fAlpha )
	{
		if ( tf.gameObject == null ) return false;

		for ( int i = 0; i < tf.childCount; i++ ) SetAlpha( tf.GetChild( i ), fAlpha );

		if ( tf.gameObject.GetComponent<Renderer>() == null ) return false;

		// Reading Renderer.materials gives this renderer its own material instances, so objects
		// sharing the material are not changed.
		for ( int i = 0; i < tf.GetComponent<Renderer>().materials.Length; i++ )
		{
			if ( tf.GetComponent<Renderer>().materials[i] == null ) continue;
			if ( !tf.GetComponent<Renderer>().materials[i].HasProperty( "_Color" ) ) continue;
			// Only alpha is replaced; the existing RGB is kept.
			tf.GetComponent<Renderer>().materials[i].color = new Color( tf.GetComponent<Renderer>().materials[i].color.r, tf.GetComponent<Renderer>().materials[i].color.g, tf.GetComponent<Renderer>().materials[i].color.b, fAlpha );
		}

		return true;
	}

	/// <summary>
	/// Replaces the displayed model with a fresh tooltip unit built from unitTbl and new UNIT_DATA
	/// rather than the owned unit's data. The effect object is created on the first call only and
	/// reused afterwards.
	/// </summary>
	public void UpdateUI_UnitRes( CUnitData unitTbl )
	{
		if ( unitTbl == null ) return;

		if ( m_Unit != null )
		{
			UnityEngine.Object.Destroy( m_Unit );
		}
		m_Unit = null;

		CUnitInfo data = new CUnitInfo();
		
		data.data = new UNIT_DATA( true );
		data.tbl = unitTbl;

		CUnit cunitBase = new CUnit();
		cunitBase = UnitMgr.CreateUnit( data, eUnitType.ToolTip, ePartyPos.CNT, -1, -1, false );
		m_Unit = cunitBase.gameObject;
		m_Unit.transform.parent = m_UnitRoot.transform;
		m_Unit.transform.localPosition = new Vector3( 0, 0, 0 );			

		if ( m_UnitEffect == null )
		{
			// If the evolution effect is not found, a different effect is loaded in its place.
			GameObject goEff = EffectMgr.GetData( "UI_EvolutionEffect" );
			if ( goEff == null ) 
			{
				CpDebug.Log( "evolutionEffect 이펙트 리소스를 찾을 수 없습니다." );
				goEff = EffectMgr.GetData( "Bullet_Arrow001" );
			}

			m_UnitEffect = UnityEngine.GameObject.Instantiate( goEff ) as GameObject;
			if ( m_UnitEffect != null )
			{
				m_UnitEffect.transform.parent = m_UnitRoot.transform;
				m_UnitEffect.transform.localPosition = new Vector3( 0, 0, 0 );
			}
		}
		SoundMgr.PlayUIEffectSound("UnitEvolution_success", 0);
		// NGUITools.SetLayer applies the root's layer to all its children, so the new model and
		// effect share m_UnitRoot's layer.
		NGUITools.SetLayer( m_UnitRoot, m_UnitRoot.layer );
	}
	
	/// <summary>
	/// Step counter for the evolution sequence, static so it can be set without the instance; -1
	/// means idle, and any value outside 0 to 3 does nothing.
	/// </summary>
	public static int m_nStep = -1;
	/// <summary>
	/// Once m_nStep is 0, advances one step per frame: show the message block and play the first
	/// sound, play the second sound, call UIMgr.Show with a result state, then hide the block and
	/// go idle.
	/// </summary>
	public void Update()
	{
		switch(m_nStep)
		{
		case 0:
			{
				m_MsgBlock.SetActive ( true );
				SoundMgr.PlayUIEffectSound("CharEvolution_1", 0);
				m_nStep++;
			}
			break;
		case 1: 
			{
				SoundMgr.PlayUIEffectSound("CharEvolution_2", 0);
				m_nStep++;
			}
			break;
		case 2: 
			{
				// Values 6 and 2 equal Awaken_Result and Evolution_Result in eState. Only
				// Awaken_BaseUnit selects 6; every other state selects 2.
				if(UIState == eState.Awaken_BaseUnit)
				{
					UIMgr.Show( eUI.UnitEvolution, 6, true ); // 각성 결과
				}
				else
				{
					UIMgr.Show( eUI.UnitEvolution, 2, true ); // 진화 결과
				}
				m_nStep ++;
			}
			break;
		case 3: 
			{
				m_MsgBlock.SetActive ( false );
				m_nStep = -1;
			}
			break;
		}
	}

	public void onFinish()
	{
		m_Effect_0.SetActive( false );
	}

	/// <summary>
	/// Slot 0's table decides the result preview: without one, the preview and slot are hidden and
	/// the cost reads 0; with one, both are shown.
	/// </summary>
	public void CheckInfoSetSprite()
	{
		if ( m_aUIMaterialItem[0].m_Tbl == null )
		{
			m_ResultUnit.gameObject.SetActive( false );
			m_ResultUnit.m_goPosRoot.gameObject.SetActive( false );
			m_aUIMaterialItem[0].gameObject.SetActive( false );
			m_Cost.text = "0";
		}
		else
		{
			m_ResultUnit.gameObject.SetActive( true );
			m_ResultUnit.m_goPosRoot.gameObject.SetActive( true );
			m_aUIMaterialItem[0].gameObject.SetActive( true );
		}
	}
	
	/// <summary>
	/// Clears the screen when no valid base unit is found: hides the selection, all material slots
	/// and the preview, disables the arrow and shows cost 0.
	/// </summary>
	public void NoneSelectBaseUnit()
	{
		m_SelectUnit.m_goPosRoot.gameObject.SetActive ( false );
		for( int i = 0; i < 3; i++ )
		{
			m_aUIMaterialItem[i].gameObject.SetActive ( false );
		}
		m_ResultUnit.gameObject.SetActive( false );
		m_goArrowEnable.SetActive ( false );
		m_goArrowDisable.SetActive ( true );
		m_SelectUnit.m_goPosRoot.gameObject.SetActive ( false );
		m_Cost.text = "0";
	}
	
	/// <summary>
	/// Used when the base unit has no evolution or awaken table: only slot 0, the result preview
	/// and the cost are cleared, leaving the selected unit shown.
	/// </summary>
	public void NoneTable()
	{
		m_Cost.text = "0";
		m_aUIMaterialItem[0].gameObject.SetActive ( false );
		m_ResultUnit.m_goPosRoot.gameObject.SetActive ( false );
	}
	
	void CompareCriterion()
	{
		if ( m_SelectUnit.m_EvUnitInfo == null )
        {
            return;
        }
	}
	
	/// <summary>
	/// Returns a short reason the selected unit cannot proceed, or an empty string when it can. A
	/// unit failing CUnitInfo.CheckLvMax also gets slot 0's table and the preview's unit info
	/// cleared, and cost set to 0.
	/// </summary>
	public string CompareRetuenLog()
	{
		if ( m_SelectUnit.m_EvUnitInfo == null )
        {
            return "None Select";
		}
		if ( !CUnitInfo.CheckLvMax( m_SelectUnit.m_EvUnitInfo ) )
		{
			m_aUIMaterialItem[0].m_Tbl = null;
			m_ResultUnit.m_EvUnitInfo = null;
			
			m_Cost.text = "0";
			return "Level Low";
		}
		return string.Empty;
	}
	
}
