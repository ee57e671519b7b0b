/*
 * Wraps battle room protocol structs together with table rows looked up from their indices.
 * UpdateData on CBattleRoom_Info and CBattleRoomData fills those rows, so it must run after the
 * struct is assigned.
 */
using UnityEngine;
using NETWORK.Protocol;

public class CBattleRoom_Info
{
    public BATTLE_RECORD_INFO m_Data;

    public CUnitData m_UnitTbl = null;
    public CUnitData m_SpecialRewardUnitTbl = null;
    
    public void UpdateData()
    {
        // Only m_UnitTbl is refreshed here; m_SpecialRewardUnitTbl keeps whatever it already held.
        m_UnitTbl = UnitTbl.GetData(m_Data.wUnitIdx);
    }

}

public class CBattleRoomTicketData
{
    public BATTLE_TICKET_DATA m_BRUserData;

    public CUnitData m_UnitTbl =null;
    public CUnitData m_BossTbl=null;    
    public CStageData m_StageTbl=null;

    public void UpdateData()
    {
    }


}


public class CBattleRoomData
{
    public BATTLE_ROOM_DATA m_BattleRoomData;

    public CUnitData m_BossTbl = null;
    public CStageData m_StageTbl = null;

    public void UpdateData()
    {
        m_StageTbl = StageTbl.GetData(m_BattleRoomData.wStageIdx);
        // Each failure opens a developer message box and returns, leaving m_BossTbl with whatever
        // it held before.
        if (m_StageTbl == null)
        {
            MsgBox.Open(eMsgBoxType.Dev, "CBattleRoomData::UpdateData m_StageTbl", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT); 
            return;
        }

        // The first mob info entry's nBossCode is an index into that entry's aMobCode array, valid
        // from 0 to 5.
        int nBossIndex = m_StageTbl.aMobInfo[0].nBossCode;
        if (nBossIndex < 0 || nBossIndex >= 6)
        {
            MsgBox.Open(eMsgBoxType.Dev, "CBattleRoomData::UpdateData nBossIndex", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT); 
            return;
        }

        m_BossTbl = UnitTbl.GetData(m_StageTbl.aMobInfo[0].aMobCode[nBossIndex]);
        if (m_BossTbl == null)
        {
            MsgBox.Open(eMsgBoxType.Dev, "CBattleRoomData::UpdateData m_BossTbl", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT); 
        }
    }
}
