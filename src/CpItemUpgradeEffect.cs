/*
 * Plays an item-upgrade animation in timed stages and then refreshes the inventory and upgrade
 * screens. Start_Efx resets every effect object through Init, stores the success flag and option
 * text, and turns the animation on. Update then runs one stage at a time: it calls a stage's setup
 * once, waits the time that stage asks for through SetAnimType, and then moves eAni to the next
 * stage. The stages run in order: START, Rotate_0, Lamp, Failed, Result, and finally the default
 * branch, which ends the animation. The success flag decides which stage branches play, the wait
 * times, and whether the result shows a success icon, a fail icon, or the fail effect alone.
 */
using System;
using UnityEngine;

public class CpItemUpgradeEffect : MonoBehaviour {
    private const int MAX_LAMP	= 5;
    private const int MAX_ROT	= 3;
    private const int MAX_ICON	= 3;

    /// <summary>
    /// Five lamps on each side. In the Lamp stage, indices 0 to 3 light up one after another, and
    /// index 4 gets its own flicker sequence.
    /// </summary>
    public GameObject[] m_goLeftlamp = new GameObject[MAX_LAMP];
    public GameObject[] m_goRightlemp = new GameObject[MAX_LAMP];
    public GameObject m_goActive;
    public GameObject m_goDeco;
    public GameObject m_goEffect_Left;
    public GameObject m_goEffect_Right;
    public GameObject m_goEffectHit;
    public GameObject m_goEffectParent;
    public GameObject m_goEffectUpgrade;
    public GameObject m_goResult;
    public GameObject m_goEffectResult;
    public GameObject m_goEffectFail;

    /// <summary>
    /// Picks which curve Get_DelayTime uses. CNT sits after the real values and marks the enum's
    /// end.
    /// </summary>
    enum eCalcType {
        EaseIn = 0,
        EaseOut,
        Line,
        
        CNT
    }
    /// <summary>
    /// Init sets this to a random value from 0 to 2, so it only stays CNT until the first Init.
    /// </summary>
    eCalcType eCalc = eCalcType.CNT;
    /// <summary>
    /// The stages play in declaration order, because Update advances with eAni++. Going past Result
    /// reaches CNT, which lands in the default branch that ends the animation.
    /// </summary>
    private enum eUpgradeAction {
        START = 0,
        Rotate_0,
        Lamp,
        Failed,
        Result,

        CNT
    }
    /// <summary>
    /// Starts at CNT. Update returns early while m_bAni is false, so this value is never acted on
    /// before Init sets it to START.
    /// </summary>
    eUpgradeAction eAni = eUpgradeAction.CNT;

    TweenAlpha taAlpha;

    /// <summary>
    /// Index 0 and index 1 spin in Rotate_0, and index 2 blinks. All three fade out at the end of a
    /// success or in the Failed stage.
    /// </summary>
    public GameObject[] m_goRotate = new GameObject[MAX_ROT];
    public GameObject[] m_goFrame = new GameObject[MAX_ROT];
    public GameObject[] m_goEffectShine = new GameObject[2];
    public GameObject[] m_goEffectFx = new GameObject[2];

    /// <summary>
    /// Nothing in this class assigns entries here. The Rotate_0 loop only resets entries that are
    /// not null.
    /// </summary>
    private TweenScale[] tsScale = new TweenScale[MAX_ROT+2];

    public GameObject[] m_goUpgrade = new GameObject[MAX_ICON];
    public GameObject m_goIconParent;
    public GameObject m_goOptParent;
    public GameObject m_goOptLabel;

    public UISprite m_usUpgradeIcon;
    public UISprite m_usResultBg;
    public UISprite m_usResultIcon;

    public BoxCollider m_bcTouchBox;
    public UIButtonMessage m_ubButtonMessage;

    /// <summary>
    /// Resting local positions of the left and right effects. Rotate_0 tweens both effects to the
    /// hit effect's position, so Init has to put them back here before a replay.
    /// </summary>
    Vector3 m_vDestLeftPos = new Vector3(-532.0f, -31.5f, 0.0f);
    Vector3 m_vDestRightPos = new Vector3(-151.5f, -31.5f, 0.0f);
    Quaternion m_qDestRot = new Quaternion();

    /// <summary>
    /// Gate for Update. Start_Efx sets it to true, and the default branch clears it once the
    /// sequence ends.
    /// </summary>
    private bool m_bAni = false;

    /// <summary>
    /// True means the current stage's setup still has to run. False means Update is counting dtTime
    /// up to dtDelay.
    /// </summary>
    bool bTypeCheck = false;

    /// <summary>
    /// Set by Start_Efx. The Lamp, Failed and Result stages read it to choose their branch.
    /// </summary>
    public bool m_bResult = false;
    public string m_strOpt = string.Empty;
    private GameObject m_goOptLabelInst = null;
    /// <summary>
    /// dtTime is the time that has passed since the last stage setup. dtDelay is how long to wait
    /// before moving to the next stage.
    /// </summary>
    float dtTime = 0.0f;
    float dtDelay = 0.0f;

    /// <summary>
    /// Returns every effect object to its starting state and arms the state machine at START with
    /// bTypeCheck set to true. It does not change m_bAni, so Start_Efx and OnDisable decide whether
    /// the animation then runs.
    /// </summary>
    void Init() {
        m_bcTouchBox.enabled = false;
        m_ubButtonMessage.enabled = false;
        for (int i=0; i<MAX_ROT; ++i) {
            m_goRotate[i].SetActive(false);
        }
        m_goDeco.SetActive(false);

        m_goResult.SetActive(false);
        m_usResultBg.gameObject.SetActive(false);
        m_usResultIcon.gameObject.SetActive(false);

        m_goEffectShine[0].SetActive(false);
        m_goEffectShine[1].SetActive(false);
        m_goEffectFx[0].SetActive(false);
        m_goEffectFx[1].SetActive(false);

        m_goEffectHit.SetActive(false);
        CpTweenCmd.Active(m_goEffectParent, m_goEffectUpgrade, false);
        CpTweenCmd.Active(m_goEffectParent, m_goEffectResult, false);
        CpTweenCmd.Active(m_goEffectParent, m_goEffectFail, false);
        //피버프로젝트로 인해 각 위치초기화 같이 해줘야 정상작동함.
        m_goEffect_Left.transform.localPosition = m_vDestLeftPos;
        m_goEffect_Right.transform.localPosition = m_vDestRightPos;
        m_goEffectShine[0].transform.localRotation = m_qDestRot;
        m_goEffectShine[1].transform.localRotation = m_qDestRot;
        m_goEffectFx[0].transform.localRotation = m_qDestRot;
        m_goEffectFx[1].transform.localRotation = m_qDestRot;
        m_goEffectShine[0].transform.localScale = Vector3.one;
        m_goEffectShine[1].transform.localScale = Vector3.one;
        m_goEffectFx[0].transform.localScale = Vector3.one;
        m_goEffectFx[1].transform.localScale = Vector3.one;

        // Clears any rotation left by the CpRotate calls in Rotate_0, so a replay starts from the
        // same orientation.
        for (int i = 0; i < m_goRotate.Length; ++i) {
            m_goRotate[i].transform.localRotation = m_qDestRot;
            m_goRotate[i].SetActive(false);
        }

        // Sets the lamp alpha to 0 on both sides, so no lamp is lit before the Lamp stage.
        for (int i = 0; i < MAX_LAMP; ++i) {
            CpTweenCmd.Alpha(m_goLeftlamp[i], 0.05f, 0.0f, 0.0f, UITweener.Method.Linear);
            CpTweenCmd.Alpha(m_goRightlemp[i], 0.05f, 0.0f, 0.0f, UITweener.Method.Linear);
        }

        dtTime = 0.0f;
        dtDelay = 0.0f;
        bTypeCheck = true;

        // Random.Range with int arguments leaves out the upper bound, so eCount is 0, 1 or 2. That
        // maps to EaseIn, EaseOut or Line, never CNT.
        int eCount = (int)(UnityEngine.Random.Range(0, 3));
        eCalc = (eCalcType)eCount;
        eAni = eUpgradeAction.START;

        m_goOptParent.SetActive(false);
    }

    /// <summary>
    /// Calls Init before m_bAni is set to true, so the next Update starts from a full reset at
    /// START. Calling it again during a run restarts the sequence and replaces the stored result
    /// and option text.
    /// </summary>
    public void Start_Efx(bool bResult, string strOpt) {
        Init();

        m_bResult = bResult;
        m_strOpt = strOpt;
        m_bAni = true;
    }

    /// <summary>
    /// Maps a factor to a delay using the curve chosen in Init. For example, with fFactor 4, the
    /// sine term is sin(0.5), about 0.479. EaseIn returns about 0.629, EaseOut about 0.321, and
    /// Line always returns 0.7. Any other value of eCalc returns fFactor unchanged.
    /// </summary>
    float Get_DelayTime(float fFactor) {
        float fDelay = fFactor;
        switch (eCalc) {
            case eCalcType.EaseIn:
                fDelay = Mathf.Sin(fFactor * 0.25f * 0.5f) + 0.15f;
                break;
            case eCalcType.EaseOut:
                fDelay = 0.8f - Mathf.Sin(fFactor * 0.25f * 0.5f);
                break;
            case eCalcType.Line:
                fDelay = 0.7f;
                break;
        }
        return fDelay;
    }

    /// <summary>
    /// Ends the current stage's setup. It starts the wait at fTime, sets the wait length, and
    /// clears bTypeCheck so the following frames count time instead of running setup again. Called
    /// with no arguments, it gives a zero wait, so the next stage starts on the following frame.
    /// </summary>
    private void SetAnimType(float fTime = 0.0f, float fDelay = 0.0f, bool bCheck = false) {
        dtTime = fTime;
        dtDelay = fDelay;

        bTypeCheck = bCheck;
    }

    private void OnEnable() {
    }

    /// <summary>
    /// Resets all visuals whenever the object is disabled. m_bAni is left as it was, so if the
    /// object is disabled mid-run and then re-enabled, the sequence starts again from START.
    /// </summary>
    private void OnDisable() {
        Init();
    }

    /// <summary>
    /// Each frame does one of two things. It either runs the setup of stage eAni once, or it adds
    /// the frame time and moves to the next stage once the wait is reached. A stage's setup and the
    /// frame that moves past it are therefore never the same frame.
    /// </summary>
    void Update() {
        if (m_bAni == false) {
            return;
        }
        if (bTypeCheck) {
            switch (eAni) {
                // Hides the lamps and the spinning parts and shows only index 2 of m_goRotate. The
                // zero wait at the end means Rotate_0's setup runs two frames later.
                case eUpgradeAction.START:
                    for(int i=0; i<MAX_LAMP; ++i) {
                        CpTweenCmd.Alpha(m_goLeftlamp[i], 0.01f, 0.0f, 0.0f, UITweener.Method.Linear);
                        CpTweenCmd.Alpha(m_goRightlemp[i], 0.01f, 0.0f, 0.0f, UITweener.Method.Linear);
                    }

                    // The collider turns on while the message component stays off. Touches on the
                    // box therefore send no message until the default branch enables it at the
                    // end.
                    m_bcTouchBox.enabled = true;
                    m_ubButtonMessage.enabled = false;

                    for (int i = 0; i < MAX_ROT; ++i ) {
                        m_goRotate[i].SetActive(false);
                    }
                    m_goDeco.SetActive(false);

                    m_goRotate[2].SetActive(true);
                    CpTweenCmd.Alpha(m_goRotate[2], 0.01f, 1.0f, 0.0f, UITweener.Method.Linear);

                    SetAnimType(0.0f, 0.0f);

                    break;
                case eUpgradeAction.Rotate_0:
                    // Sets any scale tweens left from a previous run to play once and rewinds them
                    // before this run starts.
                    for (int i = 0; i < tsScale.Length; ++i) {
                        if (tsScale[i] != null) {
                            tsScale[i].style = UITweener.Style.Once;
                            tsScale[i].Reset();
                        }
                    }

                    for (int i = 0; i < MAX_ROT; ++i) {
                        m_goRotate[i].SetActive(true);
                    }
                    m_goDeco.SetActive(true);
                    
                    // 회전
                    CpRotate.Begin(m_goRotate[0], 6.1f, 0.0f, 3.0f);
                    CpRotate.Begin(m_goRotate[1], 5.6f, 0.5f, 1.8f);

                    CpTweenCmd.Alpha(m_goRotate[0], 0.1f, 1.0f, 0.0f);
                    CpTweenCmd.Alpha(m_goRotate[1], 0.1f, 1.0f, 0.0f);
                    
                    // Blink
                    taAlpha = TweenAlpha.Begin(m_goRotate[2], 1.0f, 0.0f);
                    taAlpha.method = UITweener.Method.EaseInOut;
                    taAlpha.style = UITweener.Style.PingPong;

                    // 효과음
                    SoundMgr.PlayUIEffectSound("ItemUpgrade_Light");
                    
                    // 파티클
                    CpTweenCmd.Active(m_goEffectParent, m_goEffectShine[0], true);
                    CpTweenCmd.Active(m_goEffectParent, m_goEffectShine[1], true);
                    CpTweenCmd.Active(m_goEffectParent, m_goEffectFx[0], true);
                    CpTweenCmd.Active(m_goEffectParent, m_goEffectFx[1], true);

                    // UI
                    CpTweenCmd.Active(m_goIconParent, m_goUpgrade[1], false);
                    CpTweenCmd.Active(m_goIconParent, m_goUpgrade[2], false);

                    //중앙으로
                    CpTweenCmd.Scale(m_goEffectShine[0], 0.35f, m_goEffectShine[0].transform.localScale * 0.8f, 0.5f);
                    CpTweenCmd.Scale(m_goEffectShine[1], 0.35f, m_goEffectShine[1].transform.localScale * 0.8f, 0.5f);
                    CpTweenCmd.Scale(m_goEffectFx[0], 0.35f, m_goEffectFx[0].transform.localScale * 0.8f, 0.5f);
                    CpTweenCmd.Scale(m_goEffectFx[1], 0.35f, m_goEffectFx[1].transform.localScale * 0.8f, 0.5f);

                    CpRotate.Begin(m_goEffectShine[0], 0.35f, 0.5f, (360.0f * 60.0f / 21.0f));
                    CpRotate.Begin(m_goEffectShine[1], 0.35f, 0.5f, (360.0f * 60.0f / 21.0f));
                    CpRotate.Begin(m_goEffectFx[0], 0.35f, 0.5f, -(360.0f * 60.0f / 21.0f));
                    CpRotate.Begin(m_goEffectFx[1], 0.35f, 0.5f, -(360.0f * 60.0f / 21.0f));

                    // Both side effects head for the hit effect's position. Init later puts them
                    // back at m_vDestLeftPos and m_vDestRightPos.
                    CpTweenCmd.Position(m_goEffect_Left, 0.35f, m_goEffectHit.transform.localPosition, 0.5f);
                    CpTweenCmd.Position(m_goEffect_Right, 0.35f, m_goEffectHit.transform.localPosition, 0.5f);

                    // 효과음
                    SoundMgr.PlayUIEffectSound("ItemUpgrade_Start", 1.1f);

                    // 사라짐.
                    CpTweenCmd.Alpha(m_goFrame[1], 0.2f, 0.0f, 0.0f, UITweener.Method.EaseOut);
                    CpTweenCmd.Alpha(m_goFrame[2], 0.2f, 0.0f, 0.0f, UITweener.Method.EaseOut);

                    // The particles are turned off at offset 0.85. The hit effect shows from 0.83
                    // and turns off at 1.2 (0.83 plus 0.37).
                    CpTweenCmd.Active(m_goEffectParent, m_goEffectShine[0], false, 0.85f, false);
                    CpTweenCmd.Active(m_goEffectParent, m_goEffectShine[1], false, 0.85f, false);
                    CpTweenCmd.Active(m_goEffectParent, m_goEffectFx[0], false, 0.85f, false);
                    CpTweenCmd.Active(m_goEffectParent, m_goEffectFx[1], false, 0.85f, false);

                    CpTweenCmd.Active(m_goEffectParent, m_goEffectHit, true, 0.83f, false);
                    CpTweenCmd.Active(m_goEffectParent, m_goEffectHit, false, 0.83f+0.37f, false);

                    // Waits 1.2 seconds, the same time the hit effect turns off, before the lamps
                    // begin.
                    SetAnimType(0.0f, 0.83f + 0.37f);

                    break;
                // Lights the lamp pairs in order, using one of three randomly chosen timing
                // patterns. fDelay adds up each step's offset, so the success or failure follow-up
                // is timed after the final flicker.
                case eUpgradeAction.Lamp:
                    // The first lamp pair and the first gauge sound share this offset. Each later
                    // step adds to it.
                    float fDelay = 0.05f;
                    SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay);

                    CpTweenCmd.Alpha(m_goLeftlamp[0], 0.05f, 1.0f, fDelay);
                    CpTweenCmd.Alpha(m_goRightlemp[0], 0.05f, 1.0f, fDelay);

                    // Picks one of three timing patterns. Once lamps 1 to 3 are lit, fDelay equals
                    // 0.05 + 2.0 = 2.05 for pattern 0, 0.05 + 1.4 = 1.45 for pattern 1, and 0.05 +
                    // 2.6 = 2.65 for pattern 2.
                    int rand = UnityEngine.Random.Range(0, 3);
                    switch (rand) {
                        case 0:
                            fDelay += 0.5f;
                            SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay);
                            CpTweenCmd.Alpha(m_goLeftlamp[1], 0.05f, 1.0f, fDelay);
                            CpTweenCmd.Alpha(m_goRightlemp[1], 0.05f, 1.0f, fDelay);
                            fDelay += 0.5f;
                            SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay);
                            CpTweenCmd.Alpha(m_goLeftlamp[2], 0.05f, 1.0f, fDelay);
                            CpTweenCmd.Alpha(m_goRightlemp[2], 0.05f, 1.0f, fDelay);
                            fDelay += 0.5f;
                            SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay);
                            CpTweenCmd.Alpha(m_goLeftlamp[3], 0.05f, 1.0f, fDelay);
                            CpTweenCmd.Alpha(m_goRightlemp[3], 0.05f, 1.0f, fDelay);
                            fDelay += 0.5f;

                            // The two passes give ten gauge sounds. With i = 0 they fall at fDelay
                            // + 0, 0.05, 0.85, 1.45 and 1.73. With i = 1 they fall at fDelay +
                            // 0.1, 0.45, 1.15, 1.59 and 1.79.
                            for (int i = 0; i < 2; ++i) {
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 0.05f * (2*i));
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 0.05f + 0.2f * (2 * i));
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 0.85f + 0.15f * (2 * i));
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 1.45f + 0.07f * (2 * i));
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 1.73f + 0.03f * (2 * i));
                            }
                            
                            // Lamp 4 starts at alpha 0 and then pulses four times with ping-pong
                            // tweens. Each pulse starts later and is shorter (0.2, 0.15, 0.07,
                            // 0.03), so the flicker gets faster toward fDelay + 1.73.
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.05f, 0.0f, fDelay);
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.2f, 1.0f, fDelay + 0.05f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.15f, 1.0f, fDelay + 0.85f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.07f, 1.0f, fDelay + 1.45f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.03f, 1.0f, fDelay + 1.73f, UITweener.Method.EaseIn, UITweener.Style.PingPong);

                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.05f, 0.0f, fDelay);
                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.2f, 1.0f, fDelay + 0.05f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.15f, 1.0f, fDelay + 0.85f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.07f, 1.0f, fDelay + 1.45f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.03f, 1.0f, fDelay + 1.73f, UITweener.Method.EaseIn, UITweener.Style.PingPong);

                           break;
                        case 1:
                            // Same steps as pattern 0, but the gaps shrink from 0.5 to 0.2, so
                            // this run is the shortest.
                            fDelay += 0.5f;
                            SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay);
                            CpTweenCmd.Alpha(m_goLeftlamp[1], 0.05f, 1.0f, fDelay);
                            CpTweenCmd.Alpha(m_goRightlemp[1], 0.05f, 1.0f, fDelay);
                            fDelay += 0.4f;
                            SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay);
                            CpTweenCmd.Alpha(m_goLeftlamp[2], 0.05f, 1.0f, fDelay);
                            CpTweenCmd.Alpha(m_goRightlemp[2], 0.05f, 1.0f, fDelay);
                            fDelay += 0.3f;
                            SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay);
                            CpTweenCmd.Alpha(m_goLeftlamp[3], 0.05f, 1.0f, fDelay);
                            CpTweenCmd.Alpha(m_goRightlemp[3], 0.05f, 1.0f, fDelay);
                            fDelay += 0.2f;

                            for (int i = 0; i < 2; ++i) {
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 0.05f * (2 * i));
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 0.05f + 0.2f * (2 * i));
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 0.85f + 0.15f * (2 * i));
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 1.45f + 0.07f * (2 * i));
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 1.73f + 0.03f * (2 * i));
                            }
                            
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.05f, 0.0f, fDelay);
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.2f, 1.0f, fDelay + 0.05f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.15f, 1.0f, fDelay + 0.85f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.07f, 1.0f, fDelay + 1.45f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.03f, 1.0f, fDelay + 1.73f, UITweener.Method.EaseIn, UITweener.Style.PingPong);

                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.05f, 0.0f, fDelay);
                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.2f, 1.0f, fDelay + 0.05f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.15f, 1.0f, fDelay + 0.85f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.07f, 1.0f, fDelay + 1.45f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.03f, 1.0f, fDelay + 1.73f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            break;
                        case 2:
                            // Same steps again, with gaps growing from 0.5 to 0.8, so this run is
                            // the longest.
                            fDelay += 0.5f;
                            SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay);
                            CpTweenCmd.Alpha(m_goLeftlamp[1], 0.05f, 1.0f, fDelay);
                            CpTweenCmd.Alpha(m_goRightlemp[1], 0.05f, 1.0f, fDelay);
                            fDelay += 0.6f;
                            SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay);
                            CpTweenCmd.Alpha(m_goLeftlamp[2], 0.05f, 1.0f, fDelay);
                            CpTweenCmd.Alpha(m_goRightlemp[2], 0.05f, 1.0f, fDelay);
                            fDelay += 0.7f;
                            SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay);
                            CpTweenCmd.Alpha(m_goLeftlamp[3], 0.05f, 1.0f, fDelay);
                            CpTweenCmd.Alpha(m_goRightlemp[3], 0.05f, 1.0f, fDelay);
                            fDelay += 0.8f;

                            for (int i = 0; i < 2; ++i ) {
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 0.05f * (2 * i));
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 0.05f + 0.2f * (2 * i));
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 0.85f + 0.15f * (2 * i));
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 1.45f + 0.07f * (2 * i));
                                SoundMgr.PlayUIEffectSound("ItemUpgrade_Gauge", fDelay + 1.73f + 0.03f * (2 * i));
                            }
                            
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.05f, 0.0f, fDelay);
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.2f, 1.0f, fDelay + 0.05f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.15f, 1.0f, fDelay + 0.85f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.07f, 1.0f, fDelay + 1.45f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goLeftlamp[4], 0.03f, 1.0f, fDelay + 1.73f, UITweener.Method.EaseIn, UITweener.Style.PingPong);

                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.05f, 0.0f, fDelay);
                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.2f, 1.0f, fDelay + 0.05f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.15f, 1.0f, fDelay + 0.85f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.07f, 1.0f, fDelay + 1.45f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            CpTweenCmd.Alpha(m_goRightlemp[4], 0.03f, 1.0f, fDelay + 1.73f, UITweener.Method.EaseIn, UITweener.Style.PingPong);
                            break;
                    }
                    // On success, the upgrade effect and its sound start at fDelay + 1.6. The
                    // lamps, decoration and spinning parts clear around fDelay + 2.0, and the wait
                    // runs to fDelay + 2.8. For pattern 1, that wait is 1.45 + 2.8 = 4.25 seconds.
                    if (m_bResult == true) {
                        // The shine under the left effect turns off at fDelay + 3.5. That is after
                        // this stage's wait ends, so it lands during the later stages.
                        CpTweenCmd.Active(m_goEffect_Left, m_goEffectShine[0], true, fDelay + 2.0f);
                        CpTweenCmd.Active(m_goEffect_Left, m_goEffectShine[0], false, fDelay + 3.5f);

                        CpTweenCmd.Active(m_goEffectParent, m_goEffectUpgrade, true, fDelay + 1.6f);
                        SoundMgr.PlayUIEffectSound("ItemUpgrade_Light2", fDelay + 1.6f);

                        for (int i = 0; i < MAX_LAMP; ++i) {
                            CpTweenCmd.Alpha(m_goLeftlamp[i], 0.12f, 0.0f, fDelay + 2.0f, UITweener.Method.EaseOut);
                            CpTweenCmd.Alpha(m_goRightlemp[i], 0.12f, 0.0f, fDelay + 2.0f, UITweener.Method.EaseOut);
                        }

                        CpTweenCmd.Active(m_goActive, m_goDeco, false, fDelay + 2.0f);
                        for (int i = 0; i < MAX_ROT; ++i) {
                            CpTweenCmd.Alpha(m_goRotate[i], 0.1f, 0.0f, fDelay + 1.9f);
                        }

                        SetAnimType(0.0f, fDelay + 2.8f);
                    } else {
                        // On failure nothing else is scheduled here. For pattern 1, the Failed
                        // stage begins 1.45 + 1.9 = 3.35 seconds after the Lamp setup.
                        SetAnimType(0.0f, fDelay + 1.9f);
                    }


                    break;
                // Runs only on failure and clears the gauge. On success, this stage passes a zero
                // wait and moves straight on to Result.
                case eUpgradeAction.Failed:
                    if (m_bResult == false) {
                        for (int i = 0; i < MAX_LAMP; ++i) {
                            // The delay per lamp is 0.2 - i * 0.04. That gives about 0.2 for lamp
                            // 0 and about 0.04 for lamp 4, so the lamps go out from index 4 down
                            // to index 0.
                            CpTweenCmd.Alpha(m_goLeftlamp[i], 0.05f, 0.0f, 0.19999999f - i*0.04f, UITweener.Method.EaseOut);
                            CpTweenCmd.Alpha(m_goRightlemp[i], 0.05f, 0.0f, 0.19999999f - i * 0.04f, UITweener.Method.EaseOut);
                        }
                        // Fades all three frames together, unlike Rotate_0, which only fades
                        // frames 1 and 2.
                        for (int i = 0; i < MAX_ROT; ++i ) {
                            CpTweenCmd.Alpha(m_goFrame[i], 0.04f, 0.0f, 0.0f, UITweener.Method.EaseIn);
                        }
                        // 효과
                        CpTweenCmd.Active(m_goActive, m_goDeco, false);
                        for (int i = 0; i < MAX_ROT; ++i ) {
                            CpTweenCmd.Alpha(m_goRotate[i], 0.1f, 0.0f, 0.0f);
                        }

                        // Waits 0.26 seconds. This covers the last lamp fade, which starts near
                        // 0.2 and lasts 0.05.
                        SetAnimType(0.0f, 0.26f);
                    } else {
                        SetAnimType();
                    }

                    break;
                // Shows the outcome. A success gets the success sprite and result effect. A
                // failure gets either the fail sprite, or just the fail effect when User.GetItem
                // finds no valid item for ItemUpgrade.m_aItem[0].
                case eUpgradeAction.Result:
                    if (m_bResult == true) {
                        m_usResultIcon.spriteName = "Img_Item_Upgrade_Success";
                        m_usResultIcon.gameObject.SetActive(true);
                        CpTweenCmd.Active(m_goEffectParent, m_goEffectResult, true, 0.3f);
                    } else {
                        CItem cItem = User.GetItem(ItemUpgrade.m_aItem[0]);
                        if (cItem == null || cItem.IsValid() == false) {
                            m_usResultIcon.gameObject.SetActive(false);
                            CpTweenCmd.Active(m_goEffectParent, m_goEffectFail, true, 0.3f);
                        } else {
                            m_usResultIcon.spriteName = "Img_Item_Upgrade_Fail";
                            m_usResultIcon.gameObject.SetActive(true);
                        }
                    }

                    // Sizes the sprite to its natural pixel size first, so that vScale holds the
                    // target scale the icon tweens back to.
                    m_usResultIcon.MakePixelPerfect();
                    Vector3 vScale = m_usResultIcon.transform.localScale;
                    m_usResultBg.transform.localScale = new Vector3(0.01f, 0.01f, 1);
                    // The icon starts at 5 times its size for a success, so it shrinks in, or at
                    // 0.01 times for a failure, so it grows in. The alpha is 0 either way until a
                    // tween raises it.
                    m_usResultIcon.transform.localScale = vScale * (m_bResult ? 5 : 0.01f);
                    m_usResultIcon.alpha = 0.0f;

                    m_goResult.SetActive(true);
                    // The icon is switched on in every branch. In the branch with no valid item,
                    // no scale or alpha tween is started, so it stays at alpha 0.
                    m_usResultIcon.gameObject.SetActive(true);

                    if (m_bResult) {
                        CpTweenCmd.Scale(m_usResultIcon.gameObject, 0.3f, vScale, 0.4f, UITweener.Method.BounceIn);
                        CpTweenCmd.Alpha(m_usResultIcon.gameObject, 0.3f, 1.0f, 0.4f);
                        SoundMgr.PlayUIEffectSound("ItemUpgrade_Success", 0.4f);

                        // The option label only appears for a success with option text that is not
                        // empty.
                        if (m_strOpt != string.Empty) {
                            // Destroys the label from an earlier run first, so repeated upgrades
                            // leave only one instance under m_goOptParent.
                            if (m_goOptLabelInst != null) {
                                UnityEngine.Object.Destroy(m_goOptLabelInst);
                            }
                            GameObject goLabel = (GameObject)UnityEngine.Object.Instantiate(m_goOptLabel);
                            m_goOptLabelInst = goLabel;
                            if (goLabel != null) {
                                goLabel.transform.parent = m_goOptParent.transform;
                                goLabel.transform.localPosition = Vector3.zero;
                                goLabel.transform.localScale = Vector3.one;

                                // The label prefab needs a child named "label" with a UILabel
                                // component, because Find and GetComponent read it here.
                                Utility.SetTextWithFont(goLabel.transform.Find("label").GetComponent<UILabel>(), m_strOpt);

                                // m_goOptParent is turned on 0.7 after this stage's setup. The
                                // Result wait is 0.5, so the default branch has already run by
                                // then.
                                CpTweenCmd.Active(gameObject, m_goOptParent, true, 0.7f);
                            }
                        }

                        SetAnimType(0.0f, 0.5f);
                    } else {
                        // Checks the item again, the same way as above. With no valid item, only
                        // the fail effect plays, and the wait is longer (0.8) so it has time to
                        // show.
                        CItem cItem = User.GetItem(ItemUpgrade.m_aItem[0]);
                        if (cItem == null || cItem.IsValid() == false) {
                            SetAnimType(0.0f, 0.8f);
                        } else {
                            // The fail icon's tweens start with no delay, unlike the 0.4 delay
                            // used for success.
                            CpTweenCmd.Scale(m_usResultIcon.gameObject, 0.3f, vScale, 0.0f, UITweener.Method.BounceIn);
                            CpTweenCmd.Alpha(m_usResultIcon.gameObject, 0.3f, 1.0f, 0.0f);

                            SetAnimType(0.0f, 0.5f);
                        }
                        SoundMgr.PlayUIEffectSound("ItemUpgrade_Fail", 0.3f);
                    }

                    break;
                // Reached when eAni goes past Result to CNT. It stops the animation and then
                // refreshes the shared inventory and upgrade UI so they show the outcome.
                default:
                    m_bAni = false;
                    // Re-sorts the item inventory and rebuilds its list before the upgrade screen
                    // is reinitialised, so the upgrade screen reads the updated inventory.
                    InvenSort.Sort(eInven.eItem);
                    InvenItem.m_CpUI_InvenItem.m_CpUIList_Item.UpdateListAll();
                    InvenItem.m_CpUI_InvenItem.m_CpUIList_Item.Reposition();

                    ItemUpgrade.InitialUI();
                    ItemUpgrade.UpdateUI();
                    SetAnimType();

                    // Turns on the message component, so the touch box enabled in START now
                    // responds.
                    m_ubButtonMessage.enabled = true;
                    break;
            }
        } else {
            // Counting phase. It waits until the time dtDelay asked for has passed, then advances
            // to the next stage and re-arms setup for the next frame.
            dtTime += Time.deltaTime;
            if (dtTime >= dtDelay) {
                eAni++;
                bTypeCheck = true;
            }
        }
    }
}
