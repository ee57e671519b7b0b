/*
 * Fills one ranking row from a server rank entry: level, name, rank number, and an icon of the
 * entry's unit at its level.
 */
using UnityEngine;
using NETWORK.Protocol;

public class CpUI_BattleArena_RankInfo : MonoBehaviour
{
	public void UpdateUI(BATTLE_ARENA_RANK_LIST_DATA data)
    {
        // Only ranks 1 to 50 are shown; 0, negative values and anything above 50 hide the row.
        if (0 >= data.nRank || 50 < data.nRank)
        {
            m_goObj.SetActive(false);
            return;
        }
        m_goObj.SetActive(true);

        Utility.SetTextWithFont(m_ulLv, "Lv." + data.nLv.ToString(), true, true);
        Utility.SetTextWithFont(m_ulName, data.szUserName, false, true);
        Utility.SetTextWithFont(m_ulRank, data.nRank.ToString(), true, true);
        Utility.SetTextWithFont(m_ulRankTitle, KW.Get("STR_MESSAGE_22"), true, true);

        // A fresh unit is built just for the icon. If the unit index has no table entry, the icon
        // gets the bare initialized unit.
        CUnitInfo unit = new CUnitInfo();
        unit.Init();
        CUnitData unitTbl = UnitTbl.GetData((ushort)data.nUnitIdx);
        if (null != unitTbl)
        {
            unit.tbl = unitTbl;
            unit.data.byLevel = (byte)data.nUnitLv;
        }
        m_cpUnitIcon.UpdateUI(unit, true, true, true);

        UpdateUI_LabelPos();
	}

    private void UpdateUI_LabelPos()
    {
        // Runs after the texts are set, placing the level and name labels left-aligned with a
        // spacing argument of 16.
        CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_ulLv, m_ulName, 16);
    }

    public GameObject m_goObj;
    public UILabel m_ulLv;
    public UILabel m_ulName;
    public UILabel m_ulRank;
    public UILabel m_ulRankTitle;

    public CpUI_UnitIcon m_cpUnitIcon;
    public UISprite m_usFrame;
}
