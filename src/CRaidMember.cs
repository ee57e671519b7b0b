/*
 * Keeps one raid member's server record and copies its unit and equipment data into a local unit
 * object.
 */
using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

public class CRaidMember
{
	#region Public Variable

	public CUnitInfo	m_Unit = new CUnitInfo();
	public RAID_MEMBER_DATA m_Data;

	// 레이드 점수 체크용 싸이클 시간
	public float		m_fCheckCycleTime;

	#endregion


	#region Public Function

	/// <summary>
	/// The raw record is stored in m_Data first, and then its unit part and its equip part are fed
	/// into m_Unit, in that order.
	/// </summary>
	public void UpdateData(RAID_MEMBER_DATA member) {
		m_Data = member;
		m_Unit.UpdateData(m_Data.unit, false);
		m_Unit.UpdateEquipData(m_Data.equip);
	}

	#endregion
}
