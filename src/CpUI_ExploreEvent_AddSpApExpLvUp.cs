/*
 * Plays a short on-screen reward animation: an SP, AP or gold-and-experience label slides in,
 * bursts, flies toward a gauge and sweeps a clip mask across it, or a level-up particle burst
 * plays. Callers set the static target amounts and call Show(true, type), which creates the single
 * prefab instance under the UI clipping root if needed and resets the step counter to 0. Each
 * frame, Update uses the shared static m_Type to pick one step machine, which advances m_nStep
 * once the shared timestamp m_fDelayTime has passed or a movement target is reached. Finishing
 * calls End, which puts m_Type back to CNT so Update idles and IsPlay reads false; Show(false)
 * also destroys the instance.
 */
using UnityEngine;

public class CpUI_ExploreEvent_AddSpApExpLvUp : MonoBehaviour
{
    /// <summary>
    /// Absolute Time.time before which the current step does nothing; most steps return early while
    /// it is still in the future. It is static and shared, so only one sequence's timing can be
    /// tracked at once.
    /// </summary>
    public static float m_fDelayTime        = 0.0f;
    /// <summary>
    /// These amounts are read only by step 0 of a sequence, on the first Update after Show, so they
    /// must be set before that frame for the label to show them.
    /// </summary>
    public static int nTargetSp             = 0;
    public static int nTargetAp             = 0;
    public static int nTargetMoney          = 0;
    public static int nTargetExp            = 0;

    /// <summary>
    /// The one live instance that the static methods work on; Show(true) creates it when absent and
    /// Show(false) destroys it and sets it back to null.
    /// </summary>
    public static CpUI_ExploreEvent_AddSpApExpLvUp m_This = null;
    /// <summary>
    /// Cached prefab from LoadRes; Show loads it lazily, and ReleaseRes only drops this reference,
    /// leaving any existing instance alive.
    /// </summary>
    static GameObject m_Res = null;

    /// <summary>
    /// Each value but CNT selects a step machine in Update; CNT is the idle value that End restores
    /// and that IsPlay tests against.
    /// </summary>
    public enum eType
    {
        Sp = 0,
        Ap,
        ExpGold,
        ExpGoldLevelUp,
        LevelUp,
        CNT
    };
    public static eType m_Type = eType.CNT;
    /// <summary>
    /// Index of the current case in the active step machine: -1 after End, 0 right after Show.
    /// </summary>
    public static int m_nStep = -1;
    /// <summary>
    /// Depends only on m_Type, so it stays true from Show(true) until a sequence's last step calls
    /// End, whether or not the instance still exists.
    /// </summary>
    public static bool IsPlay
    {
        get
        {
            if (m_Type == eType.CNT)
                return false;
            return true;
        }
    }

    /// <summary>
    /// Loads the prefab from an asset bundle; Show checks the result for null afterwards.
    /// </summary>
    public static void LoadRes()
    {
        m_Res = ResourceMgr.Load("UI", "ExploreEvent_AddSpApExpGoldLvUp", eLoadType.AssetBundle) as GameObject;
    }

    public static void ReleaseRes()
    {
        m_Res = null;
    }

    /// <summary>
    /// With bShow false, the sequence ends and the instance is destroyed. With bShow true, an
    /// instance is created if needed and then the type is set and the step is reset to 0, so
    /// calling it mid-sequence restarts from step 0 of the new type on the same object.
    /// </summary>
    public static void Show(bool bShow, eType type = eType.CNT, bool bDestroyImmediately = false)
    {
        if (bShow == false)
        {
            // End runs first so IsPlay reads false even when no instance exists to destroy.
            End();

            if (m_This != null)
                Destroy(m_This.gameObject);
            m_This = null;
            return;
        }

        if (m_This == null)
        {
            if (m_Res == null)
            {
                LoadRes();
            }
            // Checked again after the load attempt; returning here leaves m_Type untouched, so no
            // sequence starts.
            if (m_Res == null)
            {
                CpDebug.Log("리소스 없음 Prefabs/UI/ExploreEvent_AddSpApExpGoldLvUp");
                return;
            }

            GameObject pObj = Instantiate(m_Res) as GameObject;
            m_This = pObj.GetComponent<CpUI_ExploreEvent_AddSpApExpLvUp>();
            // Returning here also skips setting m_Type, so nothing plays.
            if (m_This == null)
            {
                CpDebug.Log("BattleArenaUserInfo 없음 Prefabs/UI/ExploreEvent_AddSpApExpGoldLvUp");
                return;
            }
            // After reparenting, local position and scale are reset so the instance sits at the
            // clipping root's origin at unit scale whatever the prefab's own transform was.
            m_This.transform.parent = UIMgr.UIClipping.transform;
            m_This.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            m_This.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            UIMgr.AdjustUISize(m_This.gameObject);

            // Root and effects are hidden so nothing shows before the first Update; Effect_7 is
            // kept active because later steps drive its clipRange.
            m_This.m_Msg_Root.SetActive(false);
            m_This.m_Msg_Effect_0.gameObject.SetActive(false);
            m_This.m_Msg_Effect_1.gameObject.SetActive(false);
            m_This.m_Msg_Effect_2.gameObject.SetActive(false);
            m_This.m_Msg_Effect_3.gameObject.SetActive(false);
            m_This.m_Msg_Effect_4.gameObject.SetActive(false);
            m_This.m_Msg_Effect_5.gameObject.SetActive(false);
            m_This.m_Msg_Effect_6.gameObject.SetActive(false);
            m_This.m_Msg_Effect_7.gameObject.SetActive(true);
            m_This.m_Msg_Effect_8.gameObject.SetActive(false);
            m_This.m_Msg_Effect_9.gameObject.SetActive(false);
            m_This.m_Msg_Effect_10.gameObject.SetActive(false);
        }

        // Runs for both a new and a reused instance; the visible setup happens in step 0 of the
        // chosen machine on the next Update.
        m_Type = type;
        m_nStep = 0;
    }

    /// <summary>
    /// Hides and destroys nothing: elements stay as the last step left them, and Update simply
    /// stops acting until Show sets a type again.
    /// </summary>
    public static void End()
    {
        m_Type = eType.CNT;
        m_nStep = -1;
    }

    /// <summary>
    /// Assigned in the prefab; every step uses these references without null checks.
    /// </summary>
    public GameObject m_Msg_Root = null;

    public UILabel     m_Msg_Label = null;
    public UIPanel     m_Msg_Effect_0 = null;
    public UIPanel     m_Msg_Effect_1 = null;
    public UIPanel     m_Msg_Effect_2 = null;
    public UIPanel     m_Msg_Effect_3 = null;
    public UIPanel     m_Msg_Effect_4 = null;
    public UISprite    m_Msg_Effect_5 = null;
    public UISprite    m_Msg_Effect_6 = null;
    public UIPanel     m_Msg_Effect_7 = null;
    public GameObject  m_Msg_Effect_8 = null;
    public UISprite    m_Msg_Effect_9 = null;
    public GameObject m_Msg_Effect_10 = null;

    /// <summary>
    /// ExpGold and ExpGoldLevelUp share one machine and differ only in its final step; CNT matches
    /// no case, so nothing runs while idle.
    /// </summary>
    public void Update()
    {
        switch (m_Type)
        {
            case eType.Sp:
                Update_Sp();
                break;
            case eType.Ap:
                Update_Ap();
                break;
            case eType.ExpGold:
                Update_ExpGold();
                break;
            case eType.ExpGoldLevelUp:
                Update_ExpGold();
                break;
            case eType.LevelUp:
                Update_LevelUp();
                break;
        }
    }

    /// <summary>
    /// Eleven steps: slide the label in, burst, fly the root to (0, -318.5), flash, fill the SP
    /// gauge, sweep the clip mask left across it, float the label up, then End.
    /// </summary>
    public void Update_Sp()
    {
        switch (m_nStep)
        {
            case 0:
                // Every element is reset here so a restart from any earlier state begins cleanly.
                m_Msg_Root.SetActive(true);

                m_Msg_Effect_0.gameObject.SetActive(false);
                m_Msg_Effect_1.gameObject.SetActive(false);
                m_Msg_Effect_2.gameObject.SetActive(false);
                m_Msg_Effect_3.gameObject.SetActive(false);
                m_Msg_Effect_4.gameObject.SetActive(false);
                m_Msg_Effect_5.gameObject.SetActive(false);
                m_Msg_Effect_6.gameObject.SetActive(false);
                m_Msg_Effect_7.gameObject.SetActive(true);
                m_Msg_Effect_8.gameObject.SetActive(false);
                m_Msg_Effect_9.gameObject.SetActive(false);
                m_Msg_Effect_10.gameObject.SetActive(false);

                // The bracketed prefix is an NGUI colour tag; with nTargetSp 5 the visible text is
                // "SP +5".
                Utility.SetTextWithFont(m_Msg_Label, "[00cccb]SP +" + nTargetSp.ToString(), true, true);

                gameObject.SetActive(true);

                // Starts off to the right at x 750 and slides to 400 over 0.2 s while the label
                // fades in over 0.1 s.
                m_Msg_Root.transform.localPosition = new Vector3(750.0f, 100.0f, 0.0f);
                TweenPosition.Begin(m_Msg_Root, 0.2f, new Vector3(400.0f, 100.0f, 0.0f));

                m_Msg_Label.alpha = 0.0f;
                TweenAlpha ta_0 = TweenAlpha.Begin(m_Msg_Label.gameObject, 0.1f, 1.0f);
                ta_0.delay = 0.0f;
                ta_0.from = 0.0f;
                ta_0.to = 1.0f;

                // This wait matches the 0.2 s slide so step 1 begins as it ends.
                m_fDelayTime = Time.time + 0.2f;
                m_nStep++;
                break;
            case 1:
                if (m_fDelayTime > Time.time)
                    break;
                // A 50-unit nudge back to the right over 0.1 s, with an equal wait.
                TweenPosition.Begin(m_Msg_Root, 0.1f, new Vector3(450.0f, 100.0f, 0.0f));
                m_fDelayTime = Time.time + 0.1f;
                m_nStep++;
                break;
            case 2:
                if (m_fDelayTime > Time.time)
                    break;

                // Uses the world position so Effect_8 lands on the root even if the two have
                // different parents.
                m_Msg_Effect_8.SetActive(true);
                m_Msg_Effect_8.transform.position = m_Msg_Root.transform.position;

                m_Msg_Label.alpha = 1.0f;
                // Label fades out while Effect_0 fades in over the same 0.2 s, a crossfade.
                TweenAlpha.Begin(m_Msg_Label.gameObject, 0.2f, 0.0f).delay = 0.0f;

                m_Msg_Effect_0.gameObject.SetActive(true);
                m_Msg_Effect_0.alpha = 0.0f;
                TweenAlpha.Begin(m_Msg_Effect_0.gameObject, 0.2f, 1.0f).delay = 0.0f;

                m_fDelayTime = Time.time + 0.2f;
                m_nStep++;
                break;
            case 3:
                if (m_fDelayTime > Time.time)
                    break;
                TweenAlpha.Begin(m_Msg_Effect_0.gameObject, 0.1f, 0.0f).delay = 0.0f;
                m_fDelayTime = Time.time + 0.1f;
                m_nStep++;
                break;
            case 4:
                if (m_fDelayTime > Time.time)
                    break;
                
                // Effect_1 fades out and Effect_2 fades in while both pulse between scale 0.5 and
                // 1 every 0.1 s.
                m_Msg_Effect_1.gameObject.SetActive(true);
                m_Msg_Effect_1.alpha = 1.0f;
                TweenAlpha.Begin(m_Msg_Effect_1.gameObject, 0.2f, 0.0f);
                
                m_Msg_Effect_2.gameObject.SetActive(true);
                m_Msg_Effect_2.alpha = 0.0f;
                TweenAlpha.Begin(m_Msg_Effect_2.gameObject, 0.2f, 1.0f);

                TweenScale ts_4 = TweenScale.Begin(m_Msg_Effect_1.gameObject, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
                ts_4.style = UITweener.Style.PingPong;
                ts_4.from = new Vector3(0.5f, 0.5f, 0.5f);
                ts_4.to = new Vector3(1.0f, 1.0f, 1.0f);
                // Set after Begin so the pulse starts from 0.5 rather than from whatever scale the
                // tween captured.
                m_Msg_Effect_1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                ts_4 = TweenScale.Begin(m_Msg_Effect_2.gameObject, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
                ts_4.style = UITweener.Style.PingPong;
                ts_4.from = new Vector3(0.5f, 0.5f, 0.5f);
                ts_4.to = new Vector3(1.0f, 1.0f, 1.0f);
                m_Msg_Effect_2.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                // Setting the wait to now lets step 5 run on the very next frame.
                m_fDelayTime = Time.time;
                m_nStep++;
                break;
            case 5:
                if (m_fDelayTime > Time.time)
                    break;

                // Runs each frame, moving the root toward (0, -318.5) until both axes arrive.
                Vector3 pos = m_Msg_Root.transform.localPosition;

                if (m_Msg_Root.transform.localPosition.x > 0.0f)
                {
                    // Horizontal speed reduces to 200 + 3000·x/450: about 3200 units/s at x 450,
                    // falling to 200 near 0, so the motion slows as it arrives.
                    float cur = 450.0f - m_Msg_Root.transform.localPosition.x;
                    float secula = 3000.0f * (1.0f - (cur / 450.0f));
                    pos.x -= (200.0f + secula) * Time.deltaTime;

                    if (pos.x < 0.0f)
                    {
                        pos.x = 0.0f;
                    }
                }

                if (m_Msg_Root.transform.localPosition.y > -318.5f)
                {
                    // Vertical speed rises as the root drops: about 195 units/s at y 100, nearing
                    // 4200 at y -318.5.
                    float secula = 4000.0f * (1.0f - ((m_Msg_Root.transform.localPosition.y + 318.5f) / 418.0f));
                    pos.y -= (200.0f + secula) * Time.deltaTime;

                    if (pos.y < -318.5f)
                    {
                        pos.y = -318.5f;

                    }


                }
                // Both axes are clamped, so each reaches its target exactly; the step advances
                // only once both have.
                m_Msg_Root.transform.localPosition = pos;
                if (m_Msg_Root.transform.localPosition.x <= 0.0f)
                {
                    if (m_Msg_Root.transform.localPosition.y <= -318.5)
                    {
                        m_fDelayTime = Time.time;
                        m_nStep++;

                    }
                
                }
                break;
            case 6:
                if (m_fDelayTime > Time.time)
                    break;

                // Flashes Effect_4 in over 0.1 s while Effect_2 fades away.
                m_Msg_Effect_4.gameObject.SetActive(true);
                m_Msg_Effect_4.alpha = 0.0f;
                TweenAlpha.Begin(m_Msg_Effect_4.gameObject, 0.1f, 1.0f);
                TweenAlpha.Begin(m_Msg_Effect_2.gameObject, 0.1f, 0.0f);
                
                m_fDelayTime = Time.time + 0.1f;
                m_nStep++;
                break;
            case 7:
                if (m_fDelayTime > Time.time)
                    break;
                {
                    TweenAlpha.Begin(m_Msg_Effect_4.gameObject, 0.2f, 0.0f);

                    m_Msg_Effect_5.gameObject.SetActive(true);
                    m_Msg_Effect_5.alpha = 0.0f;
                    TweenAlpha.Begin(m_Msg_Effect_5.gameObject, 0.2f, 1.0f);
                    // Gauge fill is the current SP share, for example nSp 30 and nSpMax 120 give
                    // 0.25.
                    m_Msg_Effect_5.fillAmount = (float)User.data.nSp / (float)User.data.nSpMax;

                    m_fDelayTime = Time.time + 0.1f;
                    m_nStep++;
                }
                break;
            case 8:
                if (m_fDelayTime > Time.time)
                    break;
                {
                    // Screen.height is an int, so (1280·height)/720 is integer division; w is the
                    // width ratio to a 16:9 screen of that height: 1920×1080 gives h 1920 and w
                    // 1.0, 2400×1080 gives w 1.25.
                    float h = (1280 * Screen.height) / 720;
                    float w = Screen.width /h;
                    // clipRange is centre x, centre y, width, height; the mask starts with its
                    // right edge at -350w + 300w = -50w.
                    m_Msg_Effect_7.clipRange = new Vector4(-350.0f * w, -320.0f, 600.0f * w, 80.0f);

                    m_fDelayTime = Time.time;
                    m_nStep++;
                }
                break;
            case 9:
                if (m_fDelayTime > Time.time)
                    break;
                {

                    float h = (1280 * Screen.height) / 720;
                    float w = Screen.width / h;

                    // Moves the mask left by 1000·w per second, which is 1000 design units per
                    // second after dividing by w.
                    float f = 1000.0f * Time.deltaTime * w;
                    f = m_Msg_Effect_7.clipRange.x - f;

                    m_Msg_Effect_7.clipRange = new Vector4(f, m_Msg_Effect_7.clipRange.y, m_Msg_Effect_7.clipRange.z, m_Msg_Effect_7.clipRange.w);

                    // Boundary is the gauge's left edge plus its unfilled width: centre -200,
                    // scale 300, fill 0.5 gives -200 - 150 + 150 = -200.
                    float max = m_Msg_Effect_5.transform.localPosition.x - m_Msg_Effect_5.transform.localScale.x * 0.5f;
                    max += m_Msg_Effect_5.transform.localScale.x * (1.0f - m_Msg_Effect_5.fillAmount);
                    // Compares the mask's right edge in design units; with the example above it
                    // passes -200 about 0.15 s after starting at -50.
                    if ((m_Msg_Effect_7.clipRange.x + (m_Msg_Effect_7.clipRange.z * 0.5f)) / w < max)
                    {
                        
                        // 결과 위치
                        m_Msg_Root.transform.localPosition = m_Msg_Effect_5.transform.localPosition;
                        // The root snaps to the gauge and rises 100 units over 0.5 s while the
                        // label reappears and fades out after a 0.2 s delay.
                        Vector3 topos = m_Msg_Root.transform.localPosition;
                        topos.y += 100.0f;
                        TweenPosition.Begin(m_Msg_Root, 0.5f, topos);

                        m_Msg_Label.alpha = 1.0f;
                        TweenAlpha ta_9 = TweenAlpha.Begin(m_Msg_Label.gameObject, 0.3f, 0.0f);
                        ta_9.delay = 0.2f;
                        
                        // This wait matches the 0.5 s rise.
                        m_fDelayTime = Time.time + 0.5f;
                        m_nStep++;
                    }
                }
                break;
            case 10:
                {
                    if (m_fDelayTime > Time.time)
                        break;
                    // End sets the step to -1 and the increment makes it 0, but with m_Type at CNT
                    // Update ignores it until the next Show.
                    End();
                    m_nStep++;
                }
                break;
        }
    }
    /// <summary>
    /// Same timeline as Update_Sp, but Effect_3 stands in for Effect_2, Effect_6 is the AP gauge,
    /// and the mask sweeps right instead of left.
    /// </summary>
    public void Update_Ap()
    {
        switch (m_nStep)
        {
            case 0:
                m_Msg_Root.SetActive(true);

                m_Msg_Effect_0.gameObject.SetActive(false);
                m_Msg_Effect_1.gameObject.SetActive(false);
                m_Msg_Effect_2.gameObject.SetActive(false);
                m_Msg_Effect_3.gameObject.SetActive(false);
                m_Msg_Effect_4.gameObject.SetActive(false);
                m_Msg_Effect_5.gameObject.SetActive(false);
                m_Msg_Effect_6.gameObject.SetActive(false);
                m_Msg_Effect_7.gameObject.SetActive(true);
                m_Msg_Effect_8.gameObject.SetActive(false);
                m_Msg_Effect_9.gameObject.SetActive(false);
                m_Msg_Effect_10.gameObject.SetActive(false);

                Utility.SetTextWithFont(m_Msg_Label, "[abd912]AP +" + nTargetAp.ToString(), true, true);

                m_This.gameObject.SetActive(true);

                m_Msg_Root.transform.localPosition = new Vector3(750.0f, 100.0f, 0.0f);
                TweenPosition.Begin(m_Msg_Root, 0.2f, new Vector3(400.0f, 100.0f, 0.0f));

                m_Msg_Label.alpha = 0.0f;
                TweenAlpha ta_0 = TweenAlpha.Begin(m_Msg_Label.gameObject, 0.1f, 1.0f);
                ta_0.delay = 0.0f;
                ta_0.from = 0.0f;
                ta_0.to = 1.0f;

                m_fDelayTime = Time.time + 0.2f;
                m_nStep++;
                break;
            case 1:
                if (m_fDelayTime > Time.time)
                    break;
                TweenPosition.Begin(m_Msg_Root, 0.1f, new Vector3(450.0f, 100.0f, 0.0f));
                m_fDelayTime = Time.time + 0.1f;
                m_nStep++;
                break;
            case 2:
                if (m_fDelayTime > Time.time)
                    break;
                
                m_Msg_Effect_8.SetActive(true);
                m_Msg_Effect_8.transform.position = m_Msg_Root.transform.position;

                m_Msg_Label.alpha = 1.0f;
                TweenAlpha.Begin(m_Msg_Label.gameObject, 0.2f, 0.0f).delay = 0.0f;

                m_Msg_Effect_0.gameObject.SetActive(true);
                m_Msg_Effect_0.alpha = 0.0f;
                TweenAlpha.Begin(m_Msg_Effect_0.gameObject, 0.2f, 1.0f).delay = 0.0f;

                m_fDelayTime = Time.time + 0.2f;
                m_nStep++;
                break;
            case 3:
                if (m_fDelayTime > Time.time)
                    break;
                TweenAlpha.Begin(m_Msg_Effect_0.gameObject, 0.1f, 0.0f).delay = 0.0f;
                m_fDelayTime = Time.time + 0.1f;
                m_nStep++;
                break;
            case 4:
                if (m_fDelayTime > Time.time)
                    break;
                
                m_Msg_Effect_1.gameObject.SetActive(true);
                m_Msg_Effect_1.alpha = 1.0f;
                TweenAlpha.Begin(m_Msg_Effect_1.gameObject, 0.2f, 0.0f);
                
                // Effect_3 takes Effect_2's role in this sequence.
                m_Msg_Effect_3.gameObject.SetActive(true);
                m_Msg_Effect_3.alpha = 0.0f;
                TweenAlpha.Begin(m_Msg_Effect_3.gameObject, 0.2f, 1.0f);

                TweenScale ts_4 = TweenScale.Begin(m_Msg_Effect_1.gameObject, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
                ts_4.style = UITweener.Style.PingPong;
                ts_4.from = new Vector3(0.5f, 0.5f, 0.5f);
                ts_4.to = new Vector3(1.0f, 1.0f, 1.0f);
                m_Msg_Effect_1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                ts_4 = TweenScale.Begin(m_Msg_Effect_3.gameObject, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
                ts_4.style = UITweener.Style.PingPong;
                ts_4.from = new Vector3(0.5f, 0.5f, 0.5f);
                ts_4.to = new Vector3(1.0f, 1.0f, 1.0f);
                m_Msg_Effect_3.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                m_fDelayTime = Time.time;
                m_nStep++;
                break;
            case 5:
                if (m_fDelayTime > Time.time)
                    break;
                
                Vector3 pos = m_Msg_Root.transform.localPosition;

                if(m_Msg_Root.transform.localPosition.x > 0.0f)
                {
                    float cur = 450.0f - m_Msg_Root.transform.localPosition.x;
                    float secula = 3000.0f * (1.0f - (cur / 450.0f));
                    pos.x -= (200.0f + secula) * Time.deltaTime;

                    if(pos.x < 0.0f)
                    {
                        pos.x = 0.0f;
                    }
                }

                if(m_Msg_Root.transform.localPosition.y > -318.5f)
                {
                    float secula = 4000.0f * (1.0f - ((m_Msg_Root.transform.localPosition.y + 318.5f) / 418.0f));
                    pos.y -= (200.0f + secula) * Time.deltaTime;

                    if(pos.y < -318.5f)
                    {
                        pos.y = -318.5f;

                    }
                }
                m_Msg_Root.transform.localPosition = pos;
                if (m_Msg_Root.transform.localPosition.x <= 0.0f)
                {
                    if (m_Msg_Root.transform.localPosition.y <= -318.5)
                    {
                        m_fDelayTime = Time.time;
                        m_nStep++;

                    }
                
                }
                break;
            case 6:
                if (m_fDelayTime > Time.time)
                    break;
                
                m_Msg_Effect_4.gameObject.SetActive(true);
                m_Msg_Effect_4.alpha = 0.0f;
                TweenAlpha.Begin(m_Msg_Effect_4.gameObject, 0.1f, 1.0f);
                TweenAlpha.Begin(m_Msg_Effect_3.gameObject, 0.1f, 0.0f);
                
                m_fDelayTime = Time.time + 0.1f;
                m_nStep++;
                break;
            case 7:
                if (m_fDelayTime > Time.time)
                    break;
                {
                    TweenAlpha.Begin(m_Msg_Effect_4.gameObject, 0.2f, 0.0f);

                    m_Msg_Effect_6.gameObject.SetActive(true);
                    m_Msg_Effect_6.alpha = 0.0f;
                    TweenAlpha.Begin(m_Msg_Effect_6.gameObject, 0.2f, 1.0f);
                    // Gauge fill is the AP share, for example nAp 12 and nApMax 48 give 0.25.
                    m_Msg_Effect_6.fillAmount = (float)User.data.nAp / (float)User.data.nApMax;

                    m_fDelayTime = Time.time + 0.1f;
                    m_nStep++;
                }
                break;
            case 8:
                if (m_fDelayTime > Time.time)
                    break;
                {
                    float h = (1280 * Screen.height) / 720;
                    float w = Screen.width /h;
                    // Mirrors the SP start: the mask's left edge begins at 350w - 300w = 50w.
                    m_Msg_Effect_7.clipRange = new Vector4(350.0f * w, -320.0f, 600.0f * w, 80.0f);

                    m_fDelayTime = Time.time;
                    m_nStep++;
                }
                break;
            case 9:
                if (m_fDelayTime > Time.time)
                    break;
                {

                    float h = (1280 * Screen.height) / 720;
                    float w = Screen.width/h;

                    float f = 1000.0f * Time.deltaTime * w;
                    // Added instead of subtracted, so this mask moves right.
                    f = m_Msg_Effect_7.clipRange.x + f;

                    m_Msg_Effect_7.clipRange = new Vector4(f, m_Msg_Effect_7.clipRange.y, m_Msg_Effect_7.clipRange.z, m_Msg_Effect_7.clipRange.w);

                    // Boundary is the gauge centre plus half its scale plus scale·fill: centre
                    // 200, scale 300, fill 0.5 gives 200 + 150 + 150 = 500.
                    float max = m_Msg_Effect_6.transform.localPosition.x + m_Msg_Effect_6.transform.localScale.x * 0.5f;
                    max += m_Msg_Effect_6.transform.localScale.x * m_Msg_Effect_6.fillAmount;
                    // Step advances once the mask's left edge, in design units, is past that
                    // boundary.
                    if ((m_Msg_Effect_7.clipRange.x - (m_Msg_Effect_7.clipRange.z * 0.5f)) / w > max)
                    {
                        // 결과 위치
                        m_Msg_Root.transform.localPosition = m_Msg_Effect_6.transform.localPosition;
                        Vector3 topos = m_Msg_Root.transform.localPosition;
                        topos.y += 100.0f;
                        TweenPosition.Begin(m_Msg_Root, 0.5f, topos);

                        m_Msg_Label.alpha = 1.0f;
                        TweenAlpha ta_9 = TweenAlpha.Begin(m_Msg_Label.gameObject, 0.3f, 0.0f);
                        ta_9.delay = 0.2f;
                        
                        m_fDelayTime = Time.time + 0.5f;
                        m_nStep++;
                    }
                }
                break;
            case 10:
                {
                    if (m_fDelayTime > Time.time)
                        break;

                    End();
                    m_nStep++;
                }
                break;
        }
    }
    /// <summary>
    /// Gold and experience sequence: burst, fly toward (-613, 332.5), fill the experience gauge,
    /// sweep the mask right across it, refresh the tray user info, then End or chain into the
    /// level-up sequence.
    /// </summary>
    public void Update_ExpGold()
    {
        switch (m_nStep)
        {
            case 0:
                m_Msg_Root.SetActive(true);

                m_Msg_Effect_0.gameObject.SetActive(false);
                m_Msg_Effect_1.gameObject.SetActive(false);
                m_Msg_Effect_2.gameObject.SetActive(false);
                m_Msg_Effect_3.gameObject.SetActive(false);
                m_Msg_Effect_4.gameObject.SetActive(false);
                m_Msg_Effect_5.gameObject.SetActive(false);
                m_Msg_Effect_6.gameObject.SetActive(false);
                m_Msg_Effect_7.gameObject.SetActive(true);
                m_Msg_Effect_8.gameObject.SetActive(false);
                m_Msg_Effect_9.gameObject.SetActive(false);
                m_Msg_Effect_10.gameObject.SetActive(false);

                // Two lines of text, for example "Gold +50" then "Exp +20".
                Utility.SetTextWithFont(m_Msg_Label, "[FFFFFF]Gold +" + nTargetMoney.ToString() + "\n" + "Exp +" + nTargetExp.ToString(), true, true);

                gameObject.SetActive(true);

                m_Msg_Root.transform.localPosition = new Vector3(750.0f, 100.0f, 0.0f);
                TweenPosition.Begin(m_Msg_Root, 0.2f, new Vector3(400.0f, 100.0f, 0.0f));

                m_Msg_Label.alpha = 0.0f;
                TweenAlpha ta_0 = TweenAlpha.Begin(m_Msg_Label.gameObject, 0.1f, 1.0f);
                ta_0.delay = 0.0f;
                ta_0.from = 1.0f;
                ta_0.to = 1.0f;

                m_fDelayTime = Time.time + 0.2f;
                m_nStep++;
                break;
            case 1:
                if (m_fDelayTime > Time.time)
                    break;
                TweenPosition.Begin(m_Msg_Root, 0.1f, new Vector3(450.0f, 100.0f, 0.0f));
                m_fDelayTime = Time.time + 0.1f;
                m_nStep++;
                break;
            case 2:
                if (m_fDelayTime > Time.time)
                    break;

                m_Msg_Effect_8.SetActive(true);
                m_Msg_Effect_8.transform.position = m_Msg_Root.transform.position;

                m_Msg_Label.alpha = 1.0f;
                TweenAlpha.Begin(m_Msg_Label.gameObject, 0.2f, 0.0f).delay = 0.0f;

                // Effect_1 fades in over 0.3 s while its scale pulses between 0.1 and 1.5 every
                // 0.2 s.
                m_Msg_Effect_1.gameObject.SetActive(true);
                m_Msg_Effect_1.alpha = 0.0f;
                TweenAlpha.Begin(m_Msg_Effect_1.gameObject, 0.3f, 1.0f);

                TweenScale ts_2 = TweenScale.Begin(m_Msg_Effect_1.gameObject, 0.2f, new Vector3(1.0f, 1.0f, 1.0f));
                ts_2.style = UITweener.Style.PingPong;
                ts_2.from = new Vector3(0.1f, 0.1f, 0.1f);
                ts_2.to = new Vector3(1.5f, 1.5f, 1.5f);
                m_Msg_Effect_1.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                m_fDelayTime = Time.time + 0.2f;
                m_nStep++;
                break;
            case 3:
                if (m_fDelayTime > Time.time)
                    break;

                // Step 3 is only a 0.1 s pause.
                m_fDelayTime = Time.time + 0.1f;
                m_nStep++;
                break;
            case 4:
                if (m_fDelayTime > Time.time)
                    break;

                // Effect_1 fades out, Effect_2 fades in, and both switch to a 0.5–1 pulse as in
                // the SP sequence.
                TweenAlpha.Begin(m_Msg_Effect_1.gameObject, 0.2f, 0.0f);

                m_Msg_Effect_2.gameObject.SetActive(true);
                m_Msg_Effect_2.alpha = 0.0f;
                TweenAlpha.Begin(m_Msg_Effect_2.gameObject, 0.2f, 1.0f);

                TweenScale ts_4 = TweenScale.Begin(m_Msg_Effect_1.gameObject, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
                ts_4.style = UITweener.Style.PingPong;
                ts_4.from = new Vector3(0.5f, 0.5f, 0.5f);
                ts_4.to = new Vector3(1.0f, 1.0f, 1.0f);
                m_Msg_Effect_1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                ts_4 = TweenScale.Begin(m_Msg_Effect_2.gameObject, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
                ts_4.style = UITweener.Style.PingPong;
                ts_4.from = new Vector3(0.5f, 0.5f, 0.5f);
                ts_4.to = new Vector3(1.0f, 1.0f, 1.0f);
                m_Msg_Effect_2.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                m_fDelayTime = Time.time;
                m_nStep++;
                break;
            case 5:
                if (m_fDelayTime > Time.time)
                    break;

                // 목표 좌표
                float maxX = -613.0f;
                float maxY = 332.5f;

                // cureX is -163; speed 250 + 1000·(1 - (450 + x)/-163) gives about 6770 units/s at
                // x 450, 1250 at x -450 and 250 at the -613 target.
                float cureX = 450.0f + maxX;
                Vector3 pos = m_Msg_Root.transform.localPosition;

                if(m_Msg_Root.transform.localPosition.x > maxX)
                {
                    float cur = 450.0f + m_Msg_Root.transform.localPosition.x;
                    float secula = 1000.0f * (1.0f - (cur / cureX));
                    pos.x -= (250.0f + secula) * Time.deltaTime;

                    if(pos.x < maxX)
                    {
                        pos.x = maxX;
                    }
                }

                // cureY is 232.5; upward speed is 200 at y 100 and nears 1400 as y approaches
                // 332.5.
                float cureY = maxY - 100.0f;
                if(m_Msg_Root.transform.localPosition.y < maxY)
                {
                    float secula = 1200.0f * (1.0f - ((maxY - m_Msg_Root.transform.localPosition.y) / cureY));
                    pos.y += (200.0f + secula) * Time.deltaTime;

                    if(pos.y > maxY)
                    {
                        pos.y = maxY;

                    }
                }
                m_Msg_Root.transform.localPosition = pos;
                // Both axes are clamped, so the step advances once x is at -613 and y at 332.5.
                if (m_Msg_Root.transform.localPosition.x <= maxX)
                {
                    if(m_Msg_Root.transform.localPosition.y >= maxY)
                    {
                        m_fDelayTime = Time.time;
                        m_nStep++;
                    }
                }

                break;
            case 6:
                if (m_fDelayTime > Time.time)
                    break;
                {
                    // Effect_2 fades out over 0.1 s before the experience gauge appears.
                    TweenAlpha.Begin(m_Msg_Effect_2.gameObject, 0.1f, 0.0f);

                    m_fDelayTime = Time.time + 0.1f;
                    m_nStep++;
                }
                break;
            case 7:
                if (m_fDelayTime > Time.time)
                    break;
                {
                    m_Msg_Effect_9.gameObject.SetActive(true);
                    m_Msg_Effect_9.alpha = 0.0f;
                    TweenAlpha.Begin(m_Msg_Effect_9.gameObject, 0.2f, 1.0f);

                    // 다음 레벨업 경험치 바 셋팅
                    var data = UserExpTbl.GetData(User.data.byLevel + 1);
                    // Progress within the next level: prev total 100, need total 300 and exp 180
                    // give 80 / 200 = 0.4 fill.
                    int nNow = User.data.nExp - data.nPrevNeedTotalExp;
                    int nUpExp = data.nNeedTotalExp - data.nPrevNeedTotalExp;
                    float percent = (float)nNow / (float)nUpExp;
                    m_Msg_Effect_9.fillAmount = percent;

                    float h = (1280 * Screen.height) / 720;
                    float w = Screen.width / h;
                    // The mask starts at centre -600w with width 100w, so its right edge is at
                    // -550w.
                    m_Msg_Effect_7.clipRange = new Vector4(-600.0f * w, 320.0f, 100.0f * w, 80.0f);

                    m_fDelayTime = Time.time + 0.1f;
                    m_nStep++;
                }
                break;
            case 8:
                if (m_fDelayTime > Time.time)
                    break;
                {
                    float h = (1280 * Screen.height) / 720;
                    float w = Screen.width / h;

                    // Moves the mask right at 700 design units per second.
                    float f = 700.0f * Time.deltaTime * w;
                    f = m_Msg_Effect_7.clipRange.x + f;

                    m_Msg_Effect_7.clipRange = new Vector4(f, m_Msg_Effect_7.clipRange.y, m_Msg_Effect_7.clipRange.z, m_Msg_Effect_7.clipRange.w);

                    // Boundary is the filled end of the gauge: centre 0, scale 400, fill 0.4 gives
                    // 0 + 200 - 240 = -40.
                    float max = m_Msg_Effect_9.transform.localPosition.x + m_Msg_Effect_9.transform.localScale.x * 0.5f;
                    max -= m_Msg_Effect_9.transform.localScale.x * (1.0f - m_Msg_Effect_9.fillAmount);
                    if ((m_Msg_Effect_7.clipRange.x + (m_Msg_Effect_7.clipRange.z * 0.5f)) / w > max)
                    {
                        // The tray user info is refreshed when the mask's right edge crosses the
                        // filled end; step 9 keeps moving it until its left edge crosses too.
                        CpUI_TrayUserInfo.UpdateUI_UserInfo();
                        m_nStep++;
                    }
                }
                break;
            case 9:
                {
                    // This step has no delay check and runs every frame until its condition holds.
                    float h = (1280 * Screen.height) / 720;
                    float w = Screen.width / h;

                    float f = 700.0f * Time.deltaTime * w;
                    f = m_Msg_Effect_7.clipRange.x + f;

                    m_Msg_Effect_7.clipRange = new Vector4(f, m_Msg_Effect_7.clipRange.y, m_Msg_Effect_7.clipRange.z, m_Msg_Effect_7.clipRange.w);

                    float max = m_Msg_Effect_9.transform.localPosition.x + m_Msg_Effect_9.transform.localScale.x * 0.5f;
                    max -= m_Msg_Effect_9.transform.localScale.x * (1.0f - m_Msg_Effect_9.fillAmount);
                    if ((m_Msg_Effect_7.clipRange.x - (m_Msg_Effect_7.clipRange.z * 0.5f)) / w > max)
                    {
                        m_nStep++;
                    }
                }
                break;
            case 10:
                {
                    // The instance already exists, so Show only sets m_Type to LevelUp and m_nStep
                    // to 0; the next Update runs Update_LevelUp, and IsPlay stays true through the
                    // hand-over.
                    if (m_Type == eType.ExpGoldLevelUp)
                    {
                        Show(true, eType.LevelUp);
                    }
                    else
                    {
                        End();
                        m_nStep++;
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Two steps: start the level-up sound and particles, then End after 2 s.
    /// </summary>
    public void Update_LevelUp()
    {
        switch (m_nStep)
        {
            case 0:
                // The message root stays hidden here; only the particle object is shown.
                m_Msg_Root.SetActive(false);

                m_Msg_Effect_0.gameObject.SetActive(false);
                m_Msg_Effect_1.gameObject.SetActive(false);
                m_Msg_Effect_2.gameObject.SetActive(false);
                m_Msg_Effect_3.gameObject.SetActive(false);
                m_Msg_Effect_4.gameObject.SetActive(false);
                m_Msg_Effect_5.gameObject.SetActive(false);
                m_Msg_Effect_6.gameObject.SetActive(false);
                m_Msg_Effect_7.gameObject.SetActive(true);
                m_Msg_Effect_8.gameObject.SetActive(false);
                m_Msg_Effect_9.gameObject.SetActive(false);
                m_Msg_Effect_10.gameObject.SetActive(false);

                gameObject.SetActive(true);
                
                SoundMgr.PlayUIEffectSound("LevelUp");
                
                m_Msg_Effect_10.SetActive(true);
                ParticleSystem[] listParticle = m_Msg_Effect_10.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < listParticle.Length; ++i)
                {
                    // Simulate(0, true, true) resets each system and its children to time zero
                    // before Play, so a repeat level-up replays from the start.
                    listParticle[i].Simulate(0.0f, true, true);
                    listParticle[i].Play();
                }
                // A fixed 2 s wait, then step 1 ends the sequence.
                m_fDelayTime = Time.time + 2.0f;
                m_nStep++;
                break;
            case 1:
                if (m_fDelayTime > Time.time)
                    break;
                {
                    End();
                    m_nStep++;
                }
                break;
        }
    }
};
