/*
 * Runs the unit and pet transcendence screen with static state shared with its UI classes. The
 * inventory popup stores a base and a material serial. SendUnitTranscendenceReq checks and prices
 * them, asks through an equipment warning and a confirmation tracked by bEquipCheck and bCheck,
 * and then sends. OpenInvenUnitPopUp guards the material picker with level, grade and upgrade
 * rules, and CanTranscendence applies the non-pet form of that test to one unit.
 * RecvUnitTranscendenceRes applies the server's result, removes the material and switches the
 * screen to Result while keeping the base selected.
 */
using NETWORK;
using NETWORK.Protocol;

public class UnitTranscendence
{
	/// <summary>
	/// Screen handle; UpdateUI and the slot handler do nothing while it is null.
	/// </summary>
	public static CpUI_UnitTranscendence m_CpUI_UnitTranscendence = null;
	public static CpUI_InvenUnitPopUp m_CpUI_InvenUnitPopUp = null;

	public static long m_PrevSerial = 0;
	public static long m_lBaseUnit = 0;
	public static long m_MaterialUnit = 0;

	public static CUnitInfo m_ResultUnit = new CUnitInfo();
	public static bool bCheck = false;
    public static bool bEquipCheck = false;
    /// <summary>
    /// Chooses pet or unit lookups and the byType sent, which is 1 for Pet and 0 otherwise.
    /// </summary>
    public static eUnitDataType m_eUnit = eUnitDataType.Unit;

	#region CpUI_UnitTranscendence
	public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		if (false == bShow)
		{
			CpUI_InvenUnitPopUp.Show(false, CpUI_InvenUnitPopUp.eUIState.Default);	// 꺼준다
			// Hiding clears only the material, so m_lBaseUnit survives to the next opening.
			m_MaterialUnit = 0;
			m_ResultUnit.Init();
		}

		m_CpUI_UnitTranscendence = CpUI_UnitTranscendence.Show(bShow, (CpUI_UnitTranscendence.eState)nState, bDestroyImmediately);
	}

	public static void UpdateUI()
	{
		if (null != m_CpUI_UnitTranscendence)
		{
			m_CpUI_UnitTranscendence.UpdateUI();
		}
	}

	/// <summary>
	/// Re-entered after each confirmation box, repeating every check; only the two flags decide
	/// whether it reaches the send.
	/// </summary>
	public static void SendUnitTranscendenceReq()
	{
		CUnitInfo baseUnit = null;
		CUnitInfo materialUnit = null;
        byte byType = 0;

        if(m_eUnit == eUnitDataType.Pet)
        {
            baseUnit = User.GetPet(m_lBaseUnit);
            materialUnit = User.GetPet(m_MaterialUnit);
            byType = 1;
        }
        else
        {
            baseUnit = User.GetUnit(m_lBaseUnit);
            materialUnit = User.GetUnit(m_MaterialUnit);
            byType = 0;
        }
		
		if (null == baseUnit || false == baseUnit.IsValid())
		{
            if (m_eUnit == eUnitDataType.Pet)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_PET36"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
            }
			return;
		}

		if (null == materialUnit || false == materialUnit.IsValid())
		{
            if (m_eUnit == eUnitDataType.Pet)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_PET14"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
            }
			return;
		}

		// 존재 유효검사 끝

        int nCost = 50000 * (baseUnit.data.byUpgrade + 1);
		// The cost rises with the base's current upgrade count as 50000 × (byUpgrade + 1), so
		// byUpgrade 2 costs 150000, for both units and pets.
		if (nCost > User.data.nMoney)
		{
            if (m_eUnit == eUnitDataType.Pet)
            {
                MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_PET37")), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
            }
            else
            {
                MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_TRANSCENDENCE_08"), nCost), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
            }
		
			return;
		}

        // A unit base must be Legend and exactly at level 70 + 2 × byUpgrade, such as level 74 at
        // byUpgrade 2; any other level, even a higher one, is refused.
        if (m_eUnit != eUnitDataType.Pet)
        {
            // 초월 가능 검사
            if (baseUnit.data.byLevel != (70 + (baseUnit.data.byUpgrade * 2)) || baseUnit.tbl.grade != eGrade.Legend)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("베이스 유닛 초월 레벨 및 등급 부족"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);

                return;
            }

            // The material must be Legend unless its Code is "EventCh04", and that code also lifts
            // the same-strBaseCode rule below, where any other mismatch returns without a message.
            if (materialUnit.tbl.Code != "EventCh04" && materialUnit.tbl.grade != eGrade.Legend)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("재료 유닛의 등급이 6성이 아니라서 안됨"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
                return;

            }

            if (baseUnit.tbl.strBaseCode != materialUnit.tbl.strBaseCode)
            {
                if(materialUnit.tbl.Code != "EventCh04")
                    return;
            }
        }
        else
        {
             // Pets need a matching strBaseCode, the reverse of succession, and a mismatch returns
             // silently.
             if (baseUnit.tbl.strBaseCode != materialUnit.tbl.strBaseCode)
            {
                return;
            }
        }

        if (false == bEquipCheck)
        {
            // Equipment on either unit opens the warning; UT_CheckEquip leads to CheckEquip, which
            // sets bEquipCheck and reruns this method. The material's equip is indexed by the
            // base's length.
            for (int i = 0; i < baseUnit.equip.Length; ++i)
            {
                if (baseUnit.equip[i].m_Tbl != null || materialUnit.equip[i].m_Tbl != null)
                {
                    MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("STR_TRANSCENDENCE_10"), KW.Get("STR_MSG_WARNING"), eCmd.UT_CheckEquip, eCmd.UT_CancelTranscendence, "default", "default", "default", -1, -1, "default", eGrade.CNT);
                    return;
                }
            }
        }

        // Without bCheck the confirmation box is shown and the method returns, so the send below
        // needs bCheck already true.
        if (false == bCheck)
        {

            string _str = string.Empty;

            if (m_eUnit == eUnitDataType.Pet)
            {
                _str = "STR_PET40";
            }
            else
            {
                _str = "STR_TRANSCENDENCE_11";
            }

            MsgBox.Open(eMsgBoxType.TwoButton, KW.Get(_str), KW.Get("STR_MSG_WARNING"), eCmd.UT_CheckTranscendence, eCmd.UT_CancelTranscendence, "default", "default", "default", -1, -1, "default", eGrade.CNT);
            return;
        }


		NETWORK.Protocol.TRANSCENDENCE_UNIT_REQ_C_TO_S send = new NETWORK.Protocol.TRANSCENDENCE_UNIT_REQ_C_TO_S(true);
		send.TransUnit = baseUnit.data.Serial;
		send.MaterialUnit = materialUnit.data.Serial;
        // Tells the server whether both serials are units (0) or pets (1); the response carries
        // the value back.
        send.byType = byType;
        NETWORK.Net.Send(LINE.GAME, MSGT.USER, 64, send);
	}

	public static void RecvUnitTranscendenceRes(ref NETWORK.Protocol.TRANSCENDENCE_UNIT_RES_S_TO_C recv)
	{
		// Money is overwritten with the server's total.
		User.data.nMoney = recv.nMoney;
		CpUI_TrayUserInfo.UpdateUI_UserInfo();


        // The base is updated from the server record when found locally, and the material is then
        // removed from the unit or pet list chosen by byType.
        if(recv.byType == 0)
        {

            CUnitInfo _unit = User.GetUnit(recv.TransUnit.Serial);
            if (null != _unit)
            {
                _unit.UpdateData(new UNIT_DATA(recv.TransUnit), false);
            }

            User.RemoveUnit(recv.MaterialUnit);
        }
        else
        {
            CUnitInfo _unit = User.GetPet(recv.TransUnit.Serial);
            if (null != _unit)
            {
                _unit.UpdateData(new UNIT_DATA(recv.TransUnit), false);
            }

            User.RemovePet(recv.MaterialUnit);
        }

		if (null != InvenUnit.m_CpUI_InvenUnit)
		{
			InvenUnit.m_CpUI_InvenUnit.UpdateUI();
		}

		// UI 변경
		CpUI_UnitTranscendence.UIState = CpUI_UnitTranscendence.eState.Result;

		// UI Update
		m_CpUI_UnitTranscendence.UpdateUI();

		// The base serial is kept so the result screen can still show it.
		m_MaterialUnit = 0;
		bCheck = false;
		bEquipCheck = false;
	}
	#endregion // CpUI_UnitTranscendence


	#region CpUI_InvenUnitPopUp
	/// <summary>
	/// Maps the clicked row to m_aInven and ignores out-of-range or invalid entries; it does
	/// nothing unless both the popup and the screen are open.
	/// </summary>
	public static void ProcClickInvenUnitPopUpSlot(int nUIIdx)
	{
		if (null == m_CpUI_InvenUnitPopUp || null == m_CpUI_UnitTranscendence)
		{
			return;
		}

		int nIdx = m_CpUI_InvenUnitPopUp.m_CpUIList.GetDataIdx(nUIIdx);
		if (0 > nIdx || CpUI_InvenUnitPopUp.m_aInven.Count <= nIdx)
		{
			return;
		}

		if (false == CpUI_InvenUnitPopUp.m_aInven[nIdx].IsValid())
		{
			return;
		}

		// Every valid click clears the material first, so choosing a new base drops an earlier
		// material.
		m_MaterialUnit = 0;
		switch (CpUI_InvenUnitPopUp.m_eUIState)
		{
			case CpUI_InvenUnitPopUp.eUIState.Default:
				break;

			case CpUI_InvenUnitPopUp.eUIState.TranscendenceEnableUnit:
				CpUI_UnitTranscendence.UIState = CpUI_UnitTranscendence.eState.BaseUnit;	// 확인 버튼 비활성화
				m_lBaseUnit = CpUI_InvenUnitPopUp.m_aInven[nIdx].data.Serial;
				m_CpUI_UnitTranscendence.UpdateUI();

                // After a base pick, the popup is reopened in state 6 through the guard in
                // OpenInvenUnitPopUp; if the base fails those checks, a message appears and no new
                // popup is shown.
                OpenInvenUnitPopUp(6);

				if (0 != m_MaterialUnit)
				{
					CloseInvenUnitPopUp();
				}
				break;

			case CpUI_InvenUnitPopUp.eUIState.TranscendenceMaterialUnit:
				// A material pick keeps the current UIState, redraws and closes the popup.
				m_MaterialUnit = CpUI_InvenUnitPopUp.m_aInven[nIdx].data.Serial;
				m_CpUI_UnitTranscendence.UpdateUI();
				CloseInvenUnitPopUp();
				break;
		}
	}

	/// <summary>
	/// Only state 6 is guarded: a base must be selected, be found first among units and then among
	/// pets, and pass the unitDataType checks below. Any other state opens directly.
	/// </summary>
	public static void OpenInvenUnitPopUp(int nUIState)
	{
		if (nUIState == 6)
		{
			if (0 == m_lBaseUnit)
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_TRANSCENDENCE_13"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
				return;
			}


			CUnitInfo _base = User.GetUnit(m_lBaseUnit);

            if (null == _base || null == _base.tbl)
            {
                _base = User.GetPet(m_lBaseUnit);
            }

            if (null == _base || null == _base.tbl)
            {
                return;
            }


            eUnitDataType _type = _base.tbl.unitDataType;

            switch(_type)
            {   
                case eUnitDataType.Pet:
                    {
                        // Pets stop at byUpgrade 5 and have no level or grade requirement here.
                        if(_base.data.byUpgrade >= 5)
                        {
                            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_ITUPGRADE_21_1"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
                            return;
                        }
                    }
                    break;

                default:
                    {
                        // Non-pets need Legend grade and exactly level 70 + 2 × byUpgrade, and
                        // this is checked before the upgrade cap.
                        if (_base.tbl.grade != eGrade.Legend || _base.data.byLevel != 70 + (_base.data.byUpgrade * 2))
                        {
                            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_TRANSCENDENCE_14"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
                            return;
                        }

                        // With the cap at 5, the allowed levels are 70, 72, 74, 76 and 78 for
                        // byUpgrade 0 to 4.
                        if (_base.data.byUpgrade >= 5)
                        {
                            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_TRANSCENDENCE_09"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
                            return;
                        }
                    }                   
                    break;
            }

		}

		m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(true, (CpUI_InvenUnitPopUp.eUIState)nUIState);
	}

	public static void CloseInvenUnitPopUp()
	{
		m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(false, CpUI_InvenUnitPopUp.eUIState.Default);
	}

    
    /// <summary>
    /// Accept handler of the equipment warning: it marks the warning answered and reruns the whole
    /// send.
    /// </summary>
    public static void CheckEquip()
    {
        bEquipCheck = true;
        SendUnitTranscendenceReq();
    }

    /// <summary>
    /// Clears both flags, so the next attempt asks again starting from the equipment warning.
    /// </summary>
    public static void CancelTranscendence()
    {
        bEquipCheck = false;
        bCheck = false;
    }

    /// <summary>
    /// Applies the non-pet rule of OpenInvenUnitPopUp as one test and also returns false for a null
    /// unit or table. It has no pet branch, so a pet is judged by the Legend and level rule as
    /// well.
    /// </summary>
    public static bool CanTranscendence(CUnitInfo unit)
    {
        if (null == unit || null == unit.tbl || unit.tbl.grade  != eGrade.Legend ||
            unit.data.byLevel != 70 + (unit.data.byUpgrade * 2) || unit.data.byUpgrade >= 5)
        {
            return false;
        }

        return true;
    }
	#endregion // CpUI_InvenUnitPopUp
}
