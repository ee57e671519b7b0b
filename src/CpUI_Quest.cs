/*
 * Drives a tabbed quest window that shows one quest list at a time from User.QuestInfo. LoadRes
 * builds the window and its reusable row objects once. Show opens or hides the window and chooses
 * its layer and depth. UpdateUI then records the requested tab in the static m_UIState, resets the
 * matching list and sets up the tabs, labels, layout and alarm badges. Both lists call back into
 * UpdateUI_Slot, which reads m_UIState to decide which QuestInfo entry fills each row. For that
 * reason the state is always assigned before any list refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Only one instance exists, held in m_This and created lazily by LoadRes. Callers reach it through
/// the static Show, IsShow and the m_UIState field rather than through a reference.
/// </summary>
public class CpUI_Quest : MonoBehaviour
{
	/// <summary>
	/// Each value is one window mode. UpdateUI maps the tab modes to fixed QuestInfo indexes: Daily
	/// 0, Battle 2, Collect 3, Consume 4, Event_0..2 are 6..8, Weekly 9, Monthly 10, LvUpPack_0 11
	/// and LvUpPack_1 12. Story and the Mission values have no list source of their own.
	/// </summary>
	public enum eUIState
	{
		Daily			= 0,
		Weekly			,
		Monthly			,
		Battle			,
		Collect			,
		Consume			,
		Story			,
		Event_0,
		Event_1,
		Event_2,
		LvUpPack_0,
		LvUpPack_1,
		Mission_0,
		MissionClear_0,
		Mission_1,
		MissionClear_1,

		/// <summary>
		/// CNT counts the modes and also serves as the "no mode chosen yet" value that m_UIState
		/// starts with.
		/// </summary>
		CNT		,
	}
	/// <summary>
	/// This is static and outlives the window. UpdateUI_Slot switches on it, so it must already
	/// name the mode whose list is being refreshed.
	/// </summary>
	public static eUIState			m_UIState			= eUIState.CNT;
	
	/// <summary>
	/// This stays null until LoadRes succeeds. Show and IsShow test it to know whether the window
	/// has been built.
	/// </summary>
	static CpUI_Quest m_This = null;
	
	public UISprite m_Tab_Daily;
	public UILabel m_Tab_Daily_Label;
	
	public UISprite m_Tab_Weekly;
	public UILabel m_Tab_Weekly_Label;

	public UISprite m_Tab_Monthly;
	public UILabel m_Tab_Monthly_Label;

	public UISprite m_Tab_Battle;
	public UILabel m_Tab_Battle_Label;

	public UISprite m_Tab_Collect;
	public UILabel m_Tab_Collect_Label;

	public UISprite m_Tab_Consume;
	public UILabel m_Tab_Consume_Label;

	/// <summary>
	/// These are the badge sprites over each tab. The Story badge is declared here, but UpdateUI
	/// never toggles it.
	/// </summary>
	public UISprite		m_Tab_StoryAlram;
	public UISprite		m_Tab_DailyAlram;
	public UISprite		m_Tab_WeeklyAlram;
	public UISprite		m_Tab_MonthlyAlram;
	public UISprite		m_Tab_BattleAlram;
	public UISprite		m_Tab_CollectAlram;
	public UISprite		m_Tab_ConsumeAlram;
	
	#region List
	public CpUIList             		m_CpUIList;
	public UIDraggablePanel     		m_DraggablePanel;
	public CpUIList             		m_CpUIList_Event;		// 이벤트 리스트
	public UIDraggablePanel     		m_DraggablePanel_Event; // 이벤트 리스트
	public GameObject					m_ScrollBar;
	public GameObject					m_ScrollBar_Event;
	/// <summary>
	/// This scale is written to the top frame in the tab modes. In those same modes the frame is
	/// also deactivated.
	/// </summary>
	static Vector3 m_vTopBG_Default = new Vector3( 1161.8f, 1.0f, 1.0f );
	/// <summary>
	/// This is stored as a Vector2, so the z of the Vector3 literal is dropped. Assigning it back
	/// to localScale yields (1256, 206, 0).
	/// </summary>
	static Vector2 m_vTopBG_Big  = new Vector3( 1256.0f, 206.0f, 1.0f );
	public UISprite						m_usTopBGFrame;
	public UIPanel						m_upClipping;
	public GameObject					m_goBtnClose;			// 닫기 버튼
	public GameObject					m_goBg1;
	public GameObject					m_goBg2;
	public UITexture					m_utEventImg;
	public GameObject					m_goLvPackageBtn;
	public UISprite						m_usLvPackageBtn;
	public UILabel						m_ulLvPackageBtn;
	public UITexture					m_utPackageImg;
	
	/// <summary>
	/// Label colour for the selected tab; col_Disable below is used for every other tab.
	/// </summary>
	private Color						col_Enable			= new Color( 1.0f, 0.7294118f, 0.0f );
	private Color						col_Disable			= new Color( 0.4509804f, 0.48235294f, 0.5176471f );
	
	/// <summary>
	/// There are 10 pooled rows for the normal list. LoadRes fills them, and UpdateUI_Slot reuses
	/// them for whichever quest index the list asks for.
	/// </summary>
	[HideInInspector] public CpUI_Quest_Item[]	m_aItem				= new CpUI_Quest_Item[ 10 ];	
	/// <summary>
	/// There are 8 pooled rows for the event and level-up package list. Their indexes run 0..7, and
	/// those indexes are also written into their button commands.
	/// </summary>
	[HideInInspector] public CpUI_Quest_Item[]	m_aItem_Event		= new CpUI_Quest_Item[ 8 ];
	
	/// <summary>
	/// This clip range is restored in the LvUpPack modes, because the Event modes overwrite
	/// m_upClipping.clipRange with their own narrower range.
	/// </summary>
	private Vector4						m_vecEventPanelDefault	= new Vector4( -2.0f, -154.5f, 1245.0f, 340.0f );
	#endregion
	/// <summary>
	/// Builds the window once. It instantiates the prefab, creates the row pools for both lists and
	/// hooks each list to UpdateUI_Slot. It then parents the window under UIMgr.UIClipping and
	/// leaves it inactive, so Show can detect the first opening.
	/// </summary>
	public static void LoadRes()
	{
		GameObject objPrefab = ResourceMgr.Instantiate("UI", "Quest", eLoadType.AssetBundle );
		m_This = objPrefab.GetComponent< CpUI_Quest >();
		
		// If the prefab lacks the component, m_This stays null. In that case no rows or parenting
		// are set up.
		if(m_This == null)
		{
			CpDebug.Log( "CpUI_Store 없음 Prefabs/UI/Quest" );
			return;
		}
		
		// The row prefab is loaded once and cloned for both pools.
		GameObject objPrefab_Item = ResourceMgr.Load("UI", "Quest_Item", eLoadType.AssetBundle ) as GameObject;
		for ( int i = 0; i < 10; ++i )
		{
			GameObject objItem = ( GameObject )Instantiate( objPrefab_Item );
			objItem.transform.parent		= m_This.m_CpUIList.transform;
			// Each row is named after its slot index, so the names run "0".."9" here.
			objItem.name				= i.ToString();
	
			m_This.m_aItem[ i ]				= objItem.GetComponent< CpUI_Quest_Item >();
			// Value[0] on both buttons holds the slot index. A click can then be traced back to
			// m_aItem[i], which shows the quest last bound to that row by UpdateUI_Slot.
			m_This.m_aItem[ i ].m_goBtnReward.GetComponent< CpCmd >().Value[ 0 ] = i;
			m_This.m_aItem[ i ].m_goBtnNavigation.GetComponent< CpCmd >().Value[ 0 ] = i;
		}
		
		// Init runs after all rows are parented under the list, so the list can see its children.
		// The callback is assigned next, so later refreshes fill rows through UpdateUI_Slot.
		m_This.m_CpUIList.Init();
		m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;
		
		// Quest_Event
		for ( int i = 0; i < 8; ++i )
		{
			// These are the same steps as above for the 8 event rows. The event list shares the
			// same UpdateUI_Slot callback, which tells the two lists apart through m_UIState.
			GameObject objItem = ( GameObject )Instantiate( objPrefab_Item );
			objItem.transform.parent		= m_This.m_CpUIList_Event.transform;
			objItem.name					= i.ToString();
	
			m_This.m_aItem_Event[ i ]		= objItem.GetComponent< CpUI_Quest_Item >();
			m_This.m_aItem_Event[ i ].m_goBtnReward.GetComponent< CpCmd >().Value[ 0 ] = i;
			m_This.m_aItem_Event[ i ].m_goBtnNavigation.GetComponent< CpCmd >().Value[ 0 ] = i;
		}
		m_This.m_CpUIList_Event.Init();
		m_This.m_CpUIList_Event.onUpdateList = m_This.UpdateUI_Slot;
		
		// The window is parented, reset to zero position and unit scale, and sized. It is then
		// hidden so the first Show sees it as inactive and plays the fade-in.
		objPrefab.transform.parent				= UIMgr.UIClipping.transform;
		objPrefab.transform.localPosition		= new Vector3( 0.0f, 0.0f, 0.0f );
		objPrefab.transform.localScale		= new Vector3( 1.0f, 1.0f, 1.0f );
		UIMgr.AdjustUISize(objPrefab);
		objPrefab.SetActive(false);
	}
	
	/// <summary>
	/// Opens the window in mode nState, or hides it when bShow is false. nState defaults to Weekly.
	/// bDestroyImmediately is not read in this method. When hiding, or when nothing has been built
	/// yet, it returns null; otherwise it returns the instance.
	/// </summary>
	public static CpUI_Quest Show( bool bShow, int nState = (int)eUIState.Weekly, bool bDestroyImmediately = false )
	{
		// Hiding only deactivates the object, so the instance and its row pools stay alive for the
		// next Show.
		if ( bShow == false )
		{
			if ( m_This == null )
			{
				return null;
			}
			m_This.gameObject.SetActive( false );
			
			return null;
		}
		
		// The first call to open the window builds it here.
		if ( m_This == null )
		{
			LoadRes();
		}
		
		// The event notice appears once per PlayerPrefsID. After it opens, the stored flag becomes
		// 1 and this branch is skipped from then on. It opens only for Event modes when the first
		// quest in QuestInfo[6] exists and its byState is not 2.
		if ( PlayerPrefs.GetInt( "EVENT_OPEN" + User.PlayerPrefsID ) != 1 )
		{
			if ( (eUIState)nState == eUIState.Event_0 || (eUIState)nState == eUIState.Event_1 || (eUIState)nState == eUIState.Event_2 )
			{
				if ( User.QuestInfo[ 6 ].Count > 0 && User.QuestInfo[ 6 ][ 0 ] != null && User.QuestInfo[ 6 ][ 0 ].m_Data.byState != 2 )
				{
					MsgBox.Open( eMsgBoxType.OneButton, KW.Get( "STR_EVENTMSG01" ), KW.Get( "STR_EVENTMSG00" ), eCmd.CloseMsgBox, eCmd.CloseMsgBox );
					PlayerPrefs.SetInt( "EVENT_OPEN" + User.PlayerPrefsID, 1 );
				}
			}
		}
		
		// This is true only when the window was inactive before this call, so the fade-in below
		// runs on opening and not on tab switches.
		bool bInited = false;
		if ( m_This.gameObject.activeSelf == false )
		{
			bInited = true;
		}
		
		m_This.gameObject.SetActive( true );
		
		// Event and level-up modes go on the GUI_TOP_TRAY layer at z -100. Every other mode goes
		// on GUI_MID at z 0. Utility.SetLayer gets true as its last argument, and the object is
		// moved on every Show.
		switch ( (eUIState)nState )
		{
		case eUIState.Event_0:
		case eUIState.Event_1:
		case eUIState.Event_2:
		case eUIState.LvUpPack_0:
		case eUIState.LvUpPack_1:
			Utility.SetLayer( m_This.gameObject, LayerMask.NameToLayer("GUI_TOP_TRAY"), true );
			m_This.gameObject.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
			break;
		default:
			Utility.SetLayer( m_This.gameObject, LayerMask.NameToLayer("GUI_MID"), true );
			m_This.gameObject.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
			break;
		}
		
		// UpdateUI runs before the tutorial check and before the fade. That way the tutorial and
		// the fade act on the layout for the new mode.
		m_This.UpdateUI( nState );
		m_This.Check_Tuotrial();
		
		if ( bInited == true )
		{
			// Each panel's alpha is zeroed and then handed to CpTweenCmd.Alpha with 0.3, 1.0 and
			// 0.0. The first loop covers panels on the root.
			UIPanel[] aPanel = m_This.gameObject.GetComponents< UIPanel >();
			foreach ( UIPanel temp in aPanel )
			{
				temp.alpha = 0;
				CpTweenCmd.Alpha( temp.gameObject, 0.3f, 1.0f, 0.0f  );
			}
			
			// GetComponentsInChildren also returns components on the root itself. Root panels
			// therefore pass through this loop as well as the one above.
			aPanel = m_This.gameObject.GetComponentsInChildren< UIPanel >();
			foreach ( UIPanel temp in aPanel )
			{
				temp.alpha = 0;
				CpTweenCmd.Alpha( temp.gameObject, 0.3f, 1.0f, 0.0f  );
			}
			
		}
		
		return m_This;
	}
	
	// 유아이가 열려 있는가?
	public static bool IsShow() 
	{ 
		// This returns false until LoadRes has built the window, and after that reports whether
		// the root is active.
		if ( m_This != null )
			return m_This.gameObject.activeSelf;
		return false;
	}
	
	/// <summary>
	/// Starts at most one quest reward tutorial per call. Quest_Reward_1 starts when CheckTutorial
	/// is true for Quest_Reward_0 and false for Quest_Reward_1. Quest_Reward_2 starts only when the
	/// check is true for both 0 and 1 and false for 2.
	/// </summary>
	public void Check_Tuotrial()
	{		
		if ( !Tutorial.CheckTutorial( eTutorial_0.Quest_Reward_1 ) )
		{
			if ( Tutorial.CheckTutorial( eTutorial_0.Quest_Reward_0 ) )
			{
				Tutorial.StartTutorial( eTutorial_0.Quest_Reward_1 );
			}
		}
		else if ( !Tutorial.CheckTutorial( eTutorial_0.Quest_Reward_2 ) && 
				  Tutorial.CheckTutorial( eTutorial_0.Quest_Reward_0 ) &&
				  Tutorial.CheckTutorial( eTutorial_0.Quest_Reward_1 ) )
		{
			Tutorial.StartTutorial( eTutorial_0.Quest_Reward_2 );
		}
	}
	
	/// <summary>
	/// Rebuilds the window for mode nState. It sets the tab highlights and the active list for the
	/// mode, then labels, layout and alarm badges, in that order. Modes with no case of their own,
	/// such as the Mission values, fall to default and get an empty normal list.
	/// </summary>
	public void UpdateUI( int nState )
	{
		// The state is stored first because the list refreshes below call UpdateUI_Slot, which
		// reads m_UIState.
		m_UIState		= (eUIState)nState;
		
		// Quest.ProcSort runs for every mode except Story, before any list reads QuestInfo.
		if ( m_UIState != eUIState.Story )
			Quest.ProcSort( );
		
		switch ( m_UIState )
		{
		// Story only resets the tab highlights. Lists, frame and images keep whatever the previous
		// mode left. UpdateUI_KW, UpdateUI_Layout and the badge switch have no Story case either.
		case eUIState.Story:
			UpdateUI_Tab( eUIState.Story,			( m_UIState == eUIState.Story ) );
			UpdateUI_Tab( eUIState.Daily,			( m_UIState == eUIState.Daily ) );
			UpdateUI_Tab( eUIState.Weekly,			( m_UIState == eUIState.Weekly ) );
			UpdateUI_Tab( eUIState.Monthly,			( m_UIState == eUIState.Monthly ) );
			UpdateUI_Tab( eUIState.Battle,			( m_UIState == eUIState.Battle ) );
			UpdateUI_Tab( eUIState.Collect,			( m_UIState == eUIState.Collect ) );
			UpdateUI_Tab( eUIState.Consume,			( m_UIState == eUIState.Consume ) );
			break;
		case eUIState.Daily:
			UpdateUI_Tab( eUIState.Story,			( m_UIState == eUIState.Story ) );
			UpdateUI_Tab( eUIState.Daily,			( m_UIState == eUIState.Daily ) );
			UpdateUI_Tab( eUIState.Weekly,			( m_UIState == eUIState.Weekly ) );
			UpdateUI_Tab( eUIState.Monthly,			( m_UIState == eUIState.Monthly ) );
			UpdateUI_Tab( eUIState.Battle,			( m_UIState == eUIState.Battle ) );
			UpdateUI_Tab( eUIState.Collect,			( m_UIState == eUIState.Collect ) );
			UpdateUI_Tab( eUIState.Consume,			( m_UIState == eUIState.Consume ) );
			
			// This pattern repeats in every tab mode. The item count comes from the mode's
			// QuestInfo list and the start line is 0. Reposition and UpdateListAll then refill the
			// rows through UpdateUI_Slot. RestrictWithinBounds(false) pulls the panel back inside
			// its bounds.
			m_DraggablePanel.gameObject.SetActive( true );
			// Daily reads QuestInfo[0]. An empty list gives a count of 0.
			m_CpUIList.m_nItemCnt				= User.QuestInfo[0].Count;
			m_CpUIList.m_nStartLineIdx			= 0;
			m_CpUIList.Reposition();
			m_CpUIList.UpdateListAll();
			m_DraggablePanel.RestrictWithinBounds(false);
			
			// Only one list is visible at a time. Tab modes hide the event list, and the Event and
			// LvUpPack modes hide this one.
			m_DraggablePanel_Event.gameObject.SetActive( false );
			
			m_usTopBGFrame.transform.localScale = m_vTopBG_Default;
			m_usTopBGFrame.gameObject.SetActive( false );
			
			m_ScrollBar.gameObject.SetActive( true );
			m_ScrollBar_Event.gameObject.SetActive( false );

			m_utEventImg.gameObject.SetActive( false );

			m_goLvPackageBtn.SetActive( false );
			m_utPackageImg.gameObject.SetActive( false );
			break;
		case eUIState.Weekly:
			UpdateUI_Tab( eUIState.Story,			( m_UIState == eUIState.Story ) );
			UpdateUI_Tab( eUIState.Daily,			( m_UIState == eUIState.Daily ) );
			UpdateUI_Tab( eUIState.Weekly,			( m_UIState == eUIState.Weekly ) );
			UpdateUI_Tab( eUIState.Monthly,			( m_UIState == eUIState.Monthly ) );
			UpdateUI_Tab( eUIState.Battle,			( m_UIState == eUIState.Battle ) );
			UpdateUI_Tab( eUIState.Collect,			( m_UIState == eUIState.Collect ) );
			UpdateUI_Tab( eUIState.Consume,			( m_UIState == eUIState.Consume ) );
			
			m_DraggablePanel.gameObject.SetActive( true );
			// Weekly reads QuestInfo[9], not index 1.
			m_CpUIList.m_nItemCnt				= User.QuestInfo[9].Count;
			m_CpUIList.m_nStartLineIdx			= 0;
			m_CpUIList.Reposition();
			m_CpUIList.UpdateListAll();
			m_DraggablePanel.RestrictWithinBounds(false);
			
			m_DraggablePanel_Event.gameObject.SetActive( false );
			
			m_usTopBGFrame.transform.localScale = m_vTopBG_Default;
			m_usTopBGFrame.gameObject.SetActive( false );

			m_ScrollBar.gameObject.SetActive( true );
			m_ScrollBar_Event.gameObject.SetActive( false );

			m_utEventImg.gameObject.SetActive( false );

			m_goLvPackageBtn.SetActive( false );
			m_utPackageImg.gameObject.SetActive( false );
			break;
		
		case eUIState.Monthly:
			UpdateUI_Tab( eUIState.Story,			( m_UIState == eUIState.Story ) );
			UpdateUI_Tab( eUIState.Daily,			( m_UIState == eUIState.Daily ) );
			UpdateUI_Tab( eUIState.Weekly,			( m_UIState == eUIState.Weekly ) );
			UpdateUI_Tab( eUIState.Monthly,			( m_UIState == eUIState.Monthly ) );
			UpdateUI_Tab( eUIState.Battle,			( m_UIState == eUIState.Battle ) );
			UpdateUI_Tab( eUIState.Collect,			( m_UIState == eUIState.Collect ) );
			UpdateUI_Tab( eUIState.Consume,			( m_UIState == eUIState.Consume ) );
			
			m_DraggablePanel.gameObject.SetActive( true );
			// Monthly reads QuestInfo[10].
			m_CpUIList.m_nItemCnt				= User.QuestInfo[10].Count;
			m_CpUIList.m_nStartLineIdx			= 0;
			m_CpUIList.Reposition();
			m_CpUIList.UpdateListAll();
			m_DraggablePanel.RestrictWithinBounds(false);
			
			m_DraggablePanel_Event.gameObject.SetActive( false );
			
			m_usTopBGFrame.transform.localScale = m_vTopBG_Default;
			m_usTopBGFrame.gameObject.SetActive( false );

			m_ScrollBar.gameObject.SetActive( true );
			m_ScrollBar_Event.gameObject.SetActive( false );

			m_utEventImg.gameObject.SetActive( false );

			m_goLvPackageBtn.SetActive( false );
			m_utPackageImg.gameObject.SetActive( false );
			break;
		case eUIState.Battle:
			UpdateUI_Tab( eUIState.Story,			( m_UIState == eUIState.Story ) );
			UpdateUI_Tab( eUIState.Daily,			( m_UIState == eUIState.Daily ) );
			UpdateUI_Tab( eUIState.Weekly,			( m_UIState == eUIState.Weekly ) );
			UpdateUI_Tab( eUIState.Monthly,			( m_UIState == eUIState.Monthly ) );
			UpdateUI_Tab( eUIState.Battle,			( m_UIState == eUIState.Battle ) );
			UpdateUI_Tab( eUIState.Collect,			( m_UIState == eUIState.Collect ) );
			UpdateUI_Tab( eUIState.Consume,			( m_UIState == eUIState.Consume ) );
			
			m_DraggablePanel.gameObject.SetActive( true );
			// Battle reads QuestInfo[2].
			m_CpUIList.m_nItemCnt				= User.QuestInfo[2].Count;
			m_CpUIList.m_nStartLineIdx			= 0;
			m_CpUIList.Reposition();
			m_CpUIList.UpdateListAll();
			m_DraggablePanel.RestrictWithinBounds(false);
			
			m_DraggablePanel_Event.gameObject.SetActive( false );
			
			m_usTopBGFrame.transform.localScale = m_vTopBG_Default;
			m_usTopBGFrame.gameObject.SetActive( false );

			m_ScrollBar.gameObject.SetActive( true );
			m_ScrollBar_Event.gameObject.SetActive( false );

			m_utEventImg.gameObject.SetActive( false );

			m_goLvPackageBtn.SetActive( false );
			m_utPackageImg.gameObject.SetActive( false );
			break;
		case eUIState.Collect:
			UpdateUI_Tab( eUIState.Story,			( m_UIState == eUIState.Story ) );
			UpdateUI_Tab( eUIState.Daily,			( m_UIState == eUIState.Daily ) );
			UpdateUI_Tab( eUIState.Weekly,			( m_UIState == eUIState.Weekly ) );
			UpdateUI_Tab( eUIState.Monthly,			( m_UIState == eUIState.Monthly ) );
			UpdateUI_Tab( eUIState.Battle,			( m_UIState == eUIState.Battle ) );
			UpdateUI_Tab( eUIState.Collect,			( m_UIState == eUIState.Collect ) );
			UpdateUI_Tab( eUIState.Consume,			( m_UIState == eUIState.Consume ) );
			
			m_DraggablePanel.gameObject.SetActive( true );
			// Collect reads QuestInfo[3].
			m_CpUIList.m_nItemCnt				= User.QuestInfo[3].Count;
			m_CpUIList.m_nStartLineIdx			= 0;
			m_CpUIList.Reposition();
			m_CpUIList.UpdateListAll();
			m_DraggablePanel.RestrictWithinBounds(false);
			
			m_DraggablePanel_Event.gameObject.SetActive( false );
			
			// Collect hides the top frame by zero scale and leaves its active state unchanged. The
			// other tab modes reset the scale and deactivate the frame instead.
			m_usTopBGFrame.transform.localScale = Vector3.zero;

			m_ScrollBar.gameObject.SetActive( true );
			m_ScrollBar_Event.gameObject.SetActive( false );

			m_utEventImg.gameObject.SetActive( false );

			m_goLvPackageBtn.SetActive( false );
			m_utPackageImg.gameObject.SetActive( false );
			break;
		case eUIState.Consume:
			UpdateUI_Tab( eUIState.Story,			( m_UIState == eUIState.Story ) );
			UpdateUI_Tab( eUIState.Daily,			( m_UIState == eUIState.Daily ) );
			UpdateUI_Tab( eUIState.Weekly,			( m_UIState == eUIState.Weekly ) );
			UpdateUI_Tab( eUIState.Monthly,			( m_UIState == eUIState.Monthly ) );
			UpdateUI_Tab( eUIState.Battle,			( m_UIState == eUIState.Battle ) );
			UpdateUI_Tab( eUIState.Collect,			( m_UIState == eUIState.Collect ) );
			UpdateUI_Tab( eUIState.Consume,			( m_UIState == eUIState.Consume ) );
			
			m_DraggablePanel.gameObject.SetActive( true );
			// Consume reads QuestInfo[4].
			m_CpUIList.m_nItemCnt				= User.QuestInfo[4].Count;
			m_CpUIList.m_nStartLineIdx			= 0;
			m_CpUIList.Reposition();
			m_CpUIList.UpdateListAll();
			m_DraggablePanel.RestrictWithinBounds(false);
			
			m_DraggablePanel_Event.gameObject.SetActive( false );
			
			m_usTopBGFrame.transform.localScale = m_vTopBG_Default;
			m_usTopBGFrame.gameObject.SetActive( false );

			m_ScrollBar.gameObject.SetActive( true );
			m_ScrollBar_Event.gameObject.SetActive( false );

			m_utEventImg.gameObject.SetActive( false );

			m_goLvPackageBtn.SetActive( false );
			m_utPackageImg.gameObject.SetActive( false );
			break;
		case eUIState.Event_0:
		case eUIState.Event_1:
		case eUIState.Event_2:
			m_utEventImg.gameObject.SetActive( true );

			// The banner texture name is event_1, event_2 or event_3 followed by
			// Def.GetNationCode(). Event_1, for example, loads "event_2" plus that code from the
			// UITexture_Etc group.
			string strTextureName = string.Empty;
			switch( m_UIState )
			{
			case eUIState.Event_0:
				strTextureName = "event_1";
				break;
			case eUIState.Event_1:
				strTextureName = "event_2";
				break;
			case eUIState.Event_2:
				strTextureName = "event_3";
				break;
			}
			strTextureName += Def.GetNationCode();
			
			CpTweenCmd.Texture( m_utEventImg.gameObject, "UITexture_Etc", strTextureName , 0.0f, false  );
			
			// The three event modes reuse the Daily, Weekly and Monthly tab widgets. Event_0
			// highlights Daily, Event_1 highlights Weekly and Event_2 highlights Monthly.
			switch ( m_UIState )
			{
			case eUIState.Event_0:
				UpdateUI_Tab( eUIState.Story,			false );
				UpdateUI_Tab( eUIState.Daily,			true );
				UpdateUI_Tab( eUIState.Weekly,			false );
				UpdateUI_Tab( eUIState.Monthly,			false );
				UpdateUI_Tab( eUIState.Battle,			false );
				UpdateUI_Tab( eUIState.Collect,			false );
				UpdateUI_Tab( eUIState.Consume,			false );
				break;
			case eUIState.Event_1:
				UpdateUI_Tab( eUIState.Story,			false );
				UpdateUI_Tab( eUIState.Daily,			false );
				UpdateUI_Tab( eUIState.Weekly,			true );
				UpdateUI_Tab( eUIState.Monthly,			false );
				UpdateUI_Tab( eUIState.Battle,			false );
				UpdateUI_Tab( eUIState.Collect,			false );
				UpdateUI_Tab( eUIState.Consume,			false );
				break;
			case eUIState.Event_2:
				UpdateUI_Tab( eUIState.Story,			false );
				UpdateUI_Tab( eUIState.Daily,			false );
				UpdateUI_Tab( eUIState.Weekly,			false );
				UpdateUI_Tab( eUIState.Monthly,			true );
				UpdateUI_Tab( eUIState.Battle,			false );
				UpdateUI_Tab( eUIState.Collect,			false );
				UpdateUI_Tab( eUIState.Consume,			false );
				break;
			}
			
			// The list source is QuestInfo[6], [7] or [8] for Event_0, Event_1 or Event_2. The
			// same mapping appears again in UpdateUI_Slot, so the two must change together.
			int nIdx		= 6;
			switch ( m_UIState )
			{
			case eUIState.Event_0:
				nIdx		= 6;
				break;
			case eUIState.Event_1:
				nIdx		= 7;
				break;
			case eUIState.Event_2:
				nIdx		= 8;
				break;
			}
			
			m_DraggablePanel.gameObject.SetActive( false );
			
			m_DraggablePanel_Event.gameObject.SetActive( true );
			
			m_usTopBGFrame.gameObject.SetActive( true );
			
			// The event list is refilled before its panel is moved and clipped below.
			// DisableSpring and ResetPosition drop any leftover scroll from an earlier mode.
			m_CpUIList_Event.m_nItemCnt			= User.QuestInfo[nIdx].Count;
			m_CpUIList_Event.m_nStartLineIdx	= 0;
			m_CpUIList_Event.Reposition();
			m_CpUIList_Event.UpdateListAll();
			m_DraggablePanel_Event.DisableSpring();
			m_DraggablePanel_Event.ResetPosition();
			
			m_ScrollBar.gameObject.SetActive( false );
			m_ScrollBar_Event.gameObject.SetActive( false );

			// The event panel is moved to y -230, and the clip range keeps its x and z but uses y
			// -40 and w 120. The LvUpPack modes undo both with Vector3.zero and
			// m_vecEventPanelDefault.
			m_DraggablePanel_Event.transform.localPosition = new Vector3( 0.0f, -230.0f );
			
			m_upClipping.clipRange = new Vector4( m_DraggablePanel_Event.GetComponent< UIPanel >().clipRange.x, -40.0f,
												  m_DraggablePanel_Event.GetComponent< UIPanel >().clipRange.z, 120.0f );
			
			// This taller frame is set only here. The LvUpPack modes replace it with m_vTopBG_Big.
			m_usTopBGFrame.transform.localScale = new Vector3( 1256.0f, 440.0f, 1.0f );
			// Dragging is switched off in Event modes and switched back on in the LvUpPack modes.
			// A mode change therefore always sets it explicitly.
			m_DraggablePanel_Event.GetComponent< UIDraggablePanel >().enabled = false;

			m_goLvPackageBtn.SetActive( false );
			m_utPackageImg.gameObject.SetActive( false );
			
			break;
		case eUIState.LvUpPack_0:
			// The buy button sprite is "Btn_RN02" while byLvUpPack_0 is 0, and "Btn_RN05" for any
			// other value. LvUpPack_1 does the same with byLvUpPack_1.
			if ( User.data.byLvUpPack_0 == 0 )
			{
				m_usLvPackageBtn.spriteName = "Btn_RN02";
			}
			else
			{
				m_usLvPackageBtn.spriteName = "Btn_RN05";
			}
			
			UpdateUI_Tab( eUIState.Story,			false );
			UpdateUI_Tab( eUIState.Daily,			true );
			UpdateUI_Tab( eUIState.Weekly,			false );
			UpdateUI_Tab( eUIState.Monthly,			false );
			UpdateUI_Tab( eUIState.Battle,			false );
			UpdateUI_Tab( eUIState.Collect,			false );
			UpdateUI_Tab( eUIState.Consume,			false );
			
			m_DraggablePanel.gameObject.SetActive( false );
			
			// This reverses the position and clip range that the Event modes set, so the level-up
			// list appears at its default place.
			m_DraggablePanel_Event.transform.localPosition = Vector3.zero;
			m_upClipping.clipRange = m_vecEventPanelDefault;

			m_DraggablePanel_Event.gameObject.SetActive( true );
			
			m_usTopBGFrame.transform.localScale = m_vTopBG_Big;
			m_usTopBGFrame.gameObject.SetActive( true );
			
			// LvUpPack_0 lists QuestInfo[11] and LvUpPack_1 lists QuestInfo[12]. Only this mode
			// pair shows the event scrollbar.
			m_CpUIList_Event.m_nItemCnt			= User.QuestInfo[11].Count;
			m_CpUIList_Event.m_nStartLineIdx	= 0;
			m_CpUIList_Event.Reposition();
			m_CpUIList_Event.UpdateListAll();
			m_DraggablePanel_Event.DisableSpring();
			m_DraggablePanel_Event.ResetPosition();

			m_DraggablePanel_Event.GetComponent< UIDraggablePanel >().enabled = true;
			
			m_ScrollBar.gameObject.SetActive( false );
			m_ScrollBar_Event.gameObject.SetActive( true );

			m_utEventImg.gameObject.SetActive( false );

			m_goLvPackageBtn.SetActive( true );

			string strLvUpPackageTextureName = string.Empty;
			// The package texture is chosen by Main.m_eLanguage: KR and JP have their own names,
			// and every other language gets the EN image.
			switch( Main.m_eLanguage )
			{
			case eLanguage.KR:
				strLvUpPackageTextureName = "Pac_Specialgrow01_KR";
				break;
			case eLanguage.JP:
				strLvUpPackageTextureName = "Pac_Specialgrow00_JP";
				break;
			default:
				strLvUpPackageTextureName = "Pac_Specialgrow00_EN";
				break;
			}
			CpTweenCmd.Texture( m_utPackageImg.gameObject, "UITexture_Etc", strLvUpPackageTextureName , 0.0f, false  );
			m_utPackageImg.gameObject.SetActive( true );

			break;
		case eUIState.LvUpPack_1:
			if ( User.data.byLvUpPack_1 == 0 )
			{
				m_usLvPackageBtn.spriteName = "Btn_RN02";
			}
			else
			{
				m_usLvPackageBtn.spriteName = "Btn_RN05";
			}
			
			UpdateUI_Tab( eUIState.Story,			false );
			UpdateUI_Tab( eUIState.Daily,			false );
			UpdateUI_Tab( eUIState.Weekly,			true );
			UpdateUI_Tab( eUIState.Monthly,			false );
			UpdateUI_Tab( eUIState.Battle,			false );
			UpdateUI_Tab( eUIState.Collect,			false );
			UpdateUI_Tab( eUIState.Consume,			false );
			
			m_DraggablePanel.gameObject.SetActive( false );
			
			m_DraggablePanel_Event.transform.localPosition = Vector3.zero;
			m_upClipping.clipRange = m_vecEventPanelDefault;

			m_DraggablePanel_Event.gameObject.SetActive( true );
			
			m_usTopBGFrame.transform.localScale = m_vTopBG_Big;
			m_usTopBGFrame.gameObject.SetActive( true );
			
			m_CpUIList_Event.m_nItemCnt			= User.QuestInfo[12].Count;
			m_CpUIList_Event.m_nStartLineIdx	= 0;
			m_CpUIList_Event.Reposition();
			m_CpUIList_Event.UpdateListAll();
			m_DraggablePanel_Event.DisableSpring();
			m_DraggablePanel_Event.ResetPosition();
			
			m_DraggablePanel_Event.GetComponent< UIDraggablePanel >().enabled = true;
			
			m_ScrollBar.gameObject.SetActive( false );
			m_ScrollBar_Event.gameObject.SetActive( true );

			m_utEventImg.gameObject.SetActive( false );

			m_goLvPackageBtn.SetActive( true );

			// LvUpPack_1 has no JP entry, so JP also falls through to the EN image here.
			string strLvUpPackageTextureName2 = string.Empty;
			switch( Main.m_eLanguage )
			{
			case eLanguage.KR:
				strLvUpPackageTextureName2 = "Pac_Specialgrow02_KR";
				break;
			case eLanguage.EN:
			default:
				strLvUpPackageTextureName2 = "Pac_Specialgrow02_EN";
				break;
			}
			CpTweenCmd.Texture( m_utPackageImg.gameObject, "UITexture_Etc", strLvUpPackageTextureName2 , 0.0f, false  );
			m_utPackageImg.gameObject.SetActive( true );
			break;
		// The default case highlights only Story, which UpdateUI_Tab ignores, so all visible tabs
		// are drawn unselected. The normal list is emptied with a count of 0. The event image is
		// not touched here.
		default:
			UpdateUI_Tab( eUIState.Story,			true );
			UpdateUI_Tab( eUIState.Daily,			false );
			UpdateUI_Tab( eUIState.Weekly,			false);
			UpdateUI_Tab( eUIState.Monthly,			false );
			UpdateUI_Tab( eUIState.Battle,			false );
			UpdateUI_Tab( eUIState.Collect,			false );
			UpdateUI_Tab( eUIState.Consume,			false );
			
			m_DraggablePanel.gameObject.SetActive( true );
			m_CpUIList.m_nItemCnt				= 0;
			m_CpUIList.m_nStartLineIdx			= 0;
			m_CpUIList.Reposition();
			m_CpUIList.UpdateListAll();
			m_DraggablePanel.RestrictWithinBounds(false);
			
			m_DraggablePanel_Event.gameObject.SetActive( false );
			
			m_usTopBGFrame.transform.localScale = m_vTopBG_Default;
			m_usTopBGFrame.gameObject.SetActive( false );
			
			m_ScrollBar.gameObject.SetActive( true );
			m_ScrollBar_Event.gameObject.SetActive( false );

			m_goLvPackageBtn.SetActive( false );
			m_utPackageImg.gameObject.SetActive( false );
			break;
		}
		
		// Labels are set before layout, and both depend on m_UIState set above. Neither handles
		// Story or the Mission modes.
		UpdateUI_KW();
		UpdateUI_Layout();
		
		// Tab modes show the badges for all six quest types. Event modes reuse the first three
		// badges for the three event types, and LvUpPack modes reuse the first two. Badges without
		// a matching type are hidden.
		switch ( m_UIState )
		{
		case eUIState.Daily:
		case eUIState.Weekly:
		case eUIState.Monthly:
		case eUIState.Battle:
		case eUIState.Collect:
		case eUIState.Consume:
			m_Tab_DailyAlram.gameObject.SetActive( NewAlram.Get_TabQuestAlram( eQuestType.Daily ) );
			m_Tab_WeeklyAlram.gameObject.SetActive( NewAlram.Get_TabQuestAlram( eQuestType.Weekly ) );
			m_Tab_MonthlyAlram.gameObject.SetActive( NewAlram.Get_TabQuestAlram( eQuestType.Monthly ) );
			m_Tab_BattleAlram.gameObject.SetActive( NewAlram.Get_TabQuestAlram( eQuestType.Battle ) );
			m_Tab_CollectAlram.gameObject.SetActive( NewAlram.Get_TabQuestAlram( eQuestType.Collect ) );
			m_Tab_ConsumeAlram.gameObject.SetActive( NewAlram.Get_TabQuestAlram( eQuestType.Consume ) );
			break;
		case eUIState.Event_0:
		case eUIState.Event_1:
		case eUIState.Event_2:
			m_Tab_DailyAlram.gameObject.SetActive( NewAlram.Get_TabQuestAlram( eQuestType.Event_0 ) );
			m_Tab_WeeklyAlram.gameObject.SetActive( NewAlram.Get_TabQuestAlram( eQuestType.Event_1 ) );
			m_Tab_MonthlyAlram.gameObject.SetActive( NewAlram.Get_TabQuestAlram( eQuestType.Event_2 ) );
			m_Tab_BattleAlram.gameObject.SetActive( false );
			m_Tab_CollectAlram.gameObject.SetActive( false );
			m_Tab_ConsumeAlram.gameObject.SetActive( false );
			break;
		case eUIState.LvUpPack_0:
		case eUIState.LvUpPack_1:
			m_Tab_DailyAlram.gameObject.SetActive( NewAlram.Get_TabQuestAlram( eQuestType.LvUpPack_0 ) );
			m_Tab_WeeklyAlram.gameObject.SetActive( NewAlram.Get_TabQuestAlram( eQuestType.LvUpPack_1 ) );
			m_Tab_MonthlyAlram.gameObject.SetActive( false );
			m_Tab_BattleAlram.gameObject.SetActive( false );
			m_Tab_CollectAlram.gameObject.SetActive( false );
			m_Tab_ConsumeAlram.gameObject.SetActive( false );
			break;
		}
	}
	
	/// <summary>
	/// Writes tab captions from KW keys for the current mode. Event and LvUpPack modes rewrite only
	/// the tabs they reuse. LvUpPack modes also write the buy button caption.
	/// </summary>
	public void UpdateUI_KW()
	{
		switch ( m_UIState )
		{
		case eUIState.Daily:
		case eUIState.Weekly:
		case eUIState.Monthly:
		case eUIState.Battle:
		case eUIState.Collect:
		case eUIState.Consume:
			
			Utility.SetTextWithFont( m_Tab_Daily_Label, KW.Get( "STR_QUEST_03" ), true, true );
			Utility.SetTextWithFont( m_Tab_Weekly_Label, KW.Get( "STR_WeeklyQuest00" ), true, true );
			Utility.SetTextWithFont( m_Tab_Monthly_Label, KW.Get( "STR_MonthlyQuest00" ), true, true );
			Utility.SetTextWithFont( m_Tab_Battle_Label, KW.Get( "STR_QUEST_04" ), true, true );
			Utility.SetTextWithFont( m_Tab_Collect_Label, KW.Get( "STR_QUEST_05" ), true, true );
			Utility.SetTextWithFont( m_Tab_Consume_Label, KW.Get( "STR_QUEST_06" ), true, true );
			break;
		case eUIState.Event_0:
		case eUIState.Event_1:
		case eUIState.Event_2:
			Utility.SetTextWithFont( m_Tab_Daily_Label,		KW.Get( "STR_EVENT00" ), true, true );
			Utility.SetTextWithFont( m_Tab_Weekly_Label,	KW.Get( "STR_EVENT01" ), true, true );
			Utility.SetTextWithFont( m_Tab_Monthly_Label,	KW.Get( "STR_EVENT02" ), true, true );
			break;
		case eUIState.LvUpPack_0:
		case eUIState.LvUpPack_1:
			Utility.SetTextWithFont( m_Tab_Daily_Label,		KW.Get( "STR_LvUpPack_00" ), true, true );
			Utility.SetTextWithFont( m_Tab_Weekly_Label,	KW.Get( "STR_LvUpPack_01" ), true, true );
			Utility.SetTextWithFont( m_ulLvPackageBtn,		KW.Get( "STR_BUTTON_BUY_00" ), true, true );
			break;
		}
	}
	
	/// <summary>
	/// Shows or hides the tab sprites, their labels, the two backgrounds and the close button for
	/// the current mode. The Daily tab is never toggled here. Other modes change nothing.
	/// </summary>
	public void UpdateUI_Layout()
	{
		switch ( m_UIState )
		{
		case eUIState.Daily:
		case eUIState.Weekly:
		case eUIState.Monthly:
		case eUIState.Battle:
		case eUIState.Collect:
		case eUIState.Consume:
			
			m_Tab_Weekly.gameObject.SetActive( true );
			m_Tab_Weekly_Label.gameObject.SetActive( true );

			m_Tab_Monthly.gameObject.SetActive( true );
			m_Tab_Monthly_Label.gameObject.SetActive( true );

			m_Tab_Battle.gameObject.SetActive( true );
			m_Tab_Battle_Label.gameObject.SetActive( true );

			m_Tab_Collect.gameObject.SetActive( true );
			m_Tab_Collect_Label.gameObject.SetActive( true );

			m_Tab_Consume.gameObject.SetActive( true );
			m_Tab_Consume_Label.gameObject.SetActive( true );
			
			m_goBg1.SetActive( true );
			m_goBg2.SetActive( false );
			// The close button is shown only in the Event and LvUpPack modes. The tab modes also
			// swap to m_goBg1 from m_goBg2.
			m_goBtnClose.SetActive( false );
			break;
		case eUIState.Event_0:
		case eUIState.Event_1:
		case eUIState.Event_2:
			m_Tab_Weekly.gameObject.SetActive( true );
			m_Tab_Weekly_Label.gameObject.SetActive( true );

			m_Tab_Monthly.gameObject.SetActive( false );
			m_Tab_Monthly_Label.gameObject.SetActive( false );

			m_Tab_Battle.gameObject.SetActive( false );
			m_Tab_Battle_Label.gameObject.SetActive( false );

			m_Tab_Collect.gameObject.SetActive( false );
			m_Tab_Collect_Label.gameObject.SetActive( false );

			m_Tab_Consume.gameObject.SetActive( false );
			m_Tab_Consume_Label.gameObject.SetActive( false );
			
			m_goBg1.SetActive( false );
			m_goBg2.SetActive( true );
			m_goBtnClose.SetActive( true );
			break;
		case eUIState.LvUpPack_0:
		case eUIState.LvUpPack_1:
			m_Tab_Weekly.gameObject.SetActive( true );
			m_Tab_Weekly_Label.gameObject.SetActive( true );

			m_Tab_Monthly.gameObject.SetActive( false );
			m_Tab_Monthly_Label.gameObject.SetActive( false );

			m_Tab_Battle.gameObject.SetActive( false );
			m_Tab_Battle_Label.gameObject.SetActive( false );

			m_Tab_Collect.gameObject.SetActive( false );
			m_Tab_Collect_Label.gameObject.SetActive( false );

			m_Tab_Consume.gameObject.SetActive( false );
			m_Tab_Consume_Label.gameObject.SetActive( false );
			
			m_goBg1.SetActive( false );
			m_goBg2.SetActive( true );
			m_goBtnClose.SetActive( true );
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Draws one tab as selected or not. It uses the same sprite pair, col_Enable or col_Disable
	/// and depth 4 or 1 for every tab. Story has no widget, so its case does nothing.
	/// </summary>
	public void UpdateUI_Tab( eUIState state, bool bOn )
	{
		switch ( state )
		{
		case eUIState.Story:
			break;
		case eUIState.Daily:
			if ( bOn )
			{
				m_Tab_Daily.spriteName		= "Btn_RN_Tab01_Enable";
				m_Tab_Daily_Label.color		= col_Enable;
				// In NGUI a higher depth draws on top, so depth 4 lifts the selected tab above
				// neighbours at depth 1.
				m_Tab_Daily.depth			= 4;
			}
			else
			{
				m_Tab_Daily.spriteName		= "Btn_RN_Tab01_Disable";
				m_Tab_Daily_Label.color		= col_Disable;
				m_Tab_Daily.depth			= 1;
			}
			break;
		case eUIState.Weekly:
			if ( bOn )
			{
				m_Tab_Weekly.spriteName		= "Btn_RN_Tab01_Enable";
				m_Tab_Weekly_Label.color	= col_Enable;
				m_Tab_Weekly.depth			= 4;
			}
			else
			{
				m_Tab_Weekly.spriteName		= "Btn_RN_Tab01_Disable";
				m_Tab_Weekly_Label.color	= col_Disable;
				m_Tab_Weekly.depth			= 1;
			}
			break;
		case eUIState.Monthly:
			if ( bOn )
			{
				m_Tab_Monthly.spriteName	= "Btn_RN_Tab01_Enable";
				m_Tab_Monthly_Label.color	= col_Enable;
				m_Tab_Monthly.depth			= 4;
			}
			else
			{
				m_Tab_Monthly.spriteName	= "Btn_RN_Tab01_Disable";
				m_Tab_Monthly_Label.color	= col_Disable;
				m_Tab_Monthly.depth			= 1;
			}
			break;
		case eUIState.Battle:
			if ( bOn )
			{
				m_Tab_Battle.spriteName		= "Btn_RN_Tab01_Enable";
				m_Tab_Battle_Label.color	= col_Enable;
				m_Tab_Battle.depth			= 4;
			}
			else
			{
				m_Tab_Battle.spriteName		= "Btn_RN_Tab01_Disable";
				m_Tab_Battle_Label.color	= col_Disable;
				m_Tab_Battle.depth			= 1;
			}
			break;
		case eUIState.Collect:
			if ( bOn )
			{
				m_Tab_Collect.spriteName	= "Btn_RN_Tab01_Enable";
				m_Tab_Collect_Label.color	= col_Enable;
				m_Tab_Collect.depth			= 4;
			}
			else
			{
				m_Tab_Collect.spriteName	= "Btn_RN_Tab01_Disable";
				m_Tab_Collect_Label.color	= col_Disable;
				m_Tab_Collect.depth			= 1;
			}
			break;
		case eUIState.Consume:
			if ( bOn )
			{
				m_Tab_Consume.spriteName	= "Btn_RN_Tab01_Enable";
				m_Tab_Consume_Label.color	= col_Enable;
				m_Tab_Consume.depth			= 4;
			}
			else
			{
				m_Tab_Consume.spriteName	= "Btn_RN_Tab01_Disable";
				m_Tab_Consume_Label.color	= col_Disable;
				m_Tab_Consume.depth			= 1;
			}
			break;
		}

	}

	/// <summary>
	/// This is the list callback. nListIdx is a row in the pool and nDataIdx is a quest position in
	/// the mode's QuestInfo list. An invalid row logs nDataIdx and returns. A data index past the
	/// list hides the row: with 3 quests, data index 5 leaves that row inactive. Story and Mission
	/// modes fall through and leave rows unchanged.
	/// </summary>
	public void UpdateUI_Slot( int nListIdx, int nDataIdx )
	{
		switch ( m_UIState )
		{
		case eUIState.Daily:
			// Tab modes fill m_aItem, so the row must be within its 10 slots.
			if ( nListIdx < 0 || nListIdx >= m_aItem.Length )
			{
				CpDebug.Log( nDataIdx );
				return;
			}
			
			// The row is shown only for a valid data index. It is hidden otherwise, so rows beyond
			// the quest count stay blank.
			if ( nDataIdx < 0 || nDataIdx >= User.QuestInfo[0].Count )
			{
				m_aItem[ nListIdx ].gameObject.SetActive( false );
				return;
			}
			
			m_aItem[ nListIdx ].gameObject.SetActive( true );
			m_aItem[ nListIdx ].UpdateUI( User.QuestInfo[ 0 ][ nDataIdx ] );
			break;
		case eUIState.Weekly:
			if ( nListIdx < 0 || nListIdx >= m_aItem.Length )
			{
				CpDebug.Log( nDataIdx );
				return;
			}
			
			if ( nDataIdx < 0 || nDataIdx >= User.QuestInfo[9].Count )
			{
				m_aItem[ nListIdx ].gameObject.SetActive( false );
				return;
			}
			
			m_aItem[ nListIdx ].gameObject.SetActive( true );
			m_aItem[ nListIdx ].UpdateUI( User.QuestInfo[ 9 ][ nDataIdx ] );
			
			break;
		case eUIState.Monthly:
			if ( nListIdx < 0 || nListIdx >= m_aItem.Length )
			{
				CpDebug.Log( nDataIdx );
				return;
			}
			
			if ( nDataIdx < 0 || nDataIdx >= User.QuestInfo[10].Count )
			{
				m_aItem[ nListIdx ].gameObject.SetActive( false );
				return;
			}
			
			m_aItem[ nListIdx ].gameObject.SetActive( true );
			m_aItem[ nListIdx ].UpdateUI( User.QuestInfo[ 10 ][ nDataIdx ] );
			
			break;
		case eUIState.Battle:
			if ( nListIdx < 0 || nListIdx >= m_aItem.Length )
			{
				CpDebug.Log( nDataIdx );
				return;
			}
			
			if ( nDataIdx < 0 || nDataIdx >= User.QuestInfo[2].Count )
			{
				m_aItem[ nListIdx ].gameObject.SetActive( false );
				return;
			}
			
			m_aItem[ nListIdx ].gameObject.SetActive( true );
			m_aItem[ nListIdx ].UpdateUI( User.QuestInfo[ 2 ][ nDataIdx ] );
			break;
		case eUIState.Collect:
			if ( nListIdx < 0 || nListIdx >= m_aItem.Length )
			{
				CpDebug.Log( nDataIdx );
				return;
			}
			
			if ( nDataIdx < 0 || nDataIdx >= User.QuestInfo[3].Count )
			{
				m_aItem[ nListIdx ].gameObject.SetActive( false );
				return;
			}
			
			m_aItem[ nListIdx ].gameObject.SetActive( true );
			m_aItem[ nListIdx ].UpdateUI( User.QuestInfo[ 3 ][ nDataIdx ] );
			break;
		case eUIState.Consume:
			if ( nListIdx < 0 || nListIdx >= m_aItem.Length )
			{
				CpDebug.Log( nDataIdx );
				return;
			}
			
			if ( nDataIdx < 0 || nDataIdx >= User.QuestInfo[4].Count )
			{
				m_aItem[ nListIdx ].gameObject.SetActive( false );
				return;
			}
			
			m_aItem[ nListIdx ].gameObject.SetActive( true );
			m_aItem[ nListIdx ].UpdateUI( User.QuestInfo[ 4 ][ nDataIdx ] );
			break;
		case eUIState.Event_0:
		case eUIState.Event_1:
		case eUIState.Event_2:
			// Event and level-up modes fill m_aItem_Event, so the row bound here is 8.
			if ( nListIdx < 0 || nListIdx >= m_aItem_Event.Length )
			{
				CpDebug.Log( nDataIdx );
				return;
			}
			
			// This repeats the Event-to-QuestInfo mapping from UpdateUI, 6, 7 and 8, so the rows
			// read the same list whose count sized the event list.
			int nIdx		= 6;
			switch (m_UIState )
			{
			case eUIState.Event_0:
				nIdx		= 6;
				break;
			case eUIState.Event_1:
				nIdx		= 7;
				break;
			case eUIState.Event_2:
				nIdx		= 8;
				break;
			}
			
			// This uses the same rule as the tab modes: an out-of-range data index hides the event
			// row instead of binding it.
			if ( nDataIdx < 0 || nDataIdx >= User.QuestInfo[nIdx].Count )
			{
				m_aItem_Event[ nListIdx ].gameObject.SetActive( false );
				return;
			}
			
			m_aItem_Event[ nListIdx ].gameObject.SetActive( true );
			m_aItem_Event[ nListIdx ].UpdateUI( User.QuestInfo[nIdx][ nDataIdx ] );
			
			break;
		case eUIState.LvUpPack_0:
			if ( nListIdx < 0 || nListIdx >= m_aItem_Event.Length )
			{
				CpDebug.Log( nDataIdx );
				return;
			}
			
			// LvUpPack_0 binds rows from QuestInfo[11], matching the count set in UpdateUI.
			if ( nDataIdx < 0 || nDataIdx >= User.QuestInfo[11].Count )
			{
				m_aItem_Event[ nListIdx ].gameObject.SetActive( false );
				return;
			}
			
			m_aItem_Event[ nListIdx ].gameObject.SetActive( true );
			m_aItem_Event[ nListIdx ].UpdateUI( User.QuestInfo[11][ nDataIdx ] );
			
			break;
		case eUIState.LvUpPack_1:
			if ( nListIdx < 0 || nListIdx >= m_aItem_Event.Length )
			{
				CpDebug.Log( nDataIdx );
				return;
			}
			
			// LvUpPack_1 binds rows from QuestInfo[12], matching the count set in UpdateUI.
			if ( nDataIdx < 0 || nDataIdx >= User.QuestInfo[12].Count )
			{
				m_aItem_Event[ nListIdx ].gameObject.SetActive( false );
				return;
			}
			
			m_aItem_Event[ nListIdx ].gameObject.SetActive( true );
			m_aItem_Event[ nListIdx ].UpdateUI( User.QuestInfo[12][ nDataIdx ] );
			
			break;
		}
	}

}
