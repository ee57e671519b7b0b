using System;
using System.Threading;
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
}
