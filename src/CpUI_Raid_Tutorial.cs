/*
 * Runs a timed raid tutorial as a single static overlay. Show(true) creates it under the normal UI
 * root, fades it and its child panels in, and restarts the sequence at step 0. Update then
 * advances m_nStep through five steps, each 3.1 s of Time.time apart, switching the explanation
 * text, the arrow and the ballista or blocker selection highlight. The last step clears all
 * highlights and calls Show(false), which either destroys the overlay at once or fades it out
 * first; m_bActive gates Update, so the sequence stops as soon as Show(false) runs.
 */
using UnityEngine;

public class CpUI_Raid_Tutorial : MonoBehaviour 
{
    /// <summary>
    /// The current tutorial step, 0 to 4; it is -1 before the first Show(true).
    /// </summary>
    public static int m_nStep = -1;

    private static CpUI_Raid_Tutorial m_This;
    /// <summary>
    /// Static gate for Update: set when the overlay is created, and cleared by Show(false) before
    /// any fade-out finishes.
    /// </summary>
    private static bool m_bActive;
    public static CpUI_Raid_Tutorial Show(bool bShow, bool bDestroyImmediately = false)
    {
        if (bShow == false)
        {
            if (m_This == null) { return null; }

            if (bDestroyImmediately)
            {
                GameObject.Destroy(m_This.gameObject);
            }
            else
            {
                // The root and every child UIPanel are tweened out, and destruction is scheduled
                // at 0.4 s, after the 0.3 s fade.
                CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
                UIPanel[] aPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
                foreach (UIPanel element in aPanel)
                {
                    CpTweenCmd.Alpha(element.gameObject, 0.3f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
                }
                CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);
            }

            // Cleared right away, so a Show(true) during the fade-out builds a new overlay instead
            // of reusing the one being destroyed.
            m_This = null;
            m_bActive = false;

            return null;
            }

        if (m_This == null)
        {
            GameObject goUI = (GameObject)ResourceMgr.Instantiate("UI", "Raid_Tutorial");
            m_This = goUI.GetComponent<CpUI_Raid_Tutorial>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Quest");
                return null;
            }

            goUI.transform.parent = UIMgr.UINormal.transform;
            goUI.transform.localPosition = new Vector3(0.0f, 0.0f, -15.0f);
            goUI.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            // Child panels are set to alpha 0 first, so they fade in together with the root rather
            // than appearing at once.
            UIPanel[] aPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
            foreach(UIPanel element in aPanel)
            {
                element.alpha = 0f;
                CpTweenCmd.Alpha(element.gameObject, 0.3f, 1f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            }

            m_bActive = true;
        }
        // Restarting at step 0 even when the overlay already exists replays the whole sequence.
        m_nStep = 0;

        return m_This;
    }

    public UISprite m_Bg;
    public UILabel m_Ment;
    public GameObject m_goArrow;
    public void UpdateUI()
    {

    }

    void Start () 
    {
		
	}

    /// <summary>
    /// The Time.time at which the current step may advance; each step sets it 3.1 s ahead, so with
    /// the first step at t the later ones run near t+3.1, t+6.2, t+9.3 and t+12.4.
    /// </summary>
    public static float m_fDelayTime;
    void Update () 
    {
        if (m_bActive)
        {
            switch (m_nStep)
            {
                // Step 0 runs on the first active frame without waiting; it highlights the
                // ballista and shows the text and its background.
                case 0:
                    m_nStep++;
                    m_fDelayTime = Time.time + 3.1f;


                    // The ballista and blocker may be absent or lack raid head info, so each
                    // highlight call is guarded.
                    if (Stage.Balista != null && Stage.Balista.m_HeadInfo_Raid != null)
                    {
                        Stage.Balista.m_HeadInfo_Raid.ShowSelect(true);
                    }
                    Utility.SetTextWithFont(m_Ment, "날고 있는 베르카스는 발리스타를 사용해서 땅으로 내려오게 할수 있습니다.");
                    m_Ment.gameObject.SetActive(true);
                    m_Bg.gameObject.SetActive(true);                    
                    break;

                case 1:
                    if (m_fDelayTime > Time.time) { break; }
                    m_nStep++;
                    m_fDelayTime = Time.time + 3.1f;

                    if (Stage.Balista != null && Stage.Balista.m_HeadInfo_Raid != null)
                    {
                        Stage.Balista.m_HeadInfo_Raid.ShowSelect(false);
                    }
                    Utility.SetTextWithFont(m_Ment, "발리스타를 사용하려면 발리스타를 공격해서 발리스타의 에너지를 확보해야 합니다.");

                    m_goArrow.gameObject.SetActive(true);
                    break;

                case 2:
                    if (m_fDelayTime > Time.time) { break; }
                        m_nStep++;
                    m_fDelayTime = Time.time + 3.1f;

                    if (Stage.Blocker != null && Stage.Blocker.m_HeadInfo_Raid != null)
                    {
                        Stage.Blocker.m_HeadInfo_Raid.ShowSelect(true);
                    }
                    Utility.SetTextWithFont(m_Ment, "차단기는 발리스타의 공격을 1회 방어할 수 있는 보호막을 생성합니다.");
                    m_goArrow.gameObject.SetActive(false);
                    // The arrow is moved to y 60, keeping its x and z, with a near-zero duration
                    // while it is hidden, so it reappears there in step 3.
                    CpTweenCmd.SetPosition(m_This.gameObject, m_goArrow.gameObject, new Vector3(m_goArrow.gameObject.transform.localPosition.x, 60, m_goArrow.gameObject.transform.localPosition.z), 0.001f, false);
                    break;

                case 3:
                    if (m_fDelayTime > Time.time) { break; }
                    m_nStep++;
                    m_fDelayTime = Time.time + 3.1f;

                    Utility.SetTextWithFont(m_Ment, "힐 또는 스킬을 차단기에 사용하여 차단기의 에너지를 확보할 수 있습니다.");
                    if (Stage.Blocker != null && Stage.Blocker.m_HeadInfo_Raid != null)
                    {
                        Stage.Blocker.m_HeadInfo_Raid.ShowSelect(false);
                    }
                    m_goArrow.gameObject.SetActive(true);
                    break;

                // The final step does not advance m_nStep; Show(false) clears m_bActive, which
                // stops Update from running this step again.
                case 4:
                    if (m_fDelayTime > Time.time) { break; }

                    if(Stage.Balista != null && Stage.Balista.m_HeadInfo_Raid != null)
                    {
                        Stage.Balista.m_HeadInfo_Raid.ShowSelect(false);
                    }

                    if (Stage.Blocker != null && Stage.Blocker.m_HeadInfo_Raid != null)
                    {
                        Stage.Blocker.m_HeadInfo_Raid.ShowSelect(false);
                    }

                    m_goArrow.gameObject.SetActive(false);
                    m_Ment.gameObject.SetActive(false);
                    m_Bg.gameObject.SetActive(false);
                    Show(false);
                    break;
            }
        }
	}
}
