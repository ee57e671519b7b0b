/*
 * Shows a leader buff notice by writing the skill name, description and unit icon, skipping any
 * unassigned reference.
 */
using UnityEngine;

public class CpUI_Battle_LeaderBuffAlarm : MonoBehaviour
{
    public UILabel m_SkillDesc;
    public UILabel m_SkillName;
    public CpUI_UnitIcon m_UnitIcon;
    public bool bShow;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateUI(string SkillName, string SkillDesc, CUnitInfo UnitInfo)
    {
        if (null != m_SkillDesc)
        {
            Utility.SetTextWithFont(m_SkillDesc, SkillDesc);
        }

        if (null != m_SkillName)
        {
            Utility.SetTextWithFont(m_SkillName, SkillName);
        }

        if (null != m_UnitIcon)
        {
            m_UnitIcon.UpdateUI(UnitInfo, true, true, true);
        }
        
        // Set after the fields are filled; nothing in this class reads or resets it.
        bShow = true;
    }

}
