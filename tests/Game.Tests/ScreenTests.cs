using System.Collections.Generic;
using UnityEngine;
using NETWORK.Protocol;
using Xunit;

// The screens (CpUI_*): opened the way the game opens them, after the game's own start.
[Collection("Game")]
public class ScreenTests
{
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
		GameStart.ToLoginScreen();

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

	// On the party screen, a slot with no member that is dragged and dropped springs back to its place
	// (CpSpringPanel), and the spring's end puts it back on the slots' layer (z -10) at the slot scale.
	[Fact]
	public void EmptyPartySlotDroppedSpringsBackToItsPlace()
	{
		GameStart.ToLoginScreen();
		User.Init();

		UIMgr.Show(eUI.Party);
		Engine.RunFrames(2);
		CpUI_PartyEx ui = Party.m_CpUI_Party;
		Assert.NotNull(ui);

		CpDrag drag = ui.m_aSlot[1].GetComponent<CpDrag>();
		Transform slot = drag.transform;
		ui.m_aSlotPos[1].transform.localPosition = new Vector3(100f, 50f, 0f);

		ui.onPartyMemberDragStart(drag);
		slot.localPosition = new Vector3(300f, 200f, slot.localPosition.z);
		ui.onPartyMemberDragFinished(drag);
		Engine.RunFrames(5);
		Assert.True(slot.localPosition.x > 100f && slot.localPosition.x < 300f);

		Engine.RunFrames(60);
		Assert.Equal(new Vector3(100f, 50f, -10f), slot.localPosition);
		Assert.Equal(new Vector3(0.85f, 0.85f, 0.85f), slot.localScale);
	}

	// The option screen opened from the lobby: the special skill highlight turned off (its row's OFF) reads off where the
	// battle reads it (Option.GetSpecialSkill), and the boss opening skip's OFF skips the opening (GetBossOpeningSkip);
	// both turned on again after.
	[Fact]
	public void OptionScreenTurnsTheSpecialSkillHighlightOffAndSkipsTheBossOpening()
	{
		GameStart.InLobby(() =>
		{
			try
			{
				GameStart.Press(eCmd.ShowOption, 1);
				Engine.RunFrames(10);
				GameStart.Press(eCmd.OPT_SPECIAL, (int)Option.eOptValue.OFF);
				GameStart.Press(eCmd.OPT_BOSS_OPENING_SKIP, (int)Option.eOptValue.OFF);
				Assert.Equal((false, true), (Option.GetSpecialSkill(), Option.GetBossOpeningSkip()));
			}
			finally
			{
				GameStart.Press(eCmd.OPT_SPECIAL, (int)Option.eOptValue.ON);
				GameStart.Press(eCmd.OPT_BOSS_OPENING_SKIP, (int)Option.eOptValue.ON);
				GameStart.Press(eCmd.ShowOption, 0);
			}
		});
	}

	// A screen loaded ahead (UIMgr's preload, ResourceMgr.LoadAsync) a second time: the second load runs to its end, each
	// step as the engine steps the coroutine, as the first did.
	[Fact]
	public void ScreenLoadedAheadTwiceIsKept()
	{
		GameStart.ToLoginScreen();

		for (int i = 0; i < 2; ++i)
		{
			System.Collections.IEnumerator load = ResourceMgr.LoadAsync("UI", "Book_PetSlot");
			while (load.MoveNext())
				Engine.RunFrames(1);
		}
	}

	// An asset loaded ahead, then its bundle added anew (the old one unloaded, as a patch run again does): the asset is
	// made from the new bundle, where the kept one was destroyed with the old.
	[Fact]
	public void AssetLoadedAheadIsMadeAfterItsBundleIsReplaced()
	{
		GameStart.ToLoginScreen();

		System.Collections.IEnumerator load = ResourceMgr.LoadAsync("Effect", "UI_BattleInfo_RankUp_Before");
		while (load.MoveNext())
			Engine.RunFrames(1);
		ResourceMgr.AddBundle("effect", new WWW(PatchManager.STR_PATCH_URL + "effect.unity3d").assetBundle);

		Assert.NotNull(ResourceMgr.Instantiate("Effect", "UI_BattleInfo_RankUp_Before"));
	}

	// A notice in the center box leaves as it came: 2.2 s after it shows it slides up and fades out together (two
	// real-time commands queued on one object, CpTweenCmd), before the box goes at 2.5 s.
	[Fact]
	public void CenterBoxNoticeFadesOutAsItSlidesUp()
	{
		GameStart.ToLoginScreen();
		CenterBox.Open(-1, "notice");
		GameObject goParent = CenterBox.m_This.m_goParent;
		Engine.RunFrames(72);
		Assert.Equal(0f, goParent.GetComponent<TweenAlpha>().to);
		GameStart.RunUntil(() => CenterBox.m_This == null, 30);
	}
}
