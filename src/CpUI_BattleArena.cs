/*
 * Builds and refreshes the battle arena screen as a single static instance held in m_This. Show
 * creates the prefab once, spawns three opponent slots and eighteen party icons, then fills
 * localized texts and the data-driven panels through UpdateUI_KW and UpdateUI. UpdateUI reads
 * user, party and BattleArena state and lays out one to three parties, the opponent list and the
 * reset buttons. Update runs every frame to draw the cooldown countdown and, once the cooldown
 * check turns false while its widgets are still shown, sends a count update request.
 */
using UnityEngine;

public class CpUI_BattleArena : MonoBehaviour {

	public GameObject m_upTargetList;

	/// <summary>
	/// Singleton instance; the static methods that check it return early while the screen is
	/// closed.
	/// </summary>
	public static CpUI_BattleArena	m_This = null;

	public GameObject	m_goInit_BtnRemain = null;
	public GameObject	m_goInit_BtnCooltime = null;
	public GameObject	m_goInit_InfoRemain = null;
	public GameObject	m_goInit_InfoCooltime = null;
	public GameObject	m_goMaxRank = null;

	public GameObject	m_goMyParty1 = null;
	public GameObject	m_goMyParty2 = null;
	public GameObject	m_goMyParty3 = null;

	public UITexture	m_utArenaGrade;

	public UILabel		m_ulMyRank_Title;
	public UILabel		m_ulMyRank_Value;
	public UILabel		m_ulMyRank_ValueTitle;
	public UILabel		m_ulMyRank_Grade;

	public UILabel		m_ulBtnInfo;
	public UILabel		m_ulBtnRank;
	public UILabel		m_ulBtnRecord;

	public UILabel		m_uljoinParty;
	public UILabel		m_ulJoinPartyPower;
	public UILabel		m_ulJoinPartyPowerValue;
	public UILabel		m_ulCoolTimeValue;
	public UILabel		m_ulCountValue;
	public UILabel		m_ulCoolTimeGem;

	public UILabel		m_ulBtnCoolTime;
	public UILabel		m_ulBtnCount;
	public UILabel		m_ulTarget;

	public UILabel		m_ulBtnRefresh;
	public UILabel		m_ulMaxRankMsg;

	public UILabel		m_ulEditParty;

	/// <summary>
	/// Three opponent slots, filled by Show and shown or hidden by UpdateUI_TargetList.
	/// </summary>
	public CpUI_BattleArena_PartyInfo[] m_cpTarget = new CpUI_BattleArena_PartyInfo[3];
	/// <summary>
	/// Eighteen icons as three parties of six; the icon for party i, slot j sits at index j + i *
	/// 6.
	/// </summary>
	public CpUI_UnitIcon[] m_cpMyParty = new CpUI_UnitIcon[18];

	public GameObject[]	m_goPartyLeader = new GameObject[3];
	public UILabel[] m_ulPartyNum = new UILabel[3];
	public System.TimeSpan	m_tRemainTime = new System.TimeSpan();

	public UISprite m_usRecordAlram;

	public UISprite	m_usBtnCount;

	/// <summary>
	/// With bShow false, destroys the screen and closes its sub-panels. With true, builds it only
	/// if absent, but refreshes class, texts and data on every call.
	/// </summary>
	public static CpUI_BattleArena Show(bool bShow, bool bDestroyImmediately=false)
	{
		if(bShow == false)
		{
			// Closing when nothing is open does nothing, so the sub-panels and Package.m_bStandby
			// are left alone.
			if(m_This == null) return null;
			Destroy( m_This.gameObject );
			m_This = null;

			// Sub-panels are closed together with the main screen so none of them stays up after
			// it.
			CpUI_BattleArenaUserInfo.Show(false, BattleArena.m_Enemy, false);
			CpUI_BattleArena_Rank.Show(false);
			CpUI_BattleArena_UserInfo.Show(false, CpUI_BattleArena_UserInfo.eInfoType.RANK, -1);
			CpUI_BattleArena_Record.Show(false);
			CpUI_BattleArena_Preview.Show(false, -1);

			Package.m_bStandby = false;

			return null;
		}

		if(m_This == null)
		{
			GameObject goInstance = (GameObject)ResourceMgr.Instantiate("UI", "BattleArena", eLoadType.AssetBundle);
			m_This = goInstance.GetComponent<CpUI_BattleArena>();
			// The prefab lacks the component, so m_This stays null and nothing else is built.
			if(m_This == null)
			{
				CpDebug.Log("CpUI_Chatting 없음 Prefabs/UI/BattleArena");
				return null;
			}

			GameObject goTargetSlotPrefab = (GameObject)ResourceMgr.Load("UI", "BattleArena_target_slot", eLoadType.AssetBundle);
			// Slots step 412 units right from here, giving x of -364, 48 and 460 on one row.
			int nInitX = -364;
			int nInitY = -281;
			for(int i = 0; i < 3; i++)
			{
				GameObject goTarget = GameObject.Instantiate( goTargetSlotPrefab ) as GameObject;
				goTarget.transform.parent = m_This.m_upTargetList.transform;
				// Each slot is named by its index.
				goTarget.name = i.ToString();
				m_This.m_cpTarget[i] = goTarget.GetComponent<CpUI_BattleArena_PartyInfo>();

				goTarget.transform.localPosition = new Vector3(nInitX, nInitY, 0.0f);

				nInitX += 412;
			}

			GameObject goMyParty = (GameObject)ResourceMgr.Load("UI", "slot_unit_icon_ba", eLoadType.AssetBundle);
			// Layer change is applied to the loaded prefab, so every instance cloned below
			// inherits it.
			CpUI_WorldMap.Change_Layers(goMyParty.transform, "GUI_MID");

			// First party row; the next two loops repeat this for rows two and three, offsetting
			// the array index by 6 and 12.
			for(int i = 0; i < 6; i++)
			{
				GameObject go = (GameObject)GameObject.Instantiate(goMyParty);
				go.transform.parent = m_This.m_goMyParty1.transform;
				go.name = i.ToString();
				m_This.m_cpMyParty[i] = go.GetComponent<CpUI_UnitIcon>();

				// Slot 5 is looked up as a pet in UpdateUI_PartyInfo; it is drawn smaller at 0.85
				// and pulled 12 units left, at x = 678 rather than 690.
				if(i == 5)
				{
					go.transform.localPosition = new Vector3(i * 138 - 12, 0.0f, -5.0f);
					go.transform.localScale = new Vector3(0.85f, 0.85f, 1.0f);
				}
				else
				{
					// Regular slots sit 138 apart: x = 0, 138, 276, 414, 552.
					go.transform.localPosition = new Vector3(i * 138, 0.0f, -5.0f);
					go.transform.localScale = new Vector3(1.03f, 1.03f, 1.0f);
				}
			}

			for(int i = 0; i < 6; i++)
			{
				GameObject go = (GameObject)GameObject.Instantiate(goMyParty);
				go.transform.parent = m_This.m_goMyParty2.transform;
				go.name = i.ToString();
				m_This.m_cpMyParty[i+6] = go.GetComponent<CpUI_UnitIcon>();

				if(i == 5)
				{
					go.transform.localPosition = new Vector3(i * 138 - 12, 0.0f, -5.0f);
					go.transform.localScale = new Vector3(0.85f, 0.85f, 1.0f);
				}
				else
				{
					go.transform.localPosition = new Vector3(i * 138, 0.0f, -5.0f);
					go.transform.localScale = new Vector3(1.03f, 1.03f, 1.0f);
				}
			}

			for(int i = 0; i < 6; i++)
			{
				GameObject go = (GameObject)GameObject.Instantiate(goMyParty);
				go.transform.parent = m_This.m_goMyParty3.transform;
				go.name = i.ToString();
				m_This.m_cpMyParty[i+12] = go.GetComponent<CpUI_UnitIcon>();
				
				if(i == 5)
				{
					go.transform.localPosition = new Vector3(i * 138 - 12, 0.0f, -5.0f);
					go.transform.localScale = new Vector3(0.85f, 0.85f, 1.0f);
				}
				else
				{
					go.transform.localPosition = new Vector3(i * 138, 0.0f, -5.0f);
					go.transform.localScale = new Vector3(1.03f, 1.03f, 1.0f);
				}
			}

			// Parented only after all children are built; local position and scale are reset so
			// the screen fits the normal UI root.
			goInstance.transform.parent = UIMgr.UINormal.transform;
			goInstance.transform.localPosition = Vector3.zero;
			goInstance.transform.localScale = Vector3.one;

		}

		// Called before the refreshes so the class shown by UpdateUI_MyInfo reflects this call's
		// result.
		BattleArena.ArenaClassUp();
		UpdateUI_KW();
		UpdateUI();
		return m_This;
	}

	/// <summary>
	/// Fills static localized texts; it can be called again on its own to redo them.
	/// </summary>
	public static void UpdateUI_KW()
	{
		if(m_This == null) return;
		
		Utility.SetTextWithFont(m_This.m_ulMyRank_Title, KW.Get( "STR_MESSAGE_19" ), true, true);
		Utility.SetTextWithFont(m_This.m_ulMyRank_ValueTitle, KW.Get( "STR_MESSAGE_22" ), true, true);

		Utility.SetTextWithFont(m_This.m_ulBtnInfo, KW.Get( "STR_INFORMATION" ), true, true);
		Utility.SetTextWithFont(m_This.m_ulBtnRank, KW.Get( "STR_BA_RANKLIST" ), true, true);
		Utility.SetTextWithFont(m_This.m_ulBtnRecord, KW.Get( "STR_BATTLEINFO_LIST" ), true, true);
		
		Utility.SetTextWithFont(m_This.m_uljoinParty, KW.Get( "STR_BA_ENTRYPARTY" ), true, true);
		Utility.SetTextWithFont(m_This.m_ulJoinPartyPower, KW.Get("STR_POWER_00"), true, true);

		Utility.SetTextWithFont(m_This.m_ulBtnCoolTime, KW.Get( "STR_BA_RESETTINGTIME" ), true, true);
		Utility.SetTextWithFont(m_This.m_ulBtnCount, KW.Get( "STR_BA_RESETTINGNUMBER" ), true, true);

		// Scale is set before the text so that ResizeLabel_X then fits the label into a 360 unit
		// width.
		m_This.m_ulTarget.transform.localScale = new Vector3(28.0f, 28.0f, 1.0f);
		Utility.SetTextWithFont(m_This.m_ulTarget, KW.Get( "STR_BA_OPPONENT" ), true, true);
		CpLabel.ResizeLabel_X(m_This.m_ulTarget, 360.0f);

		Utility.SetTextWithFont(m_This.m_ulBtnRefresh, KW.Get( "STR_REFRESH_00" ), true, true);
		Utility.SetTextWithFont(m_This.m_ulMaxRankMsg, KW.Get( "STR_BA_GRANDCHASE" ), true, true);
		Utility.SetTextWithFont(m_This.m_ulEditParty, KW.Get( "STR_BA_PARTYFORMATION" ), true, true);

		// Fixed text, not read from any data.
		Utility.SetTextWithFont(m_This.m_ulCoolTimeGem, "x"+10.ToString(), true, true);
	}

	/// <summary>
	/// The order of the calls below is the order in which the panels are refreshed.
	/// </summary>
	public static void UpdateUI()
	{
		if(m_This == null) return;

		m_This.UpdateUI_MyInfo();
		m_This.UpdateUI_PartyInfo();
		m_This.UpdateUI_TargetList();
		m_This.UpdateUI_RemainInfo();
		m_This.UpdateUI_InitBtn();
		UpdateUI_Alram();
	}

	public static void UpdateUI_Alram()
	{
		if(m_This == null) return;
		// Record badge follows the NewAlram.BattleArena flag.
		m_This.m_usRecordAlram.gameObject.SetActive(NewAlram.BattleArena);
	}

	public void UpdateUI_RemainInfo()
	{
		string strColor = string.Empty;
		// Base attempt limit; a VIP count benefit is added on top. With a benefit of 3 the label
		// ends in "/ 8".
		int nVipBattleArenaCnt = 5;
		// Red marks no attempts left; the value is then shown in red and the rest in white.
		if(0 >= User.data.byBattleArenaCnt)
			strColor = "[FF0000]";
		else
			strColor = "[FFFFFF]";
		
		if(User.IsVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_BattleArena))
		{
			nVipBattleArenaCnt += (int)User.GetVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_BattleArena);
		}
		
		Utility.SetTextWithFont(m_ulCountValue, KW.Get("STR_BA_CHALLENGENUMBER") + strColor+" "+User.data.byBattleArenaCnt.ToString()+"[FFFFFF] / "+nVipBattleArenaCnt.ToString(), true, true);

		// Reset to a placeholder here; Update overwrites it with a countdown while the cooldown
		// check holds.
		Utility.SetTextWithFont(m_ulCoolTimeValue, "00:00", true, true);
	}

	public void UpdateUI_MyInfo()
	{
		eBA_Class eClass = BattleArena.GetArenaClass(User.BattleArenaData.nRanking);
		// Ranking 0 is shown as a dash instead of a number.
		if(User.BattleArenaData.nRanking == 0)
		{
			Utility.SetTextWithFont(m_ulMyRank_Value, "-", true, true);
		}
		else
		{
			Utility.SetTextWithFont(m_ulMyRank_Value, User.BattleArenaData.nRanking.ToString(), true, true);
		}
		Utility.SetTextWithFont(m_ulMyRank_Grade, BattleArena.GetArenaClassString(eClass), true, true);
		
		// Labels are resized after the text is set so they fit the new content.
		CpLabel.ResizeLabel(m_ulMyRank_Value);
		CpLabel.ResizeLabel(m_ulMyRank_Grade);

		string strAtlasName = "UITexture_Icon_Rank";
		string strSpriteName = BattleArena.GetArenaClassSpriteName(eClass);
		CpTweenCmd.Texture(m_utArenaGrade.gameObject, strAtlasName, strSpriteName, 0, false, eShader.Alpha);
		m_utArenaGrade.MakePixelPerfect();
	}

	public void UpdateUI_PartyInfo()
	{
		// First-time entry fills the arena party before it is read below.
		if(Party.Check_FirstEnter(eParty.BattleArena) == true)
		{
			Party.ProcFirstUIParty(eParty.BattleArena);
		}

		float fTotalPower = 0.0f;

		// Must run before the switch so PartyCnt is current.
		BattleArena.CalcBattleArenaPartyCnt();

		// Scale and spacing shrink as parties are added. For 3 the rows sit at y 209, 109 and 9;
		// for 2 at y 168 and 48. Any other count shows one row; z is kept in each case.
		switch(BattleArena.PartyCnt)
		{
		case 3:
			m_goMyParty1.gameObject.SetActive(true);
			m_goMyParty2.gameObject.SetActive(true);
			m_goMyParty3.gameObject.SetActive(true);
			m_goMyParty1.transform.localScale = new Vector3(0.59f, 0.59f, 1.0f);
			m_goMyParty2.transform.localScale = new Vector3(0.59f, 0.59f, 1.0f);
			m_goMyParty3.transform.localScale = new Vector3(0.59f, 0.59f, 1.0f);

			Vector3 vPosition = m_goMyParty1.transform.localPosition;
			m_goMyParty1.transform.localPosition = new Vector3(146.0f, 209.0f, vPosition.z);
			m_goMyParty2.transform.localPosition = new Vector3(146.0f, m_goMyParty1.transform.localPosition.y-100, vPosition.z);
			m_goMyParty3.transform.localPosition = new Vector3(146.0f, m_goMyParty2.transform.localPosition.y-100, vPosition.z);
			break;
		case 2:
			m_goMyParty1.gameObject.SetActive(true);
			m_goMyParty2.gameObject.SetActive(true);
			m_goMyParty3.gameObject.SetActive(false);
			m_goMyParty1.transform.localScale = new Vector3(0.63f, 0.63f, 1.0f);
			m_goMyParty2.transform.localScale = new Vector3(0.63f, 0.63f, 1.0f);
			
			Vector3 vPosition2 = m_goMyParty1.transform.localPosition;
			m_goMyParty1.transform.localPosition = new Vector3(131.0f, 168.0f, vPosition2.z);
			m_goMyParty2.transform.localPosition = new Vector3(131.0f, m_goMyParty1.transform.localPosition.y-120, vPosition2.z);
			break;
		default:
			m_goMyParty1.gameObject.SetActive(true);
			m_goMyParty2.gameObject.SetActive(false);
			m_goMyParty3.gameObject.SetActive(false);
			m_goMyParty1.transform.localScale = new Vector3(0.73f, 0.73f, 1.0f);
			
			Vector3 vPosition3 = m_goMyParty1.transform.localPosition;
			m_goMyParty1.transform.localPosition = new Vector3(73.0f, 100.0f, vPosition3.z);
			
			m_ulPartyNum[0].gameObject.SetActive(false);
			break;
		}

		// Parties are read from User.aParty[2]; a null party is skipped and its icons keep their
		// previous state.
		for(int i = 0; i < BattleArena.PartyCnt; i++)
		{
			CPartyInfo.CParty	cParty = User.aParty[2][i];
			if(cParty == null) continue;
			
			// Leader marker starts hidden when the party has no leader; it is shown below when a
			// member carries bLeader.
			if(cParty.Leader == null) m_goPartyLeader[i].SetActive(false);

			for(int j = 0; j < 6; j++)
			{
				// Keeps the flat index inside the eighteen icons.
				if(j + i * 6 >= m_This.m_cpMyParty.Length) continue;

				CUnitInfo cMyUnit = null;
				// Slot 5 holds a pet, so it is looked up among pets; the other slots are looked up
				// among units.
				if(j == 5)
				{
					cMyUnit = User.GetPet(cParty[j].serial);
				}
				else
				{
					cMyUnit = User.GetUnit(cParty[j].serial);
				}

				// Empty or unresolved slots are hidden and add no power.
				if(cMyUnit == null)
				{
					m_This.m_cpMyParty[j + i * 6].gameObject.SetActive(false);;
					continue;
				}

				m_cpMyParty[j + i * 6].UpdateUI( cMyUnit, true, true, true);

				if(cParty[j].bLeader == true)
				{
					m_goPartyLeader[i].SetActive(true);
					// Marker is moved onto the leader's icon.
					m_goPartyLeader[i].transform.localPosition = m_cpMyParty[j + i * 6].transform.localPosition;
				}

				m_cpMyParty[j + i * 6].gameObject.SetActive(true);
				// Power is summed over every shown unit and pet in all parties, then truncated to
				// an int for display.
				fTotalPower += (float)CUnit.Calc_Power(cMyUnit);
			}
		}

		Utility.SetTextWithFont(m_ulJoinPartyPowerValue, ((int)fTotalPower).ToString(), true, true);
	}

	public void UpdateUI_TargetList()
	{
		for(int i = 0; i < m_cpTarget.Length; i++)
		{
			// Slots past the enemy count or with a null enemy are hidden.
			if(i >= BattleArena.m_aEnemy.Count || BattleArena.m_aEnemy[i] == null)
			{
				m_cpTarget[i].gameObject.SetActive(false);
				continue;
			}

			m_cpTarget[i].UpdateUI( BattleArena.m_aEnemy[i] );
			m_cpTarget[i].gameObject.SetActive(true);
		}

		// No opponents while ranked first shows the max rank message in place of all slots.
		if(BattleArena.m_aEnemy.Count <= 0 && User.BattleArenaData.nRanking == 1)
		{
			for(int i = 0; i < m_cpTarget.Length; i++)
			{
				m_cpTarget[i].gameObject.SetActive(false);
			}

			m_goMaxRank.SetActive(true);
		}
		else
		{
			m_goMaxRank.SetActive(false);
		}
	}

	public void UpdateUI_InitBtn()
	{
		if(m_This == null) return;

		if(BattleArena.Check_InitBtn(BattleArena.eInitType.Cooltime) == true)
		{
			m_This.m_goInit_BtnCooltime.SetActive(true);
			m_This.m_goInit_InfoCooltime.SetActive(true);
		}
		else
		{
			m_This.m_goInit_BtnCooltime.SetActive(false);
			m_This.m_goInit_InfoCooltime.SetActive(false);
		}

		if(BattleArena.Check_InitBtn(BattleArena.eInitType.Remain) == true)
		{
			// Remain button stays visible; only its collider and sprite change, so it is
			// unclickable when the check is false.
			m_This.m_goInit_BtnRemain.GetComponent<BoxCollider>().enabled = true;
			m_usBtnCount.spriteName = "Btn_RN02";
		}
		else
		{
			m_This.m_goInit_BtnRemain.GetComponent<BoxCollider>().enabled = false;
			m_usBtnCount.spriteName = "Btn_RN05";
		}
	}

	private void UpdateUI_Refresh()
	{
		System.TimeSpan span = System.DateTime.Now - BattleArena.dtRefresh;
	}

	/// <summary>
	/// Per-frame countdown and cooldown end handling; it does nothing while the screen is closed.
	/// </summary>
	private void Update()
	{
		if(m_This == null) return;

		if(BattleArena.Check_InitBtn(BattleArena.eInitType.Cooltime) == true)
		{
			// The difference is in seconds. With 125 left, fHour is 2.08 and fSec is 5, giving
			// "00:02:05".
			float fMinute = BattleArena.m_tCoolTime - Time.realtimeSinceStartup;
			float fHour = fMinute/60.0f;
			float fSec = fMinute%60.0f;
			string strTime = "00";
			strTime += ":";
			strTime += ((int)fHour).ToString("D2");
			strTime += ":";
			strTime += ((int)fSec).ToString("D2");
			Utility.SetTextWithFont(m_ulCoolTimeValue, strTime, true, true);
			// Buttons are refreshed each frame so they follow the cooldown state.
			UpdateUI_InitBtn();
		}
		else
		if(BattleArena.Check_InitBtn(BattleArena.eInitType.Cooltime) == false)
		{
			// Request is sent only while a cooldown widget is still active, that is, after a
			// cooldown was on screen.
			if(	m_goInit_BtnCooltime.activeSelf == true  ||
			   	m_goInit_InfoCooltime.activeSelf == true	)
			{
				BattleArena.SendBattleArenaCountUpdateReq(2, -1);
			}
		}
	}
}
