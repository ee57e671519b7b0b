/*
 * Static hub for the friend screen. Send methods check the panel and input state, read names from
 * the User lists or m_FindExplorer, and send request packets with Net.Send over LINE.GAME. The
 * matching Recv handlers apply server answers to User.FriendList, FriendInviteList,
 * FriendAcceptList and m_FindExplorer, then redraw the panel if it is open. Row indices from the
 * UI are mapped to list indices through m_CpUIList.GetDataIdx. Several actions run in two calls:
 * the first opens a MsgBox, and a second call made while that box is showing does the send.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public class Friend
{
	/// <summary>
	/// Assigned by Show, and IsShow reports whether it is non-null. Most Send methods return early
	/// while it is null.
	/// </summary>
	public static CpUI_Friend m_CpUI_Friend = null;

	/// <summary>
	/// UI row remembered when the note box opens, so the later send call can find the recipient.
	/// </summary>
	public static int m_nCurrentFriendIndex = -1;

	/// <summary>
	/// Mirrors whether FriendAcceptList is non-empty. It is kept current by UpdateFriendAlarm after
	/// every change to that list.
	/// </summary>
	public static bool m_bAlarm = false;
	
	/// <summary>
	/// Recipient remembered by the first ChatNoteShow call. The send call uses it instead of its
	/// own argument.
	/// </summary>
	public static string m_chatUserId = string.Empty;
	
	/// <summary>
	/// Search results shown in the FriendFind state. RecvFindFriendRes fills it with one entry, and
	/// ExplorerSort fills it with the sorted explorer list.
	/// </summary>
	public static List<CFriend> m_FindExplorer = new List<CFriend>();

	/// <summary>
	/// Any level from 200 up to the byte maximum displays as "Max", so 199 gives "199" and 200
	/// gives "Max".
	/// </summary>
	public static string GetFriendLevel(byte level)
	{
		if(level >= 200)
		{
			const string S_MAX = "Max";
			return S_MAX;
		}
		else
			return level.ToString();
	}

	public static void Init()
	{
	}

	public static bool IsShow()
	{
		return m_CpUI_Friend != null ? true : false;
	}

	public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		m_CpUI_Friend = CpUI_Friend.Show(bShow, nState, bDestroyImmediately);
	}

	/// <summary>
	/// The first call, made while no MsgBox is open, stores the row and opens an input box with
	/// FR_OpenNote as its command. A call made while a box is showing validates the typed text and
	/// sends the note.
	/// </summary>
	public static void FriendNoteShow(bool bShow, int nFriendIndex = -1)
	{
		if( !MsgBox.bShow )
		{
			m_nCurrentFriendIndex = nFriendIndex;
			MsgBox.Open(eMsgBoxType.Input, KW.Get("HT_MESSAGE_8_1"), KW.Get("STR_SENDNOTE"), eCmd.FR_OpenNote, eCmd.CloseMsgBox);
			MsgBox.Input.maxChars = 30;
		}
		else
		{
			// Empty text is ignored silently and the box stays open.
			if( MsgBox.Input.label.text.Length <= 0 )
				return;

			// m_aItem.Length bounds the row. GetDataIdx then maps the row to a FriendList index,
			// where -1 means the row has no data.
			if( m_nCurrentFriendIndex < 0 || m_nCurrentFriendIndex >= m_CpUI_Friend.m_aItem.Length )
				return;

			int nIndex = m_CpUI_Friend.m_CpUIList.GetDataIdx(m_nCurrentFriendIndex);
			if(nIndex == -1)
				return;
			
			// Backs up maxChars: text of 31 or more characters, for example from a paste, shows
			// STR_MESSAGE_10 and nothing is sent.
			if( MsgBox.Input.label.text.Length >= 31 )
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_10"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				return;
			}
			
			INSERT_NOTE_REQ_C_TO_S pData = new INSERT_NOTE_REQ_C_TO_S(true);
			pData.szFriendName = User.FriendList[nIndex].data.szFriendName;
			pData.szMsg = MsgBox.Input.label.text;
			pData.byType = 0;
			Net.Send(LINE.GAME, MSGT.NOTE, 1, pData);
		}
	}
	
	/// <summary>
	/// Same two-call flow as FriendNoteShow, but keyed by a user name instead of a list row.
	/// </summary>
	public static void ChatNoteShow(bool bShow, string userName = "Default")
	{
		if( !MsgBox.bShow )
		{
			m_chatUserId = userName;
			MsgBox.Open(eMsgBoxType.Input, KW.Get("HT_MESSAGE_8_1"), KW.Get("STR_SENDNOTE"), eCmd.CT_OpenNote, eCmd.CloseMsgBox);
			MsgBox.Input.maxChars = 30;
		}
		else
		{
			if( MsgBox.Input.label.text.Length <= 0 )
				return;
			
			if( userName.Length == 0 )
				return;

			if( MsgBox.Input.label.text.Length >= 31 )
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_10"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				return;
			}
			
			INSERT_NOTE_REQ_C_TO_S pData = new INSERT_NOTE_REQ_C_TO_S(true);
			pData.szFriendName = m_chatUserId;
			pData.szMsg = MsgBox.Input.label.text;
			pData.byType = 0;
			Net.Send(LINE.GAME, MSGT.NOTE, 1, pData);
		}
	}

	/// <summary>
	/// Rejects empty text, names of 14 or more characters (13 passes) and the player's own name,
	/// each with its own message, before sending FRIEND request 2.
	/// </summary>
	public static void SendFindFriendReq()
	{
		if ( m_CpUI_Friend == null )
			return;
		
		if (m_CpUI_Friend.m_InputFindFriend.text == string.Empty)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_13"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}
		if( m_CpUI_Friend.m_InputFindFriend.text.Length >= 14 )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_14"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;		
		}
		
		string sz = User.data.chName;
		if( sz == m_CpUI_Friend.m_InputFindFriend.text )
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_FRIEND_31_7"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}
		
		// Cleared before each name search. RecvFindExplorerRes sets it back to true.
		CpUI_Friend.m_bProventRefresh = false;
		
		FIND_FRIEND_REQ_C_TO_S pTempData = new FIND_FRIEND_REQ_C_TO_S(true);
		pTempData.szFriendName = m_CpUI_Friend.m_InputFindFriend.text;
		
		Net.Send(LINE.GAME, MSGT.FRIEND, 2, pTempData);
	}
	
	public static void RecvFindFriendRes(ref FIND_FRIEND_RES_S_TO_C recv)
	{
		switch( (NET_RESULT)recv.nResult )
		{
		case NET_RESULT.RES_SUCCESS:
			{
				// A successful name search replaces all earlier results with this single entry.
				m_FindExplorer.Clear();

				CFriend fr = new CFriend();
				
				fr.Init();
				
				fr.data.szFriendName = recv.data.szFriendName;
				fr.data.byLevel = recv.data.byLevel;
				fr.data.tLastLogin = recv.data.tLastLogin;
				
				fr.data = new FRIEND_DATA (recv.data);
				
				// The leader unit is rebuilt from the packet's leaderUnitData so the row can show
				// it.
				fr.LeaderUnit.UpdateData( new UNIT_DATA(recv.data.leaderUnitData), false );
				
				fr.type = eFriendType.FindResult;
				
				m_FindExplorer.Add(fr);

				if( m_CpUI_Friend != null )
				{
					m_CpUI_Friend.UpdateUI(3, true);
				}
			}
			break;
		case NET_RESULT.RES_FAILED:
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_14"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			}
			break;
		case NET_RESULT.RES_INVALID_KINGDOM:
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_FRIEND_31_5"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			}
			break;
		default:
			{
				// Any other result code opens a developer box rather than a player message.
				MsgBox.Open(eMsgBoxType.Dev, " (RecvFindFriendRes)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			}
			break;
		}
	}

	public static void SendFindExplorerReq()
	{
		// The Connecting indicator is shown before the request; this handler does not hide it.
		Connecting.Show(true, 10, false);

		FIND_EXPLORER_REQ_C_TO_S pTempData = new FIND_EXPLORER_REQ_C_TO_S(true);

		Net.Send(LINE.GAME, MSGT.FRIEND, 19, pTempData);
	}

	/// <summary>
	/// Non-success results are dropped with no message. On success, each of the 10 packet slots
	/// becomes a candidate. A slot is skipped if the name is already a friend or pending, or if its
	/// leader unit fails UpdateData. ExplorerSort then rebuilds m_FindExplorer from the rest.
	/// </summary>
	public static void RecvFindExplorerRes(ref FIND_EXPLORER_RES_S_TO_C recv)
	{
		if( (NET_RESULT)recv.nResult != NET_RESULT.RES_SUCCESS )
			return;

		List<CFriend> ExplorerList = new List<CFriend>();
		
		// Reads exactly 10 slots, so aExplorerData must hold at least that many.
		for( uint i=0; i<10; ++i )
		{
			CFriend fr = new CFriend();
			fr.type = eFriendType.FindResult;
			fr.data.Init();

			if(OverlapCheck_Friend(recv.aExplorerData[i].szUserName))
				continue;

			fr.data.szFriendName = recv.aExplorerData[i].szUserName;
			fr.data.byLevel = recv.aExplorerData[i].byLevel;
			fr.data.tLastLogin = recv.aExplorerData[i].tLastLogin;
			fr.data.leaderUnitData.wIdx = recv.aExplorerData[i].LeaderUnitData.wIdx;
			fr.data.leaderUnitData.byLevel = recv.aExplorerData[i].LeaderUnitData.byLevel;
			fr.data.leaderUnitData.byUpgrade = recv.aExplorerData[i].LeaderUnitData.byUpgrade;
			fr.data.leaderUnitData.Equip = recv.aExplorerData[i].LeaderUnitData.Equip;

			// The leader data is copied into a fresh UNIT_DATA before UpdateData; a false result
			// excludes the candidate.
			UNIT_DATA data = new UNIT_DATA(true);
			data.Copy( fr.data.leaderUnitData );
			
			if(fr.LeaderUnit.UpdateData( data, false ) == false)
				continue;

			ExplorerList.Add(fr);
		}

		ExplorerSort(ExplorerList);

		// 리스트를 갱신
		if( m_CpUI_Friend != null )
		{
			m_CpUI_Friend.UpdateUI(3, true);
		}

		CpUI_Friend.m_bProventRefresh = true;
	}

	/// <summary>
	/// Works only in the FriendFind state, where rows map into m_FindExplorer; the name is then
	/// passed to the string overload.
	/// </summary>
	public static void SendInviteFriendReq(int nIdx)
	{
		if( CpUI_Friend.m_UIState != CpUI_Friend.eUIState.FriendFind )
			return;
		
		int nIndex = m_CpUI_Friend.m_CpUIList.GetDataIdx(nIdx);
		SendInviteFriendReq( m_FindExplorer[nIndex].data.szFriendName );
	}

	/// <summary>
	/// Refuses a name already in the invite list (request sent) or the accept list (request
	/// received), or when the friend list is full. The success box opens before the request is
	/// sent, not when the reply arrives.
	/// </summary>
	public static void SendInviteFriendReq(string strName)
	{
		if( strName == null )
			return;

		for(int i=0; i<User.FriendInviteList.Count; ++i)
		{
			if( User.FriendInviteList[i].data.szFriendName == strName )
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_FRIEND_31_9"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				return;
			}
		}

		// 이미 요청을 받았을 경우
		for(int i=0; i<User.FriendAcceptList.Count; ++i)
		{
			if( User.FriendAcceptList[i].data.szFriendName == strName )
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_FRIEND_00"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				return;
			}
		}

		// The count is refreshed from FriendList before the check, so 20 friends with a maximum of
		// 20 is refused.
		User.data.byFriendCnt = (byte)User.FriendList.Count;
		if(User.data.byFriendCnt >= User.data.byFriendMax)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_5"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}

		MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CHATTING02"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
		
		INVITE_FRIEND_REQ_C_TO_S pTempData = new INVITE_FRIEND_REQ_C_TO_S(true);
		pTempData.szFriendName = strName;
		
		Net.Send(LINE.GAME, MSGT.FRIEND, 4, pTempData);
	}

	/// <summary>
	/// Result 0 builds a CFriend from the packet, drops that name from the search results, and
	/// files it by byFlag. NORMAL is appended to FriendList unless already there. REQUEST_WAIT and
	/// ACCEPT_WAIT go to the front of the invite or accept list. Result 8 shows STR_MESSAGE_2, and
	/// other codes are ignored.
	/// </summary>
	public static void RecvInviteFriendRes(ref INVITE_FRIEND_RES_S_TO_C recv)
	{
		switch ( recv.nResult )
		{
		case 0: 
			{
				CFriend fr = new CFriend();
				fr.data = new FRIEND_DATA (recv.data);
				fr.LeaderUnit.UpdateData( new UNIT_DATA(recv.data.leaderUnitData), false );
				fr.type = eFriendType.Friend;

				for(int i=0; i<m_FindExplorer.Count; ++i)
				{
					if(m_FindExplorer[i].data.szFriendName == fr.data.szFriendName)
						m_FindExplorer.Remove(m_FindExplorer[i]);
				}

				switch( (FRIEND_DATA.FRIEND_FLAG)fr.data.byFlag)
				{
				case FRIEND_DATA.FRIEND_FLAG.NORMAL:
					{
						bool isMyFriend = false;
						for(int i = 0; i < User.FriendList.Count; i++)
						{
							if(User.FriendList[i].data.szFriendName == fr.data.szFriendName)
							{
								isMyFriend = true;
							}
						}

						if(isMyFriend == false)
							User.FriendList.Add( fr );
					}
					break;
				case FRIEND_DATA.FRIEND_FLAG.REQUEST_WAIT:
					{
						User.FriendInviteList.Insert(0, fr);
					}
					break;
				case FRIEND_DATA.FRIEND_FLAG.ACCEPT_WAIT:
					{
						User.FriendAcceptList.Insert(0,fr);
						// A new incoming request turns the alarm on and shows a centre notice.
						UpdateFriendAlarm();

						// 친구 요청이 왔을 경우.
						string sz = KW.Get("STR_FRIEND_31_8");
						CenterBox.Open(-1, sz, string.Empty, string.Empty);
					}
					break;
				}

				if ( CpUI_Friend.IsShow() )
				{
					UIMgr.Show(eUI.Friend, 2);
				}
			}
			break;
		case 8: 
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_2"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			}
			break;
		}
	}

	/// <summary>
	/// Needs the panel, a valid row and room in the friend list. It sends FRIEND request 6 for the
	/// accept-list name. The panel redraws at once, but the lists change only in
	/// RecvAcceptFriendRes.
	/// </summary>
	public static void SendAcceptFriendReq(int nIdx)
	{
		if ( m_CpUI_Friend == null )
			return;
		if (nIdx < 0 || nIdx >= m_CpUI_Friend.m_aItem.Length)
			return;

		User.data.byFriendCnt = (byte)User.FriendList.Count;
		if(User.data.byFriendCnt >= User.data.byFriendMax)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_5"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}

		ACCEPT_FRIEND_REQ_C_TO_S pTempData = new ACCEPT_FRIEND_REQ_C_TO_S(true);
		
		int nIndex = m_CpUI_Friend.m_CpUIList.GetDataIdx(nIdx);
		if( User.FriendAcceptList[nIndex] == null )
			return;
		
		pTempData.szFriendName = User.FriendAcceptList[nIndex].data.szFriendName;
		
		Net.Send(LINE.GAME, MSGT.FRIEND, 6, pTempData);

		m_CpUI_Friend.UpdateUI((int)CpUI_Friend.m_UIState, true);
	}
	
	/// <summary>
	/// The name may be an incoming request that was accepted or an outgoing one the other side
	/// accepted, so both lists are searched. In each list, the first match moves into FriendList
	/// unless it is already there, and is then removed.
	/// </summary>
	public static void RecvAcceptFriendRes(ref ACCEPT_FRIEND_RES_S_TO_C recv)
	{
		for(int i=0; i<User.FriendAcceptList.Count; ++i)
		{
			if( User.FriendAcceptList[i].data.szFriendName == recv.szFriendName )
			{
				bool isMyFriend = false;
				for(int j = 0; j < User.FriendList.Count; j++)
				{
					if(User.FriendList[j].data.szFriendName == User.FriendAcceptList[i].data.szFriendName)
					{
						isMyFriend = true;
					}
				}

				if(isMyFriend == false)
					User.FriendList.Add(User.FriendAcceptList[i]);

				User.FriendAcceptList.RemoveAt(i);
				// Only the accept list affects the alarm, so only this branch updates it and
				// redraws state 0.
				UpdateFriendAlarm();

				if( CpUI_Friend.IsShow() )
				{
					UIMgr.Show(eUI.Friend, 0);
				}
				break;
			}
		}
		
		for(int i=0; i<User.FriendInviteList.Count; ++i)
		{
			if( User.FriendInviteList[i].data.szFriendName == recv.szFriendName )
			{
				bool isMyFriend = false;
				for(int j = 0; j < User.FriendList.Count; j++)
				{
					if(User.FriendList[j].data.szFriendName == User.FriendInviteList[i].data.szFriendName)
					{
						isMyFriend = true;
					}
				}
				
				if(isMyFriend == false)
					User.FriendList.Add(User.FriendInviteList[i]);

				User.FriendInviteList.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// The current UI state decides the source: FriendAccept reads the accept list and
	/// FriendRequest the invite list. Both send FRIEND request 8, and other states send nothing.
	/// </summary>
	public static void SendRejectFriendReq(int nIdx)
	{
		if ( m_CpUI_Friend == null )
			return;
		if (nIdx < 0 || nIdx >= m_CpUI_Friend.m_aItem.Length)
			return;
		
		REJECT_FRIEND_REQ_C_TO_S pTempData = new REJECT_FRIEND_REQ_C_TO_S(true);
		
		int nIndex = m_CpUI_Friend.m_CpUIList.GetDataIdx(nIdx);
		
		switch( CpUI_Friend.m_UIState )
		{
		case CpUI_Friend.eUIState.FriendAccept:
			{
				if( User.FriendAcceptList[nIndex] == null )
					return;
				
				pTempData.szFriendName = User.FriendAcceptList[nIndex].data.szFriendName;
				Net.Send(LINE.GAME, MSGT.FRIEND, 8, pTempData);

				CpDebug.Log("SendRejectFriendReq: " + pTempData.szFriendName);
			}
			break;
		case CpUI_Friend.eUIState.FriendRequest:
			{
				if( User.FriendInviteList[nIndex] == null )
					return;
				
				pTempData.szFriendName = User.FriendInviteList[nIndex].data.szFriendName;
				Net.Send(LINE.GAME, MSGT.FRIEND, 8, pTempData);
			}
			break;
		}
	}
	
	/// <summary>
	/// Removes the first matching entry from each list, sets m_bUpdate and redraws the current
	/// state if the panel is shown.
	/// </summary>
	public static void RecvRejectFriendRes(ref REJECT_FRIEND_RES_S_TO_C recv)
	{
		for(int i=0; i<User.FriendAcceptList.Count; ++i)
		{
			if( User.FriendAcceptList[i].data.szFriendName == recv.szFriendName )
			{
				User.FriendAcceptList.RemoveAt(i);
				UpdateFriendAlarm();
				break;
			}
		}
		
		for(int i=0; i<User.FriendInviteList.Count; ++i)
		{
			if( User.FriendInviteList[i].data.szFriendName == recv.szFriendName )
			{
				User.FriendInviteList.RemoveAt(i);
				break;
			}
		}

		CpUI_Friend.m_bUpdate = true;
		if( CpUI_Friend.IsShow() )
		{
			UIMgr.Show(eUI.Friend, (int)CpUI_Friend.m_UIState);
		}
	}

	/// <summary>
	/// The first call, made with no MsgBox showing, opens a TwoButton confirm with FR_DeleteFriend
	/// and stores the row in the first button's aCmdValue[0]. A call made while a box is showing
	/// sends FRIEND request 10. FriendList is changed only in RecvDeleteFriendRes.
	/// </summary>
	public static void SendDeleteFriendReq(int nIdx)
	{
		if ( m_CpUI_Friend == null )
			return;
		if (nIdx < 0 || nIdx >= m_CpUI_Friend.m_aItem.Length)
			return;
		
		DELETE_FRIEND_REQ_C_TO_S pTempData = new DELETE_FRIEND_REQ_C_TO_S(true);
		
		int nIndex = m_CpUI_Friend.m_CpUIList.GetDataIdx(nIdx);	

		if( User.FriendList[nIndex] == null )
		{
			CpDebug.Log("Friend::SendDeleteFriendReq - invalid FriendIndex ");
			return;
		}
		
		if(MsgBox.bShow == false)
		{
			// The friend's name fills the placeholder in the localized STR_FRIEND_31_1 template.
			string sz = string.Format(KW.Get("STR_FRIEND_31_1"), User.FriendList[nIndex].data.szFriendName);
			MsgBox.Open(eMsgBoxType.TwoButton, sz, "default", eCmd.FR_DeleteFriend, eCmd.CloseMsgBox);
			
			if(MsgBox.Btn != null)
			{
				MsgBox.Btn[0].aCmdValue[0] = nIdx;
			}
		}
		else
		{
			pTempData.szFriendName = User.FriendList[nIndex].data.szFriendName;
			Net.Send(LINE.GAME, MSGT.FRIEND, 10, pTempData);

			m_CpUI_Friend.UpdateUI((int)CpUI_Friend.m_UIState, true);

			CpDebug.Log("SendDeleteFriendReq: " + pTempData.szFriendName);
		}
	}
	
	/// <summary>
	/// Removes only the first entry with that name and redraws state 0 when the panel is shown.
	/// </summary>
	public static void RecvDeleteFriendRes(ref DELETE_FRIEND_RES_S_TO_C recv)
	{
		for(int i=0; i<User.FriendList.Count; ++i)
		{
			if( User.FriendList[i].data.szFriendName == recv.szFriendName )
			{
				User.FriendList.RemoveAt(i);
				break;
			}
		}
		
		if( m_CpUI_Friend != null )
		{
			if( CpUI_Friend.IsShow() )
				m_CpUI_Friend.UpdateUI(0, true);
		}
	}

	public static void SendHCoinToFriendReq(int nIdx)
	{
		if ( m_CpUI_Friend == null )
			return;
		if (nIdx < 0 || nIdx >= m_CpUI_Friend.m_aItem.Length)
			return;

		HCOIN_TO_FRIEND_REQ_C_TO_S pTempData = new HCOIN_TO_FRIEND_REQ_C_TO_S(true);
		
		int nIndex = m_CpUI_Friend.m_CpUIList.GetDataIdx(nIdx);

		if( User.FriendList[nIndex] == null )
			return;
		
		pTempData.szFriendName = User.FriendList[nIndex].data.szFriendName;
		Net.Send(LINE.GAME, MSGT.FRIEND, 14, pTempData);

		CpDebug.Log("SendHCoinToFriendReq: " + pTempData.szFriendName);
	}

	/// <summary>
	/// Stores the server's date as the friend's tHCoin, then redraws the current state so the row
	/// reflects it.
	/// </summary>
	public static void RecvHCoinToFriendRes(ref HCOIN_TO_FRIEND_RES_S_TO_C recv)
	{
		for(int i=0; i<User.FriendList.Count; ++i)
		{
			if( User.FriendList[i].data.szFriendName == recv.szFriendName )
			{
				User.FriendList[i].data.tHCoin = recv.date;
				break;
			}
		}

		if( m_CpUI_Friend != null )
		{
			m_CpUI_Friend.UpdateUI((int)CpUI_Friend.m_UIState, true);
		}
	}

	/// <summary>
	/// Stores the date as tExplore; nothing is redrawn here.
	/// </summary>
	public static void RecvExploreWithFriendRes(ref EXPLORE_WITH_FRIEND_RES_S_TO_C recv)
	{
		for(int i=0; i<User.FriendList.Count; ++i)
		{
			if( User.FriendList[i].data.szFriendName == recv.szFriendName )
			{
				User.FriendList[i].data.tExplore = recv.date;
				break;
			}
		}
	}
	
	/// <summary>
	/// In the FriendFind state the row maps into m_FindExplorer; in every other state it maps into
	/// FriendList. Both send USER request 132.
	/// </summary>
	public static void SendVisitUserReq(int nIdx)
	{		
		if ( m_CpUI_Friend == null )
			return;
		if (nIdx < 0 || nIdx >= m_CpUI_Friend.m_aItem.Length)
			return;

		VISIT_USER_REQ_C_TO_S pData = new VISIT_USER_REQ_C_TO_S(true);	
		switch(CpUI_Friend.m_UIState)
		{
		case CpUI_Friend.eUIState.FriendFind:
			{
				int nIndex = m_CpUI_Friend.m_CpUIList.GetDataIdx(nIdx);
				if( m_FindExplorer[nIndex] == null )
					return;
				
				pData.szUserName = m_FindExplorer[nIndex].data.szFriendName;
			}
			break;
		default:
			{
				int nIndex = m_CpUI_Friend.m_CpUIList.GetDataIdx(nIdx);
				if( User.FriendList[nIndex] == null )
					return;
				
				pData.szUserName = User.FriendList[nIndex].data.szFriendName;
			}
			break;
		}
			
		Net.Send(LINE.GAME, MSGT.USER, 132, pData);
	}
	
	/// <summary>
	/// Sends the same USER request 132 for any name, with no panel or list checks.
	/// </summary>
	public static void SendChatUserReq(string userName)
	{
		VISIT_USER_REQ_C_TO_S pData = new VISIT_USER_REQ_C_TO_S(true);	

		pData.szUserName = userName;
		
		Net.Send(LINE.GAME, MSGT.USER, 132, pData);
	}
	
	public static void RecvVisitUserRes(ref VISIT_USER_RES_S_TO_C recv)
	{
		UserProfile.RecvVisitUserRes( ref recv );
	}

	public static void RecvFriendMessageRes(ref INSERT_NOTE_RES_S_TO_C recv)
	{
		CpDebug.Log("RecvFriendMessageRes");
	}

	public static void UpdateFriendAlarm()
	{
		if ( User.FriendAcceptList.Count != 0 )
			m_bAlarm = true;
		else
			m_bAlarm = false;
	}

	/// <summary>
	/// Returns true if the name is in FriendList, FriendAcceptList or FriendInviteList, checked in
	/// that order.
	/// </summary>
	public static bool OverlapCheck_Friend(string szName)
	{
		for(int i=0; i<User.FriendList.Count; ++i)
		{
			if( User.FriendList[i].data.szFriendName == szName )
			{
				return true;
			}
		}
		
		for(int i=0; i<User.FriendAcceptList.Count; ++i)
		{
			if( User.FriendAcceptList[i].data.szFriendName == szName )
			{
				return true;
			}
		}
		
		for(int i=0; i<User.FriendInviteList.Count; ++i)
		{
			if( User.FriendInviteList[i].data.szFriendName == szName )
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Rebuilds m_FindExplorer with the closest levels to the player first, keeping list order
	/// within each distance. Entries with level 0 are dropped. Example: player level 10 and entries
	/// [12, 9, 10, 0]. Distance 0 places 10, distance 1 places 9 and distance 2 places 12. The
	/// level 0 entry keeps the loop running until the distance passes 255. An empty list skips the
	/// loop.
	/// </summary>
	public static void ExplorerSort(List<CFriend> ExplorerList)
	{
		int count = ExplorerList.Count;
		int level = 0;
		int newCount = 0;
		
		m_FindExplorer.Clear();
		
		for( int i=0; i<count; ++i )
		{
			// Stops once every entry is placed, or once every level distance (a level is a byte) was
			// scanned, so level 0 entries, never placed, can't keep it going.
			if( newCount >= ExplorerList.Count || level > byte.MaxValue )	break;

			// The bytes are widened to int before subtracting, so 5 - 10 gives 5, not a wrapped
			// byte.
			if(ExplorerList[i].data.byLevel > 0 && Math.Abs(ExplorerList[i].data.byLevel - User.data.byLevel) == level)
			{
				m_FindExplorer.Add( ExplorerList[i] );
				newCount++;
			}

			// At the last index, restart the scan with the next distance. i becomes -1 and is then
			// incremented to 0, so every pass checks every index.
			if(i == count - 1)
			{
				i = -1;
				level++;
			}
		}
	}
}
