/*
 * Shows one shared popup with a battle arena player's rank, name, parties and total power, either
 * for the local user or for one entry of the enemy list. Show creates the popup on first use,
 * stores the mode and enemy index on it and then calls UpdateUI_KW and UpdateUI, so each Show call
 * redraws from the current BattleArena data. UpdateUI hides the leader markers, runs the fill
 * routine for the mode and then moves the rank value label beside its title. Unit icons are kept
 * in a flat array of 18, six slots for each of three parties.
 */
using UnityEngine;

public class CpUI_BattleArena_UserInfo : MonoBehaviour
{
	public static CpUI_BattleArena_UserInfo m_This = null;
	/// <summary>
	/// Passing false destroys the open popup and returns null. With true, the existing instance is
	/// reused and only its data is refreshed. nValue is read only in ENEMY mode, where it is the
	/// index into BattleArena.m_aEnemy.
	/// </summary>
	public static CpUI_BattleArena_UserInfo Show(bool bShow, eInfoType eType = eInfoType.RANK, int nValue = -1)
	{
		if(!bShow)
		{
			if(m_This == null)
				return null;

			Destroy(m_This.gameObject);
			m_This = null;

			return null;
		}

		if(m_This == null)
		{
			GameObject goRes = ResourceMgr.Instantiate("UI", "BattleArena_UserInfo", eLoadType.AssetBundle);

			m_This = goRes.GetComponent<CpUI_BattleArena_UserInfo>();
			if(m_This == null)
			{
				CpDebug.Log("CpUI_Chatting 없음 Prefabs/UI/BattleArena_UserInfo");
				return null;
			}

			goRes.transform.parent = UIMgr.UIClipping.transform;
			// The z of -150 places the popup in front of other children of the clipping root.
			goRes.transform.localPosition = new Vector3(0.0f, 0.0f, -150.0f);
			goRes.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			UIMgr.AdjustUISize(goRes);
		}

		m_This.m_eType = eType;
		m_This.m_nEnemy = nValue;

		m_This.UpdateUI_KW();
		m_This.UpdateUI();

		return m_This;
	}

	public GameObject m_goDescInfo;
	public GameObject m_goBtn;
	public void UpdateUI_KW()
	{
		Utility.SetTextWithFont(m_ulRankTitle, KW.Get("STR_BA_RANK01"), true, true);
		Utility.SetTextWithFont(m_ulBtn, KW.Get("STR_MSG_UNITINVEN_18"), true, true);
	}
	public void UpdateUI()
	{
		// The fill routines only switch markers on, for parties that contain a leader, so a marker
		// left from an earlier Show would otherwise stay visible.
		for(int i = 0; i < m_goLeader.Length; i++)
			m_goLeader[i].SetActive(false);

		// CNT matches no case, so no data is filled and only the label is repositioned.
		switch(m_eType)
		{
		case eInfoType.RANK: UpdateUI_RankInfo(); break;
		case eInfoType.ENEMY: UpdateUI_EnemyInfo(); break;
		}

		// Puts the value 20 units past the title's right edge; for example, a title at x -100 with
		// a scaled width of 120 puts the value at x 40.
		Vector2 size = m_ulRankTitle.relativeSize;
		float x = size.x * m_ulRankTitle.transform.localScale.x;

		x = m_ulRankTitle.transform.localPosition.x + x + 20.0f;

		Vector3 vPos = m_ulRankValue.transform.localPosition;
		vPos.x = x;
		m_ulRankValue.transform.localPosition = vPos;
	}

	public enum eInfoType { RANK, ENEMY, CNT };
	public CpUI_UnitIcon m_cpLeaderUnit;
	public UILabel m_ulLv;
	public UILabel m_ulName;
	public UILabel m_ulPowerTitle;
	public UILabel m_ulPowerValue;
	public UILabel m_ulRankTitle;
	public UILabel m_ulRankValue;
	public UILabel m_ulRankValueTitle;
	public UILabel m_ulBtn;
	public GameObject[] m_goParty = new GameObject[3];
	public GameObject[] m_goLeader = new GameObject[3];
	public GameObject[] m_goPartyNum = new GameObject[3];
	/// <summary>
	/// Index j + i * 6 holds party i, slot j; for example, party 2, slot 3 is icon 15.
	/// </summary>
	public CpUI_UnitIcon[] m_cpUnitIcon = new CpUI_UnitIcon[18];
	public eInfoType m_eType = eInfoType.RANK;
	public int m_nEnemy = 0;
	public void UpdateUI_RankInfo()
	{
		Utility.SetTextWithFont(m_ulRankValue, BattleArena.m_BAUserInfo.nRank.ToString(), true, true);
		Utility.SetTextWithFont(m_ulName, "Lv." + BattleArena.m_BAUserInfo.nLv + " " + BattleArena.m_BAUserInfo.strName, false, true);
		m_goBtn.SetActive(true);
		// The local user's view always shows all three parties, whatever BattleArena.PartyCnt is.
		m_goParty[0].SetActive(true);
		m_goParty[1].SetActive(true);
		m_goParty[2].SetActive(true);

		m_goParty[0].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
		m_goParty[1].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
		m_goParty[2].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);

		m_goParty[0].transform.localPosition = new Vector3(-167.0f, 37.0f, -5.0f);
		// Each row sits 102 units below the previous one, so the rows land at y 37, -65 and -167.
		m_goParty[1].transform.localPosition = new Vector3(-167.0f, m_goParty[0].transform.localPosition.y - 102.0f, -5.0f);
		m_goParty[2].transform.localPosition = new Vector3(-167.0f, m_goParty[1].transform.localPosition.y - 102.0f, -5.0f);

		m_goPartyNum[0].SetActive(true);
		m_goPartyNum[1].SetActive(true);
		m_goPartyNum[2].SetActive(true);

		float fTotalPower = 0.0f;
		for(int i = 0; i < 3; i++)
		{
			for(int j = 0; j < 6; j++)
			{
				// A slot with no unit table is empty. Its icon is hidden, and it adds nothing to
				// the power total.
				if(BattleArena.m_BAUserInfo.m_Party[i][j].unit.tbl == null)
				{
					m_cpUnitIcon[j + i * 6].gameObject.SetActive(false);
					continue;
				}

				fTotalPower += CUnit.Calc_Power(BattleArena.m_BAUserInfo.m_Party[i][j].unit);

				m_cpUnitIcon[j + i * 6].UpdateUI(BattleArena.m_BAUserInfo.m_Party[i][j].unit, true, true, true);

				if(BattleArena.m_BAUserInfo.m_Party[i][j].bLeader)
				{
					m_goLeader[i].SetActive(true);
					// The marker takes the local position of the leader's icon.
					m_goLeader[i].transform.localPosition = m_cpUnitIcon[j + i * 6].transform.localPosition;
				}
			}
		}

		m_cpLeaderUnit.UpdateUI(BattleArena.m_BAUserInfo.CurParty.Leader, true, true, true);

		Utility.SetTextWithFont(m_ulPowerValue, fTotalPower.ToString(), true, true);

		UpdateUI_LabelPos();
	}
	public void UpdateUI_EnemyInfo()
	{
		Utility.SetTextWithFont(m_ulRankValue, BattleArena.m_aEnemy[m_nEnemy].nRank.ToString(), true, true);
		Utility.SetTextWithFont(m_ulName, "Lv." + BattleArena.m_aEnemy[m_nEnemy].nLv + " " + BattleArena.m_aEnemy[m_nEnemy].strName, false, true);

		float fTotalPower = 0.0f;

		// Only counts of 1 to 3 change the layout. Any other count leaves the party objects as an
		// earlier call set them.
		switch(BattleArena.PartyCnt)
		{
		case 1:
			{
				m_goParty[0].SetActive(true);
				m_goParty[1].SetActive(false);
				m_goParty[2].SetActive(false);

				m_goParty[0].transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);

				m_goParty[0].transform.localPosition = new Vector3(-230.0f, -63.0f, -5.0f);

				m_goPartyNum[0].SetActive(false);
			}
			break;
		case 2:
			{
				m_goParty[0].SetActive(true);
				m_goParty[1].SetActive(true);
				m_goParty[2].SetActive(false);

				m_goParty[0].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
				m_goParty[1].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);

				m_goParty[0].transform.localPosition = new Vector3(-171.0f, -6.0f, -5.0f);
				// The two rows are 120 units apart, at y -6 and -126.
				m_goParty[1].transform.localPosition = new Vector3(-171.0f, m_goParty[0].transform.localPosition.y - 120.0f, -5.0f);

				m_goPartyNum[0].SetActive(true);
				m_goPartyNum[1].SetActive(true);
			}
			break;
		case 3:
			{
				m_goParty[0].SetActive(true);
				m_goParty[1].SetActive(true);
				m_goParty[2].SetActive(true);

				m_goParty[0].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
				m_goParty[1].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
				m_goParty[2].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);

				m_goParty[0].transform.localPosition = new Vector3(-167.0f, 37.0f, -5.0f);
				m_goParty[1].transform.localPosition = new Vector3(-167.0f, m_goParty[0].transform.localPosition.y - 102.0f, -5.0f);
				m_goParty[2].transform.localPosition = new Vector3(-167.0f, m_goParty[1].transform.localPosition.y - 102.0f, -5.0f);

				m_goPartyNum[0].SetActive(true);
				m_goPartyNum[1].SetActive(true);
				m_goPartyNum[2].SetActive(true);
			}
			break;
		}

		m_goBtn.SetActive(false);

		// Icons of parties past PartyCnt are not touched here. Those parties are hidden only
		// through m_goParty in the switch above.
		for(int i = 0; i < BattleArena.PartyCnt; i++)
		{
			for(int j = 0; j < 6; j++)
			{
				if(BattleArena.m_aEnemy[m_nEnemy].m_Party[i][j].unit.tbl == null)
				{
					m_cpUnitIcon[j + i * 6].gameObject.SetActive(false);
					continue;
				}

				fTotalPower += CUnit.Calc_Power(BattleArena.m_aEnemy[m_nEnemy].m_Party[i][j].unit);

				m_cpUnitIcon[j + i * 6].UpdateUI(BattleArena.m_aEnemy[m_nEnemy].m_Party[i][j].unit, true, true, true);

				if(BattleArena.m_aEnemy[m_nEnemy].m_Party[i][j].bLeader)
				{
					m_goLeader[i].SetActive(true);
					m_goLeader[i].transform.localPosition = m_cpUnitIcon[j + i * 6].transform.localPosition;
				}
			}
		}

		m_cpLeaderUnit.UpdateUI(BattleArena.m_aEnemy[m_nEnemy].CurParty.Leader, true, true, true);
		Utility.SetTextWithFont(m_ulPowerValue, fTotalPower.ToString(), true, true);
	}
	public void UpdateUI_LabelPos()
	{
	}
}
