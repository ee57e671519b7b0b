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

	// A real-time raid whose stage holds no mob, so no boss: its opening plays through to the battle's start and ends.
	[Fact]
	public void RealTimeRaidOpeningWithNoBossEnds()
	{
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.OpenRaidInfo, (int)CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total);
			GameStart.Press(eCmd.RD_OpenPartyRaid);
			GameStart.Press(eCmd.RD_SelectRTimeRaid_Stage, 2);		// the list's first row
			string[] aMobCode = RealTimeRaid.m_SeletedStage.aMobInfo[0].aMobCode;
			string[] aWas = (string[])aMobCode.Clone();
			System.Array.Fill(aMobCode, "-1");
			try
			{
				GameStart.Press(eCmd.RD_EnterWait);
				GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Battle);
				GameStart.RunUntil(() => Stage.m_nOpeningType == (int)eOpening_RealRaid.CNT, 30 * 60);
				Assert.Null(Stage.RaidBoss);
			}
			finally
			{
				aWas.CopyTo(aMobCode, 0);
			}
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
			GameStart.Press(eCmd.GD_MGR_Open, 3);					// the asking tab: Percival first
			GameStart.RunUntil(() => Guild.m_AskList.Count > 0 && Guild.m_AskList[0].szName == "Percival");
			GameStart.Press(eCmd.GD_Accept, 2);
			GameStart.RunUntil(() => Guild.m_MemberList.Exists(m => m.szName == "Percival"));
		});
	}

	// The user a member of the stand-in's guild of that name (Knights takes members by itself), its lobby open on the
	// manager's tab of that state.
	static StandInServer.StandInGuild MemberOf(string strName)
	{
		StandInServer.StandInGuild guild = Server.aGuild.Find(g => g.data.szName == strName);
		Server.User.strName = StandInServer.FIRST_ID;		// the name its login (GameStart.ToLobby) gives it
		if (!guild.aMember.Exists(m => m.szName == Server.User.strName))
			guild.aMember.Add(new NETWORK.Protocol.GUILD_MEMBER_DATA_S(true) { szName = Server.User.strName, byLv = Server.User.byLevel,
				nGrade = (int)eGuildGrade.eGD_NewMember });
		Server.User.strGuild = strName;
		return guild;
	}

	// A guild of that name created from the lobby, the user its master; the manager's asking tab opened, its list asked anew.
	static void CreateGuildAndOpenAsking(string strName)
	{
		GameStart.Press(eCmd.GD_Open, (int)Guild.eUIGuild.Create);
		GameStart.RunUntil(() => Guild.m_CpUI_Guild != null);
		GameStart.Type("m_InputGuildName", strName);
		GameStart.Press(eCmd.GD_Create);
		GameStart.RunUntil(() => Guild.IsGuild());
		GameStart.Press(eCmd.CloseMsgBox);
		GameStart.Press(eCmd.GD_MGR_Open, 0);
		Guild.m_AskList.Clear();
		GameStart.Press(eCmd.GD_MGR_Open, (int)Guild.eUIGuildManager.Ask);
	}

	static void OpenManager(Guild.eUIGuildManager eTab)
	{
		GameStart.Press(eCmd.GD_Open, (int)Guild.eUIGuild.Find);
		GameStart.RunUntil(() => Guild.m_MemberList.Exists(m => m.szName == User.data.chName));
		GameStart.Press(eCmd.GD_MGR_Open, 0);
		GameStart.Press(eCmd.GD_MGR_Open, (int)eTab);
		GameStart.RunUntil(() => Guild.m_CpUI_Guild_Manager != null);
	}

	// A donation of gold: its cost taken, the guild's exp and points raised by what the tab says it gives; a second the same
	// day is refused.
	[Fact]
	public void GuildDonationTakesItsGoldAndRaisesTheGuildOnceADay()
	{
		MemberOf("Knights");
		Server.User.nGuildContributeDay = -1;
		Server.User.nMoney += 50000;				// what the donation costs, so the money the other tests spend stays
		GameStart.InLobby(() =>
		{
			OpenManager(Guild.eUIGuildManager.Contribute);
			int nMoney = User.data.nMoney;
			long nExp = Guild.m_Guild.nExp, nPoint = Guild.m_Guild.nPoint;
			GameStart.Press(eCmd.GD_Contribute, (int)eGuildContribute.Low);
			GameStart.RunUntil(() => Guild.m_Guild.nExp != nExp && User.data.nMoney != nMoney);

			Assert.Equal(nMoney - 50000, User.data.nMoney);
			Assert.Equal(nExp + StandInServer.GUILD_CONTRIBUTE[0, 2], Guild.m_Guild.nExp);
			Assert.Equal(nPoint + StandInServer.GUILD_CONTRIBUTE[0, 3], Guild.m_Guild.nPoint);
			Assert.Equal(KW.Get("STR_MSG_GUILD52"), LoginTests.MsgBoxText());
			GameStart.Press(eCmd.CloseMsgBox);

			GameStart.Press(eCmd.GD_Contribute, (int)eGuildContribute.Low);
			Assert.Equal(KW.Get("STR_MSG_GUILD50"), LoginTests.MsgBoxText());
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Frames(30);
			Assert.Equal(nMoney - 50000, Server.User.nMoney);
		});
	}

	// The day's attendance: the guild's count of today's rises once; a second is refused.
	[Fact]
	public void GuildAttendanceCountsOnceADay()
	{
		MemberOf("Knights");
		Server.User.nGuildAttendDay = -1;
		GameStart.InLobby(() =>
		{
			OpenManager(Guild.eUIGuildManager.Attend);
			int nAttend = Guild.m_Guild.wNowAttend;
			GameStart.Press(eCmd.GD_Attend);
			GameStart.RunUntil(() => Guild.m_Guild.wNowAttend != nAttend);
			Assert.Equal(nAttend + 1, Guild.m_Guild.wNowAttend);
			Assert.Equal(nAttend + 1 + KW.Get("STR_GUILD52"), Guild.m_CpUI_Guild_Manager.m_ulAttendNum1.text);

			GameStart.Press(eCmd.GD_Attend);
			Assert.Equal(KW.Get("STR_MSG_GUILD48"), LoginTests.MsgBoxText());
			GameStart.Press(eCmd.CloseMsgBox);
			Assert.Equal(nAttend + 1, Server.aGuild.Find(g => g.data.szName == "Knights").data.wNowAttend);
		});
	}

	// The master of a created guild kicks a member from the member's profile: off the member list, kept.
	[Fact]
	public void GuildMasterKicksAMember()
	{
		Server.User.strGuild = string.Empty;
		Server.aGuild.RemoveAll(g => g.data.szName == "Tigers");
		Server.User.nMoney += 100000;
		GameStart.InLobby(() =>
		{
			CreateGuildAndOpenAsking("Tigers");
			GameStart.RunUntil(() => Guild.m_AskList.Count > 0);
			GameStart.Press(eCmd.GD_Accept, 2);
			GameStart.RunUntil(() => Guild.m_MemberList.Exists(m => m.szName == "Percival"));

			BattleInfo.KingdomWar_Total_RankList?.Clear();
			GameStart.Press(eCmd.OpenRaidInfo, (int)CpUI_BattleInfo.eUIState.KingdomWar_Rank_Total);
			GameStart.RunUntil(() => BattleInfo.KingdomWar_Total_RankList != null
				&& BattleInfo.KingdomWar_Total_RankList.Exists(r => r.szUserName == "Percival"));
			GameStart.Frames(5);
			GameStart.Press(eCmd.VisitUser, BattleInfo.KingdomWar_Total_RankList.FindIndex(r => r.szUserName == "Percival") + 2);
			GameStart.RunUntil(() => UserProfile.m_strUserName != null && UserProfile.m_strUserName != string.Empty, 600);
			Assert.Equal("Percival", UserProfile.m_strUserName);
			GameStart.Press(eCmd.GD_KickMember);
			GameStart.Press(eCmd.GD_KickMember);					// the box's confirm
			GameStart.RunUntil(() => !Guild.m_MemberList.Exists(m => m.szName == "Percival"));
			Assert.DoesNotContain(Server.aGuild.Find(g => g.data.szName == "Tigers").aMember, m => m.szName == "Percival");
		});
	}

	// A guild of five created (its master the user, the four asking accepted) applies for the war, matched with Dragons; after
	// a new login its war screen opens the war's room, and the user's guild war party fights Fafnir: won, the war points taken
	// show on the war screen, and the war log lists the fight.
	[Fact]
	public void GuildWarFightAgainstADragonsMemberTakesItsPoints()
	{
		AtWar(() =>
		{
			GameStart.InLobby(() =>
			{
				GameStart.RunUntil(() => Guild.m_Guild.byWarState == (byte)Guild.eGuildWarState.Fight);	// the guild info after the login (GUILD 71)
				GameStart.Press(eCmd.GD_Open, (int)Guild.eUIGuild.Find);
				GameStart.RunUntil(() => Guild.m_MemberList.Count == 5);
				GameStart.Press(eCmd.GD_Request_War);
				GameStart.RunUntil(() => Guild.m_CpUI_Guild_War != null);
				int nPoint = Guild.m_MyGuildRankData.nPoint;
				GameStart.Press(eCmd.GD_Enter_War);
				GameStart.RunUntil(() => Guild.m_CpUI_Guild_War_Info != null && Guild.m_WarMemberList.Count == 2);
				Assert.Equal(StandInServer.WAR_GUILD, Guild.m_WarGuild.szName);
				FightFafnir();
				Assert.Equal((byte)1, Stage.m_Result.byWin);

				GameStart.Press(eCmd.CloseReward);
				GameStart.Frames(120);
				GameStart.Press(eCmd.GD_Open, (int)Guild.eUIGuild.Find);
				GameStart.Press(eCmd.GD_Request_War);
				GameStart.RunUntil(() => Guild.m_MyGuildRankData.nPoint != nPoint);
				Assert.Equal(nPoint + StandInServer.WAR_WIN_POINT, Guild.m_MyGuildRankData.nPoint);
				Assert.Equal(Guild.m_MyGuildRankData.nPoint.ToString(), Guild.m_CpUI_Guild_War.m_ulGuildWarPoint.text.Split(' ')[^1]);
				Guild.m_aGuildWarLogData.Clear();
				GameStart.Press(eCmd.GD_Log_Request);
				GameStart.RunUntil(() => Guild.m_aGuildWarLogData.Count > 0);
				Assert.Equal(("alice", "Fafnir", (byte)1), (Guild.m_aGuildWarLogData[0].szAttackName, Guild.m_aGuildWarLogData[0].szDeffenseName,
					Guild.m_aGuildWarLogData[0].byWinLose));
			});
		});
	}

	// A test at war (ApplyForWar), the units' levels given back after it.
	static void AtWar(System.Action test)
	{
		var aLevel = Server.User.aUnit.ConvertAll(u => u.byLevel);
		try
		{
			ApplyForWar();
			test();
		}
		finally
		{
			SetUnitLevels(aLevel);
		}
	}

	// Guild Wolves of five created (its master the user, the four asking accepted) and applied for the war, matched with
	// Dragons (its room open from the next login); the user's guild war party two units at level 60, which beat the
	// defender's leader (Lire, level 12).
	static void ApplyForWar()
	{
		Server.User.strGuild = string.Empty;
		Server.aGuild.RemoveAll(g => g.data.szName == "Wolves");
		StandInServer.StandInGuild dragons = Server.aGuild.Find(g => g.data.szName == StandInServer.WAR_GUILD);
		dragons.aWarFlag.Clear();
		Server.User.nMoney += 100000;
		SetUnitLevels(Server.User.aUnit.ConvertAll(u => (byte)60));
		Server.User.aParty[(int)eParty.GuildWar, 0, 0] = Server.User.aUnit[0].Serial;
		Server.User.aParty[(int)eParty.GuildWar, 0, 1] = Server.User.aUnit[1].Serial;
		Server.User.aLeader[(int)eParty.GuildWar, 0] = Server.User.aUnit[0].Serial;
		GameStart.InLobby(() =>
		{
			CreateGuildAndOpenAsking("Wolves");
			GameStart.RunUntil(() => Guild.m_AskList.Count == 4);
			for (int n = 4; n > 0; --n)
			{
				GameStart.Press(eCmd.GD_Accept, 2);
				GameStart.RunUntil(() => Guild.m_MemberList.Count == 6 - n);
			}
			GameStart.Press(eCmd.GD_Request_War);
			GameStart.RunUntil(() => Guild.m_CpUI_Guild_War != null);
			GameStart.Press(eCmd.GD_Enter_War);
			GameStart.RunUntil(() => Guild.m_Guild.byWarState == (byte)Guild.eGuildWarState.Ask);
		});
	}

	// From the war's room: Fafnir picked on the other side's list and fought to the reward.
	static void FightFafnir()
	{
		StartFafnirFight();
		GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Battle);
		GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);
	}

	// From the war's room: Fafnir picked on the other side's list and the fight started.
	static void StartFafnirFight()
	{
		int nRow = 0;												// Fafnir's row in the other side's list
		for (int d; (d = Guild.m_CpUI_Guild_War_Info.m_CpUIList_Enemy.GetDataIdx(nRow)) < 0 || d >= 2
			|| Guild.m_WarMemberList[d].szName != "Fafnir"; )
			++nRow;
		GameStart.Press(eCmd.GD_Enter_War_Battle, nRow);
		GameStart.RunUntil(() => Guild.m_WarEnemyParty.strName == "Fafnir");
		GameStart.Frames(30);
		GameStart.Press(eCmd.GD_Start_Guild_War);
	}

	static void SetUnitLevels(System.Collections.Generic.List<byte> aLevel)
	{
		for (int i = 0; i < aLevel.Count; ++i)
		{
			NETWORK.Protocol.UNIT_DATA_S unit = Server.User.aUnit[i];
			unit.byLevel = aLevel[i];
			Server.User.aUnit[i] = unit;
		}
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

	// A guild war fight takes one of the user's two tries of the day: the user's row in the war's room shows 2/2 before it,
	// 1/2 after it and after a new login. With no tries left a fight is refused (the client's box for it) and 0/2 stays.
	[Fact]
	public void GuildWarFightTakesATry()
	{
		AtWar(() =>
		{
			GameStart.InLobby(() =>
			{
				Assert.Equal("2/2", WarRoomTries());
				FightFafnir();
				GameStart.Press(eCmd.CloseReward);
				GameStart.Frames(120);
				Assert.Equal("1/2", WarRoomTries());
			});
			GameStart.InLobby(() =>
			{
				Assert.Equal("1/2", WarRoomTries());
				StandInServer.StandInGuild wolves = Server.aGuild.Find(g => g.data.szName == Server.User.strGuild);
				int i = wolves.aMember.FindIndex(m => m.szName == Server.User.strName);
				NETWORK.Protocol.GUILD_MEMBER_DATA_S row = wolves.aMember[i];
				row.byWarCnt = 0;									// the day's last try taken
				wolves.aMember[i] = row;
				Assert.Equal("0/2", WarRoomTries());
				StartFafnirFight();
				GameStart.RunUntil(() => MsgBox.bShow || SceneMgr.CurScene == eScene.Battle);
				Assert.Equal("데이터 요청 실패 .", LoginTests.MsgBoxText());
				GameStart.Press(eCmd.CloseMsgBox);
				Assert.Equal("0/2", WarRoomTries());
			});
		});
	}

	// The war's room opened from the guild's war screen: the tries its row of the user shows.
	static string WarRoomTries()
	{
		GameStart.RunUntil(() => Guild.m_Guild.byWarState == (byte)Guild.eGuildWarState.Fight);
		GameStart.Press(eCmd.GD_Open, (int)Guild.eUIGuild.Find);
		GameStart.Press(eCmd.GD_Request_War);
		GameStart.RunUntil(() => Guild.m_CpUI_Guild_War != null);
		Guild.m_MyWarMemberList.Clear();
		GameStart.Press(eCmd.GD_Enter_War);
		GameStart.RunUntil(() => Guild.m_CpUI_Guild_War_Info != null && Guild.m_MyWarMemberList.Count == 5 && Guild.m_WarMemberList.Count == 2);
		GameStart.Frames(10);
		return System.Array.Find(Guild.m_CpUI_Guild_War_Info.m_aGuildWarSlotAlly, slot => slot.gameObject.activeSelf
			&& slot.m_ulName.text.EndsWith(" " + User.data.chName)).m_ulBattleCount.text;
	}
}
