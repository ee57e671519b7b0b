/*
 * Drives the in-game store screen: it builds one pooled page of eight item slots, switches between
 * store categories through tabs, and fills each visible slot from the shared `Store.m_aItem`
 * lists. `Show` creates the screen on first use through `LoadRes` and fades it in when it was
 * inactive. It then calls `UpdateUI`, which records the category in the static `m_UIState`,
 * restyles the tabs and sets the list's item count. `CpUIList` then calls back into
 * `UpdateUI_Slot` for each visible row. That callback picks the buttons, prices, currency icons
 * and cooldown or period labels from the entry's data, the user's timers and the server time.
 * `m_UIState` is shared by all these members and must be set before any list refresh.
 */
using UnityEngine;
using System.Text;
using System;
using System.Linq;

/// <summary>
/// A single scene instance is reached through the static `m_This`; most entry points are static and
/// act on that instance.
/// </summary>
public class CpUI_Store : MonoBehaviour
{	
	/// <summary>
	/// Null until the first `Show(true)` runs `LoadRes`; the static methods use it as the only
	/// store screen.
	/// </summary>
	public static CpUI_Store m_This;
	public UIDraggablePanel m_DragablePanel;
	public CpUIList m_CpUIList;
	/// <summary>
	/// Reused for every slot refresh and truncated to zero length before each slot is filled, so
	/// text never carries over from the previous row.
	/// </summary>
	StringBuilder m_sbGold = new StringBuilder();
	StringBuilder m_sbTopGem = new StringBuilder();
	StringBuilder m_sbBottomGem = new StringBuilder();
	[HideInInspector]
	public CpUI_Store_Item[] m_aItem = new CpUI_Store_Item[8];	
	/// <summary>
	/// Thirteen entries per tab array. `UpdateUI_Tab` uses indices 0 to 6 for the main store group
	/// and 7 to 10 for the second group.
	/// </summary>
	public UISprite[] m_aTabBG = new UISprite[13];
	public UILabel[] m_ulTab = new UILabel[13];
	public GameObject[] m_goTab = new GameObject[13];
	/// <summary>
	/// `CNT` is the count of real values.
	/// </summary>
	public enum eButtonType
	{
		Confirm,
		Buy_Present,
		Buy,
		Buy_Down,

		CNT
	}
	/// <summary>
	/// Activated by `UpdateUI` for every recognised store state.
	/// </summary>
	public GameObject m_Store_Clipping;

	/// <summary>
	/// Its texture is reloaded each time the store state changes.
	/// </summary>
	public UITexture m_utStoreGirl;
	/// <summary>
	/// Data index read by `Update_Button` to find the selected entry's money type.
	/// </summary>
	public static int m_nCurrDataIdx;

	/// <summary>
	/// Resource group name passed to `CpTweenCmd.Texture` when loading each slot's icon.
	/// </summary>
	string m_strStore = "UITexture_Icon_Store";
	string m_strItem = "UITexture_Icon_Item";
	string m_strBannerPath = "UITexture_Icon_Banner";

	public GameObject m_goLeftBG;
	public GameObject m_goLeftObj;
	/// <summary>
	/// Caution panel: `UpdateUI` hides it on every state change, and only the subscription tab
	/// turns it back on.
	/// </summary>
	public GameObject m_goCaution;
	public UILabel m_ulCautionTitle;
	public UILabel m_ulCautionInfo;

	/// <summary>
	/// Instantiates the store prefab and builds the item pool. It must run before any other member
	/// touches `m_This`; `Show` calls it lazily. If the prefab lacks this component, it logs and
	/// returns with `m_This` null.
	/// </summary>
	public static void LoadRes()
	{
		GameObject resObj = ResourceMgr.Instantiate("UI", "Store", eLoadType.AssetBundle);
		m_This = resObj.GetComponent<CpUI_Store>();
		if (m_This == null) { CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Store"); return; }
		
		GameObject goTarget = ResourceMgr.Load("UI", "Store_Item", eLoadType.AssetBundle) as GameObject;
		// Eight slot objects are created once and recycled by `CpUIList` while scrolling. Each is
		// named after its pool index.
		for (int i = 0; i < 8; ++i)
		{
			GameObject goObj = GameObject.Instantiate(goTarget) as GameObject;
			goObj.transform.parent = m_This.m_CpUIList.transform;
			goObj.name = i.ToString();
			m_This.m_aItem[i] = goObj.GetComponent<CpUI_Store_Item>();
			// Every clickable part of a slot stores the slot's pool index in its command value, so
			// click handlers can tell which row was pressed.
			m_This.m_aItem[i].m_goTopBtn.GetComponent<CpCmd>().Value[0] = i;
			m_This.m_aItem[i].m_goBtnFree.GetComponent<CpCmd>().Value[0] = i;
			m_This.m_aItem[i].m_goBottomBtn.GetComponent<CpCmd>().Value[0] = i;
			m_This.m_aItem[i].m_goHelp.GetComponent<CpCmd>().Value[0] = i;
		}
		m_This.m_CpUIList.Init();
		// The callback is wired after `Init` so that `CpUIList` fills rows through
		// `UpdateUI_Slot`.
		m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;
		m_This.m_CpUIList.Reposition();

		// Attached under the shared UI clipping root with zero position and unit scale, so the
		// prefab's layout is used as authored.
		resObj.transform.parent = UIMgr.UIClipping.transform;
		resObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		resObj.transform.localScale = new Vector3(1f, 1f, 1f);

		UIMgr.AdjustUISize(resObj);
		// Left inactive so that the first `Show` treats it as a reopen and runs the fade-in.
		resObj.SetActive(false);
	}
	
	/// <summary>
	/// With `bShow` false it hides the screen and returns null. Otherwise it ensures the screen
	/// exists, activates it, switches to `nState` and returns the instance. `bDestroyImmediately`
	/// is not read.
	/// </summary>
	public static CpUI_Store Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		if (!bShow)
		{
			if (m_This == null)
			{
				return null;
			}
			m_This.gameObject.SetActive(false);
			// Resetting to `CNT` matters because `UpdateUI` returns early when asked for the
			// current state. Without it, reopening on the same tab would skip the refresh.
			m_UIState = eStore.CNT;

			return null;
		}
		
		if (m_This == null)
		{
			LoadRes();
		}

		// Records whether the screen was hidden before this call. Only then do the panels fade
		// from transparent to opaque over 0.3 seconds.
		bool bRePool = false;
		if (!m_This.gameObject.activeSelf)
		{
			bRePool = true;
		}
		m_This.gameObject.SetActive(true);
		// Runs before the panel reset so that the list already holds the new category when the
		// scroll position is snapped back.
		m_This.UpdateUI(nState);
		
		m_This.m_DragablePanel.DisableSpring();
		m_This.m_DragablePanel.ResetPosition();
		if (bRePool)
		{
			UIPanel[] panels = m_This.gameObject.GetComponents<UIPanel>();
			foreach (UIPanel CurPanel in panels)
			{
				CurPanel.alpha = 0f;
				CpTweenCmd.Alpha(CurPanel.gameObject, 0.3f, 1f);
			}
			
			UIPanel[] children = m_This.gameObject.GetComponentsInChildren<UIPanel>();
			foreach (UIPanel CurPanel in children)
			{
				CurPanel.alpha = 0f;
				CpTweenCmd.Alpha(CurPanel.gameObject, 0.3f, 1f);
			}
		}

		// Starts the second gacha tutorial step only when that step has not been done and the
		// first step has.
		if (!Tutorial.CheckTutorial(eTutorial_0.Gacha_Unit_1))
		{
			if (Tutorial.CheckTutorial(eTutorial_0.Gacha_Unit_0))
			{
				Tutorial.StartTutorial(eTutorial_0.Gacha_Unit_1);
			}
		}

		// Runs on every open, including switches to another tab through `Show`.
		Singleton<sdAndroidStoreManager>.Instance.checker.run();

		return m_This;
	}

	/// <summary>
	/// Current store category and the index into `Store.m_aItem`. `CNT` means hidden or not yet
	/// set, and `UpdateList` does nothing in that state.
	/// </summary>
	public static eStore m_UIState = eStore.CNT;
	public static bool IsShow()
	{ return m_This.gameObject.activeSelf ? true : false;	}

	/// <summary>
	/// Styles the tab strip for `m_UIState`. The chosen tab gets the enabled sprite and depth 6 so
	/// it draws above the others at depth 1. Its label gets the `[ffaa00]` colour tag, and the rest
	/// get `[737b84]`. States outside the listed cases leave the tabs untouched.
	/// </summary>
	public void UpdateUI_Tab()
	{
		m_DragablePanel.DisableSpring();
		m_DragablePanel.ResetPosition();

		// Label indices do not always match background indices. Gold enables background 3 but
		// highlights label 2, and Gem enables background 4 but highlights label 3.
		switch (m_UIState)
		{
		case eStore.RandBox:
				m_aTabBG[0].spriteName = "Btn_RN_Tab01_Enable";
				m_aTabBG[1].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[2].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[3].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[4].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[5].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[6].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[0].depth = 6;
				m_aTabBG[1].depth = 1;
				m_aTabBG[2].depth = 1;
				m_aTabBG[3].depth = 1;
				m_aTabBG[4].depth = 1;
				m_aTabBG[5].depth = 1;
				m_aTabBG[6].depth = 1;

				Utility.SetTextWithFont(m_ulTab[0], "[ffaa00]" + KW.Get("STR_MENU_STORE_00"), true, true);
				Utility.SetTextWithFont(m_ulTab[1], "[737b84]" + KW.Get("STR_MENU_STORE_01"), true, true);
				Utility.SetTextWithFont(m_ulTab[2], "[737b84]" + KW.Get("STR_GOLD"), true, true);
				Utility.SetTextWithFont(m_ulTab[3], "[737b84]" + KW.Get("STR_MENU_STORE_02"), true, true);
				Utility.SetTextWithFont(m_ulTab[5], "[737b84]" + KW.Get("STR_PACKAGE00"), true, true);
				Utility.SetTextWithFont(m_ulTab[6], "[737b84]" + KW.Get("STR_SUBSCRIBE"), true, true);
				
				m_goTab[0].gameObject.SetActive(false);
				m_goTab[1].gameObject.SetActive(true);
				m_goTab[2].gameObject.SetActive(false);
				m_goTab[3].gameObject.SetActive(true);
				m_goTab[4].gameObject.SetActive(true);
				m_goTab[5].gameObject.SetActive(true);
				m_goTab[6].gameObject.SetActive(false);
				m_goTab[7].gameObject.SetActive(false);
				m_goTab[9].gameObject.SetActive(false);
				m_goTab[8].gameObject.SetActive(false);
				m_goTab[10].gameObject.SetActive(false);
			break;
		case eStore.Potion:
				m_aTabBG[0].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[1].spriteName = "Btn_RN_Tab01_Enable";
				m_aTabBG[2].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[3].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[4].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[5].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[6].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[0].depth = 1;
				m_aTabBG[1].depth = 6;
				m_aTabBG[2].depth = 1;
				m_aTabBG[3].depth = 1;
				m_aTabBG[4].depth = 1;
				m_aTabBG[5].depth = 1;
				m_aTabBG[6].depth = 1;
				
				Utility.SetTextWithFont(m_ulTab[0], "[737b84]" + KW.Get("STR_MENU_STORE_00"), true, true);
				Utility.SetTextWithFont(m_ulTab[1], "[ffaa00]" + KW.Get("STR_MENU_STORE_01"), true, true);
				Utility.SetTextWithFont(m_ulTab[2], "[737b84]" + KW.Get("STR_GOLD"), true, true);
				Utility.SetTextWithFont(m_ulTab[3], "[737b84]" + KW.Get("STR_MENU_STORE_02"), true, true);
				Utility.SetTextWithFont(m_ulTab[5], "[737b84]" + KW.Get("STR_PACKAGE00"), true, true);
				Utility.SetTextWithFont(m_ulTab[6], "[737b84]" + KW.Get("STR_SUBSCRIBE"), true, true);

				m_goTab[0].gameObject.SetActive(false);
				m_goTab[1].gameObject.SetActive(true);
				m_goTab[2].gameObject.SetActive(false);
				m_goTab[3].gameObject.SetActive(true);
				m_goTab[4].gameObject.SetActive(true);
				m_goTab[5].gameObject.SetActive(true);
				m_goTab[6].gameObject.SetActive(false);
				m_goTab[7].gameObject.SetActive(false);
				m_goTab[9].gameObject.SetActive(false);
				m_goTab[8].gameObject.SetActive(false);
				m_goTab[10].gameObject.SetActive(false);
			break;
		case eStore.Item:
				m_aTabBG[0].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[1].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[2].spriteName = "Btn_RN_Tab01_Enable";
				m_aTabBG[3].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[4].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[5].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[6].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[0].depth = 1;
				m_aTabBG[1].depth = 1;
				m_aTabBG[2].depth = 6;
				m_aTabBG[3].depth = 1;
				m_aTabBG[4].depth = 1;
				m_aTabBG[5].depth = 1;
				m_aTabBG[6].depth = 1;
				
				Utility.SetTextWithFont(m_ulTab[0], "[737b84]" + KW.Get("STR_MENU_STORE_00"), true, true);
				Utility.SetTextWithFont(m_ulTab[1], "[737b84]" + KW.Get("STR_MENU_STORE_01"), true, true);
				Utility.SetTextWithFont(m_ulTab[2], "[737b84]" + KW.Get("STR_GOLD"), true, true);
				Utility.SetTextWithFont(m_ulTab[3], "[737b84]" + KW.Get("STR_MENU_STORE_02"), true, true);
				Utility.SetTextWithFont(m_ulTab[5], "[737b84]" + KW.Get("STR_PACKAGE00"), true, true);
				Utility.SetTextWithFont(m_ulTab[6], "[737b84]" + KW.Get("STR_SUBSCRIBE"), true, true);

				m_goTab[0].gameObject.SetActive(false);
				m_goTab[1].gameObject.SetActive(true);
				m_goTab[2].gameObject.SetActive(false);
				m_goTab[3].gameObject.SetActive(true);
				m_goTab[4].gameObject.SetActive(true);
				m_goTab[5].gameObject.SetActive(true);
				m_goTab[6].gameObject.SetActive(false);
				m_goTab[7].gameObject.SetActive(false);
				m_goTab[9].gameObject.SetActive(false);
				m_goTab[8].gameObject.SetActive(false);
				m_goTab[10].gameObject.SetActive(false);
			break;
		case eStore.Gold:
				m_aTabBG[0].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[1].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[2].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[3].spriteName = "Btn_RN_Tab01_Enable";
				m_aTabBG[4].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[5].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[6].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[0].depth = 1;
				m_aTabBG[1].depth = 1;
				m_aTabBG[2].depth = 1;
				m_aTabBG[3].depth = 6;
				m_aTabBG[4].depth = 1;
				m_aTabBG[5].depth = 1;
				m_aTabBG[6].depth = 1;
				
				Utility.SetTextWithFont(m_ulTab[0], "[737b84]" + KW.Get("STR_MENU_STORE_00"), true, true);
				Utility.SetTextWithFont(m_ulTab[1], "[737b84]" + KW.Get("STR_MENU_STORE_01"), true, true);
				Utility.SetTextWithFont(m_ulTab[2], "[ffaa00]" + KW.Get("STR_GOLD"), true, true);
				Utility.SetTextWithFont(m_ulTab[3], "[737b84]" + KW.Get("STR_MENU_STORE_02"), true, true);
				Utility.SetTextWithFont(m_ulTab[5], "[737b84]" + KW.Get("STR_PACKAGE00"), true, true);
				Utility.SetTextWithFont(m_ulTab[6], "[737b84]" + KW.Get("STR_SUBSCRIBE"), true, true);

				m_goTab[0].gameObject.SetActive(false);
				m_goTab[1].gameObject.SetActive(true);
				m_goTab[2].gameObject.SetActive(false);
				m_goTab[3].gameObject.SetActive(true);
				m_goTab[4].gameObject.SetActive(true);
				m_goTab[5].gameObject.SetActive(true);
				m_goTab[6].gameObject.SetActive(false);
				m_goTab[7].gameObject.SetActive(false);
				m_goTab[9].gameObject.SetActive(false);
				m_goTab[8].gameObject.SetActive(false);
				m_goTab[10].gameObject.SetActive(false);
			break;
		case eStore.Gem:
				m_aTabBG[0].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[1].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[2].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[3].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[4].spriteName = "Btn_RN_Tab01_Enable";
				m_aTabBG[5].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[6].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[0].depth = 1;
				m_aTabBG[1].depth = 1;
				m_aTabBG[2].depth = 1;
				m_aTabBG[3].depth = 1;
				m_aTabBG[4].depth = 6;
				m_aTabBG[5].depth = 1;
				m_aTabBG[6].depth = 1;

				Utility.SetTextWithFont(m_ulTab[0], "[737b84]" + KW.Get("STR_MENU_STORE_00"), true, true);
				Utility.SetTextWithFont(m_ulTab[1], "[737b84]" + KW.Get("STR_MENU_STORE_01"), true, true);
				Utility.SetTextWithFont(m_ulTab[2], "[737b84]" + KW.Get("STR_GOLD"), true, true);
				Utility.SetTextWithFont(m_ulTab[3], "[ffaa00]" + KW.Get("STR_MENU_STORE_02"), true, true);
				Utility.SetTextWithFont(m_ulTab[5], "[737b84]" + KW.Get("STR_PACKAGE00"), true, true);
				Utility.SetTextWithFont(m_ulTab[6], "[737b84]" + KW.Get("STR_SUBSCRIBE"), true, true);
				
				m_goTab[0].gameObject.SetActive(false);
				m_goTab[1].gameObject.SetActive(true);
				m_goTab[2].gameObject.SetActive(false);
				m_goTab[3].gameObject.SetActive(true);
				m_goTab[4].gameObject.SetActive(true);
				m_goTab[5].gameObject.SetActive(true);
				m_goTab[6].gameObject.SetActive(false);
				m_goTab[7].gameObject.SetActive(false);
				m_goTab[9].gameObject.SetActive(false);
				m_goTab[8].gameObject.SetActive(false);
				m_goTab[10].gameObject.SetActive(false);
			break;
		case eStore.Package:
				m_aTabBG[0].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[1].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[2].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[3].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[4].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[5].spriteName = "Btn_RN_Tab01_Enable";
				m_aTabBG[6].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[0].depth = 1;
				m_aTabBG[1].depth = 1;
				m_aTabBG[2].depth = 1;
				m_aTabBG[3].depth = 1;
				m_aTabBG[4].depth = 1;
				m_aTabBG[5].depth = 6;
				m_aTabBG[6].depth = 1;

				Utility.SetTextWithFont(m_ulTab[0], "[737b84]" + KW.Get("STR_MENU_STORE_00"), true, true);
				Utility.SetTextWithFont(m_ulTab[1], "[737b84]" + KW.Get("STR_MENU_STORE_01"), true, true);
				Utility.SetTextWithFont(m_ulTab[2], "[737b84]" + KW.Get("STR_GOLD"), true, true);
				Utility.SetTextWithFont(m_ulTab[3], "[737b84]" + KW.Get("STR_MENU_STORE_02"), true, true);
				Utility.SetTextWithFont(m_ulTab[5], "[ffaa00]" + KW.Get("STR_PACKAGE00"), true, true);
				Utility.SetTextWithFont(m_ulTab[6], "[737b84]" + KW.Get("STR_SUBSCRIBE"), true, true);
				
				m_goTab[0].gameObject.SetActive(false);
				m_goTab[1].gameObject.SetActive(true);
				m_goTab[2].gameObject.SetActive(false);
				m_goTab[3].gameObject.SetActive(true);
				m_goTab[4].gameObject.SetActive(true);
				m_goTab[5].gameObject.SetActive(true);
				m_goTab[6].gameObject.SetActive(false);
				m_goTab[7].gameObject.SetActive(false);
				m_goTab[9].gameObject.SetActive(false);
				m_goTab[8].gameObject.SetActive(false);
				m_goTab[10].gameObject.SetActive(false);
			break;
		case eStore.Subscrible:
				m_aTabBG[0].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[1].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[2].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[3].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[4].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[5].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[6].spriteName = "Btn_RN_Tab01_Enable";
				m_aTabBG[0].depth = 1;
				m_aTabBG[1].depth = 1;
				m_aTabBG[2].depth = 1;
				m_aTabBG[3].depth = 1;
				m_aTabBG[4].depth = 1;
				m_aTabBG[5].depth = 1;
				m_aTabBG[6].depth = 6;

				Utility.SetTextWithFont(m_ulTab[0], "[737b84]" + KW.Get("STR_MENU_STORE_00"), true, true);
				Utility.SetTextWithFont(m_ulTab[1], "[737b84]" + KW.Get("STR_MENU_STORE_01"), true, true);
				Utility.SetTextWithFont(m_ulTab[2], "[737b84]" + KW.Get("STR_GOLD"), true, true);
				Utility.SetTextWithFont(m_ulTab[3], "[737b84]" + KW.Get("STR_MENU_STORE_02"), true, true);
				Utility.SetTextWithFont(m_ulTab[5], "[737b84]" + KW.Get("STR_PACKAGE00"), true, true);
				Utility.SetTextWithFont(m_ulTab[6], "[ffaa00]" + KW.Get("STR_SUBSCRIBE"), true, true);
				
				m_goTab[0].gameObject.SetActive(false);
				m_goTab[1].gameObject.SetActive(true);
				m_goTab[2].gameObject.SetActive(false);
				m_goTab[3].gameObject.SetActive(true);
				m_goTab[4].gameObject.SetActive(true);
				m_goTab[5].gameObject.SetActive(true);
				m_goTab[6].gameObject.SetActive(false);
				m_goTab[7].gameObject.SetActive(false);
				m_goTab[9].gameObject.SetActive(false);
				m_goTab[8].gameObject.SetActive(false);
				m_goTab[10].gameObject.SetActive(false);

				// Only the subscription state shows the caution panel. `UpdateUI` hides it before
				// calling this method, so leaving that tab hides it again.
				m_goCaution.gameObject.SetActive (true);
				Utility.SetTextWithFont(m_ulCautionTitle, KW.Get("STR_SUBSCRIBE_MSG02"), true, true);
				Utility.SetTextWithFont(m_ulCautionInfo, KW.Get ("STR_SUBSCRIBE_MSG03"), true, true);
			break;
		// The last four cases form a separate group. They show tab objects 7 to 10 and hide 0 to
		// 6, while the main store cases do the reverse for most of those objects.
		case eStore.GHero:
				m_aTabBG[7].spriteName = "Btn_RN_Tab01_Enable";
				m_aTabBG[9].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[8].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[10].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[7].depth = 6;
				m_aTabBG[9].depth = 1;
				m_aTabBG[8].depth = 1;
				m_aTabBG[10].depth = 1;

				Utility.SetTextWithFont(m_ulTab[7], "[ffaa00]" + KW.Get("STR_TITLE_23"), true, true);
				Utility.SetTextWithFont(m_ulTab[8], "[737b84]" + KW.Get("STR_MENU_ITEM"), true, true);
				Utility.SetTextWithFont(m_ulTab[9], "[737b84]" + KW.Get("STR_ITEM_22_4"), true, true);
				Utility.SetTextWithFont(m_ulTab[10], "[737b84]" + KW.Get("STR_BOOK13"), true, true);

				m_goTab[0].gameObject.SetActive(false);
				m_goTab[1].gameObject.SetActive(false);
				m_goTab[2].gameObject.SetActive(false);
				m_goTab[3].gameObject.SetActive(false);
				m_goTab[4].gameObject.SetActive(false);
				m_goTab[5].gameObject.SetActive(false);
				m_goTab[6].gameObject.SetActive(false);
				m_goTab[7].gameObject.SetActive(true);
				m_goTab[9].gameObject.SetActive(true);
				m_goTab[8].gameObject.SetActive(true);
				m_goTab[10].gameObject.SetActive(true);
			break;
		case eStore.GItem:
				m_aTabBG[7].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[9].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[8].spriteName = "Btn_RN_Tab01_Enable";
				m_aTabBG[10].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[7].depth = 1;
				m_aTabBG[9].depth = 1;
				m_aTabBG[8].depth = 6;
				m_aTabBG[10].depth = 1;

				Utility.SetTextWithFont(m_ulTab[7], "[737b84]" + KW.Get("STR_TITLE_23"), true, true);
				Utility.SetTextWithFont(m_ulTab[8], "[ffaa00]" + KW.Get("STR_MENU_ITEM"), true, true);
				Utility.SetTextWithFont(m_ulTab[9], "[737b84]" + KW.Get("STR_ITEM_22_4"), true, true);
				Utility.SetTextWithFont(m_ulTab[10], "[737b84]" + KW.Get("STR_BOOK13"), true, true);

				m_goTab[0].gameObject.SetActive(false);
				m_goTab[1].gameObject.SetActive(false);
				m_goTab[2].gameObject.SetActive(false);
				m_goTab[3].gameObject.SetActive(false);
				m_goTab[4].gameObject.SetActive(false);
				m_goTab[5].gameObject.SetActive(false);
				m_goTab[6].gameObject.SetActive(false);
				m_goTab[7].gameObject.SetActive(true);
				m_goTab[9].gameObject.SetActive(true);
				m_goTab[8].gameObject.SetActive(true);
				m_goTab[10].gameObject.SetActive(true);
			break;
		case eStore.GCard:
				m_aTabBG[7].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[9].spriteName = "Btn_RN_Tab01_Enable";
				m_aTabBG[8].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[10].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[7].depth = 1;
				m_aTabBG[9].depth = 6;
				m_aTabBG[8].depth = 1;
				m_aTabBG[10].depth = 1;

				Utility.SetTextWithFont(m_ulTab[7], "[737b84]" + KW.Get("STR_TITLE_23"), true, true);
				Utility.SetTextWithFont(m_ulTab[8], "[737b84]" + KW.Get("STR_MENU_ITEM"), true, true);
				Utility.SetTextWithFont(m_ulTab[9], "[ffaa00]" + KW.Get("STR_ITEM_22_4"), true, true);
				Utility.SetTextWithFont(m_ulTab[10], "[737b84]" + KW.Get("STR_BOOK13"), true, true);

				m_goTab[0].gameObject.SetActive(false);
				m_goTab[1].gameObject.SetActive(false);
				m_goTab[2].gameObject.SetActive(false);
				m_goTab[3].gameObject.SetActive(false);
				m_goTab[4].gameObject.SetActive(false);
				m_goTab[5].gameObject.SetActive(false);
				m_goTab[6].gameObject.SetActive(false);
				m_goTab[7].gameObject.SetActive(true);
				m_goTab[9].gameObject.SetActive(true);
				m_goTab[8].gameObject.SetActive(true);
				m_goTab[10].gameObject.SetActive(true);
			break;
		case eStore.GPet:
				m_aTabBG[7].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[9].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[8].spriteName = "Btn_RN_Tab01_Disable";
				m_aTabBG[10].spriteName = "Btn_RN_Tab01_Enable";
				m_aTabBG[7].depth = 1;
				m_aTabBG[9].depth = 1;
				m_aTabBG[8].depth = 1;
				m_aTabBG[10].depth = 6;

				Utility.SetTextWithFont(m_ulTab[7], "[737b84]" + KW.Get("STR_TITLE_23"), true, true);
				Utility.SetTextWithFont(m_ulTab[8], "[737b84]" + KW.Get("STR_MENU_ITEM"), true, true);
				Utility.SetTextWithFont(m_ulTab[9], "[737b84]" + KW.Get("STR_ITEM_22_4"), true, true);
				Utility.SetTextWithFont(m_ulTab[10], "[ffaa00]" + KW.Get("STR_BOOK13"), true, true); 
				
				m_goTab[0].gameObject.SetActive(false);
				m_goTab[1].gameObject.SetActive(false);
				m_goTab[2].gameObject.SetActive(false);
				m_goTab[3].gameObject.SetActive(false);
				m_goTab[4].gameObject.SetActive(false);
				m_goTab[5].gameObject.SetActive(false);
				m_goTab[6].gameObject.SetActive(false);
				m_goTab[7].gameObject.SetActive(true);
				m_goTab[9].gameObject.SetActive(true);
				m_goTab[8].gameObject.SetActive(true);
				m_goTab[10].gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Switches the screen to `nState` and refreshes everything that depends on it. Callers pass an
	/// `eStore` value as an int; `Show` passes 0 by default.
	/// </summary>
	public void UpdateUI (int nState)
	{
		// Returns while the store data has not been loaded, leaving the previous state and list as
		// they were.
		if (null == Store.m_aItem)
			return;

		// Returns on a repeated request for the same state, so clicking the active tab does not
		// rebuild the list.
		if ((int)m_UIState == nState)
			return;

		CpTweenCmd.Texture(m_utStoreGirl.gameObject, "UITexture_Etc", "StoreNpc", 0f, false, eShader.Alpha);
		m_goCaution.gameObject.SetActive (false);

		// Must be assigned before `UpdateUIPeriod` and `UpdateUI_Tab`, because both read the
		// static state.
		m_UIState = (eStore)nState;

		// `UpdateUIPeriod` refreshes the list and sorts packages before the tabs are restyled. The
		// switch below then sets the count again and resets scrolling to the top.
		UpdateUIPeriod ();
		UpdateUI_Tab ();

		
		switch (m_UIState)
		{
		case eStore.RandBox:
		case eStore.Potion:
		case eStore.Item:
		case eStore.Gold:
		case eStore.Gem:
		case eStore.Package:
		case eStore.Subscrible:
		{
			m_Store_Clipping.gameObject.SetActive (true);
				
			// Every recognised state has its own list at `Store.m_aItem[(int)state]`. Setting the
			// start line to 0 shows the first row after a tab change.
			m_CpUIList.m_nItemCnt = Store.m_aItem[(int)m_UIState].Count;
			m_CpUIList.m_nStartLineIdx = 0;
			m_CpUIList.Reposition ();
			m_CpUIList.UpdateListAll();
			
			m_DragablePanel.DisableSpring ();
			m_DragablePanel.ResetPosition ();
			m_DragablePanel.RestrictWithinBounds (false);

		}
			break;	
		case eStore.GHero:
		case eStore.GItem:
		case eStore.GCard:
		case eStore.GPet:
		{
			m_Store_Clipping.gameObject.SetActive (true);
			
			m_CpUIList.m_nItemCnt = Store.m_aItem[(int)m_UIState].Count;
			m_CpUIList.m_nStartLineIdx = 0;
			m_CpUIList.Reposition ();
			m_CpUIList.UpdateListAll();
			
			m_DragablePanel.DisableSpring ();
			m_DragablePanel.ResetPosition ();
			m_DragablePanel.RestrictWithinBounds (false);
			
		}
			break;
			
		// States outside both groups skip the list setup and only log.
		default:
			{
				CpDebug.Log("Wrong Store State - Call by DC");
			}
			break;
		}
	}
	
	/// <summary>
	/// Called by `UpdateUI`; it only refreshes the list for the current state.
	/// </summary>
	public void UpdateUIPeriod ()
	{
		UpdateList();
	}

	/// <summary>
	/// Static so it can be called while the screen may not exist. It returns when the screen was
	/// never loaded or no state is set.
	/// </summary>
	public static void UpdateList ()
	{
		if (m_This == null || m_UIState == eStore.CNT)
			return;

		m_This.m_CpUIList.m_nItemCnt = Store.m_aItem[(int)m_UIState].Count;
		// Only the package list is re-sorted, using the store's own comparer, before the rows are
		// redrawn.
		if (m_UIState == eStore.Package)
			Store.m_aItem[(int)m_UIState].Sort (Store.Sort_List_Vaild);

		m_This.m_DragablePanel.ResetPosition();
		m_This.m_CpUIList.Reposition ();
		m_This.m_CpUIList.UpdateListAll();
	}

	/// <summary>
	/// Called by `CpUIList` for each visible row, with `nListIdx` as the pool slot and `nDataIdx`
	/// as the entry in the current state's list. It hides the slot when there is nothing to show,
	/// or otherwise fills the buttons, texts, icon, prices and timer labels.
	/// </summary>
	public void UpdateUI_Slot(int nListIdx, int nDataIdx)
	{
		// The upper bound of 13 matches the size of the tab arrays.
		if ((int)m_UIState < 0 || (int)m_UIState >= 13)
			return;

		if (nListIdx < 0 || nListIdx >= m_aItem.Length)
			return;

		// Rows past the end of the data list are hidden. For example, with 5 entries and 8 slots,
		// data indices 5 to 7 leave their slots inactive.
		if (nDataIdx < 0 || nDataIdx >= Store.m_aItem[(int)m_UIState].Count )
		{
			m_aItem[nListIdx].gameObject.SetActive (false);
			return;
		}

		// Entries with this code, and entries that `Store.CanBuy` rejects, are hidden rather than
		// shown disabled.
		if(Store.m_aItem[(int)m_UIState][nDataIdx].Code == "GeStore12")
		{
			m_aItem[nListIdx].gameObject.SetActive (false);
			return;
		}
		else if (Store.CanBuy(Store.m_aItem[(int)m_UIState][nDataIdx]) == false)
		{
			m_aItem[nListIdx].gameObject.SetActive (false);			
			return;
		}
        
		m_aItem[nListIdx].gameObject.SetActive (true);

		// `strKWCode` set to "-1" means no help entry, so the help button is hidden.
		if (Store.m_aItem[(int)m_UIState][nDataIdx].strKWCode == "-1")
		{
			m_aItem[nListIdx].m_goHelp.SetActive (false);
		}
		else
		{
			m_aItem[nListIdx].m_goHelp.SetActive (true);
		}

		// Stays 0 for time types other than 1, 2 and 3, so those entries always take the
		// no-cooldown branch below whenever the server time is not negative.
		long tIdxPeriod = 0;

		m_aItem[nListIdx].m_nValue = Store.m_aItem[(int)m_UIState][nDataIdx].nTimeType;
		switch(m_aItem[nListIdx].m_nValue)
		{
			case 1:
				tIdxPeriod = User.data.tLastStoreFreeUnit;
				break;

			case 2:
				tIdxPeriod = User.data.tLastStoreFreeItem;
				break;

			case 3:
				tIdxPeriod = User.data.tLastStoreFreeCard;
				break;
		}
		
		// A non-positive difference means the stored free-use time has been reached. Type 0 then
		// gets the normal purchase button, and types 1 to 3 get the free-draw button instead.
		if((tIdxPeriod - User.m_tCurServerTime) <= 0 )
		{
			m_aItem[nListIdx].m_goTimeLabel.SetActive (false);

			if(m_aItem[nListIdx].m_nValue == 0)
			{
				m_aItem[nListIdx].m_goTopBtn.SetActive (true);
				m_aItem[nListIdx].m_goBtnFree.SetActive (false);
			}
			else
			{
				Utility.SetTextWithFont(m_aItem[nListIdx].m_uIBtnText, KW.Get("STR_FREE DRAW_00"), true, true);
				m_aItem[nListIdx].m_goTopBtn.SetActive (false);
				m_aItem[nListIdx].m_goBtnFree.SetActive (true);
			}
		}
		else
		{
			m_aItem[nListIdx].m_goBtnFree.SetActive (false);
			m_aItem[nListIdx].m_goTopBtn.SetActive (true);
			m_aItem[nListIdx].m_goTimeLabel.SetActive (true);

			// Stops any countdown coroutine left from the slot's previous row before starting a
			// new one. Pooled slots are reused for different rows while scrolling.
			if (m_aItem[nListIdx].m_CoUpdate != null)
				m_aItem[nListIdx].StopCoroutine(m_aItem[nListIdx].m_CoUpdate);

			m_aItem[nListIdx].m_CoUpdate = m_aItem[nListIdx].CoUpdate();
			m_aItem[nListIdx].StartCoroutine(m_aItem[nListIdx].m_CoUpdate);
		}


        // Name and description arrays are indexed by the current language enum value.
        Utility.SetTextWithFont(m_aItem[nListIdx].m_ulItemName, Store.m_aItem[(int)m_UIState][nDataIdx].Name[(int)Main.m_eLanguage], true, true);
		Utility.SetTextWithFont(m_aItem[nListIdx].m_Desc, Store.m_aItem[(int)m_UIState][nDataIdx].Desc[(int)Main.m_eLanguage], true, true);

		CpTweenCmd.Texture(m_aItem [nListIdx].m_utTexIocn.gameObject, m_strStore, Store.m_aItem [(int)m_UIState] [nDataIdx].IconCode, 0, false, eShader.Alpha);
		m_aItem[nListIdx].m_ulItemName.effectColor = new Color(0.388f, 0.286f, 0.176f);
		// Shrinks or fits the name label to a width of 300.
		CpLabel.ResizeLabel_X(m_aItem[nListIdx].m_ulItemName, 300);
		
		m_sbGold.Length = 0;
		m_sbBottomGem.Length = 0;
		m_sbTopGem.Length = 0;
		
		// The cost format `n0` rounds to a whole number with group separators; 1500 becomes
		// "1,500" under an English culture. Only Gem and Package entries paid in `Cash` get the
		// "NT$" prefix.
		switch (m_UIState)
		{
		case eStore.Gem:
		case eStore.Package:
			{
				// Gem and Package rows hide both top buttons, so only the bottom price button is
				// used.
				if (Store.m_aItem[(int)m_UIState][nDataIdx].emoney == eMoneyType.Cash)
				{
					m_sbBottomGem.AppendFormat("NT${0}", Store.m_aItem[(int)m_UIState][nDataIdx].fCost.ToString("n0"));
				}
				else
				{
					m_sbBottomGem.AppendFormat("{0}", Store.m_aItem[(int)m_UIState][nDataIdx].fCost.ToString("n0"));
				}

				Utility.SetTextWithFont(m_aItem[nListIdx].m_ulBottomCost, m_sbBottomGem.ToString(), true, true);
				
				m_aItem[nListIdx].m_goTopBtn.SetActive (false);
				m_aItem[nListIdx].m_goBtnFree.SetActive (false);
				
				m_aItem[nListIdx].m_usBottomBtn.spriteName = "Btn_RN02";
			}
			break;

		case eStore.Potion:
		case eStore.Gold:
		case eStore.Subscrible:
				{
					m_aItem[nListIdx].m_goTopBtn.SetActive (false);
					m_aItem[nListIdx].m_goBtnFree.SetActive (false);

					m_sbBottomGem.AppendFormat("{0}", Store.m_aItem[(int)m_UIState][nDataIdx].fCost.ToString("n0"));

					Utility.SetTextWithFont(m_aItem[nListIdx].m_ulBottomCost, m_sbBottomGem.ToString(), true, true);

					m_aItem[nListIdx].m_usBottomBtn.spriteName = "Btn_RN02";
				}
				break;

		// Gacha tabs show two prices. The top one is this entry's cost. The bottom one is the cost
		// of the next table row, `nIdx + 1`. For example, an entry with `nIdx` 10 shows its own
		// cost on top and row 11's cost on the bottom button.
		case eStore.GHero:
		case eStore.GItem:
		case eStore.GCard:
			{
				m_sbTopGem.AppendFormat ("{0}", Store.m_aItem[(int)m_UIState][nDataIdx].fCost.ToString("n0"));
				Utility.SetTextWithFont(m_aItem[nListIdx].m_ulTopCost, m_sbTopGem.ToString(), true, true);

				CStoreData tbl = StoreTbl.GetData(Store.m_aItem [(int)m_UIState] [nDataIdx].nIdx + 1);
				
				m_sbBottomGem.AppendFormat("{0}", tbl.fCost.ToString("n0"));

				Utility.SetTextWithFont(m_aItem[nListIdx].m_ulBottomCost, m_sbBottomGem.ToString(), true, true);

				// The bottom button sprite follows the next row's reward type: `Gacha_11` gets
				// `btn_gacha00`, and `Gacha` paid with hero coins gets `btn_gacha01`.
				switch (tbl.itemType) 
				{
				case eRewardType.Gacha_11:
					m_aItem[nListIdx].m_usBottomBtn.spriteName = "btn_gacha00";
					break;

				case eRewardType.Gacha:
					if (tbl.emoney == eMoneyType.HeroCoin)
					{
						m_aItem[nListIdx].m_usBottomBtn.spriteName = "btn_gacha01";
					}
					else
					{
						m_aItem[nListIdx].m_usBottomBtn.spriteName = "Btn_RN02";
					}
					break;

				default:
					m_aItem[nListIdx].m_usBottomBtn.spriteName = "Btn_RN02";
					break;
				}
			}
			break;

		// The pet tab has no top buttons, unlike the other gacha tabs.
		case eStore.GPet:
			{
				m_aItem[nListIdx].m_goTopBtn.SetActive (false);
				m_aItem[nListIdx].m_goBtnFree.SetActive (false);
				
				m_sbBottomGem.AppendFormat("{0}", Store.m_aItem[(int)m_UIState][nDataIdx].fCost.ToString("n0"));

				Utility.SetTextWithFont(m_aItem[nListIdx].m_ulBottomCost, m_sbBottomGem.ToString(), true, true);
				
				m_aItem[nListIdx].m_usBottomBtn.spriteName = "Btn_RN02";
			}
			break;
		}

		// Period and package rewards check a per-type expiry time from the user's period timers.
		// While time remains, the bottom button turns gray and the cost text is replaced by the
		// time left.
		if (Store.m_aItem[(int)m_UIState][nDataIdx].itemType == eRewardType.Period || Store.m_aItem[(int)m_UIState][nDataIdx].itemType == eRewardType.Package)
		{
			double time = 0;
			
			// Types not listed leave `time` at 0, so the remaining span is negative and no
			// countdown is shown.
			switch((eFreeType)Store.m_aItem[(int)m_UIState][nDataIdx].nTimeType)
			{
			case eFreeType.LevelUp:
				time = User.data.aPeriodTime[2];
				break;

			case eFreeType.PowerUp:
				time = User.data.aPeriodTime[3];
				break;

			case eFreeType.Happiness:
				time = User.data.aPeriodTime[4];
				break;

			case eFreeType.Month:
				time = User.data.aPeriodTime[6];
				break;

			case eFreeType.Substance:
				time = User.data.aPeriodTime[5];
				break;

			case eFreeType.Period:
			case eFreeType.PremiumPeriod:
				{
					// For the two period types the later of timers 0 and 7 wins. For example, with
					// 500 and 800 the countdown runs to 800.
					if(User.data.aPeriodTime[0] >= User.data.aPeriodTime[7])
					{
						time = User.data.aPeriodTime[0];
					}
					else
					{
						time = User.data.aPeriodTime[7];
					}  
				}
				break;
			}
			
			// Both timestamps share the same base and offset, so the offset cancels out in the
			// difference. Only the seconds between server time and expiry matter.
			DateTime dtCurr = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(Party.m_CurServerTime);
			DateTime dtNew = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(time);
			TimeSpan tsReaming = dtNew - dtCurr;
			// For time types 5 and 17 the slot is grayed only when more than one whole day
			// remains. An entry with 1 day 20 hours left keeps its normal price button.
			if(Store.m_aItem[(int)m_UIState][nDataIdx].nTimeType == 5 ||
                Store.m_aItem[(int)m_UIState][nDataIdx].nTimeType == 17)
			{
				if(tsReaming.Days > 1)
				{
					m_aItem[nListIdx].m_usBottomBtn.spriteName = "Img_Box00_Gray";

					if(tsReaming.Days >= 1)
					{
						Utility.SetTextWithFont(m_aItem[nListIdx].m_ulBottomCost, string.Format(KW.Get ("STR_PACKAGE02"), tsReaming.Days), true, true);				
					}
					else if(tsReaming.Days < 1 && tsReaming.Hours >= 1)
					{
						Utility.SetTextWithFont(m_aItem[nListIdx].m_ulBottomCost, string.Format(KW.Get ("STR_PACKAGE03"), tsReaming.Hours), true, true);				
					}
					else if(tsReaming.Hours < 1 && tsReaming.Minutes >= 1)
					{
						Utility.SetTextWithFont(m_aItem[nListIdx].m_ulBottomCost, string.Format(KW.Get ("STR_PACKAGE04"), tsReaming.Minutes), true, true);				
					}
				}
			}
			else
			{
				if(tsReaming.TotalSeconds > 0)
				{
					m_aItem[nListIdx].m_usBottomBtn.spriteName = "Img_Box00_Gray";

					// Shows the largest whole unit left. For example, 2 days 3 hours shows the
					// days text with 2, and 5 hours 30 minutes shows the hours text with 5. Under
					// one minute, no text branch matches, so the price text stays while the button
					// is gray.
					if(tsReaming.Days >= 1)
					{
						Utility.SetTextWithFont(m_aItem[nListIdx].m_ulBottomCost, string.Format(KW.Get ("STR_PACKAGE02"), tsReaming.Days), true, true);				
					}
					else if(tsReaming.Days < 1 && tsReaming.Hours >= 1)
					{
						Utility.SetTextWithFont(m_aItem[nListIdx].m_ulBottomCost, string.Format(KW.Get ("STR_PACKAGE03"), tsReaming.Hours), true, true);				
					}
					else if(tsReaming.Hours < 1 && tsReaming.Minutes >= 1)
					{
						Utility.SetTextWithFont(m_aItem[nListIdx].m_ulBottomCost, string.Format(KW.Get ("STR_PACKAGE04"), tsReaming.Minutes), true, true);				
					}
				}
			}
		}

		// Each subscription tier is grayed when its matching `Store` flag is set.
		if (Store.m_aItem[(int)m_UIState][nDataIdx].estore == eStore.Subscrible)
		{
			switch((eFreeType)Store.m_aItem[(int)m_UIState][nDataIdx].nTimeType)
			{
			case eFreeType.FirstSubscribe:
				if(Store.m_bFirstProduct)
				{
					m_aItem[nListIdx].m_usBottomBtn.spriteName = "Img_Box00_Gray";
				}
				break;
			case eFreeType.SecendSubscribe:
				if(Store.m_bSecendProduct)
				{
					m_aItem[nListIdx].m_usBottomBtn.spriteName = "Img_Box00_Gray";
				}
				break;
			case eFreeType.ThirdSubscribe:
				if (Store.m_bThirdProduct)
				{
					m_aItem[nListIdx].m_usBottomBtn.spriteName = "Img_Box00_Gray";
				}
				break;
			case eFreeType.FourthSubscribe:
				if (Store.m_bFourthProduct)
				{
					m_aItem[nListIdx].m_usBottomBtn.spriteName = "Img_Box00_Gray";
				}
				break;
			case eFreeType.FifthSubscribe:
				if (Store.m_bFifthProduct)
				{
					m_aItem[nListIdx].m_usBottomBtn.spriteName = "Img_Box00_Gray";
				}
				break;
			}
		}
			
		// The currency icon follows the entry's money type. `Cash` only hides the bottom icon.
		// Types without a case get the gem sprite on both icons.
		switch (Store.m_aItem[(int)m_UIState][nDataIdx].emoney)
		{
		case eMoneyType.Cash:
			{
				m_aItem[nListIdx].m_usBottomIcon.gameObject.SetActive(false);
			}
			break;
		case eMoneyType.HeroCoin:
			{
				m_aItem[nListIdx].m_usBottomIcon.spriteName = "Img_Lobby_HeroCoin";
				m_aItem[nListIdx].m_usBottomIcon.gameObject.SetActive(true);
				
				m_aItem[nListIdx].m_usTopIcon.spriteName = "Img_Lobby_HeroCoin";
				m_aItem[nListIdx].m_usTopIcon.gameObject.SetActive(true);
				
			}
			break;
		case eMoneyType.Gold:
			{
				m_aItem[nListIdx].m_usBottomIcon.spriteName = "Img_Lobby_Gold";
				m_aItem[nListIdx].m_usBottomIcon.gameObject.SetActive(true);
				
				m_aItem[nListIdx].m_usTopIcon.spriteName = "Img_Lobby_Gold";
				m_aItem[nListIdx].m_usTopIcon.gameObject.SetActive(true);
				
			}
			break;
		default:
			{
				m_aItem[nListIdx].m_usBottomIcon.spriteName = "Img_Lobby_Jem";
				m_aItem[nListIdx].m_usBottomIcon.gameObject.SetActive(true);
				
				m_aItem[nListIdx].m_usTopIcon.spriteName = "Img_Lobby_Jem";
				m_aItem[nListIdx].m_usTopIcon.gameObject.SetActive(true);
				
			}
			break;
		}
	}
	
	public void CheckPID(CStoreData tbl)
	{

	}

	/// <summary>
	/// Picks a currency sprite name from the money type of entry `m_nCurrDataIdx` in the current
	/// state's list. It returns early when the screen was never loaded. The `type` argument is not
	/// read.
	/// </summary>
	public static void Update_Button(eButtonType type)
	{
		if(m_This == null)
			return;

		string path = string.Empty;

		switch(Store.m_aItem[(int)m_UIState][m_nCurrDataIdx].emoney)
		{
		case eMoneyType.Gold:
			path = "Img_Lobby_Gold";
			break;
		case eMoneyType.GP:
			path = "Img_Lobby_GP";
			break;
		case eMoneyType.HeroCoin:
			path = "Img_Lobby_Hero_Gold";
			break;
		case eMoneyType.Cash:
			path = "Img_Store_Money";
			break;
		default:
			path = "Img_Lobby_Jem";
			break;
		}
		
	}

	/// <summary>
	/// Opens the help message box with the value carried by the slot's help command.
	/// </summary>
	public void StoreHelp(int nValue)
	{
		CpUI_HelpMsgBox.Show(true, nValue);
	}
}
