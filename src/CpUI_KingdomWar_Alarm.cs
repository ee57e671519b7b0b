/*
 * Holds references to victory and kingdom effect objects, sprites and labels; Show instantiates a
 * copy of the m_KingdomEffect_Carnavan object, and Start and Update do nothing.
 */
using UnityEngine;

public class CpUI_KingdomWar_Alarm : MonoBehaviour {
    public GameObject m_Victory;
    public GameObject m_VictoryBonus;

    public GameObject m_KingdomEffect_Carnavan;
    public GameObject m_KingdomEffect_Serdin;
    public GameObject m_KingdomEffect_Start;

    public UISprite m_VictoryBg;
    public UILabel m_VictoryTitle;
    public UILabel m_VictoryComment;

    public UISprite m_KingdomBg;
    public UILabel m_KingdomName;
    public UILabel m_KingdomBonus;

    void Show() {
        GameObject g = (GameObject)Instantiate(m_KingdomEffect_Carnavan);
    }

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
