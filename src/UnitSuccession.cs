/*
 * Drives the unit and pet succession (merge) screen through static fields and methods shared with
 * its UI classes. The inventory popup stores serials in m_lBaseUnit and m_MaterialUnit through
 * ProcClickInvenUnitPopUpSlot. SendUnitSuccessionReq then validates both and prices the merge. It
 * walks the user through an equipment warning and a final confirmation before sending; bEquipCheck
 * and bCheck carry those answers between calls, CheckEquip sets one and re-enters the send, and
 * CancelSuccession clears both. RecvUnitSuccesionRes applies the server result, fills the pet
 * skill slots, switches the screen to Result and resets the selection, while m_eUnit decides
 * throughout whether units or pets are looked up.
 */
using NETWORK;
using NETWORK.Protocol;

public class UnitSuccession
{
	/// <summary>
	/// Handle returned by the screen's Show; the slot handler returns early while it is null, and
	/// the response handler redraws through it.
	/// </summary>
	public static CpUI_UnitSuccession m_CpUI_UnitSuccession = null;
	public static CpUI_InvenUnitPopUp m_CpUI_InvenUnitPopUp = null;

	/// <summary>
	/// Reset through Init whenever the screen is hidden.
	/// </summary>
	public static CUnitInfo m_ResultUnit = new CUnitInfo();

	/// <summary>
	/// Not read anywhere in this class; ProcClickInvenUnitPopUpSlot only writes it after a base
	/// pick.
	/// </summary>
	public static long m_PrevSerial = 0;
	/// <summary>
	/// Selected serials, 0 meaning nothing chosen; the material is cleared on every valid popup
	/// click, and both are cleared after a successful result.
	/// </summary>
	public static long m_lBaseUnit = 0;
	public static long m_MaterialUnit = 0;
    /// <summary>
    /// Holds the last suggestion from PickMaterialUnit, which also returns it.
    /// </summary>
    public static CUnitInfo m_CheckUnit = null;	

	/// <summary>
	/// Send gate: SendUnitSuccessionReq reaches the network call only while this is true.
	/// </summary>
	public static bool bCheck = false;
    /// <summary>
    /// True once the equipment warning has been accepted through CheckEquip, so the equipment scan
    /// is skipped on the next pass.
    /// </summary>
    public static bool bEquipCheck = false;
    /// <summary>
    /// Chooses User.GetPet or User.GetUnit lookups and the byType sent to the server, which is 1
    /// for Pet and 0 for anything else.
    /// </summary>
    public static eUnitDataType m_eUnit = eUnitDataType.Unit;

	#region CpUI_UnitSuccession
	public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		// Hiding also closes the inventory popup and resets m_ResultUnit, so the next opening
		// starts without the previous result.
		if (false == bShow)
		{
			CpUI_InvenUnitPopUp.Show(false, CpUI_InvenUnitPopUp.eUIState.Default);	// 꺼준다
			m_ResultUnit.Init();
		}

		// nState is cast straight to the screen's eState, so callers pass that enum's integer
		// value.
		m_CpUI_UnitSuccession = CpUI_UnitSuccession.Show(bShow, (CpUI_UnitSuccession.eState)nState, bDestroyImmediately);
	}

    //계승
	public static void SendUnitSuccessionReq()
	{
		// The method is re-entered after each confirmation box, so every check below runs again on
		// each pass; only the flags decide how far it gets.
		CUnitInfo baseUnit = null;
		CUnitInfo materialUnit = null;
        byte byType = 0;
        switch (m_eUnit)
        {
            case eUnitDataType.Pet:
                {
                    baseUnit = User.GetPet(m_lBaseUnit);
                    materialUnit = User.GetPet(m_MaterialUnit);
                    byType = 1;
                }
                break;
            default:
                {
                    baseUnit = User.GetUnit(m_lBaseUnit);
                    materialUnit = User.GetUnit(m_MaterialUnit);
                    byType = 0;
                }
                break;
        }
		
		// A missing or invalid base stops here; only pets get a message, and units return
		// silently.
		if (null == baseUnit || false == baseUnit.IsValid())
		{
            if(m_eUnit == eUnitDataType.Pet)
            {
                MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_PET36")), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
            }          
			return;
		}

		if (null == materialUnit || false == materialUnit.IsValid())
		{
            if(m_eUnit == eUnitDataType.Pet)
            {
                MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_PET14")), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
            }
			return;
		}

		// Table grades are shifted up by one before pricing. Example: grades 2 and 3 become 3 and
		// 4, which sum to 7 and cost 35000.
		int Money = SuccessionCost(  (int)baseUnit.tbl.grade +1, (int)materialUnit.tbl.grade+1 );
        
        if(m_eUnit == eUnitDataType.Pet)
        {
            // Pets ignore the grade table and cost a flat 50000.
            Money = 50000;
        }

		if (Money > User.data.nMoney)
		{
            if (m_eUnit == eUnitDataType.Pet)
            {
                MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_PET15")), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
            }
            else
            {
                MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_SUCCESSION_09"), Money), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
            }
            return;
		}
       


        // Units must share strBaseCode with the material, while pets must differ in it; a mismatch
        // either way opens a one-button box and stops.
        if(m_eUnit != eUnitDataType.Pet)
        {
            if (baseUnit.tbl.strBaseCode != materialUnit.tbl.strBaseCode)
            {                
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("계승 가능한 캐릭이 아님"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
              return;
            }
        }
        else
        {
            if(baseUnit.tbl.strBaseCode == materialUnit.tbl.strBaseCode)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("퓨전 가능한 캐릭이 아님"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
                return;
            }
        }           


        
		// Choosing the same serial for both slots is rejected without a message.
		if (baseUnit.data.Serial == materialUnit.data.Serial)
		{
			return;
		}
        
        if (false == bEquipCheck)
        {
            // The scan indexes the material's equip by the base's length, so both arrays are
            // expected to be the same size. Equipment on either unit opens the warning, whose
            // US_CheckEquip leads to CheckEquip and whose cancel clears both flags.
            for (int i = 0; i < baseUnit.equip.Length; ++i)
            {
                if (baseUnit.equip[i].m_Tbl != null || materialUnit.equip[i].m_Tbl != null)
                {
                    MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("STR_TRANSCENDENCE_10"), KW.Get("STR_MSG_WARNING"), eCmd.US_CheckEquip, eCmd.US_CancelSuccession, "default", "default", "default", -1, -1, "default", eGrade.CNT);
                    return;
                }
            }
        }        

        // Final confirmation; it is shown on every pass until bCheck is true, and the method
        // returns without sending.
        if (false == bCheck)
        {
            string _str = string.Empty;

            if(m_eUnit == eUnitDataType.Pet)
            {
                _str = "STR_PET39";
            }
            else
            {
                _str = "STR_SUCCESSION_10";
            }
            MsgBox.Open(eMsgBoxType.TwoButton, KW.Get(_str), KW.Get("STR_MSG_WARNING"), eCmd.US_CheckSuccession, eCmd.US_CancelSuccession, "default", "default", "default", -1, -1, "default", eGrade.CNT);
            return;
        }

		NETWORK.Protocol.SUCCESSION_UNIT_REQ_C_TO_S send = new NETWORK.Protocol.SUCCESSION_UNIT_REQ_C_TO_S(true);
        send.SuccessionUnit   = baseUnit.data.Serial;
		send.MaterialUnit = materialUnit.data.Serial;
        // Tells the server whether both serials are units (0) or pets (1); the response carries
        // the same value back.
        send.byType = byType;
		Net.Send(LINE.GAME, MSGT.USER, 62, send);
	}

	public static void RecvUnitSuccesionRes(ref NETWORK.Protocol.SUCCESSION_UNIT_RES_S_TO_C recv)
	{
		// Money is overwritten with the server's total rather than reduced locally.
		User.data.nMoney = recv.nMoney;
		CpUI_TrayUserInfo.UpdateUI_UserInfo();


        CUnitInfo _unitInfo = null;

        // byType 0 looks up and removes from the unit list, and any other value from the pet list.
        if (recv.byType == 0)
        {
            _unitInfo = User.GetUnit(recv.SuccessionUnit.Serial);

            // 재료 유닛 제거
            User.RemoveUnit(recv.MaterialUnit);
        }
        else
        {
            _unitInfo = User.GetPet(recv.SuccessionUnit.Serial);
            
            User.RemovePet(recv.MaterialUnit);
        }

        //pet skill
        {
            // All skill slots are hidden first, so a unit result, which skips the fill below,
            // shows none and a pet result shows only the filled slots.
            for (int i = 0; i < CpUI_UnitSuccession.m_This.m_TargetPetSkill.Length; ++i)
            {
                CpUI_UnitSuccession.m_This.m_TargetPetSkill[i].gameObject.SetActive(false);
                CpUI_UnitSuccession.m_This.m_ResultPetSkill[i].gameObject.SetActive(false);
            }

            if (recv.byType == 1)
            {              
                int _Idx = 0;
                // Seven skill entries are read and empty ones are skipped, which packs the shown
                // skills into consecutive UI slots: skills at 0 and 2 with 1 empty fill UI slots 0
                // and 1. The loop stops once the UI slots run out.
                for (int i = 0; i < 7; ++i)
                {
                    if (_Idx >= CpUI_UnitSuccession.m_This.m_TargetPetSkill.Length)
                        break;

                    // aSkill is read here, before UpdateData further down applies the server
                    // record.
                    CSkillData _skill = _unitInfo.aSkill[i].tbl;   

                    if (_skill == null) continue;

                    string _imgInfo = "UITexture_Icon_Skill";
                    CpTweenCmd.Texture(CpUI_UnitSuccession.m_This.m_TargetPetSkill[_Idx].m_utSkillIcon.gameObject, _imgInfo, _skill.icon);
                    Utility.SetTextWithFont(CpUI_UnitSuccession.m_This.m_TargetPetSkill[_Idx].m_ulSkillName, _skill.aName[(int)Main.m_eLanguage]);
                    CpUI_UnitSuccession.m_This.m_TargetPetSkill[_Idx].gameObject.SetActive(true);
                    ++_Idx;
                }

                _Idx = 0;
                for (int i = 0; i < 7; ++i)
                {
                    if (_Idx >= CpUI_UnitSuccession.m_This.m_ResultPetSkill.Length)
                        break;

                    CSkillData _skill = _unitInfo.aSkill[i].tbl;
                    // The result column differs from the target column only at skill index 4,
                    // which is replaced by the server's nExSkill.
                    if(i == 4)
                        _skill = SkillTbl.GetData((ushort)recv.SuccessionUnit.nExSkill);

                    if (_skill == null) continue;

                    string _imgInfo = "UITexture_Icon_Skill";
                    CpTweenCmd.Texture(CpUI_UnitSuccession.m_This.m_ResultPetSkill[_Idx].m_utSkillIcon.gameObject, _imgInfo, _skill.icon);
                    Utility.SetTextWithFont(CpUI_UnitSuccession.m_This.m_ResultPetSkill[_Idx].m_ulSkillName, _skill.aName[(int)Main.m_eLanguage]);
                    CpUI_UnitSuccession.m_This.m_ResultPetSkill[_Idx].gameObject.SetActive(true);
                    ++_Idx;
                }
            }
        }

		if (null != _unitInfo)
		{
            // If the unit is not found locally, the server record is not applied.
            _unitInfo.UpdateData(new UNIT_DATA(recv.SuccessionUnit), false);
		}

		if (null != InvenUnit.m_CpUI_InvenUnit)
		{
			InvenUnit.m_CpUI_InvenUnit.UpdateUI();
		}

		// UI 변경
		CpUI_UnitSuccession.UIState = CpUI_UnitSuccession.eState.Result;

		// UI Update
		m_CpUI_UnitSuccession.UpdateUI();

		// Serials and both confirm flags are cleared so a later merge in this session asks again.
		m_lBaseUnit = 0;
		m_MaterialUnit = 0;
		bCheck = false;
		bEquipCheck = false;
	}
	#endregion // CpUI_UnitSuccession


	#region CpUI_InvenUnitPopUp
	/// <summary>
	/// Maps the clicked row to an index in m_aInven and ignores out-of-range or invalid entries. It
	/// does nothing unless both the popup and the succession screen are open.
	/// </summary>
	public static void ProcClickInvenUnitPopUpSlot(int nUIIdx)
	{
		if (null == m_CpUI_InvenUnitPopUp || null == m_CpUI_UnitSuccession)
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

		// Every valid click clears the material first, so picking a new base also drops an earlier
		// material.
		m_MaterialUnit = 0;
		switch (CpUI_InvenUnitPopUp.m_eUIState)
		{
			case CpUI_InvenUnitPopUp.eUIState.Default:
				break;

			// For a base pick, the screen switches to BaseUnit and redraws before the popup is
			// hidden; both branches below issue the same hide call.
			case CpUI_InvenUnitPopUp.eUIState.SuccessionEnableUnit:
				CpUI_UnitSuccession.UIState = CpUI_UnitSuccession.eState.BaseUnit;	// 확인 버튼 비활성화
				m_lBaseUnit = CpUI_InvenUnitPopUp.m_aInven[nIdx].data.Serial;
				m_CpUI_UnitSuccession.UpdateUI();

                CUnitInfo _unitInfo = User.GetUnit(m_lBaseUnit);
                if (m_eUnit != eUnitDataType.Pet)
                {
                    CloseInvenUnitPopUp();
                }
                else
                {
                    m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(false, CpUI_InvenUnitPopUp.eUIState.Default);
                }
				
				m_PrevSerial = m_lBaseUnit;
				break;

			// For a material pick, the serial is stored, the screen switches to the MaterialUnit
			// state and redraws, and the popup is hidden.
			case CpUI_InvenUnitPopUp.eUIState.SuccessionMaterialUnit:
				m_MaterialUnit = CpUI_InvenUnitPopUp.m_aInven[nIdx].data.Serial;
                CpUI_UnitSuccession.UIState = CpUI_UnitSuccession.eState.MaterialUnit;
				m_CpUI_UnitSuccession.UpdateUI();
                m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(false, CpUI_InvenUnitPopUp.eUIState.Default);
				break;
		}
	}

	public static void OpenInvenUnitPopUp(int nUIState)
	{
		// nUIState is cast to the popup's eUIState, and the returned handle replaces
		// m_CpUI_InvenUnitPopUp.
		m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(true, (CpUI_InvenUnitPopUp.eUIState)nUIState);
	}

	public static void CloseInvenUnitPopUp()
	{
		m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(false, CpUI_InvenUnitPopUp.eUIState.Default);
	}
	#endregion // CpUI_InvenUnitPopUp

    /// <summary>
    /// Picks a material for unitinfo from the user's unit slots and stops scanning at the first
    /// empty or invalid slot. A candidate must share strBaseCode, have a different serial and not
    /// be a party, defense or leader unit, and both units need byUpgrade 0. An upgraded unitinfo
    /// therefore always yields null. The highest-level candidate whose level and grade both run
    /// opposite to unitinfo's is preferred; otherwise the first candidate where either unit is
    /// below max level is returned, and otherwise null.
    /// </summary>
    public static CUnitInfo PickMaterialUnit(CUnitInfo unitinfo)
    {
        m_CheckUnit = null;

        CUnitInfo UnitNoLvMax = null;
        CUnitInfo _materialUnit = null;

        for (int i = 0; i < User.data.byUnitSlotCnt; ++i)
        {
            _materialUnit = User.GetUnitAt(i);            

            if (null == _materialUnit || false == _materialUnit.IsValid())
                break;

            if(unitinfo.tbl.strBaseCode != _materialUnit.tbl.strBaseCode)
            {
                continue;
            }

            if( unitinfo.data.Serial == _materialUnit.data.Serial)
            {
                continue;
            }

            //파티원일 경우엔 해당되지 않는다.
            if (true == Party.IsPartyMember(_materialUnit))
            {
                continue;
            }

            if (true == Party.IsDefenseMember(_materialUnit))
            {
                continue;
            }

            //계승경험치가 있을 경우 해당되지 않는다.
            if (unitinfo.data.byUpgrade != 0 || _materialUnit.data.byUpgrade != 0)
            {                
                continue;
            }

            //리더유닛인 경우 제외
            if(User.data.m_nLeaderUnitSerial == _materialUnit.data.Serial)
            {
                continue;
            }

            // Example: a base at level 30 and grade 4 accepts a candidate at level 50 and grade 3,
            // and also one at level 10 and grade 5. Equal levels or equal grades never qualify.
            if(unitinfo.data.byLevel < _materialUnit.data.byLevel && unitinfo.tbl.grade > _materialUnit.tbl.grade)
            {
                if (null != m_CheckUnit)
                {
                    // The pick is replaced only by a strictly higher level, so among equal levels
                    // the earliest slot stays.
                    if (m_CheckUnit.data.byLevel < _materialUnit.data.byLevel)
                    {
                        m_CheckUnit = _materialUnit;
                    }
                }
                else
                {
                    m_CheckUnit = _materialUnit;
                }
            }
            else if (unitinfo.data.byLevel > _materialUnit.data.byLevel && unitinfo.tbl.grade < _materialUnit.tbl.grade)
            {
                if (null != m_CheckUnit)
                {
                    if (m_CheckUnit.data.byLevel < _materialUnit.data.byLevel)
                    {
                        m_CheckUnit = _materialUnit;
                    }
                }
                else
                {
                    m_CheckUnit = _materialUnit;
                }
            }

            // Only the first such candidate is kept, and it is used only when no
            // opposite-direction candidate was found.
            if(false == CUnitInfo.CheckLvMax(unitinfo) || false == CUnitInfo.CheckLvMax(_materialUnit))
            {
                if(null == UnitNoLvMax)
                {
                    UnitNoLvMax = _materialUnit;
                }          
            }
        }

        if(null == m_CheckUnit)
        {
            m_CheckUnit = UnitNoLvMax;
        }

        return m_CheckUnit;
    }

    /// <summary>
    /// Prices the sum of two shifted grades, and either argument above 6 gives 0. A sum below 9
    /// costs 5000 per point (4+4=8 gives 40000), and sums of 9, 10, 11 and 12 give 50000, 60000,
    /// 80000 and 100000. With both arguments at most 6, the sum cannot pass 12.
    /// </summary>
    public static int SuccessionCost(int baseUnitGrade, int materialUnitGrade)
    {
        if (baseUnitGrade > 6 || materialUnitGrade > 6)
            return 0;

        int _costValue = baseUnitGrade + materialUnitGrade;

        if(_costValue < 9)
        {
            return 5000 * (_costValue);
        }
        else if(_costValue == 9)
        {
            return 50000;
        }
        else if(_costValue == 10)
        {
            return 60000;
        }
        else if(_costValue == 11)
        {
            return 80000;
        }
        else if(_costValue == 12)
        {
            return 100000;
        }
        else
            return 0;
    }

    /// <summary>
    /// Accept handler of the equipment warning: it sets the flag and reruns the whole send, so the
    /// remaining checks and the final confirmation follow.
    /// </summary>
    public static void CheckEquip()
    {
        bEquipCheck = true;
        SendUnitSuccessionReq();
    }

    /// <summary>
    /// Cancel clears both flags, so the next attempt shows the equipment warning again.
    /// </summary>
    public static void CancelSuccession()
    {
        bCheck = false;
        bEquipCheck = false;
    }
}
