/*
 * Shows and drives a singleton chat window. Show instantiates the prefab once, records each scroll
 * panel's starting offset and hooks the three list views' slot callbacks; after that, the static
 * refresh methods all work through m_This and assume it is set. Chat data lives in Chatting's
 * alarm, normal and guild lists. The window shows either one merged list (One mode) or an alarm
 * list beside a normal list (Multi mode). Each refresh picks a start line, shifts the panel and
 * its clip range by that many cells, and lets the list view call back once per slot to fill or
 * hide it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CpUI_Chatting : MonoBehaviour
{
	/// <summary>
	/// Indexes strColor: each value before Cnt matches one entry of that seven-item array, in the
	/// same order.
	/// </summary>
	public enum eColor
	{
		Defalut,
		Notice,
		System,
		Event,
		Yellow,
		Blue,
		Green,
		Cnt,
	}
	
	/// <summary>
	/// Indexes strSplit, whose four markers follow this order; DivideChatType reads the message
	/// text at index 2, the position of Msg.
	/// </summary>
	public enum eSplit
	{		
		Type,
		Grade,
		Msg,
		Item,
		Cnt,
	}

	public UILabel		m_BtnChannelText;
	public UIInput		m_InputMsg;
	public UIInput		m_InputChanel;

	public GameObject	m_Chatting;
	public GameObject	m_Chatting_Clipping;
	public GameObject	m_Chatting_Clipping_Alarm;
	public GameObject	m_Chatting_Clipping_Normal;
	public UIPanel		m_BG;
	public CpUIList		m_CpUIList_Alarm;
	public CpUIList		m_CpUIList_Normal;
	public CpUIList		m_CpUIList;
	public GameObject	m_UserMenu;
	public UILabel		m_UserMenu_Id;
	public UILabel		m_ulInfo;
	public UILabel		m_ulAdd;
	public UILabel		m_ulMessage;

	public UIDraggablePanel	m_DraggablePanel;
	public GameObject	m_buttonRemove;
	public UILabel		m_ulTempLabel;
	public GameObject	m_goChannelInfo;
	public GameObject	m_goGuildChannelInfo;
	public GameObject	m_goBtnGuildChannel;
	public UILabel		m_ulGuildChannel;
	public UILabel		m_ulNormalTab;
	public UILabel		m_ulGuildTab;
	public UISprite		m_usNormalTab;
	public UISprite		m_usGuildTab;

	/// <summary>
	/// Baseline clip range y and local y of the One-mode panel, captured in Show before any
	/// scrolling so refreshes can return to them when the list fits without scrolling.
	/// </summary>
	float				m_fYChatCliping = 0.0f;
	float				m_fYChat = 0.0f;

	/// <summary>
	/// Same baselines for the alarm and normal panels of Multi mode; their refreshes add scrolled
	/// offsets on top of them.
	/// </summary>
	float				m_fY_AlarmClipRange;
	float				m_fY_Alarm;
	float				m_fY_NormalClipRange;
	float				m_fY_Normal;

	public GameObject		m_goBtn_AlarmToOne;	
	public GameObject		m_goBtn_NormalToOne;
	public GameObject		m_goBtn_OneToMulti;

	public GameObject		m_panel_normal;
	public GameObject		m_panel_total;

	public UILabel			m_title_Normal;
	public UILabel			m_title_Alarm;
	public UILabel			m_title_Total;

	public UILabel		m_ulChannel;
	public UILabel		m_ulInputMsg;

	//////////////////////////////////////////////////////////////////////
	// 정적변수
	static Vector3	m_vLeftLabelPos = new Vector3( -580, -15, 0 );				//채팅 왼쪽 위치
	/// <summary>
	/// Both positions are passed to every slot's UpdateUI; being static, they are shared by all
	/// instances.
	/// </summary>
	static Vector3	m_vDestLabelPos = new Vector3( -550, -15, 0 );				//채팅 오른쪽 위치
	//////////////////////////////////////////////////////////////////////

	public static CpUI_Chatting	m_This = null;


	/// <summary>
	/// Slot components for each list view; the slot callbacks reject list indexes outside these 17
	/// entries, and UpdateUI_PopUp indexes them by the clicked slot.
	/// </summary>
	public CpUI_ChatList[] m_aChatList_Alarm = new CpUI_ChatList[ 17 ];
	public CpUI_ChatList[] m_aChatList_Normal = new CpUI_ChatList[ 17 ];
	public CpUI_ChatList[] m_aChatList = new CpUI_ChatList[ 17 ];
		
	// 입력 flag
	private bool	m_bUpdateMsg		= false;
	private bool	m_bUpdateChanel		= false;
	
	/// <summary>
	/// Tab and window mode together choose which Chatting list each refresh and slot callback
	/// reads; in One mode, m_eChatListType decides whether the merged panel shows alarms instead of
	/// the tab's list.
	/// </summary>
	public eChatTab	m_eChatTab			= eChatTab.Normal;
	public eChatWndMode m_eChatWndMode	= eChatWndMode.Multi;
	public eChatListType m_eChatListType;

	/// <summary>
	/// Filled in Init as Normal then Guild; SetTabSprite matches slot i against (eChatTab)i, so
	/// this order must follow the enum's numeric values.
	/// </summary>
	public UISprite[] m_TabArray = new UISprite[2];


	/// <summary>
	/// Switches to the Normal tab in Multi mode and scrolls both panels to their newest lines.
	/// </summary>
	public void PressNormal ()
	{
		// Works through the singleton, so a press before Show has created it does nothing.
		if( m_This == null )
			return;

		m_This.m_eChatTab = eChatTab.Normal;
		m_This.m_eChatWndMode = eChatWndMode.Multi;
		m_goChannelInfo.SetActive(true);
		m_goGuildChannelInfo.SetActive(false);

		// 이곳에서 탭 스프라이트를 Setting 한다
		SetTabSprite (m_This.m_eChatTab);

		// CNT refreshes both Multi-mode lists, and true scrolls every list to its last lines
		// first.
		UpdateUI_ChatList (eChatListType.CNT, true);

	}

	public void PressGuild()
	{
		if( m_This == null )
			return;	

		m_This.m_eChatTab = eChatTab.Guild;
		m_This.m_eChatWndMode = eChatWndMode.One;
		// Pressing Guild sets One mode with list type Normal, so the merged panel reads the guild
		// list rather than the alarm list.
		m_This.m_eChatListType = eChatListType.Normal;
		m_goChannelInfo.SetActive(false);
		m_goGuildChannelInfo.SetActive(true);

		// 이곳에서 탭 스프라이트를 Setting 한다
		SetTabSprite (m_This.m_eChatTab);

		UpdateUI_ChatList (eChatListType.CNT, true);
	}

	static void Check()
	{
		// Only logs each missing reference; nothing here stops Show from continuing.
		if( m_This.m_BtnChannelText == null )   { CpDebug.Log( "Link Error" ); }
		if( m_This.m_InputMsg  == null )		{ CpDebug.Log( "Link Error" ); }
		if( m_This.m_Chatting == null )			{ CpDebug.Log( "Link Error" ); }
		if( m_This.m_Chatting_Clipping == null ){ CpDebug.Log( "Link Error" ); }
		if( m_This.m_BG == null )				{ CpDebug.Log( "Link Error" ); }
	}
	//////////////////////////////////////////////////////////////////////////////////////////////////////////

	//////////////////////////////////////////////////////////////////////
	// Show
	public static CpUI_Chatting Show( bool bShow )
	{
		// Set only when the prefab is created in this call, so the first refresh scrolls every
		// list to its newest lines, while refreshes of an already open window keep their position.
		bool bInit = false;

		if( !bShow )
		{
			// Hiding hands the object to the tween helper's Destroy with a 0.2 second value and
			// clears m_This at once, so IsShow reports false from this call on.
			if( m_This == null )
				return null;

			CpTweenCmd.Destroy( m_This.gameObject, 0.2f, false );
			m_This = null;

			return null;
		}

		if( bShow )
		{
			if( m_This == null )
			{
				GameObject goUI = (GameObject)ResourceMgr.Instantiate( "UI", "Chatting" );
				m_This = goUI.GetComponent<CpUI_Chatting>();
				// A prefab without this component leaves m_This null and the call returns null.
				if( m_This == null )
				{
					CpDebug.Log("CpUI_Chatting 없음 Prefabs/UI/Chatting");
					return null;
				}

				// Init runs before the baselines below are read and before the object is
				// reparented, so the baselines come straight from the prefab's panels.
				Check();
				m_This.Init();

				//채팅 Clipping 부모와의 포지션 값.
				m_This.m_fYChatCliping = m_This.m_Chatting_Clipping.GetComponent<UIPanel>().clipRange.y;
				m_This.m_fYChat = m_This.m_Chatting_Clipping.transform.localPosition.y;

				// Each list view reports slots through its hooked method, passing the slot index
				// and the data index it maps to.
				m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;

				m_This.m_fY_AlarmClipRange = m_This.m_Chatting_Clipping_Alarm.GetComponent<UIPanel>().clipRange.y;
				m_This.m_fY_Alarm = m_This.m_Chatting_Clipping_Alarm.transform.localPosition.y;
				m_This.m_CpUIList_Alarm.onUpdateList = m_This.UpdateUI_Slot_Alarm;

				m_This.m_fY_NormalClipRange = m_This.m_Chatting_Clipping_Normal.GetComponent<UIPanel>().clipRange.y;
				m_This.m_fY_Normal = m_This.m_Chatting_Clipping_Normal.transform.localPosition.y;
				m_This.m_CpUIList_Normal.onUpdateList = m_This.UpdateUI_Slot_Normal;

				// The font is chosen by using the current language's integer value as an index
				// into GC_Font.m_aFont.
				m_This.m_InputMsg.label.font = GC_Font.m_aFont[(int)Main.m_eLanguage];

				// Placed under the shared UI clipping root with z -70 and unit scale before
				// AdjustUISize runs.
				goUI.transform.parent          = UIMgr.UIClipping.transform;
				goUI.transform.localPosition   = new Vector3( 0.0f, 0.0f,  -70 );
				goUI.transform.localScale      = new Vector3( 1.0f, 1.0f, 1.0f );

				UIMgr.AdjustUISize( goUI );

				// The background starts transparent and is tweened in.
				m_This.m_BG.alpha = 0.0f;
				CpTweenCmd.Alpha( m_This.m_BG.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false );

				// A newly created window always opens in Multi mode.
				m_This.m_eChatWndMode = eChatWndMode.Multi;
				bInit = true;
			}
		}

		// Runs for both new and existing windows; an already open window is only refreshed.
		m_This.UpdateUI( bInit );

		return m_This;
	}
	// Show
	//////////////////////////////////////////////////////////////////////


	/// <summary>
	/// 채팅이 추가되면 마지막 채팅 라인이 보이도록 한다.
	/// </summary>
	public void SetLastChatPos()
	{
		// The merged list follows the guild tab first, then the alarm list type, else the normal
		// chat list. Each start index is count minus the lines shown, floored at 2: with 20
		// messages the merged list starts at 6, with 10 it starts at 2.
		if (m_eChatTab == eChatTab.Guild)
		{
			m_CpUIList.m_nItemCnt = Chatting.m_GuildChatList.Count;
			m_CpUIList.m_nStartLineIdx = Chatting.m_GuildChatList.Count - 14;
			if (m_CpUIList.m_nStartLineIdx < 2)
			{
				m_CpUIList.m_nStartLineIdx = 2;
			}
		}
		else if (m_eChatListType == eChatListType.Alarm)
		{
			m_CpUIList.m_nItemCnt = Chatting.m_AlramChatList.Count;
			m_CpUIList.m_nStartLineIdx = Chatting.m_AlramChatList.Count - 14;
			if (m_CpUIList.m_nStartLineIdx < 2)
			{
				m_CpUIList.m_nStartLineIdx = 2;
			}
		}
		else
		{
			m_CpUIList.m_nItemCnt = Chatting.m_ChatList.Count;
			m_CpUIList.m_nStartLineIdx = Chatting.m_ChatList.Count - 14;
			if (m_CpUIList.m_nStartLineIdx < 2)
			{
				m_CpUIList.m_nStartLineIdx = 2;
			}
		}

		// The alarm panel shows four lines, so with 10 alarms the start becomes 6.
		m_CpUIList_Alarm.m_nItemCnt = Chatting.m_AlramChatList.Count;
		m_CpUIList_Alarm.m_nStartLineIdx = Chatting.m_AlramChatList.Count - 4;
		if (m_CpUIList_Alarm.m_nStartLineIdx < 2)
		{
			m_CpUIList_Alarm.m_nStartLineIdx = 2;
		}

		// The normal panel uses count minus 9 and reads m_ChatList here; 20 messages give 11,
		// which UpdateUI_ChatList_Normal then moves to count minus 8, i.e. 12.
		m_CpUIList_Normal.m_nItemCnt = Chatting.m_ChatList.Count;
		m_CpUIList_Normal.m_nStartLineIdx = Chatting.m_ChatList.Count - 9;
        if (m_CpUIList_Normal.m_nStartLineIdx < 2)
        {
            m_CpUIList_Normal.m_nStartLineIdx = 2;
        }
	}

	public void Init()
	{
		// Runs once from Show on a fresh instance; it resets the tab to Normal and sets tab
		// captions, while Show sets the window mode afterwards.
		m_This.m_TabArray [0] = m_usNormalTab;
		m_This.m_TabArray [1] = m_usGuildTab;

		m_This.m_eChatTab = eChatTab.Normal;
		m_goChannelInfo.SetActive(true);
		m_goGuildChannelInfo.SetActive(false);

		Utility.SetTextWithFont(m_ulNormalTab, KW.Get("STR_GUILD39"));
		Utility.SetTextWithFont(m_ulGuildTab, KW.Get("STR_GUILD07"));
		Utility.SetTextWithFont(m_ulGuildChannel, KW.Get("STR_GUILD34"));
		SetAutoGuildBtn();
	}

	public void SetAutoGuildBtn()
	{
		// The guild channel button appears only while Chatting reports a nonzero guild channel.
		if(Chatting.m_nGuildChannel == 0)
		{
			m_This.m_goBtnGuildChannel.SetActive(false);
		}
		else
		{
			m_This.m_goBtnGuildChannel.SetActive(true);
		}
	}

	public void SetTabSprite( eChatTab eState )
	{
		// The tab matching eState gets the enabled sprite, a larger scale and z of -31.5; the
		// other gets the disabled look at z 5.
		for( int i=0; i<2; i++ )
		{
			if( eState == (eChatTab)i )
			{
				m_This.m_TabArray[i].spriteName = "Btn_RN_Tab01_Enable";
				m_This.m_TabArray[i].transform.localScale = new Vector3( 161, 59, 1 );
				m_This.m_TabArray[i].transform.localPosition = new Vector3(0, -2, -31.5f);
				continue;
			}

			m_This.m_TabArray[i].spriteName = "Btn_RN_Tab01_Disable";
			m_This.m_TabArray[i].transform.localScale = new Vector3( 160, 51, 0 );
			m_This.m_TabArray[i].transform.localPosition = new Vector3(0, 2, 5);
		}
	}

	public void UpdateUI_KW()
	{
		Utility.SetTextWithFont(m_ulChannel, KW.Get("STR_CHAT_CHANGECHANNEL") );
		Utility.SetTextWithFont(m_ulInputMsg, KW.Get("STR_CHAT_ENTERMESSAGE") );
		Utility.SetTextWithFont(m_ulInfo, KW.Get("STR_FRIEND_31_18") );
		Utility.SetTextWithFont(m_ulAdd, KW.Get("STR_FRIEND_ADD00") );
		Utility.SetTextWithFont(m_ulMessage, KW.Get("STR_SENDNOTE") );

		// Copies the placeholder from the label set just above, so this line must stay after it.
		m_InputMsg.defaultText = m_ulInputMsg.text;
	}

	//////////////////////////////////////////////////////////////////////
	// 갱신
	public void UpdateUI( bool bShowLastChat = false )
	{
		// Order: captions, channel text, then lists.
		UpdateUI_KW();
		UpdateUI_ChannelInfo();
		UpdateUI_ChatList( eChatListType.CNT, bShowLastChat );
	}

	public static void UpdateUI_ChannelInfo()
	{
		if( m_This == null || m_This.m_BtnChannelText == null )
			return;

		// Inserts User.wChatChannel into the localized format and keeps the resulting text in
		// m_strTemp.
		Utility.SetTextWithFont( m_This.m_BtnChannelText, string.Format( KW.Get("STR_CHAT_CHANNEL"),  User.wChatChannel ) );
		m_This.m_strTemp = m_This.m_BtnChannelText.text;
	}

	public static void UpdateUI_ChatList( eChatListType chattListType = eChatListType.CNT, bool bShowLastChat = false )
	{
		// There is no null check on m_This, so callers must have shown the window first. One mode
		// fills the single merged panel; Multi mode fills the alarm and normal panels.
		switch( m_This.m_eChatWndMode )		
		{
			case eChatWndMode.One:			
			{
				m_This.m_Chatting_Clipping.SetActive( true );
				m_This.m_Chatting_Clipping_Alarm.SetActive( false );
				m_This.m_Chatting_Clipping_Normal.SetActive( false );
				
				// 셋업에 의한 버튼 
				m_This.m_goBtn_AlarmToOne.SetActive( false );
				m_This.m_goBtn_NormalToOne.SetActive( false );

				if( m_This.m_eChatTab == eChatTab.Guild )
				{
					// The guild tab stays in One mode, so the switch back to Multi is hidden
					// there.
					m_This.m_goBtn_OneToMulti.SetActive( false );

				}
				else
				{
					m_This.m_goBtn_OneToMulti.SetActive( true );
				}

				m_This.m_panel_normal.SetActive( false );
				m_This.m_panel_total.SetActive( true );
				// The title follows the list type; other values leave the previous title.
				if( m_This.m_eChatListType == eChatListType.Normal )
				{
					Utility.SetTextWithFont( m_This.m_title_Total, string.Format( KW.Get("STR_CHATTING00") ) );
				}
				else if( m_This.m_eChatListType == eChatListType.Alarm )
				{
					Utility.SetTextWithFont( m_This.m_title_Total, string.Format( KW.Get("STR_CHATTING01") ) );
				}

				// SetLastChatPos must run before the refresh so that the refresh uses the new
				// start index.
				if( bShowLastChat )
				{
					m_This.SetLastChatPos();
				}

				// The chattListType argument is not used in One mode.
				UpdateUI_ChatList_One();
				break;
			}
			
			case eChatWndMode.Multi:
			{
				m_This.m_Chatting_Clipping.SetActive( false );
				m_This.m_Chatting_Clipping_Alarm.SetActive( true );
				m_This.m_Chatting_Clipping_Normal.SetActive( true );

				// 셋업에 의한 버튼 
				m_This.m_goBtn_AlarmToOne.SetActive( true );
				m_This.m_goBtn_NormalToOne.SetActive( true );
				m_This.m_goBtn_OneToMulti.SetActive( false );

				m_This.m_panel_normal.SetActive( true );
				m_This.m_panel_total.SetActive( false );
				Utility.SetTextWithFont( m_This.m_title_Normal, KW.Get("STR_CHATTING00") );
				Utility.SetTextWithFont( m_This.m_title_Alarm, KW.Get("STR_CHATTING01") );

				if( bShowLastChat )
				{
					m_This.SetLastChatPos();
				}


				// CNT, or any other value, refreshes both panels.
				if( chattListType == eChatListType.Alarm )
				{
					UpdateUI_ChatList_Alarm();
				}
				else if( chattListType == eChatListType.Normal )
				{
					UpdateUI_ChatList_Normal();
				}
				else
				{
					UpdateUI_ChatList_Alarm();
					UpdateUI_ChatList_Normal();
				}
				

				break;
			}
		}
	}

	public static void UpdateUI_ChatList_One()
	{		
		List< CChatting >	chatList = null;
		// The alarm list type wins over the tab; a tab value other than Normal or Guild leaves
		// chatList null and nothing is redrawn.
		if( m_This.m_eChatListType == eChatListType.Alarm )
		{
			chatList = Chatting.m_AlramChatList;
		}
		else 
		{
			switch( m_This.m_eChatTab )
			{
				case eChatTab.Normal:		chatList = Chatting.m_ChatList;			break;
				case eChatTab.Guild:		chatList = Chatting.m_GuildChatList;	break;
			}
		}

		if( chatList == null )
			return;

		// Copies of the panel's position and clip range, edited below and written back at the end.
		Vector3 	pos	= m_This.m_Chatting_Clipping.transform.localPosition;
		Vector4		cr	= m_This.m_Chatting_Clipping.GetComponent<UIPanel>().clipRange;

		int nStart	= 0;

		// Fourteen lines fit. nStart is the number of cells scrolled, and m_nStartLineIdx advances
		// by at most one line per call until it reaches count minus 14.
		if( chatList.Count > 14 )
		{
			//99개가 넘어가면 한줄씩 밀어낸다.

			if( chatList.Count == 100 )
			{
				//최초로 100번째 메세지 숫자를 채운 순간과 같다면 
				if( m_This.m_CpUIList.m_nStartLineIdx == chatList.Count - 14 )
				{
					nStart	= m_This.m_CpUIList.m_nStartLineIdx;
				}
				else
				{
					nStart	= m_This.m_CpUIList.m_nStartLineIdx - 2;
				}
			}
			else
			{
				if( m_This.m_CpUIList.m_nStartLineIdx < chatList.Count - 14 - 2 )
				{
					m_This.m_CpUIList.m_nStartLineIdx =  m_This.m_CpUIList.m_nStartLineIdx + 1;
					nStart	= m_This.m_CpUIList.m_nStartLineIdx - 2;
				}
				else
				{
					m_This.m_CpUIList.m_nStartLineIdx = chatList.Count - 14;
					nStart	= m_This.m_CpUIList.m_nStartLineIdx;
				}
			}

			// Panel position and clip range move by the same amount in opposite directions, so the
			// visible window stays put while the content shifts up nStart cells.
			pos.y	= m_This.m_CpUIList.cellHeight * nStart;
			cr.y    = m_This.m_CpUIList.cellHeight * nStart * -1 + m_This.m_fYChatCliping;
		}
		else	
		{
			// The list fits without scrolling, so the baselines captured in Show are restored.
			pos.y	= m_This.m_fYChat;
			cr.y    = m_This.m_fYChatCliping;
		}

		m_This.m_CpUIList.m_nItemCnt = chatList.Count;

		// The rows are redrawn and repositioned first, then any running spring is stopped so it
		// cannot pull the panel away from the position and clip range written next.
		m_This.m_CpUIList.UpdateListAll();
		m_This.m_CpUIList.Reposition();
		m_This.m_Chatting_Clipping.GetComponent<UIDraggablePanel>().DisableSpring();
		m_This.m_Chatting_Clipping.transform.localPosition = pos;
		m_This.m_Chatting_Clipping.GetComponent<UIPanel>().clipRange = cr;
	}

	public static void UpdateUI_ChatList_Alarm()
	{
		List< CChatting >	chatList = Chatting.m_AlramChatList;

		Vector3 	pos	= m_This.m_Chatting_Clipping_Alarm.transform.localPosition;
		Vector4		cr	= m_This.m_Chatting_Clipping_Alarm.GetComponent<UIPanel>().clipRange;	

		int nStart	= 0;

		if( chatList.Count > 4 )
		{
			//99개가 넘어가면 한줄씩 밀어낸다.

			if( chatList.Count == 100 )
			{
				// At 100 alarms the stored index is not advanced; the view is drawn one line below
				// it, or clamped to 96.
				if( m_This.m_CpUIList_Alarm.m_nStartLineIdx < chatList.Count - 4 - 1 )
				{
					nStart	= m_This.m_CpUIList_Alarm.m_nStartLineIdx + 1;
				}
				else
				{
					m_This.m_CpUIList_Alarm.m_nStartLineIdx = chatList.Count - 4;
					nStart	= m_This.m_CpUIList_Alarm.m_nStartLineIdx;
				}
			}
			else
			{
				if( m_This.m_CpUIList_Alarm.m_nStartLineIdx < chatList.Count - 4 - 1 )
				{
					m_This.m_CpUIList_Alarm.m_nStartLineIdx++;
					nStart	= m_This.m_CpUIList_Alarm.m_nStartLineIdx + 1;
				}
				else
				{
					m_This.m_CpUIList_Alarm.m_nStartLineIdx = chatList.Count - 4;
					nStart	= m_This.m_CpUIList_Alarm.m_nStartLineIdx;
				}
			}


			// Scrolled offsets are added to the baselines from Show, with the panel and clip range
			// moving in opposite directions.
			pos.y	= m_This.m_CpUIList_Alarm.cellHeight * nStart + m_This.m_fY_Alarm;
			cr.y    = m_This.m_CpUIList_Alarm.cellHeight * nStart * -1 + m_This.m_fY_AlarmClipRange;
		}
		else	
		{
			pos.y	= m_This.m_fY_Alarm;					// offset
			cr.y    = m_This.m_fY_AlarmClipRange;			// offset
		}

		m_This.m_CpUIList_Alarm.m_nItemCnt = chatList.Count;

		m_This.m_CpUIList_Alarm.UpdateListAll();
		m_This.m_CpUIList_Alarm.Reposition();
		m_This.m_Chatting_Clipping_Alarm.GetComponent<UIDraggablePanel>().DisableSpring();
		m_This.m_Chatting_Clipping_Alarm.transform.localPosition = pos;
		m_This.m_Chatting_Clipping_Alarm.GetComponent<UIPanel>().clipRange = cr;
	}

	public static void UpdateUI_ChatList_Normal()
	{		
		List< CChatting >	chatList = null;
		// The guild tab reads the guild list even in Multi mode.
		switch( m_This.m_eChatTab )
		{
			case eChatTab.Normal:		chatList = Chatting.m_ChatList;			break;
			case eChatTab.Guild:		chatList = Chatting.m_GuildChatList;	break;
		}

		if( chatList == null )
			return;

		Vector3 	pos	= m_This.m_Chatting_Clipping_Normal.transform.localPosition;
		Vector4		cr	= m_This.m_Chatting_Clipping_Normal.GetComponent<UIPanel>().clipRange;	

		int nShowLineCnt = 8;
		int nStart	= 0;

		if( chatList.Count > nShowLineCnt )
		{
			//99개가 넘어가면 한줄씩 밀어낸다.

			if( chatList.Count == 100 )
			{
				if( m_This.m_CpUIList_Normal.m_nStartLineIdx < chatList.Count - nShowLineCnt - 1 )
				{
					nStart	= m_This.m_CpUIList_Normal.m_nStartLineIdx + 1;
				}
				else
				{
					m_This.m_CpUIList_Normal.m_nStartLineIdx = chatList.Count - nShowLineCnt;
					nStart	= m_This.m_CpUIList_Normal.m_nStartLineIdx;
				}
			}
			else
			{
				if( m_This.m_CpUIList_Normal.m_nStartLineIdx < chatList.Count - nShowLineCnt - 1 )
				{
					m_This.m_CpUIList_Normal.m_nStartLineIdx++;
					nStart	= m_This.m_CpUIList_Normal.m_nStartLineIdx + 1;
				}
				else
				{
					m_This.m_CpUIList_Normal.m_nStartLineIdx = chatList.Count - nShowLineCnt;
					nStart	= m_This.m_CpUIList_Normal.m_nStartLineIdx;
				}
			}


			pos.y	= m_This.m_CpUIList_Normal.cellHeight * nStart + m_This.m_fY_Normal;
			cr.y    = m_This.m_CpUIList_Normal.cellHeight * nStart * -1 + m_This.m_fY_NormalClipRange;
		}
		else	
		{
			pos.y	= m_This.m_fY_Normal;					// offset
			cr.y    = m_This.m_fY_NormalClipRange;			// offset
		}

		m_This.m_CpUIList_Normal.m_nItemCnt = chatList.Count;

		m_This.m_CpUIList_Normal.UpdateListAll();
		m_This.m_CpUIList_Normal.Reposition();
		m_This.m_Chatting_Clipping_Normal.GetComponent<UIDraggablePanel>().DisableSpring();
		m_This.m_Chatting_Clipping_Normal.transform.localPosition = pos;
		m_This.m_Chatting_Clipping_Normal.GetComponent<UIPanel>().clipRange = cr;
	}
	// 갱신
	//////////////////////////////////////////////////////////////////////


	public static void Reposition()
	{
		// Also serves as the spring's completion callback in ProcAddMsg;
		// RestrictWithinBounds(false) pulls the panel back inside its content bounds without an
		// instant jump.
		if( m_This == null )
			return;

		m_This.m_CpUIList.UpdateListAll();
		m_This.m_CpUIList.Reposition();
		m_This.m_DraggablePanel.RestrictWithinBounds(false);
	}

	/// <summary>
	/// The target y is cellHeight times (message count minus 14), so with 20 messages the panel
	/// springs to 6 cells, and fewer than 14 messages give a negative target. It reads m_ChatList
	/// whatever the tab, and needs m_This to be set.
	/// </summary>
	public static void ProcAddMsg()
	{
		// 마지막 줄이 나오도록 Posision 셋팅
		float nPos = m_This.m_CpUIList.cellHeight * Chatting.m_ChatList.Count - m_This.m_CpUIList.cellHeight * 14;

		// 와리가리 기능 적용.
		SpringPanel.Begin( m_This.m_DraggablePanel.gameObject, 
							new Vector3( 0.0f,
										 nPos,
										 -20 ), 8.0f).onFinished = Reposition;
	}

	/// <summary>
	/// Callback for the merged list: nListIdx selects a slot component, and nDataIdx an entry in
	/// the list chosen as in UpdateUI_ChatList_One. A data index outside the list hides the slot,
	/// so rows past the end show nothing.
	/// </summary>
	public void UpdateUI_Slot( int nListIdx, int nDataIdx )
	{		
		if( nListIdx < 0 || nListIdx >= m_aChatList.Length )
			return;

		List< CChatting >	chatList = null;
		if( m_This.m_eChatListType == eChatListType.Alarm )
		{
			chatList = Chatting.m_AlramChatList;
		}
		else 
		{
			switch( m_This.m_eChatTab )
			{
				case eChatTab.Normal:		chatList = Chatting.m_ChatList;			break;
				case eChatTab.Guild:		chatList = Chatting.m_GuildChatList;	break;
			}
		}

		if( chatList == null )
			return;

		if( nDataIdx < 0 || nDataIdx >= chatList.Count )
		{
			m_aChatList[nListIdx].gameObject.SetActive( false );
			return;
		}

		m_aChatList[nListIdx].gameObject.SetActive( true );
		m_aChatList[nListIdx].UpdateUI( chatList[nDataIdx], m_vLeftLabelPos, m_vDestLabelPos );
	}

	/// <summary>
	/// Alarm panel callback, always reading the alarm list.
	/// </summary>
	public void UpdateUI_Slot_Alarm( int nListIdx, int nDataIdx )
	{		
		if( nListIdx < 0 || nListIdx >= m_aChatList_Alarm.Length )
			return;

		if( nDataIdx < 0 || nDataIdx >= Chatting.m_AlramChatList.Count )
		{
			m_aChatList_Alarm[nListIdx].gameObject.SetActive( false );
			return;
		}

		m_aChatList_Alarm[nListIdx].gameObject.SetActive( true );
		m_aChatList_Alarm[nListIdx].UpdateUI( Chatting.m_AlramChatList[nDataIdx], m_vLeftLabelPos, m_vDestLabelPos );
	}

	/// <summary>
	/// Normal panel callback; the tab picks the normal or guild list.
	/// </summary>
	public void UpdateUI_Slot_Normal( int nListIdx, int nDataIdx )
	{		
		if( nListIdx < 0 || nListIdx >= m_aChatList_Normal.Length )
			return;

		List< CChatting >	chatList = null;
		switch( m_This.m_eChatTab )
		{
			case eChatTab.Normal:		chatList = Chatting.m_ChatList;			break;
			case eChatTab.Guild:		chatList = Chatting.m_GuildChatList;	break;
		}

		if( chatList == null )
			return;

		if( nDataIdx < 0 || nDataIdx >= chatList.Count )
		{
			m_aChatList_Normal[nListIdx].gameObject.SetActive( false );
			return;
		}

		m_aChatList_Normal[nListIdx].gameObject.SetActive( true );
		m_aChatList_Normal[nListIdx].UpdateUI( chatList[nDataIdx], m_vLeftLabelPos, m_vDestLabelPos );
	}

	/////////////////////////////////////////////////
	//유틸리티
	/////////////////////////////////////////////////
	//
	public static bool IsShow()
	{
		// The singleton reference is the only visibility flag; it is cleared as soon as
		// Show(false) starts the destroy.
		return ( m_This != null ) ? true : false; 
	}

	public static int GetDataIndex( int nListIndex )
	{	
		// Maps a slot of the merged list to its data index; requires the window to be shown.
		return m_This.m_CpUIList.GetDataIdx( nListIndex );
	}
	//
	/////////////////////////////////////////////////

	string m_strTemp = string.Empty;

	/// <summary>
	/// Four markers in eSplit order.
	/// </summary>
	string[] strSplit	= { "[@t]", "[@g]", "[@m]", "[@i]"};

	/// <summary>
	/// NGUI color tags in eColor order; DivideChatType uses the first three.
	/// </summary>
	string[] strColor	= { "[ffffff]", "[ff0000]", "[ffff00]", "[1CBCFF]", "[ffff00]", "[0000ff]", "[00ff00]"};

	/// <summary>
	/// Builds a colored line into the slot's label: type 0 prefixes the sender id, type 1 a fixed
	/// notice prefix, and type 2 shows the message alone. Type 3 and any other value leave the text
	/// empty, so the label is cleared. aStr must hold at least three parts.
	/// </summary>
	private void DivideChatType(int nType, CpUI_ChatList cList, CChatting cTempChat, string[] aStr)
	{
		string strTemp = string.Empty;

		switch(nType)
		{
			case 0 : strTemp = strColor[0] + cTempChat.m_strID + " : " + aStr[2];						break;
			case 1 : strTemp = strColor[1] + "공지사항 : " + aStr[2];	 								break;
			case 2 : strTemp = strColor[2] + aStr[2];													break;
			case 3 :
			break;
		}
		Utility.SetTextWithFont(cList.m_ulChatMsg, strTemp);
	}

	void OnSubmit()
	{
		// Missing or empty input sends nothing and leaves the flag unchanged.
		if( m_InputMsg == null )			return;
		if( m_InputMsg.text == string.Empty )	return;

		// The guild tab sends as a guild message; otherwise the default overload of
		// SendChattingMsg is used.
		if( m_eChatTab == eChatTab.Guild )
		{
			Chatting.SendChattingMsg( m_InputMsg.text, eChatting.Guild );
		}
		else
		{
			Chatting.SendChattingMsg( m_InputMsg.text );
		}

		m_InputMsg.text = string.Empty;
		m_bUpdateMsg	= false;
	}

	// 유저 메뉴 출력
	public static void UpdateUI_PopUp( int nValue, eChatListType chatType = eChatListType.CNT )
	{
		// In the battle UI, a normal line only dims the info label's color and the menu still
		// opens, while an alarm line shows a message box and stops.
		if(UIMgr.CurUIState == eUI.Battle )
		{
			if( chatType == eChatListType.Normal )
			{
				m_This.m_ulInfo.color = new Color( 1.0f, 1.0f, 1.0f, 100.0f / 255.0f );
			}
			else if( chatType == eChatListType.Alarm )
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CHATTING03"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				return;
			}
			
		}

		// nValue is a slot index: it is mapped to a data index and also used to read the slot's
		// position.
		m_This.m_UserMenu.SetActive( false );
		m_This.m_buttonRemove.SetActive( false );
		switch( chatType )
		{
			case eChatListType.Normal :
			{
				// Multi mode reads the normal panel's mapping, One mode the merged list's.
				int DataIdx = -1;
				if( m_This.m_eChatWndMode == eChatWndMode.Multi )
				{
					DataIdx = m_This.m_CpUIList_Normal.GetDataIdx( nValue );
				}
				else
				{
					DataIdx = m_This.m_CpUIList.GetDataIdx( nValue );
				}

				// Normal
				if( m_This.m_eChatTab == eChatTab.Normal )						Utility.SetTextWithFont( m_This.m_UserMenu_Id, Chatting.m_ChatList[ DataIdx ].m_strID );
				else if( m_This.m_eChatTab == eChatTab.Guild )	Utility.SetTextWithFont( m_This.m_UserMenu_Id, Chatting.m_GuildChatList[ DataIdx ].m_strID );


				// The menu's y is the sum of panel, slot and list offsets plus 70 in One mode or
				// minus 110 in Multi; below -170 it is raised by 220, so -200 becomes 20.
				float nPos = 0;
				if( m_This.m_eChatWndMode == eChatWndMode.One )
				{
					nPos = m_This.m_Chatting_Clipping.transform.localPosition.y + m_This.m_aChatList[nValue].transform.localPosition.y + m_This.m_CpUIList.transform.localPosition.y + 70;
				}
				else if( m_This.m_eChatWndMode == eChatWndMode.Multi )
				{
					nPos = m_This.m_Chatting_Clipping_Normal.transform.localPosition.y + m_This.m_aChatList_Normal[nValue].transform.localPosition.y + m_This.m_CpUIList_Normal.transform.localPosition.y - 110;
				}
				
				if( nPos < -170 )
				{
					nPos += 220;
				}
				m_This.m_UserMenu.transform.localPosition = new Vector3( -460, nPos, -30 );

				// The remove button is shown with the menu; RemoveMenu hides both.
				m_This.m_UserMenu.SetActive( true );
				m_This.m_buttonRemove.SetActive( true );
				break;
			}
			
			case eChatListType.Alarm :
			{
				// In One mode the merged list's mapping replaces the alarm panel's.
				int nDataIdx = m_This.m_CpUIList_Alarm.GetDataIdx( nValue );

				if( m_This.m_eChatWndMode == eChatWndMode.One )
				{
					nDataIdx = m_This.m_CpUIList.GetDataIdx( nValue );
				}
				
				// Unit entries open a unit profile built from table data at level 1, with all
				// seven skills at level 1.
				if( Chatting.m_AlramChatList[ nDataIdx ].m_eType == eChatting.Unit )
				{
					CUnitInfo cUnitInfo 	   = new CUnitInfo();
					
					cUnitInfo.Init();
					cUnitInfo.tbl =  UnitTbl.GetData( Chatting.m_AlramChatList[ nDataIdx ].m_wIndex );

					UnitProfile.m_UnitInfo 													= cUnitInfo;
					
					// 스킬 테이블 생성
					for( int i=0; i<7; i++ )
					{
						// Skill tables come from the unit table's skill codes; cUnitInfo and
						// UnitProfile.m_UnitInfo are the same object here.
						UnitProfile.m_UnitInfo.aSkill[i].tbl 							= SkillTbl.GetData( UnitProfile.m_UnitInfo.tbl.aSkill[i] );
						cUnitInfo.data.aSkillLevel[i] 									= 1;
					}

					UnitProfile.m_UnitInfo.data.byLevel = 1;
					UIMgr.Show( eUI.UnitProfile, 1, true );
				}
				else if( Chatting.m_AlramChatList[ nDataIdx ].m_eType == eChatting.Item )
				{
					// Item entries load the item's table data; cards open a book-state tooltip,
					// other items open the item option view, and both set the tray title.
					CItem	item 		= new CItem();
					item.m_Tbl 			= ItemTbl.GetData( Chatting.m_AlramChatList[ nDataIdx ].m_wIndex );
					
					// 카드인 경우
					if( item.m_Tbl.itemType == eItemType.Card)
					{
						TooltipItem.Show( new CCard(){ m_Tbl = ItemTbl.GetData(item.m_Tbl.code)}, TooltipItem.eUIState.Book, eTTSide.Right );
					    Utility.SetTextWithFont(CpUI_TrayUserInfo.m_This.m_ulUIName, KW.Get("STR_BOOK01") );
					}
					else
					{
						CItemMakeData makeData	= ItemMakeDataTbl.GetDataByResultItem( item.m_Tbl.code );
						
						CpResetItemOption.Show( true, eUIType.Chatting, false, item );
					    Utility.SetTextWithFont(CpUI_TrayUserInfo.m_This.m_ulUIName, KW.Get("STR_BOOK01") );
					}
				}
								
				break;
			}
		}
	}

	/// <summary>
	/// Closes the user menu opened by UpdateUI_PopUp.
	/// </summary>
	public void RemoveMenu()
	{
		m_This.m_UserMenu.SetActive( false );
		m_This.m_buttonRemove.SetActive( false );
	}
}
