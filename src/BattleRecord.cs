/*
 * Static hub for the battle record and hero summon screens: it opens and closes the two panels,
 * keeps the last fetched room record, sorts the user's room list and damage entries, and pairs
 * each Send request with a Recv handler for the server's reply. The panel handles stored by Show
 * are what the Send methods check before they turn a UI row into a room serial, using the list's
 * GetDataIdx mapping into User.BattleRoomList. Recv handlers rewrite the shared static state
 * (m_BattleRecordInfo, User.BattleRoomList, m_aHeroRewardIndex) and then refresh or open UI. A
 * summon needs a hero stone chosen through SelectHero before SendSummonHeroReq, which reruns every
 * CanSummonHero check.
 */
using UnityEngine;
using System;
using NETWORK.Protocol;

public class BattleRecord
{
    /// <summary>
    /// Panel handles, replaced on each Show call by what the panel's own Show returns; the null
    /// checks in UpdateUI, SendRewardReq and the other Send methods rely on this field.
    /// </summary>
    static CpUI_HallOfHeroes m_CpUI_BR;
    static CpUI_HallOfHeroes_Summon m_CpUI_HallOfHeroes_Summon;
	public static float m_fCanSummonAccumTime = 0.0f;

	/// <summary>
	/// Last room record received, refilled by RecvBRInfoRes and RecvCreateBattleRoomRes, each of
	/// which clears the entry list first.
	/// </summary>
	public static CBattleRecordInfo m_BattleRecordInfo = new CBattleRecordInfo();

	/// <summary>
	/// Set only through UpdateBattleRecordInfo, and only while the main panel handle exists.
	/// </summary>
	public static int m_nCurBRIdx = 0;

	/// <summary>
	/// Three unit indices offered as summon rewards, filled by RecvShowSummonRewardRes.
	/// </summary>
	public static int[] m_aHeroRewardIndex = new int[3];

	/// <summary>
	/// Hiding clears the selected hero stone and hides both panels; showing opens exactly one of
	/// the two panels and hides the other, chosen by nState.
	/// </summary>
	public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
    {
        if (!bShow)
            Reset();

        if (bShow)
        {
            switch ((CpUI_HallOfHeroes.eUIState)nState)
            {
                case CpUI_HallOfHeroes.eUIState.Default:
                case CpUI_HallOfHeroes.eUIState.Info:
                    m_CpUI_BR = CpUI_HallOfHeroes.Show(bShow, nState);
                    m_CpUI_HallOfHeroes_Summon = CpUI_HallOfHeroes_Summon.Show(false);
                    break;
                case CpUI_HallOfHeroes.eUIState.Summon:
                    // The shared UI state is set to Summon before the summon panel opens, so the
                    // main panel's state reads Summon while it is hidden.
                    CpUI_HallOfHeroes.m_UIState = CpUI_HallOfHeroes.eUIState.Summon;
                    m_CpUI_HallOfHeroes_Summon = CpUI_HallOfHeroes_Summon.Show(bShow);
                    m_CpUI_BR = CpUI_HallOfHeroes.Show(false, 0);
                    break;
                default:
                    break;
            }
        }
        else
        {
            m_CpUI_BR = CpUI_HallOfHeroes.Show(bShow, nState);
            m_CpUI_HallOfHeroes_Summon = CpUI_HallOfHeroes_Summon.Show(bShow);

        }
    }

    /// <summary>
    /// Hero stone chosen in SelectHero; CanSummonHero refuses while this is null, and
    /// SendSummonHeroReq reads its serial.
    /// </summary>
    public static CItem m_CurSelectedHeroStone = null;
    public static void Reset()
    {
        m_CurSelectedHeroStone = null;
    }

    public static void UpdateUI(int nState)
	{
		if (m_CpUI_BR != null)
			m_CpUI_BR.UpdateUI(nState);
	}

	/// <summary>
	/// Stores the list index only while the main panel handle exists; otherwise the call is
	/// ignored.
	/// </summary>
	public static void UpdateBattleRecordInfo(int nListIdx)
	{
		if (m_CpUI_BR == null)
			return;

        m_nCurBRIdx = nListIdx;
	}


	/// <summary>
	/// Sorts User.BattleRoomList in place with SortBRUserData, so UI rows mapped through GetDataIdx
	/// follow this order.
	/// </summary>
	public static void SortBattleRecord()
	{
		Comparison<CBattleRoomData> SortUserData	= new Comparison<CBattleRoomData>(SortBRUserData);
		User.BattleRoomList.Sort(SortUserData);
	}
	/// <summary>
	/// Ongoing rooms go ahead of cleared, failed or aborted ones; every other pair is ordered
	/// newest tCreate first, e.g. tCreate 200 against 100 returns -1 so the 200 room comes first.
	/// </summary>
	public static int SortBRUserData(CBattleRoomData lhs, CBattleRoomData rhs)
	{
		if (lhs.m_BattleRoomData.byState == BATTLE_ROOM_STATE.ONGOING)
		{
			if (rhs.m_BattleRoomData.byState == BATTLE_ROOM_STATE.CLEARED || rhs.m_BattleRoomData.byState == BATTLE_ROOM_STATE.FAILED || rhs.m_BattleRoomData.byState == BATTLE_ROOM_STATE.ABORTED)
				return -1;
		}
		else if (rhs.m_BattleRoomData.byState == BATTLE_ROOM_STATE.ONGOING)
			return 1;

		// Equal creation times report a tie and return 0, as List.Sort expects when an item
		// is compared with itself.
		if (lhs.m_BattleRoomData.tCreate == rhs.m_BattleRoomData.tCreate)
			return 0;
		return lhs.m_BattleRoomData.tCreate > rhs.m_BattleRoomData.tCreate ? -1 : 1;
	}




	/// <summary>
	/// Sorts entries by accumulated damage, highest first, so index 0 is the top damage dealer that
	/// GetCurrentInfo returns.
	/// </summary>
	public static void SortBattleRecordInfo()
	{
		Comparison<CBattleRoom_Info> SortInfoDmg = new Comparison<CBattleRoom_Info>(SortDmg);
		m_BattleRecordInfo.m_aBRInfo.Sort(SortInfoDmg);
	}
	/// <summary>
	/// Descending by nAccumDmg: 500 against 300 returns -1, putting 500 first; equal damage is a
	/// tie.
	/// </summary>
	public static int SortDmg(CBattleRoom_Info lhs, CBattleRoom_Info rhs)
	{
		if (lhs.m_Data.nAccumDmg == rhs.m_Data.nAccumDmg) { return 0; }
			return lhs.m_Data.nAccumDmg > rhs.m_Data.nAccumDmg ? -1 : 1;
	}

	/// <summary>
	/// Reports -1 for an empty entry list and 0 otherwise, so callers can treat -1 as no record
	/// loaded.
	/// </summary>
	public static int GetInfoLocalIndex()
	{
		if (m_BattleRecordInfo.m_aBRInfo.Count <= 0)
			return -1;

		return 0;
	}

	/// <summary>
	/// An empty list yields a freshly built record instead of throwing; otherwise the first entry,
	/// the highest damage after SortBattleRecordInfo.
	/// </summary>
	public static BATTLE_RECORD_INFO GetCurrentInfo()
	{
		if (m_BattleRecordInfo.m_aBRInfo.Count <= 0)
			return new BATTLE_RECORD_INFO(true);

		return m_BattleRecordInfo.m_aBRInfo[0].m_Data;
	}




	/// <summary>
	/// Finds the first ongoing room created by the current user's name, or 0 when there is none;
	/// SendShowBRInfoReq sends this serial for "MyInfo".
	/// </summary>
	public static long GetUserBattlrRoomSerial()
	{
		for (int i = 0; i < User.BattleRoomList.Count; ++i)
		{
			if (User.data.chName == User.BattleRoomList[i].m_BattleRoomData.szCreater &&
				User.BattleRoomList[i].m_BattleRoomData.byState == BATTLE_ROOM_STATE.ONGOING)
				return User.BattleRoomList[i].m_BattleRoomData.RoomSerial;
		}

		return 0;
	}



	/// <summary>
	/// Running damage total across calls, never reset within this class.
	/// </summary>
	public static int m_nAccumDmg = 0;
	public static void AddBattleRecordDamage(int nEnemyIndex, int nDamage)
	{
		// The enemy index is cast straight to a party position; a missing enemy does not stop the
		// damage from being added.
		CUnit cEnemy = UnitMgr.GetEnemy((ePartyPos)(nEnemyIndex));
		if (cEnemy != null)
		{
			// Damage dealt to an enemy already at 0 HP or below is dropped.
			if(cEnemy.m_nCurHealth<=0)
				return;
		}

		int nIdx = GetInfoLocalIndex();
		// Damage is counted only while a room record is loaded; with an empty entry list a dev
		// message opens instead.
		if (nIdx == -1)
		{
			MsgBox.Open(eMsgBoxType.Dev, " (AddBattleRecordDamage)", "[BUG]", eCmd.CloseMsgBox);
			return;
		}

		// Plain int addition, so a total beyond int.MaxValue wraps to a negative number.
		m_nAccumDmg = m_nAccumDmg + nDamage;
	}






	/// <summary>
	/// In battle this asks for the current room's record, using the room's creator as owner name;
	/// elsewhere it clears and reloads the whole room list.
	/// </summary>
	public static void ProcOpenBattleRecord(int nState)
	{
		if (SceneMgr.CurScene == eScene.Battle)
		{
			// Serial 0 means no battle room is attached to the stage, so nothing is requested.
			if (Stage.m_RoomSerial == 0)
				return;

			foreach (CBattleRoomData data in User.BattleRoomList)
			{
				if (Stage.m_RoomSerial == data.m_BattleRoomData.RoomSerial)
				{
					BATTLE_ROOM_INFO_REQ_C_TO_S sendData = new BATTLE_ROOM_INFO_REQ_C_TO_S(true);
					sendData.szOwnerName	= data.m_BattleRoomData.szCreater;
					sendData.RoomSerial		= Stage.m_RoomSerial;
					NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLE, TYPE.BATTLE_ROOM_INFO_REQ_C_TO_S, sendData);
					// Only the first room with the matching serial gets a request.
					break;
				}
			}

		}
		else
		{
			// Clearing before the request means the list stays empty until the server's reply
			// refills it.
			User.BattleRoomList.Clear();

			//네트워크
			Connecting.Show(true, 10f, false);
			BATTLE_ROOM_REQ_C_TO_S sendData = new BATTLE_ROOM_REQ_C_TO_S(true);
			sendData.byType = 1; //1.필드입장
			NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, TYPE.BATTLE_ROOM_REQ_C_TO_S, sendData);
		}
	}



	/// <summary>
	/// Claims a room's reward after checks in a fixed order: panel open, UI row in range, then at
	/// least two free unit, item and general slots, each shortfall showing its own message.
	/// </summary>
	public static void SendRewardReq(int nUIIdx, bool bAdditionalReward = false)
	{
		if (m_CpUI_BR == null)
			return;

        CpDebug.Log(nUIIdx);
        CpDebug.Log(m_CpUI_BR.m_aCpUI_List.Length);

		// The row index is range-checked against the panel's UI array before it is mapped to a
		// data index.
		if (nUIIdx < 0 || nUIIdx >= m_CpUI_BR.m_aCpUI_List.Length)
			return;

        if(User.GetEmptyUnitSlotCnt() < 2)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_STORE_12_3")); // 유닛 슬롯이 부족합니다.
            return;
        }

        if (User.GetEmptyItemSlotCnt() < 2)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_STORE_12_1"));
            return;
        }

        if (User.GetEmptySlotCnt() < 2)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_STORE_12_2"));
            return;
        }

        CpDebug.Log("SendRewardReq");
        BATTLE_RECORD_REWARD_REQ_C_TO_S sendData = new BATTLE_RECORD_REWARD_REQ_C_TO_S(true);
		
		int nIdx = m_CpUI_BR.m_CpUIList_List.GetDataIdx(nUIIdx);
		// The mapped index must also fall inside User.BattleRoomList, or no request is sent.
		if (nIdx < 0 || nIdx >= User.BattleRoomList.Count)
			return;

		sendData.RoomSerial				= User.BattleRoomList[nIdx].m_BattleRoomData.RoomSerial;
		// The flag travels as a byte, 1 for the additional reward and 0 otherwise.
		sendData.byAdditionalReward		= bAdditionalReward ? (byte) 1 : (byte) 0;
		
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLE, TYPE.BATTLE_RECORD_REWARD_REQ_C_TO_S, sendData);
	}
	/// <summary>
	/// Only success is handled; the invalid room and any other result close silently.
	/// </summary>
	public static void RecvBattleRecordRewardRes(ref BATTLE_RECORD_REWARD_RES_S_TO_C recv)
	{
		switch ((NET_RESULT)recv.nResult)
		{
			case NET_RESULT.RES_SUCCESS:
				{
					// Six reward slots are copied whatever their content, first into RewardSys for
					// the reward display and then into the user's holdings.
					for (int i = 0; i < 6; ++i)
						RewardSys.m_aReward[i] = new NETWORK.Protocol.REWARD(recv.aReward[i]);

					RewardSys.Begin(RewardSys.eType.Reward);

					// The main panel is refreshed only if the rewarded room is still in the user's
					// list.
					for (int i = 0; i < User.BattleRoomList.Count; ++i)
					{
						if (User.BattleRoomList[i].m_BattleRoomData.RoomSerial == recv.RoomSerial)
						{
							m_CpUI_BR.UpdateUI(0);
							break;
						}
					}

					for (int i = 0; i < 6; ++i)
						User.AddReward(new NETWORK.Protocol.REWARD(recv.aReward[i]));
					break;
				}
			case NETWORK.Protocol.NET_RESULT.RES_INVALID_BATTLE_ROOM:
				break;
			default:
				break;
		}
	}




	/// <summary>
	/// Logs and forwards the message to BRMsg unchanged.
	/// </summary>
	public static void RecvBattleRoomMsgRes(ref BATTLE_ROOM_MSG_RES_S_TO_C recv)
	{
		CpDebug.Log("RecvBattleRoomMsgRes");
		BRMsg.RecvBattleRoomMsg(ref recv);
	}
	/// <summary>
	/// Replaces the stored data of the room with the matching serial, then checks whether the
	/// player is fighting in that room.
	/// </summary>
	public static void RecvBRUserDataRes(ref BATTLE_ROOM_UPDATE_RES_S_TO_C recv)
	{
		NET_RESULT nAnswer = (NET_RESULT) recv.nResult;
		// Any failure opens a dev message and leaves the room list untouched.
		if (nAnswer != NET_RESULT.RES_SUCCESS)
		{
			MsgBox.Open(eMsgBoxType.Dev, " RecvBRInfoRes : " , "[BUG]", eCmd.CloseMsgBox);
			return;
		}

		foreach (CBattleRoomData data in User.BattleRoomList)
		{
			if (data.m_BattleRoomData.RoomSerial != recv.RoomData.RoomSerial)
				continue;

			// A new BATTLE_ROOM_DATA is built from the received one and assigned to the entry; a
			// serial not in the list changes nothing.
			data.m_BattleRoomData = new BATTLE_ROOM_DATA(recv.RoomData);
			break;
		}

		// Only an update flagged as coming from another owner, for the room being fought in right
		// now, interrupts the battle.
		if (SceneMgr.CurScene == eScene.Battle && Stage.m_BattleRoom != null && Stage.m_BattleRoom.m_BattleRoomData.RoomSerial == recv.RoomData.RoomSerial 
			&& recv.byOwner == (byte)eOwner.Other)
		{
            // Time scale 0 stops time-scaled game updates while the expiry message is open; its
            // button runs the Opt_ToArea command.
            Time.timeScale = 0.0f;
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_34"), "default", eCmd.Opt_ToArea); // 만료
		}
	}
	/// <summary>
	/// On success this rebuilds the whole record from the reply and opens the battle record UI; an
	/// invalid room shows the expired-room message instead, and other results do nothing.
	/// </summary>
	public static void RecvBRInfoRes(ref BATTLE_ROOM_INFO_RES_S_TO_C recv)
	{
		switch ((NET_RESULT)recv.nResult)
		{
			case NET_RESULT.RES_SUCCESS:
				m_BattleRecordInfo.m_BRData = new BATTLE_ROOM_DATA(recv.BRData);
				m_BattleRecordInfo.m_aBRInfo.Clear();

				// Mob slots are filled for a fixed six positions, level, index, HP, max HP and
				// leader flag together per slot.
				for (int j = 0; j < 6; ++j)
				{
					m_BattleRecordInfo.m_aMobGenInfo[j].m_byLv			= recv.aLv[j];
					m_BattleRecordInfo.m_aMobGenInfo[j].m_wIdx			= recv.aIdx[j];
					m_BattleRecordInfo.m_aMobGenInfo[j].m_nHp			= recv.aHp[j];
					m_BattleRecordInfo.m_aMobGenInfo[j].m_nHp_Max		= recv.aHp_Max[j];
					m_BattleRecordInfo.m_aMobGenInfo[j].m_byLeader		= recv.aLeader[j];
				}

				// Exactly byCnt entries are read from the reply; each is wrapped and has
				// UpdateData called before it is added.
				for (int j = 0; j < recv.byCnt; ++j)
				{
					CBattleRoom_Info data = new CBattleRoom_Info();
					data.m_Data = new BATTLE_RECORD_INFO(recv.aBRInfo[j]);
					data.UpdateData();

					m_BattleRecordInfo.m_aBRInfo.Add(data);
				}

				// A stage index missing from StageTbl only opens a dev message; the UI still
				// opens.
				CStageData cStageData = StageTbl.GetData(m_BattleRecordInfo.m_BRData.wStageIdx);
				if(cStageData == null)
					MsgBox.Open(eMsgBoxType.Dev, " RecvBRInfoRes : " + m_BattleRecordInfo.m_BRData.wStageIdx, "[BUG]", eCmd.CloseMsgBox);
				
				UIMgr.Show(eUI.BattleRecord, 1, true);

				break;

			//유효하지 않은 전투방
			case NETWORK.Protocol.NET_RESULT.RES_INVALID_BATTLE_ROOM:
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_34")); // 만료
				break;
		}
	}
	

	/// <summary>
	/// The all-reward reply is only logged here.
	/// </summary>
	public static void RecvBattleRecordAllRewardRes(ref BATTLE_RECORD_ALL_REWARD_RES_S_TO_C recv)
	{
		CpDebug.Log("RecvBattleRecordAllRewardRes");
	}





	/// <summary>
	/// Asks for one room's record: "MyInfo" uses the user's own ongoing room, anything else uses
	/// the room behind the given UI row.
	/// </summary>
	public static void SendShowBRInfoReq(int nUIIdx, string strValue)
	{
		if (m_CpUI_BR == null)
			return;

		BATTLE_ROOM_INFO_REQ_C_TO_S sendData = new BATTLE_ROOM_INFO_REQ_C_TO_S(true);

		if (strValue == "MyInfo")
		{
			// With no ongoing room of the user's own this sends serial 0.
			sendData.RoomSerial = BattleRecord.GetUserBattlrRoomSerial();
		}
		else
		{
			if (nUIIdx < 0 || nUIIdx >= m_CpUI_BR.m_aCpUI_List.Length)
				return;

			int nIdx = m_CpUI_BR.m_CpUIList_List.GetDataIdx(nUIIdx);
			sendData.RoomSerial = User.BattleRoomList[nIdx].m_BattleRoomData.RoomSerial;
		}

		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLE, TYPE.BATTLE_ROOM_INFO_REQ_C_TO_S, sendData);
	}




	/// <summary>
	/// Mode is set to BattleOnly only after a nonzero serial is found, then the serial overload
	/// sends the request.
	/// </summary>
	public static void SendJoinBattleReq(int nUIIdx)
	{
		long nSerial = GetBattleRoomSerial(nUIIdx);
		if (nSerial == 0)
			return;

		Stage.m_eMode = Stage.eMode.BattleOnly;
		SendJoinBattleReq(nSerial);
	}
	/// <summary>
	/// Returns 0 both when the panel is closed and when the row is out of range; callers treat 0 as
	/// no room.
	/// </summary>
	public static long GetBattleRoomSerial(int nUIIdx)
	{
		if (m_CpUI_BR == null)
			return 0;

		if (nUIIdx < 0 || nUIIdx >= m_CpUI_BR.m_aCpUI_List.Length)
			return 0;

		int nIdx = m_CpUI_BR.m_CpUIList_List.GetDataIdx(nUIIdx);

		return User.BattleRoomList[nIdx].m_BattleRoomData.RoomSerial;
	}


	/// <summary>
	/// Each check that refuses the summon returns false, most after opening their message.
	/// </summary>
	public static bool CanSummonHero()
	{
		// The gold cost grows with the hero stone level: level 3 needs 300.
		if (User.data.nMoney < User.data.wHeroStoneLevel * 100)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_24")); // 보유중인 소니아 골드가 부족하다.
			return false;
		}
		
		// A cooldown counts only when it is nonzero and later than server time; the prompt offers
		// a reset that runs BR_ResetSummonCooldown, passing 10 and the item code shown.
		if (User.data.tHeroStoneCoolTime > User.m_tCurServerTime && User.data.tHeroStoneCoolTime != 0)
		{
			string str = string.Format(KW.Get("STR_MSG_HOH05"), 10); //다음 소환까지의 시간이 남아있지만 [10] 을 사용해 리셋하시겠습니까?

			MsgBox.Open(eMsgBoxType.ConfirmItem_TwoBtn, str, KW.Get("STR_MSG_HOH04"), eCmd.BR_ResetSummonCooldown, eCmd.CloseMsgBox, "default", "default", "default", 10, -1, "IGem00000", eGrade.Normal);
			return false;
		}

		// With no remaining summons the prompt offers a count reset through BR_ResetSummonCount.
		if (User.data.wHeroStoneRemainingvalue <= 0)
		{             
			string str = string.Format(KW.Get("STR_MSG_HOH03"), 10); //소환가능회수가 없지만 [10] 을 사용해 리셋하시겠습니까?
            
			MsgBox.Open(eMsgBoxType.ConfirmItem_TwoBtn, str, KW.Get("STR_MSG_HOH02"), eCmd.BR_ResetSummonCount, eCmd.CloseMsgBox, "default", "default", "default", 10, -1, "IGem00000", eGrade.Normal);
			return false;
		}

		// A user who already created an ongoing room is refused without a message.
		for (int i = 0; i < User.BattleRoomList.Count; ++i)
		{

			if (User.data.chName == User.BattleRoomList[i].m_BattleRoomData.szCreater &&
				User.BattleRoomList[i].m_BattleRoomData.byState == BATTLE_ROOM_STATE.ONGOING)
			{
				return false;
			}
		}
		// The stone selection is checked last, so the gold, cooldown, count and room checks report
		// first.
		if (m_CurSelectedHeroStone == null)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_HOH_05"), "default", eCmd.CloseMsgBox);
            return false;
		}


		return true;
	}





	/// <summary>
	/// Sends the serial as given, with no check for 0.
	/// </summary>
	public static void SendJoinBattleReq(long Serial)
	{
		ENTER_BATTLE_ROOM_REQ_C_TO_S sendData = new ENTER_BATTLE_ROOM_REQ_C_TO_S(true);
		sendData.RoomSerial = Serial;   
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLE, TYPE.ENTER_BATTLE_ROOM_REQ_C_TO_S, sendData);
	}
	/// <summary>
	/// All checks in CanSummonHero run again here, so a valid stone serial is read only after the
	/// selection is known to be non-null.
	/// </summary>
	public static void SendSummonHeroReq()
	{
		if (!CanSummonHero())
			return;
		

		SUMMON_HERO_REQ_C_TO_S sendData = new SUMMON_HERO_REQ_C_TO_S(true);

		sendData.HeroStoneSerial = m_CurSelectedHeroStone.m_Data.Serial;


		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLE, TYPE.SUMMON_HERO_REQ_C_TO_S, sendData);
	}

	/// <summary>
	/// On success the used stone's count is set from the reply; other results open the matching
	/// message, and unknown codes a dev message with the raw result.
	/// </summary>
	public static void RecvSummonHeroRes(ref SUMMON_HERO_RES_S_TO_C recv)
	{
		switch ((NET_RESULT)recv.nResult)
		{
			case NET_RESULT.RES_SUCCESS:
				// The loop does not stop at the first match, so every valid item with that serial
				// is updated.
				foreach (CItem item in User.Item)
				{
					if (!item.IsValid())
						continue;

					if (item.m_Data.Serial != recv.HeroStone.Serial)
						continue;

					// A count of 0 means the stone is used up, so its slot is reset through Init
					// rather than left at zero.
					if (recv.HeroStone.wCnt == 0)						
						item.Init();
					else					
						item.m_Data.nCount = recv.HeroStone.wCnt;
				}
				
				break;

			case NETWORK.Protocol.NET_RESULT.RES_ALREADY_HAS_ROOM:
                MsgBox.Open(eMsgBoxType.Dev, "  이미 방이 생성되어 있음", "[BUG]", eCmd.CloseMsgBox);
				break;

			case NETWORK.Protocol.NET_RESULT.RES_INVALID_ITEM_SERIAL:
                MsgBox.Open(eMsgBoxType.Dev, "  Invalid Item Serial", "[BUG]", eCmd.CloseMsgBox);
				break;

            case NETWORK.Protocol.NET_RESULT.RES_NEED_MORE_MONEY:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_24"), "default", eCmd.CloseMsgBox);
                break;


            default:
                
                MsgBox.Open(eMsgBoxType.Dev, " (RecvSummonHeroRes : )" + recv.nResult, "[BUG]", eCmd.CloseMsgBox);
				break;
		}
	}

	/// <summary>
	/// Maps the summon list row to a stone index, stores that stone, then refreshes the panel and
	/// marks the row.
	/// </summary>
	public static void SelectHero(int nIndex)
	{
		int nDataIndex = m_CpUI_HallOfHeroes_Summon.m_CpUIList_Summon.GetDataIdx(nIndex);
		// -1 from the list mapping opens a dev message and keeps the earlier selection.
		if (nDataIndex == -1)
		{
			MsgBox.Open(eMsgBoxType.Dev, " (SelectHero)", "[BUG]", eCmd.CloseMsgBox);
			return;
		}
		m_CurSelectedHeroStone = CpUI_HallOfHeroes.HeroStone[nDataIndex];

		m_CpUI_HallOfHeroes_Summon.UpdateUI();
		m_CpUI_HallOfHeroes_Summon.SelectHero(nIndex);
        
        // The tutorial step starts only when CheckTutorial is false for Random_Boss_3 and true for
        // both Random_Boss_0 and Random_Boss_1.
        if (!Tutorial.CheckTutorial(eTutorial_1.Random_Boss_3))
        {
            if (Tutorial.CheckTutorial(eTutorial_1.Random_Boss_0) && Tutorial.CheckTutorial(eTutorial_1.Random_Boss_1))
            {
                Tutorial.StartTutorial(eTutorial_1.Random_Boss_3);
            }
        }
	}


	/// <summary>
	/// Sent from the reset prompt that CanSummonHero opens; the request carries no fields beyond
	/// the struct's defaults.
	/// </summary>
	public static void SendResetSummonCountReq()
	{
		RESET_SUMMON_COUNT_REQ_C_TO_S sendData = new RESET_SUMMON_COUNT_REQ_C_TO_S(true);


		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLE, TYPE.RESET_SUMMON_COUNT_REQ_C_TO_S, sendData);
	}
	/// <summary>
	/// Success changes no state in this class; only a gem shortfall shows a message.
	/// </summary>
	public static void RecvResetSummonCountRes(ref RESET_SUMMON_COUNT_RES_S_TO_C recv)
	{
		switch ((NET_RESULT)recv.nResult)
		{
			case NET_RESULT.RES_SUCCESS:

				break;

			case NETWORK.Protocol.NET_RESULT.RES_NEED_MORE_GEM:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_6"));

                break;


            default:

                break;
		}
	}

	/// <summary>
	/// Same pattern as the count reset, for the cooldown.
	/// </summary>
	public static void SendResetSummonCooldownReq()
	{
		RESET_SUMMON_COOL_DOWN_REQ_C_TO_S sendData = new RESET_SUMMON_COOL_DOWN_REQ_C_TO_S(true);


		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLE, TYPE.RESET_SUMMON_COOL_DOWN_REQ_C_TO_S, sendData);
	}
	/// <summary>
	/// Success changes no state here; a gem shortfall shows a message and other results are
	/// ignored.
	/// </summary>
	public static void RecvResetSummonCooldownRes(ref RESET_SUMMON_COOL_DOWN_RES_S_TO_C recv)
	{
		switch ((NET_RESULT)recv.nResult)
		{
			case NET_RESULT.RES_SUCCESS:

				break;

			case NETWORK.Protocol.NET_RESULT.RES_NEED_MORE_GEM:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_6"));
                break;


            default:

				break;
		}
	}

	/// <summary>
	/// Success hands the reply to Stage; resource shortfalls open a buy or use prompt; an expired
	/// room shows its message; every other result returns to the lobby.
	/// </summary>
	public static void RecvEnterBattleRoomRes(ref ENTER_BATTLE_ROOM_RES_S_TO_C recv)
	{
		switch ((NET_RESULT)recv.nResult)
		{
			case NET_RESULT.RES_SUCCESS:
				Stage.RecvEnterBattleRoomRes(ref recv);
				break;

			case NETWORK.Protocol.NET_RESULT.RES_NEED_MORE_SP:
                // The buy prompt appears only when all seven SP items are at zero or below; owning
                // any one of them opens the use prompt instead.
                if (User.GetItemCount((int)eItemCode.SP_01) <= 0
                    && User.GetItemCount((int)eItemCode.SP_02) <= 0
                    && User.GetItemCount((int)eItemCode.SP_03) <= 0
                    && User.GetItemCount((int)eItemCode.SP_04) <= 0
                    && User.GetItemCount((int)eItemCode.SP_05) <= 0
                    && User.GetItemCount((int)eItemCode.SP_06) <= 0
                    && User.GetItemCount((int)eItemCode.SP_PACK) <= 0)
                {
                    MsgBox.Open(eMsgBoxType.BuySp);
                }
                else
                {
                    MsgBox.Open(eMsgBoxType.UseSp);
                }
                break;

            case NETWORK.Protocol.NET_RESULT.RES_NEED_MORE_AP:
                // Same rule for AP: the buy prompt only when none of the seven AP items is held.
                if (User.GetItemCount((int)eItemCode.AP_01) <= 0
                    && User.GetItemCount((int)eItemCode.AP_02) <= 0
                    && User.GetItemCount((int)eItemCode.AP_03) <= 0
                    && User.GetItemCount((int)eItemCode.AP_04) <= 0
                    && User.GetItemCount((int)eItemCode.AP_05) <= 0
                    && User.GetItemCount((int)eItemCode.AP_06) <= 0
                    && User.GetItemCount((int)eItemCode.AP_PACK) <= 0)
                {
                    MsgBox.Open(eMsgBoxType.BuyAp);
                    
                }
                else
                {
                    MsgBox.Open(eMsgBoxType.UseAp);
                }
                break;

            case NETWORK.Protocol.NET_RESULT.RES_INVALID_BATTLE_ROOM:
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_34")); // 만료
				break;

			default:

				CpCmd.Cmd_ToLobby();
				break;
		}
	}
	/// <summary>
	/// On success this adds the new room to the user's list, makes it the current record, points
	/// Stage and Party at its serial and stage, then asks for explorer info with 0.
	/// </summary>
	public static void RecvCreateBattleRoomRes(ref CREATE_BATTLE_ROOM_RES_S_TO_C recv)
	{
		switch (recv.nResult)
		{
			case (int)NET_RESULT.RES_SUCCESS:
				{
					CBattleRoomData data = new CBattleRoomData();
					data.m_BattleRoomData = new BATTLE_ROOM_DATA(recv.RoomData);
					data.UpdateData();

					User.BattleRoomList.Add(data);
					// A separate BATTLE_ROOM_DATA is built from the reply for the record, rather
					// than reusing the list entry's.
					m_BattleRecordInfo.m_BRData = new BATTLE_ROOM_DATA(recv.RoomData);
					m_BattleRecordInfo.m_aBRInfo.Clear();

					for (int j = 0; j < recv.byCnt; ++j)
					{
						CBattleRoom_Info battleRoomInfo = new CBattleRoom_Info();
						battleRoomInfo.m_Data = new BATTLE_RECORD_INFO(recv.aBattleRecord[j]);
						battleRoomInfo.UpdateData();

						m_BattleRecordInfo.m_aBRInfo.Add(battleRoomInfo);
					}

					Stage.m_RoomSerial = m_BattleRecordInfo.m_BRData.RoomSerial;
					Party.m_BattleRoomSerial = m_BattleRecordInfo.m_BRData.RoomSerial;
					Party.m_nCurrentStageIndex = m_BattleRecordInfo.m_BRData.wStageIdx;
					Party.SendBattleRoomExplorerInfoReq(0);
                }
				break;
			default:
				MsgBox.Open(eMsgBoxType.Dev, " RecvCreateBattleRoomRes : " + recv.nResult, "[BUG]", eCmd.CloseMsgBox);
				break;
		}
	}
    /// <summary>
    /// Same request pattern as the other resets, with no fields set.
    /// </summary>
    public static void SendResetSummonLevelReq()
    {
        RESET_SUMMON_LEVEL_REQ_C_TO_S sendData = new RESET_SUMMON_LEVEL_REQ_C_TO_S(true);


        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLE, TYPE.RESET_SUMMON_LEVEL_REQ_C_TO_S, sendData);
    }
    /// <summary>
    /// Success changes no state here; a gem shortfall shows a message and any other result opens a
    /// dev message.
    /// </summary>
    public static void RecvResetSummonLevelRes(ref RESET_SUMMON_LEVEL_RES_S_TO_C recv)
    {
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:

                break;

            case NETWORK.Protocol.NET_RESULT.RES_NEED_MORE_GEM:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_6"));
                break;


            default:
                MsgBox.Open(eMsgBoxType.Dev, "실패.(RecvSummonHeroRes)", "[BUG]", eCmd.CloseMsgBox);
                break;
        }
    }


    // 히로인 크리스탈 보상 보기 / 새로고침 요청.
    /*****************************************
    * NAME : SendShowSummonRewardReq
    * DESC : 히로인 크리스탈 보상 보기/리프레시 요청
    *****************************************/
    public static void SendShowSummonRewardReq(byte byRefresh)
    {
        // Below 10 hero stone experience no request is sent and nothing is shown.
        if(User.data.wHeroStoneExp < 10)
        {
            return;
        }

        SHOW_SUMMON_REWARD_REQ_C_TO_S sendData = new SHOW_SUMMON_REWARD_REQ_C_TO_S(true);
        sendData.byRefresh = byRefresh;

        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLE, TYPE.SHOW_SUMMON_REWARD_REQ_C_TO_S, sendData);
    }

    /*****************************************
    * NAME : RecvShowSummonRewardRes
    * DESC : 히로인 크리스탈 보상 보기/리프레시 응답
    *****************************************/
    public static void RecvShowSummonRewardRes(ref SHOW_SUMMON_REWARD_RES_S_TO_C recv)
    {
        // On success the three offered unit indices are stored before the reward panel opens with
        // the reward count from the reply.
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                for (int i = 0; i < 3; ++i)
                {
                    m_aHeroRewardIndex[i] = (int)recv.nRewardUnitIndex[i];
                }
                CpUI_HallOfHeroes.ShowHeroReward(true, recv.byHeroStoneRewardCount);
               
                
                break;

            case NETWORK.Protocol.NET_RESULT.RES_INVALID_REWARD_CODE:
                
                MsgBox.Open(eMsgBoxType.Dev, " RecvShowSummonRewardRes : " + recv.nResult, "[BUG]", eCmd.CloseMsgBox);
                break;
            
            case NETWORK.Protocol.NET_RESULT.RES_NEED_MORE_HEROSUMMON_EXP:
                
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_HOH07"));//소환사 경험치가 부족합니다.
                break;

            case NETWORK.Protocol.NET_RESULT.RES_NEED_MORE_GEM:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_6"));
                break;

            // A shortage of reward count, and any unlisted result, closes without a message.
            case NETWORK.Protocol.NET_RESULT.RES_NEED_MORE_REWARD_COUNT:
                
                break;
            default:
                
                break;
        }
    }

    // 히로인 크리스탈 보상 받기 요청.
    /*****************************************
    * NAME : SendReceiveSummonRewardReq
    * DESC : 히로인 크리스탈 보상 수령 요청
    *****************************************/
    public static void SendReceiveSummonRewardReq(int nValue)
    {
        RECEIVE_SUMMON_REWARD_REQ_C_TO_S sendData = new RECEIVE_SUMMON_REWARD_REQ_C_TO_S(true);

        // The index is cast to a byte, so only its low eight bits are sent: 256 becomes 0.
        sendData.bySelectHeroIndex = (byte)nValue;

        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.BATTLE, TYPE.RECEIVE_SUMMON_REWARD_REQ_C_TO_S, sendData);
    }
    /*****************************************
    * NAME : RecvReceiveSummonRewardRes
    * DESC : 히로인 크리스탈 보상 수령 응답
    *****************************************/
    public static void RecvReceiveSummonRewardRes(ref RECEIVE_SUMMON_REWARD_RES_S_TO_C recv)
    {
        // On success the prize is added to the user and the reward panel is closed with count 3; a
        // full inventory shows a slot message, and other results a dev message.
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                

                User.AddReward(new REWARD(recv.Gacha));
		        CpUI_HallOfHeroes.ShowHeroReward(false, 3);
		        
                break;

            case NETWORK.Protocol.NET_RESULT.RES_ITEM_INVEN_NEED_EMPTY_SLOT:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNUIT"));//슬롯이 부족합니다.
                break;

            default:
                MsgBox.Open(eMsgBoxType.Dev, "실패.(RecvSummonHeroRes)", "[BUG]", eCmd.CloseMsgBox);
                break;
        }
    }
}
