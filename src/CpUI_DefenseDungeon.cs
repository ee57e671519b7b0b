/*
 * A single-instance panel that lists the stages in DefenseDungeon.m_DefenseList and shows details
 * for the stage in DefenseDungeon.m_DefenseTbl. Show(true) instantiates the "DefenseDungeon"
 * prefab on first use, registers UpdateUI_Slot as the list's row callback, and parents the panel
 * under UIMgr.UIClipping. It then refreshes the list through UpdateUI and the detail area through
 * UpdateUI_Info. UpdateUI_Info also sets the lock state, clear mark, item icons and monster icons.
 * Show(false) destroys the panel and clears the static instance.
 */
using UnityEngine;

public class CpUI_DefenseDungeon : MonoBehaviour
{
	/// <summary>
	/// Static so repeated Show calls reuse one panel; cleared on hide.
	/// </summary>
	private static CpUI_DefenseDungeon m_This = null;

	public UILabel m_ulTitle;
	public UILabel m_ulPower;
	public UILabel m_ulDesc;
	public UILabel m_ulUnitInfo;
	public UILabel m_ulRewardInfo;
	public UITexture m_utClear;
	public GameObject m_goLock;
	
	public UISprite m_usBtn;
	public UILabel m_ulBtn;
	public CpUIList m_CpUIList;
	
	/// <summary>
	/// Sized to match the fixed five-step loops in UpdateUI_Info.
	/// </summary>
	public CpUI_UnitIcon[] m_CpUI_UnitIcon = new CpUI_UnitIcon[5];
	public CpUI_ItemSlot[] m_CpUI_ItemSlot = new CpUI_ItemSlot[5];
	/// <summary>
	/// Row slots addressed by nListIdx in UpdateUI_Slot and by nIdx in UpdateUI_Info.
	/// </summary>
	public CpUI_DefenseDungeon_Slot[] m_aItem = new CpUI_DefenseDungeon_Slot[8];

	/// <summary>
	/// Called once, right after instantiation.
	/// </summary>
	public void Check()
	{
	}

	/// <summary>
	/// Returns the panel when shown, and null when hidden or when the prefab lacks this component,
	/// so callers must check the result.
	/// </summary>
	public static CpUI_DefenseDungeon Show(bool bShow, bool bDestroyImmediately = false)
	{
		if (bShow)
		{
			if (m_This == null)
			{
				GameObject ui = ResourceMgr.Instantiate("UI", "DefenseDungeon");

				m_This = ui.GetComponent<CpUI_DefenseDungeon>();
				if (m_This == null)
				{
					CpDebug.Log("CpUI_DefenseDungeon 없음 Prefabs/UI/DefenseDungeon");
					return null;
				}
				m_This.Check();
				// Registered before UpdateUI below fills the list.
				m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;
				ui.transform.parent = UIMgr.UIClipping.transform;
				ui.transform.localPosition = new Vector3(0f, 0f, -40f);
				ui.transform.localScale = new Vector3(1f, 1f, 1f);

				UIMgr.AdjustUISize(ui);
			}

			m_This.UpdateUI();
			// Index 2 is a row-slot index into m_aItem: that slot's select box turns on.
			m_This.UpdateUI_Info(2);

			return m_This;
		}
		else
		{
			if (m_This == null) return null;

			GameObject.Destroy(m_This.gameObject);
			m_This = null;
		}

		return null;
	}

	/// <summary>
	/// nIdx picks a row slot in m_aItem, not a stage; a value outside 0..7 hides every select box.
	/// </summary>
	public void UpdateUI_Info(int nIdx)
	{
		if ( DefenseDungeon.m_DefenseTbl == null )
		{
			// With an empty list nothing is updated and the previous display stays.
			if (DefenseDungeon.m_DefenseList.Count == 0)
				return;
			// With no stage selected it falls back to the first stage.
			DefenseDungeon.m_DefenseTbl = DefenseDungeon.m_DefenseList[0];
		}

		// Both values at or below 1000 always unlock. Otherwise the stage is locked while
		// nDefenseClear < wIdx. Example: clear 900, stage 1002 gives locked; clear 1005, stage
		// 1003 gives unlocked.
		if (User.data.nDefenseClear <= 1000 && DefenseDungeon.m_DefenseTbl.wIdx <= 1000)
		{
			m_goLock.SetActive(false);
			m_usBtn.spriteName = "Btn_RN02";
		}
		else
		{
			if (User.data.nDefenseClear < DefenseDungeon.m_DefenseTbl.wIdx)
			{
				m_goLock.SetActive(true);
				m_usBtn.spriteName = "Btn_RN05";
			}
			else
			{
				m_goLock.SetActive(false);
				m_usBtn.spriteName = "Btn_RN02";
			}
        }

        // Strictly greater: with clear 1008 and stage 1008, the stage is unlocked but shows no
        // clear mark.
        if (User.data.nDefenseClear > DefenseDungeon.m_DefenseTbl.wIdx)
        {
            m_utClear.gameObject.SetActive(true);
        }
        else
        {
            m_utClear.gameObject.SetActive(false);
        }

		// The name array is indexed by the current language's enum value.
		Utility.SetTextWithFont(m_ulTitle, DefenseDungeon.m_DefenseTbl.Name[(int)Main.m_eLanguage]);
		Utility.SetTextWithFont(m_ulPower, string.Format(KW.Get("STR_DefenseDungeon_03"), DefenseDungeon.m_DefenseTbl.nPower.ToString()));
		// The description key is "STR_" plus the stage Code.
		Utility.SetTextWithFont(m_ulDesc, KW.Get("STR_" + DefenseDungeon.m_DefenseTbl.Code));
		Utility.SetTextWithFont(m_ulUnitInfo, KW.Get("STR_STAGEINFO_00"));
		Utility.SetTextWithFont(m_ulRewardInfo, KW.Get("STR_REWARDINFO_00"));

		for (int i = 0; i < 5; ++i)
		{
			// A fresh CItem per slot carries only the item row for the slot.
			CItem csItem = new CItem();
			CItemData Tbl = ItemTbl.GetData(DefenseDungeon.m_DefenseTbl.aItemIcon[i]);
			// A null row hides the slot, so stages with fewer than five icons show fewer slots.
			if (Tbl == null)
			{
				m_CpUI_ItemSlot[i].gameObject.SetActive(false);
				continue;
			}

			csItem.m_Tbl = Tbl;

			m_CpUI_ItemSlot[i].m_Item = csItem;
			m_CpUI_ItemSlot[i].m_Tbl = Tbl;
			m_CpUI_ItemSlot[i].gameObject.SetActive(true);
			m_CpUI_ItemSlot[i].UpdateData(Tbl);
		}

		for (int i = 0; i < 5; ++i)
		{
			CUnitData Tbl = UnitTbl.GetData(DefenseDungeon.m_DefenseTbl.aMobIcon[i]);
			if (Tbl == null)
			{
				m_CpUI_UnitIcon[i].gameObject.SetActive(false);
				continue;
			}
			m_CpUI_UnitIcon[i].gameObject.SetActive(true);
			m_CpUI_UnitIcon[i].UpdateUI(Tbl, true);
		}

		// Highlights only slot nIdx and clears the rest.
		for (int i = 0; i < m_aItem.Length; ++i)
		{
			if (nIdx == i)
				m_aItem[i].m_utSelectBox.gameObject.SetActive(true);
			else
				m_aItem[i].m_utSelectBox.gameObject.SetActive(false);
		}
	}

	public void UpdateUI()
	{
		if (DefenseDungeon.m_DefenseList == null || DefenseDungeon.m_DefenseList.Count == 0)
		{
			m_CpUIList.gameObject.SetActive(false);
			return;
		}

		Utility.SetTextWithFont(m_ulBtn, KW.Get("STR_MESSAGE_45"));

		m_CpUIList.gameObject.SetActive(true);
		m_CpUIList.m_nItemCnt = DefenseDungeon.m_DefenseList.Count;
		m_CpUIList.Reposition();
		m_CpUIList.UpdateListAll();
	}

	/// <summary>
	/// nListIdx is the row slot and nDataIdx the stage index. Rows past the end of the data are
	/// hidden.
	/// </summary>
	public void UpdateUI_Slot(int nListIdx, int nDataIdx)
	{
		if (nListIdx < 0 || nListIdx >= m_aItem.Length)
		{
			// Logs the data index and skips the row.
			CpDebug.Log(nDataIdx);
			return;
		}

		if (nDataIdx < 0 || nDataIdx >= DefenseDungeon.m_DefenseList.Count)
		{
			m_aItem[nListIdx].gameObject.SetActive(false);
			return;
		}

		m_aItem[nListIdx].gameObject.SetActive(true);

		CStageData cStageData = DefenseDungeon.m_DefenseList[nDataIdx];

		// With no selected stage, the select box keeps its previous state.
		if (DefenseDungeon.m_DefenseTbl != null && cStageData != null)
		{
			if (cStageData.wIdx == DefenseDungeon.m_DefenseTbl.wIdx)
			{
				m_aItem[nListIdx].m_utSelectBox.gameObject.SetActive(true);
			}
			else
			{
				m_aItem[nListIdx].m_utSelectBox.gameObject.SetActive(false);
			}
		}

		Utility.SetTextWithFont(m_aItem[nListIdx].m_Title, cStageData.Name[(int)Main.m_eLanguage]);
	}

}
