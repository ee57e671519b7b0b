/*
 * Fills one row of the battle-detail list from a participant's record: name and level, unit icon,
 * battle count, accumulated damage and damage share, with the MVP marker shown only when the
 * caller flags the row.
 */
using UnityEngine;


public class CpUI_HallOfHeroesInfo_Item : MonoBehaviour
{
    public UILabel m_UserName;
    public UILabel m_UserLevel;
    public UILabel m_BattleCnt;
    public UILabel m_Dmg;
    public UILabel m_DmgRate;
    public UILabel m_Mvp;

    public UILabel m_ulContributionRatio;     // STR_HOH_CONTRIBUTIVENESS
    public UILabel m_ulDamage;                // STR_HOH_DAMAGE
    public UILabel m_ulBattleTimes;           // STR_HOH_COMBATCOUNT

    public CpUI_UnitIcon m_UnitIcon;
    public GameObject m_goSpecialReward;
    public CpUI_UnitIcon m_SpecialRewardUnitIcon;

    public void UpdateUI(CBattleRoom_Info info, bool bMVP = false)
    {
        Utility.SetTextWithFont(m_UserName, info.m_Data.szName, false);
        Utility.SetTextWithFont(m_UserLevel, info.m_Data.byLv.ToString(), true);
        Vector2 vUserLevelSize = m_UserLevel.relativeSize;
        Vector3 vPos = m_UserLevel.transform.localPosition;
        // Places the name after the level text: level x plus level width times level scale plus
        // 10. For example, level at x = 0 with width 2 and scale 20 puts the name at 50.
        m_UserName.transform.localPosition = new Vector3(vPos.x + (vUserLevelSize.x * m_UserLevel.transform.localScale.x + 10f), vPos.y, vPos.z);
        if (info.m_UnitTbl != null)
        {
            CUnitInfo Data = new CUnitInfo();
            Data.tbl = info.m_UnitTbl;
            // The icon shows the record's base level, cast to byte, and not a level of its own.
            Data.data.byLevel = (byte)BattleRecord.m_BattleRecordInfo.m_BRData.wBaseLv;
            m_UnitIcon.UpdateUI(Data, true, true, false);
        }
        
        Utility.SetTextWithFont(m_BattleCnt, info.m_Data.wBattleCnt.ToString(), true);
        Utility.SetTextWithFont(m_Dmg, info.m_Data.nAccumDmg.ToString("n0"), true);
        float AllBattleRate = 0f;

        // The share is this row's damage over the total of every entry; for example, 250 of 1000
        // shows "25%". A zero total shows 0%, and the share is capped at 100%.
        for (int i = 0; i < BattleRecord.m_BattleRecordInfo.m_aBRInfo.Count; ++i)
        {
            AllBattleRate += BattleRecord.m_BattleRecordInfo.m_aBRInfo[i].m_Data.nAccumDmg;
        }

        float fDmgRatio = 0f;
        if (AllBattleRate != 0f)
            fDmgRatio = info.m_Data.nAccumDmg / AllBattleRate;
        
        if (fDmgRatio > 1f)
            fDmgRatio = 1f;

        Utility.SetTextWithFont(m_DmgRate, (fDmgRatio * 100f).ToString("f0") + "%", true);
        m_goSpecialReward.gameObject.SetActive(false);

        // MVP
        if (bMVP == true && m_Mvp != null)
            m_Mvp.gameObject.SetActive(true);
        else if (m_Mvp != null)
            m_Mvp.gameObject.SetActive(false);
    }
}
