using UnityEngine;

/// <summary>
/// Medal upgrade screen of a unit: the medals put in the material slots (MedalUpgrade.m_aItem),
/// the unit's medal level and exp, and the gold the upgrade costs.
/// </summary>
public class CpUI_MedalUpgrade : MonoBehaviour
{
	public CpUI_ItemSlot[]		m_aSlot			= new CpUI_ItemSlot[6];		// 메달 재료 슬롯
	public UILabel				m_ulLevel;									// 메달 레벨
	public UILabel				m_ulExp;									// 메달 경험치
	public UILabel				m_ulGainExp;								// 획득 경험치
	public UILabel				m_ulCost;									// 강화 비용

	public ushort				m_wPrevLv;									// 강화 전 레벨
	public int					m_nPrevExp;									// 강화 전 경험치

	/// <summary>
	/// Exp gained by the last upgrade, summed from MedalUpgrade.m_aGainExp when its effect plays.
	/// </summary>
	public static float			m_fAccumExp		= 0;

	public static CpUI_MedalUpgrade m_This = null;

	public static bool IsShow()
	{
		return m_This != null;
	}

	public static CpUI_MedalUpgrade Show(bool bShow)
	{
		if (bShow == false)
		{
			if (m_This == null)
				return null;

			Destroy(m_This.gameObject);
			m_This = null;
			return null;
		}

		if (m_This == null)
		{
			GameObject go = ResourceMgr.Instantiate("UI", "MedalUpgrade", eLoadType.AssetBundle);
			m_This = go.GetComponent<CpUI_MedalUpgrade>();
			if (m_This == null)
			{
				CpDebug.Log("CpUI_MedalUpgrade 없음 Prefabs/UI/MedalUpgrade");
				return null;
			}

			go.transform.parent			= UIMgr.UINormal.transform;
			go.transform.localPosition	= new Vector3(0, 0, -10);
			go.transform.localScale		= Vector3.one;
		}

		m_This.InitUI();
		m_This.UpdateUI(TooltipUnit.m_UnitInfo);

		return m_This;
	}

	public void InitUI()
	{
		if (m_ulGainExp != null)
			m_ulGainExp.gameObject.SetActive(false);
	}

	public void UpdateUI(CUnitInfo unit)
	{
		for (int i = 0; i < m_aSlot.Length; ++i)
		{
			if (m_aSlot[i] == null)
				continue;

			CItem item = User.GetMedal(MedalUpgrade.m_aItem[i].Serial);
			if (item == null || item.IsValid() == false)
			{
				m_aSlot[i].gameObject.SetActive(false);
				continue;
			}

			m_aSlot[i].gameObject.SetActive(true);
			m_aSlot[i].UpdateMsgData(item, MedalUpgrade.m_aItem[i].nCnt);
		}

		if (unit != null)
		{
			Utility.SetTextWithFont(m_ulLevel, unit.data.wMedalLevel.ToString(), true, true);
			Utility.SetTextWithFont(m_ulExp, unit.data.nMedalExp.ToString(), true, true);
		}

		Utility.SetTextWithFont(m_ulCost, MedalUpgrade.GetUpgradeCost().ToString(), true, true);
	}

	/// <summary>
	/// Shows the exp the last upgrade gave, over the refreshed screen.
	/// </summary>
	public static void ItemUpgrade_Efx()
	{
		if (m_This == null)
			return;

		for (int i = 0; i < MedalUpgrade.m_aGainExp.Length; ++i)
			m_fAccumExp += MedalUpgrade.m_aGainExp[i];

		m_This.UpdateUI(TooltipUnit.m_UnitInfo);

		if (m_This.m_ulGainExp != null)
		{
			m_This.m_ulGainExp.gameObject.SetActive(true);
			Utility.SetTextWithFont(m_This.m_ulGainExp, "+" + ((int)m_fAccumExp).ToString(), true, true);
		}
	}
}
