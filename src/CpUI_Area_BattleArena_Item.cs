/*
 * Holds the widget references for one ranking row, which CpUI_Area_BattleArena positions and
 * styles per slot. Check logs each reference left unassigned, so missing links show up in the
 * debug log.
 */
using UnityEngine;

public class CpUI_Area_BattleArena_Item : MonoBehaviour
{
	public CpUI_UnitIcon	m_UnitIcon;
    public UILabel m_UserName;
    public UILabel m_UserLevel;
    public UILabel m_UserScore;
    public UILabel m_UserRank;
    public UILabel m_UserRankText;
    public UILabel m_RankPercent;
    public UISprite m_ArenaClass;
    public UISprite m_KingdomBG;
    public UISprite m_KingdomIcon;
	public UISprite		m_FrameBG;
	
	/// <summary>
	/// Only logs the missing fields and changes nothing. Callers still guard on their own, as the
	/// parent does with its null check on m_FrameBG.
	/// </summary>
	public void Check()
	{
		if(m_UnitIcon == null)		{		CpDebug.Log("CpUI_Area_BattleArena_Item::Check() - m_UnitIcon " );		}
		if(m_UserName == null)		{		CpDebug.Log("CpUI_Area_BattleArena_Item::Check() - m_UserName " );		}
        if (m_UserLevel == null) { CpDebug.Log("CpUI_Area_BattleArena_Item::Check() - m_UserLevel "); }
        if (m_UserScore == null) { CpDebug.Log("CpUI_Area_BattleArena_Item::Check() - m_UserScore "); }
        if (m_UserRank == null) { CpDebug.Log("CpUI_Area_BattleArena_Item::Check() - m_UserRank "); }
        if (m_UserRankText == null) { CpDebug.Log("CpUI_Area_BattleArena_Item::Check() - m_UserRankText "); }
        if (m_UserRank == null) { CpDebug.Log("CpUI_Area_BattleArena_Item::Check() - m_UserRank "); }
        if (m_ArenaClass == null) { CpDebug.Log("CpUI_Area_BattleArena_Item::Check() - m_ArenaClass "); }
        if (m_KingdomBG == null) { CpDebug.Log("CpUI_Area_BattleArena_Item::Check() - m_KingdomBG "); }
        if (m_KingdomIcon == null) { CpDebug.Log("CpUI_Area_BattleArena_Item::Check() - m_KingdomIcon "); }
        if (m_FrameBG == null) { CpDebug.Log("CpUI_Area_BattleArena_Item::Check() - m_FrameBG "); }
    }
}
