/*
 * Holds the widget references for one row of the battle record window, used for both room rows and
 * participant rows. Each slot updater fills only the fields it needs.
 */
using NETWORK;
using UnityEngine;

public class CpUI_BRList : MonoBehaviour
{
	public UILabel m_UserName;

	public UILabel m_UserLevel;

	public CpUI_UnitIcon m_UnitIcon;

	public UISprite m_MvpMark;

	public UILabel m_Desc;

	public UILabel m_State;

	public UILabel m_Date;

	public UISprite m_BtnImg;

	public UILabel m_BtnText;

	/// <summary>
	/// Its Cmd and Value[0] are set only for rows in Battle state, so a click joins that room.
	/// </summary>
	public CpCmd m_BtnCmd;

	public UILabel m_BattleCnt;

	public UILabel m_Dmg;

	public UILabel m_DmgRate;

	public UISprite m_usStateIcon;

	public UILabel m_ulFinder;

	public UILabel m_ulLocate;

	public GameObject m_goBattleIcon;

	public UISprite m_usBGFrame;
}
