/*
 * Runs the unit inventory screen as a single static instance whose layout follows the static
 * UIState, which Show sets before each refresh. Show creates the prefab under the clipping root
 * with a fade-in and registers the per-row callback on the scrolling list. UpdateUI then sets the
 * menus for the state, and UpdateUI_Slot(eSortUnit) sorts and reloads the list, which calls
 * UpdateUI_Slot(int, int) for each row. Each row is filled from User.GetUnitAt and then given its
 * selection, party and mask markers from InvenUnit.SelectList and the upgrade and evolution base
 * units. Upgrade and sale costs are summed over the selected units.
 */
using UnityEngine;
using System;

public class CpUI_InvenUnit : MonoBehaviour 
{
	public enum eState
	{
		Default = 0,
		Select_Up_Unit,					//강화 유닛 선택
		Select_Up_Material,				//강화 재료 유닛 선택
		Select_PartyMember,
		Sell,							//판매
		Select_Equip_Unit,				//카드 장착			
		Select_Evolution_Unit,			//승급 유닛 선택		
		Select_Evolution_Material_Unit,	//승급 재료 유닛 선택

		CNT,
	};


	/// <summary>
	/// Because UIState is static, it keeps its value after the screen closes until the next Show
	/// call replaces it.
	/// </summary>
	public static eState	UIState = eState.Default;

	public static CpUI_InvenUnit m_This;
	
	public CpUIList		m_CpUIList;

	public UILabel		m_SortText;
	public UISprite		m_SortHighLowImg;

	public UIPanel		m_Menu_Default;
	public UILabel		m_Menu_Sell_Count;
	public UISprite		m_Menu_Sell_Btn_Img;

	public UIPanel		m_Cost;
	public UILabel		m_GoldText;
	public UILabel		m_CostText;
	public UIPanel		m_Ok;
	public UILabel		m_OKText;

	public UILabel		m_SlotCnt;


	public GameObject	m_btnReturn;
	public GameObject	m_btnToParty;


	public UILabel		m_KWUnitSale;
	public UILabel		m_KWPartyOgranize;
	public UILabel		m_KWUnitUpgrade;
	public UILabel		m_KWUnitEvolution;
	public UILabel		m_KWReturn;
	public UILabel		m_KWToParty;

	public CpUI_UnitSlot[]	m_aSlot = new CpUI_UnitSlot[18];

	public static CpUI_InvenUnit Show(bool bShow, eState state, bool bDestroyImmediately = false)
	{		
		if(bShow == false)
		{
			if(m_This == null)
				return null;
			
			if(bDestroyImmediately)
				UnityEngine.Object.Destroy(m_This.gameObject);
			else
			{
				CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);

				UIPanel[] aPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
				foreach(UIPanel panel in aPanel)
					CpTweenCmd.Alpha(panel.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
				
				CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);
			}

			// The destroy waits 0.4 seconds so the 0.3-second fades can finish. m_This is cleared
			// at once, so Update_Sort becomes a no-op and a new Show builds a fresh instance.
			m_This = null;
			return null;	
		}
		
		if(m_This == null)
		{
			GameObject root = ResourceMgr.Instantiate("UI", "Inven_Unit", eLoadType.AssetBundle);
			m_This = root.GetComponent<CpUI_InvenUnit>();
			if(m_This == null)
			{
				CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Inven_Unit");
				return null;
			}

			// Registers the UpdateUI_Slot overload that matches CpUIList.OnUpdateList as the
			// per-row callback. It must be set before UpdateUI reloads the list below.
			m_This.m_CpUIList.onUpdateList = new CpUIList.OnUpdateList(m_This.UpdateUI_Slot);

			root.transform.parent = UIMgr.UIClipping.transform;
			root.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			root.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			UIMgr.AdjustUISize(root);
			
			// The root is snapped to alpha 0 and then faded to 1 over 0.3 seconds, and each child
			// panel is zeroed and faded the same way, so the whole screen appears in one fade.
			CpTweenCmd.Alpha(m_This.gameObject, 0.01f, 0.0f, 0.0f, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);

			UIPanel[] aPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
			foreach(UIPanel panel in aPanel)
			{
				panel.alpha = 0.0f;
				CpTweenCmd.Alpha(panel.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			}
		}
		
		// The state must be set before UpdateUI, which branches on it and also uses it to decide
		// the list length.
		UIState = state;
		m_This.UpdateKW();
		m_This.UpdateUI();
				
		return m_This;
	}

	public void UpdateKW()
	{
		Utility.SetTextWithFont(m_KWUnitSale, KW.Get("STR_MENU_UNITSALE"), true, true);
		Utility.SetTextWithFont(m_KWPartyOgranize, KW.Get("STR_MENU_PARTYORGANIZE"), true, true);
		Utility.SetTextWithFont(m_KWUnitUpgrade, KW.Get("STR_MENU_UNITUPGRADE"), true, true);
		Utility.SetTextWithFont(m_KWUnitEvolution, KW.Get("STR_MENU_UNITEVOLUTION"), true, true);
		Utility.SetTextWithFont(m_KWReturn, KW.Get("STR_RETURN"), true, true);
		Utility.SetTextWithFont(m_KWToParty, KW.Get("STR_RETURN"), true, true);
		
		
	}

	//UI 업데이트
	public void UpdateUI()
	{	
		// Default and the two upgrade states clear InvenUnit.SelectList, and the material state
		// refills it from UnitUpgrade.m_MaterialUnitList. The other states keep it, so refreshing
		// in Sell keeps the units already picked.
		switch(UIState)
		{
		case eState.Default:
			InvenUnit.SelectList.Clear();
			m_Menu_Default.gameObject.SetActive(true);
			m_Ok.gameObject.SetActive(false);
			m_Cost.gameObject.SetActive(false);

			m_btnReturn.SetActive(true);
			m_btnToParty.SetActive(false);
			break;
		case eState.Select_Up_Unit:
			InvenUnit.SelectList.Clear();
			m_Menu_Default.gameObject.SetActive(false);
			m_Ok.gameObject.SetActive(false);
			m_Cost.gameObject.SetActive(false);

			m_btnReturn.SetActive(true);
			m_btnToParty.SetActive(false);
			break;
		case eState.Select_Up_Material:
			InvenUnit.SelectList.Clear();
			for(int i = 0; i < UnitUpgrade.m_MaterialUnitList.Count; i++)
				InvenUnit.SelectList.Add(UnitUpgrade.m_MaterialUnitList[i]);
			
			m_Menu_Default.gameObject.SetActive(false);
			m_Ok.gameObject.SetActive(true);
			
			Utility.SetTextWithFont(m_OKText, "결정", true, true);
			m_Cost.gameObject.SetActive(true);	TweenAlpha.Begin(m_Cost.gameObject, 0.1f, 1.0f);

		
			// This runs after SelectList is refilled, because both the count and the cost are
			// computed from that list.
			UpdateUI_UpgradeCost();


			m_btnReturn.SetActive(true);
			m_btnToParty.SetActive(false);

			break;
		case eState.Select_PartyMember:
			m_Menu_Default.gameObject.SetActive(false);
			m_Ok.gameObject.SetActive(false);
			m_Cost.gameObject.SetActive(false);

			m_btnReturn.SetActive(false);
			m_btnToParty.SetActive(true);
			break;
		case eState.Sell:
			m_Menu_Default.gameObject.SetActive(false);
			UpdateUI_Sell();
			m_Ok.gameObject.SetActive(false);
			m_Cost.gameObject.SetActive(true);	TweenAlpha.Begin(m_Cost.gameObject, 0.1f, 1.0f);

			m_btnReturn.SetActive(true);
			m_btnToParty.SetActive(false);
			break;
		case eState.Select_Equip_Unit:
			m_Menu_Default.gameObject.SetActive(false);
			m_Ok.gameObject.SetActive(false);
			m_Cost.gameObject.SetActive(false);

			m_btnReturn.SetActive(true);
			m_btnToParty.SetActive(false);
			break;
		case eState.Select_Evolution_Unit:
		case eState.Select_Evolution_Material_Unit:
			m_Menu_Default.gameObject.SetActive(false);
			m_Ok.gameObject.SetActive(false);
			m_Cost.gameObject.SetActive(false);

			m_btnReturn.SetActive(true);
			m_btnToParty.SetActive(false);
			break;
		}

		Utility.SetTextWithFont(m_SlotCnt, User.GetUnitCnt().ToString() + " / " + User.data.byUnitSlotCnt.ToString(), true, true);
		UpdateUI_Slot(InvenSort.m_Sort_Unit);
	}

	public static void Update_Sort(eSortUnit sort)
	{
		if(m_This == null)
			return;

		m_This.UpdateUI_Slot(sort);
	}

	public void UpdateUI_Slot(eSortUnit sort)
	{
		// The sort is stored in InvenSort before sorting, so later UpdateUI refreshes reuse it.
		InvenSort.m_Sort_Unit = sort;

		Utility.SetTextWithFont(m_SortText, InvenSort.GetString(sort), true, true);
		if(InvenSort.m_Sort_Unit_HighLow == eHighLow.High)
			m_SortHighLowImg.spriteName = "Btn_LineUp_Up";
		else
			m_SortHighLowImg.spriteName = "Btn_LineUp_Down";
		
		InvenSort.Sort(eInven.eUnit);

		int nUnitCnt = User.GetUnitCnt();
		// The list scrolls back to its first line. In Select_PartyMember it gets two extra rows
		// ahead of the units, so 10 units give 12 rows.
		m_CpUIList.m_nStartLineIdx = 0;
		m_CpUIList.m_nItemCnt = nUnitCnt;
		switch(UIState)
		{
		case eState.Select_PartyMember:
			m_CpUIList.m_nItemCnt = nUnitCnt + 2;
			break;
		default:
			m_CpUIList.m_nItemCnt = nUnitCnt;
			break;
		}

		
		m_CpUIList.Reposition();
		m_CpUIList.UpdateListAll();
	}
	

	/// <summary>
	/// Lights the selection marker when the unit's serial is in the list for the current state.
	/// Select_Up_Unit checks UnitUpgrade.m_MaterialUnitList and every other state checks
	/// InvenUnit.SelectList. The found index only serves as a flag against -1.
	/// </summary>
	public void UpdateUI_Slot_Select(int nUIIdx, int nUnitIdx)
	{
		if(nUIIdx >= m_aSlot.Length)
			return;
		if(m_aSlot[nUIIdx].m_root == null)
			return;

		if(UIState == eState.Default || UIState == CpUI_InvenUnit.eState.Select_PartyMember)
		{
			m_aSlot[nUIIdx].m_select.enabled = false;
			return;
		}

		CUnitInfo cUnitInfo_Temp = User.GetUnitAt(nUnitIdx);
		if(cUnitInfo_Temp == null || !cUnitInfo_Temp.IsValid())
			return;
		

		int nSelectCnt = -1;
		switch(UIState)
		{
		case eState.Select_Up_Material:
			for(int i = 0; i < InvenUnit.SelectList.Count; i++)
			{			
				if(InvenUnit.SelectList[i] == cUnitInfo_Temp.data.Serial)
				{
					nSelectCnt = i;
					break;
				}
			}
			break;
		case eState.Select_Up_Unit:
			for(int i = 0; i < UnitUpgrade.m_MaterialUnitList.Count; i++)
			{			
				if(cUnitInfo_Temp.data.Serial == UnitUpgrade.m_MaterialUnitList[i])
				{
					nSelectCnt = i;
					break;
				}
			}
			break;
		default:
			for(int i = 0; i < InvenUnit.SelectList.Count; i++)
			{			
				if(InvenUnit.SelectList[i] == cUnitInfo_Temp.data.Serial)
				{
					nSelectCnt = i;
					break;
				}
			}
			break;

		}

		if(nSelectCnt != -1)
		{
			m_aSlot[nUIIdx].m_select.enabled = true;
		}
		else
		{
			m_aSlot[nUIIdx].m_select.enabled = false;
		}
	}

	/// <summary>
	/// Sets the party badge. It is hidden in Default. In the upgrade states, the upgrade base unit
	/// gets the in-use sprite and party members get the party sprite. Sell tests
	/// Party.IsPartyMember, and the other states test Party.IsCurPartyMember. The leader marker is
	/// hidden only on paths that reach the end, so Default and the base-unit case return without
	/// touching it.
	/// </summary>
	public void UpdateUI_Slot_Party(int nUIIdx, int nUnitIdx)
	{
		if(nUIIdx >= m_aSlot.Length)
			return;
		if(m_aSlot[nUIIdx].m_root == null)
			return;

		CUnitInfo cUnitInfo_Temp = User.GetUnitAt(nUnitIdx);
		if(cUnitInfo_Temp == null || !cUnitInfo_Temp.IsValid())
			return;
		
		switch (UIState)
		{
		case eState.Default:
			m_aSlot[nUIIdx].m_party.enabled = false;
			return;
		case eState.Select_Up_Unit:
		case eState.Select_Up_Material:
			if(cUnitInfo_Temp.data.Serial == UnitUpgrade.m_lBaseUnit)
			{
				m_aSlot[nUIIdx].m_party.enabled = true;
				m_aSlot[nUIIdx].m_party.spriteName = "Img_Unit_Using";
				return;
			}
			else if (Party.IsPartyMember(cUnitInfo_Temp))
			{
				m_aSlot[nUIIdx].m_party.enabled = true;
				m_aSlot[nUIIdx].m_party.spriteName = "Img_Unit_Party";
			}
			else 
			{
				m_aSlot[nUIIdx].m_party.enabled = false;
			}
			break;
		case eState.Sell:
			if (Party.IsPartyMember(cUnitInfo_Temp))
			{
				m_aSlot[nUIIdx].m_party.enabled = true;
				m_aSlot[nUIIdx].m_party.spriteName = "Img_Unit_Party";
			}
			else 
			{
				m_aSlot[nUIIdx].m_party.enabled = false;
			}
			break;
		default:
			if (Party.IsCurPartyMember(cUnitInfo_Temp))
			{
				m_aSlot[nUIIdx].m_party.enabled = true;
				m_aSlot[nUIIdx].m_party.spriteName = "Img_Unit_Party";
			}
			else 
			{
				m_aSlot[nUIIdx].m_party.enabled = false;
			}
			break;
		}

		m_aSlot[nUIIdx].m_leader.gameObject.SetActive(false);
	}
	
	public void UpdateUI_Slot_Mask(int nUIIdx, int nUnitIdx)
	{	
		if(nUIIdx >= m_aSlot.Length)
			return;
		if(m_aSlot[nUIIdx].m_root == null)
			return;

		CUnitInfo cUnitInfo_Temp = User.GetUnitAt(nUnitIdx);
		if(cUnitInfo_Temp == null || !cUnitInfo_Temp.IsValid())
			return;

		switch (UIState)
		{
		// Units already listed as upgrade materials are masked, and an empty material list leaves
		// the slot unmasked.
		case eState.Default: case eState.Select_Up_Unit: case eState.Select_PartyMember: case eState.Select_Equip_Unit:
		{
			bool bselectSerial = false;
			for(int i = 0; i < UnitUpgrade.m_MaterialUnitList.Count; i++)
			{
				if(cUnitInfo_Temp.data.Serial == UnitUpgrade.m_MaterialUnitList[i])
				{
					bselectSerial = true;
					break;
				}
				else
				{
					bselectSerial = false;
				}
			}
			if(bselectSerial)
				m_aSlot[nUIIdx].m_mask.gameObject.SetActive(true);
			else
				m_aSlot[nUIIdx].m_mask.gameObject.SetActive(false);
		}
			break;			
		case eState.Select_Up_Material:
		case eState.Sell:
			// Party members and the upgrade base unit are masked.
			if(Party.IsPartyMember(cUnitInfo_Temp) || cUnitInfo_Temp.data.Serial == UnitUpgrade.m_lBaseUnit)
			{
				m_aSlot[nUIIdx].m_mask.gameObject.SetActive(true);
			}
			else
			{
				m_aSlot[nUIIdx].m_mask.gameObject.SetActive(false);
			}
			break;
		case eState.Select_Evolution_Unit:			
		{
			// A unit stays unmasked only if CUnitInfo.CheckLvMax passes and its EvolutionCode has
			// at least 9 characters.
			if(!CUnitInfo.CheckLvMax(cUnitInfo_Temp) || cUnitInfo_Temp.tbl.EvolutionCode.Length < 9)//"0 0 0 0"
			{
				m_aSlot[nUIIdx].m_mask.gameObject.SetActive(true);
			}
			else
			{
				m_aSlot[nUIIdx].m_mask.gameObject.SetActive(false);
			}
		}
			break;
		case eState.Select_Evolution_Material_Unit:	
		{
			CUnitInfo cBaseUnitInfo = User.GetUnit(UnitEvolution.m_lBaseUnit);
			// Only the unit chosen as the evolution base is masked.
			if(cUnitInfo_Temp == cBaseUnitInfo)
			{
				m_aSlot[nUIIdx].m_mask.gameObject.SetActive(true);
			}
			else
			{
				m_aSlot[nUIIdx].m_mask.gameObject.SetActive(false);
			}
		}
			break;			
		default:
			if(Party.IsCurPartyMember(cUnitInfo_Temp))
			{
				m_aSlot[nUIIdx].m_mask.gameObject.SetActive(true);
			}
			else
			{
				m_aSlot[nUIIdx].m_mask.gameObject.SetActive(false);
			}
			break;
		}
	}

	public void UpdateUI_UpgradeCost()
	{
		int nCost = 0;
		for(int i = 0; i < InvenUnit.SelectList.Count; i++)
		{
			CUnitInfo cUnitInfo_Temp = User.GetUnit(InvenUnit.SelectList[i]);
			if(cUnitInfo_Temp == null || !cUnitInfo_Temp.IsValid())
				continue;
			
			// Each unit costs its table cost plus 10% of that cost per level. With nUpgradeCost
			// 100 at level 5, 100 + 100 × 5 × 0.1 gives 150, truncated to int per unit before
			// summing. Serials that don't resolve add nothing.
			float fCost = cUnitInfo_Temp.tbl.nUpgradeCost;			
			nCost += (int)(fCost + (fCost * cUnitInfo_Temp.data.byLevel * 0.1f));
		}
		
		// The selected count is shown against a fixed 5.
		Utility.SetTextWithFont(m_GoldText, InvenUnit.SelectList.Count.ToString() + " / 5", true, true);
		Utility.SetTextWithFont(m_CostText, nCost.ToString(), true, true);
	}
	
	public void UpdateUI_Sell()
	{
		Utility.SetTextWithFont(m_Menu_Sell_Count, InvenUnit.SelectList.Count.ToString() + " / " + 10.ToString(), true, true);
		if(InvenUnit.SelectList.Count == 0)
		{
			m_Menu_Sell_Btn_Img.spriteName = "Btn_Unit_no_sell";
		}
		else
		{
			m_Menu_Sell_Btn_Img.spriteName = "Btn_Unit_sell";
		}
			
		
		
		// The sum is rebuilt from zero into InvenUnit.m_nSellCost. Each unit sells for 30% of its
		// upgrade cost, so 150 × 0.3 gives 45, truncated per unit.
		InvenUnit.m_nSellCost = 0;
		for(int i = 0; i < InvenUnit.SelectList.Count; i++)
		{
			CUnitInfo cUnitInfo_Temp = User.GetUnit(InvenUnit.SelectList[i]);
			if(cUnitInfo_Temp == null || !cUnitInfo_Temp.IsValid())
				continue;
			
			float fCost = cUnitInfo_Temp.tbl.nUpgradeCost;			
			InvenUnit.m_nSellCost += (int)((fCost + (fCost * cUnitInfo_Temp.data.byLevel * 0.1f)) * 0.3f);
		}
		
		
		Utility.SetTextWithFont(m_GoldText, User.data.nMoney.ToString(), true, true);
		Utility.SetTextWithFont(m_CostText, InvenUnit.m_nSellCost.ToString(), true, true);
	}
	
	//UI 정보 업데이트
	public void UpdateUI_Slot(int nListIdx, int nDataIdx)
	{
		// An out-of-range row index logs the data index and leaves all slots untouched.
		if(nListIdx < 0 || nListIdx >= m_aSlot.Length)
		{
			CpDebug.Log(nDataIdx);
			return;
		}
		
		if(UIState == eState.Select_PartyMember)
		{
			// In party selection, data indices 0 and 1 are two fixed rows drawn without unit info.
			// Later indices shift down by two, so data 5 shows unit 3.
			if(nDataIdx >= 0 && nDataIdx < 2)
			{
				m_aSlot[nListIdx].m_root.SetActive(true); m_aSlot[nListIdx].m_info.SetActive(false);

				if(nDataIdx == 0)
				{
					m_aSlot[nListIdx].m_grade_bg.spriteName = "Img_grade_party_except";
					m_aSlot[nListIdx].m_mask.gameObject.SetActive(false);
				}
				else
				{
					m_aSlot[nListIdx].m_grade_bg.spriteName = "Img_grade_friend";
					m_aSlot[nListIdx].m_mask.gameObject.SetActive(false);
				}
				return;
			}
			else
			{
				nDataIdx -= 2;
			}

		}

		CUnitInfo cUnitInfo_Temp = User.GetUnitAt(nDataIdx);
		if(cUnitInfo_Temp == null || !cUnitInfo_Temp.IsValid())
		{
			// A data index with no valid unit hides the whole slot.
			m_aSlot[nListIdx].gameObject.SetActive(false);
			return;
		}

		m_aSlot[nListIdx].gameObject.SetActive(true);
		m_aSlot[nListIdx].m_info.SetActive(true);
		m_aSlot[nListIdx].UpdateUI(cUnitInfo_Temp, true);

		// The three marker updates run after the slot is filled and receive the shifted unit
		// index, not the row's data index.
		UpdateUI_Slot_Select(nListIdx, nDataIdx);
		UpdateUI_Slot_Party(nListIdx, nDataIdx);
		UpdateUI_Slot_Mask(nListIdx, nDataIdx);
	}
}
