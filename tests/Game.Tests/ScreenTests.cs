using System.Collections.Generic;
using UnityEngine;
using NETWORK.Protocol;
using Xunit;

// The screens (CpUI_*): opened the way the game opens them, after the game's own start.
[Collection("Game")]
public class ScreenTests
{
	// The first scene as the host builds it (a UI root with UIMgr and its three roots, Main with PatchManager), then
	// frames until the login screen is up, the first download's question answered with its OK button. The game keeps
	// its state in statics, so this runs once in the test process (the start tests may have run it already).
	static void StartGame()
	{
		if (Main.Instance != null)
			return;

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

		bool bAnswered = false;
		for (int i = 0; i < 900 && LogIn.m_This == null; ++i)
		{
			Engine.Frame();
			if (!bAnswered && MsgBox.bShow && CpUI_Patch.m_UIState == CpUI_Patch.eUIState.CompareAssetBundleVersion)
			{
				bAnswered = true;
				CpCmd.ProcessCmd(eCmd.ClickMsgBox, new int[] { 2, 0, 0, 0, 0 }, "Default", Object.FindObjectsOfType<MsgBox>()[0], true);
			}
		}
		Assert.NotNull(LogIn.m_This);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static List<string> ActiveLabels()
	{
		List<string> list = new List<string>();
		foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
		{
			if (label.gameObject.activeInHierarchy)
				list.Add(label.text);
		}
		return list;
	}

	// The friend screen, opened through UIMgr as the friend command does, lists the friends of the server's friend
	// reply: one row a friend, by name, and the count against the user's limit.
	[Fact]
	public void FriendScreenListsTheFriendsOfTheServersReply()
	{
		StartGame();

		User.Init();
		User.data.byFriendMax = 20;
		FRIENDINFO_RES_S_TO_C recv = new FRIENDINFO_RES_S_TO_C();
		recv.wCnt = 1;
		recv.aFriendData = new FRIEND_DATA_S[15];
		recv.aFriendData[0].szFriendName = "alice";
		recv.aFriendData[0].byLevel = 7;
		recv.aFriendData[0].byFlag = (byte)FRIEND_DATA.FRIEND_FLAG.NORMAL;
		recv.aFriendData[0].leaderUnitData = new UNIT_DATA_S(true);
		recv.aFriendData[0].leaderUnitData.wIdx = 1;
		User.RecvFriendInfo(ref recv);

		UIMgr.Show(eUI.Friend);
		Engine.RunFrames(10);

		Assert.Equal(eUI.Friend, UIMgr.CurUIState);
		List<string> labels = ActiveLabels();
		Assert.Contains("alice", labels);
		Assert.Contains("1 / 20", labels);
	}
}
