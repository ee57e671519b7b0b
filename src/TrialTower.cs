/*
 * Drives the trial tower screen. It builds a floor list per difficulty from the stage table,
 * scrolls a view that shows five floors per page, checks a party or a unit against a stage's six
 * entry conditions, turns those conditions into text, and starts a run. All state is static and
 * shared, chiefly the difficulty in m_eTrialTowerLevel, the page in m_nViewFloor, the chosen stage
 * in m_CurTrialTowerData and the UI handle that Show stores. TrialNormalData and TrialHardData
 * must fill the lists before SelectFloor or Enter_Party_TrialTower index them, and Show must run
 * before any method that touches m_CpUI_TrialTower. Scrolling moves three parallax layers, three
 * recycled tower textures and three recycled entrance objects together, and CurTowerView rebuilds
 * the layer positions for a given floor.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrialTower
{
    /// <summary>
    /// Enter_Party_TrialTower fills this from the floor list only while it is still null, so a
    /// value set earlier is kept. TrialConditionString reads it with no null check, so it must be
    /// set before that call.
    /// </summary>
    public static CStageData m_CurTrialTowerData;//서버가 체크
    /// <summary>
    /// Written by CurTrialTowerIdx and by Enter_Party_TrialTower. CurTrialTowerIdx returns it and
    /// keeps the old value when the level matches none of its cases.
    /// </summary>
    static CStageData m_TrialTowerData;          //현재 들어갈 데이터

    /// <summary>
    /// TrialNormalData and TrialHardData add 50 entries in floor order. List index i holds floor
    /// number i + 1 and the stage whose index is the start floor's wIdx plus i.
    /// </summary>
    public static List<CCTrialTower> m_TrialNormalList = new List<CCTrialTower>();
    public static List<CCTrialTower> m_TrialHardList = new List<CCTrialTower>();

    /// <summary>
    /// Set by Show. Nearly every other method dereferences it with no null check.
    /// </summary>
    public static CpUI_TrialTower m_CpUI_TrialTower = null;
    /// <summary>
    /// Selects which list, start-floor key and user progress field the methods use, and ModeSelect
    /// changes it. CNT matches no switch case here, so with it the switches do nothing.
    /// </summary>
    public static eTrialTowerLevel m_eTrialTowerLevel = eTrialTowerLevel.Normal;
    public static int m_nTrialFloor = 0;
    /// <summary>
    /// CurTrialTowerIdx stores the absolute stage index here, which is the start floor's wIdx plus
    /// the floor. Enter_Party_TrialTower sends it as a ushort.
    /// </summary>
    public static int m_nCurTrialFloor = 0;//0~49
    public enum eTrialTowerLevel
    {
        Normal,         //  일반
        Hard,           //  고급
        CNT
    }
    /// <summary>
    /// Target positions of the three background layers. TrialTowerUp and TrialTowerDown shift their
    /// y by fixed steps, and CurTowerView overwrites them with a page's values. These starting
    /// values equal page 0's values there.
    /// </summary>
    public static Vector3 m_vIsLand	    = new Vector3(-59f, 253f, 0);
    public static Vector3 m_vTree       = new Vector3(-497f, -373f, -1.45f);
    public static Vector3 m_vMountine   = new Vector3(249f, -213f, 0);
    /// <summary>
    /// Tower texture points lie 662 apart on y: -1687, -1025, then -363 with no field, 299 and 961.
    /// TowerSwapUp and TowerSwapDown compare textures against these points and tween by exactly
    /// 662, so changing one spacing breaks the recycling.
    /// </summary>
    public static Vector3 m_vConstTower0 = new Vector3(-288f, -1687, 0);
    public static Vector3 m_vConstTower1 = new Vector3(-288f, -1025, 0);
    public static Vector3 m_vConstTower3 = new Vector3(-288f, 299, 0);
    public static Vector3 m_vConstTower4 = new Vector3(-288f, 961, 0);
    /// <summary>
    /// Entrance points lie 700 apart on y, from -1400 to 1400. TowerEntranceUp and
    /// TowerEntranceDown compare against them and move by exactly 700.
    /// </summary>
    public static Vector3 m_vConstTowerEntrance0 = new Vector3(0f, -1400f, -1f);
    public static Vector3 m_vConstTowerEntrance1 = new Vector3(0f, -700f, -1f);
    public static Vector3 m_vConstTowerEntrance2 = new Vector3(0f, 0, -1f);
    public static Vector3 m_vConstTowerEntrance3 = new Vector3(0f, 700, -1f);
    public static Vector3 m_vConstTowerEntrance4 = new Vector3(0f, 1400f, -1f);
    public static string m_strDebuff = string.Empty;
    /// <summary>
    /// Current view page, 0 to 9 as bounded by TrialTowerUp and TrialTowerDown. Each page covers
    /// five floors, so page p shows list indices 5p to 5p + 4.
    /// </summary>
    public static int m_nViewFloor = 0;
    public static int m_nSelectFloor = 0;
    public static long m_tTrialTime = 0;
    /// <summary>
    /// Stores whatever CpUI_TrialTower.Show returns, so later calls use the handle from the latest
    /// Show call, including one made with bShow false.
    /// </summary>
    public static void Show(bool bShow)
    {
        m_CpUI_TrialTower = CpUI_TrialTower.Show(bShow);
    }

    /// <summary>
    /// Checks the chosen floor for the current difficulty and, if it passes, installs it as the
    /// active stage and sends the explorer info request. Each failed check opens a one-button
    /// message box and returns before any state changes.
    /// </summary>
    public static void Enter_Party_TrialTower()
    {
        switch(m_eTrialTowerLevel)
        {
            case eTrialTowerLevel.Normal:
                // Falls back to the floor that matches the user's stored Normal progress only when
                // no floor was chosen. The progress value is used directly as a list index.
                if(m_CurTrialTowerData == null)
                {
                    m_CurTrialTowerData = m_TrialNormalList[(int)User.data.wTrialtower_normal].m_aTrialTowerData;
                }
                // The chosen floor's offset is its wIdx minus the first floor's wIdx, and entry
                // needs this offset to equal the user's progress exactly. Example: with TowerN000
                // at wIdx 1000 and a chosen wIdx of 1003, progress 3 passes, progress 2 gets the
                // first message and progress 4 the second.
                CStageData NstartFloor = StageTbl.GetData("TowerN000");
                if (User.data.wTrialtower_normal < m_CurTrialTowerData.wIdx - NstartFloor.wIdx)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_54"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox); return;
                }
                if (User.data.wTrialtower_normal > m_CurTrialTowerData.wIdx - NstartFloor.wIdx)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_TRIALTOWER01"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox); return;
                }
                // This check runs only after the floor matches, and it refuses entry when
                // byTrialtower_NCnt is zero.
                if (User.data.byTrialtower_NCnt == 0)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_WANTED01"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox); return;
                }
                break;
            // Mirrors the Normal branch, using the hard list, the TowerH000 start floor,
            // wTrialtower_hard and byTrialtower_HCnt.
            case eTrialTowerLevel.Hard:
                if (m_CurTrialTowerData == null)
                {
                    m_CurTrialTowerData = m_TrialHardList[(int)User.data.wTrialtower_hard].m_aTrialTowerData;
                }
                CStageData HstartFloor = StageTbl.GetData("TowerH000");
                if (User.data.wTrialtower_hard < m_CurTrialTowerData.wIdx - HstartFloor.wIdx)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_54"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox); return;
                }
                if (User.data.wTrialtower_hard > m_CurTrialTowerData.wIdx - HstartFloor.wIdx)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_TRIALTOWER01"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox); return;
                }
                if (User.data.byTrialtower_HCnt == 0)
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_WANTED01"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox); return;
                }
                break;
        }
        // The local is named Stage, which hides the Stage type here, so global:: is needed to
        // reach the type's static m_Stage. TrialEnterCheck(long) later reads this same
        // Stage.m_Stage.tbl.
        CStage Stage = new CStage();
        Stage.tbl = m_CurTrialTowerData;
        m_TrialTowerData = Stage.tbl;
        global::Stage.m_Stage = Stage;

        Party.m_nCurrentStageIndex = 0;
        
        //	던전의 시작지점 : -1 , 던전에서의 에스컵 시작 지점 : 0
        CpUI_PartyEx.UIState = CpUI_PartyEx.eState.EnterTrialTower;
        
        // Sent last, after the stage, the index and the UI state are in place. The floor sent is
        // the absolute index last written to m_nCurTrialFloor by CurTrialTowerIdx; it is not
        // derived from m_CurTrialTowerData here.
        Party.SendExplorerInfoReq((ushort)m_nCurTrialFloor);              //  던전정보 받아오기
    }

    /// <summary>
    /// Turns a zero-based floor offset into the absolute stage index for the current difficulty,
    /// stores it in m_nCurTrialFloor and looks that stage up. Offsets above 49 are clamped;
    /// negative offsets are not. Example: TowerH000 at wIdx 500 and nCurFloor 12 give 512, and
    /// stage 512 is returned.
    /// </summary>
    public static CStageData CurTrialTowerIdx(int nCurFloor)
    {
        CStageData resetIdx = null;
        switch(m_eTrialTowerLevel)
        {
            case eTrialTowerLevel.Normal:
                resetIdx = StageTbl.GetData("TowerN000");
                if( nCurFloor > 49 )
                {   //  이렇게 될 경우가 없겠지만 혹시 모르니..
                    nCurFloor = 49;
                }
                // The sum is an int and is cast to ushort only for the lookup, so m_nCurTrialFloor
                // keeps the uncast value.
                m_nCurTrialFloor = resetIdx.wIdx + nCurFloor;
                m_TrialTowerData = StageTbl.GetData((ushort)m_nCurTrialFloor);
                break;
            case eTrialTowerLevel.Hard:
                resetIdx = StageTbl.GetData("TowerH000");
                if( nCurFloor > 49 )
                {   //  이렇게 될 경우가 없겠지만 혹시 모르니..
                    nCurFloor = 49;
                }
                m_nCurTrialFloor = resetIdx.wIdx + nCurFloor;
                m_TrialTowerData = StageTbl.GetData((ushort)m_nCurTrialFloor);
                break;
        }
        // For a level that matches no case, nothing is looked up and the previous m_TrialTowerData
        // is returned.
        return m_TrialTowerData;
    }
    /// <summary>
    /// Adds 50 entries built from the 50 consecutive stage indices that start at TowerN000's wIdx,
    /// numbered floor 1 to 50. Each lookup uses a ushort cast of the sum.
    /// </summary>
    public static void TrialNormalData()
    {
        if (m_TrialNormalList.Count > 50)
            return;
        
        CStageData nStartFloor = StageTbl.GetData("TowerN000");
        for (int i = 0; i < 50; i++)
        {
            CCTrialTower cCTT = new CCTrialTower();
            cCTT.m_aTrialTowerData = StageTbl.GetData( (ushort)(nStartFloor.wIdx + i) );
            cCTT.m_nFloor = i + 1;
            m_TrialNormalList.Add(cCTT);
        }
    }

    /// <summary>
    /// Works like TrialNormalData but starts from TowerH000 and fills m_TrialHardList, so both
    /// lists share the index-to-floor mapping that SelectFloor relies on.
    /// </summary>
    public static void TrialHardData()
    {
        if (m_TrialHardList.Count > 50)
            return;

        CStageData hStartFloor = StageTbl.GetData("TowerH000");
        for (int i = 0; i < 50; i++)
        {
            CCTrialTower cCTT = new CCTrialTower();
            cCTT.m_aTrialTowerData = StageTbl.GetData((ushort)(hStartFloor.wIdx + i));
            cCTT.m_nFloor = i + 1;
            m_TrialHardList.Add(cCTT);
        }
    }

    /// <summary>
    /// Maps a slot on the visible page to the list index nValue + m_nViewFloor * 5 and shows that
    /// floor's stage in the info panel, then refreshes the selection arrow. Example: page 3 and
    /// slot 2 give index 17, which holds floor 18.
    /// </summary>
    public static void SelectFloor(int nValue)
    {
        // A negative index returns here, before the panel or the arrow is touched.
        if( nValue + (m_nViewFloor * 5) < 0)
        {
            return;
        }

        switch(m_eTrialTowerLevel)
        {
            case eTrialTowerLevel.Normal:
                m_CpUI_TrialTower.Update_Info(m_TrialNormalList[nValue + (m_nViewFloor * 5)].m_aTrialTowerData);
                break;
            case eTrialTowerLevel.Hard:
                m_CpUI_TrialTower.Update_Info(m_TrialHardList[nValue + (m_nViewFloor * 5)].m_aTrialTowerData);
                break;
        }

        m_CpUI_TrialTower.Update_SelectArrow();
    }

    /// <summary>
    /// Scrolls the view up one page. It shifts the three background layers down, recycles and
    /// slides the tower textures and entrances, then increments m_nViewFloor and refreshes the UI
    /// with the new page. Every move takes 0.5 seconds with EaseOut.
    /// </summary>
    public static void TrialTowerUp()
    {   //  창조의 탑 올리기
        
        // The check runs before the increment, so one more step is allowed from page 8 and the
        // view stops at page 9. That gives pages 0 to 9, covering 50 floors at five per page.
        if( m_nViewFloor > 8 )
        {   //  최대 9개층
            return;
        }

        // Each layer moves by a different amount per step: island 40, mountain 80, tree 180. This
        // gives a parallax effect. CurTowerView uses the same steps, so these values must change
        // together.
        m_vIsLand.y -= 40f;
        // Each field holds the tween's target rather than the on-screen position, so repeated
        // steps add up from the last target.
        CpTweenCmd.Position(m_CpUI_TrialTower.m_utStoneIsland.gameObject, 0.5f, m_vIsLand, 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
        m_vMountine.y -= 80f;
        CpTweenCmd.Position(m_CpUI_TrialTower.m_utMountine.gameObject, 0.5f, m_vMountine, 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
        m_vTree.y -= 180f;
        CpTweenCmd.Position(m_CpUI_TrialTower.m_utTree.gameObject, 0.5f, m_vTree, 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);

        // The swap helpers run before m_nViewFloor changes, and EntranceEachUpdate and Update_UI
        // then receive the new page value.
        TowerSwapUp();
        TowerEntranceUp();

        m_nViewFloor++;

        m_CpUI_TrialTower.EntranceEachUpdate(m_nViewFloor);     //  ui 반전처리
        m_CpUI_TrialTower.Update_UI(m_nViewFloor);          
    }
    /// <summary>
    /// Reverses TrialTowerUp step for step, adding back the same layer offsets, but the layer
    /// tweens use Linear instead of EaseOut. It stops at page 0.
    /// </summary>
    public static void TrialTowerDown()
    {   //  창조의 탑 내리기
        if (m_nViewFloor < 1)
        {
            return;
        }

        m_vIsLand.y += 40f;
        CpTweenCmd.Position(m_CpUI_TrialTower.m_utStoneIsland.gameObject, 0.5f, m_vIsLand, 0, UITweener.Method.Linear, UITweener.Style.Once, false);
        m_vMountine.y += 80f;
        CpTweenCmd.Position(m_CpUI_TrialTower.m_utMountine.gameObject, 0.5f, m_vMountine, 0, UITweener.Method.Linear, UITweener.Style.Once, false);
        m_vTree.y += 180f;
        CpTweenCmd.Position(m_CpUI_TrialTower.m_utTree.gameObject, 0.5f, m_vTree, 0, UITweener.Method.Linear, UITweener.Style.Once, false);

        // TowerSwapDown and TowerEntranceDown move the top object to the bottom before everything
        // slides up.
        TowerSwapDown();
        TowerEntranceDown();

        m_nViewFloor--;

        m_CpUI_TrialTower.EntranceEachUpdate(m_nViewFloor);     //  ui 반전처리
        m_CpUI_TrialTower.Update_UI(m_nViewFloor);           
    }

    /// <summary>
    /// Returns false when the stored progress for the current difficulty is at or above nValue,
    /// otherwise true; a level that matches no case also gives true. Example: with progress 12,
    /// nValue 12 gives false and nValue 13 gives true.
    /// </summary>
    public static bool IsClearCheck(int nValue)
    {   
        //  진입조건 Check
        switch (m_eTrialTowerLevel)
        {
            case eTrialTowerLevel.Normal:
                //  진입할 층수 와 유저정보 비교
                if (User.data.wTrialtower_normal >= nValue)
                {
                    return false;
                }
                break;
            case eTrialTowerLevel.Hard:
                //  진입할 층수 와 유저정보 비교
                if (User.data.wTrialtower_hard >= nValue)
                {
                    return false;
                }
                break;
        }

        return true;
    }

    /// <summary>
    /// Checks the temporary party against the stage's six conditions in aEventRate, where a
    /// negative value turns a condition off. It returns false on the first failed condition and
    /// true when none fails.
    /// </summary>
    public static bool TrialEnterCheck(CStageData tbl)
    {   // 진입조건 체크
        // aUnits is indexed by party slot, so empty slots stay null and every per-unit check skips
        // them. count adds each slot whose unit is set, even if User.GetUnit finds no info for its
        // serial.
        CUnitInfo[] aUnits = new CUnitInfo[5];
        int count = 0;
        // Reads exactly five slots, so CurParty must have at least five entries.
        for (int slot = 0; slot < 5; ++slot)
        {
            if (Party.m_TempParty.CurParty[slot].unit == null)
                continue;
            count++;
            aUnits[slot] = User.GetUnit(Party.m_TempParty.CurParty[slot].serial);
        }

        // Conditions are read in order from 0 to 5: head count, unitDataType, class, gender,
        // attackType and attribute. Conditions 1, 3 and 4 exclude, so any unit whose field equals
        // the value fails the whole party.
        for (int i = 0; i < 6; i++)
        {//  몇번째 조건인지에 대한 체크
            if (tbl.aEventRate[i] < 0)
                continue;



            switch (i)
            {   //  뭐가 몇인지


                case 0:  //  진입조건 인원체크
                    // The head count must match exactly; it is not a limit. A value of 3 rejects
                    // both 2 and 4 units.
                    if (tbl.aEventRate[i] != count)
                    {
                        return false;
                    }
                    break;
                case 1: //  태생구분.
                    for (int slot = 0; slot < 5; ++slot)
                    {
                        if (aUnits[slot] == null)
                            continue;
                        if (tbl.aEventRate[i] == (int)aUnits[slot].tbl.unitDataType)
                        {
                            return false;
                        }
                    }
                    break;
                case 2: //  클래스 체크
                    for (int slot = 0; slot < 5; ++slot)
                    {
                        if (aUnits[slot] == null)
                            continue;
                        // For class, values 0 to 3 exclude that class. Values 4 to 7 require every
                        // unit to be Defencer, Attacker, Supporter or Mage.
                        if (tbl.aEventRate[i] < 4 ) //  경험치형
                        {
                            if (tbl.aEventRate[i] == (int)aUnits[slot].tbl.classType)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Class values above 7 match none of these tests and reject nothing.
                            if (tbl.aEventRate[i] == 4 && aUnits[slot].tbl.classType != eClassType.Defencer)
                                return false ;
                            if (tbl.aEventRate[i] == 5 && aUnits[slot].tbl.classType != eClassType.Attacker)
                                return false;
                            if (tbl.aEventRate[i] == 6 && aUnits[slot].tbl.classType != eClassType.Supporter)
                                return false;
                            if (tbl.aEventRate[i] == 7 && aUnits[slot].tbl.classType != eClassType.Mage)
                                return false;
                        }
                    }
                    break;
                case 3: //  성별 체크
                    for (int slot = 0; slot < 5; ++slot)
                    {
                        if (aUnits[slot] == null)
                            continue;
                        if (tbl.aEventRate[i] == (int)aUnits[slot].tbl.gender)
                        {
                            return false;
                        }
                    }
                    break;
                case 4: //  공격방식 체크
                    for (int slot = 0; slot < 5; ++slot)
                    {
                        if (aUnits[slot] == null)
                            continue;
                        if (tbl.aEventRate[i] == (int)aUnits[slot].tbl.attackType)
                        {
                            return false;
                        }
                    }
                    break;
                case 5: //  속성체크
                    // Attribute values 0 to 4 exclude that attribute. Value 5 requires every
                    // unit's attribute to be 0, and 6 to 9 require Fire, Earth, Iron or Water.
                    // Values above 9 reject nothing.
                    for (int slot = 0; slot < 5; ++slot)
                    {
                        if (aUnits[slot] == null)
                            continue;
                        if (tbl.aEventRate[i] < 5) //  무속성이 아니라면
                        {   //  해당 속성이 맞는지 체크
                            if (tbl.aEventRate[i] == (int)aUnits[slot].tbl.attribute)
                            {   
                                return false;
                            }
                        }
                        else
                        {//  전체, 무속성, 화속성 등등의 다름에 따른 체크
                            if (tbl.aEventRate[i] == 5 && aUnits[slot].tbl.attribute != 0)  
                                return false ;
                            if (tbl.aEventRate[i] == 6 && aUnits[slot].tbl.attribute != eAttribute.Fire)
                                return false;
                            if (tbl.aEventRate[i] == 7 && aUnits[slot].tbl.attribute != eAttribute.Earth)
                                return false;
                            if (tbl.aEventRate[i] == 8 && aUnits[slot].tbl.attribute != eAttribute.Iron)
                                return false;
                            if (tbl.aEventRate[i] == 9 && aUnits[slot].tbl.attribute != eAttribute.Water)
                                return false;
                        }
                    }
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// Checks one unit against the active stage's conditions in Stage.m_Stage.tbl, which
    /// Enter_Party_TrialTower sets, instead of against a passed table. It returns false when no
    /// stage is active and true for a serial with no unit info. Otherwise it applies the per-unit
    /// rules of conditions 1 to 5 from the party overload.
    /// </summary>
    public static bool TrialEnterCheck(long UnitSerial)
    {   // 진입조건 체크                                                                                                                                                                        
        if ((null == Stage.m_Stage) || (null == Stage.m_Stage.tbl)) return false;

        CUnitInfo unit = User.GetUnit(UnitSerial);
        if (unit == null)
            return true;

        // Condition 0, the head count, has no case here, so a single unit is never rejected for
        // it.
        for (int i = 0; i < 6; i++)
        {//  몇번째 조건인지에 대한 체크
            if (Stage.m_Stage.tbl.aEventRate[i] < 0)
                continue;

            switch (i)
            {   //  뭐가 몇인지

                case 1: //  태생구분.
                    if (Stage.m_Stage.tbl.aEventRate[i] == (int)unit.tbl.unitDataType)
                    {
                        return false;
                    }
                    break;
                case 2: //  클래스 체크
                    {
                        // Same class rule as the party overload, applied to one unit: 0 to 3
                        // exclude, 4 to 7 require one class, and values above 7 pass.
                        if (Stage.m_Stage.tbl.aEventRate[i] < 4) //  경험치형
                        {
                            if (Stage.m_Stage.tbl.aEventRate[i] == (int)unit.tbl.classType)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (Stage.m_Stage.tbl.aEventRate[i] == 4 && unit.tbl.classType != eClassType.Defencer)
                                return false;
                            if (Stage.m_Stage.tbl.aEventRate[i] == 5 && unit.tbl.classType != eClassType.Attacker)
                                return false;
                            if (Stage.m_Stage.tbl.aEventRate[i] == 6 && unit.tbl.classType != eClassType.Supporter)
                                return false;
                            if (Stage.m_Stage.tbl.aEventRate[i] == 7 && unit.tbl.classType != eClassType.Mage)
                                return false;
                        }
                    }
                    break;
                case 3: //  성별 체크
                    {
                        if (Stage.m_Stage.tbl.aEventRate[i] == (int)unit.tbl.gender)
                        {
                            return false;
                        }
                    }
                    break;
                case 4: //  공격방식 체크
                    {
                        for (int slot = 0; slot < 5; slot++)
                        {
                            if (unit == null)
                                continue;
                            if (Stage.m_Stage.tbl.aEventRate[i] == (int)unit.tbl.attackType)
                            {
                                return false;
                            }
                        }
                    }
                    break;
                case 5: //  속성체크
                    {
                        // Same attribute rule as the party overload: 0 to 4 exclude, 5 to 9
                        // require attribute 0, Fire, Earth, Iron or Water, and values above 9
                        // pass.
                        if (Stage.m_Stage.tbl.aEventRate[i] < 5) //  무속성이 아니라면
                        {   //  해당 속성이 맞는지 체크
                            if (Stage.m_Stage.tbl.aEventRate[i] == (int)unit.tbl.attribute)
                            {
                                return false;
                            }
                        }
                        else
                        {//  전체, 무속성, 화속성 등등의 다름에 따른 체크
                            if (Stage.m_Stage.tbl.aEventRate[i] == 5 && unit.tbl.attribute != 0)
                                return false;
                            if (Stage.m_Stage.tbl.aEventRate[i] == 6 && unit.tbl.attribute != eAttribute.Fire)
                                return false;
                            if (Stage.m_Stage.tbl.aEventRate[i] == 7 && unit.tbl.attribute != eAttribute.Earth)
                                return false;
                            if (Stage.m_Stage.tbl.aEventRate[i] == 8 && unit.tbl.attribute != eAttribute.Iron)
                                return false;
                            if (Stage.m_Stage.tbl.aEventRate[i] == 9 && unit.tbl.attribute != eAttribute.Water)
                                return false;
                        }
                    }
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// Builds the conditions text for m_CurTrialTowerData. Each active condition adds one localized
    /// string, joined by ", ", and condition 0 is formatted with the head count. Example:
    /// aEventRate {3, -1, 2, -1, -1, 6} gives Condition02 formatted with 3, then ", " plus
    /// Condition07, then ", " plus Condition23.
    /// </summary>
    public static string TrialConditionString()
    {
        string TrialConditinonString = string.Empty;
        for (int i = 0; i < 6; i++)
        {//  몇번째 조건인지에 대한 체크
            if (m_CurTrialTowerData.aEventRate[i] < 0)
                continue;

            switch (i)
            {   //  뭐가 몇인지

                case 0:  //  진입조건 인원체크
                    // Condition 0 is added with no separator check because it is always the first
                    // one handled.
                    if (m_CurTrialTowerData.aEventRate[i] == 5 )
                    {
                        TrialConditinonString += string.Format(KW.Get("STR_Stage_Condition02"), m_CurTrialTowerData.aEventRate[i]);
                    }
                    else // 5명 이하 조건
                    {
                        TrialConditinonString += string.Format(KW.Get("STR_Stage_Condition02"), m_CurTrialTowerData.aEventRate[i]);
                    }
                    break;
                // Value 0 selects Condition03, and any other non-negative value selects
                // Condition04.
                case 1: //  태생구분.
                    if (m_CurTrialTowerData.aEventRate[i] == 0)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition03");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition03");
                    }
                    else
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition04");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition04");
                    }
                    break;
                // Class values 0 to 7 map in order to Condition05 through Condition12; other
                // values add nothing.
                case 2: //  클래스 체크
                    if (m_CurTrialTowerData.aEventRate[i] == 0)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition05");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition05");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 1)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition06");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition06");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 2)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition07");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition07");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 3)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition08");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition08");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 4)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition09");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition09");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 5)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition10");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition10");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 6)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition11");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition11");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 7)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition12");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition12");
                    }
                    break;
                // Gender values 0 and 1 map to Condition13 and Condition14; other values add
                // nothing.
                case 3: //  성별 체크
                    if (m_CurTrialTowerData.aEventRate[i] == 0)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition13");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition13");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 1)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition14");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition14");
                    }
                    break;
                // Attack type values 0 and 1 map to Condition15 and Condition16; other values add
                // nothing.
                case 4: //  공격방식 체크
                    if (m_CurTrialTowerData.aEventRate[i] == 0)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition15");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition15");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 1)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition16");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition16");
                    }
                    break;
                // Attribute values 0 to 9 map in order to Condition17 through Condition26; other
                // values add nothing.
                case 5: //  속성체크
                    if (m_CurTrialTowerData.aEventRate[i] == 0)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition17");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition17");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 1)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition18");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition18");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 2)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition19");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition19");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 3)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition20");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition20");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 4)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition21");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition21");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 5)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition22");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition22");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 6)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition23");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition23");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 7)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition24");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition24");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 8)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition25");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition25");
                    }
                    else if (m_CurTrialTowerData.aEventRate[i] == 9)
                    {
                        if (TrialConditinonString == string.Empty)
                            TrialConditinonString += KW.Get("STR_Stage_Condition26");
                        else
                            TrialConditinonString += ", " + KW.Get("STR_Stage_Condition26");
                    }
                    break;
            }
        }
        // The string is still empty here only when every condition is off or holds a value with no
        // mapping. In that case the Condition01 text is returned.
        if (TrialConditinonString == string.Empty)
        {
            TrialConditinonString = KW.Get("STR_Stage_Condition01");
        }

        return TrialConditinonString;
    }

    /// <summary>
    /// Sets the view page to wFloor / 5, capped at 9, and resets the three layers to that page's
    /// positions without tweening and without touching the tower textures or entrances. Example:
    /// wFloor 23 gives page 4, so island y is 253 - 160 = 93, mountain y is -213 - 320 = -533 and
    /// tree y is -373 - 720 = -1093.
    /// </summary>
    public static void CurTowerView( ushort wFloor )
    {   //  현재 보이는 창조의 탑 층 계산
        // wFloor is unsigned, so this first branch covers 0 to 4 and the last branch catches every
        // value from 45 up.
        if (wFloor < 5)
        {
            m_nViewFloor = 0;

            m_vIsLand = new Vector3(-59f, 253f, 0);
            m_vMountine = new Vector3(249f, -213f, 0);
            m_vTree = new Vector3(-497f, -373f, -1.45f);
        }
        else if (wFloor >= 5 && wFloor < 10)
        {
            m_nViewFloor = 1;

            m_vIsLand = new Vector3(-59f, 213f, 0);
            m_vMountine = new Vector3(249f, -293f, 0);
            m_vTree = new Vector3(-497f, -553f, -1.45f);
        }
        else if (wFloor >= 10 && wFloor < 15 )
        {
            m_nViewFloor = 2;

            m_vIsLand = new Vector3(-59f, 173f, 0);
            m_vMountine = new Vector3(249f, -373f, 0);
            m_vTree = new Vector3(-497f, -733f, -1.45f);
        }
        else if (wFloor >= 15 && wFloor < 20)
        {
            m_nViewFloor = 3;

            m_vIsLand = new Vector3(-59f, 133f, 0);
            m_vMountine = new Vector3(249f, -453f, 0);
            m_vTree = new Vector3(-497f, -913f, -1.45f);
        }
        else if (wFloor >= 20 && wFloor < 25)
        {
            m_nViewFloor = 4;

            m_vIsLand = new Vector3(-59f, 93f, 0);
            m_vMountine = new Vector3(249f, -533f, 0);
            m_vTree = new Vector3(-497f, -1093f, -1.45f);
        }
        else if (wFloor >= 25 && wFloor < 30)
        {
            m_nViewFloor = 5;

            m_vIsLand = new Vector3(-59f, 53f, 0);
            m_vMountine = new Vector3(249f, -613f, 0);
            m_vTree = new Vector3(-497f, -1273f, -1.45f);
        }
        else if (wFloor >= 30 && wFloor < 35)
        {
            m_nViewFloor = 6;

            m_vIsLand = new Vector3(-59f, 13f, 0);
            m_vMountine = new Vector3(249f, -693f, 0);
            m_vTree = new Vector3(-497f, -1453f, -1.45f);
        }
        else if (wFloor >= 35 && wFloor < 40)
        {
            m_nViewFloor = 7;

            m_vIsLand = new Vector3(-59f, -27f, 0);
            m_vMountine = new Vector3(249f, -773f, 0);
            m_vTree = new Vector3(-497f, -1633f, -1.45f);
        }
        else if (wFloor >= 40 && wFloor < 45)
        {
            m_nViewFloor = 8;

            m_vIsLand = new Vector3(-59f, -67f, 0);
            m_vMountine = new Vector3(249f, -853f, 0);
            m_vTree = new Vector3(-497f, -1813f, -1.45f);
        }
        else if (wFloor >= 45 )
        {
            m_nViewFloor = 9;

            m_vIsLand = new Vector3(-59f, -107f, 0);
            m_vMountine = new Vector3(249f, -933f, 0);
            m_vTree = new Vector3(-497f, -1993f, -1.45f);
      
        }
    }

    /// <summary>
    /// Value 0 toggles the mode panel. Values 1 and 2 close the panel, set the difficulty, and
    /// redraw the tower, entrances and UI for the current m_nViewFloor, so the view page carries
    /// over between difficulties. Other values do nothing.
    /// </summary>
    public static void ModeSelect(int nValue)
    {
        switch (nValue)
        {
            case 0:     // 버튼 On/Off
                if (true != m_CpUI_TrialTower.m_goModeSelect.activeSelf)
                    m_CpUI_TrialTower.m_goModeSelect.SetActive(true);
                else
                    m_CpUI_TrialTower.m_goModeSelect.SetActive(false);
                break;
            case 1:     // Normal
                m_CpUI_TrialTower.m_goModeSelect.SetActive(false);
                m_eTrialTowerLevel = eTrialTowerLevel.Normal;
                // The redraw order is tower, entrance flips, entrance stacking, then UI, and each
                // step receives the unchanged page.
                m_CpUI_TrialTower.UpdateTower();
                m_CpUI_TrialTower.EntranceEachUpdate(m_nViewFloor);     //  ui 반전처리
                m_CpUI_TrialTower.EntrancePostionUpdate(m_nViewFloor);  //  ui 탑쌓기
                m_CpUI_TrialTower.Update_UI(m_nViewFloor);          // ui 업데이트
                break;
            case 2:     // Hard
                m_CpUI_TrialTower.m_goModeSelect.SetActive(false);
                m_eTrialTowerLevel = eTrialTowerLevel.Hard;
                m_CpUI_TrialTower.UpdateTower();
                m_CpUI_TrialTower.EntranceEachUpdate(m_nViewFloor);     //  ui 반전처리
                m_CpUI_TrialTower.EntrancePostionUpdate(m_nViewFloor);  //  ui 탑쌓기
                m_CpUI_TrialTower.Update_UI(m_nViewFloor);          // ui 업데이트
                break;
        }
    }

    /// <summary>
    /// Recycles one of three tower textures and slides all three down one point. Example: with
    /// textures at 299, -363 and -1025, the one at -1025 jumps to 961, and the 662 tween leaves
    /// them at 299, -363 and -1025 again.
    /// </summary>
    public static void TowerSwapUp()
    {
        for (int i = 0; i < 3; i++) //  올리는 타워 위치를 가장 끝으로 보내기
        {
            // The loop breaks after the first texture found at this point, so at most one texture
            // jumps. The comparison matches only a texture resting on that point.
            if (m_CpUI_TrialTower.m_utTexture[i].transform.localPosition == m_vConstTower1)
            {
                m_CpUI_TrialTower.m_utTexture[i].transform.localPosition = m_vConstTower4;
                break;
            }
        }
        // Each tween targets the position read after the jump, so the texture that jumped slides
        // from 961 to 299.
        for (int i = 0; i < 3; i++) //  내리는 위치 애니메이션
        {
            Vector3 v = m_CpUI_TrialTower.m_utTexture[i].gameObject.transform.localPosition;
            CpTweenCmd.Position(m_CpUI_TrialTower.m_utTexture[i].gameObject, 0.5f, new Vector3(v.x, v.y - 662f, v.z), 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
        }
    }

    /// <summary>
    /// Mirror of TowerSwapUp. The texture at m_vConstTower3 (y 299) jumps to m_vConstTower0 (y
    /// -1687), then all three slide up 662, so -1687 becomes -1025.
    /// </summary>
    public static void TowerSwapDown()
    {
        for (int i = 0; i < 3; i++) //  내려오는 타워 가장 위에 위치를 가장 아래로 넣어주기
        {
            if (m_CpUI_TrialTower.m_utTexture[i].transform.localPosition == m_vConstTower3)
            {
                m_CpUI_TrialTower.m_utTexture[i].transform.localPosition = m_vConstTower0;
                break;
            }
        }
        for (int i = 0; i < 3; i++) //  내려오는타워 애니메이션
        {
            Vector3 v = m_CpUI_TrialTower.m_utTexture[i].gameObject.transform.localPosition;
            CpTweenCmd.Position(m_CpUI_TrialTower.m_utTexture[i].gameObject, 0.5f, new Vector3(v.x, v.y + 662f, v.z), 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
        }
    }

    /// <summary>
    /// Recycles the three entrance objects on the 700 grid. The one at y -700 jumps to 1400, then
    /// all slide down 700, so it lands at 700. The else-if chain moves at most one object and
    /// checks index 0 first.
    /// </summary>
    public static void TowerEntranceUp()
    {   //  밑으로 보내고 위로 띄어주고 이동
        if     (m_CpUI_TrialTower.m_goTowerEntrance[0].transform.localPosition == m_vConstTowerEntrance1)
            m_CpUI_TrialTower.m_goTowerEntrance[0].transform.localPosition = m_vConstTowerEntrance4;
        else if(m_CpUI_TrialTower.m_goTowerEntrance[1].transform.localPosition == m_vConstTowerEntrance1)
            m_CpUI_TrialTower.m_goTowerEntrance[1].transform.localPosition = m_vConstTowerEntrance4;
        else if(m_CpUI_TrialTower.m_goTowerEntrance[2].transform.localPosition == m_vConstTowerEntrance1)
            m_CpUI_TrialTower.m_goTowerEntrance[2].transform.localPosition = m_vConstTowerEntrance4;

        for (int i = 0; i < 3; i++) //  내리는 애니메이션
        {
            Vector3 v = m_CpUI_TrialTower.m_goTowerEntrance[i].gameObject.transform.localPosition;
            CpTweenCmd.Position(m_CpUI_TrialTower.m_goTowerEntrance[i].gameObject, 0.5f, new Vector3(v.x, v.y - 700f, v.z), 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
        }
    }

    /// <summary>
    /// Mirror of TowerEntranceUp. The entrance at y 700 jumps to -1400, then all slide up 700,
    /// which puts it at -700.
    /// </summary>
    public static void TowerEntranceDown()
    {
        if (m_CpUI_TrialTower.m_goTowerEntrance[0].transform.localPosition == m_vConstTowerEntrance3)
            m_CpUI_TrialTower.m_goTowerEntrance[0].transform.localPosition = m_vConstTowerEntrance0;
        else if (m_CpUI_TrialTower.m_goTowerEntrance[1].transform.localPosition == m_vConstTowerEntrance3)
            m_CpUI_TrialTower.m_goTowerEntrance[1].transform.localPosition = m_vConstTowerEntrance0;
        else if (m_CpUI_TrialTower.m_goTowerEntrance[2].transform.localPosition == m_vConstTowerEntrance3)
            m_CpUI_TrialTower.m_goTowerEntrance[2].transform.localPosition = m_vConstTowerEntrance0;

        for (int i = 0; i < 3; i++) //  올라오는 애니메이션
        {
            Vector3 v = m_CpUI_TrialTower.m_goTowerEntrance[i].gameObject.transform.localPosition;
            CpTweenCmd.Position(m_CpUI_TrialTower.m_goTowerEntrance[i].gameObject, 0.5f, new Vector3(v.x, v.y + 700f, v.z), 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
        }
    }
}
