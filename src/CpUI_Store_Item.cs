/*
 * Holds the widget references for one store item entry, plus a coroutine that rewrites its time
 * label once per second. The label text comes from User.QuadRupleEndTimer_Desc with m_nValue and
 * m_nCoolTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CpUI_Store_Item : MonoBehaviour
{
    public UILabel m_ulItemName;
    public UILabel m_Desc;
    public UISprite m_usTopIcon;
    public UISprite m_usBottomIcon;
    public UILabel m_ulTopCost;
    public UILabel m_ulBottomCost;
    public UISprite m_usBottomBtn;
    public UISprite m_usBG;
    public UITexture m_utTexIocn;
    public UILabel m_ulTimeText;
    public GameObject m_goTopBtn;
    public GameObject m_goBottomBtn;
    public GameObject m_goBtnFree;
    public GameObject m_goTimeLabel;
	public UILabel m_uIBtnText;
	public GameObject m_goHelp;
    public int m_nValue; // 시간값이 들어온다.
    int m_nCoolTime;
    public IEnumerator m_CoUpdate;

    public IEnumerator CoUpdate()
    {
        // The loop has no exit. It keeps refreshing every second until the coroutine is stopped or
        // the object running it is destroyed or deactivated.
        while (true)
        {

            Utility.SetTextWithFont(m_ulTimeText, User.QuadRupleEndTimer_Desc(m_nValue, m_nCoolTime), true, true);
            yield return new WaitForSeconds(1.0f);
        }
    }
}
