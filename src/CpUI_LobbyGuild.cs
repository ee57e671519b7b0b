using UnityEngine;
using NETWORK.Protocol;

/// <summary>
/// Guild lobby screen. Its alarm flags mark the menus that wait on the player (attendance and
/// donation, raid entries, unspent skill points, an untaken war reward); the lobby's guild badge
/// is on while any of them is.
/// </summary>
public class CpUI_LobbyGuild : MonoBehaviour
{
	public GameObject			m_goAlarmManage;		// 관리 알림
	public GameObject			m_goAlarmRaid;			// 레이드 알림
	public GameObject			m_goAlarmSkill;			// 스킬 알림
	public GameObject			m_goAlarmWar;			// 길드전 알림

	public static bool			m_bAlarmManage	= false;
	public static bool			m_bAlarmRaid	= false;
	public static bool			m_bAlarmSkill	= false;
	public static bool			m_bAlarmWar		= false;

	static CpUI_LobbyGuild		m_This = null;

	public static CpUI_LobbyGuild Show(bool bShow)
	{
		if (bShow == false)
		{
			if (m_This == null)
				return null;

			Destroy(m_This.gameObject);
			m_This = null;
			return null;
		}

		if (m_This == null)
		{
			GameObject go = ResourceMgr.Instantiate("UI", "LobbyGuild", eLoadType.AssetBundle);
			m_This = go.GetComponent<CpUI_LobbyGuild>();
			if (m_This == null)
			{
				CpDebug.Log("CpUI_LobbyGuild 없음 Prefabs/UI/LobbyGuild");
				return null;
			}

			go.transform.parent			= UIMgr.UIClipping.transform;
			go.transform.localPosition	= Vector3.zero;
			go.transform.localScale		= Vector3.one;
			UIMgr.AdjustUISize(go);
		}

		Check_GuildAlarm();

		return m_This;
	}

	public static void Check_GuildAlarm()
	{
		GUILD_MEMBER_DATA info = Guild.IsGuild() ? Guild.GetMyGuildInfo() : null;

		if (info == null)
		{
			m_bAlarmManage	= false;
			m_bAlarmRaid	= false;
			m_bAlarmSkill	= false;
			m_bAlarmWar		= false;
		}
		else
		{
			m_bAlarmManage	= info.byAttend != (byte)eGuildAttend.Done || info.byContribute == 0;
			m_bAlarmRaid	= info.byRaidCnt > 0;
			m_bAlarmSkill	= Guild.GetGuildGrade() == eGuildGrade.eGD_Master && Guild.m_Guild.bySkillPoint > 0;
			m_bAlarmWar		= info.byWarReward != (byte)eGuildReward.Done && Guild.m_MyGuildRankData.nOldRanking != 0;
		}

		NewAlram.Update_GuildAlram();

		if (m_This != null)
		{
			m_This.m_goAlarmManage.SetActive(m_bAlarmManage);
			m_This.m_goAlarmRaid.SetActive(m_bAlarmRaid);
			m_This.m_goAlarmSkill.SetActive(m_bAlarmSkill);
			m_This.m_goAlarmWar.SetActive(m_bAlarmWar);
		}
	}
}
