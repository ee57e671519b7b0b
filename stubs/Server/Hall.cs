// Stands in for the game server's hall of heroes rooms: a room's battle info (its boss and records) and the entry to its fight.
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public partial class StandInUser
{
	public long nRoomSerial;		// the room whose fight it entered last
	public Dictionary<long, BATTLE_RECORD_INFO_S> aRoomRecord = new Dictionary<long, BATTLE_RECORD_INFO_S>();	// its fights and damage in each room, by serial
	public Dictionary<long, int[]> aRoomHp = new Dictionary<long, int[]>();	// each room's mobs' health as its last fight left them, by serial
	public Dictionary<long, byte> aRoomPaid = new Dictionary<long, byte>();	// each room's rewards taken, by serial: bit 0 its reward, bit 1 the additional
}

public partial class StandInServer
{
	// The user's room of that serial, if any.
	BATTLE_ROOM_DATA_S? FindRoom(long serial)
	{
		int i = User.aRoom.FindIndex(r => r.RoomSerial == serial);
		return i < 0 ? (BATTLE_ROOM_DATA_S?)null : User.aRoom[i];
	}

	// A room's mobs: its stage's first mob group at the room's level, the boss (nBossCode) leading, at the health its last
	// fight left them (full before its first, none once cleared).
	MOB_GEN_INFO_S[] RoomMobs(BATTLE_ROOM_DATA_S room)
	{
		MOB_GEN_INFO_S[] aMob = new MOB_GEN_INFO_S[6];
		int[] aHp;
		User.aRoomHp.TryGetValue(room.RoomSerial, out aHp);
		CMobGenInfo group = StageTbl.GetData(room.wStageIdx).aMobInfo[0];
		for (int i = 0; i < aMob.Length; ++i)
		{
			CUnitData unit = UnitTbl.GetData(group.aMobCode[i]);
			if (unit == null)
				continue;
			UNIT_DATA_S mob = new UNIT_DATA_S();
			mob.wIdx = unit.wIdx;
			mob.byLevel = (byte)room.wBaseLv;
			aMob[i].m_byLv = mob.byLevel;
			aMob[i].m_wIdx = mob.wIdx;
			aMob[i].m_nHp_Max = (int)Ability(mob)[(int)eAbility.Health_Max];
			aMob[i].m_nHp = room.byState == BATTLE_ROOM_STATE.CLEARED ? 0 : aHp != null ? aHp[i] : aMob[i].m_nHp_Max;
			aMob[i].m_byLeader = (byte)(i == group.nBossCode ? 1 : 0);
		}
		return aMob;
	}

	// The user's record in a room: its name, level and party leader, its fights and damage there.
	BATTLE_RECORD_INFO_S RoomRecord(long serial)
	{
		BATTLE_RECORD_INFO_S record;
		User.aRoomRecord.TryGetValue(serial, out record);
		UNIT_DATA_S? leader = User.PartyUnit(0);
		record.RoomSerial = serial;
		record.szName = User.strName;
		record.byLv = (byte)User.byLevel;
		record.wUnitIdx = leader == null ? (ushort)0 : leader.Value.wIdx;
		record.byUnitLv = leader == null ? (byte)0 : leader.Value.byLevel;
		return record;
	}

	// A room's battle info (BR_INFO, BATTLE 28 -> 30): the room, its boss and mobs, and the user's record in it.
	[Handles(MSGT.BATTLE, (int)MSGT_BATTLE._BR_INFO_REQ_C_TO_S)]
	bool BattleRoomInfo(PACKET p)
	{
		BATTLE_ROOM_DATA_S? room = Tables() ? FindRoom(Request<BATTLE_ROOM_INFO_REQ_C_TO_S>(p).RoomSerial) : null;
		BATTLE_ROOM_INFO_RES_S_TO_C res = (BATTLE_ROOM_INFO_RES_S_TO_C)NewReply(MSGT.BATTLE, (int)MSGT_BATTLE._BR_INFO_RES_S_TO_C);
		if (room == null)
			res.nResult = (int)NET_RESULT.RES_INVALID_BATTLE_ROOM;
		else
		{
			res.BRData = room.Value;
			MOB_GEN_INFO_S[] aMob = RoomMobs(room.Value);
			for (int i = 0; i < aMob.Length; ++i)
			{
				res.aLv[i] = aMob[i].m_byLv;
				res.aIdx[i] = aMob[i].m_wIdx;
				res.aHp[i] = aMob[i].m_nHp;
				res.aHp_Max[i] = aMob[i].m_nHp_Max;
				res.aLeader[i] = aMob[i].m_byLeader;
			}
			res.byCnt = 1;
			res.aBRInfo[0] = RoomRecord(room.Value.RoomSerial);
		}
		Push(MSGT.BATTLE, (int)MSGT_BATTLE._BR_INFO_RES_S_TO_C, res);
		return true;
	}

	// The entry to a room's fight (ENTER_BATTLE_ROOM, BATTLE 24 -> 25): the room's stage, the user's party and the room's mobs.
	[Handles(MSGT.BATTLE, (int)MSGT_BATTLE._ENTER_BATTLE_ROOM_REQ_C_TO_S)]
	bool EnterBattleRoom(PACKET p)
	{
		BATTLE_ROOM_DATA_S? room = Tables() ? FindRoom(Request<ENTER_BATTLE_ROOM_REQ_C_TO_S>(p).RoomSerial) : null;
		object res = NewReply(MSGT.BATTLE, (int)MSGT_BATTLE._ENTER_BATTLE_ROOM_RES_S_TO_C);
		if (room == null || room.Value.byState != BATTLE_ROOM_STATE.ONGOING)
			Set(res, "nResult", (int)NET_RESULT.RES_INVALID_BATTLE_ROOM);
		else
		{
			User.wStageIdx = room.Value.wStageIdx;
			User.byStageType = (byte)eStageType.HallOfHeroes;
			User.nProcCnt = 1;		// the fight meets the room's mobs at once (no explore): its stage's one step
			User.nRoomSerial = room.Value.RoomSerial;
			Set(res, "Serial", room.Value.RoomSerial);
			Set(res, "wStageIdx", room.Value.wStageIdx);
			Set(res, "aMobGenInfo", RoomMobs(room.Value));
			Set(res, "byOwner", (byte)(room.Value.szCreater == User.strName ? 1 : 0));
			FillParty(res);
		}
		Push(MSGT.BATTLE, (int)MSGT_BATTLE._ENTER_BATTLE_ROOM_RES_S_TO_C, res);
		return true;
	}

	// One fight more in the room's record (its serial), its damage added
	void RecordFight(long serial, int nDmg)
	{
		BATTLE_RECORD_INFO_S record;
		User.aRoomRecord.TryGetValue(serial, out record);
		++record.wBattleCnt;
		record.nAccumDmg += nDmg;
		User.aRoomRecord[serial] = record;
	}

	// A room's fight over (BATTLE_ROOM_REWARD, BATTLE 21): the user's fight and damage in it kept, and its mobs' health left
	// (the client sends the mobs it met, in their slots' order). Not answered here: the battle reward (BATTLE 22) answers it.
	[Handles(MSGT.BATTLE, (int)MSGT_BATTLE._BATTLE_ROOM_REWARD_REQ_C_TO_S)]
	bool BattleRoomResult(PACKET p)
	{
		BATTLE_ROOM_REWARD_REQ_C_TO_S req = Request<BATTLE_ROOM_REWARD_REQ_C_TO_S>(p);
		BATTLE_ROOM_DATA_S? room = Tables() ? FindRoom(User.nRoomSerial) : null;
		if (room == null)
			return false;
		RecordFight(room.Value.RoomSerial, req.nAccumDmg);
		MOB_GEN_INFO_S[] aMob = RoomMobs(room.Value);
		int[] aHp = new int[aMob.Length];
		for (int i = 0, j = 0; i < aMob.Length; ++i)
			if (aMob[i].m_nHp > 0 && j < req.aMobGenInfo.Length)
				aHp[i] = Math.Max(req.aMobGenInfo[j++].m_nHp, 0);
		User.aRoomHp[room.Value.RoomSerial] = aHp;
		return false;
	}

	// A room's fight won: the room cleared, the user its MVP.
	[Fills("BATTLE_REWARD_RES_S_TO_C")]
	void RoomReward(object req, object res)
	{
		CStageData stage = CurStage();
		int i = User.aRoom.FindIndex(r => r.RoomSerial == User.nRoomSerial);
		if (stage == null || stage.StageType != eStageType.HallOfHeroes || i < 0 || ((BATTLE_REWARD_REQ_C_TO_S)req).byWin != 1)
			return;
		BATTLE_ROOM_DATA_S room = User.aRoom[i];
		room.byState = BATTLE_ROOM_STATE.CLEARED;
		room.szMvp = User.strName;
		User.aRoom[i] = room;
	}
	// A cleared room's reward (BATTLE_RECORD_REWARD, BATTLE 31 -> 32), each once (byAdditionalReward 0: its stage's gold; 1:
	// the additional reward, a hero stone of its boss, the stone whose makeCode is its stage), in the reward slots the client
	// reads, with the room's serial; a room not the user's or not cleared is refused, a reward taken already answered so.
	[Handles(MSGT.BATTLE, (int)MSGT_BATTLE._BATTLE_RECORD_REWARD_REQ_C_TO_S)]
	bool RoomRewardClaim(PACKET p)
	{
		BATTLE_RECORD_REWARD_REQ_C_TO_S req = Request<BATTLE_RECORD_REWARD_REQ_C_TO_S>(p);
		BATTLE_ROOM_DATA_S? room = Tables() ? FindRoom(req.RoomSerial) : null;
		object res = NewReply(MSGT.BATTLE, (int)MSGT_BATTLE._BATTLE_RECORD_REWARD_RES_S_TO_C);
		Set(res, "RoomSerial", req.RoomSerial);
		Set(res, "byAdditionalReward", req.byAdditionalReward);
		byte byBit = (byte)(req.byAdditionalReward == 1 ? 2 : 1), byPaid;
		User.aRoomPaid.TryGetValue(req.RoomSerial, out byPaid);
		if (room == null || room.Value.byState != BATTLE_ROOM_STATE.CLEARED)
			Set(res, "nResult", (int)NET_RESULT.RES_INVALID_BATTLE_ROOM);
		else if ((byPaid & byBit) != 0)
			Set(res, "nResult", (int)NET_RESULT.RES_ALREADY_RECEIVED_REWARD);
		else
		{
			User.aRoomPaid[req.RoomSerial] = (byte)(byPaid | byBit);
			CStageData stage = StageTbl.GetData(room.Value.wStageIdx);
			REWARD_S[] aReward = (REWARD_S[])Get(res, "aReward");
			if (byBit == 1)
				PayGold("IGold0000", stage.nRewardMoney, aReward, 0);
			for (int w = 1; byBit == 2 && w <= ushort.MaxValue; ++w)
			{
				CItemData stone = ItemTbl.GetData((ushort)w);
				if (stone != null && stone.itemType == eItemType.HeroStone && stone.makeCode == stage.Code)
				{
					aReward[0] = Reward(Give(stone.code, 1), 1);
					break;
				}
			}
			Set(res, "byReward", 1);
			Log("[server] room " + req.RoomSerial + " reward " + (byBit == 1 ? "gold " + stage.nRewardMoney : "stone") + " paid");
		}
		Push(MSGT.BATTLE, (int)MSGT_BATTLE._BATTLE_RECORD_REWARD_RES_S_TO_C, res);
		return true;
	}
}
