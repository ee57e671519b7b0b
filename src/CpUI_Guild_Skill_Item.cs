/*
 * Holds the widgets of one guild skill row, plus the skill data and index that the skill window
 * assigns.
 */
using UnityEngine;

public class CpUI_Guild_Skill_Item : MonoBehaviour
{
    public UITexture m_utSkill = null;
    public UILabel m_ulSkillName = null;
    public UILabel m_ulSkillInfo = null;
    public UILabel m_ulSkillCost = null;
    public GameObject m_goBtn = null;
    public CSkillData m_data = null;
    public int m_nIdex;
}
