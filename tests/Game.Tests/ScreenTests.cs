using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The screens (CpUI_*): opened the way the game opens them, after the game's own start.
[Collection("Game")]
public class ScreenTests
{
	// The first scene as the host builds it: a UI root with UIMgr and its three roots, and Main with PatchManager.
	static void StartGame()
	{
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

		// opening, patch, tables, then the login screen
		for (int i = 0; i < 3000 && UIMgr.CurUIState != eUI.LogIn; ++i)
			Engine.Frame();
		Assert.Equal(eUI.LogIn, UIMgr.CurUIState);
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

	// The book, opened through UIMgr as its menu button does, lists the heroes of the unit table by their names.
	[Fact]
	public void BookListsTheUnitTableHeroesByName()
	{
		StartGame();

		UIMgr.Show(eUI.Book);
		Engine.RunFrames(10);

		string strName = UnitTbl.GetData("Lire0").aName[(int)Main.m_eLanguage];
		Assert.False(string.IsNullOrEmpty(strName));
		Assert.Equal(eUI.Book, UIMgr.CurUIState);
		Assert.Contains(strName, ActiveLabels());
	}
}
