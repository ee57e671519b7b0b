using Xunit;

// The real-time raid on the battle line, the kingdom war's ranking and the guild, from the lobby as the Player presses
// them, answered by the server stand-in.
[Collection("Game")]
public class RaidGuildTests
{
	static StandInServer Server
	{
		get
		{
			Assert.True(ServerFixture.Server != null, "the server stand-in could not listen");
			return ServerFixture.Server;
		}
	}

	// A raid chosen from the battle info screen's real-time raid tab: its room on the battle line, the fight to the win,
	// the stage's money paid and one try taken.
	[Fact]
	public void RealTimeRaidIsEnteredFromItsRoomAndWonForATry()
	{
		GameStart.InLobby(() =>
		{
			byte byTries = User.data.byRealRaidCnt;
			Assert.True(byTries > 0);
			GameStart.Press(eCmd.OpenRaidInfo, (int)CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total);
			GameStart.Press(eCmd.RD_OpenPartyRaid);
			Assert.Equal(eUI.RealTimeRaid, UIMgr.CurUIState);
			GameStart.Press(eCmd.RD_SelectRTimeRaid_Stage, 2);		// the list's first row
			CStageData stage = RealTimeRaid.m_SeletedStage;
			Assert.Equal(eStageType.RealTimeRaid, stage.StageType);
			int nMoney = User.data.nMoney;

			GameStart.Press(eCmd.RD_EnterWait);						// connects the battle line, which asks for the room
			GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Battle);
			Assert.Equal(User.data.chName, RealTimeRaid.m_aMember[0].m_Data.szName);
			Assert.True(RealTimeRaid.m_bMaster);
			GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);

			Assert.Equal((byte)1, Stage.m_Result.byWin);
			Assert.Equal(nMoney + stage.nRewardMoney, User.data.nMoney);
			Assert.Equal(byTries - 1, User.data.byRealRaidCnt);
			Assert.Equal(Server.User.byRealRaidCnt, User.data.byRealRaidCnt);

			GameStart.Press(eCmd.OpenRaidInfo, (int)CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend);	// the reward screen's touch: the room is left
			Assert.False(RealTimeRaid.m_bBattleStart);
			GameStart.RunUntil(() => NETWORK.Net.m_Net[(int)NETWORK.LINE.BATTLE].m_eConnectState == NETWORK.CONNECT_STATE.DISCONNECT);
		});
	}

	// With no tries left the room is not asked for: the reset is offered, and confirmed it takes its gems.
	[Fact]
	public void RaidWithoutTriesOffersTheResetForGems()
	{
		Server.User.byRealRaidCnt = 0;
		Server.User.nGem = System.Math.Max(Server.User.nGem, StandInServer.RESET_RAID_GEM);	// what the reset costs, whatever was spent before
		GameStart.InLobby(() =>
		{
			Assert.Equal(0, User.data.byRealRaidCnt);
			int nGem = User.data.nGem;
			int nAsked = Server.Received(NETWORK.Protocol.MSGT.RAID, 7);
			GameStart.Press(eCmd.OpenRaidInfo, (int)CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total);
			GameStart.Press(eCmd.RD_OpenPartyRaid);
			GameStart.Press(eCmd.RD_EnterWait);
			Assert.True(MsgBox.bShow);
			GameStart.Press(eCmd.RD_ResetRealRaidCnt);				// the box's confirm
			GameStart.RunUntil(() => User.data.byRealRaidCnt > 0);

			Assert.Equal(StandInUser.REAL_RAID_CNT, User.data.byRealRaidCnt);
			Assert.Equal(nGem - StandInServer.RESET_RAID_GEM, User.data.nGem);
			Assert.Equal(Server.User.nGem, User.data.nGem);
			Assert.Equal(nAsked, Server.Received(NETWORK.Protocol.MSGT.RAID, 7));
		});
	}

	// The raids' friends tabs (the party raid's, the real-time raid's): the user's friends and the user, no other player;
	// then the kingdom war's friends tab: the user's row with its party leader.
	[Fact]
	public void RaidFriendsTabsListTheUsersFriendsAndTheUser()
	{
		GameStart.InLobby(() =>
		{
			foreach (CpUI_BattleInfo.eUIState eTab in new[] { CpUI_BattleInfo.eUIState.Raid_Rank_Friend, CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend })
			{
				BattleInfo.RaidRankList?.Clear();
				GameStart.Press(eCmd.OpenRaidInfo, (int)eTab);
				GameStart.RunUntil(() => BattleInfo.RaidRankList != null && BattleInfo.RaidRankList.Exists(r => r.szUserName == User.data.chName));
				Assert.Contains(BattleInfo.RaidRankList, r => r.szUserName == "Bob");
				Assert.All(BattleInfo.RaidRankList, r => Assert.True(r.szUserName == User.data.chName
					|| User.FriendList.Exists(f => f.data.szFriendName == r.szUserName), r.szUserName + " is no friend"));
			}

			BattleInfo.KingdomWar_Friend_RankList?.Clear();
			GameStart.Press(eCmd.OpenRaidInfo, (int)CpUI_BattleInfo.eUIState.Guild_Raid_Member);
			GameStart.RunUntil(() => BattleInfo.KingdomWar_Friend_RankList != null
				&& BattleInfo.KingdomWar_Friend_RankList.Exists(r => r.szUserName == User.data.chName));
			NETWORK.Protocol.UNIT_DATA leader = User.GetCurPartyLeader(eParty.Normal).data;
			var row = BattleInfo.KingdomWar_Friend_RankList.Find(r => r.szUserName == User.data.chName).LeaderUnitData;
			Assert.Equal((leader.wIdx, leader.byLevel, leader.byUpgrade), (row.wIdx, row.byLevel, row.byUpgrade));
		});
	}

	// The kingdom war's rank tab: the user with its points among the stand-in's players; its reward tab the tiers.
	[Fact]
	public void KingdomWarRankTabListsTheUserByItsPoints()
	{
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.OpenRaidInfo, (int)CpUI_BattleInfo.eUIState.KingdomWar_Rank_Total);
			GameStart.RunUntil(() => BattleInfo.KingdomWar_Total_RankList != null
				&& BattleInfo.KingdomWar_Total_RankList.Exists(r => r.szUserName == User.data.chName));

			var ranks = BattleInfo.KingdomWar_Total_RankList.FindAll(r => r.nRanking > 0);
			Assert.Equal(StandInServer.aPlayer.Count + 1, ranks.Count);
			Assert.Equal(Server.User.nKingdomWarScore, ranks.Find(r => r.szUserName == User.data.chName).nScore);

			GameStart.Press(eCmd.OpenRaidInfo, (int)CpUI_BattleInfo.eUIState.KingdomWar_Reward);
			CKwRewData tier = KwRewTbl.GetData(1);							// the first tier, in the list's first row
			Assert.StartsWith(ItemTbl.GetData(tier.aReward[0].Code).aName[(int)Main.m_eLanguage] + " " + tier.aReward[0].nValue,
				BattleInfo.m_CpUI_BattleInfo.m_aItem_Reward[2].m_aReward[0].text);
		});
	}

	// A guild found by name and joined: it takes members by itself, so the user is one, and its info lists the user; its
	// war screen counts down to the ranking's close.
	[Fact]
	public void GuildFoundByNameIsJoined()
	{
		Server.User.strGuild = string.Empty;		// out of a guild created before
		GameStart.InLobby(() =>
		{
			Assert.False(Guild.IsGuild());
			GameStart.Press(eCmd.GD_Open, (int)Guild.eUIGuild.Find);
			GameStart.RunUntil(() => Guild.m_RecommendList.Count >= 2);
			GameStart.Type("m_InputFindGuild", "Knights");
			GameStart.Press(eCmd.GD_Find);
			GameStart.RunUntil(() => Guild.m_RecommendList.Count == 1);
			Assert.Equal("Knights", Guild.m_RecommendList[0].szName);

			GameStart.Press(eCmd.GD_Join, 2);						// the list's first row
			GameStart.RunUntil(() => Guild.IsGuild());
			Assert.Equal("Knights", User.data.m_szGuildName);
			Assert.Equal("Knights", Server.User.strGuild);

			GameStart.Press(eCmd.GD_Open, (int)Guild.eUIGuild.Find);
			GameStart.RunUntil(() => Guild.m_MemberList.Count > 0);
			Assert.Equal(eGuildGrade.eGD_NewMember, Guild.GetGuildGrade());
			Assert.Equal("Arthur", Guild.m_Guild.szMaster);
			Assert.Equal(Server.aGuild.Find(g => g.data.szName == "Knights").aMember.Count, Guild.m_MemberList.Count);

			GameStart.Press(eCmd.GD_Request_War);					// the war screen counts down to its ranking's close
			GameStart.RunUntil(() => Guild.m_CpUI_Guild_War != null);
			GameStart.Frames(2);
			Assert.StartsWith(KW.Get("STR_GUILDWAR03").Split('{')[0], Guild.m_CpUI_Guild_War.m_ulGuildRankEndTime.text);
		});
	}

	// A guild created with a name: its price taken, the user its master; the one asking to join it is accepted.
	[Fact]
	public void GuildIsCreatedWithANameAndTakesTheOneAsking()
	{
		Server.User.strGuild = string.Empty;		// out of a guild joined before
		Server.User.nMoney += 100000;				// what creating one costs, so the money the other tests spend stays
		GameStart.InLobby(() =>
		{
			int nMoney = User.data.nMoney;
			GameStart.Press(eCmd.GD_Open, (int)Guild.eUIGuild.Create);
			GameStart.RunUntil(() => Guild.m_CpUI_Guild != null);
			GameStart.Type("m_InputGuildName", "Lions");
			GameStart.Press(eCmd.GD_Create);
			GameStart.RunUntil(() => Guild.IsGuild());
			Assert.Equal("Lions", User.data.m_szGuildName);
			Assert.Equal(nMoney - 100000, User.data.nMoney);
			Assert.Equal(eGuildGrade.eGD_Master, Guild.GetGuildGrade());
			GameStart.Press(eCmd.CloseMsgBox);

			GameStart.Press(eCmd.GD_MGR_Open, 0);
			GameStart.Press(eCmd.GD_MGR_Open, 3);					// the asking tab: Percival
			GameStart.RunUntil(() => Guild.m_AskList.Count == 1);
			GameStart.Press(eCmd.GD_Accept, 2);
			GameStart.RunUntil(() => Guild.m_MemberList.Exists(m => m.szName == "Percival"));
		});
	}

	// A guild with an empty name is refused by the client's check, before the server is asked.
	[Fact]
	public void GuildWithAnEmptyNameIsNotCreated()
	{
		GameStart.InLobby(() =>
		{
			int nAsked = Server.Received(NETWORK.Protocol.MSGT.GUILD, (int)eGuildLogic.CreateReq);
			GameStart.Press(eCmd.GD_Open, (int)Guild.eUIGuild.Create);
			GameStart.RunUntil(() => Guild.m_CpUI_Guild != null);
			GameStart.Press(eCmd.GD_Create);
			Assert.True(MsgBox.bShow);
			GameStart.Frames(30);
			Assert.Equal(nAsked, Server.Received(NETWORK.Protocol.MSGT.GUILD, (int)eGuildLogic.CreateReq));
			GameStart.Press(eCmd.CloseMsgBox);
		});
	}

	// A Knights member enters the guild raid: the day's stage (1900 + the weekday of the server's clock) on the party
	// screen, and with the fight begun one of the member's tries used.
	[Fact]
	public void GuildRaidEntersTheDaysStageForATry()
	{
		Server.User.strGuild = string.Empty;		// out of a guild of another test
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.GD_Open, (int)Guild.eUIGuild.Find);
			GameStart.RunUntil(() => Guild.m_CpUI_Guild != null);
			GameStart.Type("m_InputFindGuild", "Knights");
			Guild.m_RecommendList.Clear();
			GameStart.Press(eCmd.GD_Find);
			GameStart.RunUntil(() => Guild.m_RecommendList.Count == 1);
			GameStart.Press(eCmd.GD_Join, 2);
			GameStart.RunUntil(() => Guild.IsGuild() && Guild.GetMyGuildInfo() != null);
			byte byTries = Guild.GetMyGuildInfo().byRaidCnt;
			Assert.True(byTries > 0);

			GameStart.Press(eCmd.GD_Open_Raid, 0);
			GameStart.Press(eCmd.GD_Enter_Raid);
			GameStart.RunUntil(() => CpUI_PartyEx.UIState == CpUI_PartyEx.eState.EnterGuildRaid && UIMgr.CurUIState == eUI.Party);
			System.DateTime today = new System.DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(StandInServer.Now());
			Assert.Equal(1900 + (int)today.DayOfWeek, Stage.m_Stage.tbl.wIdx);
			Assert.Equal(eStageType.GuildRaid, Stage.m_Stage.tbl.StageType);

			GameStart.Press(eCmd.PT_EnterBattle);
			GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Battle);
			Assert.Equal(byTries - 1, Guild.GetMyGuildInfo().byRaidCnt);
		});
	}

	// The real-time raid's ranking reward: its reward tab's tier by the user's place paid into the bag once; a second claim
	// is answered as received already.
	[Fact]
	public void RaidRankingRewardIsPaidOnce()
	{
		Server.User.byRealRaidReward = 1;			// due, whatever another test's run claimed
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.OpenRaidInfo, (int)CpUI_BattleInfo.eUIState.Real_Raid_Reward);
			CRealRaidRewData tier = null;
			for (int i = 1; tier == null || tier.nRange < User.aRaid[(int)eRaidType.RaidRaid].byOldPercent; ++i)
				tier = RealRaidRewTbl.GetData(i);
			int nPotion = User.GetItemCnt("ApPotion0");
			GameStart.Press(eCmd.ReceiveRaidReward);
			GameStart.RunUntil(() => User.GetItemCnt("ApPotion0") != nPotion);
			Assert.Equal(nPotion + tier.aReward[0].nValue, User.GetItemCnt("ApPotion0"));
			GameStart.Frames(30);

			GameStart.Press(eCmd.ReceiveRaidReward);
			GameStart.RunUntil(() => LoginTests.MsgBoxText() == KW.Get("STR_MSG_NOMOREGIFT00"));
			Assert.Equal(nPotion + tier.aReward[0].nValue, User.GetItemCnt("ApPotion0"));
			GameStart.Press(eCmd.CloseMsgBox);
		});
	}
}
