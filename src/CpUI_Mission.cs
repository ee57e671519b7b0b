/*
 * Builds and refreshes a two-tab mission window that shows one page of five missions, the reward
 * for clearing that page, and the details of one selected mission. Static state (tab, page number,
 * selected mission number, current quest and its table row) is set by UpdateStateInfo or
 * Click_Btn_List and then read by UpdateUI. UpdateUI fills the reward and text labels, then calls
 * the tab, list, page-clear and right-panel updaters in that order. Show creates the single
 * instance from an asset bundle on first use, or destroys it when asked to hide. The Knight tab
 * reads user quest categories 13 and 14 and the Guild tab reads 15 and 16; the odd category holds
 * the current mission and the even one the page-clear quest.
 */
using UnityEngine;
using System.Collections.Generic;

public class CpUI_Mission : MonoBehaviour
{
	/// <summary>
	/// Tab selection; CNT is not a real tab, and UpdateUI resets it to Knight before drawing.
	/// </summary>
	public enum eTabType
	{
		Knight,
		Guild,
		CNT,
	}


	public UISprite 				m_usTabKnight;
	public UISprite 				m_usTabGuild;
	public UILabel					m_ulTabTitle_Knight;	
	public UILabel					m_ulTabTitle_Guild;	

	public UILabel					m_ulPageTitle;	
	public UILabel 					m_ulGift;	

	public CpUI_ItemSlot			m_giftSlot_Left;	
	/// <summary>
	/// Each row array is indexed by position on the page, 0 to MAX_LIST_COUNT-1, and is filled from
	/// the prefab.
	/// </summary>
	public UILabel[]				m_ulListTitle = new UILabel[5];
	public UILabel[]				m_ulListProg = new UILabel[5];

	/// <summary>
	/// Per row, this sprite is shown for finished missions and the matching label in m_ulListProg
	/// is shown for all other states.
	/// </summary>
	public UISprite[]				m_usListProg = new UISprite[5];
	public UISprite 				m_usGage;
	public UISprite 				m_usGage_Bg;
	public UISprite 				m_usGetBtn_Page;
	public UILabel 					m_ulGetBtn_Left;
	public GameObject				m_goGetBtn_Root;

	public GameObject[]				m_goListRoot = new GameObject[5];

	public GameObject				m_root_GoBtn;
	public GameObject				m_root_GetGiftBtn;
	public UILabel 					m_ulGoBtn;
	public UILabel 					m_ulGetBtn_Right;
	public UISprite					m_usGoBtn;
	public UISprite 				m_usGetBtn_Right;

	public UILabel					m_ulRightTitleProc;	
	public UILabel					m_ulRightTitleGift;	
	public UILabel					m_ulRightContentProc;	
	public UILabel					m_ulRightContentGift;
	public CpUI_ItemSlot			m_giftSlot_Right;	
	public UILabel 					m_ulRightIntroduce;	
	public GameObject 				m_goEffect_Left;
	public GameObject				m_goEffect_Right;
	public GameObject				m_goSelect;

	public UILabel					m_ulStep;

	/// <summary>
	/// These are static, so the tab, page and selection outlive the window and are reused when Show
	/// builds it again.
	/// </summary>
	static public eTabType  		m_tabState = eTabType.Knight;
	/// <summary>
	/// Page index; mission n sits on page n / 5 at row n % 5.
	/// </summary>
	static public int 				m_nPageNum = 0;
	/// <summary>
	/// Mission index into m_aMission0 or m_aMission1 that drives the right-hand detail panel and
	/// the selection marker.
	/// </summary>
	static public int				m_nProcNum 	= 0;
	/// <summary>
	/// Set by UpdateUI and read by UpdateUI_List to compare each row with the user's current
	/// mission.
	/// </summary>
	static public CQuest 			m_Quest;
	static public CQuestData 		m_QuestTbl;

	public static CpUI_Mission 		m_This = null;

	private const int				MAX_LIST_COUNT	= 5;
	/// <summary>
	/// One fifth of the gauge per list row, so five counted rows fill it to 1.0.
	/// </summary>
	private const float				GAGE_VALUE		= 0.2f;


	/// <summary>
	/// Recomputes tab, page and selection from the user's quest data; the tab is only re-chosen
	/// when bTab is true.
	/// </summary>
	static public void UpdateStateInfo( bool bTab = false )
	{
		if( bTab == true )
		{
			// Tab priority: a Knight quest waiting in result state, then a Guild one, then a
			// finished last Guild page (go to Knight), then a finished last Knight page (go to
			// Guild). If nothing matches, the previous tab stays.
			if( User.QuestInfo[13][0].m_Data.byState == (int)CQUEST_STATE.STATE_RESULT || User.QuestInfo[14][0].m_Data.byState == (int)CQUEST_STATE.STATE_RESULT )
			{
				m_tabState = eTabType.Knight;
			}

			else if( User.QuestInfo[15][0].m_Data.byState == (int)CQUEST_STATE.STATE_RESULT || User.QuestInfo[16][0].m_Data.byState == (int)CQUEST_STATE.STATE_RESULT )
			{
				m_tabState = eTabType.Guild;
			}

			else if( User.QuestInfo[16][0].m_Data.byState == (int)CQUEST_STATE.STATE_DONE && User.QuestInfo[16][0].m_Data.byStep == QuestTbl.m_aMissionClear_1.Count -1  )
			{
				m_tabState = eTabType.Knight;
			}

			else if( User.QuestInfo[14][0].m_Data.byState == (int)CQUEST_STATE.STATE_DONE && User.QuestInfo[14][0].m_Data.byStep == QuestTbl.m_aMissionClear_0.Count -1  )
			{
				m_tabState = eTabType.Guild;
			}
		}

		if( m_tabState == eTabType.Knight )
		{
			// The page comes from the page-clear quest's step, and the selected mission comes from
			// the mission quest's step.
			m_nPageNum = User.QuestInfo[14][0].m_Data.byStep;
			m_nProcNum = User.QuestInfo[13][0].m_Data.byStep;

			// 완료페이지
			if( User.QuestInfo[14][0].m_Data.byState == (int)CQUEST_STATE.STATE_RESULT &&  m_nPageNum != QuestTbl.m_aMissionClear_0.Count -1 )
			{
				// While a page-clear reward waits and more pages follow, selection moves to the
				// page's last row; for example, page 2 gives 2*5+4 = 14.
				m_nProcNum = m_nPageNum * MAX_LIST_COUNT + MAX_LIST_COUNT-1; 
			}
		}

		else if( m_tabState == eTabType.Guild )
		{
			m_nPageNum = User.QuestInfo[16][0].m_Data.byStep;
			m_nProcNum = User.QuestInfo[15][0].m_Data.byStep;

			// 완료페이지
			if( User.QuestInfo[16][0].m_Data.byState == (int)CQUEST_STATE.STATE_RESULT && m_nPageNum != QuestTbl.m_aMissionClear_1.Count -1 )
			{
				m_nProcNum = m_nPageNum * MAX_LIST_COUNT + MAX_LIST_COUNT-1; 
			}
		}
	}


	/// <summary>
	/// Hiding destroys the instance and returns null; showing creates it if needed and always
	/// redraws it. Any nState other than -1 keeps the static state as the caller set it.
	/// </summary>
	static public CpUI_Mission	Show( bool bShow, int nState = -1, bool bDestroyImmediately = false )		
	{
		if( bShow == false )
		{			
			if( m_This == null )
				return null;
		
			Destroy( m_This.gameObject );
			m_This	=	null;				
			return null;
		}

		if( m_This == null )
		{
			// The prefab is loaded from the UI asset bundle; if it has no CpUI_Mission component,
			// null is returned.
			GameObject uiObj 	= ResourceMgr.Instantiate( "UI", "Mission", eLoadType.AssetBundle );
			m_This 				= uiObj.GetComponent<CpUI_Mission>();
			
			if( m_This == null )
			{
				CpDebug.Log( "CpUI_Option is Nothing. Prefabs/UI/Mission" );
				return null;
			}

			// Parents the window under the clipping UI root at its origin, pushed to z -60, at
			// unit scale.
			uiObj.transform.parent  		= UIMgr.UIClipping.transform;
			uiObj.transform.localPosition 	= new Vector3( 0.0f, 0.0f, -60.0f );
			uiObj.transform.localScale  	= Vector3.one;

			UIMgr.AdjustUISize( uiObj );	//	UI가 틀어진경우 조정

			// Starts a one-shot 0.3 second ease-out alpha tween, only when the window is first
			// created.
			CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 1, 0, UITweener.Method.EaseOut, UITweener.Style.Once, false );
		}		

		if( nState == -1 )
			UpdateStateInfo( false );

		// Runs on every Show call, including when the window already existed.
		m_This.UpdateUI();

		return m_This;
	}

	/// <summary>
	/// Picks the current quest and table row for the tab, fills the right-panel texts, then runs
	/// the four sub-updaters. They must run after the assignments here, because UpdateUI_List reads
	/// m_Quest.
	/// </summary>
	public void UpdateUI()
	{
		if( m_tabState == eTabType.CNT )
		{
			m_tabState = eTabType.Knight;
		}

		switch( m_tabState )
		{
		case eTabType.Knight:
			m_Quest 		= User.QuestInfo[13][0];
			m_QuestTbl		= QuestTbl.m_aMission0[m_nProcNum];
			break;
		case eTabType.Guild:
		default:
			m_Quest 		= User.QuestInfo[15][0];
			m_QuestTbl		= QuestTbl.m_aMission1[m_nProcNum];
			break;
		}

		// A new CItem wraps the reward data so the slot holds an item rather than only table data.
		CItem pickItem = new CItem();

		// With no table row the labels keep their old text, but the sub-updaters below still run.
		if( m_QuestTbl != null )
		{
			// Only the first reward entry is displayed.
			CItemData pickTable = ItemTbl.GetData( m_QuestTbl.aReward[0].Code );

			// 보상
			m_giftSlot_Right.UpdateData( pickTable );

			pickItem.m_Tbl = pickTable;
			m_giftSlot_Right.m_Item = pickItem;

			// Shows the item name, then " X ", then the count; for example, a count of 3 ends in
			// "X 3".
			Utility.SetTextWithFont( m_ulRightContentGift, string.Format( "{0} X {1}", pickTable.aName[ (int)Main.m_eLanguage ], m_QuestTbl.aReward[0].nCnt ), true, true );
			Utility.SetTextWithFont( m_ulRightTitleProc, m_QuestTbl.Name[(int)Main.m_eLanguage], true, true );
			Utility.SetTextWithFont( m_ulRightContentProc, m_QuestTbl.Purpose[(int)Main.m_eLanguage], true, true );
			Utility.SetTextWithFont( m_ulGift, KW.Get( "STR_Mission020" ), true, true );
			Utility.SetTextWithFont( m_ulGoBtn, KW.Get( "STR_QUEST_02" ), true, true );
			Utility.SetTextWithFont( m_ulGetBtn_Right, KW.Get( "STR_ED_GETREWARD" ), true, true );
			Utility.SetTextWithFont( m_ulRightTitleGift, KW.Get( "STR_Mission019" ), true, true );
			Utility.SetTextWithFont( m_ulTabTitle_Knight, KW.Get( "STR_Mission000" ), true, true );
			Utility.SetTextWithFont( m_ulTabTitle_Guild, KW.Get( "STR_GUILD00" ), true, true );
			Utility.SetTextWithFont( m_ulGetBtn_Left, KW.Get( "STR_ED_GETREWARD" ), true, true );
			Utility.SetTextWithFont( m_ulRightIntroduce, m_QuestTbl.aTip[(int)Main.m_eLanguage], true, true );
		}

		UpdateUI_Tab();
		UpdateUI_List();
		UpdateUI_MissionClear();
		UpdateUI_RightPage();

		// 페이지와 같다면
		if( m_nPageNum == m_nProcNum / MAX_LIST_COUNT )
		{
			m_goSelect.SetActive( true );
			
			m_goSelect.transform.localPosition = new Vector3( m_goListRoot[ m_nProcNum % MAX_LIST_COUNT ].transform.localPosition.x, m_goListRoot[ m_nProcNum % MAX_LIST_COUNT ].transform.localPosition.y, m_goSelect.transform.localPosition.z );
		}

		// 틀리다면
		else
		{
			m_goSelect.SetActive( false );
		}
	}

	// 탭 업데이트
	public void UpdateUI_Tab()
	{
		// The active tab gets the enable sprite, height 60 at y 0; the other gets the disable
		// sprite, height 50, moved 5 on y. Guild also covers any other value.
		switch( m_tabState )
		{
		case eTabType.Knight:
			m_usTabKnight.spriteName 				= "Btn_RN_Tab01_Enable";
			m_usTabKnight.transform.localScale 		= new Vector3( 215, 60, 1 );
			m_usTabKnight.transform.localPosition 	= new Vector3( 0, 0, 0 );

			m_usTabGuild.spriteName 				= "Btn_RN_Tab01_Disable";
			m_usTabGuild.transform.localScale 		= new Vector3( 215, 50, 1 );
			m_usTabGuild.transform.localPosition 	= new Vector3( 0, 5, 0 );
			break;
		case eTabType.Guild:			
		default:
			m_usTabKnight.spriteName 				= "Btn_RN_Tab01_Disable";
			m_usTabKnight.transform.localScale 		= new Vector3( 215, 50, 1 );
			m_usTabKnight.transform.localPosition 	= new Vector3( 0, 5, 0 );

			m_usTabGuild.spriteName 				= "Btn_RN_Tab01_Enable";
			m_usTabGuild.transform.localScale 		= new Vector3( 215, 60, 1 );
			m_usTabGuild.transform.localPosition 	= new Vector3( 0, 0, 0 );
			break;
		}
	}

	// 리스트 업데이트
	public void UpdateUI_List()
	{		
		CQuestData pickTable 	= null;
		// Starts at 5 and loses one for each row that is not started or is current but still
		// ready. For example, with two earlier rows, a current row in ready and two later rows, 5
		// - 1 - 2 = 2, which gives a fill of 0.4.
		float 		fGageValue 	= 5.0f;
		
		for( int i = 0; i < MAX_LIST_COUNT; ++i )
		{
			switch( m_tabState )
			{
			case eTabType.Knight:
				// Row i maps to mission page*5+i; for example, page 2, row 3 is mission 13.
				pickTable =  QuestTbl.m_aMission0[ m_nPageNum * MAX_LIST_COUNT + i ];
				break;
			case eTabType.Guild:
				pickTable =  QuestTbl.m_aMission1[ m_nPageNum * MAX_LIST_COUNT + i ];
				break;
			}

			// Null rows keep their previous content and do not lower the gauge.
			if( pickTable == null )
				continue;

			Utility.SetTextWithFont( m_ulListTitle[i], pickTable.Name[(int)Main.m_eLanguage], true, true );

			// 완료상태일 경우
			if( pickTable.nIdx < m_Quest.m_Tbl.nIdx  )
			{
				m_usListProg[i].gameObject.SetActive( true );
				m_ulListProg[i].gameObject.SetActive( false );
			}

			// 진행중일 경우
			else if( pickTable.nIdx == m_Quest.m_Tbl.nIdx )
			{
				m_usListProg[i].gameObject.SetActive( false );
				m_ulListProg[i].gameObject.SetActive( true );
				
				// 진행중
				if( m_Quest.m_Data.byState == (int)CQUEST_STATE.STATE_READY )
				{
					// A current mission still in ready state counts as unfinished for the gauge.
					fGageValue--;
					
					Utility.SetTextWithFont( m_ulListProg[i], KW.Get( "STR_GUILDWAR09" ), true, true );
				}

				// 완료대기중
				else if( m_Quest.m_Data.byState == (int)CQUEST_STATE.STATE_RESULT )
				{
					Utility.SetTextWithFont( m_ulListProg[i], KW.Get( "STR_Mission023" ), true, true );
				}

				// 완료
				else if( m_Quest.m_Data.byState == (int)CQUEST_STATE.STATE_DONE )
				{
					m_usListProg[i].gameObject.SetActive( true );
					m_ulListProg[i].gameObject.SetActive( false );
				}
			}
			
			// 진행전일 경우
			else if( pickTable.nIdx > m_Quest.m_Tbl.nIdx )
			{
				fGageValue--;

				m_usListProg[i].gameObject.SetActive( false );
				m_ulListProg[i].gameObject.SetActive( true );

				Utility.SetTextWithFont( m_ulListProg[i], KW.Get( "STR_Mission022" ), true, true );
			}
		}

		// Result and done states on the current row leave the gauge value unchanged.
		m_usGage.fillAmount = ( GAGE_VALUE * fGageValue );
	}

	// 미션 클리어
	public void UpdateUI_MissionClear()
	{
		// Fills the left panel: the page-clear quest for the shown page, with its gauge, its get
		// button and its reward.
		CQuestData pickTable	= null;
		CQuest 		QuestInfo 	= null;

		switch( m_tabState )
		{
		case eTabType.Knight:
			pickTable	= QuestTbl.m_aMissionClear_0[ m_nPageNum ];
			QuestInfo	= User.QuestInfo[14][0];
			break;
		case eTabType.Guild:
			pickTable	= QuestTbl.m_aMissionClear_1[ m_nPageNum ];
			QuestInfo	= User.QuestInfo[16][0];
			break;
		default:
			break;
		}

		// 완료상태일 경우
		if( pickTable.nIdx < QuestInfo.m_Tbl.nIdx || QuestInfo.m_Data.byState == (int)CQUEST_STATE.STATE_DONE )
		{			
			m_usGage.gameObject.SetActive( false );
			m_usGage_Bg.gameObject.SetActive( false );
			m_goGetBtn_Root.SetActive( false );
			m_goEffect_Left.SetActive( false );
		}

		// 진행중일 경우
		else if( pickTable.nIdx == QuestInfo.m_Tbl.nIdx ) 
		{
			m_usGage.gameObject.SetActive( true );

			// A waiting reward gets the Btn_RN02 button and the effect; any other state gets
			// Btn_RN05 and no effect.
			if( QuestInfo.m_Data.byState == (int)CQUEST_STATE.STATE_RESULT )
			{
				m_goGetBtn_Root.SetActive( true );
				
				m_usGage_Bg.gameObject.SetActive( true );
				m_usGetBtn_Page.spriteName = "Btn_RN02";

				m_goEffect_Left.SetActive( true );
			}

			else
			{
				m_goGetBtn_Root.SetActive( true );
				
				m_usGage_Bg.gameObject.SetActive( true );
				m_usGetBtn_Page.spriteName = "Btn_RN05";

				m_goEffect_Left.SetActive( false );
			}
		}

		// 진행전일 경우
		else if( pickTable.nIdx > QuestInfo.m_Tbl.nIdx )
		{
			m_goGetBtn_Root.SetActive( true );
			m_usGage.gameObject.SetActive( true );
			m_usGage_Bg.gameObject.SetActive( true );
			m_usGetBtn_Page.spriteName = "Btn_RN05";

			m_goEffect_Left.SetActive( false );
		}
			
		CItem pickItem = new CItem();

		switch( m_tabState )
		{
		case eTabType.Knight:
			{
				// The reward comes from the first entry of this page's clear row.
				CItemData pickTable1 = ItemTbl.GetData( QuestTbl.m_aMissionClear_0[ m_nPageNum ].aReward[0].Code );

				// 보상
				m_giftSlot_Left.UpdateData( pickTable1 );
				pickItem.m_Tbl = pickTable1;
				m_giftSlot_Left.m_Item = pickItem;

				Utility.SetTextWithFont( m_giftSlot_Left.m_Count, string.Format( "{0} X {1}", pickTable1.aName[ (int)Main.m_eLanguage ], QuestTbl.m_aMissionClear_0[ m_nPageNum ].aReward[0].nCnt ), true, true );
				Utility.SetTextWithFont( m_ulPageTitle, QuestTbl.m_aMissionClear_0[ m_nPageNum ].Name[ (int)Main.m_eLanguage ], true, true );

				// Page titles use scale 36 for KR and 28 for every other language.
				if( (int)Main.m_eLanguage != (int)eLanguage.KR )
					m_ulPageTitle.transform.localScale = new Vector3( 28, 28, 1 );
				else
					m_ulPageTitle.transform.localScale = new Vector3( 36, 36, 1 );
			}
			break;
		case eTabType.Guild:
		default:
			{
				CItemData pickTable1 = ItemTbl.GetData( QuestTbl.m_aMissionClear_1[ m_nPageNum ].aReward[0].Code );

				// 보상			
				m_giftSlot_Left.UpdateData( pickTable1 );
				pickItem.m_Tbl = pickTable1;
				m_giftSlot_Left.m_Item = pickItem;

				Utility.SetTextWithFont( m_giftSlot_Left.m_Count, string.Format( "{0} X {1}", pickTable1.aName[ (int)Main.m_eLanguage ], QuestTbl.m_aMissionClear_1[ m_nPageNum ].aReward[0].nCnt ), true, true );
				Utility.SetTextWithFont( m_ulPageTitle, QuestTbl.m_aMissionClear_1[ m_nPageNum ].Name[ (int)Main.m_eLanguage ], true, true );

				if( (int)Main.m_eLanguage != (int)eLanguage.KR )
					m_ulPageTitle.transform.localScale = new Vector3( 28, 28, 1 );
				else
					m_ulPageTitle.transform.localScale = new Vector3( 36, 36, 1 );
			}

			break;
		}
	}

	// 상세페이지 업데이트
	public void UpdateUI_RightPage()
	{
		// Fills the right panel's buttons, effect and step counter for the selected mission,
		// compared with user category 13 or 15.
		CQuestData pickTable 	= null;
		CQuest 		QuestInfo 	= null;
		int 		nCategory 	= -1;

		switch( m_tabState )
		{
		case eTabType.Knight:
			pickTable			= QuestTbl.m_aMission0[ m_nProcNum ];
			QuestInfo			= User.QuestInfo[13][0];
			nCategory			= 13;
			break;
		case eTabType.Guild:
			pickTable			= QuestTbl.m_aMission1[ m_nProcNum ];
			QuestInfo			= User.QuestInfo[15][0];
			nCategory			= 15;
			break;
		default:
			break;
		}

		// 완료상태일 경우
		if( pickTable.nIdx < QuestInfo.m_Tbl.nIdx || QuestInfo.m_Data.byState == (int)CQUEST_STATE.STATE_DONE )
		{
			m_root_GetGiftBtn.SetActive( false );
			m_root_GoBtn.SetActive( false );

			m_goEffect_Right.SetActive( false );
			
			m_ulStep.gameObject.SetActive( false );
		}

		// 진행중일 경우
		else if( pickTable.nIdx == QuestInfo.m_Tbl.nIdx ) 
		{
			m_root_GetGiftBtn.SetActive( true );
			m_root_GoBtn.SetActive( true );



			// Ready state gets a Btn_RN05 get button and no effect; any other state uses Btn_RN02
			// for both buttons and shows the effect.
			if( User.QuestInfo[nCategory][0].m_Data.byState == (int)CQUEST_STATE.STATE_READY )
			{
				m_usGoBtn.spriteName = "Btn_RN02";
				m_usGetBtn_Right.spriteName = "Btn_RN05";

				m_goEffect_Right.SetActive( false );
			}

			else
			{				
				m_usGoBtn.spriteName = "Btn_RN02";
				m_usGetBtn_Right.spriteName = "Btn_RN02";

				m_goEffect_Right.SetActive( true );
			}

			m_ulStep.gameObject.SetActive( true );			
			// For codes listed in ExceptionCheck the counter reads 1 / 1 in result state and 0 / 1
			// otherwise; all other missions show the goal count over the target value.
			if( ExceptionCheck( pickTable ) ) // 따로 완료해야 되는 퀘스트
			{
				if( User.QuestInfo[ nCategory ][ 0 ].m_Data.byState == (int)CQUEST_STATE.STATE_RESULT )
				{
					Utility.SetTextWithFont( m_ulStep,  string.Format( "1 / 1" ), true, true );
				}

				else
				{
					Utility.SetTextWithFont( m_ulStep,  string.Format( "0 / 1" ), true, true );
				}
			}

			else
			{
				Utility.SetTextWithFont( m_ulStep,  string.Format( "{0} / {1}", QuestInfo.m_Data.nGoalCnt, pickTable.nTargetValue ), true, true );
			}
				
		}

		// 진행전일 경우
		else if( pickTable.nIdx > QuestInfo.m_Tbl.nIdx )
		{
			m_root_GetGiftBtn.SetActive( true );
			m_root_GoBtn.SetActive( true );
			m_usGoBtn.spriteName = "Btn_RN05";
			m_usGetBtn_Right.spriteName = "Btn_RN05";

			m_goEffect_Right.SetActive( false );

			m_ulStep.gameObject.SetActive( false );
		}

	}

	/// <summary>
	/// True while a window instance exists.
	/// </summary>
	static public bool IsShow()
	{
		if( m_This == null )
			return false;

		return true;
	}

	/// <summary>
	/// Builds the selection from page and row, for example page 1 and row 2 give 2 + 5 = 7, then
	/// redraws everything.
	/// </summary>
	public void Click_Btn_List( int nPageNum = -1, int nValue = -1 )
	{		
		m_nProcNum = nValue + ( nPageNum * MAX_LIST_COUNT );
		m_nPageNum = nPageNum;

		UpdateUI();
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//
	//	인터페이스
	//
	//
	/////////////////////////////////////////////////////////////////////////////////////////////////
	static Dictionary<string, int> hw;

	/// <summary>
	/// True only for the eight listed codes, matched as exact, case-sensitive strings.
	/// </summary>
	public bool ExceptionCheck( CQuestData pickTable )
	{
		bool bRet = false;

		switch( pickTable.Code )
		{
		case "MissioN16" :
		case "MissioN55" :
		case "MissioN57" :
		case "MissioN58" :
		case "MissioN62" :
		case "MissioN63" :
		case "MissioN67" :
		case "MissioN68" :
			bRet = true;
			break;
		default:
			break;
		}

		return bRet;
	}
}
