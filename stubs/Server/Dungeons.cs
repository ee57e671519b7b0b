// Stands in for the game server's dungeons: battle arena, wanted, endless dungeon, labyrinth, event and defense dungeons.
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public partial class StandInUser
{
	public int nDefenseClear;					// the defense dungeon open next (one past the last cleared)
	public byte[] byEventDungeon = new byte[5];	// each event dungeon's floors cleared
}

public partial class StandInServer
{
	[Fills("USERINFO_RES_S_TO_C")]
	void FillDungeonUser(object req, object res)
	{
		object u = Get(res, "u");
		Set(u, "nDefenseClear", User.nDefenseClear);
		Set(u, "byEventDungeon", User.byEventDungeon.Clone());
		Set(res, "u", u);
	}

	// A won dungeon stage is the user's progress there; the reply carries it (the client takes it from every reward).
	[Fills("BATTLE_REWARD_RES_S_TO_C")]
	void FillDungeonReward(object req, object res)
	{
		CStageData stage = CurStage();
		if ((byte)Get(req, "byWin") == 1 && stage != null && (int)Get(res, "nResult") == 0)
		{
			if (stage.StageType == eStageType.DefenseDungeon)
				User.nDefenseClear = Math.Max(User.nDefenseClear, stage.wIdx + 1);
			else if (stage.StageType == eStageType.EventDungeon)
			{
				// EventD<dungeon 1-3><floor 01-03>
				int nDungeon = stage.Code[6] - '1', nFloor = int.Parse(stage.Code.Substring(7));
				User.byEventDungeon[nDungeon] = (byte)Math.Max(User.byEventDungeon[nDungeon], nFloor);
			}
		}
		Set(res, "nDefenseClear", User.nDefenseClear);
		for (int i = 0; i < User.byEventDungeon.Length; ++i)
			Set(res, "byEventDungeon_" + i, User.byEventDungeon[i]);
	}
}
