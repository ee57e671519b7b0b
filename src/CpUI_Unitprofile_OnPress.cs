/*
 * While a press is held, sends a skill level-up for m_nIdx each time the held time passes half a
 * second.
 */
using UnityEngine;

public class CpUI_Unitprofile_OnPress : MonoBehaviour
{
    bool m_bPress = false;
    public int m_nIdx;

    void Update()
    {
        if (m_bPress)
        {
            m_DelayTime += Time.deltaTime;
            if (m_DelayTime > 0.5f)
            {
                UnitProfile.SendSkillLvUp(m_nIdx);
                m_DelayTime = 0f;
            }
        }
    }

    /// <summary>
    /// Static, so every instance shares one timer, and OnRelease on any of them resets it.
    /// </summary>
    static float m_DelayTime = 0;

    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            m_bPress = true;
        }
        else
        {
            m_bPress = false;
        }

    }

    public void OnRelease()
    {
        m_bPress = false;
        m_DelayTime = 0f;
    }

}
