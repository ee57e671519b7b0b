/*
 * Holds the widget references for one skill slot panel, covering its name, description, icon,
 * cost, cooldown, enable markers and level markers. It has no behaviour, so other code fills these
 * fields.
 */
using UnityEngine;

public class CpUI_SkillSlot : MonoBehaviour
{
	public GameObject	m_goSkillInfo;		// On인 경우, 스킬정보 표시.
	
	public UISprite		m_usSkillFrame;
	public UILabel		m_ulSkillDesc;
	public UILabel		m_ulSkillName;
	public UITexture	m_utSkillIcon;
	public UILabel		m_ulSkillType;
	public UILabel		m_ulCostValue;
	public UISprite		m_usGold;
	public UISprite		m_usSkillBtn;

	public UILabel		m_ulSkillTerm;		// 쿨다운 Second.

	public GameObject	m_goSkillEnable;
	public GameObject	m_goSkillDisable;
	public UISprite		m_usSkillLevelUp;
	public UISprite		m_usSkillLevelDown;

	public UILabel		m_ulSkillContents;
}
