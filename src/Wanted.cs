/*
 * Manages the wanted list: fetching the day's entries using server time, choosing one, checking
 * its daily time window, entering its stage, and resetting the remaining attempt count with gems.
 * WantedSys keeps everything in static fields. m_CurTime, taken from the last info reply, drives
 * both the day-of-week table lookup and the window checks. m_WantedList and m_WantedTbl hold the
 * list and the chosen entry, and m_bReceivedWanted blocks repeat info requests until the UI is
 * hidden. ProcClickWanted stores the entry that EnterWanted later reads, and Wanted is a plain
 * record holder.
 */
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public class Wanted
{
    public string strUserName;
    public byte byLevel;
    public UNIT_DATA LeaderUnitData;
    public long FinishTime;
}

public class WantedSys
{
	/// <summary>
	/// Set only by RecvWantedInfoRes, from the table for the server's day of week.
	/// </summary>
	public static List<CWantedData> m_WantedList;
	public static CWantedData m_WantedTbl;
	public static CStageData m_WantedStageTbl;

	/// <summary>
	/// Starts at local time and is replaced on each successful info reply. Window checks use this
	/// snapshot, so it does not advance until the next reply.
	/// </summary>
	private static DateTime m_CurTime = DateTime.Now;

	private static CpUI_Wanted m_CpUI_Wanted;

	public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		if (bShow == false)
		{
			// Hiding the UI clears the flag, so the next SendWantedInfoReq asks the server again.
			m_bReceivedWanted = false;
		}

		m_CpUI_Wanted = CpUI_Wanted.Show(bShow, bDestroyImmediately);
	}

	public static bool m_bReceivedWanted = false;

	public static void SendWantedInfoReq()
	{
		// Once a reply has arrived, this does nothing. The flag is set on reply rather than on
		// send, so a call made while a request is pending sends again.
		if (m_bReceivedWanted == true)
		{
			return;
		}

		m_bReceivedWanted = false;

		WANTEDINFO_REQ_C_TO_S req = new WANTEDINFO_REQ_C_TO_S(true);
		Net.Send(LINE.GAME, MSGT.WANTED, (byte)MSG.WANTEDINFO_REQ, req);

		Connecting.Show(true, 3.0f);
	}

	public static void RecvWantedInfoRes(ref WANTEDINFO_RES_S_TO_C recv)
	{
		// Set before the result check, so even a failed reply blocks further requests until the UI
		// is hidden.
		m_bReceivedWanted = true;

		if (recv.nResult != (int)NET_RESULT.RES_SUCCESS)
		{
			return;
		}

		// tTime is added as seconds to a fixed base time, and the day of week of the result picks
		// the table list.
		m_CurTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(recv.tTime);
		m_WantedList = WantedTbl.GetDataList((int)m_CurTime.DayOfWeek);
		if (m_WantedList == null)
		{
			return;
		}

		UIMgr.Show(eUI.Wanted);

		Connecting.Show(false, 10f);
	}

	public static void RecvWantedCntResetRes(ref WANTED_COUNT_RESET_RES_S_TO_C recv)
	{
		if (recv.nResult != (int)NET_RESULT.RES_SUCCESS)
		{
			return;
		}

		// Copies the server's counts and gem total, then refreshes the list UI if it is open, and
		// the tray.
		User.data.byWantedCnt = recv.byWantedCnt;
		User.data.byWantedResetCnt = recv.byWantedResetCnt;
		User.data.nGem = recv.nGem;
		
		if (m_CpUI_Wanted != null)
            m_CpUI_Wanted.UpdateUI();

		CpUI_TrayUserInfo.UpdateUI_UserInfo();
	}

	/// <summary>
	/// Checks that attempts remain, maps the UI index to a list entry, and stores it in m_WantedTbl
	/// before the window check, so a closed entry still stays selected. If the window is open, it
	/// sets up the stage and requests explorer info.
	/// </summary>
	public static void ProcClickWanted(int nUIIdx)
	{
		if (User.data.byWantedCnt <= 0)
		{
			// The reset price grows with the resets already done: 100 × (byWantedResetCnt + 1).
			// With 0 resets it costs 100; with 2 resets it costs 300.
			string msg = string.Format(KW.Get("STR_MSG_BATTLEARENA_01"), 100 * (User.data.byWantedResetCnt + 1));
			MsgBox.Open(eMsgBoxType.TwoButton, msg, "default", eCmd.WT_InitRemainCnt,
				eCmd.CloseMsgBox);
			return;
		}

		if (m_CpUI_Wanted == null)
		{
			return;
		}

		if (m_WantedList == null)
		{
			return;
		}

		int dataidx = m_CpUI_Wanted.m_CpUIList.GetDataIdx(nUIIdx);
		if (dataidx < 0 || dataidx >= m_WantedList.Count)
		{
			return;
		}

		m_WantedTbl = m_WantedList[dataidx];
		if (m_WantedTbl == null)
		{
			return;
		}

		// 수배서를 통행금지시간에 하면 수행할 수 없다.
		bool bTimeCheck = false;
		// The window applies only when all four fields are set. For start 9:30 and end 18:00: 9:29
		// is closed, 9:30 and 18:00 are open, and 18:01 is closed. Like IsValidWanted, this check
		// uses the server time in m_CurTime.
		if (m_WantedTbl.nStartHour != (int)eWantedTime.NONE
			&& m_WantedTbl.nStartMinute != (int)eWantedTime.NONE
			&& m_WantedTbl.nEndHour != (int)eWantedTime.NONE
			&& m_WantedTbl.nEndMinute != (int)eWantedTime.NONE
			)
		{
			if (m_WantedTbl.nStartHour > m_CurTime.Hour || m_WantedTbl.nEndHour < m_CurTime.Hour)
			{
				bTimeCheck = true;
			}
			if (m_WantedTbl.nStartHour == m_CurTime.Hour)
			{
				if (m_WantedTbl.nStartMinute > m_CurTime.Minute)
					bTimeCheck = true;
			}
			if (m_WantedTbl.nEndHour == m_CurTime.Hour)
			{
				if (m_WantedTbl.nEndMinute < m_CurTime.Minute)
					bTimeCheck = true;
			}
		}

		if (bTimeCheck)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_88"), "default", eCmd.CloseMsgBox,
			eCmd.CloseMsgBox);
			return;
		}


		m_WantedStageTbl = StageTbl.GetData(m_WantedTbl.strStage);
		if (m_WantedStageTbl == null)
		{
			return;
		}

		User.CurArea = null;

		Stage.m_Stage = new CStage();
		Stage.m_Stage.tbl = m_WantedStageTbl;
		Stage.m_Stage.code = m_WantedStageTbl.Code;

		Party.SendExplorerInfoReq(m_WantedStageTbl.wIdx);
	}

	public static void SendResetWantedCntReq()
	{
		// Checks gems against the same price before any confirmation. A call with no box shown
		// then only asks for confirmation, whose confirm command is WT_InitRemainCnt. A call while
		// a box is shown sends the reset.
		if (User.data.nGem < (100 * (User.data.byWantedResetCnt + 1)))
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_27_6"), "default", eCmd.CloseMsgBox,
			eCmd.CloseMsgBox);
			return;
		}

		if (MsgBox.bShow == false)
		{
			string msg = string.Format(KW.Get("STR_MSG_BATTLEARENA_01"), 100 * (User.data.byWantedResetCnt + 1));
			MsgBox.Open(eMsgBoxType.TwoButton, msg, "default", eCmd.WT_InitRemainCnt,
				eCmd.CloseMsgBox);
			return;
		}

		WANTED_COUNT_RESET_REQ_C_TO_S req = new WANTED_COUNT_RESET_REQ_C_TO_S(true);
		Net.Send(LINE.GAME, MSGT.WANTED, (byte)MSG.WANTED_COUNT_RESET_REQ, req);
	}

	public static void EnterWanted()
	{
		// Repeats the attempt check, checks the inventory, then rebuilds the stage for the
		// m_WantedTbl chosen in ProcClickWanted and sends the stage entry.
		if (User.data.byWantedCnt <= 0)
		{
			string msg = string.Format(KW.Get("STR_MSG_BATTLEARENA_01"), 100 * (User.data.byWantedResetCnt + 1));
			MsgBox.Open(eMsgBoxType.TwoButton, msg, "default", eCmd.WT_InitRemainCnt,
				eCmd.CloseMsgBox);
			return;
		}

		if (Party.CheckInvenForEnterStage() == false)
		{
			return;
		}

		if (m_WantedTbl == null)
		{
			return;
		}

		m_WantedStageTbl = StageTbl.GetData(m_WantedTbl.strStage);
		if (m_WantedStageTbl == null)
		{
			return;
		}

		Stage.m_Stage = new CStage();
		Stage.m_Stage.tbl = m_WantedStageTbl;
		Stage.m_Stage.code = m_WantedStageTbl.Code;

		Stage.SendEnterStage(true);
	}

	public static void RecvEnterWantedRes(ref ENTER_WANTED_RES_S_TO_C recv)
	{
		CpDebug.Log("AreaMap::RecvEnterWantedRes" + recv.nResult);
	}

	public static void RecvWantedArrestedRes(ref WANTED_ARRESTED_RES_S_TO_C recv)
	{
		// Finds the first entry with that user name and marks it arrested. The entry is read out,
		// changed and stored back at the same index.
		for (int i = 0; i < User.Wanted.Count; ++i)
		{
			if (User.Wanted[i].szUserName == recv.szUserName)
			{
				WANTED_DATA newWanted = User.Wanted[i];
				newWanted.Arrest();
				User.Wanted[i] = newWanted;

				break;
			}
		}
	}

	// 수배서 리스트 중 유효한 항목의 수
	public static int GetValidWantedCount()
	{
		if (m_WantedList.Count == 0)
		{
			return 0;
		}

		int nCount = 0;
		for (int i = 0; i < m_WantedList.Count; ++i)
		{
			if (IsValidWanted(m_WantedList[i]))
			{
				nCount++;
			}
		}
		return nCount;
	}

	/// <summary>
	/// Returns false for null, or when the entry's window excludes the hour and minute in
	/// m_CurTime. An entry with any field equal to eWantedTime.NONE has no window and is always
	/// valid. Example: for a window of 22:00 to 23:30, at 23:45 the end hour matches and 30 &lt;
	/// 45, so the entry is closed.
	/// </summary>
	public static bool IsValidWanted(CWantedData wanted)
	{
		if (wanted == null)
		{
			return false;
		}

		// 수배서를 통행금지시간에 하면 수행할 수 없다.
		bool isNotLive = false;
		if (wanted.nStartHour != (int)eWantedTime.NONE
			&& wanted.nStartMinute != (int)eWantedTime.NONE
			&& wanted.nEndHour != (int)eWantedTime.NONE
			&& wanted.nEndMinute != (int)eWantedTime.NONE
			)
		{
			if (wanted.nStartHour > m_CurTime.Hour || wanted.nEndHour < m_CurTime.Hour)
			{
				isNotLive = true;
			}
			if (wanted.nStartHour == m_CurTime.Hour)
			{
				if (wanted.nStartMinute > m_CurTime.Minute)
				{
					isNotLive = true;
				}
			}
			if (wanted.nEndHour == m_CurTime.Hour)
			{
				if (wanted.nEndMinute < m_CurTime.Minute)
				{
					isNotLive = true;
				}
			}
		}
		if (isNotLive)
		{
			return false;
		}
		return true;
	}
}
