/*
 * Shows a singleton popup that lists the player's units or pets, filtered for whatever mode the
 * caller opened it in. Show(true) loads the prefab on first use through LoadRes, which builds a
 * fixed pool of slot rows and registers UpdateUI_Slot_Unit as the list's row callback. UpdateUI
 * then sets the prompt text, stores the mode in m_eUIState and calls UpdateUI_UnitList, which
 * rebuilds the static m_aInven from User data using that mode's rules and redraws the list. The
 * filters read static selections on UnitEvolution, UnitSuccession, UnitTranscendence, UnitUpgrade
 * and the item-make popup, so those must be set before the popup is opened or refreshed.
 * Show(false) destroys the popup and clears the singleton, after which the static update and
 * lookup methods return early, while m_aInven and m_eUIState keep their last values.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class CpUI_InvenUnitPopUp : MonoBehaviour
{
	
	/// <summary>
	/// The single live instance. It is null until LoadRes finds the component, and null again after
	/// Show(false); every static method checks it before touching any UI.
	/// </summary>
	private static CpUI_InvenUnitPopUp m_This = null;

    /// <summary>
    /// Filtered units behind the visible rows, indexed by the data index the list control passes to
    /// UpdateUI_Slot_Unit. It is static, so it outlives the popup; UpdateUI_UnitList clears and
    /// refills it.
    /// </summary>
    public static List<CUnitInfo> m_aInven = new List<CUnitInfo>();

    public CpUIList m_CpUIList;
    public UIDraggablePanel m_DraggablePanel;

    [HideInInspector]
    public CpUI_UnitSlot[] m_aUnit = new CpUI_UnitSlot[BaseDefine.MAX_UNIT_USE_SLOT_NUM];

    /// <summary>
    /// Empty-result message. UpdateUI picks its text for the mode, and UpdateUI_UnitList shows it
    /// only when a filtered mode finds no units.
    /// </summary>
    public UILabel m_ulDefault;

    public UILabel m_ulTitle;

    /// <summary>
    /// Instantiates the popup from the asset bundle and stores its component in m_This. If the
    /// component is missing it logs and stops, so m_This stays null and no slots, list hookup or
    /// parenting happen.
    /// </summary>
    public static void LoadRes()
    {
        GameObject prefabPopUp = ResourceMgr.Instantiate("UI", "Inven_Unit_PopUp", eLoadType.AssetBundle);
        m_This = prefabPopUp.GetComponent<CpUI_InvenUnitPopUp>();
        if (m_This == null)
        {
            CpDebug.Log("UnitProfile is Nothing. Prefabs/UI/Inven_Unit_PopUp");
            return;
        }

        GameObject prafabSlot = ResourceMgr.Load("UI", "Inven_Unit_PopUp_Slot", eLoadType.AssetBundle) as GameObject;

        // Creates one row per slot under the list. Each row's name and its CpCmd Value[0] are set
        // to the loop index, so slot 3 is named "3" and carries 3.
        for (int i = 0; i < BaseDefine.MAX_UNIT_USE_SLOT_NUM; ++i)
        {
            GameObject objItem = GameObject.Instantiate(prafabSlot) as GameObject;
            objItem.transform.parent = m_This.m_CpUIList.transform;
            objItem.name = i.ToString();
            m_This.m_aUnit[i] = objItem.GetComponent<CpUI_UnitSlot>();
            objItem.GetComponent<CpCmd>().Value[0] = i;
            objItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }

        // Rows are parented before Init. The row callback takes a list (row) index and a data
        // index into m_aInven.
        m_This.m_CpUIList.Init();
        m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot_Unit;
        m_This.m_CpUIList.Reposition();

        // Attaches the popup under the UI clipping root at z -40 with unit scale, then resizes it
        // to the screen.
        prefabPopUp.transform.parent = UIMgr.UIClipping.transform;
        prefabPopUp.transform.localPosition = new Vector3(0, 0, -40);
        prefabPopUp.transform.localScale = Vector3.one;
        UIMgr.AdjustUISize(prefabPopUp); //비율대로 벽에 달허서 강제 조정
    }
	
	/// <summary>
	/// bShow false destroys the popup if one is open and always returns null. bShow true loads the
	/// popup if needed, applies the given state, then sorts the item inventory (eInven.eItem) and
	/// returns the instance, which is null if loading failed.
	/// </summary>
	public static CpUI_InvenUnitPopUp Show(bool bShow = true, eUIState state = eUIState.Default)
	{
		if( bShow == false )
		{
			if( m_This == null)
				return null;
			
			// Unity defers Destroy to the end of the frame. m_This is cleared at once so later
			// static calls treat the popup as closed.
			Destroy(m_This.gameObject);
			m_This = null;
			return null;
		}
		
		if( m_This == null)
			LoadRes();

		UpdateUI(state);

        // During the Item_Make_1 tutorial step the item sort is forced to date order, highest
        // first, before the sort runs.
        if (true == Tutorial.IsTutorialIng(eTutorial_1.Item_Make_1))
        {
            InvenSort.m_Sort_Item = eSortItem.Date;
            InvenSort.m_Sort_Item_HighLow = eHighLow.High;
        }

        InvenSort.Sort(eInven.eItem);

        return m_This;
	}

    /// <summary>
    /// Popup modes. Each value chooses a prompt in UpdateUI and a filter in UpdateUI_UnitList.
    /// Default lists unit slots with no filter, and neither method has a case for CNT.
    /// </summary>
    public enum eUIState
    {
        Default = 0
        , PromotionEnableUnit
        , PromotionMaterialUnit
        , SuccessionEnableUnit
        , SuccessionMaterialUnit
        , TranscendenceEnableUnit
        , TranscendenceMaterialUnit
        , ItemMakeMaterialUnit
        , LeaderUnitSelect
        , UnitUpgradeSelect
        , EnchantEnableUnit

        , CNT
    }

    /// <summary>
    /// Mode of the current list. Only UpdateUI writes it; UpdateUI_UnitList and ProcClickSlot read
    /// it, so calling UpdateUI_UnitList alone refilters with the last mode.
    /// </summary>
    public static eUIState m_eUIState = eUIState.Default;
    /// <summary>
    /// Returns before storing the state if the popup is not loaded. For Default and CNT the prompt
    /// text is left as it was. The title always gets the same key whatever the state, and the list
    /// is rebuilt with its scroll reset.
    /// </summary>
    public static void UpdateUI(eUIState state)
    {

        if (m_This == null)
        {
            return;
        }

        switch (state)
        {
            case eUIState.PromotionEnableUnit:
            case eUIState.PromotionMaterialUnit:   // Select Unit.

                // Pets get their own prompt. For units, any awaken state of the evolution screen
                // selects the awaken prompt instead of the upgrade one.
                if (UnitEvolution.m_eUnit == eUnitDataType.Pet)
                {

                    Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_PET35"), true);
                }
                else
                {
                    switch (CpUI_UnitEvolution.UIState)
                    {
                        case CpUI_UnitEvolution.eState.Awaken_BaseUnit:
                        case CpUI_UnitEvolution.eState.Awaken_Material:
                        case CpUI_UnitEvolution.eState.Awaken_Result:
                        case CpUI_UnitEvolution.eState.Awaken_Default:
                            Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_AROUSAL07"), true);

                            break;
                        default:
                            Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_MSG_UNITUPGRADE_06"), true);
                            break;
                    }
                }
                


                break;

            case eUIState.SuccessionEnableUnit:
            case eUIState.SuccessionMaterialUnit:

                if (UnitSuccession.m_eUnit == eUnitDataType.Pet)
                {

                    Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_PET33"), true);
                }
                else
                {
                    Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_SUCCESSION_03"), true);
                }
                break;


            // Transcendence base and material selection show the same pet or unit prompt.
            case eUIState.TranscendenceEnableUnit:

                if (UnitTranscendence.m_eUnit == eUnitDataType.Pet)
                {

                    Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_PET32"), true);
                }
                else
                {
                    Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_TRANSCENDENCE_03"), true);
                }
                break;
            case eUIState.TranscendenceMaterialUnit:

                if (UnitTranscendence.m_eUnit == eUnitDataType.Pet)
                {

                    Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_PET32"), true);
                }
                else
                {
                    Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_TRANSCENDENCE_03"), true);
                }
                break;
            case eUIState.EnchantEnableUnit:
                if (UnitTranscendence.m_eUnit == eUnitDataType.Pet)
                {

                    Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_PET32"), true);
                }
                else
                {
                    Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_TRANSCENDENCE_03"), true);
                }
                break;
            case eUIState.ItemMakeMaterialUnit:
                Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_ITEM_22_8"), true);
                break;

            // Leader and upgrade selection use the same key for the prompt as for the title.
            case eUIState.LeaderUnitSelect:
                Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_SUCCESSION_11"), true);
                break;

            case eUIState.UnitUpgradeSelect:
                Utility.SetTextWithFont(m_This.m_ulDefault, KW.Get("STR_SUCCESSION_11"), true);
                break;

        }

        Utility.SetTextWithFont(m_This.m_ulTitle, KW.Get("STR_SUCCESSION_11"), true);

        m_eUIState = state;

        UpdateUI_UnitList(true);
    }
	
	/// <summary>
	/// Clears m_aInven and refills it by scanning User slots under the rules for m_eUIState.
	/// Filtered modes hide the empty message first and show it again only if nothing qualifies.
	/// With bResetPos false, the list keeps its start line and item count, but every row is still
	/// redrawn.
	/// </summary>
	public static void UpdateUI_UnitList(bool bResetPos = true)
	{
		if( m_This == null)
			return ;

        m_aInven.Clear();
        
        switch (m_eUIState)
        {
            // No filter here, so data index i is the unit at User slot i.
            case eUIState.Default:
                { 

                for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
                {
                        m_aInven.Add(User.GetUnitAt(i));
                }

                }
                break;

            // Base candidates for promotion: valid, not the current base, at max level, not Legend
            // grade, and with evolution data for their EvolutionCode. The pet branch applies the
            // same rules to pet slots.
            case eUIState.PromotionEnableUnit:

            m_This.m_ulDefault.gameObject.SetActive(false);
            
            if(UnitEvolution.m_eUnit == eUnitDataType.Pet)
            {
                    // The base is looked up by serial and compared by reference to each slot's
                    // unit.
                    CUnitInfo petBase = User.GetPet(UnitEvolution.m_lBaseUnit);

                    for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
                    {
                        CUnitInfo unit = User.GetPetAt(i);

                        if (unit == null || unit.IsValid() == false)
                            continue;

                        if (petBase != null && petBase == unit)
                            continue;

                        if( !CUnitInfo.CheckLvMax( unit ) )
                            continue;

                        if (unit.tbl.grade == eGrade.Legend)
                            continue;

                        if (EvolutionDataTbl.GetData(unit.tbl.EvolutionCode) == null)
                            continue;

                        m_aInven.Add(unit);
                    }
            }
            else
            {
               CUnitInfo Base = User.GetUnit(UnitEvolution.m_lBaseUnit);
               
               // The awaken states use the opposite grade rule. Only Legend units of level 70 or
               // more that have data for their AwakenCode are listed.
               switch (CpUI_UnitEvolution.UIState)
               {
                   case CpUI_UnitEvolution.eState.Awaken_BaseUnit:
                   case CpUI_UnitEvolution.eState.Awaken_Material:
                   case CpUI_UnitEvolution.eState.Awaken_Result:
                   case CpUI_UnitEvolution.eState.Awaken_Default:
                   {
                       for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
                       {
                           CUnitInfo unit = User.GetUnitAt(i);

                           if (unit == null || unit.IsValid() == false)
                               continue;

                           if (Base != null && Base == unit)
                               continue;

                           if (unit.data.byLevel < 70)// 한계 레벨( Lv 70 )에 도달하지 못한 동료는 각성 진행 불가.
                               continue;

                           if (unit.tbl.grade != eGrade.Legend)
                               continue;

                           if (EvolutionDataTbl.GetData(unit.tbl.AwakenCode) == null)
                               continue;

                           m_aInven.Add(unit);
                       }
                   }
                       break;

                   // Ordinary evolution lists only units at max level that are not Legend and have
                   // evolution data.
                   default :
                       {
                           for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
                           {
                               CUnitInfo unit = User.GetUnitAt(i);

                               if (unit == null || unit.IsValid() == false)
                                   continue;

                               if (Base != null && Base == unit)
                                   continue;

                               if (!CUnitInfo.CheckLvMax(unit))
                                   continue;

                               if (unit.tbl.grade == eGrade.Legend)
                                   continue;

                               if (EvolutionDataTbl.GetData(unit.tbl.EvolutionCode) == null)
                                   continue;

                               m_aInven.Add(unit);
                           }
                       }
                       break;
               }
            }
            
            if (m_aInven.Count == 0)
            {
                m_This.m_ulDefault.gameObject.SetActive(true);
            }

            break;

        // Material candidates for promotion. If the base unit or its evolution data cannot be
        // found, the break skips the empty-message check, so the list stays empty with the message
        // hidden.
        case eUIState.PromotionMaterialUnit:

                m_This.m_ulDefault.gameObject.SetActive(false);
            CUnitInfo BaseUnit = User.GetUnit(UnitEvolution.m_lBaseUnit);
                if (BaseUnit == null)
                    break;

                CEvolutionData data = EvolutionDataTbl.GetData(BaseUnit.tbl.EvolutionCode);

                if (data == null)
                    break;

            for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
            {
                CUnitInfo unit = User.GetUnitAt(i);

                if (unit == null || unit.IsValid() == false)
                    continue;

                // Keeps a unit only if its base code is "Upslime00" and its grade is at least one
                // step above the base's. With a base of grade 2, a grade 3 unit passes because 2 >
                // 2 is false, and a grade 2 unit is skipped because 2 > 1.
                if ((int)BaseUnit.tbl.grade > (int)unit.tbl.grade - 1 || unit.tbl.strBaseCode != "Upslime00")
                    continue;

                m_aInven.Add(unit);
            }

            if (m_aInven.Count == 0)
            {
                m_This.m_ulDefault.gameObject.SetActive(true);
            }
            break;
            // Base candidates for succession. A pet must be valid, not the current base, at max
            // level and Legend grade. A unit must not be promoted and must not be a Legend already
            // at the Legend max level.
            case eUIState.SuccessionEnableUnit:
            m_This.m_ulDefault.gameObject.SetActive(false);
            CUnitInfo suceEnableUnit = null;

            if (UnitSuccession.m_eUnit == eUnitDataType.Pet)
            {
                suceEnableUnit = User.GetPet(UnitSuccession.m_lBaseUnit);

                for (int i = 0; i < BaseDefine.MAX_UNIT_PET_SLOT_NUM; ++i)
                {
                    CUnitInfo unit = User.GetPetAt(i);

                    if (unit == null || unit.IsValid() == false)
                        continue;

                    if (suceEnableUnit != null && suceEnableUnit == unit)
                        continue;

                    if( CUnitInfo.CheckLvMax( unit ) == false )
						continue;

					if( unit.tbl.grade != eGrade.Legend )
						continue;

                    m_aInven.Add(unit);
                }
            }
            else
            {
                suceEnableUnit = User.GetUnit(UnitSuccession.m_lBaseUnit);

                for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
                {
                    CUnitInfo unit = User.GetUnitAt(i);

                    if (unit == null || unit.IsValid() == false)
                        continue;

                    if (suceEnableUnit != null && suceEnableUnit == unit)
                        continue;

                    if( unit.data.byUpgrade > 0 )
						continue;
					
					// A Legend unit at GetMaxLevel(eGrade.Legend) is excluded. A Legend below that
					// level, or any non-Legend unit at any level, stays in the list.
					if( unit.data.byLevel == CUnitInfo.GetMaxLevel(eGrade.Legend) && unit.tbl.grade == eGrade.Legend )
						continue;

                    m_aInven.Add(unit);
                }
            }

            if (m_aInven.Count == 0)
            {
                m_This.m_ulDefault.gameObject.SetActive(true);
                // With no candidates, the remembered succession serial is reset to 0.
                UnitSuccession.m_PrevSerial = 0;
            }
            break;

        // Material candidates for succession. Both branches skip the base, the material already
        // chosen, party members, defense members and the leader unit.
        case eUIState.SuccessionMaterialUnit:
            m_This.m_ulDefault.gameObject.SetActive(false);
            CUnitInfo suceBaseUnit = null;
            CUnitInfo suceMtrUnit = null;

            if (UnitSuccession.m_eUnit == eUnitDataType.Pet)
            {
                suceBaseUnit = User.GetPet(UnitSuccession.m_lBaseUnit);
                suceMtrUnit = User.GetPet(UnitSuccession.m_MaterialUnit);

                for (int i = 0; i < BaseDefine.MAX_UNIT_PET_SLOT_NUM; ++i)
                {
                    CUnitInfo unit = User.GetPetAt(i);

                    if (unit == null || unit.IsValid() == false)
                        continue;

                    if (suceBaseUnit != null && suceBaseUnit == unit)
                        continue;

                    // Pet material must differ in kind from the base, and nothing is offered
                    // without a base. Human material must be the same kind.
                    if( suceBaseUnit == null || suceBaseUnit.tbl.strBaseCode ==  unit.tbl.strBaseCode) // 같은 펫 장착 불가
	            		continue;
					
					if( suceMtrUnit != null &&  suceMtrUnit == unit )
						continue;
						
					if( Party.IsPartyMember( unit ) || Party.IsDefenseMember( unit ) || unit.data.Serial == User.data.m_nLeaderUnitSerial )
						continue;

                    // For pets, both the base and the candidate must be at max level, and the
                    // candidate must be Legend.
                    if( CUnitInfo.CheckLvMax(suceBaseUnit) == false || CUnitInfo.CheckLvMax( unit ) == false )
						continue;
					
					if( unit.tbl.grade != eGrade.Legend )
						continue;
                        
                    

                    m_aInven.Add(unit);
                }
            }
            else
            {
                suceBaseUnit = User.GetUnit(UnitSuccession.m_lBaseUnit);
                suceMtrUnit = User.GetUnit(UnitSuccession.m_MaterialUnit);

                for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
                {
                    CUnitInfo unit = User.GetUnitAt(i);

                    if (unit == null || unit.IsValid() == false)
                        continue;

                    if (suceBaseUnit != null && suceBaseUnit == unit)
                        continue;

                    if( suceBaseUnit == null || suceBaseUnit.tbl.strBaseCode !=  unit.tbl.strBaseCode) // 같은 유닛 장착
						continue;
					
					if( suceMtrUnit != null && suceMtrUnit == unit )
						continue; 
						
					if( Party.IsPartyMember(unit) || Party.IsDefenseMember( unit ) || unit.data.Serial == User.data.m_nLeaderUnitSerial )
						continue;
						
					if( suceBaseUnit.data.byUpgrade > 0 || unit.data.byUpgrade > 0 )    // 진급 유닛 불가.
						continue;

                    // A unit is dropped only when both it and the base are at max level. If either
                    // is below max level, it stays.
                    if( CUnitInfo.CheckLvMax(suceBaseUnit) == true && CUnitInfo.CheckLvMax(unit) == true)    // 부모 레벨 최대 일시 유닛 최대 레벨인가.
                        continue;

                    m_aInven.Add(unit);
                }
            }

            if (m_aInven.Count == 0)
            {
                m_This.m_ulDefault.gameObject.SetActive(true);
            }

            break;

            // Base candidates for transcendence. Pets may be any valid pet except the base. Units
            // must be Legend and at max level. In both branches, units with byUpgrade of 5 are
            // excluded.
            case eUIState.TranscendenceEnableUnit:

                m_This.m_ulDefault.gameObject.SetActive(false);
                CUnitInfo tranEnableBase = null;
                   

                if (UnitTranscendence.m_eUnit == eUnitDataType.Pet)
                    {
                        for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
                            {
                                CUnitInfo unit = User.GetPetAt(i);

                                if (unit == null || unit.IsValid() == false)
                                    continue;

                                    tranEnableBase = User.GetPet(UnitTranscendence.m_lBaseUnit);
                                    if (tranEnableBase != null && tranEnableBase == unit)
                                        continue;

                                    if( unit.data.byUpgrade == 5 )    // 초월 최대 레벨 불가.
                                        continue;
                               
                                m_aInven.Add(unit);
                            }
                    }
                    else
                    {
                        for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
                            {
                                CUnitInfo unit = User.GetUnitAt(i);

                                if (unit == null || unit.IsValid() == false)
                                    continue;                

                                if (CUnitInfo.CheckLvMax(unit) == false)
                                    continue;

                                if (unit.tbl.grade != eGrade.Legend)
                                    continue;

                                 if( unit.data.byUpgrade == 5 )    // 초월 최대 레벨 불가.
                                        continue;
                              
                                m_aInven.Add(unit);
                            }
                    }
        
                    if (m_aInven.Count == 0)
                    {
                        m_This.m_ulDefault.gameObject.SetActive(true);
                        // With no candidates, the remembered transcendence serial is reset to 0.
                        UnitTranscendence.m_PrevSerial = 0;
                    }

                break;

            // Material candidates for transcendence. Each must share the base's base code, must
            // not be promoted, must not be the base or the chosen material, and must not be in the
            // party, the defense team or the leader slot. The unit branch also requires Legend
            // grade.
            case eUIState.TranscendenceMaterialUnit:
                    m_This.m_ulDefault.gameObject.SetActive(false);
                CUnitInfo tranBase = null;
                CUnitInfo tranMaterial = null;

                if (UnitTranscendence.m_eUnit == eUnitDataType.Pet)
                    {

                        for (int i = 0; i < BaseDefine.MAX_UNIT_PET_SLOT_NUM; ++i)
                            {
                               CUnitInfo unit = User.GetPetAt(i);

                                if (unit == null || unit.IsValid() == false)
                                    continue;

                                tranBase = User.GetPet(UnitTranscendence.m_lBaseUnit);
                                tranMaterial = User.GetPet(UnitTranscendence.m_MaterialUnit);

                                if (tranBase != null && tranBase == unit)
                                    continue;

                                if( tranMaterial != null &&  tranMaterial == unit )
				                    continue;

                                if( unit.data.Serial == tranBase.data.Serial)
						            continue;

                                if (unit.tbl.strBaseCode != tranBase.tbl.strBaseCode)
								    continue;
					
						        if( Party.IsPartyMember( unit ) || Party.IsDefenseMember( unit ) || unit.data.Serial == User.data.m_nLeaderUnitSerial )
							        continue;

                                if (unit.data.byUpgrade > 0)    // 진급 유닛 불가.
                                    continue;

                                m_aInven.Add(unit);
                            }
                    }
                    else
                    {
                        tranBase = User.GetUnit(UnitTranscendence.m_lBaseUnit);
                        tranMaterial = User.GetUnit(UnitTranscendence.m_MaterialUnit);

                        for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
                            {
                                CUnitInfo unit = User.GetUnitAt(i);

                                if (unit == null || unit.IsValid() == false)
                                    continue;                
                                
                                if (tranBase != null && tranBase == unit)
                                    continue;

                                if (tranMaterial != null && tranMaterial == unit)
                                    continue;
                                
                                if (unit.tbl.grade != eGrade.Legend)
						            continue;

                                if (unit.data.Serial == tranBase.data.Serial)
                                    continue;

                                // Skips a unit only when its base code differs and its Code is not
                                // "EventCh04", so a unit with that Code passes even if its base
                                // code differs.
                                if (unit.tbl.strBaseCode != tranBase.tbl.strBaseCode
                                    && unit.tbl.Code != "EventCh04"
                                    )
                                    continue;
                                
					            if( Party.IsPartyMember(unit) || Party.IsDefenseMember( unit ) || unit.data.Serial == User.data.m_nLeaderUnitSerial )
						            continue;

                                if (unit.data.byUpgrade > 0)    // 진급 유닛 불가.
                                    continue;

                                m_aInven.Add(unit);
                            }
                    }

                    if (m_aInven.Count == 0)
                    {
                        m_This.m_ulDefault.gameObject.SetActive(true);
                    }
                break;

            // Lists every valid unit except the current leader. If the leader cannot be resolved
            // or has no table, the loop breaks on its first pass, and the empty message is shown.
            case eUIState.EnchantEnableUnit:
                    m_This.m_ulDefault.gameObject.SetActive(false);
		
		            CUnitInfo SelectBase = User.GetUnit(User.data.m_nLeaderUnitSerial);

                        for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
                        {
                            CUnitInfo unitSlot = User.GetUnitAt(i);
                            if (SelectBase == null || SelectBase.tbl == null)
                                break;
                            if (unitSlot == null || unitSlot.IsValid() == false)
                                continue;

                            if (SelectBase.data.Serial == unitSlot.data.Serial)
                                continue;

                            m_aInven.Add(unitSlot);
                        }

                        if (m_aInven.Count == 0)
                        {
                            m_This.m_ulDefault.gameObject.SetActive(true);

                        }
                       
                break;



            // Material for item making: copies with the same table Code as the unit chosen in the
            // item-make popup, excluding that unit itself by serial and any party, defense or
            // leader unit. The item-make popup instance must exist. If its unit is missing, the
            // break skips the empty-message check.
            case eUIState.ItemMakeMaterialUnit:
                {
                    m_This.m_ulDefault.gameObject.SetActive(false);

                    CUnitInfo cp1 = CpUI_ItemMake_Popup.m_This.m_UnitInfo;

                    if (cp1 == null || cp1.tbl == null)
                        break;

                    for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
                    {
                        CUnitInfo cp2 = User.GetUnitAt(i);

                        if (cp2 == null || cp2.IsValid() == false)
                            continue;
                        if (Party.IsPartyMember(cp2) || Party.IsDefenseMember(cp2) || cp2.data.Serial == User.data.m_nLeaderUnitSerial)
                            continue;

                        if (cp1.data.Serial == cp2.data.Serial)
                            continue;
                        if (cp1.tbl.Code != cp2.tbl.Code)
                            continue;

                        m_aInven.Add(cp2);
                    }

                    if (m_aInven.Count == 0)
                    {
                        m_This.m_ulDefault.gameObject.SetActive(true);
                    }
                }
                break;

            // Same rule as enchant: every valid unit except the leader. The list stays empty, with
            // the message shown, if the leader cannot be resolved.
            case eUIState.LeaderUnitSelect:
                m_This.m_ulDefault.gameObject.SetActive(false);

                CUnitInfo LeaderBase = User.GetUnit(User.data.m_nLeaderUnitSerial);

                for (int i = 0; i < BaseDefine.MAX_UNIT_SLOT_NUM; ++i)
                {
                    CUnitInfo unitSlot = User.GetUnitAt(i);
                    if (LeaderBase == null || LeaderBase.tbl == null)
                        break;
                    if (unitSlot == null || unitSlot.IsValid() == false)
                        continue;

                    if (LeaderBase.data.Serial == unitSlot.data.Serial)
                        continue;

                    m_aInven.Add(unitSlot);
                }

                if (m_aInven.Count == 0)
                {
                    m_This.m_ulDefault.gameObject.SetActive(true);
                }

                break;

            // Only the pet mode adds entries: pets below max level other than the upgrade base,
            // matched by serial. This case never changes the empty message, so it keeps whatever
            // visibility it already had.
            case eUIState.UnitUpgradeSelect:
                // 만약 펫 상황이다.
                if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet )
                {
                    for (int i = 0; i < BaseDefine.MAX_UNIT_PET_SLOT_NUM; ++i)
                    {
                        CUnitInfo unitSlot = User.GetPetAt(i);
                        if (unitSlot.tbl == null)
                            continue;
                        if ( CUnitInfo.CheckLvMax(unitSlot) == false && UnitUpgrade.m_lBaseUnit != unitSlot.data.Serial)
                        {
                            m_aInven.Add(unitSlot);
                        }
                    }
                }
                break;

        }

        // A full reset puts the list back at the first line and sets the row count to the new
        // number of entries.
        if( bResetPos == true)
        {
            m_This.m_CpUIList.m_nStartLineIdx = 0;
            m_This.m_CpUIList.m_nItemCnt = m_aInven.Count;
            m_This.m_CpUIList.Reposition();
        }

        // Every visible row is redrawn through UpdateUI_Slot_Unit, and the drag panel is reset
        // even when bResetPos is false.
        m_This.m_CpUIList.UpdateListAll();
        m_This.m_DraggablePanel.ResetPosition();
    }

    /// <summary>
    /// Row callback from the list control. A list index outside the pool is logged and ignored. A
    /// data index outside byUnitSlotCnt or m_aInven, or an invalid unit, hides the row; with 5
    /// entries, data index 7 is hidden. Otherwise the row shows the unit.
    /// </summary>
    public void UpdateUI_Slot_Unit(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aUnit.Length)
        {
            CpDebug.Log(nListIdx);
            return;
        }

        if (nDataIdx < 0 || nDataIdx >= User.data.byUnitSlotCnt)
        {
            m_aUnit[nListIdx].gameObject.SetActive(false);
            return;
        }

        if (nDataIdx >= m_aInven.Count || m_aInven[nDataIdx].IsValid() == false)
        {
            m_aUnit[nListIdx].gameObject.SetActive(false);
            return;
        }

        m_aUnit[nListIdx].gameObject.SetActive(true);

        m_aUnit[nListIdx].UpdateUI(m_aInven[nDataIdx]);

        // 파티에 포진하고 있는 유닛인가.
        if (Party.IsPartyMember(m_aInven[nDataIdx]))
        {
            // Party members get the party mark sprite. The leader marker is hidden in both
            // branches.
            m_aUnit[nListIdx].m_party.enabled = true;
                m_aUnit[nListIdx].m_party.spriteName = "Img_MarkParty";

                m_aUnit[nListIdx].m_leader.gameObject.SetActive(false);
            
        }
        else
        {
            m_aUnit[nListIdx].m_party.enabled = false;

                m_aUnit[nListIdx].m_leader.gameObject.SetActive(false);
        }

        // The selection mask is always hidden in this popup.
        m_aUnit[nListIdx].m_mask.gameObject.SetActive(false);


    }

    /// <summary>
    /// Turns a clicked row index into a data index through the list. It returns if the popup is
    /// closed, the index is outside m_aInven, or the unit is invalid.
    /// </summary>
    public static void ProcClickSlot(int nUIIdx)
    {
        if (m_This == null)
        {
            return;
        }

        int nDataIdx = m_This.m_CpUIList.GetDataIdx(nUIIdx);

        if (nDataIdx < 0 || nDataIdx >= m_aInven.Count)
        {
            return;
        }

        if (m_aInven[nDataIdx].IsValid() == false)
        {
            return;
        }


        switch (m_eUIState)
        {
            case eUIState.Default:
                //기능 없음
                break;

            case eUIState.PromotionEnableUnit:
                break;

            case eUIState.PromotionMaterialUnit:
                break;
        }

        

        
    }

    /// <summary>
    /// Uses the same row-to-data mapping as ProcClickSlot. It returns null if the popup is closed,
    /// the index falls outside m_aInven, or the unit there is invalid; otherwise it returns that
    /// entry.
    /// </summary>
    public static CUnitInfo GetUnitByUIIdx(int nUIIdx)
    {
        if (m_This == null)
        {
            return null;
        }

        int nDataIdx = m_This.m_CpUIList.GetDataIdx(nUIIdx);

        if (nDataIdx < 0 || nDataIdx >= m_aInven.Count)
        {
            return null;
        }

        if (m_aInven[nDataIdx].IsValid() == false)
        {
            return null;
        }

        return m_aInven[nDataIdx];
    }

   
	
}
