using UnityEngine;
using System.Collections;

/// <summary>
/// The banner shown when the party meets enemies or a boss while exploring. IsPlay holds while
/// the banner runs, and buttons that would leave the battle wait for it.
/// </summary>
public class BattleMsg : MonoBehaviour
{
	public enum eType
	{
		MeetEnemy,			// 적 조우
		MeetBoss,			// 보스 조우
		MeetRandomBoss,		// 랜덤 보스 조우
		CNT,
	}

	public GameObject[]			m_aMsg		= new GameObject[(int)eType.CNT];	// 종류별 메세지
	public float				m_fShowTime	= 1.5f;									// 출력 시간 ( 초 )

	static GameObject			m_Res		= null;
	static BattleMsg			m_This		= null;
	static bool					m_bPlay		= false;

	IEnumerator					m_coPlay	= null;									// 출력중인 연출

	public static bool IsPlay { get { return m_bPlay; } }

	public static void LoadRes()
	{
		m_Res = ResourceMgr.Load("UI", "BattleMsg", eLoadType.AssetBundle) as GameObject;
	}

	public static void ReleaseRes()
	{
		Show(false, eType.CNT, true);
		m_Res = null;
	}

	public static void Show(bool bShow, eType type, bool bDestroyImmediately)
	{
		if (bShow == false)
		{
			m_bPlay = false;
			if (m_This == null)
				return;

			if (bDestroyImmediately)
			{
				Destroy(m_This.gameObject);
			}
			else
			{
				// 사라지는 연출 후 삭제
				CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0.0f);
				CpTweenCmd.Destroy(m_This.gameObject, 0.3f, false);
			}
			m_This = null;
			return;
		}

		if (type < 0 || type >= eType.CNT)
			return;

		if (m_This == null)
		{
			if (m_Res == null)
				LoadRes();

			if (m_Res == null)
			{
				CpDebug.Log("리소스 없음 Prefabs/UI/BattleMsg");
				return;
			}

			GameObject obj = (GameObject)Instantiate(m_Res);
			m_This = obj.GetComponent<BattleMsg>();
			if (m_This == null)
			{
				CpDebug.Log("BattleMsg 없음 Prefabs/UI/BattleMsg");
				return;
			}

			obj.transform.parent		= UIMgr.UINormal.transform;
			obj.transform.localPosition	= new Vector3(0, 0, -50);
			obj.transform.localScale	= Vector3.one;
		}

		for (int i = 0; i < m_This.m_aMsg.Length; ++i)
		{
			if (m_This.m_aMsg[i] != null)
				m_This.m_aMsg[i].SetActive(i == (int)type);
		}

		m_bPlay = true;
		if (m_This.m_coPlay != null)
			m_This.StopCoroutine(m_This.m_coPlay);
		m_This.m_coPlay = m_This.CoPlay();
		m_This.StartCoroutine(m_This.m_coPlay);
	}

	IEnumerator CoPlay()
	{
		yield return new WaitForSeconds(m_fShowTime);

		Show(false, eType.CNT, false);
	}
}
