using System;
using System.IO;
using System.Linq;
using NETWORK;
using NETWORK.Protocol;
using Xunit;

// The social jobs as a player does them, logged in to the server stand-in: a gift received, a friend invited and
// accepted, a quest's reward, a chat message.
[Collection("Game")]
public class SocialJobTests
{
	static StandInServer Server
	{
		get { return ServerFixture.Server; }
	}

	// A potion gift received from the box is paid into the inventory and leaves the box, on both sides.
	[Fact]
	public void Gift_received_is_paid_and_leaves_the_box()
	{
		Assert.NotNull(Server);
		Server.User.aGift.Clear();
		Server.User.aGift.Add(StandInUser.NewGift(5101, "ApPotion0", 3, eRewardType.Item));
		GameStart.InLobby(() =>
		{
			Assert.Single(User.GiftList);
			int nBefore = Server.User.aItem.Where(it => it.wIdx == 6).Sum(it => it.nCount);
			GameStart.Press(eCmd.GN_Open, 0);
			GameStart.Press(eCmd.GI_ReceiveGift, 2);		// the list's first row
			GameStart.RunUntil(() => User.GiftList.Count == 0);
			ITEM_DATA_S potion = Server.User.aItem.Single(it => it.wIdx == 6);
			Assert.Equal(nBefore + 3, potion.nCount);
			GameStart.RunUntil(() => User.GetItem(potion.Serial) != null && User.GetItem(potion.Serial).m_Data.nCount == potion.nCount);
			Assert.Empty(Server.User.aGift);
		});
	}

	// Gifts received, the gift box closed before the answer: one gift's popup, and all gifts' summary, still show what came.
	[Fact]
	public void Gifts_received_with_the_box_closed_show_what_came()
	{
		Server.User.aGift.Clear();
		Server.User.aGift.Add(StandInUser.NewGift(5101, "ApPotion0", 3, eRewardType.Item));
		Server.User.aGift.Add(StandInUser.NewGift(5102, "IGold0000", 500, eRewardType.Gold));
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.GN_Open, 0);
			GameStart.Press(eCmd.GI_ReceiveGift, 2);
			GameStart.Press(eCmd.Return);
			Assert.Null(GiftNote.m_CpUI_GiftNoteBox);
			GameStart.RunUntil(() => User.GiftList.Count == 1);
			Assert.Equal(KW.Get("STR_MSG_GIFT_00"), LoginTests.MsgBoxText());
			GameStart.Press(eCmd.CloseMsgBox);

			GameStart.Press(eCmd.GN_Open, 0);
			GameStart.Press(eCmd.GI_ReceiveAllGifts, 0);
			GameStart.Press(eCmd.Return);
			GameStart.RunUntil(() => User.GiftList.Count == 0);
			Assert.NotNull(GiftMsgBox.m_This);
			GameStart.Press(eCmd.GI_GiftMsgBoxClose);
		});
	}

	// All gifts received, one of them tool-issued with an item row this client's table lacks: the whole batch leaves the
	// box and the summary shows.
	[Fact]
	public void Gifts_received_all_with_a_tool_gift_of_an_unknown_item()
	{
		Server.User.aGift.Clear();
		GIFT_DATA_S tool = StandInUser.NewGift(5101, "ApPotion0", 3, eRewardType.Item);
		tool.byGiftType = (byte)eGiftType.GMTool;
		Server.User.aGift.Add(tool);
		Server.User.aGift.Add(StandInUser.NewGift(5102, "IGold0000", 500, eRewardType.Gold));
		GameStart.InLobby(() =>
		{
			User.GiftList.Single(g => g.Serial == 5101).wIndex = ushort.MaxValue;
			GameStart.Press(eCmd.GN_Open, 0);
			GameStart.Press(eCmd.GI_ReceiveAllGifts, 0);
			GameStart.RunUntil(() => Server.User.aGift.Count == 0);
			GameStart.Frames(30);
			Assert.Empty(User.GiftList);
			Assert.NotNull(GiftMsgBox.m_This);
			GameStart.Press(eCmd.GI_GiftMsgBoxClose);
		});
	}

	// The kingdom war's reward claimed: a kingdom war gift in the box; a second claim is refused.
	[Fact]
	public void Kingdom_war_reward_is_a_gift_once()
	{
		Server.User.byKingdomWarReward = 1;
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.KW_ReceiveReward);
			GameStart.RunUntil(() => User.GiftList.Exists(g => g.giftType == eGiftType.KingdomWarReward));
			Assert.Single(User.GiftList, g => g.giftType == eGiftType.KingdomWarReward);
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Press(eCmd.KW_ReceiveReward);
			GameStart.RunUntil(() => LoginTests.MsgBoxText() == KW.Get("STR_MSG_NOMOREGIFT00"));
			GameStart.Press(eCmd.CloseMsgBox);
		});
	}

	// The recommended players all listed; a player found by name is invited (a request waiting), and a request received is accepted into the friends.
	[Fact]
	public void Friend_invited_and_accepted()
	{
		Assert.NotNull(Server);
		Server.User.aFriend.RemoveAll(f => f.szFriendName != "Bob");
		Server.User.aFriend.Add(StandInServer.Player("Carol", FRIEND_DATA.FRIEND_FLAG.ACCEPT_WAIT));
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.FR_OpenFriend, 3);
			GameStart.RunUntil(() => Friend.m_FindExplorer.Select(f => f.data.szFriendName).OrderBy(s => s).SequenceEqual(new[] { "Dave", "Erin", "Frank" }));
			GameStart.Type("m_InputFindFriend", "Dave");
			GameStart.Press(eCmd.FR_FindFriend, 0);
			GameStart.RunUntil(() => Friend.m_FindExplorer.Count == 1 && Friend.m_FindExplorer[0].data.szFriendName == "Dave");
			GameStart.Press(eCmd.FR_InviteFriend, 2);
			GameStart.RunUntil(() => User.FriendInviteList.Exists(f => f.data.szFriendName == "Dave"));
			Assert.DoesNotContain(User.FriendList, f => f.data.szFriendName == "Dave");
			GameStart.Press(eCmd.CloseMsgBox);

			GameStart.Press(eCmd.FR_OpenFriend, 1);
			Assert.Equal("Carol", User.FriendAcceptList[0].data.szFriendName);
			GameStart.Press(eCmd.FR_AcceptFriend, 2);
			GameStart.RunUntil(() => User.FriendList.Exists(f => f.data.szFriendName == "Carol"));
			Assert.Empty(User.FriendAcceptList);
			Assert.Equal((byte)FRIEND_DATA.FRIEND_FLAG.NORMAL, Server.User.aFriend.Single(f => f.szFriendName == "Carol").byFlag);
		});
	}

	// A hero coin sent to Bob, the friend window closed before the answer: the answer keeps his next coin's time, and
	// its handler runs through (no exception logged).
	[Fact]
	public void Friend_coin_answered_after_the_window_closed()
	{
		int iBob = Server.User.aFriend.FindIndex(f => f.szFriendName == "Bob");
		FRIEND_DATA_S bob = Server.User.aFriend[iBob];
		bob.tHCoin = 0;
		Server.User.aFriend[iBob] = bob;
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.FR_OpenFriend, 0);
			GameStart.Press(eCmd.FR_HCoinToFriend, 2);
			GameStart.Press(eCmd.FR_CloseFriend);
			Assert.False(CpUI_Friend.IsShow());
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try
			{
				GameStart.RunUntil(() => User.FriendList.Single(f => f.data.szFriendName == "Bob").data.tHCoin > 0);
				GameStart.Frames(5);
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.DoesNotContain("Exception", log.ToString());
		});
	}

	// The friend helper: Bob's leader chosen on a stage's party screen, at an empty party slot, fights beside the party; Bob
	// is then out (his row's next free time, tExplore, within the hour to come). The user's SP is left as it was found.
	[Fact]
	public void Friend_helper_fights_and_is_then_out()
	{
		Server.User.aFriend.RemoveAll(f => f.szFriendName != "Bob");
		int nSp = Server.User.nSp;
		GameStart.InLobby(() =>
		{
			CpCmd.ProcessCmd(eCmd.ToArea, new int[5], "Area00000", null, true);
			GameStart.Press(eCmd.EnterMission, 1, 0);
			GameStart.Press(eCmd.AM_ClickMission, 0);
			GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Party);
			GameStart.Press(eCmd.AM_SelectFriend, 2);		// the friend list's first row
			GameStart.Press(eCmd.ClickPartyMember, 2);
			GameStart.Press(eCmd.PT_EnterBattle);
			GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);
			Assert.InRange(User.FriendList.Single(f => f.data.szFriendName == "Bob").data.tExplore, StandInServer.Now(), StandInServer.Now() + 60 * 60);
		});
		Server.User.nSp = nSp;
	}

	// The daily quest at its goal: its reward (the QuestData row's 500 gold) is paid, shown as gold, and the quest is done.
	[Fact]
	public void Quest_reward_pays_its_row()
	{
		Assert.NotNull(Server);
		QUEST_DATA_S q = new QUEST_DATA_S();
		q.byState = (byte)eQuestState.Reward;
		q.nGoalCnt = 3;
		Server.User.aQuest[0] = q;
		GameStart.InLobby(() =>
		{
			int nMoney = User.data.nMoney;
			GameStart.Press(eCmd.QU_OpenQuest, 0);
			GameStart.Press(eCmd.QU_ProcReward, 2);			// the daily list's first row
			GameStart.RunUntil(() => User.QuestInfo[(int)eQuestType.Daily][0].m_Data.byState == (int)eQuestState.Clear);
			Assert.Equal(nMoney + 500, User.data.nMoney);
			Assert.Equal(Server.User.nMoney, User.data.nMoney);
			CpUI_RewardSlot slot = CpUI_Reward_Quest.m_This.m_cpReward[0];
			Assert.Equal(ItemTbl.GetData("IGold0000").aName[(int)Main.m_eLanguage], slot.m_ulName.text);
			Assert.Equal("500", slot.m_cpItem.m_Count.text);
			Assert.Equal((byte)eQuestState.Clear, Server.User.Quest(0).byState);
		});
	}

	// A line typed in the chat and submitted (Enter) comes back from the channel with the sender's name.
	[Fact]
	public void Chat_message_comes_back_with_its_sender()
	{
		Assert.NotNull(Server);
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.ShowChatting, 1);
			GameStart.RunUntil(() => CpUI_Chatting.IsShow() && Chatting.m_ChatList.Count > 0);
			Assert.True(Player.Execute("input m_InputMsg hello all"));
			Assert.True(Player.Execute("submit m_InputMsg"));
			GameStart.RunUntil(() => Chatting.m_ChatList.Exists(c => c.m_strMsg == "hello all" && c.m_strID == User.ID));
			Assert.Equal(string.Empty, CpUI_Chatting.m_This.m_InputMsg.text);
			GameStart.Press(eCmd.ShowChatting, 0);
		});
	}

	// A channel change asked with the chat window open, the window closed before the answer: the answer opens it again,
	// and a line typed there then comes into its list.
	[Fact]
	public void Chat_window_opened_by_a_channel_change_shows_the_next_line()
	{
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.ShowChatting, 1);
			GameStart.RunUntil(() => Net.m_Net[(int)LINE.CHAT].m_eConnectState == CONNECT_STATE.CONNECT && Chatting.m_ChatList.Count > 0);
			GameStart.Press(eCmd.ShowChangeChanel, 0);
			GameStart.Type("m_Input", "7");
			GameStart.Press(eCmd.SendChangeChanel, 0);
			GameStart.Press(eCmd.ShowChatting, 0);
			GameStart.RunUntil(() => CpUI_Chatting.IsShow() && User.wChatChannel == 7);
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.Type("m_InputMsg", "on seven");
			Assert.True(Player.Execute("submit m_InputMsg"));
			GameStart.RunUntil(() => Chatting.m_ChatList.Exists(c => c.m_strMsg == "on seven"));
			Assert.Equal(Chatting.m_ChatList.Count, CpUI_Chatting.m_This.m_CpUIList_Normal.m_nItemCnt);		// the window's list holds it
			GameStart.Press(eCmd.ShowChatting, 0);
		});
		Server.User.wChatChannel = 1;
	}

	// A line too wide for the chat window (its measuring label scaled to a font's size, 20, where the stand-in's blank
	// label has 1), split in two, comes back while the window shows the guild tab: both lines are kept in the history.
	[Fact]
	public void Chat_long_line_keeps_both_parts_while_another_tab_shows()
	{
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.ShowChatting, 1);
			GameStart.RunUntil(() => CpUI_Chatting.IsShow() && Chatting.m_ChatList.Count > 0);
			CpUI_Chatting.m_This.m_ulTempLabel.transform.localScale = new UnityEngine.Vector3(20, 20, 1);
			string strMsg = "a long line about the guild raid tonight, who comes along?";
			GameStart.Type("m_InputMsg", strMsg);
			Assert.True(Player.Execute("submit m_InputMsg"));
			Assert.True(Player.Execute("press Chatting(Clone) PressGuild"));
			GameStart.RunUntil(() => Chatting.m_ChatList.Exists(c => c.m_nChatLine == 1 && c.m_strMsg.StartsWith(User.ID + ": a long line")));
			CChatting first = Chatting.m_ChatList.Last(c => c.m_nChatLine == 1);
			Assert.Equal(User.ID + ": " + strMsg, first.m_strMsg + Chatting.m_ChatList.Last().m_strMsg);
			GameStart.Press(eCmd.ShowChatting, 0);
		});
	}
}

// The client's own checks the social jobs rest on: what it refuses before asking the server, and a refusal it shows.
[Collection("Game")]
public class SocialCheckTests
{
	// One's own name and an empty name are refused without a request; an unknown name is asked and answered not found.
	[Fact]
	public void Friend_find_refuses_own_and_empty_names_and_unknown_is_not_found()
	{
		Assert.NotNull(ServerFixture.Server);
		GameStart.InLobby(() =>
		{
			int nSent = ServerFixture.Server.Received(MSGT.FRIEND, 2);
			GameStart.Press(eCmd.FR_OpenFriend, 3);
			foreach (string strName in new string[] { User.data.chName, string.Empty })
			{
				GameStart.Type("m_InputFindFriend", strName);
				GameStart.Press(eCmd.FR_FindFriend, 0);
				Assert.True(MsgBox.bShow);
				GameStart.Press(eCmd.CloseMsgBox);
			}
			Assert.Equal(nSent, ServerFixture.Server.Received(MSGT.FRIEND, 2));

			GameStart.Type("m_InputFindFriend", "Zed");
			GameStart.Press(eCmd.FR_FindFriend, 0);
			GameStart.RunUntil(() => MsgBox.bShow);
			Assert.Equal(nSent + 1, ServerFixture.Server.Received(MSGT.FRIEND, 2));
			GameStart.Press(eCmd.CloseMsgBox);
		});
	}

	// A quest under way (short of its goal) asks for no reward.
	[Fact]
	public void Quest_reward_before_the_goal_is_not_asked()
	{
		Assert.NotNull(ServerFixture.Server);
		ServerFixture.Server.User.aQuest[0] = new QUEST_DATA_S();
		GameStart.InLobby(() =>
		{
			int nSent = ServerFixture.Server.Received(MSGT.QUEST, 2);
			GameStart.Press(eCmd.QU_OpenQuest, 0);
			GameStart.Press(eCmd.QU_ProcReward, 2);
			GameStart.Frames(30);
			Assert.Equal(nSent, ServerFixture.Server.Received(MSGT.QUEST, 2));
		});
	}

	// A store row given to Bob from the store's friend list: its price taken from the user, the gift in Bob's box on the
	// stand-in, the confirm closed.
	[Fact]
	public void Store_item_given_to_a_friend_takes_its_price()
	{
		ServerFixture.Server.User.aFriendGift.Clear();
		int nGemWas = ServerFixture.Server.User.nGem;
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.OpenStore, (int)eStore.RandBox);
			CStoreData row = Store.m_aItem[(int)eStore.RandBox][0];
			GameStart.Press(eCmd.OpenStoreFriendList, 1);
			GameStart.Press(eCmd.SelectFriendFromFriendList, 2);
			CpCmd.ProcessCmd(eCmd.ClickMsgBox, new int[5], "Default", UnityEngine.Object.FindObjectsOfType<MsgBox>().Last(), true);
			GameStart.RunUntil(() => User.data.nGem == nGemWas - (int)row.fCost);
			Assert.Equal(row.Code, ServerFixture.Server.User.aFriendGift["Bob"].Single().szName);
			GameStart.Frames(30);
			Assert.False(MsgBox.bShow);
			GameStart.Press(eCmd.CloseStore);
		});
		ServerFixture.Server.User.nGem = nGemWas;
	}
}
