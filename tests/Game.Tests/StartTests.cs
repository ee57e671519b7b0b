using System.Collections;
using UnityEngine;
using Xunit;

// The start: the first scene as stubs/Player builds it, the opening, the patcher, the data tables, the login screen.
[Collection("Game")]
public class StartTests
{
	// The patch check once more, from the version file, with this client's versions.
	static void CheckVersion(string strClientVersion, int nVersion)
	{
		Main.m_strClientVersion = strClientVersion;
		Main.m_nVersion = nVersion;
		Main.m_bUpDate = false;
		PlayerPrefs.DeleteKey("Patch" + nVersion);
		LogIn.Show(false, LogIn.eUISubState.CNT, true);

		PatchManager.Instance.StartCoroutine(PatchManager.Instance.StartPatch());
		for (int i = 0; i < 120 && LogIn.m_This == null; ++i)
			Engine.Frame();
		Engine.RunFrames(10);		// the patch check ends a frame after the game it started
		// The check unloads the bundles it finds loaded, with their assets; only a started game has it run again,
		// so the caches of those assets are emptied as a new start has them.
		UnitResMgr.ClearAll();
		EffectMgr.ClearAll();
		IconResMgr.ClearAll();
		SoundMgr.ClearAll();
	}

	[Fact]
	public void GameStartsToTheLoginScreenWithTheTablesFromData()
	{
		GameStart.ToLoginScreen();

		Assert.NotNull(LogIn.m_This);
		Assert.Equal(eScene.Lobby, SceneMgr.CurScene);
		Assert.Equal(StandInServer.Addr, User.strLogInIp);
		Assert.Equal("Lire0", UnitTbl.GetData((ushort)1).Code);
		Assert.Equal("Sword0", ItemTbl.GetData("Sword0").code);
		Assert.Equal("Slime0", StageTbl.GetData("StageTut0").aMobInfo[0].aMobCode[0]);
		Assert.Equal("확인", KW.Get(eLanguage.KR, "STR_OK"));
		Assert.Equal("OK", KW.Get(eLanguage.EN, "STR_OK"));
	}

	[Fact]
	public void VersionCheckTakesTheBranchOfTheClientAndContentVersions()
	{
		GameStart.ToLoginScreen();

		// content (1) is current: straight to the game, nothing patched
		CheckVersion("1.0.0", 1);
		Assert.NotNull(LogIn.m_This);
		Assert.False(PlayerPrefs.HasKey("Patch1"));

		// newer content than the client's (0): the bundles are checked again, then the game
		CheckVersion("1.0.0", 0);
		Assert.NotNull(LogIn.m_This);
		Assert.True(PlayerPrefs.HasKey("Patch0"));

		// another client version: the store update, no game
		CheckVersion("0.9.0", 0);
		Assert.True(Main.m_bUpDate);
		Assert.Null(LogIn.m_This);
		Assert.False(PlayerPrefs.HasKey("Patch0"));

		// back to the login screen for the tests after
		CheckVersion("1.0.0", 1);
	}

	[Fact]
	public void UnitRowIsParsedFieldByField()
	{
		GameStart.ToLoginScreen();

		CUnitData lire = UnitTbl.GetData("Lire0");
		Assert.Equal((ushort)1, lire.wIdx);
		Assert.Equal(eUnitDataType.Human, lire.unitDataType);
		Assert.Equal(eGrade.Normal, lire.grade);
		Assert.Equal("Lire", lire.strBaseCode);
		Assert.Equal(20f, lire.fAD);
		Assert.Equal(200f, lire.fHealth);
		Assert.Equal("Lire0_Skill1", lire.aSkill[0]);
		Assert.Equal(5f, lire.aCoolTime[0], 3);			// the file's milliseconds
		Assert.Equal("-1", lire.aSkill[1]);
		Assert.Equal("리르", lire.aName[(int)eLanguage.KR]);		// from the string table, over the name column
		Assert.Equal("Lire", lire.aName[(int)eLanguage.EN]);
		Assert.Contains(lire, UnitTbl.m_aBook_Hero);

		// a human's attack range above 3.7 is cut to 3.7
		Assert.Equal(3.7f, UnitTbl.GetData("Mari0").fAtkDist);
		Assert.Equal("Mari0_Skill2", SkillTbl.GetData((ushort)2).code);
		Assert.Equal(8f, SkillTbl.GetData("Mari0_Skill2").fCooltime, 3);
	}

	// A login keeps the password for the session's next login screen, not in the preferences file on the device.
	[Fact]
	public void LoginKeepsThePasswordOutOfThePreferencesFile()
	{
		GameStart.InLobby(() => { });

		string strPrefs = System.Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
		if (string.IsNullOrEmpty(strPrefs))
			strPrefs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game_prefs.txt");
		Assert.DoesNotContain("secret", System.IO.File.ReadAllText(strPrefs));
		Assert.Equal("secret", LogIn.m_This.m_LogInPW.text);
	}
}
