/*
 * Holds inspector references for one unit's battle panel: icon, four health bar sprites, and two
 * regular skills plus a special skill, each with an object, command, remaining cooldown label and
 * backgrounds. Nothing here reads or updates them.
 */
using UnityEngine;

public class CpUI_Battle_Unit : MonoBehaviour
{

    public UITexture m_UnitIcon = null;
    public UISprite m_usHp_Green;
    public UISprite m_usHp_Red;
    public UISprite m_usHP_White;
    public UISprite m_usHP_Gray;

    public UISprite m_Special;
    //-------------------------------------------------------------
    //  Skill
    //-------------------------------------------------------------
    public GameObject m_Skill_0;
    public CpCmd m_Skill_0_Cmd;
    public UILabel m_Skill_0_RemainCooltime;

    public GameObject m_Skill_1;
    public CpCmd m_Skill_1_Cmd;
    public UILabel m_Skill_1_RemainCooltime;

    /// <summary>
    /// The only non-UI field: the battle unit this panel belongs to, null until assigned elsewhere.
    /// </summary>
    public CUnit m_Unit = null;
    public GameObject m_Skill_Special;
    public CpCmd m_Skill_Special_Cmd;
    public UILabel m_Skill_Special_RemainCooltime;
    public UISprite m_usSkill_0_BG;
    public UISprite m_usSkill_1_BG;
    public UISprite m_usSkill_Special_BG;
    public UITexture m_utSkill_0_Icon;
    public UITexture m_utSkill_1_Icon;
    public UITexture m_utSkill_Special_Icon;
    public UITexture m_utProfile_BG;
    public UITexture m_utSkill_0_BG;
    public UITexture m_utSkill_1_BG;
    public UISprite m_usSpecial_BG;
    public GameObject m_Skill_ActiveEfx;
    public UILabel m_ulPlayerName;
    /// <summary>
    /// Three skill icon slots, matching the two regular skills plus the special one.
    /// </summary>
    public CpUI_SkillIcon[] m_CpUI_SkillIcon = new CpUI_SkillIcon[3];

    public UISprite m_usRTR_Gague_BG;
}
