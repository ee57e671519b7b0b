using System.Threading;
using NETWORK;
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

	static void Type(string name, string text)
	{
		foreach (UIInput input in UnityEngine.Object.FindObjectsOfType<UIInput>())
		{
			if (input.gameObject.name == name && input.gameObject.activeInHierarchy)
			{
				input.text = text;
				return;
			}
		}
		Assert.Fail("no active input " + name);
	}

	static void ToLobby()
	{
		GameStart.ToLoginScreen();
		GameStart.RunUntil(() => Net.m_Net[(int)LINE.LOGIN].m_eConnectState == CONNECT_STATE.CONNECT);
		if (MsgBox.bShow)
			Press(eCmd.CloseMsgBox, 0);
		for (int i = 0; i < 30; ++i)
		{
			UnityEngine.Engine.Frame();
			Thread.Sleep(1);
		}
		Type("m_LogInID", "alice");
		Type("m_LogInPW", "secret");
		Press(eCmd.LI_LogIn, 0);
		GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Lobby && UIMgr.CurUIState == eUI.Lobby);
	}

	// The gold tree's harvest adds the grown gold to the user's money, as the server counts it.
	[Fact]
	public void Gold_tree_harvest_adds_the_grown_gold_to_the_money()
	{
		Assert.NotNull(Server);
		ToLobby();
		try
		{
			int nBefore = User.data.nMoney;
			Press(eCmd.GT_GoldTreeTake, 0);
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
}
