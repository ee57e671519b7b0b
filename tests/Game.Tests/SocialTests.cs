using System.Threading;
using NETWORK;
using NETWORK.Protocol;
using Xunit;

// The lobby's own rewards, logged in to the server stand-in as a player does.
[Collection("Game")]
public class SocialTests
{
	static StandInServer Server
	{
		get
		{
			Assert.True(ServerFixture.Server != null, "the server stand-in could not listen on 127.0.0.1:" + StandInServer.LOGIN_PORT);
			return ServerFixture.Server;
		}
	}

	static void Press(eCmd cmd, int nValue)
	{
		CpCmd.ProcessCmd(cmd, new int[] { nValue, 0, 0, 0, 0 }, "Default", null);
	}

	// a player's next tap: the game drops taps within 0.3 s of the last
	static void Press(eCmd cmd, int nValue0, int nValue1)
	{
		float fNext = UnityEngine.Time.realtimeSinceStartup + 0.35f;
		GameStart.RunUntil(() => UnityEngine.Time.realtimeSinceStartup >= fNext);
		CpCmd.ProcessCmd(cmd, new int[] { nValue0, nValue1, 0, 0, 0 }, "Default", null);
	}

	// A potion bought for gold in the store costs its price, as the server charges it (the cash path: SdkTests).
	[Fact]
	public void Store_buys_a_potion_for_gold()
	{
		Assert.NotNull(Server);
		GameStart.ToLobby();
		try
		{
			int nMoney = User.data.nMoney;
			Press(eCmd.OpenStore, (int)eStore.Potion, 0);
			GameStart.RunUntil(() => CpUI_Package.IsShow());	// the package offer opens over the store: closed first, by its box
			GameStart.Press(eCmd.ClosePackage);
			GameStart.Press(eCmd.ClosePackage);
			GameStart.Press(eCmd.CloseMsgBox);
			GameStart.RunUntil(() => !MsgBox.bShow);
			Press(eCmd.SelectStore, 2, 0);			// the list's first row (two lines of margin above it)
			Assert.True(MsgBox.bShow);
			Press(eCmd.UseStore, 0, 0);
			GameStart.RunUntil(() => User.data.nMoney != nMoney);
			Assert.Equal(nMoney - 100, User.data.nMoney);
			Assert.Equal(Server.User.nMoney, User.data.nMoney);
			Press(eCmd.CloseMsgBox, 0, 0);
			GameStart.RunUntil(() => !MsgBox.bShow);
		}
		finally
		{
			if (MsgBox.bShow)
				Press(eCmd.CloseMsgBox, 0);
			Press(eCmd.CloseStore, 0);
			LogIn.ProcLogOut();
			GameStart.RunUntil(() => LogIn.m_This != null);
		}
	}

	// The gold tree's harvest adds the grown gold to the user's money, as the server counts it.
	[Fact]
	public void Gold_tree_harvest_adds_the_grown_gold_to_the_money()
	{
		Assert.NotNull(Server);
		GameStart.ToLobby();
		try
		{
			int nBefore = User.data.nMoney;
			Press(eCmd.GT_GoldTreeTake, 0, 0);		// a tap after the login's, past the tap delay
			GameStart.RunUntil(() => MsgBox.bShow && User.data.nMoney != nBefore);
			Assert.True(User.data.nMoney > nBefore);
			Assert.Equal(Server.User.nMoney, User.data.nMoney);
			Assert.Equal(Server.User.nMoney.ToString("n0"), CpUI_TrayUserInfo.m_This.m_ulMoney.text);
		}
		finally
		{
			if (MsgBox.bShow)
				Press(eCmd.CloseMsgBox, 0);
			LogIn.ProcLogOut();
			GameStart.RunUntil(() => LogIn.m_This != null);
		}
	}

	// The lobby's gold tree grows with the minutes played: ten seconds short of an hour since the last harvest at the
	// login, the next minute's count shows the tree of one to two hours.
	[Fact]
	public void Gold_tree_grows_in_the_lobby_as_the_minutes_pass()
	{
		long tWas = Server.User.tLastGoldTree;
		Server.User.tLastGoldTree = StandInServer.Now() - (60 * 60 - 10);
		try
		{
			GameStart.InLobby(() =>
			{
				Assert.Equal(GoldTree.eGoldTreeState.Mini, GoldTree.m_GoldTreeState);
				GameStart.RunUntil(() => GoldTree.m_GoldTreeState == GoldTree.eGoldTreeState.Some, 2 * 60 * 30 + 300);
			});
		}
		finally
		{
			Server.User.tLastGoldTree = tWas;
		}
	}

	// At VIP 1 (alice's five VIP exp items used) the VIP screen names the VIP exp that reaches VIP 2.
	[Fact]
	public void Vip_screen_at_vip_1_names_the_exp_to_vip_2()
	{
		Server.User.nVipGrade = 2;
		Server.User.fVipExp = 5;
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.VIP_Info_Open);
			Assert.Equal("5 더 모으면 VIP 2", CpUI_VipInfo.m_This.m_ulNext2.text);
		});
		Server.User.nVipGrade = 1;		// VIP 0 as the other tests find it
		Server.User.fVipExp = 0;
	}

	// The mission screen's rows: the missions after the current one read not started, the current one in progress or done.
	[Fact]
	public void Mission_rows_read_not_started_after_the_current_one()
	{
		GameStart.InLobby(() =>
		{
			GameStart.Press(eCmd.MU_OpenMission);
			GameStart.RunUntil(() => CpUI_Mission.m_This != null && CpUI_Mission.m_This.m_ulListProg[4].text != string.Empty);
			Assert.Contains(CpUI_Mission.m_This.m_ulListProg[0].text, new[] { "진행 중 ", "완료" });
			for (int i = 1; i < 5; ++i)
				Assert.Equal("진행 전", CpUI_Mission.m_This.m_ulListProg[i].text);
		});
	}
}
