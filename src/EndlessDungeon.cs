/*
 * Static client-side state and network handlers for the endless dungeon screen: opening it,
 * requesting rank lists, rebuilding them from server replies, visiting a ranked user and claiming
 * the daily reward. Both rank replies fill the shared EndlessDungeonRankList. The screen reference
 * stored by Show reads that list when it is refreshed, and SendVisitUserReq indexes it through the
 * screen's list mapping. If a reply arrives while that reference is null, the list is still
 * rebuilt but nothing is redrawn. The battle speed is kept in PlayerPrefs under the key
 * "EndlessSpeed".
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public class EndlessDungeon
{
	#region Public Variable

	public static CpUI_Area_EndlessDungeon m_CpUI_EndlessDungeon;

	public static List<ENDLESS_DUNGEON_RANK_DATA> EndlessDungeonRankList;
	/// <summary>
	/// Holds the friend entries whose ranking is 0 while the friend list is rebuilt. They are
	/// numbered after the ranked entries and appended to the main list.
	/// </summary>
	public static List<ENDLESS_DUNGEON_RANK_DATA> TempEndlessDungeonRankListForZeroRankSort;

	/// <summary>
	/// Scene object animated by ActiveObject. Only CreateEndlessDungeonObject sets it, and only
	/// with a non-null object.
	/// </summary>
	public static CpSceneObject Test;

	#endregion


	#region Public Function

	public static byte m_byCurrPartyIdx = 0;
	/// <summary>
	/// Loaded from PlayerPrefs in Show, or written there when the key does not exist yet.
	/// </summary>
	public static eBattleSpeed m_EndlessSpeed;

	// Show ========================================================================
	public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false) {
		// The handlers below refresh the screen through this reference and skip the redraw when it
		// is null.
		m_CpUI_EndlessDungeon = CpUI_Area_EndlessDungeon.Show(bShow, nState, bDestroyImmediately);

		if(bShow) {
			// The friend tab requests rank type 1 and the total tab requests type 0. Any other
			// state sends no request.
			switch((CpUI_Area_EndlessDungeon.eUIState) nState) {
				case CpUI_Area_EndlessDungeon.eUIState.Rank_Friend: {
					SendEndlessDungeonRankInfoReq((byte)1);
					break;
				}
				case CpUI_Area_EndlessDungeon.eUIState.Rank_Total: {
					SendEndlessDungeonRankInfoReq((byte)0);
					break;
				}
			}

			// A saved speed overrides the field. If none is saved, the field's current value is
			// written, so the key exists on the next Show.
			if(PlayerPrefs.HasKey("EndlessSpeed")) {
				m_EndlessSpeed = (eBattleSpeed) PlayerPrefs.GetInt("EndlessSpeed");
			}
			else {
				PlayerPrefs.SetInt("EndlessSpeed", (int) m_EndlessSpeed);
			}
		}
	}

	// MapObject ==============================================================
	public static void CreateEndlessDungeonObject(CpSceneObject Object) {
		// A null object opens a dev message box and leaves Test as it was.
		if(Object != null) {
			Test = Object;
		}
		else {
			MsgBox.Open(eMsgBoxType.Dev, " (CreateEndlessDungeonObject)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
		}
	}

	public static void ActiveObject(eObjectAniType type) {
		// CreateEndlessDungeonObject must have stored an object first, or this only opens a dev
		// message box.
		if(Test == null) {
			MsgBox.Open(eMsgBoxType.Dev, " (CreateEndlessDungeonObject)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}

		Test.Action(type, false);
	}

	// RankInfo =========================================================================
	public static void SendEndlessDungeonRankInfoReq(byte UIState) {
		ENDLESS_DUNGEON_RANK_INFO_REQ_C_TO_S send = new ENDLESS_DUNGEON_RANK_INFO_REQ_C_TO_S(true);
		// The byte goes out unchanged as the rank type: 0 for total, 1 for friend, as Show uses
		// it.
		send.byRankType = UIState;
		Net.Send(LINE.GAME, MSGT.ENDLESS_DUNGEON, (ushort)MSGT_ENDLESS_DUNGEON._ENDLESS_DUNGEON_RANK_INFO_REQ_C_TO_S, send);
	}

	public static void RecvTotalEndlessDungeonRankInfoRes(ref TOTAL_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C recv) {
		NET_RESULT result = (NET_RESULT) recv.nResult;
		// On a failure result the previous list stays as it was.
		if(result != NET_RESULT.RES_SUCCESS) {
			return;
		}

		if(EndlessDungeonRankList == null) {
			EndlessDungeonRankList = new List<ENDLESS_DUNGEON_RANK_DATA>();
		}
		else {
			EndlessDungeonRankList.Clear();
		}

		// Exactly 10 slots are read, with no count field involved, and any slot whose nRanking is
		// 0 is skipped.
		for(int i = 0; i < 10; ++i) {
			if(recv.aRankData[i].nRanking == 0) {
				continue;
			}

			EndlessDungeonRankList.Add(new ENDLESS_DUNGEON_RANK_DATA(recv.aRankData[i]));
		}

		if(m_CpUI_EndlessDungeon != null) {
			m_CpUI_EndlessDungeon.UpdateUI_CpUIList(CpUI_Area_EndlessDungeon.eUIState.Rank_Friend);
		}
	}

	/// <summary>
	/// Splits the friends into ranked and unranked groups and adds the player to one of them. It
	/// then sorts the ranked group, renumbers it from 1, and appends the unranked group numbered
	/// after it.
	/// </summary>
	public static void RecvFriendEndlessDungeonRankInfoRes(ref FRIEND_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C recv) {
		NET_RESULT result = (NET_RESULT) recv.nResult;
		if(result != NET_RESULT.RES_SUCCESS) {
			return;
		}

		if(EndlessDungeonRankList == null) {
			EndlessDungeonRankList = new List<ENDLESS_DUNGEON_RANK_DATA>();
		}
		else {
			EndlessDungeonRankList.Clear();
		}

		if(TempEndlessDungeonRankListForZeroRankSort == null) {
			TempEndlessDungeonRankListForZeroRankSort = new List<ENDLESS_DUNGEON_RANK_DATA>();
		}
		else {
			TempEndlessDungeonRankListForZeroRankSort.Clear();
		}

		// Only the first wCnt entries of aRankData are read.
		for(int i = 0; i < recv.wCnt; ++i) {
			if(recv.aRankData[i].nRanking == 0) {
				TempEndlessDungeonRankListForZeroRankSort.Add(new ENDLESS_DUNGEON_RANK_DATA(recv.aRankData[i]));
			}
			else {
				EndlessDungeonRankList.Add(new ENDLESS_DUNGEON_RANK_DATA(recv.aRankData[i]));
			}
		}

		// The player's own entry joins the group that matches their ranking, so it is numbered
		// along with that group.
		if(User.EndlessDungeon.nRanking != 0) {
			AddMyRankToFriendEndlessDungeonRank(ref EndlessDungeonRankList);
		}
		else {
			AddMyRankToFriendEndlessDungeonRank(ref TempEndlessDungeonRankListForZeroRankSort);
		}

		// Ascending by the server's nRanking. List.Sort is not stable, so the order of equal
		// rankings is not fixed.
		EndlessDungeonRankList.Sort(new RankComparer());

		// Each entry is read, given its position plus one, and written back. For example, server
		// ranks 3, 7 and 12 become 1, 2 and 3.
		for(int i = 0; i < EndlessDungeonRankList.Count; ++i) {
			ENDLESS_DUNGEON_RANK_DATA data = EndlessDungeonRankList[i];
			data.nRanking = i + 1;
			EndlessDungeonRankList[i] = data;
		}

		// Unranked entries keep their received order and continue the numbering. With 3 ranked
		// entries, ListCnt is 4, so they get 4, 5, and so on.
		int ListCnt = EndlessDungeonRankList.Count + 1;
		for(int i = 0; i < TempEndlessDungeonRankListForZeroRankSort.Count; ++i) {
			ENDLESS_DUNGEON_RANK_DATA data = TempEndlessDungeonRankListForZeroRankSort[i];
			data.nRanking = i + ListCnt;
			EndlessDungeonRankList.Add(data);
		}

		if(m_CpUI_EndlessDungeon != null) {
			m_CpUI_EndlessDungeon.UpdateUI_CpUIList(CpUI_Area_EndlessDungeon.eUIState.Rank_Friend);
		}
	}

	public static void SendVisitUserReq(int nIdx) {
		if(m_CpUI_EndlessDungeon == null) {
			return;
		}

		// nIdx is a visible slot index, checked only against the slot array. The UI list then maps
		// it to an index into EndlessDungeonRankList.
		if(nIdx < 0 || nIdx >= m_CpUI_EndlessDungeon.m_aItem_Rank_List.Length) {
			return;
		}

		VISIT_USER_REQ_C_TO_S send = new VISIT_USER_REQ_C_TO_S(true);

		int nDataIdx = m_CpUI_EndlessDungeon.m_CpUIList.GetDataIdx(nIdx);
		// Only the two rank states fill szUserName. In any other state the request goes out with
		// the name as constructed.
		switch(m_CpUI_EndlessDungeon.m_UIState) {
			case CpUI_Area_EndlessDungeon.eUIState.Rank_Friend:
			case CpUI_Area_EndlessDungeon.eUIState.Rank_Total: {
				send.szUserName = EndlessDungeonRankList[nDataIdx].szUserName;
				break;
			}
		}

		Net.Send(LINE.GAME, MSGT.USER, (ushort)MSG_USER.visit_user_req, send);
	}

	/// <summary>
	/// Builds the player's own entry from User data, including today's floor and time records, join
	/// count, kingdom and arena class, and appends it to the given list.
	/// </summary>
	public static void AddMyRankToFriendEndlessDungeonRank(ref List<ENDLESS_DUNGEON_RANK_DATA> list) {
		ENDLESS_DUNGEON_RANK_DATA data = new ENDLESS_DUNGEON_RANK_DATA(true);
		data.szUserName = User.data.chName;
		data.byLevel = User.data.byLevel;
		data.nRanking = User.EndlessDungeon.nRanking;
		data.nFloor = User.EndlessDungeon.nToday_Record_Floor;
		data.nTime = User.EndlessDungeon.nToday_Record_Time;
		data.nJoinNum = User.EndlessDungeon.nJoinNum;
		data.byKingdom = User.data.byKingdom;
		data.byArenaClass = User.BattleArenaData.byArenaClass;

		list.Add(data);
	}

	public static void GiveUpEndlessDungeon() {
		bool bIsVictory = true;
		// CheckUnitCondition decides whether giving up goes ahead and may set bIsVictory. When it
		// returns false, nothing is sent and the UI stays open.
		if(!Stage.CheckUnitCondition(ref bIsVictory)) {
			return;
		}
			
		Stage.ProcSendBattleReward(bIsVictory, true);
		CpUI_BattleEndless.Show(false);
	}

	public static void SendReceiveEndlessDungeonRewardReq() {
		// 리워드 시간 체크
		DateTime cur = new DateTime(1970, 1, 1, 9, 00, 00).AddSeconds(User.m_tCurServerTime);	// 서버 시간, 타임존 + 9:00

		// Claims between 00:00 and 00:29 of the shifted server time are refused: 00:15 is blocked
		// and 00:30 passes. The method returns even if a message box is already showing.
		if(cur.Hour == 0 && cur.Minute < 30) {
			if(!MsgBox.bShow) {
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CHECK000"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			}

			return;
		}

		// With no empty item slot, this only returns when no message box is open. If one is
		// already showing, the request is still sent.
		if(User.GetEmptyItemSlotCnt() == 0 && !MsgBox.bShow) {
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNEQUIP"));
			return;
		}

		RECEIVE_ENDLESS_DUNGEON_REWARD_REQ_C_TO_S send = new RECEIVE_ENDLESS_DUNGEON_REWARD_REQ_C_TO_S(true);
		Net.Send(LINE.GAME, MSGT.ENDLESS_DUNGEON, (ushort)MSGT_ENDLESS_DUNGEON._RECEIVE_ENDLESS_DUNGEON_REWARD_REQ_C_TO_S, send);
	}

	public static void RecvReceiveEndlessDungeonRewardRes(ref RECEIVE_ENDLESS_DUNGEON_REWARD_RES_S_TO_C recv) {
		CpDebug.Log("AreaMap::RecvReceiveEndlessDungeonRewardRes" + recv.nResult);
		switch((NET_RESULT)recv.nResult) {
			// All 6 reward slots are cleared, then the first 3 are filled from aGacha, and each
			// gacha item is also added to the user before the reward display starts.
			case NET_RESULT.RES_SUCCESS: {
				for(int i = 0; i < 6; ++i) {
					RewardSys.m_aReward[i].Init();
				}

				for(int i = 0; i < 3; ++i) {
					User.AddReward(new REWARD(recv.aGacha[i]));
					RewardSys.m_aReward[i] = new REWARD(recv.aGacha[i]);
				}

				RewardSys.Begin(RewardSys.eType.Reward);
				CpUI_TrayUserInfo.UpdateUI_UserInfo();

				// Setting the state to 0 after a claim lets UpdateUI_RewardInfo show the reward as
				// taken.
				User.EndlessDungeon.byRewardState = 0;
				CpUI_Area_EndlessDungeon.UpdateUI_RewardInfo();
				break;
			}
			case NET_RESULT.RES_ALREADY_RECEIVED_REWARD: {
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_NOMOREGIFT00"));
				break;
			}
			default: {
				MsgBox.Open(eMsgBoxType.Dev, " (RecvReceiveRaidRewardRes)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				break;
			}
		}
	}

	#endregion


	#region Local Class

	/// <summary>
	/// Orders rank entries by ascending nRanking.
	/// </summary>
	private class RankComparer : IComparer<ENDLESS_DUNGEON_RANK_DATA>
	{
		public RankComparer() {
		}

		public int Compare(ENDLESS_DUNGEON_RANK_DATA a, ENDLESS_DUNGEON_RANK_DATA b) {
			return a.nRanking.CompareTo(b.nRanking);
		}
	}

	#endregion
}
