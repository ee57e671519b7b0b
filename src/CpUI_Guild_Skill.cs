/*
 * Drives the guild skill window, kept in m_This as one instance that is hidden and reused. LoadRes
 * builds it once, wires the two CpUIList callbacks and leaves it inactive. Show activates it,
 * refreshes texts and points, then rebuilds both lists. The owned-skill list reads
 * Guild.m_aHaveGuildSkill, which UpdateUI recomputes first. The info list shows the first 15
 * entries of Guild.m_aGuildSkillData with each skill's current level and upgrade cost.
 */
using UnityEngine;
using NETWORK.Protocol;

public class CpUI_Guild_Skill : MonoBehaviour
{
	public static bool IsShow()
	{
		if (m_This != null)
		{
			return m_This.gameObject.activeSelf;
		}
		return false;
	}

	public CpUIList m_CpUIListMySkill;
	public CpUIList m_CpUIListInfoSkill;

	public static void LoadRes()
	{
		GameObject go = ResourceMgr.Instantiate("UI", "Guild_Skill", eLoadType.AssetBundle);
		m_This = go.GetComponent<CpUI_Guild_Skill>();
		if (m_This == null)
		{
			CpDebug.Log("리소스 없음 Prefabs/UI/Guild_Skill");
			return;
		}
		m_This.m_CpUIListMySkill.onUpdateList = m_This.UpdateUI_Slot_MySkill;
		m_This.m_CpUIListInfoSkill.onUpdateList = m_This.UpdateUI_Slot_InfoSkill;
		go.transform.parent = UIMgr.UIClipping.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;

		UIMgr.AdjustUISize(go);
		// Starts inactive, so visibility is left to Show.
		go.SetActive(false);
	}

	public static CpUI_Guild_Skill Show(bool bShow)
	{
		if (bShow == false)
		{
			if (m_This == null)
				return null;

			// Hiding only deactivates, so the instance and its wired lists stay alive for the next
			// Show.
			m_This.gameObject.SetActive(false);

			return null;
		}

		if (m_This == null)
		{
			LoadRes();
		}

		m_This.gameObject.SetActive(true);

		m_This.UpdateKW();

		m_This.UpdateUI();

		return m_This;
	}

	public void UpdateUI()
	{
		// Recomputes the owned-skill list before its count is read below.
		Guild.SetHaveGuildSkill();

		// The reset button appears only when the guild grade casts to 0; each info row applies the
		// same check to its own button.
		if ((int)Guild.GetGuildGrade() == 0)
		{
			m_goBtnReset.SetActive(true);
		}
		else
		{
			m_goBtnReset.SetActive(false);
		}

		m_CpUIListMySkill.m_nItemCnt = Guild.m_aHaveGuildSkill.Count;
		// Fixed at 15 rows. The slot callback also hides rows beyond the skill table's length.
		m_CpUIListInfoSkill.m_nItemCnt = 15;
		m_CpUIListMySkill.m_nStartLineIdx = 0;
		m_CpUIListInfoSkill.m_nStartLineIdx = 0;
		m_CpUIListMySkill.Reposition();
		m_CpUIListMySkill.UpdateListAll();
		m_CpUIListInfoSkill.Reposition();
		m_CpUIListInfoSkill.UpdateListAll();
	}

	public void UpdateKW()
	{
		Utility.SetTextWithFont(m_ulKW, KW.Get("STR_GUILD66"), true, true);
		Utility.SetTextWithFont(m_ulBtnReset, KW.Get("HT_OPTION_9_23"), true, true);
		Utility.SetTextWithFont(m_ulGP, Guild.m_Guild.nPoint.ToString(), true, true);
		Utility.SetTextWithFont(m_ulSP, Guild.m_Guild.bySkillPoint.ToString(), true, true);
	}

	public void UpdateUI_Slot_MySkill(int nListIdx, int nDataIdx)
	{
		if (nListIdx < 0 || nListIdx >= m_aMySkill.Length)
		{
			return;
		}
		if (nDataIdx < 0 || nDataIdx >= Guild.m_aHaveGuildSkill.Count)
		{
            m_aMySkill[nListIdx].gameObject.SetActive(false);
			return;
		}

        m_aMySkill[nListIdx].gameObject.SetActive(true);
        // The owned entry's nIndex selects the skill table row that supplies the name, in the
        // current language, and the icon.
        Utility.SetTextWithFont(m_aMySkill[nListIdx].m_ulSkillName, "Lv." + Guild.m_aHaveGuildSkill[nDataIdx].bySkillLv.ToString() + " " + Guild.m_aGuildSkillData[Guild.m_aHaveGuildSkill[nDataIdx].nIndex].aName[(int)Main.m_eLanguage], true, true);
        CpTweenCmd.Texture(m_aMySkill[nListIdx].m_utSkill.gameObject, "UITexture_Icon_Skill", Guild.m_aGuildSkillData[Guild.m_aHaveGuildSkill[nDataIdx].nIndex].icon, 0.0f, false, eShader.Alpha);
	}
    public void UpdateUI_Slot_InfoSkill(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aInfoSkill.Length)
        {
            return;
        }
        if (nDataIdx < 0 || nDataIdx >= Guild.m_aGuildSkillData.Count || nDataIdx >= 15)
        {
            m_aInfoSkill[nListIdx].gameObject.SetActive(false);
            return;
        }
        m_aInfoSkill[nListIdx].gameObject.SetActive(true);
        int nCost = 0;
        nCost = Guild.m_aGuildSkillData[nDataIdx].nSkillUpGold;
        // Cost is the base gold plus the adjustment times the current level, truncated. Base 1000,
        // adjustment 250.5 and level 3 give 1000 + 751 = 1751.
        nCost += (int)(Guild.m_aGuildSkillData[nDataIdx].fSkillUpGoldAdjust * Guild.m_Guild.aSkill[nDataIdx]);
        Utility.SetTextWithFont(m_aInfoSkill[nListIdx].m_ulSkillCost, nCost.ToString(), true, true);
        Utility.SetTextWithFont(m_aInfoSkill[nListIdx].m_ulSkillName, "Lv."+ Guild.m_Guild.aSkill[nDataIdx].ToString() + " " + Guild.m_aGuildSkillData[nDataIdx].aName[(int)Main.m_eLanguage], true, true);
        Utility.SetTextWithFont(m_aInfoSkill[nListIdx].m_ulSkillInfo, SkillSys.GetGuildSkillDescription(Guild.m_aGuildSkillData[nDataIdx], Guild.m_Guild.aSkill[nDataIdx]), true, true);
        CpTweenCmd.Texture(m_aInfoSkill[nListIdx].m_utSkill.gameObject, "UITexture_Icon_Skill", Guild.m_aGuildSkillData[nDataIdx].icon, 0.0f, false, eShader.Alpha);

        if ((int)Guild.GetGuildGrade() == 0)
        {
            m_aInfoSkill[nListIdx].m_goBtn.SetActive(true);
        }
        else
        {
            m_aInfoSkill[nListIdx].m_goBtn.SetActive(false);
        }

        // The index and skill data are stored on the row item, so the row carries which skill it
        // shows.
        m_aInfoSkill[nListIdx].m_nIdex = nDataIdx;
        m_aInfoSkill[nListIdx].m_data = Guild.m_aGuildSkillData[nDataIdx];
    }
    static CpUI_Guild_Skill m_This;
    public UILabel m_ulKW = null;

    public UILabel m_ulSP = null;

    public UILabel m_ulGP = null;            // GP

    public UILabel m_ulBtnReset = null;

    public GameObject m_goBtnReset = null;

    public CpUI_Guild_Skill_Item[] m_aMySkill = new CpUI_Guild_Skill_Item[8];
    public CpUI_Guild_Skill_Item[] m_aInfoSkill = new CpUI_Guild_Skill_Item[8];
}
