/*
 * Static state and flow for a defense dungeon screen: a list of stage entries, the chosen stage,
 * and ten skill slots. SendDefenseInfoReq shows a connecting indicator, then at once calls
 * RecvDefenseInfoRes, which loads the stage list a single time and opens the UI. ProcClickDefense
 * maps a clicked row to a list entry and makes it the selection. EnterDefense needs a selection
 * first; it fills the skill slots from the dungeon's skill codes, builds a new CStage and sends
 * the explorer request.
 */
using System.Collections.Generic;

public class DefenseDungeon
{
	public static List<CStageData> m_DefenseList = new List<CStageData>();
	public static SKILL[] m_aDefenseSkill = new SKILL[10];
	static public CStageData m_DefenseTbl;

	static private CpUI_DefenseDungeon m_CpUI_DefenseDungeon;
	static private bool bLoad = false;

	static public void Init()
	{
		m_DefenseTbl = null;
	}

	static public void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		if (bShow)
		{
			Init();
		}
		m_CpUI_DefenseDungeon = CpUI_DefenseDungeon.Show(bShow, bDestroyImmediately);
	}

	// 방어던전 스테이지 테이블 로드
	static public void DefenseStageTblLoad()
	{
		if (bLoad)
		{
			return;
		}

		// Codes get a four-digit suffix, so i=7 gives "DefDg0007" and i=12 gives "DefDg0012".
		// Codes with no data are skipped, so a list index may not match the code number.
		for (int i = 0; i < 15; ++i)
		{
			CStageData st;
			if (i < 10)
			{
				st = StageTbl.GetData("DefDg000" + i);
			}
			else
			{
				st = StageTbl.GetData("DefDg00" + i);
			}

			if (st == null)
			{
				continue;
			}

			m_DefenseList.Add(st);
		}

		// Once set, later calls return early, so the list is not filled twice.
		bLoad = true;
	}

	static public string DefenseStageIdx()
	{
		int nCount = 0;
		string strCount = string.Empty;
		if (m_DefenseTbl == null)
		{
			return strCount;
		}

		// Keeps the last list index whose wIdx matches the selection. If nothing matches, nCount
		// stays 0 and "00" is returned.
		for (int i = 0; i < m_DefenseList.Count; ++i)
		{
			if (m_DefenseList[i] == null)
			{
				continue;
			}

			if (m_DefenseTbl.wIdx == m_DefenseList[i].wIdx)
			{
				nCount = i;
			}
		}

		// Pads to two digits: 3 becomes "03" and 12 stays "12".
		if (nCount < 10)
		{
			strCount = "0" + nCount.ToString();
		}
		else
		{
			strCount = nCount.ToString();
		}

		return strCount;
	}

	static public void SendDefenseInfoReq()
	{
		Connecting.Show(true, 10);
		RecvDefenseInfoRes();
	}

	static public void RecvDefenseInfoRes()
	{
		DefenseStageTblLoad();

		UIMgr.Show(eUI.DefenseDungeon, 0, true);
		Connecting.Show(false, 10);
	}

	static public void EnterDefense()
	{
		if (m_DefenseTbl == null)
		{
			return;
		}

		CDefenseDungeonData defenseDgData = DefenseDungeonTbl.GetData(m_DefenseTbl.Code);
		if (defenseDgData == null)
		{
			return;
		}

		// All ten slots are reset before filling, so a "-1" code leaves that slot empty.
		for (int i = 0; i < 10; ++i)
		{
			m_aDefenseSkill[i].Init();
		}

		for (int i = 0; i < 10; ++i)
		{
			if (defenseDgData.aSkillCode[i] == "-1")
			{
				continue;
			}

			m_aDefenseSkill[i].tbl = SkillTbl.GetData(defenseDgData.aSkillCode[i]);
			m_aDefenseSkill[i].fTotalCooltime = m_aDefenseSkill[i].tbl.fCooltime;
		}

		User.CurArea = null;
		Stage.m_Stage = new CStage();
		Stage.m_Stage.tbl = m_DefenseTbl;
		Stage.m_Stage.code = m_DefenseTbl.Code;
		Party.SendExplorerInfoReq(m_DefenseTbl.wIdx);
	}

	static public void ProcClickDefense(int nUIIdx)
	{
		if (m_CpUI_DefenseDungeon == null)
		{
			return;
		}

		int nDataIdx = m_CpUI_DefenseDungeon.m_CpUIList.GetDataIdx(nUIIdx);
		// The UI list maps the displayed row to an index into m_DefenseList.
		m_DefenseTbl = m_DefenseList[nDataIdx];

		m_CpUI_DefenseDungeon.UpdateUI_Info(nUIIdx);
	}

	static public int DefenseSkillIdx(CSkillData skill)
	{
		for (int i = 0; i < 10; ++i)
		{
			if (m_aDefenseSkill[i].tbl == null)
			{
				continue;
			}

			// Slots are matched by skill name in the current language, not by code. The first
			// match wins, and -1 means no slot holds it.
			if (m_aDefenseSkill[i].tbl.aName[(int)Main.m_eLanguage] == skill.aName[(int)Main.m_eLanguage])
			{
				return i;
			}
		}

		return -1;
	}

	static public void InitDefenseSkillCoolTime()
	{
		for (int i = 0; i < 10; ++i)
		{
			if (m_aDefenseSkill[i].tbl == null)
			{
				continue;
			}

			// Only occupied slots have their cooldown reset.
			m_aDefenseSkill[i].fCooltime = 0;
		}
	}
}
