/*
 * Groups a battle room's data, its list of record entries and a fixed six-slot array of boss spawn
 * info.
 */
using UnityEngine;
using System.Collections.Generic;
using NETWORK.Protocol;

public class CBattleRecordInfo
{
    public BATTLE_ROOM_DATA m_BRData;

    public List<CBattleRoom_Info> m_aBRInfo = new List<CBattleRoom_Info>();

    //보스 몬스터 리스트 (최대 6명)
    public MOB_GEN_INFO[] m_aMobGenInfo = new MOB_GEN_INFO[6];

    public CBattleRecordInfo()
    {
        m_BRData = new BATTLE_ROOM_DATA(true);
    }
}
