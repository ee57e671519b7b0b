using UnityEngine;
using Xunit;

// The screens of ui_b (CpUI_L* .. CpUI_Z*), opened the way the game opens them, after the game's own start.
[Collection("Game")]
public class ScreensUiBTests
{
	static bool s_bStarted;

	// The first scene as the host builds it, then frames to the login screen (the download question answered with OK).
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

		bool bAnswered = false;
		for (int i = 0; i < 3000 && UIMgr.CurUIState != eUI.LogIn; ++i)
		{
			Engine.Frame();
			if (!bAnswered && MsgBox.bShow && CpUI_Patch.m_UIState == CpUI_Patch.eUIState.CompareAssetBundleVersion)
			{
				bAnswered = true;
				CpCmd.ProcessCmd(eCmd.ClickMsgBox, new int[] { 2, 0, 0, 0, 0 }, "Default", Object.FindObjectOfType<MsgBox>(), true);
			}
		}
		Assert.Equal(eUI.LogIn, UIMgr.CurUIState);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// On the party screen, a slot with no member that is dragged and dropped springs back to its place
	// (CpSpringPanel), and the spring's end puts it back on the slots' layer (z -10) at the slot scale.
	[Fact]
	public void EmptyPartySlotDroppedSpringsBackToItsPlace()
	{
		StartGame();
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
}
