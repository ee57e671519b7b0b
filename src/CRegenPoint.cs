using UnityEngine;

/// <summary>
/// A defence dungeon spawn point: where mobs appear, the time between spawns, how many are left
/// in the current wave and which wave it is on.
/// </summary>
public class CRegenPoint
{
	public Vector3	m_vRegenPos;
	public float	m_fCoolTime;
	public int		m_nRegenCnt;
	public int		m_nWave;
	public bool		m_bEndRegen;

	public CRegenPoint()
	{
		m_vRegenPos	= Vector3.zero;
		m_fCoolTime	= 0f;
		m_nRegenCnt	= 0;
		m_nWave		= 0;
		m_bEndRegen	= false;
	}

	// 웨이브의 리젠 위치, 쿨타임, 생성 수 설정 (웨이브 번호는 유지)
	public void RegenPointSet(Vector3 vPos, float fCoolTime, int nRegenCnt)
	{
		m_vRegenPos	= vPos;
		m_fCoolTime	= fCoolTime;
		m_nRegenCnt	= nRegenCnt;
	}
}
