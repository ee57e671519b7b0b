using UnityEngine;
using Xunit;

// The dungeons from the lobby, as the Player presses them, each fought on the server stand-in to its result.
[Collection("Game")]
public class DungeonTests
{
	// From the party screen the dungeon opened: the battle, frames until the stage shows its reward.
	static void FightFromTheParty()
	{
		GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Party);
		GameStart.Press(eCmd.PT_EnterBattle);
		GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Battle);
		GameStart.Frames(30);
		if (Stage.m_Stage.tbl.StageType == eStageType.DefenseDungeon)
			GameStart.Press(eCmd.BA_CloseDefeceInfo);		// its guide, shown once
		GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);
		Assert.Equal((byte)1, Stage.m_Result.byWin);
	}

	[Fact]
	public void DefenseDungeonIsChosenFromItsListAndFought()
	{
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.DD_Open);
			GameStart.Press(eCmd.DD_Select, 3);		// the list's second row
			Assert.Equal("DefDg0001", DefenseDungeon.m_DefenseTbl.Code);
			GameStart.Press(eCmd.DD_Enter);
			FightFromTheParty();
			Assert.Equal(StageTbl.GetData("DefDg0001").wIdx + 1, User.data.nDefenseClear);
		});
	}

	[Fact]
	public void EventDungeonOpensFromTheLobbyAndItsFirstFloorIsFought()
	{
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.ToEventDungeon);
			Assert.Equal("EventD101", EventDungeonMgr.tbl.Code);
			GameStart.Press(eCmd.PT_OpenEventDungeon);
			FightFromTheParty();
			Assert.Equal(1, User.data.byEventDungeon[0]);
		});
	}
}
