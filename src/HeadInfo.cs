/*
 * Keeps one overhead widget per battle unit in step with that unit. InitHeadInfo instantiates it,
 * hides every mark and registers it in a static list, which SetScaleAllHeadInfo walks and from
 * which Delete removes it. Health is polled every frame, but the buff and debuff icons change only
 * when UpdateUI_BuffDebuff is called. ProcMent and UpdateUI_BuffDebuffAlram store an end time that
 * Update compares with Time.time to hide the speech line or the alert icon.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 머리 위에 붙는 체력바 정보: the bar over a battle unit's head with its health, the marks for
/// a selected unit and a skill target, the buff/debuff icons and a speech line (ment) shown for
/// a time. Made from the UI bundle's "HeadInfo" prefab, one per unit.
/// </summary>
public class HeadInfo : MonoBehaviour
{
	/// <summary>
	/// Holds every HeadInfo made by InitHeadInfo. An entry leaves the list only through Delete.
	/// </summary>
	static List<HeadInfo>	m_aHeadInfo		= new List<HeadInfo>();

	public UISprite		m_HpBar;
	public GameObject	m_Select;
	public GameObject	m_SelectSkill;
	public GameObject	m_SelectSkillComplete;
	public GameObject	m_Ment;
	public UILabel		m_MentLabel;
	public GameObject	m_Buff;
	public GameObject	m_Debuff;
	public UISprite		m_BuffAlram;

	public CUnit		m_Unit;
	float				m_fMentEndTime;
	float				m_fAlramEndTime;

	public static HeadInfo InitHeadInfo(CUnit unit)
	{
		GameObject go = ResourceMgr.Instantiate("UI", "HeadInfo", eLoadType.AssetBundle);
		// Returns null when the prefab cannot be instantiated, so callers must check the result.
		if (go == null)
			return null;

		HeadInfo _This = go.GetComponent<HeadInfo>();
		// A prefab without the component gets a bare one whose UI references are all null, and
		// every method tolerates that.
		if (_This == null)
			_This = go.AddComponent<HeadInfo>();

		_This.m_Unit = unit;
		_This.m_fMentEndTime = 0f;
		_This.m_fAlramEndTime = 0f;
		if (_This.m_Select != null) _This.m_Select.SetActive(false);
		if (_This.m_SelectSkill != null) _This.m_SelectSkill.SetActive(false);
		if (_This.m_SelectSkillComplete != null) _This.m_SelectSkillComplete.SetActive(false);
		if (_This.m_Ment != null) _This.m_Ment.SetActive(false);
		if (_This.m_BuffAlram != null) _This.m_BuffAlram.gameObject.SetActive(false);
		_This.UpdateUI_BuffDebuff();
		_This.UpdateHp();

		m_aHeadInfo.Add(_This);
		return _This;
	}

	public static void Delete(HeadInfo headInfo)
	{
		if (headInfo == null)
			return;

		m_aHeadInfo.Remove(headInfo);
		// Clearing the unit first makes UpdateHp return early if Update runs once more before the
		// deferred Destroy takes effect.
		headInfo.m_Unit = null;
		GameObject.Destroy(headInfo.gameObject);
	}

	public static void SetScaleAllHeadInfo(float fScale)
	{
		for (int i = 0; i < m_aHeadInfo.Count; i++)
		{
			// A HeadInfo destroyed without Delete stays in the list but compares equal to null
			// under Unity's equality, so it is skipped here.
			if (m_aHeadInfo[i] != null)
				m_aHeadInfo[i].SetScale(fScale);
		}
	}

	public void SetScale(float fScale)
	{
		transform.localScale = new Vector3(fScale, fScale, fScale);
	}

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
	}

	// 선택된 유닛 표시
	public void ShowSelect(bool bShow)
	{
		if (m_Select != null)
			m_Select.SetActive(bShow);
	}

	// 스킬 대상 표시 (bComplete : 예약 완료된 대상)
	public void ShowSelectSkill(bool bShow, bool bComplete, CUnit actor)
	{
		// When bShow is false both marks are hidden. When it is true exactly one shows: the
		// complete mark if bComplete is true, otherwise the plain one.
		if (m_SelectSkill != null)
			m_SelectSkill.SetActive(bShow && !bComplete);
		if (m_SelectSkillComplete != null)
			m_SelectSkillComplete.SetActive(bShow && bComplete);
	}

	// 대사 표시
	public void ProcMent(string strMent, float fTime = 2f)
	{
		if (m_Ment == null)
			return;

		m_Ment.SetActive(true);
		if (m_MentLabel != null)
			Utility.SetTextWithFont(m_MentLabel, strMent, true, true);
		// With the default 2 s at Time.time 10 the deadline is 12, and Update hides the line on
		// the first frame after that. A new call moves the deadline.
		m_fMentEndTime = Time.time + fTime;
	}

	// 버프, 디버프 아이콘 갱신
	public void UpdateUI_BuffDebuff()
	{
		bool bBuff = false;
		bool bDebuff = false;
		if (m_Unit != null && m_Unit.m_BuffCtrl != null)
		{
			for (int i = 0; i < m_Unit.m_BuffCtrl.m_BuffList.Count; i++)
			{
				CBuff buff = m_Unit.m_BuffCtrl.m_BuffList[i];
				if (buff == null || buff.tbl == null)
					continue;
				// Any debuff turns on m_Debuff and any other type turns on m_Buff, so both icons
				// can show at once. An empty list hides both.
				if (buff.tbl.buffType == eBuffType.Debuff)
					bDebuff = true;
				else
					bBuff = true;
			}
		}
		if (m_Buff != null) m_Buff.SetActive(bBuff);
		if (m_Debuff != null) m_Debuff.SetActive(bDebuff);
	}

	// 새로 걸린 버프 알림
	public void UpdateUI_BuffDebuffAlram(CBuff buff)
	{
		if (m_BuffAlram == null || buff == null || buff.tbl == null)
			return;

		m_BuffAlram.gameObject.SetActive(true);
		m_BuffAlram.spriteName = buff.tbl.icon;
		m_fAlramEndTime = Time.time + 1f;
	}

	void UpdateHp()
	{
		if (m_HpBar == null || m_Unit == null || m_Unit.Ability == null)
			return;

		float fMax = m_Unit.Ability[(int)eAbility.Health_Max];
		// For example, 350 of 1000 gives 0.35. Overheal is clamped to 1, and a max of 0 shows an
		// empty bar instead of dividing by zero.
		m_HpBar.fillAmount = fMax > 0f ? Mathf.Clamp01(m_Unit.m_nCurHealth / fMax) : 0f;
	}

	void Update()
	{
		UpdateHp();
		if (m_Ment != null && m_Ment.activeSelf && m_fMentEndTime < Time.time)
			m_Ment.SetActive(false);
		if (m_BuffAlram != null && m_BuffAlram.gameObject.activeSelf && m_fAlramEndTime < Time.time)
			m_BuffAlram.gameObject.SetActive(false);
	}
}
