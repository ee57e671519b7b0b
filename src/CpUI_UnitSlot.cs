/*
 * A Unity component that fills one unit slot widget with a name label, a unit icon, a "new"
 * marker, an experience gauge, an HP gauge and four equipment icons, each with a hint sprite for
 * an empty slot. Callers pick one entry point. The table overload of UpdateUI shows bare table
 * data and hides the equipment hints. The info overload shows an owned unit's new marker, its
 * level progress and, optionally, its equipment through UpdateUI_Equip. UpdateUI_HP switches the
 * slot to an HP display. The code reads shared state from DB, User.Item, UnitUpgrade.m_bUpgrade
 * and Main.m_eLanguage.
 */
using UnityEngine;
using info = CUnitInfo;
using tbl = CUnitData;

public class CpUI_UnitSlot : MonoBehaviour
{
    public GameObject   m_root              = null;
    public UISprite	    m_mask              = null;
    public UISprite	    m_grade_bg          = null;
    public GameObject   m_info              = null;
    public UILabel      m_name              = null;
    public UISprite     m_select            = null;
    public UISprite     m_party             = null;
    public UISprite     m_leader            = null;
    public UISprite     m_exp_gage          = null;

    public UITexture    m_equip_0           = null;
    public UITexture    m_equip_1           = null;
    public UITexture    m_equip_2           = null;
    public UITexture    m_equip_3           = null;

    public UISprite     m_equip_enable_0    = null;
    public UISprite     m_equip_enable_1    = null;
    public UISprite     m_equip_enable_2    = null;
    public UISprite     m_equip_enable_3    = null;

    public UISprite     m_hp_gauge_bg       = null;
    public UISprite     m_hp_gauge          = null;
    public UILabel      m_hp_rate           = null;
    public GameObject   m_goNewObj          = null;
    public UISprite     m_usNew             = null;

    public CpUI_UnitIcon m_CpUI_UnitIcon    = null;

    /// <summary>
    /// Logs each unassigned reference from m_root through m_equip_3 and changes nothing; the exp
    /// gauge, enable hints, HP widgets, new marker and unit icon are not checked.
    /// </summary>
    public void Check()
    {
        if (m_root == null)
        {
            CpDebug.Log("root       is Null");
        }

        if (m_mask == null)
        {
            CpDebug.Log("mask       is Null");
        }

        if (m_grade_bg == null)
        {
            CpDebug.Log("grade_bg   is Null");
        }

        if (m_info == null)
        {
            CpDebug.Log("info       is Null");
        }

        if (m_name == null)
        {
            CpDebug.Log("name       is Null");
        }

        if (m_select == null)
        {
            CpDebug.Log("select     is Null");
        }

        if (m_party == null)
        {
            CpDebug.Log("party      is Null");
        }

        if (m_leader == null)
        {
            CpDebug.Log("leader     is Null");
        }

        if (m_equip_0 == null)
        {
            CpDebug.Log("equip_0    is Null");
        }

        if (m_equip_1 == null)
        {
            CpDebug.Log("equip_1    is Null");
        }

        if (m_equip_2 == null)
        {
            CpDebug.Log("equip_2    is Null");
        }

        if (m_equip_3 == null)
        {
            CpDebug.Log("equip_3    is Null");
        }
    }

    /// <summary>
    /// Shows or hides the "new" marker from the DB flag keyed by the unit's serial number as a
    /// string.
    /// </summary>
    public void Update_NewAlram(CUnitInfo info)
    {
        if (info == null) { return; }
       
        bool ab = DB.IsNew(info.data.Serial.ToString());

        if (ab && m_usNew != null)
        {
           // Resizes the marker sprite to its native pixel size, but only when the unit is new and
           // the sprite exists.
           m_usNew.MakePixelPerfect();
		}
       
        if (m_goNewObj != null)
        {          
            // The active state is set whether the unit is new or not, so a reused slot drops a
            // stale marker.
            m_goNewObj.SetActive(ab);
		}
    }

    /// <summary>
    /// Fills the slot from table data alone; m_name, m_CpUI_UnitIcon and all four enable hints must
    /// be assigned, since none is null-checked here.
    /// </summary>
    public void UpdateUI(tbl tbl)
    {
        if (tbl == null) { return; }
        m_name.gameObject.SetActive(true);

        // The localized name array is indexed by the current language enum cast to int.
        Utility.SetTextWithFont(m_name,   tbl.aName[(int)Main.m_eLanguage], true, true);

		m_CpUI_UnitIcon.UpdateUI(tbl, false);

        // There is no owned unit in this case, so every equipment hint is hidden.
        m_equip_enable_0.gameObject.SetActive(false);
        m_equip_enable_1.gameObject.SetActive(false);
        m_equip_enable_2.gameObject.SetActive(false);
        m_equip_enable_3.gameObject.SetActive(false);
    }

    public void UpdateUI(info info, bool bUpdateEquip = true)
    {
        // A null or invalid unit returns at once and leaves the slot showing whatever it held
        // before.
        if ((info == null) || (info.IsValid() == false)) { return; }

        Utility.SetTextWithFont(m_name,   info.tbl.aName[(int)Main.m_eLanguage], true, true);

        m_CpUI_UnitIcon.UpdateUI(info, true, true, true);

        Update_NewAlram(info);

        if (m_exp_gage != null)
        {
            // Uses the row for the next level (byLevel + 1), because its cumulative totals bound
            // progress through the current level; with no row, the gauge keeps its previous fill.
            CUnitExpData tblExpData = UnitExpTbl.GetData(info.data.byLevel + 1);
            if (tblExpData != null)
            {
                int grade = (int)info.tbl.grade;
                // Both arrays are indexed by the unit's grade, so each grade has its own curve.
                // For example, with a previous total of 1000, a needed total of 1500 and nExp of
                // 1200, the result is 200 / 300, which gives a fill of about 0.667.
                int nMyLevelExp = info.data.nExp - tblExpData.aPrevNeedTotalExp[grade];
                int nRequireExp = tblExpData.aNeedTotalExp[grade] - tblExpData.aPrevNeedTotalExp[grade];
                float fPer = (float)nMyLevelExp / (float)nRequireExp;

                m_exp_gage.fillAmount = fPer;
            }
        }

        // When false, only the hints are hidden; the equipment textures keep their last state.
        if (bUpdateEquip)
        {
            UpdateUI_Equip(info);
        }
        else
        {
            m_equip_enable_0.gameObject.SetActive(false);
            m_equip_enable_1.gameObject.SetActive(false);
            m_equip_enable_2.gameObject.SetActive(false);
            m_equip_enable_3.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Turns the slot into an HP display and returns before changing anything if any HP widget is
    /// unassigned.
    /// </summary>
    public void UpdateUI_HP(CUnitInfo info, int nCurrentHp, int nMaxHp)
    {
        if (info == null) { return; }

        if (m_hp_gauge == null || m_hp_gauge_bg == null || m_hp_rate == null) { return; }

        // Replaces the grade background with one fixed sprite name.
        m_grade_bg.spriteName = "Frame_RN02";

        m_equip_enable_0.gameObject.SetActive(false);
        m_equip_enable_1.gameObject.SetActive(false);
        m_equip_enable_2.gameObject.SetActive(false);
        m_equip_enable_3.gameObject.SetActive(false);
        // The equipment hints and the exp gauge are hidden so that only the HP gauge shows
        // progress.
        m_exp_gage.gameObject.SetActive(false);

        m_hp_gauge_bg.gameObject.SetActive(true);
        m_hp_gauge.gameObject.SetActive(true);

        // For example, 750 / 1000 gives a fill of 0.75 and a label of "75%"; "f0" rounds, so 2 / 3
        // shows "67%".
        float fPer = (float)nCurrentHp / (float)nMaxHp;
        m_hp_gauge.fillAmount = fPer;

        Utility.SetTextWithFont(m_hp_rate, (fPer * 100).ToString("f0") + "%", true, true);        
        Utility.SetTextWithFont(m_name, info.tbl.aName[(int)Main.m_eLanguage], true, true);

        m_CpUI_UnitIcon.UpdateUI(info, true, true, true);
    }

    /// <summary>
    /// Handles four equipment slots in a fixed order: index 0 takes a Weapon, 1 an Armor, 2 a
    /// Necklace and 3 a Ring. A filled slot shows its item icon. An empty slot hides its texture
    /// and shows its hint only when the user owns a valid item of that type, no upgrade is in
    /// progress and the unit is not a pet.
    /// </summary>
    public void UpdateUI_Equip(info info)
    {
        if (info == null) { return; }

        if (info.equip[0].IsValid())
        {
            if (m_equip_0 != null)
            {
                m_equip_0.gameObject.SetActive(true);
                // The icon of an equipped item is refreshed and its enable hint is hidden.
                if (m_equip_enable_0 != null) m_equip_enable_0.gameObject.SetActive(false);
                // Loads the item's icon by its table resource code into the texture's game object
                // under the "UITexture_Icon_Item" key.
                CpTweenCmd.Texture (m_equip_0.gameObject, "UITexture_Icon_Item", info.equip[0].m_Tbl.iconResCode, 0.0f, false, eShader.Alpha);
            }
        }
        else
        {
            // If a filled slot's texture is unassigned, its hint is left in its previous state.
            if ( m_equip_0 != null )
                m_equip_0.gameObject.SetActive(false);

            if (m_equip_enable_0 != null)
            {
                bool bEnable = false;
                // Scans the whole inventory, skips invalid entries and stops at the first Weapon,
                // so one match is enough.
                for (int i = 0; i < User.Item.Count; ++i)
                {
                    if (User.Item[i].IsValid() == false) continue;
                    if (User.Item[i].m_Tbl.itemType == eItemType.Weapon)
                    {
                        bEnable = true;
                        break;
                    }
                }

                // All three conditions must hold; during an upgrade, or for a pet unit, the hint
                // stays hidden even when matching items exist.
                if (bEnable && !UnitUpgrade.m_bUpgrade && info.tbl.unitDataType != eUnitDataType.Pet)
                {
                    m_equip_enable_0.gameObject.SetActive(true);
                }
                else
                {
                    m_equip_enable_0.gameObject.SetActive(false);
                }
            }
        }

        // Armor slot, using the same steps as slot 0.
        if (info.equip[1].IsValid())
        {
            if (m_equip_1 != null)
            {
                m_equip_1.gameObject.SetActive(true);
                if (m_equip_enable_1 != null) m_equip_enable_1.gameObject.SetActive(false);
                CpTweenCmd.Texture (m_equip_1.gameObject, "UITexture_Icon_Item", info.equip[1].m_Tbl.iconResCode, 0.0f, false, eShader.Alpha);
            }
        }
        else
        {
            if (m_equip_1 != null)
                m_equip_1.gameObject.SetActive(false);
      
            if (m_equip_enable_1 != null)
            {
                bool bEnable = false;
                for (int i = 0; i < User.Item.Count; ++i)
                {
                    if (User.Item[i].IsValid() == false) continue;
                    // Only an Armor item makes this hint eligible.
                    if (User.Item[i].m_Tbl.itemType == eItemType.Armor)
                    {
                        bEnable = true;
                        break;
                    }
                }

                if (bEnable && !UnitUpgrade.m_bUpgrade && info.tbl.unitDataType != eUnitDataType.Pet )
                {
                    m_equip_enable_1.gameObject.SetActive(true);
                }
                else
                {
                    m_equip_enable_1.gameObject.SetActive(false);
                }
            }
        }

        // Necklace slot, using the same steps as slot 0.
        if (info.equip[2].IsValid())
        {
            if (m_equip_2 != null)
            {
                m_equip_2.gameObject.SetActive(true);
                if (m_equip_enable_2 != null) m_equip_enable_2.gameObject.SetActive(false);
                CpTweenCmd.Texture (m_equip_2.gameObject, "UITexture_Icon_Item", info.equip[2].m_Tbl.iconResCode, 0.0f, false, eShader.Alpha);
            }
        }
        else
        {
            if (m_equip_2 != null )
                m_equip_2.gameObject.SetActive(false);
      
            if (m_equip_enable_2 != null)
            {
                bool bEnable = false;
                for (int i = 0; i < User.Item.Count; ++i)
                {
                    if (User.Item[i].IsValid() == false) continue;
                    // Only a Necklace item makes this hint eligible.
                    if (User.Item[i].m_Tbl.itemType == eItemType.Necklace)
                    {
                        bEnable = true;
                        break;
                    }
                }

                if (bEnable && !UnitUpgrade.m_bUpgrade && info.tbl.unitDataType != eUnitDataType.Pet)
                {
                    m_equip_enable_2.gameObject.SetActive(true);
                }
                else
                {
                    m_equip_enable_2.gameObject.SetActive(false);
                }
            }
        }

        // Ring slot, using the same steps as slot 0.
        if (info.equip[3].IsValid())
        {
            if (m_equip_3 != null)
            {
                m_equip_3.gameObject.SetActive(true);
                if (m_equip_enable_3 != null) m_equip_enable_3.gameObject.SetActive(false);
                CpTweenCmd.Texture (m_equip_3.gameObject, "UITexture_Icon_Item", info.equip[3].m_Tbl.iconResCode, 0.0f, false, eShader.Alpha);
            }
        }
        else
        {
            if (m_equip_3 != null)
                m_equip_3.gameObject.SetActive(false);

            if (m_equip_enable_3 != null)
            {
                bool bEnable = false;
                for (int i = 0; i < User.Item.Count; ++i)
                {
                    if (User.Item[i].IsValid() == false) continue;
                    // Only a Ring item makes this hint eligible.
                    if (User.Item[i].m_Tbl.itemType == eItemType.Ring)
                    {
                        bEnable = true;
                        break;
                    }
                }

                // The same upgrade and pet checks apply as in the other three slots.
                if (bEnable && !UnitUpgrade.m_bUpgrade && info.tbl.unitDataType != eUnitDataType.Pet)
                {
                    m_equip_enable_3.gameObject.SetActive(true);
                }
                else
                {
                    m_equip_enable_3.gameObject.SetActive(false);
                }
            }
        }
    }
}
