/*
 * Builds, shows and hides one shared area screen from the "Map_Area" prefab, with up to 15 stage
 * buttons for the user's current area and a detail panel for the button the scroller centers. Show
 * keeps the live instance in a static field. On first show it instantiates the prefab, parents it
 * under the UI clipping root, hooks the centering callback and fades in. Every Show(true)
 * refreshes the localized labels and all UI from User data. Hiding either destroys the screen at
 * once or fades it out and destroys it afterward. onStart and onFinished fill the detail panel
 * from whichever stage button is centered.
 */
using UnityEngine;

public class CpUI_Area : MonoBehaviour 
{
	/// <summary>
	/// Values are Normal = 0, Kingdom_War = 3 and CNT = 4, because CNT follows the explicit 3.
	/// </summary>
	public enum eUIState
	{
		Normal,
		
		Kingdom_War = 3,
		
		CNT
	}

	/// <summary>
	/// The one shown screen, or null when none is shown; only Show sets or clears it.
	/// </summary>
	private static CpUI_Area m_This = null;
	/// <summary>
	/// Bundle name for the question-mark placeholder icon that onFinished uses for unknown or
	/// hidden mobs and items.
	/// </summary>
	private string m_strIconQuest = "UITexture_Icon_Etc";
	public const int AREA_CNT_MAX = 6;


	//--------------------------------------------------------------------------------------------------------------
	// UI 인터페이스
	//--------------------------------------------------------------------------------------------------------------
	public UILabel 					m_DI_Name;
	public UILabel 					m_DI_Level;
	public UITexture 				m_AreaBG;
	public GameObject				m_BattleInfo;
	public UILabel					m_AreaName;
	public UILabel					m_AP;
	public UILabel					m_SP;
	public UISprite					m_Kingdom;
	public UISprite					m_Worldmap;
	public UISprite					m_APGauge;
	public UISprite					m_SPGauge;
	/// <summary>
	/// Both UpdateUI_StageBtn and onFinished loop over exactly 15 indices, so this array must hold
	/// 15 entries; UpdateUI_StageBtn dereferences each slot without a null check.
	/// </summary>
	public CpUI_Area_StageBtn[] 	m_aStgBtn = new CpUI_Area_StageBtn[15];
	/// <summary>
	/// onFinished fills all five slots, but its fallback branch resets only the first four.
	/// </summary>
	public UITexture[] 				m_aDI_Unit = new UITexture[5];
	public UITexture[] 				m_aDI_Item = new UITexture[3];
	public GameObject				m_Menu_Normal;
	public GameObject				m_Menu_Normal_List;
	public GameObject				m_Menu_Status;
	public UIPanel					m_upClipping;
	public UIPanel					m_upTray;
	public UIPanel					m_upBg;
	public GameObject				m_Cloud_0;
	public GameObject				m_Cloud_1;
	public GameObject				m_Cloud_2;
	public GameObject				m_Cloud_3;
	public UIPanel					m_upScale;
	public CpCenterOnChild			m_CpCenterOnChild;

	public UISprite					m_usAp;
	public UISprite					m_usSp;
	public UILabel					m_ulSp;
	public UILabel					m_ulAp;
	public UILabel					m_ulFriend;
	public UILabel					m_ulMenuUnit;
	public UILabel					m_ulMenuParty;
	public UILabel					m_ulMenuShop;
	public UILabel					m_ulMenuFriend;

	public static CpUI_Area Show( bool bShow, int nState = 1, bool bDestroyImmediately = false )
	{
		if( bShow == false ) 
		{
			// Hiding when nothing is shown does nothing and returns null.
			if( m_This == null ) return null;

			if( bDestroyImmediately == true )
			{
				GameObject.Destroy( m_This.gameObject );
			}
			else
			{
				// The root and each of the four panels get their own 0.3 s fade to zero alpha.
				CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut );
				CpTweenCmd.Alpha( m_This.m_upClipping.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut );
				CpTweenCmd.Alpha( m_This.m_upTray.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut );
				CpTweenCmd.Alpha( m_This.m_upBg.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut );
				CpTweenCmd.Alpha( m_This.m_upScale.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut );
				// The 0.4 s delay lets the 0.3 s fade finish before the object is removed.
				CpTweenCmd.Destroy( m_This.gameObject, 0.4f );
			}

			// The field is cleared at once, even while the fade runs, so a Show(true) during the
			// fade builds a new screen instead of reusing the dying one.
			m_This = null;
			return null;
		}


		if( m_This == null )
		{
			GameObject obj = (GameObject)ResourceMgr.Instantiate( "UI", "Map_Area", eLoadType.AssetBundle );
			m_This = obj.GetComponent< CpUI_Area >();
			// If the prefab lacks this component, the method logs and returns null, and m_This
			// stays null.
			if( m_This == null )
			{
				CpDebug.Log( "CpUI_Store 없음 Prefabs/UI/Map_Area" );
				return null;
			}

			m_This.Check();

			// The centering callback is assigned before Recenter, so any onStart raised by this
			// first centering already fills the detail panel.
			m_This.m_CpCenterOnChild.onStart = m_This.onStart;
			m_This.m_CpCenterOnChild.Recenter();
		
			// The screen is placed under the clipping root with zero local offset and unit scale,
			// then sized by UIMgr.
			obj.transform.parent        = UIMgr.UIClipping.transform;
			obj.transform.localPosition = new Vector3( 0, 0, 0 );
			obj.transform.localScale    = new Vector3( 1, 1, 1 );
			UIMgr.AdjustUISize( obj );
			

			CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseIn );
			CpTweenCmd.Alpha( m_This.m_upClipping.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseIn );
			CpTweenCmd.Alpha( m_This.m_upTray.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseIn );
			CpTweenCmd.Alpha( m_This.m_upScale.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseIn );
			CpTweenCmd.Alpha( m_This.m_upBg.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseIn );
		}

		// This runs on every Show(true), both for a fresh screen and for one already shown, so
		// repeated calls refresh text and stage data.
		m_This.UpdateKW();
		m_This.UpdateUI(); 

		return m_This;
	}

	
	public void UpdateKW()
	{
		m_ulMenuUnit.SetTextWithFont( KW.Get("STR_MENU_UNIT"), true, true );
		m_ulMenuParty.SetTextWithFont( KW.Get("STR_MENU_PARTYORGANIZE"), true, true );
		m_ulMenuShop.SetTextWithFont( KW.Get("STR_MENU_STORE"), true, true );
		m_ulMenuFriend.SetTextWithFont( KW.Get("STR_MENU_FRIEND"), true, true );
	}
	

	public void Check()
	{
	}

	/// <summary>
	/// The friend label is optional and is filled only when assigned, as "count/max", for example
	/// "12/30".
	/// </summary>
	public void UpdateUI()
	{
		UpdateUI_BG();
		UpdateUI_Menu();
		UpdateUI_StageBtn();
		UpdateUI_Tray();

		if( m_ulFriend != null)
		{
			m_ulFriend.SetTextWithFont( User.FriendList.Count + "/" + User.data.byFriendMax.ToString(), true, true );
		}

		UpdateUI_SpAp();

	}
	public void UpdateUI_Tray()
	{
		// Kingdom codes other than Serdin show the Kanavan mark.
		eKingdom		eKingdomCode = ( eKingdom )User.data.byKingdom;
		
		switch( eKingdomCode )
		{
		case eKingdom.Carnavan :		m_Kingdom.spriteName = "Img_Mark_Kanavan";		break;
		case eKingdom.Serdin :			m_Kingdom.spriteName = "Img_Mark_Serdin";		break;
		default :						m_Kingdom.spriteName = "Img_Mark_Kanavan";		break;
		}
		
		// The area name is picked from the table's name array by the current language index.
		m_AreaName.SetTextWithFont( User.CurArea.tbl.Name[ (int)Main.m_eLanguage ], true, true );
		m_SP.SetTextWithFont( User.data.nSp.ToString() + "/" + User.data.nSpMax.ToString(), true, true );
		// The cast to float happens before the division, so 30 of 60 SP gives 0.5 rather than 0. A
		// max of zero gives infinity or NaN instead of an exception.
		m_SPGauge.fillAmount = ( float ) User.data.nSp / User.data.nSpMax;
		m_AP.SetTextWithFont( User.data.nAp.ToString() + "/" + User.data.nApMax.ToString(), true, true );
		m_APGauge.fillAmount = ( float ) User.data.nAp / User.data.nApMax;

		if( User.CurArea.tbl != null )
		{
			// Only WantedAndBattleArena areas use the second banner background; every other type
			// uses the first.
			switch( User.CurArea.tbl.areaType )
			{
			case eAreaType.Normal:
			case eAreaType.Hero:
			case eAreaType.Legend:
				m_Worldmap.spriteName = "Img_Worldmap_Name_Bg";
				break;
			case eAreaType.WantedAndBattleArena:
				m_Worldmap.spriteName = "Img_Worldmap_Name_Bg2";
				break;
			default:
				m_Worldmap.spriteName = "Img_Worldmap_Name_Bg";
				break;
			}
		}
	}

	/// <summary>
	/// Always loads the same Area_BG5 texture and wraps it in a new material on each call. If the
	/// texture is missing, it logs, returns early and leaves the background unchanged.
	/// </summary>
	public void UpdateUI_BG()
	{
		Texture2D texBg = (Texture2D)ResourceMgr.Load( "UITExture_Etc", "Area_BG5", eLoadType.AssetBundle );
		if( texBg == null ) { CpDebug.Log( "UITExture_Etc/Area_BG5 :: is null" ); return; }
		
		Material matBg = new Material( Shader.Find("Unlit/Transparent Colored") );
		if( matBg == null ) { CpDebug.Log( "Material is Null" ); return; }
		matBg.SetTexture( "_MainTex", texBg );
		m_AreaBG.material = matBg;

		m_AreaBG.gameObject.SetActive( true );
	}

	public void UpdateUI_Menu()
	{
		m_Menu_Normal.SetActive( true );
		m_Menu_Normal_List.SetActive( true );
	}

	public void UpdateUI_StageBtn()
	{
		// Non-Normal areas return before any button is shown, hidden or recentered.
		if( User.CurArea.tbl.areaType != eAreaType.Normal)
			return;

		m_BattleInfo.SetActive(false);

		for( int i=0;i<15;++i )
		{
			// Buttons past the stage count are hidden; stages beyond 15 never get a button.
			if( i >= User.CurArea.aStage.Count ) { m_aStgBtn[ i ].gameObject.gameObject.SetActive( false ); continue; }
			else { m_aStgBtn[ i ].gameObject.SetActive( true ); }

			CAreaData aTbl = AreaTbl.GetData( User.CurArea.code );

			string chpt = string.Empty;
			// The label is "area index-button number". For example, area nIdx 2 and the third
			// button give "2-3". A StageCode of "-1" leaves the label empty.
			if( aTbl.StageCode[i] != "-1" )
			{
				chpt = chpt + aTbl.nIdx.ToString();
				chpt = chpt + "-";
				chpt = chpt + (i+1).ToString();
			}
			//stage number

			m_aStgBtn[ i ].m_Stage.SetTextWithFont( chpt, true, true );

			// unlock, lock
			if( User.CurArea.aStage[ i ].bUnlock == false ) 
			{
				// A locked stage hides its info block, shows the lock and uses the dimmed frame,
				// and skips every field below.
				m_aStgBtn[ i ].m_Info.SetActive( false );
				m_aStgBtn[ i ].m_BG.spriteName="Frame_dungeon_list_01_1";
				m_aStgBtn[ i ].m_Lock.gameObject.SetActive( true );
			}
			else 
			{
				m_aStgBtn[ i ].m_BG.spriteName="Frame_dungeon_list_01";
				m_aStgBtn[ i ].m_Lock.gameObject.SetActive( false ); 
				m_aStgBtn[ i ].m_Info.SetActive( true );
				
				// StageName
				if( User.CurArea.aStage[ i ].tbl != null )
				{
					m_aStgBtn[ i ].m_StageName.SetTextWithFont( User.CurArea.aStage[ i ].tbl.Name[ (int)Main.m_eLanguage ], true, true );
				}

				// Without a stage table, the level, progress, attribute, cost and tag keep
				// whatever they showed before.
				if( User.CurArea.aStage[ i ].tbl == null ) continue;

				// Level
				if( User.CurArea.aStage[ i ].Level >= User.CurArea.aStage[ i ].tbl.nLimitLv ) 
				{ 
					// At or above the table's level limit, the level reads "MAX" in gold at a
					// smaller scale; otherwise it shows the number in white.
					m_aStgBtn[ i ].m_Lv.SetTextWithFont( "MAX", true, true );
					m_aStgBtn[ i ].m_Lv.transform.localScale = new Vector3( 26, 30, 1 );
					m_aStgBtn[ i ].m_Lv.color                = new Color( 0.99f, 0.69f, 0.0f ); 
				}
				else 
				{ 
					m_aStgBtn[ i ].m_Lv.SetTextWithFont( User.CurArea.aStage[ i ].Level.ToString(), true, true ); 
					m_aStgBtn[ i ].m_Lv.transform.localScale = new Vector3( 40, 40, 1 );
					m_aStgBtn[ i ].m_Lv.color                = new Color( 1.0f, 1.0f, 1.0f ); 
				}
				
				// Progress is CurProcCnt / nStepCnt. For example, 3 of 8 steps gives 0.375, which
				// becomes 37.5 and is truncated to "37%".
				float fProcessOffset = ( float ) User.CurArea.aStage[ i ].CurProcCnt / User.CurArea.aStage[ i ].tbl.nStepCnt;
				m_aStgBtn[ i ].m_ProcessGage.fillAmount = fProcessOffset;
				int nProcessUI = ( int )( fProcessOffset * 1000 / 10.0f );
				m_aStgBtn[ i ].m_Process.SetTextWithFont( nProcessUI.ToString() + "%", true, true );
				string sAttributeSpr = string.Empty;
				eAttribute eClass    = User.CurArea.aStage[ i ].tbl.attribute;
				
				// Icon CLASS
				sAttributeSpr = UnitProfile.Get_AttributeSpr_L( eClass );
				// An empty sprite name hides the attribute icon.
				if( sAttributeSpr == string.Empty )
				{
					m_aStgBtn[ i ].m_Attribute.gameObject.SetActive( false );
				}
				else
				{
					m_aStgBtn[ i ].m_Attribute.gameObject.SetActive( true );
					m_aStgBtn[ i ].m_Attribute.spriteName = sAttributeSpr;
					m_aStgBtn[ i ].m_Attribute.MakePixelPerfect();
				}
				m_aStgBtn[ i ].m_SpCost.SetTextWithFont( "SP -" + User.CurArea.aStage[ i ].tbl.nCostSP.ToString(), true, true );

				//tag info
				switch( User.CurArea.aStage[ i ].type )
				{
				// Default and unknown types hide the tag. New, ExpX2 and DropX2 each show it with
				// their own sprite and blank text.
				case CStage.eType.Default:
					m_aStgBtn[ i ].m_Tag.SetActive( false );
					break;
				case CStage.eType.New:
					m_aStgBtn[ i ].m_Tag.SetActive( true );
					m_aStgBtn[ i ].m_TagSprite.spriteName = "Img_dungeon_tag2";
					m_aStgBtn[ i ].m_TagText.SetTextWithFont( string.Empty, true, true );
					break;
				case CStage.eType.ExpX2:
					m_aStgBtn[ i ].m_Tag.SetActive( true );
					m_aStgBtn[ i ].m_TagSprite.spriteName = "Img_dungeon_tag1";
					m_aStgBtn[ i ].m_TagText.SetTextWithFont( string.Empty, true, true );
					break;
				case CStage.eType.DropX2:
					m_aStgBtn[ i ].m_Tag.SetActive( true );
					m_aStgBtn[ i ].m_TagSprite.spriteName = "Img_dungeon_tag3";
					m_aStgBtn[ i ].m_TagText.SetTextWithFont( string.Empty, true, true );
					break;
				default:
					m_aStgBtn[ i ].m_Tag.SetActive( false );
					break;
				}
			}
		}

		// Recentering runs after the buttons are shown or hidden, so centering works on the
		// current set.
		m_CpCenterOnChild.Recenter();
	}

	/// <summary>
	/// Fills a second, optional set of SP/AP widgets, each only when assigned, using the same
	/// "value/max" text and fill ratio as the tray.
	/// </summary>
	public void UpdateUI_SpAp()
	{
		// SP
		if( m_ulSp != null)
		{
			m_ulSp.SetTextWithFont( User.data.nSp.ToString() + "/" + User.data.nSpMax.ToString(), true, true );
		}
		if( m_usSp != null)
		{
			m_usSp.fillAmount = ( float ) User.data.nSp / User.data.nSpMax;
		}
		
		// AP
		if( m_ulAp != null)
		{
			m_ulAp.SetTextWithFont( User.data.nAp.ToString() + "/" + User.data.nApMax.ToString(), true, true );
		}
		if( m_usAp != null)
		{
			m_usAp.fillAmount = ( float ) User.data.nAp / User.data.nApMax;
		}
	}

	//--------------------------------------------------------------------------------------------------------------
	// Event
	//--------------------------------------------------------------------------------------------------------------
	public void onStart()
	{
		// The start of centering is handled like its end, so the detail panel updates at once.
		onFinished();
	}

	/// <summary>
	/// Scans the buttons for the one whose object is the centered object. The first match fills the
	/// name, level and icons, then returns. If none matches, the panel is cleared.
	/// </summary>
	public void onFinished()
	{
		for( int i=0;i<15;++i )
		{
			if( m_aStgBtn[ i ]                           == null ) continue;
			if( m_aStgBtn[ i ].gameObject                == null ) continue;
			if( m_aStgBtn[ i ].gameObject                != m_CpCenterOnChild.centeredObject ) continue;
			if( User.CurArea                             == null ) continue;
			if( User.CurArea.aStage.Count                <= i    ) continue;
			if( User.CurArea.aStage[ i ]                 == null ) continue;
			
			m_DI_Name.SetTextWithFont  ( User.CurArea.aStage[ i ].tbl.Name[ (int)Main.m_eLanguage ], true, true );
			
			// 레벨
			{ 
				// The shown level is the stage level plus the first mob's base level plus one. For
				// example, Level 2 and nBaseLv 10 give 13, placed between two localized text
				// pieces.
				int nLv0 = User.CurArea.aStage[ i ].Level + ( User.CurArea.aStage[ i ].tbl.aMobInfo[ 0 ].nBaseLv + 1 ); 
				m_DI_Level.SetTextWithFont ( KW.Get("STR_MESSAGE_27_18") + nLv0.ToString() + KW.Get("STR_MESSAGE_27_19"), true, true );
			}

			// unlock, lock
			if( User.CurArea.aStage[ i ].bUnlock == true ) 
			{
				// 몹 아이콘
				for( int k0=0;k0<m_aDI_Unit.Length;++k0 )
				{
					// Each icon loop stops at the smaller of the slot count and the table's icon
					// count; slots past that keep their previous textures.
					if( k0 >= User.CurArea.aStage[ i ].tbl.aMobIcon.Length ) break;	

					// Codes shorter than 9 characters, and codes not found in the unit table, show
					// the question mark.
					if( User.CurArea.aStage[ i ].tbl.aMobIcon[ k0 ].Length < 9 )
					{
						CpTweenCmd.Texture( m_aDI_Unit[ k0 ].gameObject, m_strIconQuest, "icon_question", 0, false, eShader.Alpha );
					}
					else
					{
						CUnitData eUnitData = UnitTbl.GetData( User.CurArea.aStage[ i ].tbl.aMobIcon[ k0 ] );
						if( eUnitData != null )
						{
							CpTweenCmd.Texture( m_aDI_Unit[ k0 ].gameObject, "UITexture_Icon_Unit", eUnitData.IconCode, 0, false, eShader.Alpha );
						}
						else
						{
							CpTweenCmd.Texture( m_aDI_Unit[ k0 ].gameObject, m_strIconQuest, "icon_question", 0, false, eShader.Alpha );
						}
					}
				}

				// 아이템 아이콘
				for( int l0=0;l0<m_aDI_Item.Length;++l0 )
				{
					if( l0 >= User.CurArea.aStage[ i ].tbl.aItemIcon.Length ) break;	

					// Item codes follow the same rule as mob codes: too short or not found in the
					// table shows the question mark.
					if( User.CurArea.aStage[ i ].tbl.aItemIcon[ l0 ].Length < 9 )
					{
						CpTweenCmd.Texture( m_aDI_Item[ l0 ].gameObject, m_strIconQuest, "icon_question", 0, false, eShader.Alpha );
					}
					else
					{
						CItemData aItemData = ItemTbl.GetData( User.CurArea.aStage[ i ].tbl.aItemIcon[ l0 ] );
						if( aItemData != null )
						{
							CpTweenCmd.Texture( m_aDI_Item[ l0 ].gameObject, "UITexture_Icon_Item", aItemData.iconResCode, 0, false, eShader.Alpha );
						}
						else
						{
							CpTweenCmd.Texture( m_aDI_Item[ l0 ].gameObject, m_strIconQuest, "icon_question", 0, false, eShader.Alpha );
						}
					}
				}
			}
			else
			{
				// 몹 아이콘
				for( int k0=0;k0<m_aDI_Unit.Length;++k0 )
				{
					// For a locked stage, every covered mob and item slot shows the question mark,
					// so the real drops are not revealed.
					if( k0 >= User.CurArea.aStage[ i ].tbl.aMobIcon.Length ) break;	
					CpTweenCmd.Texture( m_aDI_Unit[ k0 ].gameObject, m_strIconQuest, "icon_question", 0, false, eShader.Alpha );
				}
				
				// 아이템 아이콘
				for( int l0=0;l0<m_aDI_Item.Length;++l0 )
				{
					if( l0 >= User.CurArea.aStage[ i ].tbl.aItemIcon.Length ) break;	
					CpTweenCmd.Texture( m_aDI_Item[ l0 ].gameObject, m_strIconQuest, "icon_question", 0, false, eShader.Alpha );
				}
			}

			return;
		}

		// Default
		m_DI_Name.SetTextWithFont( string.Empty, true, true );
		m_DI_Level.SetTextWithFont( string.Empty, true, true );
		// The fallback clears the name and level but resets only unit icons 0 to 3; item icons
		// keep their old textures.
		for( int i=0;i<4;++i )
		{
			CpTweenCmd.Texture( m_aDI_Unit[ i ].gameObject, m_strIconQuest, "icon_question", 0, false, eShader.Alpha );
		}
	}
}
