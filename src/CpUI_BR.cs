/*
 * Keeps a single battle record window alive through the static m_This. Show creates it on demand
 * and Show(false) tears it down. When Show creates the window it instantiates the prefab and wires
 * both scrolling lists to the static slot callback. On every show call it then refreshes the
 * window for the requested state. UpdateUI_Slot_Default fills a room slot from
 * User.BattleRoomList, and UpdateUI_Slot_Info fills a participant slot from
 * BattleRecord.m_BattleRecordInfo for the room chosen by BattleRecord.m_nCurBRIdx. A slot whose
 * data index falls outside its source list is hidden instead of filled.
 */
using System;
using NETWORK;
using UnityEngine;

public class CpUI_BR : MonoBehaviour
{
	public enum eUIState
	{
		Default,
		CNT
	}

	/// <summary>
	/// The one live window. It is null when hidden, and it is cleared before any fade-out finishes,
	/// so Show can build a fresh instance meanwhile.
	/// </summary>
	private static CpUI_BR m_This;

	public static eUIState m_UIState = eUIState.CNT;

	/// <summary>
	/// Slot widgets for the room list, indexed by the list slot index the slot updaters receive,
	/// not by data index.
	/// </summary>
	public CpUI_BRList[] m_aCpUI_BRList = new CpUI_BRList[8];

	/// <summary>
	/// Slot widgets for the selected room's participant list, indexed the same way by list slot.
	/// </summary>
	public CpUI_BRList[] m_aCpUI_BRInfoList = new CpUI_BRList[8];

	public GameObject m_Boss;

	public CpUI_UnitIcon m_BossIcon;

	public UILabel m_BossCnt;

	public UISprite m_BossHpGage;

	public UILabel m_BossHpRate;

	public GameObject m_RaceInfo;

	public UISprite m_RaceGage;

	public UILabel m_MyTeamRate;

	public UILabel m_OtherTeamRate;

	public GameObject m_Base;

	public GameObject m_Title;

	public UILabel m_TitleText;

	public UILabel m_ListEmptyMsg;

	public GameObject m_Clipping;

	public CpUIList m_CpUIList;

	public GameObject m_Clipping_Info;

	public CpUIList m_CpUIInfoList;

	public UILabel m_ulEnemyName;

	public UISprite m_usBgTop;

	/// <summary>
	/// The two top background sizes share a width and differ only in height, 48 versus 174.
	/// </summary>
	private Vector3 m_vScaleBgTopDefault = new Vector3(1157.8f, 48f, 1f);

	private Vector3 m_vScaleBgTopBig = new Vector3(1157.8f, 174f, 1f);

	public UISprite m_usHelpIcon;

	public UILabel m_ulHelp;

	public UILabel m_ulReturn;

	public UILabel m_ulArea;

	public UILabel m_ulLobby;

	public UILabel m_ulRetury;

	public GameObject m_goReturn;

	public GameObject m_goMenu;

	public GameObject m_goBtn_Area;

	public GameObject m_goBtn_Lobby;

	public GameObject m_goBtn_Retry;

	/// <summary>
	/// Prefixed to a room slot's description only when that room's stage is a Labyrinth stage.
	/// </summary>
	private string m_strCompetionFontColor = "[FF8414]";

	/// <summary>
	/// Returns the live window when showing. Returns null when hiding or when the prefab lacks this
	/// component. nState goes to UpdateUI on every show call, including calls on a window that is
	/// already open.
	/// </summary>
	public static CpUI_BR Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		if (!bShow)
		{
			if (m_This == null)
			{
				return null;
			}
			// Immediate destroy skips the fade. Otherwise the root and the clipping object fade to
			// zero alpha over 0.3 seconds, and the object is destroyed after 0.4 seconds so the
			// fade completes first.
			if (bDestroyImmediately)
			{
				UnityEngine.Object.Destroy(m_This.gameObject);
			}
			else
			{
				CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
				CpTweenCmd.Alpha(m_This.m_Clipping, 0.3f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
				CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);
			}
			// Dropped at once even while the old object is still fading, so the fading object no
			// longer answers Show.
			m_This = null;
			return null;
		}
		if (m_This == null)
		{
			GameObject gameObject = ResourceMgr.Instantiate("UI", "BattleRecord", eLoadType.AssetBundle);
			m_This = gameObject.GetComponent<CpUI_BR>();
			if (m_This == null)
			{
				CpDebug.Log("CpUI_Store 없음 Prefabs/UI/BattleRecord");
				return null;
			}
			// Parented under the shared UI clipping root with position and scale reset, so the
			// prefab lays out from the origin before UIMgr adjusts its size.
			gameObject.transform.parent = UIMgr.UIClipping.transform;
			gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			UIMgr.AdjustUISize(gameObject);
			// Both lists call the same static callback, which receives the list slot index and the
			// data index to fill.
			m_This.m_CpUIList.onUpdateList = UpdateUI_Slot;
			m_This.m_CpUIInfoList.onUpdateList = UpdateUI_Slot;
			Utility.SetTextWithFont(m_This.m_ListEmptyMsg, KW.Get("STR_BATTLELIST_28_1"));
		}
		m_This.UpdateUI(nState);
		return m_This;
	}

	public void UpdateUI_KW(int nState)
	{
	}

	public void UpdateUI(int nState)
	{
	}

	public void UpdateUI_Menu(int nState)
	{
	}

	public static void UpdateUI_Slot(int nListIdx, int nDataIdx)
	{
	}

	public void UpdateUI_Slot_Default(int nListIdx, int nDataIdx)
	{
		// A data index outside User.BattleRoomList hides the slot, which covers a list scrolled
		// past the last room.
		if (nDataIdx < 0 || nDataIdx >= User.BattleRoomList.Count)
		{
			m_aCpUI_BRList[nListIdx].gameObject.SetActive(false);
			return;
		}
		m_aCpUI_BRList[nListIdx].gameObject.SetActive(true);
		CBattleRoomData cBattleRoomData = User.BattleRoomList[nDataIdx];
		Utility.SetTextWithFont(m_aCpUI_BRList[nListIdx].m_UserName, cBattleRoomData.m_BattleRoomData.szCreater);
		Utility.SetTextWithFont(m_aCpUI_BRList[nListIdx].m_UserLevel, cBattleRoomData.m_BattleRoomData.wBaseLv.ToString());
		// The name is placed 10 units right of the level label's scaled width. For example, a
		// level label at x -200 with width 3 and scale 20 puts the name at -200 + 60 + 10 = -130.
		Vector2 relativeSize = m_aCpUI_BRList[nListIdx].m_UserLevel.relativeSize;
		Vector3 localPosition = m_aCpUI_BRList[nListIdx].m_UserLevel.transform.localPosition;
		m_aCpUI_BRList[nListIdx].m_UserName.transform.localPosition = new Vector3(localPosition.x + (relativeSize.x * m_aCpUI_BRList[nListIdx].m_UserLevel.transform.localScale.x + 10f), localPosition.y, localPosition.z);
		// The boss icon takes the room's base level cast to a byte, so levels above 255 wrap.
		if (cBattleRoomData.m_BossTbl != null)
		{
			CUnitInfo cUnitInfo = new CUnitInfo();
			cUnitInfo.tbl = cBattleRoomData.m_BossTbl;
			cUnitInfo.data.byLevel = (byte)cBattleRoomData.m_BattleRoomData.wBaseLv;
			m_aCpUI_BRList[nListIdx].m_UnitIcon.UpdateUI(cUnitInfo);
		}
		// The description needs both tables. If either is missing, the description and the battle
		// icon keep whatever the slot showed before.
		if (cBattleRoomData.m_StageTbl != null && cBattleRoomData.m_BossTbl != null)
		{
			if (cBattleRoomData.m_StageTbl.StageType == eStageType.Labyrinth)
			{
				Utility.SetTextWithFont(m_aCpUI_BRList[nListIdx].m_Desc, m_strCompetionFontColor + cBattleRoomData.m_StageTbl.Name + "  -  " + cBattleRoomData.m_BossTbl.aName[(int)Main.m_eLanguage]);
				m_aCpUI_BRList[nListIdx].m_goBattleIcon.SetActive(true);
			}
			else
			{
				Utility.SetTextWithFont(m_aCpUI_BRList[nListIdx].m_Desc, cBattleRoomData.m_StageTbl.Name + "  -  " + cBattleRoomData.m_BossTbl.aName[(int)Main.m_eLanguage]);
				m_aCpUI_BRList[nListIdx].m_goBattleIcon.SetActive(false);
			}
		}
		// tCreate is read as seconds since the Unix epoch and shifted by a fixed nine hours before
		// display.
		DateTime dateTime = default(DateTime);
		dateTime = new DateTime(1970, 1, 1);
		dateTime = dateTime.AddSeconds(cBattleRoomData.m_BattleRoomData.tCreate);
		dateTime = dateTime.AddHours(9.0);
		UILabel date = m_aCpUI_BRList[nListIdx].m_Date;
		// Each following step appends to the label's current text, so the order must hold to build
		// two-digit fields as YY.MM.DD - HH:MM.
		int num = dateTime.Year - 2000;
		Utility.SetTextWithFont(date, num.ToString("D2") + ".");
		UILabel date2 = m_aCpUI_BRList[nListIdx].m_Date;
		string text = m_aCpUI_BRList[nListIdx].m_Date.text;
		int month = dateTime.Month;
		Utility.SetTextWithFont(date2, text + month.ToString("D2") + ".");
		UILabel date3 = m_aCpUI_BRList[nListIdx].m_Date;
		string text2 = m_aCpUI_BRList[nListIdx].m_Date.text;
		int day = dateTime.Day;
		Utility.SetTextWithFont(date3, text2 + day.ToString("D2") + " - ");
		UILabel date4 = m_aCpUI_BRList[nListIdx].m_Date;
		string text3 = m_aCpUI_BRList[nListIdx].m_Date.text;
		int hour = dateTime.Hour;
		Utility.SetTextWithFont(date4, text3 + hour.ToString("D2") + ":");
		UILabel date5 = m_aCpUI_BRList[nListIdx].m_Date;
		string text4 = m_aCpUI_BRList[nListIdx].m_Date.text;
		int minute = dateTime.Minute;
		Utility.SetTextWithFont(date5, text4 + minute.ToString("D2"));
		// States not listed here leave the state label and its effect color unchanged.
		switch ((eBRState)cBattleRoomData.m_BattleRoomData.byState)
		{
		case eBRState.Battle:
			Utility.SetTextWithFont(m_aCpUI_BRList[nListIdx].m_State, "[83371f]" + KW.Get("HT_BATTLE_5_3"));
			m_aCpUI_BRList[nListIdx].m_State.effectColor = new Color(1f, 0.77f, 0.18f);
			break;
		case eBRState.Win:
			Utility.SetTextWithFont(m_aCpUI_BRList[nListIdx].m_State, "[01484a]" + KW.Get("HT_BATTLE_5_1"));
			m_aCpUI_BRList[nListIdx].m_State.effectColor = new Color(0f, 0.93f, 0.92f);
			break;
		case eBRState.Lose:
			Utility.SetTextWithFont(m_aCpUI_BRList[nListIdx].m_State, "[191919]" + KW.Get("HT_BATTLE_5_4"));
			m_aCpUI_BRList[nListIdx].m_State.effectColor = new Color(0.76f, 0.76f, 0.76f);
			break;
		case eBRState.Fail:
			Utility.SetTextWithFont(m_aCpUI_BRList[nListIdx].m_State, "[191919]" + KW.Get("HT_BATTLE_5_9"));
			m_aCpUI_BRList[nListIdx].m_State.effectColor = new Color(0.76f, 0.76f, 0.76f);
			break;
		}
		// Only the Battle state sets up the button: it joins the battle and carries the list slot
		// index in Value[0], not the data index.
		switch ((eBRState)cBattleRoomData.m_BattleRoomData.byState)
		{
		case eBRState.Battle:
			Utility.SetTextWithFont(m_aCpUI_BRList[nListIdx].m_BtnText, KW.Get("HT_BATTLE_5_7"));
			m_aCpUI_BRList[nListIdx].m_BtnImg.spriteName = "Btn_Normal_21";
			m_aCpUI_BRList[nListIdx].m_BtnCmd.Cmd = eCmd.BR_JoinBattle;
			m_aCpUI_BRList[nListIdx].m_BtnCmd.Value[0] = nListIdx;
			m_aCpUI_BRList[nListIdx].m_usStateIcon.spriteName = "Img_BattleList_Icon4";
			break;
		}
		if (m_aCpUI_BRList[nListIdx].m_usBGFrame != null)
		{
			// Odd slots use the _03 frame and even slots the _02 frame, giving alternating row
			// backgrounds.
			string spriteName = ((nListIdx % 2 != 0) ? "Frame_List01_03" : "Frame_List01_02");
			m_aCpUI_BRList[nListIdx].m_usBGFrame.spriteName = spriteName;
		}
	}

	public void UpdateUI_Slot_Info(int nListIdx, int nDataIdx)
	{
		// Needs a selected room index within User.BattleRoomList and a data index within the
		// participant info list. Otherwise the slot is hidden.
		if (BattleRecord.m_nCurBRIdx < 0 || BattleRecord.m_nCurBRIdx >= User.BattleRoomList.Count || nDataIdx < 0 || nDataIdx >= BattleRecord.m_BattleRecordInfo.m_aBRInfo.Count)
		{
			m_aCpUI_BRInfoList[nListIdx].gameObject.SetActive(false);
			return;
		}
		m_aCpUI_BRInfoList[nListIdx].gameObject.SetActive(true);
		// The MVP mark appears only on the first info entry, data index 0.
		if (nDataIdx == 0)
		{
			m_aCpUI_BRInfoList[nListIdx].m_MvpMark.gameObject.SetActive(true);
		}
		else
		{
			m_aCpUI_BRInfoList[nListIdx].m_MvpMark.gameObject.SetActive(false);
		}
		CBattleRoom_Info cBattleRoom_Info = BattleRecord.m_BattleRecordInfo.m_aBRInfo[nDataIdx];
		Utility.SetTextWithFont(m_aCpUI_BRInfoList[nListIdx].m_UserName, cBattleRoom_Info.m_Data.szName);
		Utility.SetTextWithFont(m_aCpUI_BRInfoList[nListIdx].m_UserLevel, cBattleRoom_Info.m_Data.byLv.ToString());
		Vector2 relativeSize = m_aCpUI_BRInfoList[nListIdx].m_UserLevel.relativeSize;
		Vector3 localPosition = m_aCpUI_BRInfoList[nListIdx].m_UserLevel.transform.localPosition;
		// Same placement as the room slots: the name sits 10 units past the level label's scaled
		// width.
		m_aCpUI_BRInfoList[nListIdx].m_UserName.transform.localPosition = new Vector3(localPosition.x + (relativeSize.x * m_aCpUI_BRInfoList[nListIdx].m_UserLevel.transform.localScale.x + 10f), localPosition.y, localPosition.z);
		if (cBattleRoom_Info.m_UnitTbl != null)
		{
			CUnitInfo cUnitInfo = new CUnitInfo();
			cUnitInfo.tbl = cBattleRoom_Info.m_UnitTbl;
			// The icon shows the participant's recorded unit level rather than the player level.
			cUnitInfo.data.byLevel = cBattleRoom_Info.m_Data.byUnitLv;
			m_aCpUI_BRInfoList[nListIdx].m_UnitIcon.UpdateUI(cUnitInfo);
		}
		Utility.SetTextWithFont(m_aCpUI_BRInfoList[nListIdx].m_BattleCnt, cBattleRoom_Info.m_Data.wBattleCnt.ToString());
		Utility.SetTextWithFont(m_aCpUI_BRInfoList[nListIdx].m_Dmg, cBattleRoom_Info.m_Data.nAccumDmg.ToString());
		// Sums every participant's accumulated damage as a float to get the total for the share.
		float num = 0f;
		for (int i = 0; i < BattleRecord.m_BattleRecordInfo.m_aBRInfo.Count; i++)
		{
			num += (float)BattleRecord.m_BattleRecordInfo.m_aBRInfo[i].m_Data.nAccumDmg;
		}
		float num2 = 0f;
		// A zero total leaves the share at 0 instead of dividing by zero.
		if (num != 0f)
		{
			num2 = (float)cBattleRoom_Info.m_Data.nAccumDmg / num;
		}
		Mathf.Min(num2, 1f);
		// Shown as a percentage with one decimal. For example, damages 300 and 100 give a total of
		// 400, and the first entry reads 75.0.
		Utility.SetTextWithFont(m_aCpUI_BRInfoList[nListIdx].m_DmgRate, (num2 * 100f).ToString("f1"));
		if (m_aCpUI_BRInfoList[nListIdx].m_usBGFrame != null)
		{
			string spriteName = ((nListIdx % 2 != 0) ? "Frame_List01_03" : "Frame_List01_02");
			m_aCpUI_BRInfoList[nListIdx].m_usBGFrame.spriteName = spriteName;
		}
	}
}
