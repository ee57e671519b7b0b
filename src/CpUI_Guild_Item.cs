/*
 * Holds Inspector-assigned buttons, sprites and labels for one guild entry in a list; nothing here
 * fills them.
 */
using UnityEngine;
using LitJson;

public class CpUI_Guild_Item : MonoBehaviour
{

    public GameObject m_goBtnAsk;
    public GameObject m_goBtnCancle;
    public GameObject m_goFree;
    public UISprite m_usGuildMark;
    public UISprite m_usGuildGrade;

    public UILabel m_ulLv;
    public UILabel m_ulGuildName;
    public UILabel m_ulOwner;
    public UILabel m_ulNumber;
    public UILabel m_ulPeople;
    public UILabel m_ulBtnCancle;
    public UILabel m_ulBtnAsk;
    public UILabel m_ulBtnInfo;

    /// <summary>
    /// Does no setup, so every field keeps its Inspector value.
    /// </summary>
    public void Start()
    {

    }

}
