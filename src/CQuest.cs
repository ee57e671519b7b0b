/*
 * Pairs one quest's network data with its table entry; neither is set here.
 */
using UnityEngine;

public class CQuest
{
    public NETWORK.Protocol.QUEST_DATA m_Data;
    public CQuestData m_Tbl;

    //! Ctor
    public CQuest()
    {
    }
}
