/*
 * Shows a single board panel of posts about one unit. Show(true) builds the panel from an asset
 * bundle on first use, and Show(false) destroys it. Every draw reads static CharBoard state: the
 * sort mode, the loaded post list and the unit info. The list's onUpdateList callback is wired to
 * UpdateUI_Slot, which fills one reusable row from a post index. UpdateUI re-syncs the sort
 * buttons and text, then sizes and redraws the whole list from the post count.
 */
using UnityEngine;
using LitJson;
using NETWORK;
using NETWORK.Protocol;


public class CpUI_CharBoard : MonoBehaviour
{
	public CpUIList m_CpUIList = null;			// 리스트
	public CpUI_CharBoard_Item[] m_aCharBoardItem = new CpUI_CharBoard_Item[8];		// 캐릭터 정보

	public CpUI_UnitIcon m_UnitIcon = null;	// 유닛 아이콘
	public UILabel m_ulTitle = null;
	public UILabel m_ulUnitName = null;

	public UILabel m_ulBtnWrite = null;
	public UILabel m_ulInputContents = null;
	public UILabel m_ulBtnSortDay = null;
	public UILabel m_ulBtnSortRecommend = null;
	public UISprite m_usBtnSortDay = null;
	public UISprite m_usBtnSortRecommend = null;
	public UIInput m_InputContents = null;
	
	public UIDraggablePanel m_DraggablePanelInfo = null;

	/// <summary>
	/// The one live panel; null means no board is shown. Only Show sets and clears it, and IsShow
	/// just tests it.
	/// </summary>
	public static CpUI_CharBoard m_This = null;
	public static bool IsShow()
	{
		if (m_This == null)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// With false, destroys any open panel and returns null. With true, builds the panel only if
	/// none exists, but always refreshes the icon and contents. Returns null if the prefab has no
	/// CpUI_CharBoard component.
	/// </summary>
	public static CpUI_CharBoard Show(bool bShow)
	{
		if (bShow == false)
		{
			if (m_This == null)
				return null;

			Destroy(m_This.gameObject);
			m_This = null;
			return null;
		}

		if(m_This == null)
		{
			GameObject goUI = ResourceMgr.Instantiate("UI", "CharBoard", eLoadType.AssetBundle);
			m_This = goUI.GetComponent<CpUI_CharBoard>();

			if (m_This == null)
			{
				CpDebug.Log("CpUI_CharBoard is Nothing. Prefabs/UI/CharBoard");
				return null;
			}

			// Wired once at creation, so each later list redraw routes row filling to
			// UpdateUI_Slot.
			m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;

			goUI.transform.parent = UIMgr.UIClipping.transform;
			goUI.transform.localPosition = new Vector3(0.0f, 0.0f, -220.0f);
			goUI.transform.localScale = Vector3.one;
			UIMgr.AdjustUISize(goUI);
		}

		m_This.m_ulInputContents.maxLineCount = 30;

		// CharBoard.m_CharBoardUnitInfo must already be set before Show(true), since both the icon
		// and UpdateKW read its tbl.
		m_This.m_UnitIcon.UpdateUI(CharBoard.m_CharBoardUnitInfo.tbl, false);
		m_This.UpdateUI();

		return m_This;
	}

	public void UpdateUI()
	{		
		// If the sort state is neither Day nor Recommend, both buttons keep their previous sprites
		// and colours.
		if (CharBoard.m_eCharBoardSortState == CharBoard.eSortState.Day)
		{
			m_usBtnSortDay.spriteName = "ChkBtn_RN_01_Enable";
			m_usBtnSortRecommend.spriteName = "ChkBtn_RN_01_Disable";

			m_ulBtnSortDay.color = new Color(1.0f, 0.72f, 0.0f);
			m_ulBtnSortRecommend.color = new Color(1.0f, 1.0f, 1.0f);
		}
		else if (CharBoard.m_eCharBoardSortState == CharBoard.eSortState.Recommend)
		{
			m_usBtnSortDay.spriteName = "ChkBtn_RN_01_Disable";
			m_usBtnSortRecommend.spriteName = "ChkBtn_RN_01_Enable";

			m_ulBtnSortDay.color = new Color(1.0f, 1.0f, 1.0f);
			m_ulBtnSortRecommend.color = new Color(1.0f, 0.72f, 0.0f);
		}

		// Any typed but unsent text is dropped on every refresh.
		m_InputContents.text = string.Empty;

		// The list is resized to the current post count and scrolled back to the first line before
		// every row is redrawn.
		m_CpUIList.m_nItemCnt = CharBoard.m_ContentsList.Count;
		m_CpUIList.m_nStartLineIdx = 0;
		m_CpUIList.Reposition();
		m_CpUIList.UpdateListAll();

		m_DraggablePanelInfo.ResetPosition();
		m_This.UpdateKW(CharBoard.m_CharBoardUnitInfo.tbl);
	}

	public void UpdateKW(CUnitData unittbl)
	{
		if (unittbl.unitDataType == eUnitDataType.Pet)
		{
			Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_Review11"),true,true);
		}
		else
		{
			Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_Review04"),true,true);
		}
		Utility.SetTextWithFont(m_ulBtnWrite, KW.Get("STR_Review01"),true,true);
		Utility.SetTextWithFont(m_ulInputContents, KW.Get("STR_Review05"),true,true);
		Utility.SetTextWithFont(m_ulBtnSortDay, KW.Get("STR_Review02"),true,true);

		m_ulBtnSortRecommend.gameObject.transform.localScale = new Vector3(24.0f, 24.0f, 0.0f);

		Utility.SetTextWithFont(m_ulBtnSortRecommend, KW.Get("STR_Review03"),true,true);
		CpLabel.ResizeLabel_X(m_ulBtnSortRecommend, 80.0f);

		Utility.SetTextWithFont(m_ulUnitName, unittbl.aName[(int)Main.m_eLanguage],true,true);

		// Copied after localisation, so the empty input shows the localised prompt as its
		// placeholder.
		m_InputContents.defaultText = m_ulInputContents.text;
	}

	public void UpdateUI_Slot(int nListIdx, int nDataIdx)
	{		
		// nListIdx is the reusable row slot and nDataIdx the post index. A bad slot only logs and
		// returns, while a post index past the end hides that row.
		if (nListIdx < 0 || nListIdx >= m_aCharBoardItem.Length)
		{
			CpDebug.Log(nDataIdx);
			return;
		}
		if (nDataIdx < 0 || CharBoard.m_ContentsList.Count <= nDataIdx)
		{
			m_aCharBoardItem[nListIdx].gameObject.SetActive(false);
			return;
		}
		m_aCharBoardItem[nListIdx].gameObject.SetActive(true);

		// A post flagged byLast == 1 is drawn as a "more" button instead of its contents, but only
		// while fewer than 150 posts are loaded. For example, at 150 loaded posts that row shows
		// as a normal post. The fields below are filled in either case.
		if (CharBoard.m_ContentsList[nDataIdx].byLast == 1 && CharBoard.m_ContentsList.Count < 150)
		{
			Utility.SetTextWithFont(m_aCharBoardItem[nListIdx].m_ulBtnMore,KW.Get("STR_Review13"),true,true);

			m_aCharBoardItem[nListIdx].m_goContents.SetActive(false);
			m_aCharBoardItem[nListIdx].m_goBtnMore.SetActive(true);
		}
		else
		{
			m_aCharBoardItem[nListIdx].m_goContents.SetActive(true);
			m_aCharBoardItem[nListIdx].m_goBtnMore.SetActive(false);
		}
		string	strName = CharBoard.m_ContentsList[nDataIdx].szName;
		// The writer name is fitted to a 130 width by CpLabel.NameSizeOver before it is shown.
		Utility.SetTextWithFont(m_aCharBoardItem[nListIdx].m_ulWriter, CpLabel.NameSizeOver(m_aCharBoardItem[nListIdx].m_ulWriter, strName, 130.0f),true,true);
		Utility.SetTextWithFont(m_aCharBoardItem[nListIdx].m_ulLevel, "LV." + CharBoard.m_ContentsList[nDataIdx].byLv.ToString(),true,true);
		Utility.SetTextWithFont(m_aCharBoardItem[nListIdx].m_ulContents, CharBoard.m_ContentsList[nDataIdx].szContents,true,true);
		Utility.SetTextWithFont(m_aCharBoardItem[nListIdx].m_ulRecommend, CharBoard.m_ContentsList[nDataIdx].nRecommend.ToString(),true,true);

		m_aCharBoardItem[nListIdx].nRecommend = CharBoard.m_ContentsList[nDataIdx].nRecommend;
		m_aCharBoardItem[nListIdx].tLogTime = CharBoard.m_ContentsList[nDataIdx].tLogTime;

		// Rows are reused, so the badge is first cleared. It is then shown only on posts 0 to 2 in
		// Recommend sort.
		m_aCharBoardItem[nListIdx].m_usBest.gameObject.SetActive(false);
		if (CharBoard.m_eCharBoardSortState == CharBoard.eSortState.Recommend)
		{
			if (nDataIdx == 0 || nDataIdx == 1 || nDataIdx == 2)
			{
				m_aCharBoardItem[nListIdx].m_usBest.gameObject.SetActive(true);
			}
		}

		// The delete button appears only on posts whose writer name equals the player's character
		// name.
		if (CharBoard.m_ContentsList[nDataIdx].szName != User.data.chName)
		{
			m_aCharBoardItem[nListIdx].m_goDeleteBtn.SetActive(false);
		}
		else
		{
			m_aCharBoardItem[nListIdx].m_goDeleteBtn.SetActive(true);
		}
	}
}
