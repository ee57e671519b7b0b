/*
 * Holds the widget references for one member row of the guild war screen: the unit icon, the name,
 * level and fight-count labels, the VS button, the defeat shield and three flag sprites.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// CpUI_Guild_War_Info_Slot
/// </summary>
public class CpUI_Guild_War_Info_Slot : MonoBehaviour
{
    public CpUI_UnitIcon m_CpUI_UnitIcon;

    public UILabel m_ulLv;
    public UILabel m_ulName;
    public UILabel m_ulBattleCountText;
    public UILabel m_ulBattleCount;

    public UISprite m_usBtnVS;
    public UILabel m_ulBtnVS;

    //지킴이 패배했을때
    public UISprite m_usDefeat;
    public UITexture m_utState;
	//깃발
	public UISprite[] m_usFlag = new UISprite[3];

}
