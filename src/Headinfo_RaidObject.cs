using UnityEngine;

/// <summary>
/// The head bar of a raid object (Ballista, Blocker): its select mark and its energy, from the
/// unit's CRaidObjectInfo. Made from the UI bundle's "Headinfo_RaidObject" prefab.
/// </summary>
public class Headinfo_RaidObject : MonoBehaviour
{
	public GameObject	m_Select;
	public UISprite		m_EnergyBar;

	public CUnit		m_Unit;

	public static Headinfo_RaidObject InitHeadInfo(CUnit unit)
	{
		GameObject go = ResourceMgr.Instantiate("UI", "Headinfo_RaidObject", eLoadType.AssetBundle);
		if (go == null)
			return null;

		Headinfo_RaidObject _This = go.GetComponent<Headinfo_RaidObject>();
		if (_This == null)
			_This = go.AddComponent<Headinfo_RaidObject>();

		_This.m_Unit = unit;
		_This.ShowSelect(false);
		_This.UpdateEnergy();
		return _This;
	}

	public void ShowSelect(bool bShow)
	{
		if (m_Select != null)
			m_Select.SetActive(bShow);
	}

	void UpdateEnergy()
	{
		if (m_EnergyBar == null || m_Unit == null || m_Unit.RaidInfo == null)
			return;

		CRaidObjectInfo info = m_Unit.RaidInfo;
		m_EnergyBar.fillAmount = info.nMaxEnergy > 0 ? Mathf.Clamp01((float)info.nCurEnergy / info.nMaxEnergy) : 0f;
	}

	void Update()
	{
		UpdateEnergy();
	}
}
