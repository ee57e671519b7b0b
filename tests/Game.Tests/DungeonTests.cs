using System.Linq;
using NETWORK.Protocol;
using Xunit;

// The dungeons from the lobby, as the Player presses them, each fought on the server stand-in to its result.
[Collection("Game")]
public class DungeonTests
{
	// From the party screen the dungeon opened (from the lobby or from a reward screen): the battle begun anew (its first
	// explore asked; the defense dungeon's guide, which alice has seen, holds none back), frames until the stage shows its reward.
	static void FightFromTheParty()
	{
		GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Party);
		System.Func<int> explores = () => ServerFixture.Server.Received(MSGT.EXPLORE, (int)MSGT_EXPLORE._START_EXPLORE_REQ_C_TO_S);
		int nExplores = explores();
		GameStart.Press(eCmd.PT_EnterBattle);
		GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Battle && explores() > nExplores);
		GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);
		Assert.Equal((byte)1, Stage.m_Result.byWin);
	}

	// The damage the party took in the fight just ended (its units' statistics): the enemy's hits that landed, a swing
	// being cut by a hit that flinches its unit (a roll of 1..1000 above the unit's Tenacity)
	static float PartyTaken()
	{
		float fTaken = 0;
		for (int i = 0; i < UnitMgr.GetAllyCnt(); ++i)
			fTaken += UnitMgr.GetAllyAt(i).m_aStatistic[(int)eStatistic.TakenDmg];
		return fTaken;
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

	// A defense dungeon whose skill in slot 5 (past the party's five unit slots) is ready: the battle screen's refresh of
	// the defense cooldowns, each frame, shows it ready, and the fight goes on to its result.
	[Fact]
	public void DefenseDungeonSkillInALaterSlotIsShownReady()
	{
		GameStart.InLobby(() =>
		{
			CDefenseDungeonData tbl = DefenseDungeonTbl.GetData("DefDg0001");
			tbl.aSkillCode[5] = "Lire0_Skill1";
			try
			{
				GameStart.Press(eCmd.DD_Open);
				GameStart.Press(eCmd.DD_Select, 3);		// the list's second row, DefDg0001
				GameStart.Press(eCmd.DD_Enter);
				GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Party);
				GameStart.Press(eCmd.PT_EnterBattle);
				GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Battle && Stage.m_eState == Stage.eState.Battle, 30 * 60);
				CpUI_Battle.GetThis().Update_DefenseSkillCoolTime();
				Assert.Equal(0f, CpUI_Battle.GetThis().m_DefenseSkill[5].m_usSkill_BG.fillAmount);
				GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);
			}
			finally
			{
				tbl.aSkillCode[5] = "-1";
			}
		});
	}

	[Fact]
	public void EventDungeonOpensFromTheLobbyAndItsFirstFloorsAreFoughtInTurn()
	{
		GameStart.InLobby(() =>
		{
			Assert.True(CpUI_TrayUserInfo.m_This.m_goEventDungeon.activeSelf);		// the lobby's event button (ControlData)
			GameStart.Press(eCmd.ToEventDungeon);
			Assert.Equal("EventD101", EventDungeonMgr.tbl.Code);
			GameStart.Press(eCmd.PT_OpenEventDungeon);
			FightFromTheParty();
			Assert.Equal(1, User.data.byEventDungeon[0]);

			// back on the reward screen's way; the screen's next floor button; floor 2 entered and won
			GameStart.Press(eCmd.ToEventDungeon);
			GameStart.Frames(30);
			CpUI_EventDungeon.m_This.BtnDownNextFloor();
			GameStart.Press(eCmd.PT_OpenEventDungeon);
			FightFromTheParty();
			Assert.Equal(2, User.data.byEventDungeon[0]);
		});
	}

	[Fact]
	public void WantedPosterIsFoughtWithATryAndTheTriesAreBoughtAgain()
	{
		ServerFixture.Server.User.nGem = 1000;		// the reset's gems, whatever other tests spent
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.ToWanted);
			GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Wanted);
			Assert.Equal(2, WantedSys.GetValidWantedCount());
			// the second poster, a try a fight, until none is left: the next fight entered straight from the reward screen
			float fTaken = 0;
			while (User.data.byWantedCnt > 0)
			{
				int nTries = User.data.byWantedCnt, nPieces = User.GetPieceCnt("Piece1");
				GameStart.Press(eCmd.WT_EnterWanted, 3);
				Assert.Equal("Wanted01", Stage.m_Stage.code);
				FightFromTheParty();
				fTaken += PartyTaken();
				Assert.Equal(nTries - 1, User.data.byWantedCnt);
				Assert.Equal(nPieces + 10, User.GetPieceCnt("Piece1"));		// the poster's reward: 10 of Mari's pieces
				GameStart.Press(eCmd.ToWanted);		// the reward screen's way back
				GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Wanted);
			}
			Assert.True(fTaken > 0);		// the slimes landed hits
			// with none, a poster offers the reset, which restores the tries for its gems
			GameStart.Press(eCmd.WT_EnterWanted, 3);
			Assert.True(MsgBox.bShow);
			int nGem = User.data.nGem, nPrice = 100 * (User.data.byWantedResetCnt + 1);
			GameStart.Press(eCmd.WT_InitRemainCnt);
			GameStart.RunUntil(() => User.data.byWantedCnt == 2);
			Assert.Equal(nGem - nPrice, User.data.nGem);
		});
	}

	// the arena screen, from the lobby or the reward screen (its rank request is dropped within 2 s of the last), its rivals'
	// search run to its end (its last request, the counts, answered: a challenge pressed before it would be entered twice)
	static void ToBattleArena()
	{
		System.Threading.Thread.Sleep(System.Math.Max(0, 2100 - (int)(System.DateTime.Now - BattleArena.dtRefresh).TotalMilliseconds));
		int nCounts = ServerFixture.Server.Received(MSGT.BATTLEARENA, 18);
		GameStart.Press(eCmd.ToBattleArena);
		GameStart.RunUntil(() => UIMgr.CurUIState == eUI.BattleArena && ServerFixture.Server.Received(MSGT.BATTLEARENA, 18) > nCounts);
		GameStart.Frames(30);
	}

	[Fact]
	public void ArenaRivalIsFoughtUntilNoTryIsLeftRankedRecordedAndTheGradesRewardPaidOnce()
	{
		GameStart.InLobby(() =>
		{
			ToBattleArena();
			Assert.Equal("Ruby", BattleArena.m_aEnemy[0].strName);
			int nFights = 0;
			float fTaken = 0;
			for (; User.data.byBattleArenaCnt > 0; ++nFights)
			{
				int nTries = User.data.byBattleArenaCnt;
				GameStart.Press(eCmd.EnterBattleArena);
				GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Battle);
				GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);
				Assert.Equal((byte)1, Stage.m_Result.byWin);
				fTaken += PartyTaken();
				ToBattleArena();
				GameStart.RunUntil(() => User.data.byBattleArenaCnt == nTries - 1);
			}
			Assert.True(fTaken > 0);		// the rival landed hits
			// no try left: refused with the client's box, no battle
			GameStart.Press(eCmd.EnterBattleArena);
			GameStart.RunUntil(() => MsgBox.bShow);
			Assert.Equal(eScene.Lobby, SceneMgr.CurScene);
			GameStart.Press(eCmd.CloseMsgBox);

			// the won fight took the rival's rank: both in the rank list, the fights in the record
			Assert.Equal(19, User.BattleArenaData.nRanking);
			GameStart.Press(eCmd.BA_Show_Ranking);
			GameStart.RunUntil(() => BattleArena.m_aRankData.Count == 2);
			Assert.Equal(new[] { "alice", "Ruby" }, BattleArena.m_aRankData.ConvertAll(r => r.szUserName).ToArray());
			// the user's row's info: its level, and its first arena party's leader in the big icon
			GameStart.Press(eCmd.BA_Show_UserInfo, 2);
			GameStart.RunUntil(() => CpUI_BattleArena_UserInfo.m_This != null);
			Assert.Equal(User.data.byLevel, BattleArena.m_BAUserInfo.nLv);
			Assert.Equal(User.aParty[(int)eParty.BattleArena][0].Leader.data.Serial, BattleArena.m_BAUserInfo.CurParty.Leader.data.Serial);
			GameStart.Press(eCmd.BA_Close_UserInfo);
			GameStart.Press(eCmd.BA_Show_Record);
			GameStart.RunUntil(() => BattleArena.m_aRecordData.Count >= nFights && nFights > 0);
			Assert.Equal("Ruby", BattleArena.m_aRecordData[0].szTargetName);
			Assert.Equal((byte)1, BattleArena.m_aRecordData[0].byResut);

			// the grade's reward (silver 3: 400 gold), paid once: a second claim is refused with the client's box
			int nMoney = User.data.nMoney;
			GameStart.Press(eCmd.BA_Receive);
			GameStart.RunUntil(() => User.data.nMoney != nMoney);
			Assert.Equal(nMoney + 400, User.data.nMoney);
			GameStart.Press(eCmd.BA_Receive);
			GameStart.RunUntil(() => MsgBox.bShow);
			Assert.Equal(nMoney + 400, User.data.nMoney);
			GameStart.Press(eCmd.CloseMsgBox);
		});
	}

	// The endless dungeon's run from its info screen, with the party screen's auto party: the first floor won goes on to the
	// next, the boss floor, whose win ends the run on its reward.
	static void FightEndlessDungeonRun()
	{
		GameStart.Press(eCmd.ED_OpenEndlessDungeonInfo, 0);
		GameStart.RunUntil(() => UIMgr.CurUIState == eUI.EndlessDungeon && User.EndlessDungeon.szUserName == "alice");
		GameStart.Press(eCmd.ED_ShowSelectParty);
		GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Party);
		Assert.Equal(CpUI_PartyEx.eState.EnterEndlessDungeon, CpUI_PartyEx.UIState);
		GameStart.Press(eCmd.PT_SimpleAutoParty);
		GameStart.Press(eCmd.PT_EnterEndlessDungeon);
		GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Battle);
		GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);
		Assert.Equal("Edg000001", Stage.m_Stage.tbl.Code);
	}

	[Fact]
	public void EndlessDungeonRunIsFoughtAndItsRecordAndRewardUpdate()
	{
		GameStart.InLobby(() =>
		{
			FightEndlessDungeonRun();

			// the info screen shows the run as the best record (floor 1, stage 2), its reward due
			GameStart.Press(eCmd.ED_Leave);
			GameStart.RunUntil(() => UIMgr.CurUIState == eUI.EndlessDungeon);
			Assert.Equal("1-2", EndlessDungeon.m_CpUI_EndlessDungeon.m_Label_MyInfo_Best_Record_Floor.text);
			Assert.Equal(1, User.EndlessDungeon.byRewardState);
			int nMoney = User.data.nMoney;
			System.DateTime cur = new System.DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);
			GameStart.Press(eCmd.ED_ReceiveReward);
			if (cur.Hour == 0 && cur.Minute < 30)
			{
				Assert.True(MsgBox.bShow);		// the client pauses the claims for the half hour after its midnight
				return;
			}
			GameStart.RunUntil(() => User.EndlessDungeon.byRewardState == 0);
			Assert.Equal(nMoney + 500, User.data.nMoney);		// the tier of the whole (100%)
		});
	}

	[Fact]
	public void LabyrinthFloorIsWonAndTheNextFloorOpens()
	{
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.ToLabyrinth);
			GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Labyrinth);
			int nFloor = Labyrinth.m_nCurFloor;
			Assert.Equal(nFloor, User.data.labyrinth_clear_data[0]);		// the first dungeon, at its next floor
			Assert.Equal("Laby" + nFloor.ToString("D5"), User.aArea[Labyrinth.m_nAreaIdx].aStage[nFloor].code);
			GameStart.Press(eCmd.PT_OpenLabyrinth);
			FightFromTheParty();
			GameStart.RunUntil(() => User.data.labyrinth_clear_data[0] == nFloor + 1);

			// back on the reward screen's way; the screen's next floor button; that floor is entered now
			GameStart.Press(eCmd.ToLabyrinth);
			GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Labyrinth);
			GameStart.Frames(30);
			CpUI_Labyrinth.m_This.BtnDownNextFloor();
			Assert.Equal(nFloor + 1, Labyrinth.m_nCurFloor);
			GameStart.Press(eCmd.PT_OpenLabyrinth);
			GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Party);
			Assert.Equal("Laby" + (nFloor + 1).ToString("D5"), Stage.m_Stage.code);

			// the second dungeon from its slot: its area (27), its own next floor
			GameStart.Press(eCmd.ToLabyrinth);
			GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Labyrinth);
			GameStart.Frames(30);
			CpUI_Labyrinth.m_This.m_aDungeonListItem[1].DownBtnAndSelectDungeon();
			Assert.Equal(27, Labyrinth.m_nAreaIdx);
			Assert.Equal(User.data.labyrinth_clear_data[1], Labyrinth.m_nCurFloor);
			GameStart.Press(eCmd.PT_OpenLabyrinth);
			GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Party);
			Assert.Equal(User.aArea[27].aStage[Labyrinth.m_nCurFloor].code, Stage.m_Stage.code);
		});
	}

	// The boss floor's result goes on to the next floor (SC_GoToNextFloor): the third floor fought, then the second boss
	// floor to its result, the run's record (1-4). The stand-in's record is left as it was found.
	[Fact]
	public void EndlessDungeonBossFloorLeadsToTheThirdFloorFought()
	{
		StandInUser user = ServerFixture.Server.User;
		int nFloor = user.nEndlessFloor, nBest = user.nEndlessBestFloor;
		long nTime = user.nEndlessTime, nBestTime = user.nEndlessBestTime;
		byte byReward = user.byEndlessReward;
		GameStart.InLobby(() =>
		{
			FightEndlessDungeonRun();

			GameStart.Press(eCmd.SC_GoToNextFloor);
			GameStart.RunUntil(() => Stage.m_Stage.tbl.Code == "Edg000002" && Stage.m_eState == Stage.eState.Battle, 30 * 60);
			GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);
			Assert.Equal("Edg000003", Stage.m_Stage.tbl.Code);
			Assert.Equal((byte)1, Stage.m_Result.byWin);
			GameStart.Press(eCmd.ED_Leave);
			GameStart.RunUntil(() => UIMgr.CurUIState == eUI.EndlessDungeon);
			Assert.Equal("1-4", EndlessDungeon.m_CpUI_EndlessDungeon.m_Label_MyInfo_Today_Record_Floor.text);
		});
		user.nEndlessFloor = nFloor;
		user.nEndlessBestFloor = nBest;
		user.nEndlessTime = nTime;
		user.nEndlessBestTime = nBestTime;
		user.byEndlessReward = byReward;
	}

	// A Wanted note (Erin beat the user's poster) counterattacked from the notes: its stage (StageWa01) fought to the win, the
	// note deleted, no poster's try used.
	[Fact]
	public void WantedNoteIsCounterattackedAndFought()
	{
		System.Collections.Generic.List<NOTE_DATA_S> aNote = new System.Collections.Generic.List<NOTE_DATA_S>(ServerFixture.Server.User.aNote);
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.GN_Open, 1);
			int nIdx = User.NoteList.FindIndex(n => n.etype == eNoteType.Wanted);
			byte byTries = User.data.byWantedCnt;
			GameStart.Press(eCmd.NO_CounterAttack, nIdx + 2);		// its row (the list's first is row 2)
			Assert.Equal("StageWa01", Stage.m_Stage.code);
			GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Battle);
			GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);
			Assert.Equal((byte)1, Stage.m_Result.byWin);
			Assert.DoesNotContain(User.NoteList, n => n.etype == eNoteType.Wanted);
			Assert.Equal(byTries, User.data.byWantedCnt);
		});
		ServerFixture.Server.User.aNote = aNote;
	}
	// The arena's paid rival refresh, confirmed in its box: the 1000 gold it quotes taken, the rivals searched anew.
	[Fact]
	public void ArenaPaidRefreshTakesTheGoldItsBoxQuotes()
	{
		int nMoneyWas = ServerFixture.Server.User.nMoney;
		GameStart.InLobby(() =>
		{
			ToBattleArena();
			int nMoney = User.data.nMoney, nCounts = ServerFixture.Server.Received(MSGT.BATTLEARENA, 18);
			System.Threading.Thread.Sleep(2100);		// past the refresh's 2 s guard
			GameStart.Press(eCmd.BA_Refresh_MatchList);
			Assert.Equal(eCmd.BA_Refresh_MatchList, MsgBox.Btn[(int)MsgBox.eButton.Left].cmd);
			CpCmd.ProcessCmd(eCmd.ClickMsgBox, new int[5], "Default", UnityEngine.Object.FindObjectsOfType<MsgBox>().Last(), true);
			// the search's chain to its end (the counts asked after the rivals' gear)
			GameStart.RunUntil(() => User.data.nMoney == nMoney - 1000 && ServerFixture.Server.Received(MSGT.BATTLEARENA, 18) == nCounts + 1);
			Assert.Equal("Ruby", BattleArena.m_aEnemy[0].strName);
		});
		ServerFixture.Server.User.nMoney = nMoneyWas;
	}
}
