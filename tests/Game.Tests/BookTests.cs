using NETWORK.Protocol;
using Xunit;

// The book's purchases and a unit's comment board, logged in to the server stand-in as a player does.
[Collection("Game")]
public class BookTests
{
	static StandInServer Server { get { return ServerFixture.Server; } }

	// Lire costs more hero coins than the user has: the stand-in refuses it and nothing is bought. The cat costs fewer:
	// bought, its coins are taken on both sides and the cat joins the user's pets.
	[Fact]
	public void Book_purchase_is_refused_without_the_hero_coins_and_paid_with_them()
	{
		int nHCoinWas = Server.User.nHCoin, nUnit = -1;
		Server.User.nHCoin = 10;
		GameStart.InLobby(() =>
		{
			nUnit = Server.User.aUnit.Count;
			GameStart.Press(eCmd.BK_Open, 0);
			GameStart.Press(eCmd.BK_Unit, 2);
			Assert.True(UnitTbl.GetData((ushort)(UnitProfile.m_UnitInfo.tbl.wIdx + 2)).nHeroBuy > 10);
			int nAsked = Server.Received(MSGT.USER, (int)USER.BUY_UNIT_CAN_REQ);
			GameStart.Press(eCmd.BK_SendCanBuyUnit);
			GameStart.RunUntil(() => Server.Received(MSGT.USER, (int)USER.BUY_UNIT_CAN_REQ) == nAsked + 1 && MsgBox.bShow);
			Assert.DoesNotContain(MsgBox.Btn, b => b.cmd == eCmd.BK_SendBuyUnit);
			Assert.Equal(10, Server.User.nHCoin);
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Press(eCmd.BK_Close);

			GameStart.Press(eCmd.BK_Tap, 1);
			GameStart.Press(eCmd.BK_Pet, 2);
			CUnitData pet = UnitProfile.m_UnitInfo.tbl;
			GameStart.Press(eCmd.BK_SendCanBuyUnit);
			GameStart.RunUntil(() => MsgBox.bShow && System.Array.Exists(MsgBox.Btn, b => b.cmd == eCmd.BK_SendBuyUnit));
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Press(eCmd.BK_SendBuyUnit);
			GameStart.RunUntil(() => User.data.nHCoin == 10 - pet.nHeroBuy);
			Assert.Equal(User.data.nHCoin, Server.User.nHCoin);
			Assert.Equal(nUnit + 1, Server.User.aUnit.Count);
			UNIT_DATA_S bought = Server.User.aUnit[nUnit];
			Assert.Equal(pet.wIdx, bought.wIdx);
			GameStart.RunUntil(() => User.GetPet(bought.Serial) != null);
			GameStart.Press(eCmd.CloseStoreReward);
			GameStart.Press(eCmd.BK_Close);
		});
		UnitResMgr.ClearAll();	// the units' models cached from the bundles, which a later test's patch loads anew
		if (nUnit >= 0)
			Server.User.aUnit.RemoveRange(nUnit, Server.User.aUnit.Count - nUnit);	// the user's units and coins as the other tests find them
		Server.User.nHCoin = nHCoinWas;
	}

	// The book's unit of that row (2: Lire, 3: Mari) and its comment board opened from the lobby, its first page received.
	static void OpenBoard(int nRow)
	{
		GameStart.Press(eCmd.BK_Open, 0);
		GameStart.Press(eCmd.BK_Unit, nRow);
		GameStart.Press(eCmd.CB_Open);
		GameStart.RunUntil(() => CharBoard.m_CpUI_CharBoard != null && Server.Received(MSGT.CHARBOARD, 1) > 0);
	}

	// The comment board closed, then the unit's page of the book.
	static void CloseBoard()
	{
		GameStart.Press(eCmd.CB_Close);
		GameStart.Press(eCmd.BK_Close);
	}

	// Two posts on Lire's board show with their writer, the recommended one rises to the top with its count and one
	// is deleted; Mari's board shows only hers; an empty post never leaves the client.
	[Fact]
	public void Comment_board_keeps_each_units_posts_with_writer_and_recommendations()
	{
		GameStart.InLobby(() =>
		{
			OpenBoard(2);
			int nBefore = CharBoard.m_ContentsList.Count;

			int nWrite = Server.Received(MSGT.CHARBOARD, 3);
			GameStart.Press(eCmd.CB_Writing);
			Assert.True(MsgBox.bShow);
			GameStart.Press(eCmd.CloseMsgBox);
			foreach (string strText in new[] { "first post", "second post" })
			{
				GameStart.Type("m_InputContents", strText);
				GameStart.Press(eCmd.CB_Writing);
				GameStart.RunUntil(() => CharBoard.m_ContentsList.Exists(c => c.szContents == strText));
			}
			Assert.Equal(nWrite + 2, Server.Received(MSGT.CHARBOARD, 3));
			Assert.Equal(nBefore + 2, CharBoard.m_ContentsList.Count);
			Assert.True(CharBoard.m_ContentsList.TrueForAll(c => c.szName == User.data.chName));

			int nRow = 2 + CharBoard.m_ContentsList.FindIndex(c => c.szContents == "first post");
			GameStart.Press(eCmd.CB_Recommend, nRow);
			GameStart.RunUntil(() => CharBoard.m_ContentsList[0].szContents == "first post");
			Assert.Equal(1, CharBoard.m_ContentsList[0].nRecommend);

			nRow = 2 + CharBoard.m_ContentsList.FindIndex(c => c.szContents == "second post");
			GameStart.Press(eCmd.CB_ClickDelete, nRow);
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Press(eCmd.CB_Delete);
			GameStart.RunUntil(() => !CharBoard.m_ContentsList.Exists(c => c.szContents == "second post"));

			CloseBoard();
			GameStart.Press(eCmd.BK_Unit, 3);
			GameStart.Press(eCmd.CB_Open);
			GameStart.RunUntil(() => Server.Received(MSGT.CHARBOARD, 1) > 1 && CharBoard.m_CpUI_CharBoard != null);
			GameStart.Frames(30);
			Assert.DoesNotContain(CharBoard.m_ContentsList, c => c.szContents == "first post");
			CloseBoard();
		});
		UnitResMgr.ClearAll();
	}

	// More than a page of posts on Mari's board: the first page shows the newest 30 and the "more" row; the next page
	// shows the older post, none of the first page's.
	[Fact]
	public void Comment_boards_next_page_shows_the_older_posts()
	{
		GameStart.InLobby(() =>
		{
			OpenBoard(3);
			GameStart.Frames(30);
			for (int i = 1; i <= 31; ++i)
			{
				string strText = "page post " + i;
				GameStart.Type("m_InputContents", strText);
				GameStart.Press(eCmd.CB_Writing);
				GameStart.RunUntil(() => CharBoard.m_ContentsList.Exists(c => c.szContents == strText));
			}
			Assert.DoesNotContain(CharBoard.m_ContentsList, c => c.szContents == "page post 1");
			System.Collections.Generic.List<string> aFirst = CharBoard.m_ContentsList.ConvertAll(c => c.szContents);
			int nAsked = Server.Received(MSGT.CHARBOARD, 1);
			GameStart.Press(eCmd.CB_MoreInfo);
			GameStart.RunUntil(() => Server.Received(MSGT.CHARBOARD, 1) == nAsked + 1 && CharBoard.m_ContentsList.Exists(c => c.szContents == "page post 1"));
			Assert.DoesNotContain(CharBoard.m_ContentsList, c => c.szContents != null && c.szContents != string.Empty && aFirst.Contains(c.szContents));
			CloseBoard();
		});
		UnitResMgr.ClearAll();
	}

	// The book's grade buttons on Lire show Lire a grade higher, and back; on the Lire card, the card a grade higher.
	[Fact]
	public void Book_grade_up_shows_the_same_unit_a_grade_higher_and_back()
	{
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.BK_Open, 0);
			GameStart.Press(eCmd.BK_Unit, 2);
			CUnitData lire = UnitProfile.m_UnitInfo.tbl;
			GameStart.Press(eCmd.BK_SetGrade, (int)Book.eBtnUpDown.UP);
			Assert.Equal(lire.strBaseCode, UnitProfile.m_UnitInfo.tbl.strBaseCode);
			Assert.Equal(lire.grade + 1, UnitProfile.m_UnitInfo.tbl.grade);
			GameStart.Press(eCmd.BK_SetGrade, (int)Book.eBtnUpDown.DOWN);
			Assert.Equal(lire.Code, UnitProfile.m_UnitInfo.tbl.Code);
			GameStart.Press(eCmd.BK_Close);

			GameStart.Press(eCmd.BK_Tap, 3);
			GameStart.Press(eCmd.BK_Card, 2);
			CItemData card = TooltipItem.aCard[1].m_Tbl;
			GameStart.Press(eCmd.BK_SetGrade_Card, (int)Book.eBtnUpDown.UP);
			Assert.Equal(card.aName[(int)Main.m_eLanguage], TooltipItem.aCard[1].m_Tbl.aName[(int)Main.m_eLanguage]);
			Assert.Equal(card.nGrade + 1, TooltipItem.aCard[1].m_Tbl.nGrade);
		});
		UnitResMgr.ClearAll();
	}
}

// The hall of heroes, logged in to the server stand-in as a player does.
[Collection("Game")]
public class HallOfHeroesTests
{
	static StandInServer Server { get { return ServerFixture.Server; } }

	// The hall lists the user's rooms; with no summons left a summon is refused by the client, the reset (10 gems)
	// restores the count, and a summon then uses a hero stone and opens a room on the stone's stage, whose fight starts from
	// the room's battle ready; the room's fight is won to the hall's reward screen and clears the room, whose battle info
	// (the reward's touch) then holds the user's fight and the damage the client counted, and no mob with health left.
	[Fact]
	public void Summon_needs_a_summon_left_the_reset_restores_the_count_and_a_stone_opens_a_room_whose_fight_is_won()
	{
		int nGemWas = Server.User.nGem;
		Server.User.nGem = 100;
		Server.User.wHeroStoneRemaining = 0;
		Server.User.aRoom.RemoveAll(r => r.byState == BATTLE_ROOM_STATE.ONGOING);
		GameStart.InLobby(() =>
		{
			GameStart.RunUntil(() => User.BattleRoomList.Count == Server.User.aRoom.Count);	// the login's list
			GameStart.Press(eCmd.BR_OpenBattleRecord);
			GameStart.RunUntil(() => User.BattleRoomList.Count == Server.User.aRoom.Count && CpUI_HallOfHeroes.IsShow());
			Assert.True(User.BattleRoomList.TrueForAll(r => r.m_BattleRoomData.szCreater == User.data.chName && r.m_BossTbl != null));
			GameStart.Press(eCmd.BR_ShowRecordInfo, 2);		// the first room's battle info: its boss
			GameStart.RunUntil(() => BattleRecord.m_BattleRecordInfo.m_BRData.RoomSerial == User.BattleRoomList[0].m_BattleRoomData.RoomSerial);
			Assert.Contains(BattleRecord.m_BattleRecordInfo.m_aMobGenInfo, m => m.m_byLeader == 1 && m.m_nHp_Max > 0);
			int nHp = 0;		// cleared in one fight: its damage the mobs' health
			foreach (var m in BattleRecord.m_BattleRecordInfo.m_aMobGenInfo)
				nHp += m.m_nHp_Max;
			Assert.Equal(1, BattleRecord.m_BattleRecordInfo.m_aBRInfo[0].m_Data.wBattleCnt);
			Assert.Equal(nHp, BattleRecord.m_BattleRecordInfo.m_aBRInfo[0].m_Data.nAccumDmg);

			GameStart.Press(eCmd.BR_OpenSummonInfo);
			GameStart.Press(eCmd.BR_ClickHero, 2);
			CItem stone = BattleRecord.m_CurSelectedHeroStone;
			int nSent = Server.Received(MSGT.BATTLE, (int)TYPE.SUMMON_HERO_REQ_C_TO_S);
			GameStart.Press(eCmd.BR_SummonHero);
			Assert.Contains(MsgBox.Btn, b => b.cmd == eCmd.BR_ResetSummonCount);
			Assert.Equal(nSent, Server.Received(MSGT.BATTLE, (int)TYPE.SUMMON_HERO_REQ_C_TO_S));
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Press(eCmd.BR_ResetSummonCount);
			GameStart.RunUntil(() => User.data.wHeroStoneRemainingvalue == StandInServer.SUMMON_MAX && User.data.nGem == 90);

			int nStones = stone.m_Data.nCount, nRooms = Server.User.aRoom.Count;
			ushort wStage = StageTbl.GetData(stone.m_Tbl.makeCode).wIdx;
			GameStart.Press(eCmd.BR_SummonHero);
			GameStart.RunUntil(() => User.BattleRoomList.Count == nRooms + 1);
			Assert.Equal(wStage, User.BattleRoomList[nRooms].m_BattleRoomData.wStageIdx);
			Assert.Equal(BATTLE_ROOM_STATE.ONGOING, Server.User.aRoom[nRooms].byState);
			Assert.Equal(StandInServer.SUMMON_MAX - 1, User.data.wHeroStoneRemainingvalue);
			Assert.True(nStones == 1 ? !stone.IsValid() : stone.m_Data.nCount == nStones - 1);
			GameStart.RunUntil(() => Party.IsShow() && CpUI_PartyEx.UIState == CpUI_PartyEx.eState.EnterHallOfHeroes);	// the room's battle ready
			GameStart.Press(eCmd.PT_EnterBattle);
			GameStart.RunUntil(() => Stage.m_Stage != null && Stage.m_RoomSerial == Server.User.aRoom[nRooms].RoomSerial && Stage.m_Stage.tbl.wIdx == wStage);
			Assert.Equal(eStageType.HallOfHeroes, Stage.m_Stage.tbl.StageType);
			GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward && RewardSys.m_eType == RewardSys.eType.HallOfHeros_Win, 30 * 240);
			Assert.Equal((byte)1, Stage.m_Result.byWin);
			Assert.Equal(BATTLE_ROOM_STATE.CLEARED, User.BattleRoomList[nRooms].m_BattleRoomData.byState);

			int nDmg = BattleRecord.m_nAccumDmg;
			Assert.True(nDmg > 0);
			GameStart.Press(eCmd.SC_ButtonCombine, (int)RewardSys.eButton.BattleRecord);
			GameStart.RunUntil(() => BattleRecord.m_BattleRecordInfo.m_aBRInfo.Count == 1 && BattleRecord.m_BattleRecordInfo.m_aBRInfo[0].m_Data.wBattleCnt > 0);
			Assert.Equal(User.BattleRoomList[nRooms].m_BattleRoomData.RoomSerial, BattleRecord.m_BattleRecordInfo.m_BRData.RoomSerial);
			Assert.Equal(1, BattleRecord.m_BattleRecordInfo.m_aBRInfo[0].m_Data.wBattleCnt);
			Assert.Equal(nDmg, BattleRecord.m_BattleRecordInfo.m_aBRInfo[0].m_Data.nAccumDmg);
			Assert.DoesNotContain(BattleRecord.m_BattleRecordInfo.m_aMobGenInfo, m => m.m_nHp > 0);
		});
		Server.User.nGem = nGemWas;
	}
}
