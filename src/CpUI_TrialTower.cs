/*
 * Drives a trial tower screen: a single panel that shows the Normal or Hard tower five floors at a
 * time, plus the selected floor's enemies, reward and power, the attempts count and a countdown to
 * reset. Show creates or reactivates the panel, then refreshes it in a fixed order. UpdateTower
 * fills the floor details and sets TrialTower.m_nSelectFloor, the two entrance methods place the
 * slot and entrance objects, and Update_UI writes the visible group of five slots and marks the
 * selected one. Most state lives in static fields of TrialTower and User.data, which this class
 * reads and partly writes (m_CurTrialTowerData, m_nSelectFloor). Each frame, Update refreshes the
 * countdown and turns a vertical swipe into a TrialTowerUp or TrialTowerDown call.
 */
using UnityEngine;

public class CpUI_TrialTower : MonoBehaviour
{
    /// <summary>
    /// The one live panel. It is set only when Show first builds the panel, and hiding keeps it, so
    /// later Show(true) calls reactivate the same object instead of loading the prefab again.
    /// </summary>
    public static CpUI_TrialTower m_This = null;
    /// <summary>
    /// Returns the panel when showing and null when hiding; hiding before any panel exists does
    /// nothing.
    /// </summary>
    public static CpUI_TrialTower Show(bool bShow)
    {
        if (!bShow)
        {
            if (m_This == null)
            {
                return null;
            }
            // Hides by deactivating only, so the object, its slot data and its gesture fields
            // survive until the next Show(true).
            m_This.gameObject.SetActive(false);

            return null;
        }
        if ( m_This == null )
        {
            // First show: the prefab is loaded from the asset bundle and its CpUI_TrialTower
            // component becomes the stored instance.
            GameObject go = ResourceMgr.Instantiate( "UI", "TrialTower", eLoadType.AssetBundle );
            m_This = go.GetComponent<CpUI_TrialTower>( );

            // Assigning transform.parent keeps the world transform in Unity, so local position and
            // scale are reset afterwards to sit at the parent's origin at unit scale before
            // AdjustUISize fits it.
            go.transform.parent = UIMgr.UIClipping.transform;
            go.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
            go.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

            UIMgr.AdjustUISize( go );

            // Floor data setup runs only here, at creation; reactivation skips it, so whatever
            // these calls build is what every later Update_UI reads from
            // TrialTower.m_TrialNormalList and m_TrialHardList.
            m_This.Update_FloorInfo();
        }
        else
        {
            // Reactivation only; the refresh below still runs, so data changed while hidden is
            // picked up.
            m_This.gameObject.SetActive( true );
        }

        // Order matters: UpdateTower runs Update_Info, which sets TrialTower.m_nSelectFloor, and
        // Update_SelectArrow at the end of Update_UI compares against it. TrialTower.CurTowerView
        // also runs inside UpdateTower before m_nViewFloor is read on the next lines.
        m_This.UpdateTower();
        // All three calls take the same view index, 0 to 9; outside that range the slot and
        // entrance positions stay as they were and Update_UI writes nothing.
        m_This.EntranceEachUpdate(TrialTower.m_nViewFloor);
        m_This.EntrancePostionUpdate(TrialTower.m_nViewFloor);
        m_This.Update_UI(TrialTower.m_nViewFloor);

        return m_This;
    }
    public CpUIList m_CpUIList;
    public UIDraggablePanel m_DragablePanel;
    /// <summary>
    /// Fifteen slots in three groups of five (0-4, 5-9, 10-14); Update_UI fills one group per view,
    /// and EntranceEachUpdate positions all three.
    /// </summary>
    public CpUI_TrialTower_Slot[] m_CpUI_TrialTower_Slot = new CpUI_TrialTower_Slot[15];
    public CpUI_ItemSlot m_CpUI_ItemSlot;
    /// <summary>
    /// One icon per enemy entry; Update_Info reads aMobIcon[0] to aMobIcon[4] into these.
    /// </summary>
    public CpUI_UnitIcon[] m_CpUI_UnitIcon = new CpUI_UnitIcon[5];

    public UILabel m_ulTryCntDesc;
    public UILabel m_ulTryCnt;
    public UILabel m_ulPowerDesc;
    public UILabel m_ulPower;
    public GameObject m_goModeSelect;

    public UILabel m_ulModeSelect;
    public UILabel m_ulModeNormal;
    public UILabel m_ulModeHard;


    public UILabel m_ulStageName;
    public UILabel m_ulMobInfo;
    public UILabel m_ulResetdesc;
    public UILabel m_ulResettime;
    public UILabel m_ulReward;
    public UILabel m_ulRewardCnt;
    public UILabel m_ulForbid;

    public UILabel m_ulReady;

    public UISprite m_usButton;

    public UITexture m_utSky;
    public UITexture m_utStoneIsland;
    public UITexture m_utMountine;
    public UITexture m_utTree;
    public UITexture m_utClear;

    public UITexture m_utReward;
    public UITexture[] m_utTexture = new UITexture[3];

    /// <summary>
    /// Three entrance objects that EntrancePostionUpdate rotates among TrialTower's three constant
    /// positions.
    /// </summary>
    public GameObject[] m_goTowerEntrance = new GameObject[3];
    public UITexture m_utEnter;

    /// <summary>
    /// A press held this many seconds is dropped as a swipe.
    /// </summary>
    float fLimitTime = 1.0f;
    /// <summary>
    /// Minimum vertical travel, in screen pixels, for a release to count as a swipe.
    /// </summary>
    float fDistance = 100.0f;

    /// <summary>
    /// Two sets of five slot positions, m_vEntrance0-4 and m_vEntrance5-9; EntranceEachUpdate gives
    /// each group of five slots one whole set.
    /// </summary>
    Vector3 m_vEntrance0 = new Vector3(-295, -346, -10);
    Vector3 m_vEntrance1 = new Vector3(-108, -212, -10);
    Vector3 m_vEntrance2 = new Vector3(-297, -88, -10);
    Vector3 m_vEntrance3 = new Vector3(-463, 45, -10);
    Vector3 m_vEntrance4 = new Vector3(-289, 171, -10);
    Vector3 m_vEntrance5 = new Vector3(-105, -347, -10);
    Vector3 m_vEntrance6 = new Vector3(-287, -218, -10);
    Vector3 m_vEntrance7 = new Vector3(-464, -90, -10);
    Vector3 m_vEntrance8 = new Vector3(-287, 40, -10);
    Vector3 m_vEntrance9 = new Vector3(-103, 163, -10);

    /// <summary>
    /// True from a press until its release or its timeout.
    /// </summary>
    bool bScroll = false;
    float fdTime;
    /// <summary>
    /// Holds the Y of the press position, despite the name; it is compared with fCheckPos_Y on
    /// release.
    /// </summary>
    float fDestPos_Y;
    /// <summary>
    /// Y at release.
    /// </summary>
    float fCheckPos_Y;

    /// <summary>
    /// Cooldown after a swipe fires: Update ignores input until fDelay reaches 0.6 seconds.
    /// </summary>
    bool  bDelay = false;
    float fDelay = 0.0f;

    /// <summary>
    /// Takes the progress counter of the current difficulty and passes it to CurTowerView, then
    /// shows the stage that CurTrialTowerIdx returns for it. If the level is neither Normal nor
    /// Hard, only the backdrop below moves.
    /// </summary>
    public void UpdateTower()
    {
        switch (TrialTower.m_eTrialTowerLevel)
        {
            case TrialTower.eTrialTowerLevel.Normal:
                TrialTower.CurTowerView(User.data.wTrialtower_normal);
                Update_Info( TrialTower.CurTrialTowerIdx(User.data.wTrialtower_normal) );
                break;
            case TrialTower.eTrialTowerLevel.Hard:
                TrialTower.CurTowerView(User.data.wTrialtower_hard);
                Update_Info( TrialTower.CurTrialTowerIdx(User.data.wTrialtower_hard) );
                break;
        }
        // The backdrop layers are placed from TrialTower's static positions, whatever the
        // difficulty.
        m_utMountine.transform.localPosition = TrialTower.m_vMountine;
        m_utTree.transform.localPosition = TrialTower.m_vTree;
        m_utStoneIsland.transform.localPosition = TrialTower.m_vIsLand;
    }
    /// <summary>
    /// Fills the five slots for view nValue from the current difficulty's list, sets the attempts
    /// text and the mode labels, and then updates the selection arrow.
    /// </summary>
    public void Update_UI(int nValue)
    {
        // nNum picks the slot group by nValue % 3: 2, 5 and 8 use slots 0-4; 0, 3, 6 and 9 use
        // 5-9; 1, 4 and 7 use 10-14. Example: for nValue 4, nNum is 10, and list entries 20-24 go
        // into slots 10-14. Outside 0-9, nNum stays 0.
        int nNum = 0;
        switch (nValue)
        {
            case 2:
            case 5:
            case 8:
                nNum = 0;
                break;
            case 0:
            case 3:
            case 6:
            case 9:
                nNum = 5;
                break;
            case 1:
            case 4:
            case 7:
                nNum = 10;
                break;
        }

        // The cap shown after the slash is a base of 5 plus the VIP count bonus when it applies,
        // cast to byte.
        byte cCnt = 5;

        if (User.IsVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_TrialTower))
            cCnt += (byte)User.GetVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_TrialTower);

        switch (TrialTower.m_eTrialTowerLevel)
        {
            case TrialTower.eTrialTowerLevel.Normal:
                for (int i = 0; i < 5; ++i)
                {
                    // This return leaves the whole method, not just the loop, so for nValue above
                    // 9 no slot, count or label below is touched.
                    if (nValue > 9)
                        return;

                    // The list index is i + nValue * 5, so view k covers entries 5k to 5k+4, and
                    // view 9 reads up to entry 49. The floor stored here is what
                    // Update_SelectArrow later matches.
                    m_CpUI_TrialTower_Slot[nNum + i].m_nFloor = TrialTower.m_TrialNormalList[i + (nValue * 5)].m_nFloor;
                    CItemData item = ItemTbl.GetData(TrialTower.m_TrialNormalList[i + (nValue * 5)].m_aTrialTowerData.aItemIcon[0]);
                    CpTweenCmd.Texture(m_CpUI_TrialTower_Slot[nNum + i].m_utReward.gameObject, "UITexture_Icon_Item", item.iconResCode, 0.0f, false, eShader.Alpha);

                    Utility.SetTextWithFont(m_CpUI_TrialTower_Slot[nNum + i].m_ulFloorIdx, TrialTower.m_TrialNormalList[i + (nValue * 5)].m_nFloor.ToString(), true, true);

                    // Each slot gets one of four frame styles: cleared or not, crossed with
                    // whether its index is one of 4, 9, …, 49, the fifth entry of each group of
                    // five (index % 5 == 4 within 0-49).
                    if (TrialTower.IsClearCheck(TrialTower.m_TrialNormalList[i + (nValue * 5)].m_nFloor))
                    {
                        if (i + (nValue * 5) == 4 || i + (nValue * 5) == 9 || i + (nValue * 5) == 14 || i + (nValue * 5) == 19 || i + (nValue * 5) == 24 || i + (nValue * 5) == 29 || i + (nValue * 5) == 34 || i + (nValue * 5) == 39 || i + (nValue * 5) == 44 || i + (nValue * 5) == 49)
                        {
                            // The progress counter is compared with the 0-based list index, and
                            // only inside the cleared branch. A match turns the effect on with
                            // frame 06 or 02. Example: with wTrialtower_normal 7, nValue 1 and i
                            // 2, the index is 7, so a cleared floor 7 gets frame 02 and the
                            // effect.
                            if (User.data.wTrialtower_normal == i + (nValue * 5))
                            {
                                m_CpUI_TrialTower_Slot[nNum + i].m_goEffect.SetActive(true);
                                m_CpUI_TrialTower_Slot[nNum + i].m_usFloorClear.spriteName = "Frame_Trialtower_06";
                            }
                            else
                            {
                                m_CpUI_TrialTower_Slot[nNum + i].m_goEffect.SetActive(false);
                                m_CpUI_TrialTower_Slot[nNum + i].m_usFloorClear.spriteName = "Frame_Trialtower_04";
                            }
                        }
                        else
                        {
                            if (User.data.wTrialtower_normal == i + (nValue * 5))
                            {
                                m_CpUI_TrialTower_Slot[nNum + i].m_goEffect.SetActive(true);
                                m_CpUI_TrialTower_Slot[nNum + i].m_usFloorClear.spriteName = "Frame_Trialtower_02";
                            }
                            else
                            {
                                m_CpUI_TrialTower_Slot[nNum + i].m_goEffect.SetActive(false);
                                m_CpUI_TrialTower_Slot[nNum + i].m_usFloorClear.spriteName = "Frame_Trialtower_00";
                            }
                        }
                    }
                    else
                    {
                        // Uncleared slots never get the effect: frame 07 for the fifth entry of a
                        // group, 03 for the others.
                        if (i + (nValue * 5) == 4 || i + (nValue * 5) == 9 || i + (nValue * 5) == 14 || i + (nValue * 5) == 19 || i + (nValue * 5) == 24 || i + (nValue * 5) == 29 || i + (nValue * 5) == 34 || i + (nValue * 5) == 39 || i + (nValue * 5) == 44 || i + (nValue * 5) == 49)
                        {
                            m_CpUI_TrialTower_Slot[nNum + i].m_goEffect.SetActive(false);
                            m_CpUI_TrialTower_Slot[nNum + i].m_usFloorClear.spriteName = "Frame_Trialtower_07";
                        }
                        else
                        {
                            m_CpUI_TrialTower_Slot[nNum + i].m_goEffect.SetActive(false);
                            m_CpUI_TrialTower_Slot[nNum + i].m_usFloorClear.spriteName = "Frame_Trialtower_03";
                        }
                    }
                }
                // Shown as count/cap. At zero, both the number and its caption get the [ff0000]
                // colour prefix and render red.
                if (User.data.byTrialtower_NCnt == 0)
                {
                    Utility.SetTextWithFont(m_ulTryCnt, "[ff0000]" + User.data.byTrialtower_NCnt.ToString() + "/" + cCnt.ToString(), true, true);
                    Utility.SetTextWithFont(m_ulTryCntDesc, "[ff0000]" + KW.Get("STR_MESSAGE_29"), true, true);
                }
                else
                {
                    Utility.SetTextWithFont(m_ulTryCnt, User.data.byTrialtower_NCnt.ToString() + "/" + cCnt.ToString(), true, true);
                    Utility.SetTextWithFont(m_ulTryCntDesc, KW.Get("STR_MESSAGE_29"), true, true);
                }  
                break;
            case TrialTower.eTrialTowerLevel.Hard:
                // The Hard branch mirrors Normal but reads m_TrialHardList, wTrialtower_hard and
                // byTrialtower_HCnt; changes to one branch must be repeated in the other.
                for (int i = 0; i < 5; ++i)
                {
                    if (nValue > 9)
                        return;

                    m_CpUI_TrialTower_Slot[nNum + i].m_nFloor = TrialTower.m_TrialHardList[i + (nValue * 5)].m_nFloor;
                    CItemData item = ItemTbl.GetData(TrialTower.m_TrialHardList[i + (nValue * 5)].m_aTrialTowerData.aItemIcon[0]);
                    CpTweenCmd.Texture(m_CpUI_TrialTower_Slot[nNum + i].m_utReward.gameObject, "UITexture_Icon_Item", item.iconResCode, 0.0f, false, eShader.Alpha);

                    Utility.SetTextWithFont(m_CpUI_TrialTower_Slot[nNum + i].m_ulFloorIdx, TrialTower.m_TrialHardList[i + (nValue * 5)].m_nFloor.ToString(), true, true);

                    if (TrialTower.IsClearCheck(TrialTower.m_TrialHardList[i + (nValue * 5)].m_nFloor))
                    {
                        if (i + (nValue * 5) == 4 || i + (nValue * 5) == 9 || i + (nValue * 5) == 14 || i + (nValue * 5) == 19 || i + (nValue * 5) == 24 || i + (nValue * 5) == 29 || i + (nValue * 5) == 34 || i + (nValue * 5) == 39 || i + (nValue * 5) == 44 || i + (nValue * 5) == 49)
                        {
                            if (User.data.wTrialtower_hard == i + (nValue * 5))
                            {
                                m_CpUI_TrialTower_Slot[nNum + i].m_goEffect.SetActive(true);
                                m_CpUI_TrialTower_Slot[nNum + i].m_usFloorClear.spriteName = "Frame_Trialtower_06";
                            }
                            else
                            {
                                m_CpUI_TrialTower_Slot[nNum + i].m_goEffect.SetActive(false);
                                m_CpUI_TrialTower_Slot[nNum + i].m_usFloorClear.spriteName = "Frame_Trialtower_04";
                            }
                        }
                        else
                        {
                            if (User.data.wTrialtower_hard == i + (nValue * 5))
                            {
                                m_CpUI_TrialTower_Slot[nNum + i].m_goEffect.SetActive(true);
                                m_CpUI_TrialTower_Slot[nNum + i].m_usFloorClear.spriteName = "Frame_Trialtower_02";
                            }
                            else
                            {
                                m_CpUI_TrialTower_Slot[nNum + i].m_goEffect.SetActive(false);
                                m_CpUI_TrialTower_Slot[nNum + i].m_usFloorClear.spriteName = "Frame_Trialtower_00";
                            }
                        }
                    }
                    else
                    {
                        if (i + (nValue * 5) == 4 || i + (nValue * 5) == 9 || i + (nValue * 5) == 14 || i + (nValue * 5) == 19 || i + (nValue * 5) == 24 || i + (nValue * 5) == 29 || i + (nValue * 5) == 34 || i + (nValue * 5) == 39 || i + (nValue * 5) == 44 || i + (nValue * 5) == 49)
                        {
                            m_CpUI_TrialTower_Slot[nNum + i].m_goEffect.SetActive(false);
                            m_CpUI_TrialTower_Slot[nNum + i].m_usFloorClear.spriteName = "Frame_Trialtower_07";
                        }
                        else
                        {
                            m_CpUI_TrialTower_Slot[nNum + i].m_goEffect.SetActive(false);
                            m_CpUI_TrialTower_Slot[nNum + i].m_usFloorClear.spriteName = "Frame_Trialtower_03";
                        }
                    }

                }
                if (User.data.byTrialtower_HCnt == 0)
                {
                    Utility.SetTextWithFont(m_ulTryCnt, "[ff0000]" + User.data.byTrialtower_HCnt.ToString() + "/" + cCnt.ToString(), true, true);
                    Utility.SetTextWithFont(m_ulTryCntDesc, "[ff0000]" + KW.Get("STR_MESSAGE_29"), true, true);
                }
                else
                {
                    Utility.SetTextWithFont(m_ulTryCnt, User.data.byTrialtower_HCnt.ToString() + "/" + cCnt.ToString(), true, true);
                    Utility.SetTextWithFont(m_ulTryCntDesc, KW.Get("STR_MESSAGE_29"), true, true);
                }  

                break;
        }

        // Everything from here on runs for either difficulty; it is skipped only by the early
        // return for views above 9.
        Utility.SetTextWithFont(m_ulResetdesc, KW.Get("STR_TRIALTOWER00"), true, true);

        // The mode caption follows the current difficulty, while the two button labels below
        // always show both names.
        switch (TrialTower.m_eTrialTowerLevel)
        {
            case TrialTower.eTrialTowerLevel.Normal:
                Utility.SetTextWithFont(m_ulModeSelect, KW.Get("STR_TRIALTOWER02"), true, true);
                break;
            case TrialTower.eTrialTowerLevel.Hard:
                Utility.SetTextWithFont(m_ulModeSelect, KW.Get("STR_TRIALTOWER03"), true, true);
                break;
        }

        Utility.SetTextWithFont(m_ulModeNormal, KW.Get("STR_TRIALTOWER02"), true, true);
        Utility.SetTextWithFont(m_ulModeHard, KW.Get("STR_TRIALTOWER03"), true, true);
        // Relies on m_nSelectFloor having been set by Update_Info; Show ensures this by calling
        // UpdateTower first.
        Update_SelectArrow();
    }
    /// <summary>
    /// Shows one floor's enemies, reward, name, condition and power. It stores TrialData as
    /// TrialTower.m_CurTrialTowerData, which the floor-offset checks below read back.
    /// </summary>
    public void Update_Info(CStageData TrialData)
    {
        // Five enemy entries; an id with no UnitTbl row hides its icon.
        for (int i = 0; i < 5; i++)
        {
            CUnitData tbl = UnitTbl.GetData(TrialData.aMobIcon[i]);
            if (tbl != null && m_CpUI_UnitIcon[i] != null)
            {
                // A fresh CUnitInfo carrying only the table row is what the icon is drawn from
                // here.
                CUnitInfo unitinfo = new CUnitInfo();
                unitinfo.tbl = tbl;
                m_CpUI_UnitIcon[i].UpdateUI(unitinfo, false, true, true);
                m_CpUI_UnitIcon[i].gameObject.SetActive(true);
            }
            else
            {
                m_CpUI_UnitIcon[i].gameObject.SetActive(false);
            }
        }

        TrialTower.m_CurTrialTowerData = TrialData;

        // The floor's 0-based offset is its stage wIdx minus the wIdx of the tower's first stage
        // (TowerN000 or TowerH000). Progress above the offset shows the clear mark, and progress
        // equal to it gives the startable button sprite. Example: first wIdx 1000 and this wIdx
        // 1007 give offset 7; progress 7 gives the start button and no mark, progress 9 gives the
        // mark and the locked button.
        switch (TrialTower.m_eTrialTowerLevel)
        {
            case TrialTower.eTrialTowerLevel.Normal:
                CStageData tdata = StageTbl.GetData("TowerN000");
                if (User.data.wTrialtower_normal > (TrialTower.m_CurTrialTowerData.wIdx - tdata.wIdx))
                {
                    m_utClear.gameObject.SetActive(true);
                }
                else
                {
                    m_utClear.gameObject.SetActive(false);
                }
                if (User.data.wTrialtower_normal == (TrialTower.m_CurTrialTowerData.wIdx - tdata.wIdx))
                {
                    m_usButton.spriteName = "Btn_RN02"; //시작가능버튼
                }
                else
                {
                    m_usButton.spriteName = "Btn_RN05"; //시작불가버튼
                }
                // 1-based floor number, wIdx - (first - 1) = offset + 1, so 8 in the example
                // above; slot m_nFloor values must use the same numbering for the arrow to appear.
                TrialTower.m_nSelectFloor = TrialTower.m_CurTrialTowerData.wIdx - (tdata.wIdx-1);
                break;
            case TrialTower.eTrialTowerLevel.Hard:
                CStageData hdata = StageTbl.GetData("TowerH000");
                if (User.data.wTrialtower_hard > (TrialTower.m_CurTrialTowerData.wIdx - hdata.wIdx))
                {
                    m_utClear.gameObject.SetActive(true);
                }
                else
                {
                    m_utClear.gameObject.SetActive(false);
                }
                if (User.data.wTrialtower_hard == (TrialTower.m_CurTrialTowerData.wIdx - hdata.wIdx))
                {
                    m_usButton.spriteName = "Btn_RN02"; //시작가능버튼
                }
                else
                {
                    m_usButton.spriteName = "Btn_RN05"; //시작불가버튼
                }
                TrialTower.m_nSelectFloor = TrialTower.m_CurTrialTowerData.wIdx - (hdata.wIdx-1);
                break;
        }

        // The reward slot gets a new CItem that wraps the table row of the first reward id, and
        // the slot also keeps the same row directly.
        CItem item = new CItem();
        CItemData tbl_item = ItemTbl.GetData(TrialData.aItemIcon[0]);
        item.m_Tbl = tbl_item;
        m_CpUI_ItemSlot.m_Item = item;
        m_CpUI_ItemSlot.m_Tbl = tbl_item;
        CpTweenCmd.Texture(m_utReward.gameObject, "UITexture_Icon_Item", tbl_item.iconResCode, 0.0f, false, eShader.Alpha);

        // The stage name is indexed by the language enum's integer value, so Name needs an entry
        // for the active language.
        Utility.SetTextWithFont(m_ulStageName, TrialData.Name[(int)Main.m_eLanguage], true, true);

        // Condition text comes from TrialTower; it reads TrialTower state rather than TrialData.
        Utility.SetTextWithFont( m_ulForbid, TrialTower.TrialConditionString( ), true, true );

        Utility.SetTextWithFont(m_ulReward, KW.Get("STR_MESSAGE_27_21"), true, true);

        Utility.SetTextWithFont(m_ulReady, KW.Get("STR_MESSAGE_45"), true, true);

        Utility.SetTextWithFont(m_ulMobInfo, KW.Get("STR_STAGEINFO_00"), true, true);
        Utility.SetTextWithFont(m_ulPowerDesc, KW.Get("STR_MESSAGE_27_18"), true, true);
        Utility.SetTextWithFont(m_ulPower, TrialData.nPower.ToString(), true, true);
        // The reward quantity comes from aEventRate at index 6.
        Utility.SetTextWithFont(m_ulRewardCnt, "X " + TrialData.aEventRate[6].ToString(), true, true);


    }

    /// <summary>
    /// Runs the Normal setup and then the Hard setup; Show calls this once, right after creating
    /// the panel.
    /// </summary>
    public void Update_FloorInfo()
    {
        TrialTower.TrialNormalData();
        TrialTower.TrialHardData();
    }

    /// <summary>
    /// Formats the time left until TrialTower.m_tTrialTime, which is subtracted from
    /// Time.realtimeSinceStartup and so must be seconds on that clock. The remainder is split into
    /// days, hours, minutes and seconds by successive division: 90061 gives 1 day, 1 hour, 1 minute
    /// and 1 second.
    /// </summary>
    public void Update_ResetTime()
    {
        long cnTime = 0;
        long cnUnit;
        long nValue;

        long nLastTime = TrialTower.m_tTrialTime;

        // Startup time is truncated to whole seconds. Past the deadline the difference is zero or
        // negative, and since C# division truncates toward zero every part is then zero or
        // negative; -5 takes the seconds-only branch with -5.
        cnTime = (nLastTime - (long)Time.realtimeSinceStartup);

        cnUnit = 86400L;
        nValue = (cnTime / cnUnit);
        long day = nValue;
        cnTime = (cnTime - (day * cnUnit));

        cnUnit = 3600L;
        nValue = (cnTime / cnUnit);
        long hour = nValue;
        cnTime = (cnTime - (hour * cnUnit));

        cnUnit = 60L;
        nValue = (cnTime / cnUnit);
        long minute = nValue;
        cnTime = (cnTime - (minute * cnUnit));
        long second = cnTime;

        // Only the two largest units are shown: days and hours, else hours and minutes, else
        // minutes and seconds, else seconds alone. 90061 passes 1 and 1 to STR_TIMEGIFT02. The
        // [ffa900] prefix colours the text.
        if (day == 0)
        {
            if (hour == 0)
            {
                if (minute == 0)
                {
                    Utility.SetTextWithFont(m_ulResettime, "[ffa900]" + string.Format(KW.Get("STR_TIMEGIFT05"), second), true, true);
                }
                else
                    Utility.SetTextWithFont(m_ulResettime, "[ffa900]" + string.Format(KW.Get("STR_TIMEGIFT04"), minute, second), true, true);
            }
            else Utility.SetTextWithFont(m_ulResettime, "[ffa900]" + string.Format(KW.Get("STR_TIMEGIFT03"), hour, minute), true, true);
        }
        else Utility.SetTextWithFont(m_ulResettime, "[ffa900]" + string.Format(KW.Get("STR_TIMEGIFT02"), day, hour), true, true);
    }

    /// <summary>
    /// Runs every frame. The countdown refresh comes before the quest check, so it keeps ticking
    /// while a quest message is open, but swipes are ignored then.
    /// </summary>
    public void Update()
    {
        if (m_This == null) return;

        Update_ResetTime();

        if (CpUI_QuestMent.IsShow()) return;

        // After a swipe, input is ignored for 0.6 seconds of frame time; the frame that ends the
        // delay goes on to read input.
        if (bDelay) //딜레이
        {
            if (fDelay < 0.6f)
            {
                fDelay += Time.deltaTime;
                return;
            }
            else
            {
                bDelay = false;
                fDelay = 0.0f;
            }
        }

        // Tracking starts on a press; while bScroll is set, a second press cannot restart it. Both
        // Y fields start at the press height.
        if (Input.GetMouseButtonDown(0) && !bScroll)
        {
            bScroll = true;
            fdTime = 0.0f;
            fDestPos_Y = Input.mousePosition.y;
            fCheckPos_Y = fDestPos_Y;
        }

        // The timer starts in the same frame as the press and is checked before the release, so a
        // press lasting fLimitTime (1 second) or more is dropped and moves nothing.
        if (bScroll)
        {
            fdTime += Time.deltaTime;
            if (fdTime >= fLimitTime)
            {
                bScroll = false;
                fdTime = 0.0f;
                return;
            }
            if (Input.GetMouseButtonUp(0))
            {
                bScroll = false;
                fdTime = 0.0f;
                fCheckPos_Y = Input.mousePosition.y;
                // Start Y minus end Y. Screen Y grows upward in Unity, so a negative value means
                // the pointer moved up. Example: press at 300 and release at 450 gives -150, which
                // is past 100, so TrialTowerDown runs; release at 360 gives -60, which is ignored.
                float fValue = fDestPos_Y - fCheckPos_Y;

                // Short drags end tracking without starting the cooldown.
                if (Mathf.Abs(fValue) < fDistance)
                    return;

                if (fValue < 0.0f)
                {
                    // The cooldown starts for either direction, so one swipe moves the tower at
                    // most one step per 0.6 seconds.
                    bDelay = true;
                    TrialTower.TrialTowerDown();
                }
                else
                {
                    bDelay = true;
                    TrialTower.TrialTowerUp();
                }

            }
        }

    }

    /// <summary>
    /// Places all 15 slots for view nValue using set A (m_vEntrance0-4) and set B (m_vEntrance5-9).
    /// The group Update_UI fills for nValue gets A when nValue is even and B when it is odd, and
    /// each other group gets the set of the neighbouring view that would fill it. Example: nValue 0
    /// gives slots 5-9 set A, while 10-14 (view 1) and 0-4 get B. Cases 6-9 repeat 0-3, and other
    /// values move nothing.
    /// </summary>
    public void EntranceEachUpdate(int nValue)
    {
        switch (nValue)
        {
            case 0:
                m_CpUI_TrialTower_Slot[0].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[1].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[2].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[3].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[4].transform.localPosition = m_vEntrance9;
                m_CpUI_TrialTower_Slot[5].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[6].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[7].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[8].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[9].transform.localPosition = m_vEntrance4;
                m_CpUI_TrialTower_Slot[10].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[11].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[12].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[13].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[14].transform.localPosition = m_vEntrance9;
                break;

            case 1:
                m_CpUI_TrialTower_Slot[0].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[1].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[2].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[3].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[4].transform.localPosition = m_vEntrance4;
                m_CpUI_TrialTower_Slot[5].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[6].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[7].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[8].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[9].transform.localPosition = m_vEntrance4;
                m_CpUI_TrialTower_Slot[10].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[11].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[12].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[13].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[14].transform.localPosition = m_vEntrance9;
                break;

            case 2:
                m_CpUI_TrialTower_Slot[0].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[1].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[2].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[3].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[4].transform.localPosition = m_vEntrance4;
                m_CpUI_TrialTower_Slot[5].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[6].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[7].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[8].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[9].transform.localPosition = m_vEntrance9;
                m_CpUI_TrialTower_Slot[10].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[11].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[12].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[13].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[14].transform.localPosition = m_vEntrance9;
                break;

            case 3:
                m_CpUI_TrialTower_Slot[0].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[1].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[2].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[3].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[4].transform.localPosition = m_vEntrance4;
                m_CpUI_TrialTower_Slot[5].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[6].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[7].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[8].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[9].transform.localPosition = m_vEntrance9;
                m_CpUI_TrialTower_Slot[10].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[11].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[12].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[13].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[14].transform.localPosition = m_vEntrance4;
                break;

            case 4:
                m_CpUI_TrialTower_Slot[0].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[1].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[2].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[3].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[4].transform.localPosition = m_vEntrance9;
                m_CpUI_TrialTower_Slot[5].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[6].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[7].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[8].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[9].transform.localPosition = m_vEntrance9;
                m_CpUI_TrialTower_Slot[10].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[11].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[12].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[13].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[14].transform.localPosition = m_vEntrance4;
                break;

            case 5:
                m_CpUI_TrialTower_Slot[0].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[1].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[2].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[3].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[4].transform.localPosition = m_vEntrance9;
                m_CpUI_TrialTower_Slot[5].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[6].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[7].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[8].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[9].transform.localPosition = m_vEntrance4;
                m_CpUI_TrialTower_Slot[10].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[11].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[12].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[13].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[14].transform.localPosition = m_vEntrance4;
                break;

            case 6:
                m_CpUI_TrialTower_Slot[0].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[1].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[2].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[3].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[4].transform.localPosition = m_vEntrance9;
                m_CpUI_TrialTower_Slot[5].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[6].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[7].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[8].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[9].transform.localPosition = m_vEntrance4;
                m_CpUI_TrialTower_Slot[10].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[11].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[12].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[13].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[14].transform.localPosition = m_vEntrance9;
                break;

            case 7:
                m_CpUI_TrialTower_Slot[0].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[1].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[2].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[3].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[4].transform.localPosition = m_vEntrance4;
                m_CpUI_TrialTower_Slot[5].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[6].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[7].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[8].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[9].transform.localPosition = m_vEntrance4;
                m_CpUI_TrialTower_Slot[10].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[11].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[12].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[13].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[14].transform.localPosition = m_vEntrance9;
                break;

            case 8:
                m_CpUI_TrialTower_Slot[0].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[1].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[2].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[3].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[4].transform.localPosition = m_vEntrance4;
                m_CpUI_TrialTower_Slot[5].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[6].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[7].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[8].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[9].transform.localPosition = m_vEntrance9;
                m_CpUI_TrialTower_Slot[10].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[11].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[12].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[13].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[14].transform.localPosition = m_vEntrance9;
                break;

            case 9:
                m_CpUI_TrialTower_Slot[0].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[1].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[2].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[3].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[4].transform.localPosition = m_vEntrance4;
                m_CpUI_TrialTower_Slot[5].transform.localPosition = m_vEntrance5;
                m_CpUI_TrialTower_Slot[6].transform.localPosition = m_vEntrance6;
                m_CpUI_TrialTower_Slot[7].transform.localPosition = m_vEntrance7;
                m_CpUI_TrialTower_Slot[8].transform.localPosition = m_vEntrance8;
                m_CpUI_TrialTower_Slot[9].transform.localPosition = m_vEntrance9;
                m_CpUI_TrialTower_Slot[10].transform.localPosition = m_vEntrance0;
                m_CpUI_TrialTower_Slot[11].transform.localPosition = m_vEntrance1;
                m_CpUI_TrialTower_Slot[12].transform.localPosition = m_vEntrance2;
                m_CpUI_TrialTower_Slot[13].transform.localPosition = m_vEntrance3;
                m_CpUI_TrialTower_Slot[14].transform.localPosition = m_vEntrance4;
                break;


        }
    }

    /// <summary>
    /// Rotates the three entrance objects by nValue % 3: for entrances 0, 1 and 2, views 0, 3, 6
    /// and 9 use constants 1, 2, 3; views 1, 4 and 7 use 3, 1, 2; views 2, 5 and 8 use 2, 3, 1.
    /// Other values leave them in place.
    /// </summary>
    public void EntrancePostionUpdate(int nValue)
    {
        switch (nValue)
        {
            case 0:
            case 3:
            case 6:
            case 9:
                m_goTowerEntrance[0].transform.localPosition = TrialTower.m_vConstTowerEntrance1;
                m_goTowerEntrance[1].transform.localPosition = TrialTower.m_vConstTowerEntrance2;
                m_goTowerEntrance[2].transform.localPosition = TrialTower.m_vConstTowerEntrance3;
                break;
            case 1:
            case 4:
            case 7:
                m_goTowerEntrance[0].transform.localPosition = TrialTower.m_vConstTowerEntrance3;
                m_goTowerEntrance[1].transform.localPosition = TrialTower.m_vConstTowerEntrance1;
                m_goTowerEntrance[2].transform.localPosition = TrialTower.m_vConstTowerEntrance2;
                break;
            case 2:
            case 5:
            case 8:
                m_goTowerEntrance[0].transform.localPosition = TrialTower.m_vConstTowerEntrance2;
                m_goTowerEntrance[1].transform.localPosition = TrialTower.m_vConstTowerEntrance3;
                m_goTowerEntrance[2].transform.localPosition = TrialTower.m_vConstTowerEntrance1;
                break;
        }
    }

    /// <summary>
    /// Shows the select sprite on each slot whose m_nFloor equals m_nSelectFloor and hides it on
    /// the rest. Slots outside the group Update_UI just wrote keep their m_nFloor from earlier
    /// calls and are checked as well.
    /// </summary>
    public void Update_SelectArrow()
    {
        for (int i = 0; i < 15; ++i)
        {
            if (m_CpUI_TrialTower_Slot[i].m_nFloor == TrialTower.m_nSelectFloor)
            {
                m_CpUI_TrialTower_Slot[i].m_usSelect.gameObject.SetActive(true);
            }
            else
            {
                m_CpUI_TrialTower_Slot[i].m_usSelect.gameObject.SetActive(false);
            }
        }
    }
}
