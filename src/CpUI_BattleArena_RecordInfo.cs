/*
 * Fills one battle record row: the opponent's level and name, a colored win or loss text, the
 * battle time, and the opponent's unit icon.
 */
using UnityEngine;
using NETWORK.Protocol;

public class CpUI_BattleArena_RecordInfo : MonoBehaviour
{
	public void UpdateUI(BATTLE_ARENA_RECORD_LIST_DATA data)
    {
        // A battle time of zero or less marks an empty record and hides the row.
        if (0.0f >= data.tBattleTime)
        {
            m_goObj.SetActive(false);
            return;
        }
        m_goObj.SetActive(true);

        Utility.SetTextWithFont(m_ulLevel, "Lv." + data.wLv.ToString() + " " + data.szTargetName, false, true);
        Utility.SetTextWithFont(m_ulName, string.Empty, true, true);
        // A byResut of 1 shows the victory text; every other value shows the loss text.
        if (1 == data.byResut)
        {
            Utility.SetTextWithFont(m_ulResut, "[FABA00]" + KW.Get("STR_BATTLEINFO_VICTORY"), true, true);
        }
        else
        {
            Utility.SetTextWithFont(m_ulResut, "[FF0000]" + KW.Get("HT_BATTLE_5_4"), true, true);
        }
        CpLabel.ResizeLabel_X(m_ulResut, 0f);
        
        m_ulTime_title.gameObject.SetActive(false);
        System.DateTime date;
        System.TimeSpan span;
        // The time is counted in seconds from a base nine hours past the Unix epoch. A value of
        // 86400 gives 2 January 1970 09:00, shown as day 2 and 09:00, with month and year left
        // out.
        date = new System.DateTime(1970, 1, 1, 9, 0, 0);
        span = new System.TimeSpan(data.tBattleTime * System.TimeSpan.TicksPerSecond);
        date += span;
        Utility.SetTextWithFont(m_ulTime_value, "[B2B8B8]" + KW.Get("STR_MESSAGE_89") + " [FABA00]" + date.Day.ToString() + KW.Get("STR_MESSAGE_38") + " " + date.Hour.ToString("D2") + ":" + date.Minute.ToString("D2"), true, true);

        CUnitInfo unit = new CUnitInfo();
        unit.Init();
        // Without a table entry for wUnitIdx, the icon shows the bare initialized unit.
        CUnitData unitTbl = UnitTbl.GetData(data.wUnitIdx);
        if (null != unitTbl)
        {
            unit.tbl = unitTbl;
            unit.data.byLevel = (byte)data.wUnitLv;
        }
        m_cpUnit.UpdateUI(unit, true, true, true);
	}

    public GameObject m_goObj;
    public UILabel m_ulResut;
    public UILabel m_ulName;
    public UILabel m_ulLevel;

    public UILabel m_ulTime_title;
    public UILabel m_ulTime_value;

    public CpUI_UnitIcon m_cpUnit;
}
