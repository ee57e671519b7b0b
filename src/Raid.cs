/*
 * Holds the raid's active flag and its weekly start and end times as sent by the server.
 */
using UnityEngine;
using System;
using NETWORK;
using NETWORK.Protocol;

public class Raid
{
	#region Public Variable

	public static bool m_bActive = false;
	public static RaidSchedule m_StartTime;
	public static RaidSchedule m_EndTime;

	#endregion


	#region Public Function

	public static byte m_byCurrPartyIdx;

	// RaidSchedule
	public static void RecvRaidSchedule(ref RAID_INFO_RES_S_TO_C recv) {
		// Any nonzero byActive counts as active.
		m_bActive = Convert.ToBoolean(recv.byActive);
		m_StartTime.tm_wday = recv.Start_Daily;
		m_StartTime.tm_hour = recv.Start_Hour;
		m_StartTime.tm_min = recv.Start_Min;
		m_EndTime.tm_wday = recv.End_Daily;
		m_EndTime.tm_hour = recv.End_Hour;
		m_EndTime.tm_min = recv.End_Min;

		// Invalid times are kept anyway. Each invalid boundary opens its own dev message box, so
		// both can appear.
		if(!m_StartTime.Validate()) {
			MsgBox.Open(eMsgBoxType.Dev, " (RecvRaidSchedule -1)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
		}
		if(!m_EndTime.Validate()) {
			MsgBox.Open(eMsgBoxType.Dev, " (RecvRaidSchedule -2)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
		}
	}

	#endregion
}
