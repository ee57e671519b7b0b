/*
 * Plays one of three timed intro sequences, then hands off to a login request or a tutorial
 * battle. Show loads the prefab picked by nOpenType, or reuses the single static instance m_This,
 * and UpdateUI schedules two independent tween timelines from that moment: one switches the
 * m_aScene objects and one fades captions in the three labels. The scene timeline also stores its
 * total length in m_fDelayTime and sets m_bNextUI, which Update counts down before running the
 * hand-off for m_eStep. Skip runs the same hand-off at once, and Close or Show(false) clear
 * m_This, which stops Update and turns the static calls into no-ops.
 */
using UnityEngine;

public class CpUI_Openning : MonoBehaviour
{
    public static bool m_bShow = false;

    public GameObject m_goWhiteObj;
    public UIPanel m_upLines;
    /// <summary>
    /// Three caption labels: Set_Lines writes to the one picked by nIdx (0 to 2) and Init_Lines
    /// empties them all.
    /// </summary>
    public UILabel[] m_ulLines = new UILabel[3];
    private UITexture m_utWhite;

    /// <summary>
    /// Set by Skip so a second Skip call does nothing; UpdateUI clears it whenever a timeline is
    /// started again.
    /// </summary>
    private bool m_bSkip = false;
    /// <summary>
    /// Countdown state: the step methods put the total scene-timeline length in m_fDelayTime and
    /// set m_bNextUI, and Update adds frame time to m_fDtime until it reaches that length.
    /// </summary>
    private bool m_bNextUI = false;
    private float m_fDtime = 0f;
    private float m_fDelayTime = 0f;
    /// <summary>
    /// Copy of m_goWhiteObj for the white flash, created on first use and kept so later fade-ins
    /// reuse it.
    /// </summary>
    private GameObject m_goWhite = null;

    private Color m_colBlack = new Color(0, 0, 0, 1);
    private Color m_colWhite = new Color(1, 1, 1, 1);
    /// <summary>
    /// White with zero alpha, passed with black when Init_Lines clears the labels.
    /// </summary>
    private Color m_colShadow = new Color(1, 1, 1, 0);

    /// <summary>
    /// Three sequences plus CNT, the count of 3 that Openning loops over.
    /// </summary>
    public enum eStep
    {
        eS_0,
        eS_1,
        eS_2,
        CNT,
    }
    /// <summary>
    /// Read by UpdateUI to pick the timeline and by Skip and Update to pick the hand-off; Show
    /// never assigns it, so these follow this field and not the nOpenType passed to Show.
    /// </summary>
    public eStep m_eStep = eStep.eS_0;
    /// <summary>
    /// Scene objects shown one after another: step 0 uses all six, steps 1 and 2 use the first
    /// three.
    /// </summary>
    public GameObject[] m_aScene = new GameObject[6];

    /// <summary>
    /// The single live instance: Show creates or reuses it, and Close and Show(false) set it to
    /// null.
    /// </summary>
    public static CpUI_Openning m_This = null;

    /// <summary>
    /// Ends the current sequence at once with the hand-off Update would run when its timer expires.
    /// Clearing m_bNextUI and the timers first keeps Update from firing the same hand-off later,
    /// and m_eStep is read before Close because Close nulls m_This.
    /// </summary>
    public static void Skip()
    {
        if (m_This == null) return;

        if (m_This.m_bSkip) return;
        m_This.m_bSkip = true;

        m_This.m_bNextUI = false;
        m_This.m_fDtime = 0f;
        m_This.m_fDelayTime = 0f;
        switch (m_This.m_eStep)
        {
            // Same login request that Update sends when the first or the third intro finishes normally.
            case eStep.eS_0: // 오프닝1
            case eStep.eS_2: // 오프닝3
                Close(0f);

                Connecting.Show(true, 10f);
                NETWORK.Protocol.LOGIN_REQ_C_TO_S pkLogin = new NETWORK.Protocol.LOGIN_REQ_C_TO_S(true);
                // The recent channel is written to PlayerPrefs first and read back, so it is
                // stored and the packet carries it.
                PlayerPrefs.SetInt("SERVER_CHANNEL", Channel.m_nRecentChannel);
                pkLogin.nChannel = PlayerPrefs.GetInt("SERVER_CHANNEL");
                NETWORK.Net.Send(NETWORK.LINE.LOGIN, NETWORK.Protocol.MSGT.LOGIN, 1, pkLogin);
                break;
            case eStep.eS_1: // 오프닝2
                Close(0f);
                // Without a StageTut0 table entry the intro is still closed, but no battle starts.
                CStageData stage = StageTbl.GetData("StageTut0");
                if (stage == null)
                    break;

                Stage.m_Stage = new CStage();
                Stage.m_Stage.tbl = stage;
                Stage.m_Stage.code = stage.Code;
                Stage.m_nMobIdx = 0;
                SceneMgr.ChangeScene(eScene.Battle, eUI.Battle, false, 0);
                break;
        }
    }

    /// <summary>
    /// Stops effect sounds and hands the root to CpTweenCmd.Destroy with fDelay. m_This is cleared
    /// at once, so Update and the static methods stop acting on this instance while it still
    /// exists; the BGM is not stopped, unlike Show(false).
    /// </summary>
    public static void Close(float fDelay = 0f)
    {
        if (m_This == null) return;
        SoundMgr.StopEffectSound();

        CpTweenCmd.Destroy(m_This.gameObject, fDelay);

        m_This = null;
    }

    /// <summary>
    /// With bShow false, tears down the current instance; with true, loads the prefab for nOpenType
    /// if no instance exists, then restarts the timeline and music. Returns m_This, which is null
    /// when nothing was shown or the prefab lacked this component.
    /// </summary>
    public static CpUI_Openning Show(bool bShow, int nOpenType = (int)eStep.eS_0)
    {
        if (bShow == false)
        {
            if (m_This == null) return null;
            
            // Every direct child with a UIPanel gets a 0.2 s alpha tween, and the root's
            // destruction is delayed 0.4 s, longer than that tween.
            UIPanel panel = null;
            for (int i = 0; i < m_This.transform.childCount; i++)
            {
                if (m_This.transform.GetChild(i).GetComponent<UIPanel>() != null)
                {
                    panel = m_This.transform.GetChild(i).GetComponent<UIPanel>();
                    CpTweenCmd.Alpha(panel.gameObject, 0.2f, 0.0f);
                }
            }
            panel = null;

            CpTweenCmd.Destroy(m_This.gameObject, 0.4f);
            // Both music and effect sounds stop here, whereas Close stops only effects.
            SoundMgr.StopBGMSound();
            SoundMgr.StopEffectSound();
            m_This = null;
        }
        else
        {
            string strUI = string.Empty;
            if (m_This == null)
            {
                // nOpenType 0, 1 or 2 picks Openning_UI_0, _1 or _2; any other value loads
                // Openning.
                switch (nOpenType)
                {
                    case (int)eStep.eS_0:
                        strUI = "Openning_UI_0";
                        break;
                    case (int)eStep.eS_1:
                        strUI = "Openning_UI_1";
                        break;
                    case (int)eStep.eS_2:
                        strUI = "Openning_UI_2";
                        break;
                    default:
                        strUI = "Openning";
                        break;

                }
                GameObject goUI = ResourceMgr.Instantiate("UI", strUI);
                m_This = goUI.GetComponent<CpUI_Openning>();
                // A prefab without this component is logged and null is returned, with m_This left
                // null.
                if (m_This == null)
                {
                    CpDebug.Log("CpUI_Store 없음" + strUI);
                    return null;
                }
                UIMgr.ApplyShader(goUI);
                // Parented under the normal UI root at z = -5 with unit scale.
                goUI.transform.parent = UIMgr.UINormal.transform;
                goUI.transform.localPosition = new Vector3(0f, 0f, -5f);
                goUI.transform.localScale = new Vector3(1f, 1f, 1f);

                // All scene objects start hidden so the timeline's Active calls reveal them one at
                // a time.
                for (int i = 0; i < m_This.m_aScene.Length; i++ )
                {
                    m_This.m_aScene[i].SetActive(false);
                }
            }

            // An existing instance is reused here: no prefab is loaded, but its timeline is
            // rebuilt and the music follows the new nOpenType.
            m_This.gameObject.SetActive(true);
            m_This.UpdateUI();
            switch (nOpenType)
            {
                case (int)eStep.eS_0:
                    SoundMgr.PlayBGM("opening");

                    // The extra effect sound plays only when the language is KR.
                    if(Main.m_eLanguage == eLanguage.KR)
                        SoundMgr.PlayUIEffectSound("opening_n", 0f);
                    break;
                case (int)eStep.eS_1:
                    SoundMgr.PlayBGM("berkas_1");
                    break;
                case (int)eStep.eS_2:
                    SoundMgr.PlayBGM("berkas_2");
                    break;
                default:
                    SoundMgr.PlayBGM("opening");
                    break;
            }
        }
        return m_This;
    }
    #region UNITY
    /// <summary>
    /// Counts frame time only while m_bNextUI is set. Example: for step 0 m_fDelayTime is 85.8 s,
    /// so the login is sent on the first frame at or after 85.8 s from the UpdateUI call.
    /// </summary>
    private void Update()
    {
        // Returns once m_This is cleared, so a closing instance never repeats the hand-off.
        if (m_This == null)
            return;

        if (m_bNextUI)
        {
            m_fDtime += Time.deltaTime;
            if(m_fDtime >= m_fDelayTime)
            {
                // Flags are cleared before the hand-off so the branch runs only once.
                m_bNextUI = false;
                m_fDtime = 0f;
                m_fDelayTime = 0f;

                // Update sends a login after the third intro too, as Skip does for that step.
                switch (m_eStep)
                {
                    case eStep.eS_0: // 오프닝1
                        Close(0f);

                        Connecting.Show(true, 10f);
                        NETWORK.Protocol.LOGIN_REQ_C_TO_S pkLogin = new NETWORK.Protocol.LOGIN_REQ_C_TO_S(true);
                        PlayerPrefs.SetInt("SERVER_CHANNEL", Channel.m_nRecentChannel);
                        pkLogin.nChannel = PlayerPrefs.GetInt("SERVER_CHANNEL");
                        NETWORK.Net.Send(NETWORK.LINE.LOGIN, NETWORK.Protocol.MSGT.LOGIN, 1, pkLogin);
                        break;
                    case eStep.eS_1: // 오프닝2
                        Close(0f);
                        CStageData stage = StageTbl.GetData("StageTut0");
                        if (stage == null)
                            break;

                        Stage.m_Stage = new CStage();
                        Stage.m_Stage.tbl = stage;
                        Stage.m_Stage.code = stage.Code;
                        Stage.m_nMobIdx = 0;
                        SceneMgr.ChangeScene(eScene.Battle, eUI.Battle, false, 0);
                        break;
                    case eStep.eS_2: // 오프닝3
                        Close(0f);
                        Connecting.Show(true, 10f);
                        NETWORK.Protocol.LOGIN_REQ_C_TO_S pkLogin2 = new NETWORK.Protocol.LOGIN_REQ_C_TO_S(true);
                        PlayerPrefs.SetInt("SERVER_CHANNEL", Channel.m_nRecentChannel);
                        pkLogin2.nChannel = PlayerPrefs.GetInt("SERVER_CHANNEL");
                        NETWORK.Net.Send(NETWORK.LINE.LOGIN, NETWORK.Protocol.MSGT.LOGIN, 1, pkLogin2);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Clears m_bSkip so Skip works again, then schedules the timeline for m_eStep; any other value
    /// schedules nothing.
    /// </summary>
    private void UpdateUI()
    {
        m_bSkip = false;
        switch (m_eStep)
        {
            case eStep.eS_0:
                UpdateUI_Step_0();
                break;
            case eStep.eS_1:
                UpdateUI_Step_1();
                break;
            case eStep.eS_2:
                UpdateUI_Step_2();
                break;
        }
    }
    /// <summary>
    /// Both timelines count from this call. Each scene is shown as the previous one is hidden:
    /// scene 0 at 1.5 s, then 9.3, 27.3, 40.8, 60.8 and 68.8 s. The white flash starts at 82.3 s,
    /// and scene 5 is hidden at 85.8 s, which becomes m_fDelayTime.
    /// </summary>
    private void UpdateUI_Step_0()
    {
        // 오프닝1
        #region 오프닝1
        float DELAY = 1.5f;
        // Opening white flash with 1 s tweens starting at 0.5 s.
        Show_WhitePanel(true,1f,0.5f);

        CpTweenCmd.Active(m_This.gameObject, m_aScene[0], true, DELAY);
        DELAY += 7.8f;

        CpTweenCmd.Active(m_This.gameObject, m_aScene[0], false, DELAY);
        CpTweenCmd.Active(m_This.gameObject, m_aScene[1], true, DELAY);
        DELAY += 18f;

        CpTweenCmd.Active(m_This.gameObject, m_aScene[1], false, DELAY);
        CpTweenCmd.Active(m_This.gameObject, m_aScene[2], true, DELAY);
        DELAY += 13.5f;

        CpTweenCmd.Active(m_This.gameObject, m_aScene[2], false, DELAY);
        CpTweenCmd.Active(m_This.gameObject, m_aScene[3], true, DELAY);
        DELAY += 20f;

        CpTweenCmd.Active(m_This.gameObject, m_aScene[3], false, DELAY);
        CpTweenCmd.Active(m_This.gameObject, m_aScene[4], true, DELAY);
        DELAY += 8f;

        CpTweenCmd.Active(m_This.gameObject, m_aScene[4], false, DELAY);
        CpTweenCmd.Active(m_This.gameObject, m_aScene[5], true, DELAY);
        DELAY += 13.5f;

        // Closing flash at 82.3 s, 3.5 s before the hand-off.
        Show_WhitePanel(true, 1.5f,DELAY);
        DELAY += 3.5f;

        CpTweenCmd.Active(m_This.gameObject, m_aScene[5], false, DELAY);

        m_fDelayTime = DELAY;
        m_bNextUI = true;

        m_bSkip = false;
        #endregion

        // Caption timeline on its own clock from zero. Each block empties the labels, runs the
        // EaseIn panel tween and sets a line at the same moment, and a later EaseOut tween closes
        // it; the last EaseOut starts at 80.6 s, before the closing flash.
        float fDelay = 0f;
        // 오프닝 연극
        #region 오프닝 연기
        fDelay += 3.5f;
        // Init_Lines gets 0 here while the first caption waits until 3.5 s, so the labels are
        // emptied at once.
        Init_Lines(0f);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening00", fDelay, new Vector3(0f, 270f, 0f));

        fDelay += 5f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 1.2f;
        // Three-line block: label 0 at 9.7 s, label 1 at 11.7 s and label 2 at 14.7 s, all faded
        // together at 18.5 s.
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening01", fDelay, new Vector3(-315f, 260f, 0f), 0.7f);
        fDelay += 2f;
        Set_Lines("opening02", fDelay, new Vector3(300f, 260f, 0f), 0.7f, 1);

        fDelay += 3f;
        Set_Lines("opening03", fDelay, new Vector3(-10f, -260f, 0f), 1f, 2);

        fDelay += 3.8f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1.7f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 1.5f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening04", fDelay, new Vector3(0f, -260f, 0f));

        fDelay += 2.2f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 0.6f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 0.5f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening05", fDelay, new Vector3(0f, -260f, 0f), 2.2f);

        fDelay += 4.6f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 0.1f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 0.8f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 0.8f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        // opening06 and opening21 share the panel, stacked at y 290 and 220.
        Set_Lines("opening06", fDelay, new Vector3(0f, 290f, 0f), 0.5f);
        fDelay += 3.6f;
        Set_Lines("opening21", fDelay, new Vector3(0f, 220f, 0f), 0.5f, 1);

        fDelay += 3.5f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 0.5f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 0.7f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 0.8f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening07", fDelay, new Vector3(0f, -260f, 0f), 0.7f);

        fDelay += 4.8f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 0.5f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 0.9f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 0.1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening08", fDelay, new Vector3(0f, -260f, 0f), 0.5f);

        fDelay += 2.8f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 2f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening09", fDelay, new Vector3(0f, -260f, 0f));

        fDelay += 6.4f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 1.2f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening10", fDelay, new Vector3(0f, -260f, 0f), 1f, 2);

        fDelay += 6f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 0.5f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 1.5f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening11", fDelay, new Vector3(-400f, 240f, 0f));

        fDelay += 1.3f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 1.2f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening12", fDelay, new Vector3(0f, -260f, 0f));

        fDelay += 3f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 1.8f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening13", fDelay, new Vector3(0f, -10f, 0f));

        fDelay += 4.7f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 0.5f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 1f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening14", fDelay, new Vector3(0f, -10f, 0f), 1f);

        fDelay += 6f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        #endregion
    }
    /// <summary>
    /// Scene 0 at 1.5 s, scene 1 at 17.5 s and scene 2 at 22.5 s, with the white flash at 30 s; the
    /// hand-off timer is 32.5 s.
    /// </summary>
    private void UpdateUI_Step_1()
    {
        // 오프닝2
        #region 오프닝2
        float DELAY = 1.5f;
        Show_WhitePanel(true, 1f, 0.5f);

        CpTweenCmd.Active(m_This.gameObject, m_aScene[0], true, DELAY);
        DELAY += 16f;

        CpTweenCmd.Active(m_This.gameObject, m_aScene[0], false, DELAY);
        CpTweenCmd.Active(m_This.gameObject, m_aScene[1], true, DELAY);
        DELAY += 5f;

        CpTweenCmd.Active(m_This.gameObject, m_aScene[1], false, DELAY);
        CpTweenCmd.Active(m_This.gameObject, m_aScene[2], true, DELAY);
        DELAY += 7.5f;
        Show_WhitePanel(true, 1f, DELAY);

        DELAY += 2.5f;
        m_fDelayTime = DELAY;
        m_bNextUI = true;
        #endregion

        // Captions: opening15 at 3.5 s, opening16 and opening17 at 8.5 and 12 s, opening18 in
        // label 2 at 24 s, and the last fade at 28 s.
        float fDelay = 0f;
        // 오프닝 연극
        #region 오프닝 연기
        fDelay += 1.5f;
        fDelay += 2f;
        Init_Lines(0f);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening15", fDelay, new Vector3(0f, 290f, 0f));

        fDelay += 4.5f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 0.5f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening16", fDelay, new Vector3(0f, 290f, 0f));
        fDelay += 3f;
        fDelay += 0.5f;
        Set_Lines("opening17", fDelay, new Vector3(0f, 230f, 0f), 1f, 1);

        fDelay += 4.5f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 0.8f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 7.5f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening18", fDelay, new Vector3(0f, -260f, 0f), 1f, 2);

        fDelay += 4f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 0f, 1f, fDelay, UITweener.Method.EaseOut);
        #endregion
    }
    /// <summary>
    /// No white flash in this step; scenes change at 1.5, 3.5 and 9.5 s, and the hand-off timer is
    /// 20 s.
    /// </summary>
    private void UpdateUI_Step_2()
    {
        // 오프닝3
        #region 오프닝3
        float DELAY = 1.5f;

        CpTweenCmd.Active(m_This.gameObject, m_aScene[0], true, DELAY);
        DELAY += 2f;

        CpTweenCmd.Active(m_This.gameObject, m_aScene[0], false, DELAY);
        CpTweenCmd.Active(m_This.gameObject, m_aScene[1], true, DELAY);
        DELAY += 6f;

        CpTweenCmd.Active(m_This.gameObject, m_aScene[1], false, DELAY);
        CpTweenCmd.Active(m_This.gameObject, m_aScene[2], true, DELAY);
        DELAY += 10.5f;

        m_fDelayTime = DELAY;
        m_bNextUI = true;
        #endregion

        float fDelay = 0f;
        // 오프닝 연극
        #region 오프닝 연기
        fDelay += 6f;
        // The panel tween at 6 s runs with empty labels, because no line is set until opening20 at
        // 11.5 s.
        Init_Lines(0f);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);

        fDelay += 2.5f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 0f, 1f, fDelay, UITweener.Method.EaseOut);

        fDelay += 3f;
        Init_Lines(fDelay);
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 1f, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        Set_Lines("opening20", fDelay, new Vector3(0f, 200f, 0f), 0.2f, 2);

        fDelay += 5f;
        CpTweenCmd.SetAlpha(gameObject, m_upLines.gameObject, 2f, 0f, 1f, fDelay, UITweener.Method.EaseOut);


        #endregion
    }
    #endregion

    /// <summary>
    /// With bFadeIn, creates the white overlay under this object at z -50 on first use, then runs
    /// an EaseIn alpha tween at fDelay and an EaseOut one at fDelay + fDuration + 0.5. Example: (1,
    /// 0.5) gives tweens at 0.5 s and 2 s. Without it, runs only the EaseOut tween and drops the
    /// reference, so the next fade-in makes a new copy.
    /// </summary>
    void Show_WhitePanel(bool bFadeIn, float fDuration, float fDelay = 0f)
    {
        if(bFadeIn)
        {
            if(m_goWhite == null)
            {
                GameObject go = GameObject.Instantiate(m_goWhiteObj) as GameObject;
                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(0f, 0f, -50f);

                m_goWhite = go;
            }

            if (m_goWhite == null) return;

            CpTweenCmd.SetAlpha(gameObject, m_goWhite, fDuration, 1f, 0f, fDelay, UITweener.Method.EaseIn);
            CpTweenCmd.Alpha(m_goWhite, fDuration, 0f, fDelay + fDuration + 0.5f, UITweener.Method.EaseOut);
        }
        else
        {
            if (m_goWhite == null) return;
            CpTweenCmd.Alpha(m_goWhite, fDuration, 0f, fDelay, UITweener.Method.EaseOut);
            m_goWhite = null;
        }
    }
    /// <summary>
    /// Empties every caption label at fDelay; lines set in labels 1 or 2 otherwise stay until the
    /// next call.
    /// </summary>
    void Init_Lines(float fDelay)
    {
        for (int i = 0; i < m_ulLines.Length; i++)
        {
            CpTweenCmd.Label(m_ulLines[i].gameObject, string.Empty, m_colShadow, m_colBlack, fDelay);
        }
    }
    /// <summary>
    /// Looks up strMsg through T_KW.Get, then at fDelay moves label nIdx to vPos, starts its EaseIn
    /// alpha tween of length fDuration and writes the text in black. A negative nIdx does nothing.
    /// </summary>
    void Set_Lines(string strMsg, float fDelay, Vector3 vPos, float fDuration = 1f, int nIdx = 0)
    {
        if (nIdx < 0) return;

        string strText = string.Empty;
        strText = T_KW.Get(strMsg);

        CpTweenCmd.SetPosition(m_upLines.gameObject, m_ulLines[nIdx].gameObject, vPos, fDelay);
        CpTweenCmd.SetAlpha(m_upLines.gameObject, m_ulLines[nIdx].gameObject, fDuration, 1f, 0f, fDelay, UITweener.Method.EaseIn);
        CpTweenCmd.Label(m_ulLines[nIdx].gameObject, strText, m_colBlack, fDelay);
    }
}
