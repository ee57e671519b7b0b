using System;
using System.Threading;
using NETWORK;
using UnityEngine;
using Xunit;

// The start as stubs/Player does it: its first scene, then frames. The game keeps its state in statics, so the scene
// is built once in the test process and the tests of the "Game" collection share it.
public static class GameStart
{
	// The Player's scene (once), then frames until the login screen is up; a game already past it logs out the way the game does.
	public static void ToLoginScreen()
	{
		if (Main.Instance == null)
			Player.BuildScene();
		else if (LogIn.m_This == null)
			LogIn.ProcLogOut();
		RunUntil(() => LogIn.m_This != null, 900);
	}

	// Frames, as the Player runs them, until done() or nMaxFrames have passed; the network lines answer meanwhile.
	public static void RunUntil(Func<bool> done, int nMaxFrames = 3000)
	{
		for (int i = 0; i < nMaxFrames && !done(); ++i)
		{
			Engine.Frame();
			Thread.Sleep(1);
		}
		Assert.True(done(), "not reached in " + nMaxFrames + " frames");
	}

	// Frames with a little time between them, for the network lines' threads.
	public static void Frames(int n)
	{
		for (int i = 0; i < n; ++i)
		{
			Engine.Frame();
			Thread.Sleep(1);
		}
	}

	// as the Player's "input NAME TEXT"
	public static void Type(string name, string text)
	{
		Assert.True(Player.Input(name, text), "no active input " + name);
	}

	// The login screen, its line connected to the server stand-in, a message on it closed.
	public static void ToLoginLine()
	{
		ToLoginScreen();
		RunUntil(() => Net.m_Net[(int)LINE.LOGIN].m_eConnectState == CONNECT_STATE.CONNECT);
		if (MsgBox.bShow)
			CpCmd.ProcessCmd(eCmd.CloseMsgBox, new int[5], "Default", null);
		Frames(30);
	}

	// Logged in as the Player does it (ID and password typed, LI_LogIn), frames until the lobby is up.
	public static void ToLobby()
	{
		ToLoginLine();
		Type("m_LogInID", "alice");
		Type("m_LogInPW", "secret");
		CpCmd.ProcessCmd(eCmd.LI_LogIn, new int[5], "Default", null);
		RunUntil(() => SceneMgr.CurScene == eScene.Lobby && UIMgr.CurUIState == eUI.Lobby);
	}

	// A button press as the Player's "CMD v0 v1 ...", past the tap delay.
	public static void Press(eCmd cmd, params int[] aValue)
	{
		int[] aCmd = new int[5];
		Array.Copy(aValue, aCmd, Math.Min(aValue.Length, aCmd.Length));
		CpCmd.ProcessCmd(cmd, aCmd, "Default", null, true);
	}

	// Logged in as the server stand-in's user, in the lobby; then the job; then logged out as the game does.
	public static void InLobby(Action job)
	{
		Assert.True(ServerFixture.Server != null, "the server stand-in could not listen");
		ToLobby();
		try
		{
			job();
		}
		finally
		{
			LogIn.ProcLogOut();
			RunUntil(() => LogIn.m_This != null);
		}
	}
}
