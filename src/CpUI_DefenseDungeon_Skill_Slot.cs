/*
 * Inspector references for one skill slot: icon, cooldown label and backgrounds.
 */
using UnityEngine;

public class CpUI_DefenseDungeon_Skill_Slot : MonoBehaviour
{
	public CpUI_SkillIcon m_CpUI_SkillIcon;
	public UILabel m_ulCooltime;
	public UISprite m_usSkill_BG;
	public UITexture m_utSkill_Icon;
	public UITexture m_utSkill_BG;
}
