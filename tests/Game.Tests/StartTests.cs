using System.Collections;
using UnityEngine;
using Xunit;

// The start: the first scene as stubs/Player builds it, the opening, the patcher, the data tables, the login screen.
// The game keeps its state in statics, so the start runs once and the tests of this class share it.
[Collection("Game")]
public class StartTests
{
	static bool s_bStarted;

	// As the Player: a UI root with UIMgr and its three child roots, a Main object with Main and PatchManager,
	// then frames until the login screen is up (the first download asks once, answered with its OK button).
	static void StartGame()
	{
		if (s_bStarted)
			return;
		s_bStarted = true;

		GameObject uiRoot = new GameObject("UI Root");
		uiRoot.SetActive(false);
		UIMgr uiMgr = uiRoot.AddComponent<UIMgr>();
		uiMgr.UI_CAMERA = Child(uiRoot, "UI_CAMERA");
		uiMgr.UI_Normal = Child(uiRoot, "UI_Normal");
		uiMgr.UI_Clipping = Child(uiRoot, "UI_Clipping");
		uiRoot.SetActive(true);

		GameObject main = new GameObject("Main");
		main.AddComponent<Main>();
		main.AddComponent<PatchManager>();

		RunUntil(() => LogIn.m_This != null, 900);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static void RunUntil(System.Func<bool> done, int nMaxFrames)
	{
		bool bAnswered = false;
		for (int i = 0; i < nMaxFrames && !done(); ++i)
		{
			Engine.Frame();
			// the download question: its one (middle) button
			if (!bAnswered && MsgBox.bShow && CpUI_Patch.m_UIState == CpUI_Patch.eUIState.CompareAssetBundleVersion)
			{
				bAnswered = true;
				CpCmd.ProcessCmd(eCmd.ClickMsgBox, new int[] { 2, 0, 0, 0, 0 }, "Default", Object.FindObjectOfType<MsgBox>(), true);
			}
		}
	}

	// The patch check once more, from the version file, with this client's versions.
	static void CheckVersion(string strClientVersion, int nVersion)
	{
		Main.m_strClientVersion = strClientVersion;
		Main.m_nVersion = nVersion;
		Main.m_bUpDate = false;
		PlayerPrefs.DeleteKey("Patch" + nVersion);
		LogIn.Show(false, LogIn.eUISubState.CNT, true);

		PatchManager.Instance.StartCoroutine(PatchManager.Instance.StartPatch());
		RunUntil(() => LogIn.m_This != null, 120);
		Engine.RunFrames(10);		// the patch check ends a frame after the game it started
	}

	[Fact]
	public void GameStartsToTheLoginScreenWithTheTablesFromData()
	{
		StartGame();

		Assert.NotNull(LogIn.m_This);
		Assert.Equal(eScene.Lobby, SceneMgr.CurScene);
		Assert.Equal("127.0.0.1", User.strLogInIp);
		Assert.Equal("Lire0", UnitTbl.GetData((ushort)1).Code);
		Assert.Equal("Sword0", ItemTbl.GetData("Sword0").code);
		Assert.Equal("Slime0", StageTbl.GetData("StageTut0").aMobInfo[0].aMobCode[0]);
		Assert.Equal("확인", KW.Get(eLanguage.KR, "STR_OK"));
		Assert.Equal("OK", KW.Get(eLanguage.EN, "STR_OK"));
	}

	[Fact]
	public void VersionCheckTakesTheBranchOfTheClientAndContentVersions()
	{
		StartGame();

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
		StartGame();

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
}
