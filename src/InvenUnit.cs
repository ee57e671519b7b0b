/*
 * Handles clicks in the unit inventory screen, and what a click does depends on
 * CpUI_InvenUnit.UIState. A click can choose an upgrade base or upgrade materials, edit a party
 * slot, choose an evolution base, or pick units to sell. Picks for materials and selling are kept
 * as unit serials in the shared static SelectList, which the sell request reads and the sell
 * response clears. ProcClickUnitSlot maps a screen slot to a data index, validates the unit,
 * records it as last selected and then dispatches by state. Selling takes two steps: SendSellUnit
 * first opens a confirmation box, and it only builds the network request when a message box is
 * already showing.
 */
using UnityEngine;
using System.Collections.Generic;
public class InvenUnit
{
    /// <summary>
    /// Screen instance returned by the last Show call. Null means the screen is not open, and
    /// IsShow and the click handler check for that.
    /// </summary>
    public static CpUI_InvenUnit m_CpUI_InvenUnit = null;
    /// <summary>
    /// Serial of the unit most recently clicked. It is written before the per-state handling for
    /// any click that passes validation, so it changes even when the handler later rejects the
    /// click.
    /// </summary>
    public static long m_LastSelectUnit = 0;
	/// <summary>
	/// Gold total shown in the sell confirmation text; this class only reads it.
	/// </summary>
	public static int 	m_nSellCost = 0;
	/// <summary>
	/// Serials of units picked in the current mode. It is capped at 8 in material selection and 10
	/// in sell mode, and it is emptied when a sell response arrives.
	/// </summary>
	public static List<long> SelectList = new List<long>();
    public static void Show( bool bShow, int nState = (int)CpUI_InvenUnit.eState.Default, bool bDestroyImmediately = false )
    {
        // Keeps the returned instance so later clicks reach the same screen. nState is passed as
        // an int and cast back to the screen's state enum.
        m_CpUI_InvenUnit = CpUI_InvenUnit.Show(bShow, (CpUI_InvenUnit.eState)nState, bDestroyImmediately);
    }

    public static bool IsShow()
    {
        if (m_CpUI_InvenUnit == null)
            return false;

        return true;
    }

    public static void ProcClickUnitSlot(int nSlotIdx)
    {
        if (m_CpUI_InvenUnit == null)
            return;

        // Slot index and data index can differ, and everything below works on the data index.
        // Indices outside 0 to 149 are ignored.
        int nIdx = m_CpUI_InvenUnit.m_CpUIList.GetDataIdx(nSlotIdx);
        if (nIdx < 0 || nIdx >= 150)
            return;

        // In party selection, data indices 0 and 1 are special entries and unit entries start at
        // 2, so the unit index is nIdx minus 2. For example, nIdx 5 refers to unit 3. Other states
        // use nIdx directly as the unit index.
        if (CpUI_InvenUnit.UIState == CpUI_InvenUnit.eState.Select_PartyMember)
        {
            int nPartyIdx = nIdx - 2;
            if (nIdx >= 2)
            {
                if (nPartyIdx < 0 || nPartyIdx >= User.data.byUnitSlotCnt)
                {
                    CpDebug.Log("오류");
                    return;
                }

                CUnitInfo unitInfo = User.GetUnitAt(nPartyIdx);
                if (unitInfo == null || unitInfo.IsValid() == false)
                {
                    CpDebug.Log("오류");
                    return;
                }

                m_LastSelectUnit = unitInfo.data.Serial;
            }
        }
        else
        {
            // Both branches reject indices at or beyond the user's unit slot count before fetching
            // the unit.
            if (nIdx < 0 || nIdx >= User.data.byUnitSlotCnt)
            {
                CpDebug.Log("오류");
                return;
            }

            CUnitInfo unitInfo = User.GetUnitAt(nIdx);
            if (unitInfo == null || unitInfo.IsValid() == false)
            {
                CpDebug.Log("오류");
                return;
            }

            m_LastSelectUnit = unitInfo.data.Serial;
        }

        switch (CpUI_InvenUnit.UIState)
        {
            case CpUI_InvenUnit.eState.Default:
                return;
            case CpUI_InvenUnit.eState.Select_Up_Unit:
                {
                    CUnitInfo unitInfo = User.GetUnitAt(nIdx);
                    if (unitInfo == null || unitInfo.IsValid() == false)
                        return;

                    // Only the first 8 picks are scanned, and if the clicked unit is among them
                    // the click is ignored.
                    for (int i = 0; i < 8; i++)
                    {
                        if (SelectList.Count <= i)
                            break;

                        if (SelectList[i] == unitInfo.data.Serial)
                            return;
                    }

                    // Level cap by grade: a unit at or above its cap cannot be the upgrade base.
                    // Legend units gain 2 cap levels per upgrade step, so byUpgrade 3 gives 70 + 6
                    // = 76. A grade not listed leaves the cap at 0, which every level reaches.
                    int nLimitLv = 0;
                    switch (unitInfo.tbl.grade)
                    {
                        case eGrade.Normal: nLimitLv = 20; break;
                        case eGrade.Magic: nLimitLv = 30; break;
                        case eGrade.Rare: nLimitLv = 40; break;
                        case eGrade.Master: nLimitLv = 50; break;
                        case eGrade.Unique: nLimitLv = 60; break;
                        case eGrade.Legend: nLimitLv = 70 + (unitInfo.data.byUpgrade * 2); break;
                    }

                    if (unitInfo.data.byLevel >= nLimitLv)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUPGRADEUNIT"), KW.Get("STR_OK"),
                                    eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    }
                    else
                    {
                        // A unit already chosen as upgrade material cannot become the base.
                        // Otherwise its serial is stored and the upgrade screen opens in material
                        // selection.
                        bool bChk = false;
                        for (int i = 0; i < UnitUpgrade.m_MaterialUnitList.Count; i++)
                        {
                            if (unitInfo.data.Serial == UnitUpgrade.m_MaterialUnitList[i])
                            {
                                bChk = true;
                                break;
                            }
                        }
                        if (bChk == false)
                        {
                            UnitUpgrade.m_lBaseUnit = unitInfo.data.Serial;
                            UIMgr.Show(eUI.UnitUpgrade, (int)CpUI_UnitUpgrade.eState.MaterialUnit, true);
                        }
                    }
                }
                break;
            case CpUI_InvenUnit.eState.Select_Up_Material:
                {
                    CUnitInfo unitInfo = User.GetUnitAt(nIdx);
                    if (unitInfo == null || unitInfo.IsValid() == false)
                        return;

                    // The base unit, party or defense members and the leader cannot be picked as
                    // material.
                    if (UnitUpgrade.m_lBaseUnit == unitInfo.data.Serial)
                        return;
                    // 선택한 유닛이 파티 유닛이거나 수호 유닛이면 선택할 수 없음
                    if (Party.IsPartyMember(unitInfo) ||
                        Party.IsDefenseMember(unitInfo) ||
                        unitInfo.data.Serial == User.data.m_nLeaderUnitSerial)
                        return;

                    // The click toggles: a picked unit is removed, and an unpicked one is added
                    // while fewer than 8 are picked.
                    bool bChk = false;
                    for (int i = 0; i < 8; i++)
                    {
                        if (SelectList.Count <= i)
                            break;

                        if (SelectList[i] == unitInfo.data.Serial)
                        {
                            bChk = true;
                            break;
                        }
                    }

                    if (bChk == false)
                    {
                        if (SelectList.Count >= 8)
                            return;

                        // A favourite unit raises a warning first when no message box is showing.
                        // The handler then calls itself with the same slot, and that pass skips
                        // the warning only if MsgBox.bShow is true by then, in which case the unit
                        // is added.
                        if (unitInfo.data.bChoice != 0 && !MsgBox.bShow)
                        {
                            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_WARNINGUNITFAVOURITE"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                            ProcClickUnitSlot(nSlotIdx);
                            return;
                        }

                        SelectList.Add(unitInfo.data.Serial);
                        if (m_CpUI_InvenUnit != null)
                        {
                            m_CpUI_InvenUnit.UpdateUI_Slot(nSlotIdx, nIdx);
                        }
                    }
                    else
                    {
                        SelectList.Remove(unitInfo.data.Serial);
                        if (m_CpUI_InvenUnit != null)
                        {
                            m_CpUI_InvenUnit.UpdateUI_Slot(nSlotIdx, nIdx);
                        }
                    }

                    // Cost is refreshed after both adding and removing.
                    if (m_CpUI_InvenUnit != null)
                    {
                        m_CpUI_InvenUnit.UpdateUI_UpgradeCost();
                    }
                }
                break;
            case CpUI_InvenUnit.eState.Select_PartyMember:
                // Entry 0 clears the party slot being edited, entry 1 clears it and puts a friend
                // in it, and any higher entry places unit nIdx minus 2 there. The party screen
                // then reopens in edit mode, unless that unit was invalid.
                if (nIdx < 2)
                {
                    if (nIdx == 0)
                    {
                        Party.RemoveMember(Party.m_TempParty.m_byCurPartyIdx, Party.m_nCurSelMemSlotIdx);
                    }
                    else
                    {
                        Party.RemoveMember(Party.m_TempParty.m_byCurPartyIdx, Party.m_nCurSelMemSlotIdx);
                        Party.SetFriendSlot(Party.m_TempParty.m_byCurPartyIdx, Party.m_nCurSelMemSlotIdx);
                    }
                }
                else
                {
                    int i = nIdx - 2;
                    CUnitInfo unitInfo = User.GetUnitAt(i);
                    if (unitInfo == null || unitInfo.IsValid() == false)
                        return;

                    Party.AddMember(unitInfo, Party.m_nCurSelMemSlotIdx);
                }

                UIMgr.Show(eUI.Party, (int)CpUI_PartyEx.eState.EditParty, true);
                break;
            case CpUI_InvenUnit.eState.Sell:
				ProcClickUnitSlot_Sell(nIdx);
				break;
            // Nothing happens in this state beyond recording m_LastSelectUnit.
            case CpUI_InvenUnit.eState.Select_Equip_Unit:
                break;
            case CpUI_InvenUnit.eState.Select_Evolution_Unit:
                ProcClickUnitSlot_Select_Evolution_Unit(nIdx);
                break;
            case CpUI_InvenUnit.eState.Select_Evolution_Material_Unit:
                ProcClickUnitSlot_Select_Evolution_Material_Unit(nIdx);
                break;
        }
    }

	public static void ProcClickUnitSlot_Sell(int nIdx)
	{
		if (nIdx < 0 || nIdx >= User.data.byUnitSlotCnt)
			return;
		CUnitInfo unitInfo = User.GetUnitAt(nIdx);
		if (unitInfo == null || unitInfo.IsValid() == false)
			return;

		// The cap is checked before the toggle and only stops adding a unit that is not already
		// picked.
		if(SelectList.Count >= 10 && !SelectList.Contains(unitInfo.data.Serial))
			return;

		// 선택한 유닛이 파티 유닛이거나 수호 유닛이면 선택할 수 없음
		if (Party.IsPartyMember(unitInfo) || 
			Party.IsDefenseMember(unitInfo) || 
			unitInfo.data.Serial == User.data.m_nLeaderUnitSerial)
			return;

		bool bChk = false;
		for (int i = 0; i < 10; ++i)
		{
			if(SelectList.Count <= i)
				break;

			if (SelectList[i] == unitInfo.data.Serial)
			{
				bChk = true;
				break;
			}
		}

		if (bChk == false)
		{
			SelectList.Add(unitInfo.data.Serial);
		}
		else
		{
			SelectList.Remove(unitInfo.data.Serial);
		}

		if (m_CpUI_InvenUnit != null)
		{
			m_CpUI_InvenUnit.UpdateUI_Sell();
		}
	}

    public static void ProcClickUnitSlot_Select_Evolution_Unit(int nIdx)
    {
        if (nIdx < 0 || nIdx >= User.data.byUnitSlotCnt)
            return;
        CUnitInfo unitInfo = User.GetUnitAt(nIdx);
        if (unitInfo == null || unitInfo.IsValid() == false)
            return;

        // Only units passing CUnitInfo.CheckLvMax can start evolution, and their table's
        // EvolutionCode must be at least 9 characters long. The chosen serial becomes the
        // evolution base.
        if (CUnitInfo.CheckLvMax(unitInfo) == false)
        {
            return;
        }

        if (unitInfo.tbl.EvolutionCode.Length < 9)
        {
            return;
        }

        UnitEvolution.m_lBaseUnit = unitInfo.data.Serial;
        UIMgr.Show(eUI.UnitEvolution, (int)CpUI_UnitEvolution.eState.Evolution_Default, true);
    }

    public static void ProcClickUnitSlot_Select_Evolution_Material_Unit(int nIdx)
    {
        // Only checks the index, the unit and that it is not the evolution base; it changes no
        // state.
        CpDebug.Log(nIdx);
        if (nIdx < 0 || nIdx >= User.data.byUnitSlotCnt)
            return;
        CUnitInfo unitInfo = User.GetUnitAt(nIdx);
        if (unitInfo == null || unitInfo.IsValid() == false)
            return;
        if (UnitEvolution.m_lBaseUnit == unitInfo.data.Serial)
            return;
        
    }

    public static void SendSellUnit()
    {
        
        // Nothing is sent when there are no picks or outside sell mode.
        if (SelectList.Count <= 0)
        {
            CpDebug.Log("선택된 아이템이 없음");
            return;
        }
		
		if(CpUI_InvenUnit.UIState != CpUI_InvenUnit.eState.Sell)
		{
			CpDebug.Log("판매 모드가 아님");
			return;
		}

		bool bMagic = false;
		bool bFav = false;
		bool bEquip = false;
		// With no message box open, builds the warning text and asks for confirmation, whose
		// accept button issues eCmd.SellUnit. The request below is only built when MsgBox.bShow is
		// true.
		if(!MsgBox.bShow)
		{
			CUnitInfo unitInfo = null;
			int nMaxGrade = 0;
			// Scans every pick for the highest grade, any unit of grade Magic or above, any
			// favourite, and any unit with something in its first two equip slots. Each flag found
			// adds one warning line.
			for (int i = 0; i < SelectList.Count; ++i)
			{
				unitInfo = null;
				unitInfo = User.GetUnit(SelectList[i]);
				if (unitInfo == null || unitInfo.IsValid() == false)
					continue;
				if ((int)unitInfo.tbl.grade > nMaxGrade)
					nMaxGrade = (int)unitInfo.tbl.grade;
				
				if (unitInfo != null && unitInfo.IsValid() && (unitInfo.tbl.grade >= eGrade.Magic) && !bMagic)
				{
					bMagic = true;
				}
				if (unitInfo != null && unitInfo.IsValid() && (unitInfo.data.bChoice != 0) && !bFav)
				{
					bFav = true;
				}
				if(unitInfo != null && unitInfo.IsValid())
				{
					if(unitInfo.data.Equip[0] != 0 || unitInfo.data.Equip[1] != 0)
					{
						if(!bEquip)
						{
							bEquip = true;
						}
					}
				}
			}

			string strMessage = string.Empty;
			if(bMagic)
			{
				string strElapse = string.Empty;
				// The repeated marker count uses the highest grade found among the valid units.
				// Example: grade index 2 gives 3 copies.
				for (int j = 0; j <= nMaxGrade; ++j)
				{
					strElapse += KW.Get("STR_MESSAGE_14");
				}
				strMessage += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), strElapse) + "\n";
			}
			if(bFav)
			{
				strMessage += KW.Get("STR_MSG_WARNINGUNITFAVOURITE") +"\n";
			}
			if(bEquip)
			{
				strMessage += KW.Get("STR_MSG_WARNINGUNITEQUIP") + "\n";
			}

			strMessage += KW.Get("STR_MSG_SELL") +"\n\n";
			// The price line shows m_nSellCost as it stands, not a total computed here from the
			// picks.
			strMessage += KW.Get("STR_MSG_SELLPRICE") + " " + m_nSellCost.ToString() + " " + KW.Get("STR_GOLD_ENG");


			MsgBox.Open(eMsgBoxType.TwoButton, strMessage, KW.Get("STR_MSG_WARNING"), 
				eCmd.SellUnit, eCmd.CloseMsgBox);
			return;
		}

		NETWORK.Protocol.SELL_UNIT_REQ_C_TO_S send = new NETWORK.Protocol.SELL_UNIT_REQ_C_TO_S(true);
        // Count and serials are copied in list order.
        send.wCount = (ushort)SelectList.Count;
        for (int i = 0; i < send.wCount; ++i)
        {
            send.aSerial[i] = SelectList[i];
        }
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (ushort)NETWORK.Protocol.CODE_USER.SELL_UNIT_REQ, send);
    }


    public static void RecvSellUnit(ref NETWORK.Protocol.SELL_UNIT_RES_S_TO_C recv)
    {
        // A response listing more than 10 serials is logged and ignored entirely, which leaves
        // money and selection unchanged; 10 is also the sell-mode pick cap.
        if (recv.wCount > 10)
        {
            CpDebug.Log(recv.wCount);
            return;
        }
        // Money comes straight from the server. The picks are cleared and each sold serial is
        // removed from the user's units before the screens refresh.
        User.data.nMoney = recv.nMoney;

        SelectList.Clear();

        for (int i = 0; i < recv.wCount; ++i )
        {
            User.RemoveUnit(recv.aSerial[i]);
        }
		
        if (m_CpUI_InvenUnit != null)
        {
            m_CpUI_InvenUnit.UpdateUI();
        }

        CpUI_TrayUserInfo.UpdateUI_UserInfo();
    }
}
