/*
 * Plain holder of inspector-assigned references for one stage button: info group, name, level and
 * cost labels, progress gauge, tag, background, attribute, lock and battle markers; other code
 * reads and sets these fields directly.
 */
using UnityEngine;

public class CpUI_Area_StageBtn : MonoBehaviour {

    public GameObject m_Info    = null;
    public UILabel  m_StageName = null;
    public UILabel  m_Lv        = null;
    public UILabel  m_SpCost    = null;
    public UISprite m_ProcessGage = null;
    public GameObject m_Tag     = null;
    public UILabel m_TagText    = null;
    public UISprite m_TagSprite = null;

    public UISprite m_BG        = null;
    public UISprite m_Attribute = null;
    public UILabel  m_Process   = null;
    public UILabel  m_Stage     = null;
    public UISprite m_Lock      = null;
    public UISprite m_Battle    = null;
}
