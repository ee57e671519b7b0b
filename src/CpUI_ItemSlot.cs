/*
 * Fills one NGUI item slot widget from game data: an owned item (CItem), an item table row
 * (CItemData), a unit table row (CUnitData), or a bare icon code with a grade. Icons are loaded
 * through CpTweenCmd.Texture from a named atlas, and label text is written through
 * Utility.SetTextWithFont. UpdateData(CItem) stores the item, refreshes the new marker with
 * Update_NewAlram, then falls through to the ITEM_DATA overload. That overload first calls
 * UpdateData(CItemData) to set the icon and grade star and blank both labels, and only then writes
 * upgrade or count text. The UpdateMsgData overloads set the icon and count directly, outside that
 * chain.
 */
using UnityEngine;

using NETWORK.Protocol;

/// <summary>
/// A MonoBehaviour whose public widget fields are serialized by Unity and read here; its only data
/// state is m_Item, m_Tbl and m_UnitTbl, which the update methods overwrite.
/// </summary>
public class CpUI_ItemSlot : MonoBehaviour
{
    /// <summary>
    /// Most branches null-check these widgets before use, but the null-item path of
    /// UpdateData(CItem) requires m_Upgrade, m_Count and m_Icon to be assigned.
    /// </summary>
    public UITexture m_Icon;
    public UILabel   m_Upgrade;
    public UILabel   m_Count;
    public UISprite  m_Grade;
    public UISprite  m_Select;
    public UISprite  m_Mask;
    public UISprite  m_Bg;

    /// <summary>
    /// m_Item is set by UpdateData(CItem) and UpdateMsgData(CItem); m_Tbl by UpdateData(CItemData)
    /// and UpdateMsgData(CItem); m_UnitTbl by UpdateData(CUnitData). The other overloads leave all
    /// three untouched.
    /// </summary>
    public CItem      m_Item;
    public CItemData  m_Tbl;
    public CUnitData  m_UnitTbl;

    #region NEW ALRAM
    /// <summary>
    /// m_goNewObj is shown or hidden by Update_NewAlram, and m_usNew is resized to its sprite when
    /// the item is new.
    /// </summary>
    public GameObject m_goNewObj;
    public UISprite m_usNew;
    #endregion

    public UISprite m_usGauge;
    public UISprite m_usGaugeBG;
    public UILabel  m_sortNum;

    /// <summary>
    /// Looks up the current item's serial, as a string key, in DB.IsNew; it does nothing while no
    /// item is stored, so it only works after m_Item is set. MakePixelPerfect runs only for new
    /// items, before the marker object is activated.
    /// </summary>
    public void Update_NewAlram() {
        if(m_Item == null) {
            return;
        }

        bool bIsNew = DB.IsNew(m_Item.m_Data.Serial.ToString());

        if(bIsNew == true && m_usNew != null) {
            m_usNew.MakePixelPerfect();
        }

        if(m_goNewObj != null) {
            m_goNewObj.SetActive(bIsNew);
        }
    }

    /// <summary>
    /// A null item hides the upgrade, count and icon widgets and the new marker, then returns
    /// without changing m_Item or m_Tbl.
    /// </summary>
    public void UpdateData(CItem item, int nUnitLv = -1)
    {
        if (item == null)
        {
            m_Upgrade.gameObject.SetActive(false);
            m_Count.gameObject.SetActive(false);
            m_Icon.gameObject.SetActive(false);

            if(m_goNewObj != null) {
                m_goNewObj.SetActive(false);
            }

            return;
        }

        // Must come before Update_NewAlram, which returns early on a null m_Item and otherwise
        // reads its serial.
        m_Item = item;

        Update_NewAlram();

        // Passes the item's ITEM_DATA by ref together with its table row, so the upgrade level and
        // count come from the owned item.
        UpdateData(ref item.m_Data, item.m_Tbl, nUnitLv);
    }

    /// <summary>
    /// Writes upgrade or count text by item type after UpdateData(tbl) has set the icon and grade.
    /// With a null tbl, m_Tbl becomes null and the labels are left blank.
    /// </summary>
    public void UpdateData(ref ITEM_DATA data, CItemData tbl, int nUnitLv)
    {
        // Must run first, because it empties m_Upgrade and m_Count; running it after the switch
        // would wipe the text written below.
        UpdateData(tbl);

        if (m_Upgrade != null && tbl != null)
        {
            // Equipment types show an upgrade level and an empty count, while Piece and all other
            // types show a stack count instead.
            switch (tbl.itemType)
            {
                case eItemType.Weapon:
                case eItemType.Armor:
                case eItemType.Necklace:
                case eItemType.Ring:
                    // Example: byUpgrade 0 leaves the label empty, and byUpgrade 3 appends "+3" to
                    // the label's current text.
                    if (data.byUpgrade < 1)
                    {
                        Utility.SetTextWithFont(m_Upgrade, string.Empty);
                    }
                    else
                    {
                        Utility.SetTextWithFont(m_Upgrade, m_Upgrade.text + "+" + data.byUpgrade.ToString());
                    }

                    m_Upgrade.gameObject.SetActive(true);
                    Utility.SetTextWithFont(m_Count, string.Empty);
                    break;
                case eItemType.Piece:
                    Utility.SetTextWithFont(m_Upgrade, string.Empty);
                    // A count appears only for stackable rows (nOverlap above 1) with a positive
                    // count. For example, nOverlap 1 with nCount 5 shows nothing, and nOverlap 99
                    // with nCount 5 shows "5".
                    if (tbl.nOverlap > 1 && data.nCount > 0)
                    {
                        Utility.SetTextWithFont(m_Count, data.nCount.ToString());
                    }
                    else
                    {
                        Utility.SetTextWithFont(m_Count, string.Empty);
                    }
                    m_Count.gameObject.SetActive(true);
                    break;
                default:
                    Utility.SetTextWithFont(m_Upgrade, string.Empty);
                    if (tbl.nOverlap > 1 && data.nCount > 0)
                    {
                        Utility.SetTextWithFont(m_Count, data.nCount.ToString());
                    }
                    else
                    {
                        Utility.SetTextWithFont(m_Count, string.Empty);
                    }
                    // Unlike the Piece branch, the default branch also sets the count label's
                    // scale to 24 and its effect offset to 2 before showing it.
                    m_Count.transform.localScale = new Vector3(24, 24, 1);
                    m_Count.effectDistance = new Vector2(2, 2);
                    m_Count.gameObject.SetActive(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Shows a unit icon from the unit atlas and blanks both labels. A null row returns before
    /// anything changes, including m_UnitTbl, and the grade sprite is never touched.
    /// </summary>
    public void UpdateData(CUnitData tbl)
    {
        if (tbl == null)
            return;

        m_UnitTbl = tbl;

        if (m_Icon != null)
        {
            CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Unit", tbl.IconCode);
            m_Icon.gameObject.SetActive(true);
        }

        if (m_Upgrade != null)
        {
            Utility.SetTextWithFont(m_Upgrade, string.Empty);
        }

        if (m_Count != null)
        {
            Utility.SetTextWithFont(m_Count, string.Empty);
        }
    }

    /// <summary>
    /// Stores the row even when it is null. In that case only the labels are blanked, and the icon
    /// and grade keep whatever they showed before.
    /// </summary>
    public void UpdateData(CItemData tbl)
    {
        m_Tbl = tbl;

        if (m_Icon != null && m_Tbl != null)
        {
            // Card items use a shared icon chosen by grade instead of the row's iconResCode; for
            // example, Rare gives Icon_Card00002. Any grade not listed falls back to the Normal
            // card icon.
            if (m_Tbl.itemType == eItemType.Card)
            {
                string IconCode = string.Empty;
                switch ((eGrade)m_Tbl.nGrade)
                {
                    case eGrade.Normal:
                        IconCode = "Icon_Card00000";
                        break;
                    case eGrade.Magic:
                        IconCode = "Icon_Card00001";
                        break;
                    case eGrade.Rare:
                        IconCode = "Icon_Card00002";
                        break;
                    case eGrade.Master:
                        IconCode = "Icon_Card00003";
                        break;
                    case eGrade.Unique:
                        IconCode = "Icon_Card00004";
                        break;
                    case eGrade.Legend:
                        IconCode = "Icon_Card00005";
                        break;
                    default:
                        IconCode = "Icon_Card00000";
                        break;
                }
                CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Item", IconCode);
                m_Icon.gameObject.SetActive(true);
            }
            else
            {
                CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Item", m_Tbl.iconResCode);
                m_Icon.gameObject.SetActive(true);
            }
        }

        if (m_Grade != null && m_Tbl != null)
        {
            // There is no default case, so a grade outside Normal to Legend keeps the previous
            // star sprite; this matters when slots are reused for different items.
            switch ((eGrade)m_Tbl.nGrade)
            {
                case eGrade.Normal:
                    m_Grade.spriteName = "Img_RN_Star_01";
                    break;
                case eGrade.Magic:
                    m_Grade.spriteName = "Img_RN_Star_02";
                    break;
                case eGrade.Rare:
                    m_Grade.spriteName = "Img_RN_Star_03";
                    break;
                case eGrade.Master:
                    m_Grade.spriteName = "Img_RN_Star_04";
                    break;
                case eGrade.Unique:
                    m_Grade.spriteName = "Img_RN_Star_05";
                    break;
                case eGrade.Legend:
                    m_Grade.spriteName = "Img_RN_Star_06";
                    break;
            }
        }

        // The ITEM_DATA overload relies on both labels being blanked here before it writes its own
        // text.
        if (m_Upgrade != null) Utility.SetTextWithFont(m_Upgrade, string.Empty);
        if (m_Count   != null) Utility.SetTextWithFont(m_Count,   string.Empty);
    }

    /// <summary>
    /// Sets the icon as UpdateData(CItemData) does, but also stores the item and takes the count
    /// from nCnt instead of the item's data. The item and its m_Tbl must be non-null, and the grade
    /// star and new marker are not updated.
    /// </summary>
    public void UpdateMsgData(CItem item, int nCnt = -1)
    {
        m_Item = item;
        m_Tbl  = item.m_Tbl;

        if (m_Icon != null)
        {
            if (item.m_Tbl.itemType == eItemType.Card)
            {
                string IconCode = string.Empty;
                switch ((eGrade)item.m_Tbl.nGrade)
                {
                    case eGrade.Normal:
                        IconCode = "Icon_Card00000";
                        break;
                    case eGrade.Magic:
                        IconCode = "Icon_Card00001";
                        break;
                    case eGrade.Rare:
                        IconCode = "Icon_Card00002";
                        break;
                    case eGrade.Master:
                        IconCode = "Icon_Card00003";
                        break;
                    case eGrade.Unique:
                        IconCode = "Icon_Card00004";
                        break;
                    case eGrade.Legend:
                        IconCode = "Icon_Card00005";
                        break;
                    default:
                        IconCode = "Icon_Card00000";
                        break;
                }
                CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Item", IconCode);
                m_Icon.gameObject.SetActive(true);
            }
            else
            {
                CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Item", item.m_Tbl.iconResCode);
                m_Icon.gameObject.SetActive(true);
            }
        }

        if (m_Upgrade != null)
        {
            Utility.SetTextWithFont(m_Upgrade, string.Empty);
        }

        if (m_Count != null)
        {
            // Any nCnt below 1, including the default -1, hides the count label; for example, nCnt
            // 4 shows "4".
            if (nCnt < 1)
            {
                m_Count.gameObject.SetActive(false);
            }
            else
            {
                if (nCnt == 0)
                    Utility.SetTextWithFont(m_Count, "[ff0000]" + nCnt.ToString());
                else
                    Utility.SetTextWithFont(m_Count, nCnt.ToString());

                m_Count.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Uses the same icon logic for a bare table row but stores nothing in the fields; tbl must be
    /// non-null.
    /// </summary>
    public void UpdateMsgData(CItemData tbl, int nCnt)
    {
        if (m_Icon != null)
        {
            if (tbl.itemType == eItemType.Card)
            {
                string IconCode = string.Empty;
                switch ((eGrade)tbl.nGrade)
                {
                    case eGrade.Normal:
                        IconCode = "Icon_Card00000";
                        break;
                    case eGrade.Magic:
                        IconCode = "Icon_Card00001";
                        break;
                    case eGrade.Rare:
                        IconCode = "Icon_Card00002";
                        break;
                    case eGrade.Master:
                        IconCode = "Icon_Card00003";
                        break;
                    case eGrade.Unique:
                        IconCode = "Icon_Card00004";
                        break;
                    case eGrade.Legend:
                        IconCode = "Icon_Card00005";
                        break;
                    default:
                        IconCode = "Icon_Card00000";
                        break;
                }
                CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Item", IconCode);
                m_Icon.gameObject.SetActive(true);
            }
            else
            {
                CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Item", tbl.iconResCode);
                m_Icon.gameObject.SetActive(true);
            }
        }

        if (m_Upgrade != null)
        {
            Utility.SetTextWithFont(m_Upgrade, string.Empty);
        }

        if (m_Count != null)
        {
            // Here the cutoff is below 0, so a count of 0 stays visible with the NGUI colour tag
            // [ff0000] (red) in front of it, while -1 hides the label.
            if (nCnt < 0)
            {
                m_Count.gameObject.SetActive(false);
            }
            else
            {
                if (nCnt == 0)
                    Utility.SetTextWithFont(m_Count, "[ff0000]" + nCnt.ToString());
                else
                    Utility.SetTextWithFont(m_Count, nCnt.ToString());

                m_Count.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sets the icon as above, then shows the user's gem total in the count label: red when nPrice
    /// exceeds nUserGem, white otherwise.
    /// </summary>
    public void UpdateMsgData(CItemData tbl, int nPrice, int nUserGem)
    {
        if (m_Icon != null)
        {
            if (tbl.itemType == eItemType.Card)
            {
                string IconCode = string.Empty;
                switch ((eGrade)tbl.nGrade)
                {
                    case eGrade.Normal:
                        IconCode = "Icon_Card00000";
                        break;
                    case eGrade.Magic:
                        IconCode = "Icon_Card00001";
                        break;
                    case eGrade.Rare:
                        IconCode = "Icon_Card00002";
                        break;
                    case eGrade.Master:
                        IconCode = "Icon_Card00003";
                        break;
                    case eGrade.Unique:
                        IconCode = "Icon_Card00004";
                        break;
                    case eGrade.Legend:
                        IconCode = "Icon_Card00005";
                        break;
                    default:
                        IconCode = "Icon_Card00000";
                        break;
                }
                CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Item", IconCode);
                m_Icon.gameObject.SetActive(true);
            }
            else
            {
                CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Item", tbl.iconResCode);
                m_Icon.gameObject.SetActive(true);
            }
        }

        if (m_Upgrade != null)
        {
            Utility.SetTextWithFont(m_Upgrade, string.Empty);
        }

        if (m_Count != null)
        {
            // Example: nPrice 500 with nUserGem 300 gives a red "300". nPrice 200 gives a white
            // "300" and activates the label. Only the white branch calls SetActive, so the red
            // branch leaves the label's visibility as it was.
            if (nPrice > nUserGem)
            {
                Utility.SetTextWithFont(m_Count, "[ff0000]" + nUserGem.ToString());
            }
            else
            {
                Utility.SetTextWithFont(m_Count, "[ffffff]" + nUserGem.ToString());
                m_Count.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows a raw icon code: eGrade.CNT selects the UITexture_Icon_Store atlas, and any other
    /// grade selects the item atlas. Both labels are hidden rather than blanked, and the grade
    /// value does not change the star sprite.
    /// </summary>
    public void UpdateMsgData(string strIcon, eGrade eItemGrade)
    {
        if (m_Icon != null)
        {
            if (eItemGrade != eGrade.CNT)
            {
                CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Item",  strIcon);
            }
            else
            {
                CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Store", strIcon);
            }
        }

        if (m_Upgrade != null)
        {
            m_Upgrade.gameObject.SetActive(false);
        }

        if (m_Count != null)
        {
            m_Count.gameObject.SetActive(false);
        }
    }
}
