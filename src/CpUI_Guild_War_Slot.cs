/*
 * Holds inspector references for one guild war list row: rank texture and label, win/loss, guild
 * name, level, war points, and three reward item slots with their labels. It has no behaviour of
 * its own.
 */
using UnityEngine;

public class CpUI_Guild_War_Slot : MonoBehaviour
{
    public GameObject   m_goRankInfo;
    public GameObject   m_goReward;
    public UITexture    m_utRank;
    public UILabel      m_ulRank;
    public UILabel      m_ulWinLose;
    public UILabel      m_ulBtnInfo;
    public UILabel      m_ulGuildName;
    public UILabel      m_ulLv;
    public UILabel      m_ulWarPointText;
    public UILabel      m_ulWarPoint;
    
    public CpUI_ItemSlot[] m_ItemSlot = new CpUI_ItemSlot[3];      
    public UILabel[] m_ulItemSlot = new UILabel[3];
   
}
