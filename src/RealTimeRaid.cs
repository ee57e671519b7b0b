/*
 * Runs the client side of a real-time raid: choosing a raid stage, joining a waiting room over the
 * battle line, tracking the five member slots and who is master, and replaying server battle
 * packets on local units. The flow is SetStageInfo, then SendEnterWait, RecvEnterWait,
 * EnterRealTimeRaid and StartBattle, with LeaveDungeon and LeaveDungeonRes tearing it down. All
 * state is static: m_nIndunIdx filters battle packets, m_bMaster and m_aMember let UpdateAISet
 * decide which units this client simulates and sends, and m_fLastPacketRecvTime feeds the timeout
 * check in CoUpdate. SelectRaid opens the raid select UI and starts the party flow for one fixed
 * stage.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public class RealTimeRaid
{
	// 주의사항!
	// RaidWait 끝나고 == ActiveMsgBox로 들어가야 할 경우 먼저 m_bBattleStart를 false로 바꾼 뒤 disconnect해야 함.
	public static bool m_bMaster = false;
	/// <summary>
	/// A value of -1 means no dungeon. Handlers that check it drop every packet while it is -1, and
	/// also drop packets whose dungeon index differs.
	/// </summary>
	public static int m_nIndunIdx = -1;
	/// <summary>
	/// Set true only in StartBattle. CoUpdate watches for a timeout only while it is true.
	/// </summary>
	public static bool m_bBattleStart = false;
	/// <summary>
	/// Stamped with Time.realtimeSinceStartup, so the timeout keeps counting in real time even if
	/// Time.timeScale is changed.
	/// </summary>
	public static float m_fLastPacketRecvTime = 0;

	/// <summary>
	/// RecvEnterWait fills it with exactly five entries, indexed by party position. UpdateAISet
	/// indexes it by m_ePartyPos without checking Count, so it must be filled before
	/// UpdateAISet(true) runs.
	/// </summary>
	public static List<CRaidMember> m_aMember = new List<CRaidMember>();

	/// <summary>
	/// Shutting down goes through LeaveDungeon, which resets the raid state and tells the server
	/// when the battle line is still up.
	/// </summary>
	public static void Release()
	{
		LeaveDungeon();
	}

	/// <summary>
	/// Endless coroutine. Every 3 seconds of scaled time it checks whether a started battle has
	/// gone more than 10 real seconds without a packet. Example: with the last packet at 100.0 s, a
	/// check at 110.5 s trips it and a check at 109.9 s does not.
	/// </summary>
	public static IEnumerator CoUpdate()
	{
		while (true)
		{
			yield return new WaitForSeconds(3f);

			// Skipped while any message box is showing, so the timeout never replaces a box that
			// is already open.
			if(m_bBattleStart == true && MsgBox.bShow == false && m_fLastPacketRecvTime + 10f < Time.realtimeSinceStartup)
			{
				// Cleared first so that later passes of the loop do not report the same timeout
				// again.
				m_bBattleStart = false;
				if (NETWORK.Net.m_Net[(int)LINE.BATTLE].m_eConnectState != NETWORK.CONNECT_STATE.DISCONNECT)
				{
					NETWORK.Net.Disconnect(LINE.BATTLE);
				}

				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_RAID_STRING08"), "default", eCmd.ToLobby,
					eCmd.CloseMsgBox);

				yield return null;
			}

			yield return null;
		}
	}
	//해당 단계일 때만 필요한 UI Show
	public static void Show(bool bShow, int nUnitIdx = 0, bool bDestroyImmediately = false)
	{
		// When nothing is selected, defaults to the first real-time raid entry. If that table is
		// empty, the selection stays null.
		if (m_SeletedStage == null)
		{
			if (StageTbl.m_aRealTimeRaid.Count > 0)
				m_SeletedStage = StageTbl.m_aRealTimeRaid[0];
		}

		// The stored UI reference is replaced on both show and hide with whatever
		// CpUI_RealTimeRaid.Show returns.
		m_CpUI_RealTimeRaid = CpUI_RealTimeRaid.Show(bShow);
	}

	public static CpUI_RealTimeRaid m_CpUI_RealTimeRaid = null;
	public static CStageData m_SeletedStage = null;
	public static int m_nSelectIdx = -1;
	/// <summary>
	/// nValue is a position in the UI list, and the list maps it to a data index into
	/// StageTbl.m_aRealTimeRaid. Indexes past the end are rejected. m_nSelectIdx keeps the UI
	/// position, not the data index.
	/// </summary>
	public static void SelectRTimeRaid_Stage(int nValue)
	{
		if (m_CpUI_RealTimeRaid == null)
			return;

		int nListIdx = m_CpUI_RealTimeRaid.m_CpUIList.GetDataIdx(nValue);
		if (nListIdx > StageTbl.m_aRealTimeRaid.Count - 1)
			return;

		m_SeletedStage = StageTbl.m_aRealTimeRaid[nListIdx];
		m_nSelectIdx = nValue;

		m_CpUI_RealTimeRaid.UpdateUI();
	}

	// 결성
	public static void SetStageInfo()
	{
		// Builds a fresh stage from the selected raid, records its index for the party, and
		// switches the party screen into real-time raid entry before making a temporary party.
		// m_SeletedStage must already be set.
		Stage.m_Stage = new CStage();
		Stage.m_Stage.tbl = StageTbl.GetData(m_SeletedStage.wIdx);

		Party.m_nCurrentStageIndex = m_SeletedStage.wIdx;
		CpUI_PartyEx.UIState = CpUI_PartyEx.eState.EnterRealTimeRaid;

		Party.MakeTempParty();
	}

	public static void ResetRealRaidCntReq()
	{
		// Works in two passes. A call made with no box open only asks for confirmation, and that
		// box's confirm command is RD_ResetRealRaidCnt. A call made while a box is shown counts as
		// the confirmed pass: it checks gems and sends the reset. The price of 20 appears both in
		// the text and in the gem check.
		if (MsgBox.bShow == false)
		{
			//일반 메시지 박스 띄워주기
			MsgBox.Open(eMsgBoxType.TwoButton, string.Format(KW.Get("STR_RAID_STRING07"), 20), "default", eCmd.RD_ResetRealRaidCnt,
					eCmd.CloseMsgBox);
			return;    
		}


		// With fewer than 20 gems, the player is offered the gem shop tab and no request is sent.
		if (User.data.nGem < 20)
		{
			//보석이 부족합니다.
			MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("STR_REFRESHSTORE_11"), "default", eCmd.OpenForceGemTab,
					eCmd.CloseMsgBox);
			return;
		}

		INDUN_UPDATE_COUNT_REQ_C_TO_S req = new INDUN_UPDATE_COUNT_REQ_C_TO_S(true);
		Net.Send(LINE.GAME, MSGT.RAID, (byte)MSG.INDUN_UPDATE_COUNT_REQ, req);
	}

	// 대기
	public static void SendEnterWait()
	{
		// 입장횟수 체크 후 입장요청 보내기
		if (User.data.byRealRaidCnt <= 0)
		{
			//일반 메시지 박스 띄워주기
			MsgBox.Open(eMsgBoxType.TwoButton, string.Format(KW.Get("STR_RAID_STRING07"), 20), "default", eCmd.RD_ResetRealRaidCnt,
					eCmd.CloseMsgBox);
			return;
		}

		// 결성 시 필요한 빈칸은 6칸
		if (User.GetEmptyItemSlotCnt() < 6)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_30"), "default", eCmd.CloseMsgBox
				, eCmd.CloseMsgBox);
			return;
		}

		// A stage from SetStageInfo is required; without one, nothing is sent.
		if (Stage.m_Stage == null || Stage.m_Stage.tbl == null)
			return;

		// While the battle line is disconnected, this call only opens the connection and sends
		// nothing. Entering the waiting room then takes a second call once the line is connected.
		if(NETWORK.Net.m_Net[(int)LINE.BATTLE].m_eConnectState == NETWORK.CONNECT_STATE.DISCONNECT)
		{
			bool bReq = NETWORK.Net.Connect(LINE.BATTLE, NETWORK.Net.m_BattleServer.szDomainName, NETWORK.Net.m_BattleServer.szAddr, NETWORK.Net.m_BattleServer.wPort, new NETWORK.Network.ConnectCallback(NETWORK.Net.ConnectCallback));
		}
		else
		{
			// The request carries the player's id and the selected stage index, so m_SeletedStage
			// must be non-null here.
			INDUN_ENTER_WAIT_REQ_C_TO_S req = new INDUN_ENTER_WAIT_REQ_C_TO_S(true);
			req.nID_Fenvirio	= User.data.nID_Fenvirio;
			req.nStageIdx	= m_SeletedStage.wIdx;

			// Global Battle 서버로 보내야 함
			Net.Send(LINE.BATTLE, MSGT.RAID, (byte)MSG.INDUN_ENTER_WAIT_REQ, req);
		}
	}

	public static void RecvEnterWait(ref INDUN_ENTER_WAIT_RES_S_TO_C recv)
	{
		// 실시간 레이드 UI가 없으면 걍 나가
		if (UIMgr.CurUIState != eUI.RealTimeRaid && UIMgr.CurUIState != eUI.RealRaidWating)
		{
			// Leaving the dungeon tells the server to drop this client, so a player who has moved
			// off the raid screens is not put into a waiting room.
			LeaveDungeon();
			return;
		}

		// On a failed result, all raid state is left untouched.
		if (recv.nResult == (int)INDUN_ENTER_WAIT_RES_S_TO_C.RESULT.FAIL)
		{
			return;
		}

		// From here on, battle packets carrying this dungeon index are accepted.
		m_nIndunIdx = recv.nInDunIdx;

		// 멤버정리하기
		m_bMaster = false;
		m_aMember.Clear();
		// Reads exactly five slots from recv.aMember. m_bMaster becomes true only when the slot
		// flagged master carries this player's name.
		for (int i = 0; i < 5; ++i)
		{
			CRaidMember member = new CRaidMember();
			member.UpdateData(new RAID_MEMBER_DATA(recv.aMember[i]));

			if (member.m_Data.byMaster == (byte)1 && member.m_Data.szName == User.data.chName)
				m_bMaster = true;

			m_aMember.Add(member);
		}

		// 스테이지 세팅해주기
		Stage.m_Stage.tbl = m_SeletedStage;

		// 대기화면 열기
		UIMgr.Show(eUI.RealRaidWating);
		// CpUI_RaidWating.m_This is read right after UIMgr.Show opens the waiting screen. The
		// stage name is picked from Name using Main.m_eLanguage as the index.
		Utility.SetTextWithFont(CpUI_RaidWating.m_This.m_ulStageName, m_SeletedStage.Name[(int)Main.m_eLanguage]);
	}

	/// <summary>
	/// Moves the master flag to the member whose name equals recv.szMasterName and clears it on
	/// every other slot. Example: the old master is slot 0 and the new name matches slot 2. Slot 2
	/// gets byMaster 1, and slot 0 gets byAI 1, so UpdateAISet then hands slot 0 to whichever
	/// client is master.
	/// </summary>
	public static void RecvMasterInfo(ref INDUN_MASTER_INFO_RES_S_TO_C recv)
	{
		if (recv.nResult == (int)INDUN_MASTER_INFO_RES_S_TO_C.RESULT.FAIL)
		{
			return;
		}

		// nOld stays -1 when no member is flagged master.
		int nOld = -1;
		for (int i = 0; i < 5; i++)
		{
			if (i >= m_aMember.Count)
				continue;

			//방장이었던 사람 찾기
			if (m_aMember[i].m_Data.byMaster != (byte)1)
				continue;

			nOld = i;
			break;
		}

		int nNew = -1;
		for (int i = 0; i < 5; i++)
		{
			if (i >= m_aMember.Count)
				continue;

			// If no name matches, nNew stays -1 and every slot ends up cleared. Nobody is then
			// marked master and no slot is switched to AI.
			if (m_aMember[i].m_Data.szName == recv.szMasterName)
			{
				m_aMember[i].m_Data.byMaster = 1;
				nNew = i;
			}
			else
				m_aMember[i].m_Data.byMaster = 0;
		}

		// 자리 바뀌었으면 이전 방장 AI로 바꾸기
		if (nOld != -1 && nNew != -1 && nOld != nNew)
			m_aMember[nOld].m_Data.byAI = 1;

		//방장인지 체크
		if (recv.szMasterName == User.data.chName)
			m_bMaster = true;
		else
			m_bMaster = false;

		// Reapplies unit control at once, so a new master takes over the enemies and the AI
		// allies.
		UpdateAISet(true);
	}

	/// <summary>
	/// Decides for each unit whether this client runs its AI and sends its actions. With bOn false,
	/// every unit is switched off. With bOn true, enemies run here only when this client is master,
	/// and this player's own ally always runs here. Other allies flagged AI in m_aMember run on the
	/// master, and allies whose member is not AI are switched off.
	/// </summary>
	static public void UpdateAISet(bool bOn)
	{
		int nCnt = 0;
		// 끌 경우 모두 끄기
		if (bOn == false)
		{
			CUnit unit = null;

			// Walks all units by index, skipping null or invalid entries.
			nCnt = UnitMgr.GetUnitCnt();
			for (int i = 0; i < nCnt; ++i)
			{
				unit = UnitMgr.GetUnitAt(i);
				if (unit == null|| false == unit.bValid)
					continue;

				unit.m_bAI = false;
				unit.m_bSendPacket = false;
			}

			return;
		}

		// 적들은 일단 모두 끄기
		{
			CUnit unit = null;

			nCnt = UnitMgr.GetEnemyCnt();
			for (int i = 0; i < nCnt; ++i)
			{
				unit = UnitMgr.GetEnemyAt(i);
				if (unit == null || false == unit.bValid)
					continue;

				// 방장이 아니면 전부 끄기
				if(m_bMaster == false)
				{
					unit.m_bAI = false;
					unit.m_bSendPacket = false;
				}
				else
				{
					unit.m_bAI = true;
					unit.m_bSendPacket = true;
				}
			}
		}

		// 어다이
		{
			CUnit unit = null;

			nCnt = UnitMgr.GetAllyCnt();
			for (int i = 0; i < nCnt; ++i)
			{
				unit = UnitMgr.GetAllyAt(i);
				if (unit == null || false == unit.bValid)
					continue;

				// 내가 추가되어 있는지부터 골라낸다(다른 사람의 파티원일 수 있으니까)
				int idx = (int)unit.m_ePartyPos;
				// Party positions outside 0 to 4 have no m_aMember slot, so those units are left
				// unchanged.
				if (idx < 0 || idx >= 5)
					continue;

				// 내꺼는 내가 조종
				if(m_aMember[idx].m_Data.szName == User.data.chName)
				{
					unit.m_bAI = true;
					unit.m_bSendPacket = true;
					continue;
				}

				// 이 사람은 AI인데 방장이 나요!
				// 이 사람은 AI인데 방장아님.. ^.^;
				if(m_aMember[idx].m_Data.byAI == 0)
				{
					unit.m_bAI = false;
					unit.m_bSendPacket = false;
				}
				else if(m_bMaster)
				{
					unit.m_bAI = true;
					unit.m_bSendPacket = true;
				}
				else
				{
					unit.m_bAI = false;
					unit.m_bSendPacket = false;
				}
			}
		}
		
	}

	/// <summary>
	/// Clears the local raid state first. It asks the server to remove this client only when the
	/// battle line is not disconnected. It does not disconnect; LeaveDungeonRes does that.
	/// </summary>
	public static void LeaveDungeon()
	{
		m_bMaster = false;
		m_nIndunIdx = -1;
		m_bBattleStart = false;
		
		if (NETWORK.Net.m_Net[(int)LINE.BATTLE].m_eConnectState != NETWORK.CONNECT_STATE.DISCONNECT)
		{
			INDUN_LEAVE_DUNGEON_REQ_C_TO_S req = new INDUN_LEAVE_DUNGEON_REQ_C_TO_S(true);
			Net.Send(LINE.BATTLE, MSGT.RAID, (byte)MSG.INDUN_LEAVE_DUNGEON_REQ, req);
		}
	}

	/// <summary>
	/// Only when the battle scene is mid-fight on a real-time raid stage does it switch every unit
	/// off and offer a return to the lobby. In any other state it just drops the battle line.
	/// </summary>
	public static void LeaveDungeonRes(ref INDUN_LEAVE_DUNGEON_RES_S_TO_C recv)
	{
		// 전투씬인데 인던이 강제 종료되면 게임도 강제 종료
		if (eScene.Battle == SceneMgr.CurScene && Stage.m_Stage != null
			&& Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid
			&& Stage.m_eState == Stage.eState.Battle)
		{
			UpdateAISet(false);
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_RAID_STRING08"), "default", eCmd.ToLobby,
				eCmd.CloseMsgBox);
		}
		
		// Runs whichever branch was taken above.
		NETWORK.Net.Disconnect(LINE.BATTLE);
		m_bBattleStart = false;
	}
	
	// 입장
	public static void EnterRealTimeRaid(ref INDUN_ENTER_RES_S_TO_C recv)
	{
		// 실시간 레이드 UI가 없으면 걍 나가
		if (UIMgr.CurUIState != eUI.RealTimeRaid && UIMgr.CurUIState != eUI.RealRaidWating)
		{
			LeaveDungeon();
			return;
		}

		// Success does not mark the battle as started. RaidWating.StartCount begins the countdown,
		// and m_bBattleStart turns true only in StartBattle.
		if (recv.nResult == (int)INDUN_ENTER_WAIT_RES_S_TO_C.RESULT.SUCCESS)
		{
			m_bBattleStart = false;
			RaidWating.StartCount();
		}
	}

	/// <summary>
	/// Turns on the timeout watch and applies AI ownership. It also stamps the packet clock, so
	/// CoUpdate measures its 10 seconds from battle start rather than from a stale packet.
	/// </summary>
	public static void StartBattle(ref INDUN_START_BATTLE_RES_S_TO_C recv)
	{
		CenterMsg.Close();
		m_bBattleStart = true;
		UpdateAISet(true);
		m_fLastPacketRecvTime = Time.realtimeSinceStartup;
	}

	#region Battle Packet
	/// <summary>
	/// Packs a unit into one byte for battle packets. Allies use their party position, and enemies
	/// are offset by ePartyPos.CNT: if CNT were 5, the enemy at position 2 would become 7. Null and
	/// any other unit type give byte.MaxValue.
	/// </summary>
	public static byte GetUnitIdx(CUnit unit)
	{
		if (unit == null)
			return byte.MaxValue;

		switch(unit.UnitType)
		{
			case eUnitType.Ally:
				return (byte)unit.m_ePartyPos;
			case eUnitType.Enemy:
				return (byte)((int)ePartyPos.CNT + (int)unit.m_ePartyPos);
		}

		return (byte.MaxValue);
	}

	/// <summary>
	/// Reverses GetUnitIdx. A value below CNT looks up an ally, CNT up to 2×CNT−1 looks up the
	/// enemy at byIdx−CNT, and anything else returns null.
	/// </summary>
	public static CUnit GetUnitByIdx(byte byIdx)
	{
		if(byIdx >=0 && byIdx < (int)ePartyPos.CNT)
			return UnitMgr.GetAlly((ePartyPos)byIdx);

		if (byIdx >=(int)ePartyPos.CNT && byIdx < (int)ePartyPos.CNT * 2)
			return UnitMgr.GetEnemy((ePartyPos)(byIdx - (int)ePartyPos.CNT));

		return null;
	}

	public static void RecvActMoveToPosRes(ref ACT_MOVE_RES_S_TO_C recv)
	{
		// Stamped before the dungeon checks, so even packets for another dungeon keep the timeout
		// from firing.
		m_fLastPacketRecvTime = Time.realtimeSinceStartup;

		if (m_nIndunIdx == -1)
			return;

		if (recv.nIndunIdx != m_nIndunIdx)
			return;

		CUnit unit = GetUnitByIdx(recv.byUnitIdx);
		if (unit == null || unit.CanAct() == false || unit.bValid == false || unit.ActCtrl == null)
			return;

		unit.m_ActTarget = null;

		// aValue holds x, y and z, and its fourth value goes to MoveToPos as the second argument.
		// byStyle is cast to the move style.
		Vector3 vPos = new Vector3(recv.aValue[0], recv.aValue[1], recv.aValue[2]);
		unit.ActCtrl.MoveToPos(vPos, recv.aValue[3], 0f, (CpActCtrl.eMoveStyle)recv.byStyle);
	}

	/// <summary>
	/// Replays a remote unit's action locally after stopping any move, and ignores dead units. A
	/// skill sets the Skill state. An attack also plays the attack sound and stores the target.
	/// Casting sets an end time, plays its sound, spawns a non-looping invoke effect, and keeps the
	/// casting effect on the unit.
	/// </summary>
	public static void RecvActActionRes(ref ACT_ACTION_RES_S_TO_C recv)
	{
		m_fLastPacketRecvTime = Time.realtimeSinceStartup;

		if (m_nIndunIdx == -1)
			return;

		if (recv.nIndunIdx != m_nIndunIdx)
			return;

		CUnit unit = GetUnitByIdx(recv.byActorIdx);
		if (unit == null || unit.bValid == false || unit.ActCtrl == null)
			return;

		if (unit.UnitState == eUnitState.Die)
			return;

		// 조작하는 것과 동일한 함수 호출
		unit.ActCtrl.StopMove();

		switch ((eAniType)recv.byAniType)
		{
			case eAniType.Skill_0:
			case eAniType.Skill_1:
			case eAniType.Skill_2:
			case eAniType.Skill_3:
			case eAniType.Skill_4:
			case eAniType.Skill_5:
			case eAniType.Skill_6:
				{
					unit.UnitState = eUnitState.Skill;
					unit.ActCtrl.Action((eAniType)recv.byAniType);
					break;
				}
			case eAniType.Attack:
				{
					unit.ActCtrl.Action((eAniType)recv.byAniType);
					SoundMgr.PlayGameEffectSound(unit.Tbl.AttackSound, 0, 1);

					CUnit targetUnit = GetUnitByIdx(recv.byTargetIdx);
					if (targetUnit == null || targetUnit.bValid == false || targetUnit.ActCtrl == null)
						break;

					unit.m_ActTarget = targetUnit;
					break;
				}
			case eAniType.Casting:
				{
					unit.UnitState = eUnitState.Casting;

					// Skill slots run from 0 to 6. An out-of-range slot leaves the unit in the
					// Casting state with no animation or effects.
					if (recv.bySkillIdx < 0 || recv.bySkillIdx >= 7)
						break;

					// Uses scaled Time.time. For example, a cast starting at 12.0 s with an
					// fCastingTime of 1.5 ends at 13.5 s.
					unit.m_fCastingEndTime = Time.time + unit.Skill[recv.bySkillIdx].tbl.fCastingTime;
					unit.ActCtrl.Action((eAniType)recv.byAniType);
					SoundMgr.PlayGameEffectSound(unit.Skill[recv.bySkillIdx].tbl.castingSound, 0, 1);

					CpEffectCtrl ectrl = EffectMgr.CreateEffect(unit.Skill[recv.bySkillIdx].tbl.invokeEffect, unit);
					if (ectrl != null)
						ectrl.bLoop = false;

					unit.m_CastingEffect = EffectMgr.CreateEffect(unit.Skill[recv.bySkillIdx].tbl.castingEffect, unit);
					break;
				}
		}
	}

	/// <summary>
	/// Fires a local bullet from the packet. With a valid skill slot, the bullet code and speed
	/// come from that skill; otherwise they come from the unit's basic attack. The target is null
	/// when its index decodes to no unit.
	/// </summary>
	public static void RecvActFireBulletRes(ref ACT_FIRE_BULLET_RES_S_TO_C recv)
	{

		m_fLastPacketRecvTime = Time.realtimeSinceStartup;
		if (m_nIndunIdx == -1)
			return;

		if (recv.nIndunIdx != m_nIndunIdx)
			return;

		CUnit unit = GetUnitByIdx(recv.byActorIdx);
		if (unit == null || unit.bValid == false || unit.ActCtrl == null)
			return;

		CActResult res = new CActResult();
		res.actor		= unit;
		res.bySkillIdx	= recv.bySkillIdx;
		if (recv.bySkillIdx >= 0 && recv.bySkillIdx < 7)
			res.skillTbl = unit.Skill[recv.bySkillIdx].tbl;
		
		res.target			= GetUnitByIdx(recv.byTargetIdx);
		res.DmgInfo.byCurHit= recv.byCurHit;
		res.DmgInfo.byHitCntMax = recv.byHitCntMax;

		float fSpeed = unit.ActCtrl.Speed_Attack_Bullet;
		string szBullet = unit.Tbl.BulletCode;

		if(res.skillTbl != null)
		{
			fSpeed = unit.ActCtrl.aSkillBulletSpeed[(int)res.bySkillIdx];
			if (res.skillTbl != null)
				szBullet = res.skillTbl.bullet;
		}

		Vector3 vPos = new Vector3(recv.aPos[0], recv.aPos[1], recv.aPos[2]);
		Vector3 vDir = new Vector3(recv.aDir[0], recv.aDir[1], recv.aDir[2]);
		CpBullet.FireBullet(res, szBullet, fSpeed, vPos, vDir);
	}

	public static void RecvActAttackRes(ref ACT_ATTACK_HIT_RES_S_TO_C recv)
	{

		m_fLastPacketRecvTime = Time.realtimeSinceStartup;
		// Both the actor and the target must decode to units. The serial and damage info are
		// passed to the attacker through RecvActAttack.
		CUnit units = GetUnitByIdx(recv.byActorIdx);
		CUnit unitt = GetUnitByIdx(recv.DmgInfo.byTargetIdx);
		if (units == null || unitt == null)
			return;

		// 방어탈착때문에. 
		units.m_ActTarget = unitt;

		CActResult res = new CActResult();
		res.nActSerial = recv.nActSerial;
		res.actor = units;
		res.target = unitt;
		res.type = eActResultType.eAttack;
		res.DmgInfo = recv.DmgInfo;

		units.RecvActAttack(res);
	}

	/// <summary>
	/// Flushes the caster's pending results first, then applies a single hit. The caster may be
	/// null and is still set as the actor. Slot 6 maps to eSkill_Sp_0, and slots outside 0 to 6
	/// leave the type at CNT.
	/// </summary>
	public static void RecvActSkillRes(ref ACT_SKILL_HIT_RES_S_TO_C recv)
	{
		m_fLastPacketRecvTime = Time.realtimeSinceStartup;

		CUnit caster = GetUnitByIdx(recv.byActorIdx);
		if(caster != null)
			caster.ProcActResultList();

		CSkillData skillTbl = SkillTbl.GetData(recv.wSkillIdx);
		if (skillTbl == null)
			return;

		eActResultType ered = eActResultType.CNT;
		if (recv.bySkillIdx >= 0 && recv.bySkillIdx < 7)
		{
			switch(recv.bySkillIdx)
			{
				case 0:  ered = eActResultType.eSkill_0; break;
				case 1:  ered = eActResultType.eSkill_1; break;
				case 2:  ered = eActResultType.eSkill_2; break;
				case 3:  ered = eActResultType.eSkill_3; break;
				case 4:  ered = eActResultType.eSkill_4; break;
				case 5:  ered = eActResultType.eSkill_5; break;
				case 6:  ered = eActResultType.eSkill_Sp_0; break;
					
			}
		}

		CUnit target = GetUnitByIdx(recv.DmgInfo.byTargetIdx);
		CActResult aRes = new CActResult();
		aRes.nActSerial = recv.nActSerial;
		aRes.actor = caster;
		aRes.target = target;
		aRes.type = ered;
		aRes.DmgInfo = recv.DmgInfo;
		aRes.skillTbl = skillTbl;

		CUnit.ProcActResult(aRes);
	}

	/// <summary>
	/// Works like RecvActSkillRes but for up to 32 hits. Entries whose target index decodes to no
	/// unit are skipped. A bad slot falls back to eSkill_0 here, not CNT.
	/// </summary>
	public static void RecvActSkillListRes(ref ACT_SKILL_HIT_LIST_RES_S_TO_C recv)
	{
		m_fLastPacketRecvTime = Time.realtimeSinceStartup;

		CUnit caster = GetUnitByIdx(recv.byActorIdx);
		if (caster != null)
			caster.ProcActResultList();

		CSkillData skillTbl = SkillTbl.GetData(recv.wSkillIdx);
		if (skillTbl == null)
			return;

		eActResultType ered = eActResultType.eSkill_0;
		if (recv.bySkillIdx >= 0 && recv.bySkillIdx < 7)
		{
			switch (recv.bySkillIdx)
			{
				case 0: ered = eActResultType.eSkill_0; break;
				case 1: ered = eActResultType.eSkill_1; break;
				case 2: ered = eActResultType.eSkill_2; break;
				case 3: ered = eActResultType.eSkill_3; break;
				case 4: ered = eActResultType.eSkill_4; break;
				case 5: ered = eActResultType.eSkill_5; break;
				case 6: ered = eActResultType.eSkill_Sp_0; break;

			}
		}

		for (int i = 0; i < 32; ++i)
		{
			CUnit target = GetUnitByIdx(recv.aDmgInfo[i].byTargetIdx);
			if (target == null)
				continue;

			CActResult aRes = new CActResult();
			aRes.nActSerial = recv.nActSerial;
			aRes.actor = caster;
			aRes.target = target;
			aRes.type = ered;
			aRes.DmgInfo = recv.aDmgInfo[i];
			aRes.skillTbl = skillTbl;

			CUnit.ProcActResult(aRes);
		}
	}

	#endregion
}



public class SelectRaid
{
	public static CpUI_SelectRaid m_CpUI_SelectRaid = null;

	public static void Show(bool bShow, int nUIState = 0, int nUnitIdx = 0, bool bDestroyImmediately = false)
	{
		// The UI is always shown with state 0.
		m_CpUI_SelectRaid = CpUI_SelectRaid.Show(bShow, 0);
	}

	/// <summary>
	/// Always uses stage DES_00 and sets up the stage and party screen as SetStageInfo does. It
	/// then requests explorer info instead of making a temporary party.
	/// </summary>
	public static void OpenPartyRTRaid()
	{
		Stage.m_Stage = new CStage();
		Stage.m_Stage.tbl = StageTbl.GetData((ushort)STAGE_LIST.DES_00); // 2000
		Party.m_nCurrentStageIndex = (int)STAGE_LIST.DES_00;

		CpUI_PartyEx.UIState = CpUI_PartyEx.eState.EnterRealTimeRaid;

		Party.SendExplorerInfoReq((int)STAGE_LIST.DES_00);
	}
}
