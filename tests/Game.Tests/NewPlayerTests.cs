using NETWORK;
using Xunit;

// A new player's first run: registering, the opening, the tutorial's story battle, the lobby's first tutorial step.
[Collection("Game")]
public class NewPlayerTests
{
	static int s_nNewUser;

	[Fact]
	public void A_new_users_tutorial_battle_ends_in_the_lobby_at_the_first_lobby_step()
	{
		Assert.True(ServerFixture.Server != null, "the server stand-in could not listen");
		GameStart.ToLoginLine();
		string strId = "newbie" + ++s_nNewUser;
		GameStart.Press(eCmd.LI_OpenLogIn, (int)LogIn.eUISubState.CreateAccount);
		GameStart.Type("m_AccountID", strId);
		GameStart.Type("m_AccountPW", "secret1");
		GameStart.Type("m_AccountPW_DoubleCheck", "secret1");
		GameStart.Press(eCmd.LI_RegistAccount);
		GameStart.RunUntil(() => CpUI_Openning.m_This != null);
		try
		{
			GameStart.Press(eCmd.SkipOpening);
			GameStart.RunUntil(() => Tutorial.m_bStoryTutorial && CpUI_QuestMent.m_This != null);
			Assert.Equal(eScene.Battle, SceneMgr.CurScene);

			// the story's lines, a touch each, until the lobby; an enemy stands until step 14's kill
			bool bEnemyAt14 = false;
			GameStart.RunUntil(() =>
			{
				if (CpUI_QuestMent.m_This != null && SceneMgr.CurScene == eScene.Battle)
					GameStart.Press(eCmd.ProcTutorial);
				if (Tutorial.CheckTutorial(eTutorial_2.TutorialStory_14) && !Tutorial.CheckTutorial(eTutorial_2.TutorialStory_15))
					for (int i = 0; i < UnitMgr.GetEnemyCnt(); i++)
						bEnemyAt14 |= UnitMgr.GetEnemyAt(i).m_nCurHealth > 0;
				return SceneMgr.CurScene == eScene.Lobby && UIMgr.CurUIState == eUI.Lobby && CpUI_Attendance.m_This != null;
			}, 20000);
			Assert.True(bEnemyAt14);
			// the day's attendance first, then the lobby's first step
			GameStart.Press(eCmd.AC_CloseAttendance, (int)eAttendanceType.eAT_NORMAL);
			GameStart.RunUntil(() => CpUI_QuestMent.m_This != null);
			Assert.True(Tutorial.IsTutorialIng(eTutorial_0.Enter_Stage_0_0));
			GameStart.RunUntil(() => ServerFixture.Server.User.nTutorialInfo == (long)eTutorial_0.Enter_Stage_0_0);
			Assert.Equal(strId, User.data.chName);

			// the next login goes on from that step: no story battle, the step kept by the server
			LogIn.ProcLogOut();
			GameStart.RunUntil(() => LogIn.m_This != null && Net.m_Net[(int)LINE.LOGIN].m_eConnectState == CONNECT_STATE.CONNECT);
			GameStart.Type("m_LogInID", strId);
			GameStart.Type("m_LogInPW", "secret1");
			GameStart.Press(eCmd.LI_LogIn);
			GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Lobby && UIMgr.CurUIState == eUI.Lobby);
			Assert.False(Tutorial.m_bStoryTutorial);
			Assert.True(Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_0));
		}
		finally
		{
			LogIn.ProcLogOut();
			GameStart.RunUntil(() => LogIn.m_This != null);
		}

		// alice still has every tutorial done (and is the server stand-in's user again for the tests after this one)
		GameStart.InLobby(() =>
		{
			Assert.Equal(4, User.data.nTutorialQuater);		// past the last quarter (eTutoQuater)
			Assert.False(Tutorial.m_bStoryTutorial);
		});
	}
}
