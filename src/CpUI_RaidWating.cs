/*
 * Shows the real-time raid waiting room as a single static instance. Show(true) creates it on
 * first use, resets the static state to Normal and redraws. Show(false) resets the members'
 * preview units and destroys it. UpdateUI fills the five member slots from RealTimeRaid.m_aMember
 * and switches between the waiting view and the invite-friend panels, which InviteFriend_Open and
 * InviteFriend_Close toggle. Update drives two per-frame effects: a five-second countdown, started
 * by UpdateUI_Count, that ends in Stage.EnterRealTimeRaid; and, while the countdown root is
 * hidden, a dot animation on the wait label plus a pulsing alpha on the background images.
 */
using UnityEngine;

public class CpUI_RaidWating : MonoBehaviour
{
    /// <summary>
    /// The single live instance; Show(false) clears it, so the next Show(true) instantiates a fresh
    /// prefab.
    /// </summary>
    public static CpUI_RaidWating m_This = null;
    public static CpUI_RaidWating Show(bool bShow, bool bDestroyImmediately = false)
    {
        if (bShow == false)
        {
            if (m_This == null) { return null; }
            // The members' preview units go with the room (CpUI_TooltipUnitEvolution.Init).
            foreach (CpUI_TooltipUnitEvolution unit in m_This.m_Unit)
                if (unit != null)
                    unit.Init();
            GameObject.Destroy(m_This.gameObject);
            m_This = null;
            return null;
        }
        // Only the first Show(true) builds the prefab; later calls reuse m_This and only reset the
        // state and redraw.
        if (m_This == null)
        {
            GameObject goUI = (GameObject)ResourceMgr.Instantiate("UI", "RaidWating");
            m_This = goUI.GetComponent<CpUI_RaidWating>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_Option is Nothing. Prefabs/UI/RaidWating");
                return null;
            }

            goUI.transform.parent = UIMgr.UIClipping.transform;
            goUI.transform.localPosition = new Vector3(0.0f, 0.0f, -60f);
            goUI.transform.localScale = Vector3.one;
            UIMgr.AdjustUISize(goUI);
            CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
        }
        // The state is static, so it is reset on every Show(true), even when the instance already
        // exists, which closes an open invite panel.
        m_eUIState = eUIState.Normal;
        m_This.UpdateUI();
        return m_This;
    }

    public enum eUIState
    {
        Normal = 0,
        SelectFriend,

        CNT,
    };

    /// <summary>
    /// Static, so it outlives the instance; UpdateUI reads it to pick which panels are visible.
    /// </summary>
    public static eUIState m_eUIState = eUIState.Normal;
    public GameObject m_goInvite_Win;
    public GameObject m_goInvite_ListPanel;
    public CpUIList m_goInvite_List;

    public CpUI_TooltipUnitEvolution[] m_Unit = new CpUI_TooltipUnitEvolution[5];
    public UILabel[] m_ulMemberName = new UILabel[5];

    public UISprite m_usWaitBG_Under;
    public UITexture[] m_usWaitBG = new UITexture[5];

    /// <summary>
    /// Countdown seconds left. Any value above 5 (6 by default and after a finished countdown)
    /// keeps Update from counting; UpdateUI_Count sets it to 5 to start.
    /// </summary>
    public float m_fCount = 6f;
    public GameObject m_goCount_Root;
    public UITexture m_utCount;
    public UISprite m_usGage;
    public UILabel m_ulCountTitle;

    public UILabel m_ulWait;
    /// <summary>
    /// Seconds since the last dot was added to the wait label; m_nPointCount counts the dots added
    /// in the current cycle.
    /// </summary>
    public float m_fPointTimer;
    public int m_nPointCount;
    public UILabel m_ulStageName;
    /// <summary>
    /// Per-frame alpha step for the waiting backgrounds, set to +0.007 or -0.007 once Update has
    /// picked a direction.
    /// </summary>
    public float m_fColorCnt;
    public GameObject m_goNameBg;
    void UpdateUI_UserInfo()
    {
    }

    public void UpdateUI()
    {
        switch (m_eUIState)
        {
            case eUIState.Normal:
                {
                    m_goCount_Root.SetActive(false);
                    m_goInvite_Win.SetActive(false);
                    m_goInvite_ListPanel.SetActive(false);

                    // Assumes m_Unit, m_ulMemberName and RealTimeRaid.m_aMember each hold at least
                    // five entries; each index is one party slot.
                    for(int i = 0; i < 5; ++i)
                    {
                        m_Unit[i].UpdateUI(RealTimeRaid.m_aMember[i].m_Unit, CpUI_TooltipUnitEvolution.eUnitUseType.RaidWatingm, i);
                        Utility.SetTextWithFont(m_ulMemberName[i], RealTimeRaid.m_aMember[i].m_Data.szName);

                        // The local player is found by comparing names, and the name background
                        // moves under that slot at x = -500 + 250 * i, so slot 3 goes to x 250.
                        // With no match it stays where it was.
                        if(RealTimeRaid.m_aMember[i].m_Data.szName == User.data.chName)
                        {
							switch (i) {
							case 0:
								m_goNameBg.transform.localPosition = new Vector3 (-500.0f, m_goNameBg.transform.localPosition.y, m_goNameBg.transform.localPosition.z);
								break;
							case 1:
								m_goNameBg.transform.localPosition = new Vector3 (-250.0f, m_goNameBg.transform.localPosition.y, m_goNameBg.transform.localPosition.z);
								break;
							case 2:
								m_goNameBg.transform.localPosition = new Vector3 (0.0f, m_goNameBg.transform.localPosition.y, m_goNameBg.transform.localPosition.z);
								break;
							case 3:
								m_goNameBg.transform.localPosition = new Vector3 (250.0f, m_goNameBg.transform.localPosition.y, m_goNameBg.transform.localPosition.z);
								break;
							case 4:
								m_goNameBg.transform.localPosition = new Vector3 (500.0f, m_goNameBg.transform.localPosition.y, m_goNameBg.transform.localPosition.z);
								break;
							}
                        }
                    }
                    // Restarts the wait text, the dot cycle and full label alpha, so the Update
                    // animation begins from a known state.
                    Utility.SetTextWithFont(m_ulWait, KW.Get("STR_RAID_BATTLE_LOBBY01"));
                    m_fColorCnt = 1f;
                    m_ulWait.color = new Color(m_ulWait.color.r, m_ulWait.color.g, m_ulWait.color.b, m_fColorCnt);
                    m_fPointTimer = 0.0f;
                    m_nPointCount = 0;
                }
                break;

            case eUIState.SelectFriend:
                {
                    m_goCount_Root.SetActive(false);
                    m_goInvite_Win.SetActive(true);
                    m_goInvite_ListPanel.SetActive(true);
                }
                break;
        }

        // Korean and Japanese have their own waiting banner; every other language falls back to
        // the English texture, which is applied to all wait backgrounds in both states.
        string strBg = string.Empty;
        switch (Main.m_eLanguage)
        {
            case eLanguage.KR: strBg = "Img_raid_waiting_kr"; break;
            case eLanguage.JP: strBg = "Img_raid_waiting_jp"; break;
            default: strBg = "Img_raid_waiting_en"; break;
        }
        for(int i = 0; i < m_usWaitBG.Length; ++i)
        {
            CpTweenCmd.Texture(m_usWaitBG[i].gameObject, "UITexture_Etc", strBg, 0f, false, eShader.Alpha);
        }
    }

    /// <summary>
    /// Opens the invite window by switching the static state; UpdateUI then decides which panels
    /// show.
    /// </summary>
    public void InviteFriend_Open()
    {
        m_eUIState = eUIState.SelectFriend;
        UpdateUI();
    }

    public void InviteFriend_Close()
    {
        m_eUIState = eUIState.Normal;
        UpdateUI();
    }
	
	void Update () 
    {
        // Counting only runs after UpdateUI_Count has set m_fCount to 5; each frame subtracts the
        // elapsed time.
        if(m_fCount <= 5f)
        {
            m_fCount -= Time.deltaTime;
            // The gauge fill works out to (5 - m_fCount) / 5: with 3.5 s left, (5 - 3.5) / 10 * 2
            // = 0.3, rising to 1 at zero.
            m_usGage.fillAmount = (5f - m_fCount) / 10f * 2f;
                        
            string strPath = string.Empty;
            // Each whole second left picks one countdown image, so 2.4 s shows _02; the early
            // return skips the waiting animation while counting.
            if (m_fCount >= 4f)
            {
                strPath = "Img_realtimetaid_loading_00";
                CpTweenCmd.Texture(m_utCount.gameObject, "UITexture_Etc", strPath, 0f, false, eShader.Alpha);
                return;
            }
            else if(m_fCount >= 3f)
            {
                strPath = "Img_realtimetaid_loading_01";
                CpTweenCmd.Texture(m_utCount.gameObject, "UITexture_Etc", strPath, 0f, false, eShader.Alpha);
                return;
            }
            else if (m_fCount >= 2f)
            {
                strPath = "Img_realtimetaid_loading_02";
                CpTweenCmd.Texture(m_utCount.gameObject, "UITexture_Etc", strPath, 0f, false, eShader.Alpha);
                return;
            }
            else if (m_fCount >= 1f)
            {
                strPath = "Img_realtimetaid_loading_03";
                CpTweenCmd.Texture(m_utCount.gameObject, "UITexture_Etc", strPath, 0f, false, eShader.Alpha);
                return;
            }
            else if (m_fCount >= 0f)
            {
                strPath = "Img_realtimetaid_loading_04";
                CpTweenCmd.Texture(m_utCount.gameObject, "UITexture_Etc", strPath, 0f, false, eShader.Alpha);
                return;
            }
            else
            {
                // Once the count drops below zero it goes back to the idle value 6, so counting
                // stops, and the raid is entered; this frame then falls through to the
                // waiting-animation check.
                m_fCount = 6;
                Stage.EnterRealTimeRaid();
            }
        }

        // 대기시간용 애니메이션
        if (m_goCount_Root.activeSelf == false)
        {
            // One dot is added every 0.4 s, and the fourth tick restores the plain text, so the
            // label cycles through 0 to 3 dots every 1.6 s.
            m_fPointTimer += Time.deltaTime;

            if (m_fPointTimer >= 0.4f)
            {
                m_nPointCount++;
                m_fPointTimer = 0f;

                if (m_nPointCount < 4)
                {
                    Utility.SetTextWithFont(m_ulWait, m_ulWait.text + ".");
                }
                else
                {
                    Utility.SetTextWithFont(m_ulWait, KW.Get("STR_RAID_BATTLE_LOBBY01"));
                    m_nPointCount = 0;
                }
            }

            // The direction flips only at the ends, alpha 1 and 0.4, and is read from the under
            // sprite alone. In between, the last step is kept, and the five textures get the same
            // step so they move with it. The step is applied per frame, not scaled by deltaTime.
            if(m_usWaitBG_Under.color.a >= 1f)
            {
                m_fColorCnt = -0.007f;
            }
            else if(m_usWaitBG_Under.color.a <= 0.4f)
            {
                m_fColorCnt = 0.007f;
            }

            m_usWaitBG_Under.color = new Color(m_usWaitBG_Under.color.r, m_usWaitBG_Under.color.g, m_usWaitBG_Under.color.b, m_usWaitBG_Under.color.a + m_fColorCnt);
            m_usWaitBG[0].color = new Color(m_usWaitBG[0].color.r, m_usWaitBG[0].color.g, m_usWaitBG[0].color.b, m_usWaitBG[0].color.a + m_fColorCnt);
            m_usWaitBG[1].color = new Color(m_usWaitBG[1].color.r, m_usWaitBG[1].color.g, m_usWaitBG[1].color.b, m_usWaitBG[1].color.a + m_fColorCnt);
            m_usWaitBG[2].color = new Color(m_usWaitBG[2].color.r, m_usWaitBG[2].color.g, m_usWaitBG[2].color.b, m_usWaitBG[2].color.a + m_fColorCnt);
            m_usWaitBG[3].color = new Color(m_usWaitBG[3].color.r, m_usWaitBG[3].color.g, m_usWaitBG[3].color.b, m_usWaitBG[3].color.a + m_fColorCnt);
            m_usWaitBG[4].color = new Color(m_usWaitBG[4].color.r, m_usWaitBG[4].color.g, m_usWaitBG[4].color.b, m_usWaitBG[4].color.a + m_fColorCnt);
        }
    }

    /// <summary>
    /// Starts the countdown: m_fCount at 5 enables the counting branch in Update, and the
    /// now-visible count root stops the waiting animation.
    /// </summary>
    public void UpdateUI_Count()
    {
        m_fCount = 5f;
        m_usGage.fillAmount = 0f;
        m_goCount_Root.SetActive(true);
        Utility.SetTextWithFont(m_ulCountTitle, KW.Get("STR_RAID_STRING02"));
    }
}
