using NETWORK;
using NETWORK.Protocol;
using Xunit;

// The user's stage progress on the server stand-in, played from the lobby as a player does: the adventure's next
// stage, quick battle, the party saved, the trial tower's floor.
[Collection("Game")]
public class StagesTests
{
	static StandInServer Server { get { return ServerFixture.Server; } }

	// The area's stage of that code, as the client holds it.
	static CStage ClientStage(string strCode)
	{
		foreach (CArea area in User.aArea)
			foreach (CStage stage in area.aStage)
				if (stage.code == strCode)
					return stage;
		return null;
	}

	// From the party screen: the battle, frames until the stage shows its result; then the stand-in's stage entered last
	// is none again (the opening's tutorial, which BattleTests fights without entering it).
	static void Fight()
	{
		GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Party);
		GameStart.Press(eCmd.AM_StartExplore);
		GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Battle);
		GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);
		Server.User.wStageIdx = 0;
		Assert.Equal((byte)1, Stage.m_Result.byWin);
	}

	// The forest's fourth stage (Stage7000, open for alice after the content locks) won: the result fades its buttons in,
	// the stage after it opens, with the won one's exp and rank, and is open again at the next login.
	[Fact]
	public void Adventure_stage_won_opens_the_next_for_good()
	{
		GameStart.InLobby(() =>
		{
			Assert.False(ClientStage("Stage7001").bUnlock);
			InventoryJobTests.TooltipUnitAt(2);		// the first Lire's evolution tab (its result unit shown) left for the map
			GameStart.Press(eCmd.OpenUnitUpgrade, 1);
			GameStart.Press(eCmd.UE_OpenUnitEvolution, 0);
			CpCmd.ProcessCmd(eCmd.ToArea, new int[5], "Area00001", null, true);
			GameStart.Press(eCmd.EnterMission, 3, 0);
			Assert.Equal("Stage7000", Stage.m_Stage.code);
			GameStart.Press(eCmd.AM_ClickMission, 0);
			Fight();
			// the result fades its buttons and the user's info in (from 0.2 and 0), not the panel that holds them
			GameStart.RunUntil(() => CpUI_Reward.m_This != null && CpUI_Reward.m_This.m_goWin_Lobby.activeSelf);
			Assert.Single(CpUI_Reward.m_This.m_goWin_Lobby.GetComponents<TweenAlpha>());
			Assert.Empty(CpUI_Reward.m_This.m_Win_Root.GetComponents<TweenAlpha>());
			Assert.True(ClientStage("Stage7001").bUnlock);
			Assert.True(ClientStage("Stage7000").Exp > 0);
			Assert.InRange(ClientStage("Stage7000").m_Data.byRank, 1, 3);
		});
		GameStart.InLobby(() =>
		{
			Assert.True(ClientStage("Stage7001").bUnlock);
			Assert.True(Stage.CheckStageClear("Stage7000"));
		});
	}

	// A quick battle of a cleared three-star stage pays its money, takes a ticket and counts toward the daily quest's stage
	// clears; the first one's exp reaches the next level's total (UserExpData) and raises the user's level (the reward's
	// byLvUp), with that level's SP maximum; with the tickets gone the client's own check refuses it and sends nothing.
	// The stand-in's user is left as it was found: its level, exp, SP, money, tickets and daily quest.
	[Fact]
	public void Quick_battle_pays_and_takes_a_ticket_until_none_is_left()
	{
		GameStart.ToLoginScreen();
		StandInUser user = Server.User;
		byte byLevel = user.byLevel;
		int nExp = user.nExp, nSp = user.nSp, nSpMax = user.nSpMax, nApMax = user.nApMax, nMoneyWas = user.nMoney;
		int nTickets = user.aItem.Find(it => it.wIdx == ItemTbl.GetData("RaidTick0").wIdx).nCount;
		Assert.True(nTickets > 0);
		user.nExp = UserExpTbl.GetData(byLevel + 1).nNeedTotalExp - 1;
		QUEST_DATA_S questWas = user.Quest(0);
		user.aQuest[0] = new QUEST_DATA_S();		// the daily quest under way, none cleared
		GameStart.InLobby(() =>
		{
			CpCmd.ProcessCmd(eCmd.ToArea, new int[5], "Area00000", null, true);
			GameStart.Press(eCmd.EnterMission, 1, 0);
			Assert.Equal("Stage1000", Stage.m_Stage.code);
			while (User.GetItemCnt("RaidTick0") > 0)
			{
				int nTicket = User.GetItemCnt("RaidTick0"), nMoney = User.data.nMoney;
				int nCleared = User.QuestInfo[(int)eQuestType.Daily][0].m_Data.nGoalCnt;
				GameStart.Press(eCmd.AM_UseQuickBattle);
				GameStart.RunUntil(() => User.GetItemCnt("RaidTick0") == nTicket - 1);
				Assert.Equal(nMoney + Stage.m_Stage.tbl.nRewardMoney, User.data.nMoney);
				Assert.Equal(nCleared + 1, User.QuestInfo[(int)eQuestType.Daily][0].m_Data.nGoalCnt);	// the daily quest's stage clears
				Assert.Equal(byLevel + 1, User.data.byLevel);
				Assert.Equal(UserExpTbl.GetData(byLevel + 1).nSp, User.data.nSpMax);
				GameStart.Press(eCmd.AM_CloseQuickBattleReward);
			}
			int nSent = Server.Received(MSGT.BATTLE, (int)MSGT_BATTLE._QUICKBATTLE_REQ_C_TO_S);
			GameStart.Press(eCmd.AM_UseQuickBattle);
			Assert.True(MsgBox.bShow);
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Frames(30);
			Assert.Equal(nSent, Server.Received(MSGT.BATTLE, (int)MSGT_BATTLE._QUICKBATTLE_REQ_C_TO_S));
		});
		user.byLevel = byLevel;
		user.nExp = nExp;
		user.nSp = nSp;
		user.nSpMax = nSpMax;
		user.nApMax = nApMax;
		user.nMoney = nMoneyWas;
		user.AddItem(ItemTbl.GetData("RaidTick0").wIdx, nTickets);
		user.aQuest[0] = questWas;
	}

	// The meadow's stars all won: its clear gift claimed from the world map's gift box is paid into the bag and marked
	// taken; after a new login the area shows it taken and a claim sends nothing.
	[Fact]
	public void Area_clear_gift_is_paid_once_and_kept_taken()
	{
		GameStart.ToLoginScreen();
		Server.User.nClearGiftInfo = 0;
		int nStone = 0;
		GameStart.InLobby(() =>
		{
			CpCmd.ProcessCmd(eCmd.ToArea, new int[5], "Area00000", null, true);
			GameStart.Press(eCmd.AM_Gift_Win, 1);
			Assert.Equal(eGiftState.Possible, WorldMap.m_eGfitState);
			nStone = User.GetItemCnt(User.CurArea.tbl.strClearGift);
			GameStart.Press(eCmd.AM_Get_Gift);
			GameStart.RunUntil(() => WorldMap.m_eGfitState == eGiftState.Complete);
			Assert.Equal(nStone + User.CurArea.tbl.nClearGiftNum, User.GetItemCnt(User.CurArea.tbl.strClearGift));
			Assert.True(MsgBox.bShow);
			GameStart.Press(eCmd.CloseMsgBox);
		});
		GameStart.InLobby(() =>
		{
			CpCmd.ProcessCmd(eCmd.ToArea, new int[5], "Area00000", null, true);
			GameStart.Press(eCmd.AM_Gift_Win, 1);
			Assert.Equal(eGiftState.Complete, WorldMap.m_eGfitState);
			int nSent = Server.Received(MSGT.USER, 173);
			GameStart.Press(eCmd.AM_Get_Gift);
			GameStart.Frames(30);
			Assert.Equal(nSent, Server.Received(MSGT.USER, 173));
			Assert.Equal(nStone + User.CurArea.tbl.nClearGiftNum, User.GetItemCnt(User.CurArea.tbl.strClearGift));
		});
	}

	// The trial tower's next floor won: one try fewer and the floor after it open; a floor above that is still refused
	// by the client before it asks for the floor.
	[Fact]
	public void Trial_tower_floor_won_takes_a_try_and_opens_the_next()
	{
		GameStart.InLobby(() =>
		{
			int nFloor = User.data.wTrialtower_normal, nTry = User.data.byTrialtower_NCnt;
			GameStart.Press(eCmd.ToTrialTower);
			GameStart.Press(eCmd.TrialTowerSelect, nFloor);
			GameStart.Press(eCmd.PT_OpenTrialTower);
			Fight();
			Assert.Equal(nFloor + 1, User.data.wTrialtower_normal);
			Assert.Equal(nTry - 1, User.data.byTrialtower_NCnt);

			GameStart.Press(eCmd.ToLobby);
			GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Lobby);
			GameStart.Press(eCmd.ToTrialTower);
			int nAsked = Server.Received(MSGT.FRIEND, 17);
			GameStart.Press(eCmd.TrialTowerSelect, nFloor + 2);
			GameStart.Press(eCmd.PT_OpenTrialTower);
			Assert.True(MsgBox.bShow);
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Press(eCmd.TrialTowerSelect, nFloor + 1);
			GameStart.Press(eCmd.PT_OpenTrialTower);
			GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Party);
			Assert.Equal(nAsked + 1, Server.Received(MSGT.FRIEND, 17));
		});
	}

	// The party edited (its leader taken out: the next member leads) is kept by the stand-in and is the party of the next
	// login.
	[Fact]
	public void Party_saved_is_there_after_logging_in_again()
	{
		long[,,] aParty = (long[,,])Server.User.aParty.Clone();
		long[,] aLeader = (long[,])Server.User.aLeader.Clone();
		long second = 0;
		GameStart.InLobby(() =>
		{
			CPartyInfo.CParty party = User.aParty[(int)eParty.Normal][User.aParty[(int)eParty.Normal].m_byCurPartyIdx];
			second = party[1].serial;
			GameStart.Press(eCmd.ToParty, 0);
			GameStart.Press(eCmd.PT_EditParty);
			GameStart.Press(eCmd.ClickPartyMember, 0);
			GameStart.Press(eCmd.PT_ApplyEditParty);
			GameStart.RunUntil(() => Server.User.aParty[(int)eParty.Normal, 0, 0] == 0);
		});
		GameStart.InLobby(() =>
		{
			CPartyInfo.CParty party = User.aParty[(int)eParty.Normal][User.aParty[(int)eParty.Normal].m_byCurPartyIdx];
			Assert.Equal(0, party[0].serial);
			Assert.Equal(second, party[1].serial);
			Assert.True(party[1].bLeader);
		});
		Server.User.aParty = aParty;		// the party the other tests fight with
		Server.User.aLeader = aLeader;
	}

	// The job in the lobby of a new login (from the login screen), given the stand-in's user; the user's SP as it was found
	// put back after it; that user is returned.
	static StandInUser InLobbyOfNewLogin(System.Action<StandInUser> job)
	{
		GameStart.ToLoginScreen();
		StandInUser user = Server.User;
		int nSp = user.nSp;
		GameStart.InLobby(() => job(user));
		user.nSp = nSp;
		return user;
	}

	// A stage one quick battle short of its max level's full exp (level 3, 80 of 100): the quick battle fills it, and its
	// result's max-level reward (SC_StageMaxLvReward) pays the stage's two AP potions once: a second claim pays nothing.
	[Fact]
	public void Stage_max_level_reward_is_paid_once()
	{
		InLobbyOfNewLogin(user =>
		{
			ushort wIdx = StageTbl.GetData("Stage1000").wIdx;
			int i = user.aStage.FindIndex(st => st.wIdx == wIdx);
			STAGE_DATA_S data = user.aStage[i];
			data.byLevel = 3;
			data.wExp = 80;		// Stage1000's mob exp is 20
			user.aStage[i] = data;
			if (User.GetItemCnt("RaidTick0") == 0)
				user.AddItem(ItemTbl.GetData("RaidTick0").wIdx, 1);

			CpCmd.ProcessCmd(eCmd.ToArea, new int[5], "Area00000", null, true);
			GameStart.Press(eCmd.EnterMission, 1, 0);
			Assert.Equal("Stage1000", Stage.m_Stage.code);
			int nTicket = User.GetItemCnt("RaidTick0"), nPotion = User.GetItemCnt("ApPotion0");
			GameStart.Press(eCmd.AM_UseQuickBattle);
			GameStart.RunUntil(() => User.GetItemCnt("RaidTick0") == nTicket - 1);
			GameStart.Press(eCmd.SC_StageMaxLvReward);
			GameStart.RunUntil(() => User.GetItemCnt("ApPotion0") == nPotion + 2);
			Assert.Equal(0, user.aStage[i].wExp);

			int nSent = Server.Received(MSGT.EXPLORE, (int)MSGT_EXPLORE._STAGE_LV_MAX_REWARD_REQ_C_TO_S);
			GameStart.Press(eCmd.SC_StageMaxLvReward);
			GameStart.RunUntil(() => Server.Received(MSGT.EXPLORE, (int)MSGT_EXPLORE._STAGE_LV_MAX_REWARD_REQ_C_TO_S) == nSent + 1);
			GameStart.Frames(30);
			Assert.Equal(nPotion + 2, User.GetItemCnt("ApPotion0"));
		});
	}

	// A hall of heroes room fought (its battle info's join, the fight, the reward's touch back to the hall); then a stage
	// entered from the world map fights its own stage, not the room again.
	[Fact]
	public void Stage_entered_after_a_hall_room_fights_its_own_stage()
	{
		StandInUser hallUser = InLobbyOfNewLogin(user =>
		{
			// a room of the user under way (after the first user info's rooms), as a summon opens it
			user.aRoom.RemoveAll(r => r.byState == BATTLE_ROOM_STATE.ONGOING);
			CStageData hall = StageTbl.GetData("Hall0000");
			BATTLE_ROOM_DATA_S room = new BATTLE_ROOM_DATA_S();
			room.RoomSerial = 3901;
			room.tCreate = StandInServer.Now();
			room.szCreater = user.strName;
			room.szMvp = string.Empty;
			room.wStageIdx = hall.wIdx;
			room.wBaseLv = (ushort)hall.aMobInfo[0].nBaseLv;
			room.byState = BATTLE_ROOM_STATE.ONGOING;
			user.aRoom.Add(room);
			GameStart.Press(eCmd.BR_OpenBattleRecord);
			GameStart.RunUntil(() => User.BattleRoomList.Exists(r => r.m_BattleRoomData.RoomSerial == 3901) && CpUI_HallOfHeroes.IsShow());
			CpCmd.ProcessCmd(eCmd.BR_ShowRecordInfo, new int[5], "MyInfo", null, true);		// the user's room under way
			GameStart.RunUntil(() => BattleRecord.m_BattleRecordInfo.m_BRData.RoomSerial == 3901);
			GameStart.Press(eCmd.BR_JoinBattle);
			GameStart.RunUntil(() => Party.IsShow());
			GameStart.Press(eCmd.PT_EnterBattle);
			GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward && RewardSys.m_eType == RewardSys.eType.HallOfHeros_Win, 30 * 240);
			Assert.Equal(3901, Stage.m_RoomSerial);
			GameStart.Press(eCmd.SC_ButtonCombine, (int)RewardSys.eButton.BattleRecord);
			GameStart.RunUntil(() => UIMgr.CurUIState == eUI.BattleRecord);
			GameStart.Press(eCmd.ToLobby);
			GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Lobby && UIMgr.CurUIState == eUI.Lobby);

			CpCmd.ProcessCmd(eCmd.ToArea, new int[5], "Area00000", null, true);
			GameStart.Press(eCmd.EnterMission, 7, 0);
			GameStart.Press(eCmd.AM_ClickMission, 0);
			Fight();
			Assert.Equal("Stage1009", Stage.m_Stage.code);
			Assert.Equal(0, Stage.m_RoomSerial);
			Assert.Equal(BATTLE_ROOM_STATE.CLEARED, user.aRoom.Find(r => r.RoomSerial == 3901).byState);
		});
		hallUser.aRoom.RemoveAll(r => r.RoomSerial == 3901);		// the hall's rooms as they were
	}
}

// The party screen's hero management: heroes sold, GP bought and heroes extracted, the server stand-in answering.
[Collection("Game")]
public class HeroManagementTests
{
	static StandInServer Server { get { return ServerFixture.Server; } }

	// The party screen's hero list row of the user's unit of that serial.
	static int Row(long serial)
	{
		for (int i = 0; i < 40; ++i)
		{
			CUnitInfo unit = User.GetUnitAt(Party.m_CpUI_Party.m_CpUIList_Unit.GetDataIdx(i));
			if (unit != null && unit.IsValid() && unit.data.Serial == serial)
				return i;
		}
		throw new System.Exception("no unit " + serial + " in the list");
	}

	// The stand-in's user's slime essences (the slime's strExtractCode).
	static int Essences()
	{
		int nCount = 0;
		foreach (ITEM_DATA_S item in Server.User.aItem)
			if (item.wIdx == ItemTbl.GetData("Essence00").wIdx)
				nCount += item.nCount;
		return nCount;
	}

	// Two heroes out of the party sold: the price the sell box showed is added to the gold on both sides and they leave the
	// user, the stand-in's too (a new login lists them no more); the party's leader is refused.
	[Fact]
	public void Sold_heroes_pay_the_price_shown_and_leave_the_user()
	{
		int nMoneyWas = Server.User.nMoney;
		GameStart.InLobby(() => { });		// the tables
		long[] aSold = { Server.User.AddUnit(UnitTbl.GetData("Lire0").wIdx).Serial, Server.User.AddUnit(UnitTbl.GetData("Mari0").wIdx).Serial };
		GameStart.InLobby(() =>
		{
			CPartyInfo.CParty party = User.aParty[(int)eParty.Normal][User.aParty[(int)eParty.Normal].m_byCurPartyIdx];
			GameStart.Press(eCmd.ToParty, 0);
			GameStart.Press(eCmd.PT_StartSellUnit);
			GameStart.Press(eCmd.PT_ClickUnitSlot, Row(party[1].serial));
			Assert.Empty(Party.m_SelectList_Unit);
			foreach (long serial in aSold)
				GameStart.Press(eCmd.PT_ClickUnitSlot, Row(serial));
			int nPrice = Party.m_nSellCost, nMoney = User.data.nMoney;
			Assert.True(nPrice > 0);
			GameStart.Press(eCmd.PT_SellUnit);
			Assert.True(MsgBox.bShow);
			GameStart.Press(eCmd.PT_SellUnit);		// the box's confirm
			GameStart.RunUntil(() => User.data.nMoney == nMoney + nPrice);
			Assert.Equal(User.data.nMoney, Server.User.nMoney);
			Assert.All(aSold, serial => Assert.Null(User.GetUnit(serial)));
		});
		Assert.DoesNotContain(Server.User.aUnit, u => System.Array.IndexOf(aSold, u.Serial) >= 0);
		Server.User.nMoney = nMoneyWas;
	}

	// GP bought on the extraction screen for the 10 gems its box names fills the gauge on both sides; full, the client
	// refuses the next purchase and sends nothing.
	[Fact]
	public void Gp_is_bought_for_ten_gems_and_refused_when_full()
	{
		int nGemWas = Server.User.nGem, nGpWas = Server.User.nGp;
		Server.User.nGp = 0;
		GameStart.InLobby(() =>
		{
			int nGem = User.data.nGem;
			GameStart.Press(eCmd.ToParty, 0);
			GameStart.Press(eCmd.PT_StartExtractUnit);
			GameStart.Press(eCmd.PT_BuyGP);
			Assert.True(MsgBox.bShow);
			GameStart.Press(eCmd.PT_BuyGP);		// the box's confirm
			GameStart.RunUntil(() => User.data.nGp == StandInServer.GP_MAX);
			Assert.Equal(nGem - 10, User.data.nGem);
			Assert.Equal(User.data.nGem, Server.User.nGem);
			GameStart.Press(eCmd.CloseMsgBox);
			int nSent = Server.Received(MSGT.USER, (int)USER.BUY_GP_REQ);
			GameStart.Press(eCmd.PT_BuyGP);
			Assert.DoesNotContain(MsgBox.Btn, b => b.cmd == eCmd.PT_BuyGP);
			Assert.Equal(nSent, Server.Received(MSGT.USER, (int)USER.BUY_GP_REQ));
			GameStart.Press(eCmd.CloseMsgBox);
		});
		Server.User.nGem = nGemWas;
		Server.User.nGp = nGpWas;
	}

	// The slimes picked for extraction (two more given first) leave the user for 5 GP each and pay their essence, which the
	// reward screen shows and the bag holds.
	[Fact]
	public void Extracted_slimes_cost_their_gp_pay_their_essence_and_leave()
	{
		int nGpWas = Server.User.nGp;
		GameStart.InLobby(() => { });		// the tables
		Server.User.AddUnit(UnitTbl.GetData("Slime0").wIdx);
		Server.User.AddUnit(UnitTbl.GetData("Slime0").wIdx);
		Server.User.nGp = StandInServer.GP_MAX;
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.ToParty, 0);
			GameStart.Press(eCmd.PT_StartExtractUnit);
			GameStart.Press(eCmd.PT_SelectSlime);
			long[] aPicked = Party.m_SelectList_Unit.ToArray();
			Assert.True(aPicked.Length >= 2);
			int nEssence = Essences();
			GameStart.Press(eCmd.PT_ApplyExtractUnit);
			Assert.True(MsgBox.bShow);
			GameStart.Press(eCmd.PT_ApplyExtractUnit);		// the box's confirm
			GameStart.RunUntil(() => CpUI_Reward_ExtractUnit.m_This != null);
			Assert.Equal(StandInServer.GP_MAX - 5 * aPicked.Length, User.data.nGp);
			Assert.Equal("Essence00", CpUI_Reward_ExtractUnit.m_aRewardItem[0].m_Tbl.code);
			Assert.Equal(aPicked.Length, CpUI_Reward_ExtractUnit.m_aRewardItem[0].m_Data.nCount);
			Assert.All(aPicked, serial => Assert.Null(User.GetUnit(serial)));
			Assert.DoesNotContain(Server.User.aUnit, u => System.Array.IndexOf(aPicked, u.Serial) >= 0);
			Assert.Equal(nEssence + aPicked.Length, Essences());
			GameStart.Press(eCmd.PT_CloseReward);
		});
		Server.User.nGp = nGpWas;
	}
}
