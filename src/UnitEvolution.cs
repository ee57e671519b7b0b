/*
 * Runs the unit and pet evolution and awakening screen through static state shared with its UI
 * panels. Selection handlers store the base and material serials in m_lBaseUnit and m_MaterialUnit
 * and refresh the panel. SendUnitEvolutionReq then checks the mode, level, grade, gold, unit
 * counts and items; on its first pass it only opens a confirmation box, and CheckEvol sets
 * m_bCheck and runs it again to send. RecvUnitEvolutionRes applies the server reply: money, the
 * evolved unit's data, spent items or the removed material unit, and a reset to the base step.
 * CanEvolution and CanArousal are the shared resource checks.
 */
using UnityEngine;
using System.Collections.Generic;
using NETWORK.Protocol;
using NETWORK;

public class UnitEvolution
{
    /// <summary>
    /// Panel handles stay null while the panels are not open, so UpdateUI and
    /// ProcClickInvenUnitPopUpSlot check them before use; Show and the popup helpers reassign them
    /// from each Show call.
    /// </summary>
    public static CpUI_UnitEvolution m_CpUI_UnitEvolution = null;
    public static CpUI_InvenUnitPopUp m_CpUI_InvenUnitPopUp = null;

    public static long m_PrevSerial;

    /// <summary>
    /// Serial of the chosen base unit, set when a unit is picked in the PromotionEnableUnit popup.
    /// It is looked up with User.GetPet or User.GetUnit depending on the mode.
    /// </summary>
    public static long m_lBaseUnit;
    /// <summary>
    /// Serial of the chosen material unit, where 0 means none. SendUnitEvolutionReq only validates
    /// a material when this is nonzero. It is cleared when the screen is hidden and after the
    /// server confirms the material was consumed.
    /// </summary>
    public static long m_MaterialUnit;

    /// <summary>
    /// Recipe table for the selected base. Most entry points return early while it is null, and the
    /// send and tooltip paths always read result slot aInfo[0].
    /// </summary>
    public static CEvolutionData m_EvolutionTbl = null;

    /// <summary>
    /// Unit shown by the result tooltip; it is re-initialised whenever the screen is hidden.
    /// </summary>
    public static CUnitInfo m_ResultUnit = new CUnitInfo();

    /// <summary>
    /// Confirmation flag. While false, SendUnitEvolutionReq stops at the two-button warning.
    /// CheckEvol sets it to true, and it goes back to false after each send or when the screen
    /// hides, so every request asks again.
    /// </summary>
    public static bool m_bCheck = false;

    /// <summary>
    /// Chooses pet or unit storage for lookups and counts; Pet also forces request type 1 whatever
    /// the UI state.
    /// </summary>
    public static eUnitDataType m_eUnit;

    /// <summary>
    /// Hiding clears the material, the confirmation flag and the result unit before the panel is
    /// closed, so reopening starts with no material. The base unit serial is kept. nState is cast
    /// straight to the panel's eState.
    /// </summary>
    public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
    {
        if (bShow == false)
        {
            m_MaterialUnit = 0;
            m_bCheck = false;
            m_ResultUnit.Init();
        }

        m_CpUI_UnitEvolution = CpUI_UnitEvolution.Show(bShow, (CpUI_UnitEvolution.eState)nState, bDestroyImmediately);
    }

    /// <summary>
    /// Safe to call while the panel is closed; it does nothing then.
    /// </summary>
    public static void UpdateUI()
    {
        if (m_CpUI_UnitEvolution != null)
        {
            m_CpUI_UnitEvolution.UpdateUI();
        }
    }

    /// <summary>
    /// Validates and sends an evolve or awaken request. byType is 0 for unit evolution, 1 for pet
    /// evolution and 2 for awakening. Checks run in order: level cap, mode-specific level or grade,
    /// base and material validity, then gold and resources for the current UI step. Most unit
    /// failures return silently, while pet failures usually show a message.
    /// </summary>
    public static void SendUnitEvolutionReq()
    {
        // The panel reports "None Select" when nothing is chosen; the method then returns without
        // any message.
        string strLog = m_CpUI_UnitEvolution.CompareRetuenLog();
        if (strLog.Equals("None Select"))
            return;

        // Pet mode always gives type 1. Otherwise any of the four Awaken states gives 2, and every
        // other state gives 0.
        byte byType = 0;
        if (m_eUnit == eUnitDataType.Pet)
            byType = 1;
        else
        {
            switch(CpUI_UnitEvolution.UIState)
            {
                case CpUI_UnitEvolution.eState.Awaken_BaseUnit:
                case CpUI_UnitEvolution.eState.Awaken_Material:
                case CpUI_UnitEvolution.eState.Awaken_Result:
                case CpUI_UnitEvolution.eState.Awaken_Default:
                    byType = 2;
                    break;
                default:
                    byType = 0;
                    break;
            }
        }

        switch(byType)
        {
            case 0:
            case 1:
                {
                    // Evolution || Pet Limit Lv Check
                    int nLimitLv = 0;
                    // nLimitLv is only used to fill in the message; the pass or fail decision
                    // comes from CUnitInfo.CheckLvMax. Example: a Legend with byUpgrade 3 gives 70
                    // + 3*2 = 76. A grade with no case here leaves 0 in the text.
                    switch (m_CpUI_UnitEvolution.m_SelectUnit.m_EvUnitInfo.tbl.grade)
                    {
                        case eGrade.Normal: nLimitLv = 20; break;
                        case eGrade.Magic: nLimitLv = 30; break;
                        case eGrade.Rare: nLimitLv = 40; break;
                        case eGrade.Master: nLimitLv = 50; break;
                        case eGrade.Unique: nLimitLv = 60; break;
                        case eGrade.Legend: nLimitLv = 70 + m_CpUI_UnitEvolution.m_SelectUnit.m_EvUnitInfo.data.byUpgrade * 2; break;
                    }
                    
                    if (CUnitInfo.CheckLvMax(m_CpUI_UnitEvolution.m_SelectUnit.m_EvUnitInfo) == false)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_MSG_UNITUPGRADE_07"), nLimitLv));
                        return;
                    }
                }
                break;
        }                

        // Staus Check.
        CUnitInfo BaseUnitInfo = null;
        CUnitInfo MaterialUnitInfo = null;

        switch(byType)
        {
            case 0:
                {
                    // Evolution Limit Lv Check
                    int nLimitLv = 0;

                    // Unit evolution needs the base at or above its grade's level cap and not
                    // already Legend. Example: a Rare at level 39 fails 39 < 40 and returns with
                    // no message, as does any Legend.
                    BaseUnitInfo = User.GetUnit(m_lBaseUnit);
                    if (BaseUnitInfo == null)
                        return;
                                        
                    switch (BaseUnitInfo.tbl.grade)
                    {
                        case eGrade.Normal: nLimitLv = 20; break;
                        case eGrade.Magic: nLimitLv = 30; break;
                        case eGrade.Rare: nLimitLv = 40; break;
                        case eGrade.Master: nLimitLv = 50; break;
                        case eGrade.Unique: nLimitLv = 60; break;
                        case eGrade.Legend: nLimitLv = 70 + BaseUnitInfo.data.byUpgrade * 2; break;
                    }

                    if (BaseUnitInfo.data.byLevel < nLimitLv || BaseUnitInfo.tbl.grade == eGrade.Legend)
                        return;

                    MaterialUnitInfo = User.GetUnit(m_MaterialUnit);
                }
                break;
            case 1:
                {
                    // Pets have no extra grade or level rule beyond the CheckLvMax test above.
                    BaseUnitInfo = User.GetPet(m_lBaseUnit);
                    MaterialUnitInfo = User.GetPet(m_MaterialUnit);
                }
                break;
            case 2:
                {
                    BaseUnitInfo = User.GetUnit(m_lBaseUnit);
                    if (BaseUnitInfo == null)
                        return;

                    // Arousal Limit Lv Check
                    if(BaseUnitInfo.data.byLevel < 70 || BaseUnitInfo.tbl.grade != eGrade.Legend)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_AROUSAL08"));
                        return;
                    }                    

                    MaterialUnitInfo = User.GetUnit(m_MaterialUnit);
                }
                break;
        }

        // This runs for every type, so a missing recipe table stops the request even when base and
        // material are fine. Only pet mode explains the failure to the user.
        if(BaseUnitInfo == null || BaseUnitInfo.IsValid() == false || m_EvolutionTbl == null)
        {
            if (m_eUnit == eUnitDataType.Pet)
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_PET36"));
            return;
        }

        // With no material chosen, MaterialUnitInfo may be null, and it is not read until a
        // Material state branch below.
        if (m_MaterialUnit != 0)
        {
            if (MaterialUnitInfo == null || MaterialUnitInfo.IsValid() == false)
            {
                if (m_eUnit == eUnitDataType.Pet)
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_PET14"));
                return;
            }
        }

        // The request fields depend on the panel state rather than on byType. Base steps spend
        // items (MatType 0, no material unit), material steps spend a unit (MatType 1). Any other
        // state, such as a Result or Default step, returns without sending.
        EVOLUTION_UNIT_REQ_C_TO_S eReq = new EVOLUTION_UNIT_REQ_C_TO_S(true);

        switch (CpUI_UnitEvolution.UIState)
        {
            case CpUI_UnitEvolution.eState.Evolution_BaseUnit:
                {
                    // Gold Check
                    if (m_EvolutionTbl.aInfo[0].material.nGold > User.data.nMoney)
                    {
                        if (m_eUnit == eUnitDataType.Pet)
                            MsgBox.Open(eMsgBoxType.OneButton, string.Format(KW.Get("STR_PET38")));
                        else
                            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_24"));
                        return;
                    }
                    
                    if (CanEvolution(BaseUnitInfo, m_EvolutionTbl, 0) == false)
                    {
                        if (m_eUnit == eUnitDataType.Pet)
                            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_LACKITEM"), KW.Get("STR_PET16"));
                        else
                            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_LACKITEM"), KW.Get("STR_MENU_UNITEVOLUTION"));
                        return;
                    }                        

                    eReq.MatUnit = (long)0;
                    eReq.MatType = 0;
                }
                break;
            case CpUI_UnitEvolution.eState.Awaken_BaseUnit:
                {
                    // Gold Check
                    if (m_EvolutionTbl.aInfo[0].material.nGold > User.data.nMoney)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_24"));
                        return;
                    }

                    // Awakening reuses the same recipe slot 0 as evolution but checks it with
                    // CanArousal.
                    if (CanArousal(BaseUnitInfo, m_EvolutionTbl, 0) == false)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_LACKITEM"), KW.Get("STR_AROUSAL00"));
                        return;
                    }

                    eReq.MatUnit = (long)0;
                    eReq.MatType = 0;
                }
                break;
            case CpUI_UnitEvolution.eState.Evolution_Material:
            case CpUI_UnitEvolution.eState.Awaken_Material:
                {
                    // In eGrade's numeric order, the material must be at least one grade above the
                    // base, and its strBaseCode must be "Upslime00". Example: base 2 with material
                    // 2 gives 2 > 1 and returns; material 3 gives 2 > 2, which is false, so it
                    // continues. MaterialUnitInfo is used without a null check here.
                    if ((int)BaseUnitInfo.tbl.grade >
                        (int)MaterialUnitInfo.tbl.grade - 1 ||
                        MaterialUnitInfo.tbl.strBaseCode != "Upslime00")
                        return;

                    
                    // The gold fee depends on the material's grade: Master 50000, Unique 100000,
                    // Legend 100000 for code "Upslime03" and 200000 for any other Legend. Lower
                    // grades return without sending.
                    int nLowCost = 0;
                    switch(MaterialUnitInfo.tbl.grade)
                    {
                        case eGrade.Master: nLowCost = 50000; break;
                        case eGrade.Unique: nLowCost = 100000; break;
                        case eGrade.Legend:
                            if (MaterialUnitInfo.tbl.Code == "Upslime03")
                                nLowCost = 100000;
                            else
                                nLowCost = 200000;
                            break;
                        default:
                            return;
                    }
                                        
                    if (nLowCost <= 0)
                        return;

                    if (nLowCost > User.data.nMoney)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_24"));
                        return;
                    }

                    // The material unit's serial is taken from the stored unit info, not from
                    // m_MaterialUnit directly.
                    eReq.MatUnit = MaterialUnitInfo.data.Serial;
                    eReq.MatType = 1;
                }
                break;
            default:
                return;
        }

        // On the first pass every check above has passed, but only the warning box opens, with
        // text chosen by byType. Its confirm button issues eCmd.UE_CheckEvol. CheckEvol re-runs
        // this whole method with m_bCheck set, so state changed in between is checked again.
        if(m_bCheck == false)
        {
            string stringCode = string.Empty;
            if (byType == 1)
                stringCode = "STR_PET13";
            else if (byType == 0)
                stringCode = "STR_Promotion00";
            else if (byType == 2)
                stringCode = "STR_AROUSAL06";
                        
            MsgBox.Open(eMsgBoxType.TwoButton,
                KW.Get(stringCode),
                KW.Get("STR_MSG_WARNING"),
                eCmd.UE_CheckEvol,
                eCmd.CloseMsgBox);
            return;
        }            

        eReq.EvoUnit = BaseUnitInfo.data.Serial;
        // byIdx is always 0, matching the aInfo[0] recipe slot used by all the checks above.
        eReq.byIdx = (byte)0;
        eReq.byType = byType;
        Net.Send(LINE.GAME, MSGT.USER, 60, eReq);

        // Cleared only after a send, so an early return on the confirmed pass leaves it true until
        // the screen is hidden.
        m_bCheck = false;
    }

    /// <summary>
    /// Applies the server result. It reads CpUI_UnitEvolution.UIState, which is still the step the
    /// request was sent from, so the state must not change between send and receive.
    /// </summary>
    public static void RecvUnitEvolutionRes(ref EVOLUTION_UNIT_RES_S_TO_C recv)
    {
        User.data.nMoney = recv.nMoney;
        CpUI_TrayUserInfo.UpdateUI_UserInfo();

        // 승급할 몬스터 변경.
        CUnitInfo EvUnitInfo = null;

        // byType 2 (awakening) falls into the default case and updates a unit like type 0.
        switch (recv.byType)
        {
            case 0: EvUnitInfo = User.GetUnit(recv.EvoUnit.Serial); break;
            case 1: EvUnitInfo = User.GetPet(recv.EvoUnit.Serial); break;
            default: EvUnitInfo = User.GetUnit(recv.EvoUnit.Serial); break;
        }

        if (EvUnitInfo != null)
        {
            EvUnitInfo.UpdateData(new UNIT_DATA(recv.EvoUnit), false);
        }

        // 재료로 사용한 재료 변경.
        switch (CpUI_UnitEvolution.UIState)
        {
            case CpUI_UnitEvolution.eState.Evolution_BaseUnit:
            case CpUI_UnitEvolution.eState.Awaken_BaseUnit:
                // Up to 5 consumed entries are read, stopping at the first zero serial. A wCnt of
                // 0 clears the matching inventory slot with Init; otherwise it sets the remaining
                // stack count. Types 1 and 2 update User.Item, and type 0 and any other type
                // update User.Essence.
                for (int i = 0; i < 5; i++)
                {
                    if (recv.aMatItem[i].Serial == 0)
                        break;

                    switch (recv.byType)
                    {
                        case 1:
                        case 2:
                            for (int j = 0; j < User.Item.Count; j++)
                            {
                                if (User.Item[j].IsValid() == false)
                                    continue;

                                if (User.Item[j].m_Data.Serial == recv.aMatItem[i].Serial)
                                {
                                    if (recv.aMatItem[i].wCnt == 0)
                                        User.Item[j].Init();
                                    else
                                        User.Item[j].m_Data.nCount = recv.aMatItem[i].wCnt;
                                }
                            }
                            break;
                        case 0:
                        default:
                            for (int j = 0; j < User.Essence.Count; j++)
                            {
                                if (User.Essence[j].IsValid() == false)
                                    continue;

                                if (User.Essence[j].m_Data.Serial == recv.aMatItem[i].Serial)
                                {
                                    if (recv.aMatItem[i].wCnt == 0)
                                        User.Essence[j].Init();
                                    else
                                        User.Essence[j].m_Data.nCount = recv.aMatItem[i].wCnt;
                                }
                            }
                            break;
                    }                    
                }
                break;
            case CpUI_UnitEvolution.eState.Evolution_Material:
            case CpUI_UnitEvolution.eState.Awaken_Material:
                User.RemoveUnit(recv.MatUnit);
                m_MaterialUnit = 0;
                break;
        }

        // The panel goes back to the base step of the mode just used, and m_nStep restarts at 0.
        if (recv.byType == 2)
            CpUI_UnitEvolution.UIState = CpUI_UnitEvolution.eState.Awaken_BaseUnit;
        else
            CpUI_UnitEvolution.UIState = CpUI_UnitEvolution.eState.Evolution_BaseUnit;

        CpUI_UnitEvolution.m_nStep = 0;
    }

    /// <summary>
    /// Only needs the recipe table to be loaded; the click then goes through the full send and
    /// confirm flow.
    /// </summary>
    public static void ProcClickResultUnit(int nResultItemIdx)
    {
        if (m_EvolutionTbl == null)
            return;

        SendUnitEvolutionReq();
    }

    /// <summary>
    /// Only material indexes 0 to 2 of recipe slot 0 are accepted. The result unit's display root
    /// is hidden before the item tooltip opens on the right.
    /// </summary>
    public static void ProcSelectMaterialItem(int nMaterialIdx)
    {
        if (nMaterialIdx < 0 || nMaterialIdx >= 3)
            return;

        if (m_EvolutionTbl == null)
            return;

        CItemData tbl = ItemTbl.GetData(m_EvolutionTbl.aInfo[0].material.aItem[nMaterialIdx].code);
        if (tbl == null)
            return;


        CItem pResultTooltipItem = new CItem();
        pResultTooltipItem.m_Tbl = tbl;

        m_CpUI_UnitEvolution.m_ResultUnit.m_goPosRoot.gameObject.SetActive(false);

        TooltipItem.Show(pResultTooltipItem, TooltipItem.eUIState.UnitEvolution_Material, eTTSide.Right);
    }

    /// <summary>
    /// Looks up the base by m_lBaseUnit in pet or unit storage, following m_eUnit, and checks it
    /// against m_EvolutionTbl at result slot 0.
    /// </summary>
    public static bool CanEvolution()
    {        
        CUnitInfo BaseUnitInfo = null;
        switch (m_eUnit)
        {
            case eUnitDataType.Pet: BaseUnitInfo = User.GetPet(m_lBaseUnit); break;
            default: BaseUnitInfo = User.GetUnit(m_lBaseUnit); break;
        }

        if (BaseUnitInfo == null)
            return false;

        return CanEvolution(BaseUnitInfo, m_EvolutionTbl, 0);
    }        

    /// <summary>
    /// Returns true only when every check passes: the table exists; the base is valid, at its level
    /// cap and has an EvolutionCode equal to the table code; nResultIdx is 0 or 1; the user has
    /// enough gold; enough units are owned; and enough of the first material item is held.
    /// </summary>
    public static bool CanEvolution(CUnitInfo baseUnit, CEvolutionData makeTbl, int nResultIdx)
    {
        if (makeTbl == null)
            return false;
    
        if (baseUnit == null || baseUnit.IsValid() == false || CUnitInfo.CheckLvMax(baseUnit) == false || baseUnit.tbl.EvolutionCode != makeTbl.code)
            return false;

        if (nResultIdx < 0 || nResultIdx >= 2)
            return false;

        // GoldCheck.
        if (makeTbl.aInfo[nResultIdx].material.nGold > User.data.nMoney)
            return false;


        // base unit 갯수 체크.
        if (baseUnit.tbl.Code == makeTbl.aInfo[nResultIdx].material.unit)
        {
            int nCnt = 0;
            switch(m_eUnit)
            {
                case eUnitDataType.Pet:
                    nCnt = User.GetPetCnt(baseUnit.tbl);
                    break;
                default:
                    nCnt = User.GetUnitCnt(baseUnit.tbl);
                    break;
            }

            if (nCnt < 2)
                return false;
        }
        else
        {
            switch(m_eUnit)
            {
                case eUnitDataType.Pet:
                    {
                        if (User.GetPetCnt(baseUnit.tbl) < 1)
                            return false;

                        CUnitData _tb = UnitTbl.GetData(m_EvolutionTbl.aInfo[nResultIdx].material.unit);
                        if (_tb != null && User.GetPetCnt(_tb) < 1)
                            return false;
                    }
                    break;
                default:
                    {
                        if (User.GetUnitCnt(baseUnit.tbl) < 1)
                            return false;

                        CUnitData _tb = UnitTbl.GetData(m_EvolutionTbl.aInfo[nResultIdx].material.unit);
                        if (_tb != null && User.GetUnitCnt(_tb) < 1)
                            return false;
                    }
                    break;
            }
          
        }

        // Item Check.
        List<CMaterialInfo> aMaterialInfo = new List<CMaterialInfo>();

        // Only aItem slot 0 is gathered. Matching tables are merged by reference with their counts
        // summed, so the list holds one entry per distinct item.
        for (int i = 0; i < 1; i++)
        {
            CItemData tbl = ItemTbl.GetData(makeTbl.aInfo[nResultIdx].material.aItem[i].code);
            if (tbl == null)
                continue;

            bool bIsFind = false;
            for (int j = 0; j < aMaterialInfo.Count; j++)
            {
                if (aMaterialInfo[j].tbl == tbl)
                {
                    bIsFind = true;
                    aMaterialInfo[j].nCnt += makeTbl.aInfo[nResultIdx].material.aItem[i].nCnt;
                    break;
                }
            }

            if (bIsFind == false)
            {
                CMaterialInfo matInfo = new CMaterialInfo();
                matInfo.tbl = tbl;
                matInfo.nCnt = makeTbl.aInfo[nResultIdx].material.aItem[i].nCnt;

                aMaterialInfo.Add(matInfo);
            }
        }

        // Essences and ordinary items are counted from separate inventories, so the item type
        // picks which counter to ask.
        for (int i = 0; i < aMaterialInfo.Count; i++)
        {
            switch (aMaterialInfo[i].tbl.itemType)
            {
                case eItemType.Essence:                
                    // Item와 Essence 분류해서 체크해야 해서 필요.(UI의 경우도 필요하다. 하나의 UI에 표현하려면.)
                    if (User.GetEssenceCnt(aMaterialInfo[i].tbl) < aMaterialInfo[i].nCnt)
                        return false;
                    break;
                default:
                    if (User.GetItemCnt(aMaterialInfo[i].tbl) < aMaterialInfo[i].nCnt)
                        return false;
                    break;
            }
        }
                
        return true;
    }

    /// <summary>
    /// Same checks as CanEvolution, except the base needs level 70 or higher instead of CheckLvMax,
    /// and its AwakenCode must match the table code. The Legend-grade rule lives only in
    /// SendUnitEvolutionReq.
    /// </summary>
    public static bool CanArousal(CUnitInfo baseUnit, CEvolutionData makeTbl, int nResultIdx)
    {        
        if (makeTbl == null)
            return false;

        if (baseUnit == null || baseUnit.IsValid() == false || baseUnit.data.byLevel < 70 || baseUnit.tbl.AwakenCode != makeTbl.code)
            return false;

        if (nResultIdx < 0 || nResultIdx >= 2)
            return false;

        // GoldCheck.
        if (makeTbl.aInfo[nResultIdx].material.nGold > User.data.nMoney)
            return false;

        // base unit 갯수 체크.
        if (baseUnit.tbl.Code == makeTbl.aInfo[nResultIdx].material.unit)
        {
            int nCnt = 0;
            switch (m_eUnit)
            {
                case eUnitDataType.Pet:
                    nCnt = User.GetPetCnt(baseUnit.tbl);
                    break;
                default:
                    nCnt = User.GetUnitCnt(baseUnit.tbl);
                    break;
            }

            if (nCnt < 2)
                return false;
        }
        else
        {
            switch (m_eUnit)
            {
                case eUnitDataType.Pet:
                    {
                        if (User.GetPetCnt(baseUnit.tbl) < 1)
                            return false;

                        CUnitData _tb = UnitTbl.GetData(m_EvolutionTbl.aInfo[nResultIdx].material.unit);
                        if (_tb != null && User.GetPetCnt(_tb) < 1)
                            return false;
                    }
                    break;
                default:
                    {
                        if (User.GetUnitCnt(baseUnit.tbl) < 1)
                            return false;

                        CUnitData _tb = UnitTbl.GetData(m_EvolutionTbl.aInfo[nResultIdx].material.unit);
                        if (_tb != null && User.GetUnitCnt(_tb) < 1)
                            return false;
                    }
                    break;
            }

        }

        // Item Check.
        List<CMaterialInfo> aMaterialInfo = new List<CMaterialInfo>();

        for (int i = 0; i < 1; i++)
        {
            CItemData tbl = ItemTbl.GetData(makeTbl.aInfo[nResultIdx].material.aItem[i].code);
            if (tbl == null)
                continue;

            bool bIsFind = false;
            for (int j = 0; j < aMaterialInfo.Count; j++)
            {
                if (aMaterialInfo[j].tbl == tbl)
                {
                    bIsFind = true;
                    aMaterialInfo[j].nCnt += makeTbl.aInfo[nResultIdx].material.aItem[i].nCnt;
                    break;
                }
            }

            if (bIsFind == false)
            {
                CMaterialInfo matInfo = new CMaterialInfo();
                matInfo.tbl = tbl;
                matInfo.nCnt = makeTbl.aInfo[nResultIdx].material.aItem[i].nCnt;

                aMaterialInfo.Add(matInfo);
            }
        }

        for (int i = 0; i < aMaterialInfo.Count; i++)
        {
            switch (aMaterialInfo[i].tbl.itemType)
            {
                case eItemType.Essence:
                    // Item와 Essence 분류해서 체크해야 해서 필요.(UI의 경우도 필요하다. 하나의 UI에 표현하려면.)
                    if (User.GetEssenceCnt(aMaterialInfo[i].tbl) < aMaterialInfo[i].nCnt)
                        return false;
                    break;
                default:
                    if (User.GetItemCnt(aMaterialInfo[i].tbl) < aMaterialInfo[i].nCnt)
                        return false;
                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// Values are passed in as ints to ShowTooltipUnit; CNT only marks the count.
    /// </summary>
    public enum eTooltipState
    {
        material_unit_0 = 0,

        result_0,

        CNT
    }

    /// <summary>
    /// Only result_0 opens a tooltip, showing m_ResultUnit; material_unit_0 and any other value do
    /// nothing.
    /// </summary>
    public static void ShowTooltipUnit(int nValue)
    {
        switch ((eTooltipState)nValue)
        {
            case eTooltipState.material_unit_0:
                {
                    
                }
                break;
            case eTooltipState.result_0:
                {
                    TooltipUnit.Show(true, m_ResultUnit, TooltipUnit.eState.UnitInven);
                }
                break;
        }
    }

    /// <summary>
    /// Maps the clicked list row to an index in the popup's m_aInven and ignores indexes out of
    /// range or invalid entries. The popup's static m_eUIState decides whether the pick sets the
    /// base or the material. Both branches refresh the evolution panel and then close the popup.
    /// The Default state does nothing.
    /// </summary>
    public static void ProcClickInvenUnitPopUpSlot(int nUIIdx)
    {
        if (m_CpUI_InvenUnitPopUp == null || m_CpUI_UnitEvolution == null)
            return;

        int nDataIdx = m_CpUI_InvenUnitPopUp.m_CpUIList.GetDataIdx(nUIIdx);
        if (nDataIdx < 0 || nDataIdx >= CpUI_InvenUnitPopUp.m_aInven.Count)
            return;

        if (CpUI_InvenUnitPopUp.m_aInven[nDataIdx].IsValid() == false)
            return;

        switch (CpUI_InvenUnitPopUp.m_eUIState)
        {
            case CpUI_InvenUnitPopUp.eUIState.Default:
                break;
            case CpUI_InvenUnitPopUp.eUIState.PromotionEnableUnit:
                {
                    // A base pick keeps the current mode (awaken or evolve) but moves back to that
                    // mode's base step.
                    switch (CpUI_UnitEvolution.UIState)
                    {
                        case CpUI_UnitEvolution.eState.Awaken_BaseUnit:
                        case CpUI_UnitEvolution.eState.Awaken_Material:
                        case CpUI_UnitEvolution.eState.Awaken_Result:
                        case CpUI_UnitEvolution.eState.Awaken_Default:
                            CpUI_UnitEvolution.UIState = CpUI_UnitEvolution.eState.Awaken_BaseUnit;
                            break;
                        default:
                            CpUI_UnitEvolution.UIState = CpUI_UnitEvolution.eState.Evolution_BaseUnit;
                            break;
                    }                    

                    m_lBaseUnit = CpUI_InvenUnitPopUp.m_aInven[nDataIdx].data.Serial;

                    m_CpUI_UnitEvolution.UpdateUI();
                    m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(false, CpUI_InvenUnitPopUp.eUIState.Default);
                }
                break;
            case CpUI_InvenUnitPopUp.eUIState.PromotionMaterialUnit:
                {                    
                    // The mode is read before UIState is overwritten, so a material pick keeps the
                    // awaken or evolve mode.
                    CpUI_UnitEvolution.UIState = IsAwakenState() ? CpUI_UnitEvolution.eState.Awaken_Material : CpUI_UnitEvolution.eState.Evolution_Material;

                    m_MaterialUnit = CpUI_InvenUnitPopUp.m_aInven[nDataIdx].data.Serial;
                    
                    m_CpUI_UnitEvolution.UpdateUI();
                    m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(false, CpUI_InvenUnitPopUp.eUIState.Default);
                }
                break;
        }
    }

    public static void OpenInvenUnitPopUp(int nUIState)
    {
        // The static popup state is set to PromotionMaterialUnit before opening, while Show
        // receives nUIState as its own argument. Slot clicks read the static state.
        CpUI_InvenUnitPopUp.m_eUIState = CpUI_InvenUnitPopUp.eUIState.PromotionMaterialUnit;
        m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(true, (CpUI_InvenUnitPopUp.eUIState)nUIState);
    }

    public static void CloseInvenUnitPopUp()
    {
        // Restoring PromotionEnableUnit means the next slot click without OpenInvenUnitPopUp
        // selects a base unit.
        CpUI_InvenUnitPopUp.m_eUIState = CpUI_InvenUnitPopUp.eUIState.PromotionEnableUnit;
        m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(false, CpUI_InvenUnitPopUp.eUIState.Default);
    }

    /// <summary>
    /// nUIState is only passed on when the picker opens; nMaterialState values other than 0 and 1
    /// do nothing.
    /// </summary>
    public static void ClickMaterial(int nUIState, int nMaterialState)
    {
        switch(nMaterialState)
        {
            // State 0 goes back to the current mode's base step, and state 1 opens the material picker.
            case 0:
                CpUI_UnitEvolution.UIState = IsAwakenState() ? CpUI_UnitEvolution.eState.Awaken_BaseUnit : CpUI_UnitEvolution.eState.Evolution_BaseUnit;
                if(m_CpUI_UnitEvolution != null)
                {
                    m_CpUI_UnitEvolution.UpdateUI();
                }
                break;
            case 1:
                OpenInvenUnitPopUp(nUIState);
                break;
        }
    }

    /// <summary>
    /// True for each of the four Awaken states; every other state counts as evolution.
    /// </summary>
    private static bool IsAwakenState()
    {
        switch (CpUI_UnitEvolution.UIState)
        {
            case CpUI_UnitEvolution.eState.Awaken_BaseUnit:
            case CpUI_UnitEvolution.eState.Awaken_Material:
            case CpUI_UnitEvolution.eState.Awaken_Result:
            case CpUI_UnitEvolution.eState.Awaken_Default:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Called after the user confirms the warning box. The flag must be set before the call, or the
    /// send would only show the warning again.
    /// </summary>
    public static void CheckEvol()
    {
        m_bCheck = true;
        SendUnitEvolutionReq();
    }


    // 승급할 때, 무슨 재료가 무슨 용도로 사용되는지 판단하기 위한 클래스.
    public class CMaterialInfo
    {
        /// <summary>
        /// Item table reference, compared by reference when entries are merged; nCnt holds the
        /// summed required count.
        /// </summary>
        public CItemData tbl;
        public int nCnt;

        public CMaterialInfo()
        {
            tbl = null;
            nCnt = 0;
        }
    }
}
