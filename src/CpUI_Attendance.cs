/*
 * Attendance popup that keeps one static instance, built from asset bundles, and shows one of four
 * boards: normal, new, comeback or event. Show(true, n) creates the popup on first use, lays out
 * 28 normal slots and two sets of 8 slots, stores n in the static m_type and calls UpdateUI, which
 * fills the slots from AttendanceTbl rows for that board. Show(false, n) fades and destroys the
 * popup. After a new, comeback or event board, on the day's first check, it calls
 * ShowNextAttendance, which picks the next board from m_type and the user's per-board counters.
 * m_type and m_bCheck are static, so they outlive each destroyed instance.
 */
using UnityEngine;


public class CpUI_Attendance : MonoBehaviour
{   
    /// <summary>
    /// The shown instance, or null when none is open; Show sets it on creation and clears it at
    /// once on hide, before the delayed destroy runs.
    /// </summary>
    public static CpUI_Attendance m_This = null;

	public UILabel m_Title = null;
    public UILabel m_NewTitle = null;
    public UILabel m_ComeBackTitle = null;

	public GameObject m_goNormalGrid = null;
    public GameObject m_goNewGrid = null;
    public GameObject m_goComeBackGrid = null;

    public UILabel m_ulRewardTitle = null;
    public UILabel m_ulRewardSubTitle = null;
    public UILabel m_ulRewardDesc = null;

    public UILabel m_ulNewRewardTitle = null;
    public UILabel m_ulNewRewardSubTitle = null;
    public UILabel m_ulNewRewardDesc = null;

    public UILabel m_ulComeBackRewardTitle = null;
    public UILabel m_ulComeBackRewardSubTitle = null;
    public UILabel m_ulComeBackRewardDesc = null;

    public GameObject m_EffectToday;
    public GameObject m_EffectTodayBig;

    /// <summary>
    /// Set true only by the normal board when it places today's effect. While it is false and
    /// byAttendanceState is 1, each board unmasks and highlights today's slot, and closing a new,
    /// comeback or event board chains to the next board. Nothing in this file sets it back to
    /// false.
    /// </summary>
    static bool m_bCheck = false;
    

	/// <summary>
	/// Array sizes match the build loops in Show: 28 normal slots and 8 each for new and comeback.
	/// The comeback array is also reused by the event board.
	/// </summary>
	public CpUI_Attendance_Slot[] m_aSlot = new CpUI_Attendance_Slot[28];
    public CpUI_Attendance_Slot[] m_aNewSlot = new CpUI_Attendance_Slot[8];
    public CpUI_Attendance_Slot[] m_aComeBackSlot = new CpUI_Attendance_Slot[8];

    public GameObject m_goNormal = null;
    public GameObject m_goNew = null;
    public GameObject m_goComeBack = null;

    public UILabel m_ulNormalInfo = null;
    public UILabel m_ulNewInfo = null;
    public UILabel m_ulComeBackInfo = null;

    public UITexture m_utRewardhero;
    public GameObject m_HelpComeback;
    public GameObject m_HelpEvent;

    public GameObject m_goFinalreward;
    public CpUI_Attendance_Slot m_finalreward;


    public enum eAttendanceType
    {
        eAT_NORMAL = 0,
        eAT_NEW,
        eAT_COMEBACK,
        eAT_EVENT,
        eAT_CNT
    }

    /// <summary>
    /// eAT_CNT serves as the value before any board has been shown, so ShowNextAttendance takes its
    /// default branch and starts the chain with the event board.
    /// </summary>
    static eAttendanceType m_type = eAttendanceType.eAT_CNT;

    /// <summary>
    /// Walks the order event, new, comeback, normal, and skips a board whose counter is outside
    /// 1..8. For example, with m_type eAT_EVENT, byNewAttendanceCnt 0 and byComeBackAttendanceCnt
    /// 3, the comeback board opens next.
    /// </summary>
    public static void ShowNextAttendance()
    {
        switch (m_type)
        {
            case eAttendanceType.eAT_EVENT:
                if (User.data.byNewAttendanceCnt >= 1 && User.data.byNewAttendanceCnt <= 8)
                {
                    Show(true, (int)eAttendanceType.eAT_NEW);
                }
                else if (User.data.byComeBackAttendanceCnt >= 1 && User.data.byComeBackAttendanceCnt <= 8)
                {
                    Show(true, (int)eAttendanceType.eAT_COMEBACK);
                }
                else
                {
                    Show(true, (int)eAttendanceType.eAT_NORMAL);
                }
                break;

            case eAttendanceType.eAT_NEW:
                if (User.data.byComeBackAttendanceCnt >= 1 && User.data.byComeBackAttendanceCnt <= 8)
                {
                    Show(true, (int)eAttendanceType.eAT_COMEBACK);
                }
                else
                {
                    Show(true, (int)eAttendanceType.eAT_NORMAL);
                }
                break;
            // After a comeback or a normal board, the next board is always the normal one.
            case eAttendanceType.eAT_NORMAL:
            case eAttendanceType.eAT_COMEBACK:
                Show(true, (int)eAttendanceType.eAT_NORMAL);
                break;

            // Reached when m_type is still eAT_CNT, and with eAT_CNT the event board is checked
            // first.
            default:
                if (User.data.byEventAttendanceCnt >= 1 && User.data.byEventAttendanceCnt <= 8)
                {
                    Show(true, (int)eAttendanceType.eAT_EVENT);
                }
                else if (User.data.byNewAttendanceCnt >= 1 && User.data.byNewAttendanceCnt <= 8)
                {
                    Show(true, (int)eAttendanceType.eAT_NEW);
                }
                else if (User.data.byComeBackAttendanceCnt >= 1 && User.data.byComeBackAttendanceCnt <= 8)
                {
                    Show(true, (int)eAttendanceType.eAT_COMEBACK);
                }
                else
                {
                    Show(true, (int)eAttendanceType.eAT_NORMAL);
                }
                break;
        }
    }

	/// <summary>
	/// With bShow false, nState names the board being closed and decides whether to chain to
	/// another board; the result is then always null. With bShow true, nState is the board to show,
	/// and the result is the instance, or null if the prefab lacks the component.
	/// </summary>
	public static CpUI_Attendance Show(bool bShow, int nState = 0)
    {
        if (bShow == false)
        {
            if(m_This == null)
                return null;

            // Fades the root and every child UIPanel to alpha 0 over 0.3 s, and destroys the
            // object after 0.4 s so the fade can finish. m_This is cleared at once, so a
            // Show(true) from ShowNextAttendance builds a fresh instance while the old one is
            // still fading.
            CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            UIPanel[] Childs = m_This.gameObject.GetComponentsInChildren<UIPanel>();
            foreach (UIPanel panel in Childs)
            {
                CpTweenCmd.Alpha(panel.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            }


            CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);
            m_This = null;


            // Chaining only happens on the day's first check that the normal board has not yet
            // consumed. Closing the normal board, or any close without a first check, goes on to
            // the lobby tutorial check instead.
            if (User.data.byAttendanceState == 1 && m_bCheck == false)
            {
                switch (nState)
                {
                    case (int)eAttendanceType.eAT_NEW:
                    case (int)eAttendanceType.eAT_COMEBACK:
                    case (int)eAttendanceType.eAT_EVENT:
                        ShowNextAttendance();
                        return null; //출석체크 상태 변경후 추가 시에는 Tutorial 지나치도록.
                }
            }

            // Clears the lobby attendance flag before the tutorial check; a chained close returns
            // earlier and leaves the flag untouched.
            CpUI_LobbyEx.m_bAttendance = false;
            CpUI_LobbyEx.Check_Tutorial();
            
            return null;
        }


        if (m_This == null)
        {
            // If the prefab has no CpUI_Attendance, the method logs and returns null, and the
            // instantiated object stays in the scene.
            GameObject obj = ResourceMgr.Instantiate("UI", "Attendance", eLoadType.AssetBundle);
            m_This = obj.GetComponent<CpUI_Attendance>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Attendance");
                return null;
            }

            GameObject goSlot = ResourceMgr.Load("UI", "Attendance_Normal_slot", eLoadType.AssetBundle) as GameObject;
			// Normal grid of 4 rows by 7. nX grows by 109 before the row test, and at every
			// seventh slot it resets to 0 and nY drops 112, except on the first row. For example,
			// i=1 gives (109,0), i=6 gives (545,0), i=7 gives (0,-112) and i=27 gives (654,-336).
			int nX = 0;
			int nY = 0;
			for (int i = 0; i < 28; ++i)
			{
                nX += 109;
				GameObject pObj = UnityEngine.GameObject.Instantiate(goSlot) as GameObject;
				pObj.transform.parent = m_This.m_goNormalGrid.transform;
				pObj.name = i.ToString();
				m_This.m_aSlot[i] = pObj.GetComponent<CpUI_Attendance_Slot>();

                if (i % 7 == 0)
				{
                    if (i != 0)
                        nY -= 112;
                    nX = 0;
				}
                pObj.transform.localPosition = new Vector3(nX, nY, -1f);
			}

            // New grid of 2 rows by 4, with a step of 220 across and 245 down. For example, i=3
            // gives (660,0), i=4 gives (0,-245) and i=7 gives (660,-245). These slots sit at z -9
            // where the normal slots sit at -1.
            GameObject etc_slot = ResourceMgr.Load("UI", "Attendance_etc_slot", eLoadType.AssetBundle) as GameObject;
            int nNewY = 0;
            int nNewX = 0;
            for (int i = 0; i < 8; ++i)
            {
                nNewX += 220;
                GameObject pObj = UnityEngine.GameObject.Instantiate(etc_slot) as GameObject;
                pObj.transform.parent = m_This.m_goNewGrid.transform;
                pObj.name = i.ToString();
                m_This.m_aNewSlot[i] = pObj.GetComponent<CpUI_Attendance_Slot>();

                if (i % 4 == 0)
                {
                    if (i != 0)
                        nNewY -= 245;
                    nNewX = 0;
                }
                pObj.transform.localPosition = new Vector3(nNewX, nNewY, -9f);
            }


            // Same layout and slot prefab for the comeback grid, which the event board also fills.
            int nCommeBackY = 0;
            int nCommeBackX = 0;
            for (int i = 0; i < 8; ++i)
            {
                nCommeBackX += 220;
                GameObject pObj = UnityEngine.GameObject.Instantiate(etc_slot) as GameObject;
                pObj.transform.parent = m_This.m_goComeBackGrid.transform;
                pObj.name = i.ToString();
                m_This.m_aComeBackSlot[i] = pObj.GetComponent<CpUI_Attendance_Slot>();

                if (i % 4 == 0)
                {
                    if (i != 0)
                        nCommeBackY -= 245;
                    nCommeBackX = 0;
                }
                pObj.transform.localPosition = new Vector3(nCommeBackX, nCommeBackY, -9f);
            }


            // Parents the popup under the normal UI root at the origin, with z -100 and unit
            // scale.
            obj.transform.parent = UIMgr.UINormal.transform;
            obj.transform.localPosition = new Vector3(0f, 0f, -100f);
            obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            
            // Each panel's alpha is forced to 0 first, so every panel fades in from invisible over
            // 0.3 s.
            CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            UIPanel[] Childs = m_This.gameObject.GetComponentsInChildren<UIPanel>();
            foreach (UIPanel panel in Childs)
            {
                panel.alpha = 0.0f;
                CpTweenCmd.Alpha(panel.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            }
        }

        // Runs on every call, even when the popup already exists, so Show(true, n) on an open
        // popup switches it to board n; UpdateUI reads m_type.
        m_type = (eAttendanceType)nState;
        m_This.UpdateUI();
		return m_This;
	}

	/// <summary>
	/// Returns at once when byAttendanceCnt is 0 or less, for every board, even though the new,
	/// comeback and event boards use their own counters. Each case toggles its root objects and
	/// sets its labels. It then reads one table row per slot: rows 1..28 for normal, 29..36 for
	/// new, 37..44 for comeback and 45..52 for event. A slot with a missing row or a reward of 0 or
	/// less is skipped and keeps its prefab state.
	/// </summary>
	public void UpdateUI()
	{
        if (User.data.byAttendanceCnt <= 0)
            return;

        switch (m_type)
        {
            case eAttendanceType.eAT_NORMAL:
                m_This.m_goNormal.SetActive(true);

                // The final reward widget is shown only by the event board, and every other board
                // hides it.
                m_goFinalreward.SetActive(false);
                Utility.SetTextWithFont(m_Title, KW.Get("STR_EVENT_ATTENDANCE08"), true, true); //일반출석
                Utility.SetTextWithFont(m_ulRewardTitle, KW.Get("STR_ATTENDANCE01"), true, true); // 출석보상
                Utility.SetTextWithFont(m_ulRewardSubTitle, KW.Get("STR_ATTENDANCE02"), true, true); // 28일연속출석
                Utility.SetTextWithFont(m_ulRewardDesc, KW.Get("STR_MSG_ATTENDANCE00"), true, true);  //첫번째 출첵시 바로 보상을 지급해 드립니다.
                Utility.SetTextWithFont(m_ulNormalInfo, KW.Get("STR_MSG_ATTENDANCENEW04"), true, true);  //보상받으러오세요
                
                CpLabel.ResizeLabel_X(m_Title, 270f);

                for (int i = 0; i < 28; ++i)
                {
                    // Slot i shows day i+1, so the first slot reads row 1.
                    CAttendanceData tbl = AttendanceTbl.GetData(i + 1);
                    if(tbl == null)
                        continue;

                    int nValue = tbl.nRewardValue;
                    if(nValue <= 0)
                        continue;
                    

                    Utility.SetTextWithFont(m_aSlot[i].m_Title, "X " + nValue.ToString(), true, true);
                    CpLabel.ResizeLabel_X(m_aSlot[i].m_Title, 86f);

                    if (tbl.rewardType == eRewardType.Unit)
                    {
                        CpTweenCmd.Texture(m_aSlot[i].m_Icon.gameObject, "UITexture_Icon_Unit", tbl.Icon, 0.0f, false, eShader.Alpha);
                    }
                    else
                    {
                        CpTweenCmd.Texture(m_aSlot[i].m_Icon.gameObject, "UITexture_Icon_Item", tbl.Icon, 0.0f, false, eShader.Alpha);
                    }
                    
                    // Slots before today stay masked, today's slot is masked unless this is the
                    // first check, and later slots are unmasked. For example, with byAttendanceCnt
                    // 5, slots 0..3 are masked, slot 4 is today and slots 5..27 are clear.
                    if (i < User.data.byAttendanceCnt - 1)
                    {
                        m_aSlot[i].m_Mask.gameObject.SetActive(true);
                    }
                    else if (i == User.data.byAttendanceCnt - 1)
                    {
                        m_aSlot[i].m_Mask.gameObject.SetActive(true);
                        // Both effects are hidden before the first-check test, so a later visit
                        // shows no effect.
                        m_EffectToday.SetActive(false);
                        m_EffectTodayBig.SetActive(false);
                        if (User.data.byAttendanceState == 1 && m_bCheck == false)
                        {
                            m_aSlot[i].m_Mask.gameObject.SetActive(false);
                            // The effect is placed at the grid offset plus the slot offset, so it
                            // lands on today's slot.
                            m_EffectToday.transform.localPosition = m_goNormalGrid.transform.localPosition + m_aSlot[i].gameObject.transform.localPosition;
                            m_EffectToday.SetActive(true);
                            // The only place the flag is set, so after the normal board no board
                            // highlights today again.
                            m_bCheck = true;
                        }
                    }
                    else
                    {
                        m_aSlot[i].m_Mask.gameObject.SetActive(false);
                    }
                    
                    // Keeps the table row on the slot for later use by other code.
                    m_aSlot[i].tbl = tbl;
                
                }
                break;

            case eAttendanceType.eAT_NEW:
                // Only m_goNormal and m_goNew are toggled here, and m_goComeBack is left as it is.
                m_This.m_goNormal.SetActive(false);
                m_This.m_goNew.SetActive(true);

                m_goFinalreward.SetActive(false);
                Utility.SetTextWithFont(m_This.m_NewTitle, KW.Get("STR_ATTENDANCENEW00"), true, true); // 신규유저출쳌
                Utility.SetTextWithFont(m_This.m_ulNewRewardTitle, KW.Get("STR_MSG_ATTENDANCENEW07"), true, true); // 신규 유저님 출쳌해보세요
                Utility.SetTextWithFont(m_This.m_ulNewRewardSubTitle, KW.Get("STR_MSG_ATTENDANCENEW09"), true, true);  //강력보너스
                Utility.SetTextWithFont(m_This.m_ulNewRewardDesc, KW.Get("STR_MSG_ATTENDANCE00"), true, true);  // 첫번째 출첵시 바로 보상을 지급해드립니다
                // The new-board counter is formatted into the first info string, with a second
                // string on the next line.
                Utility.SetTextWithFont(m_This.m_ulNewInfo, string.Format(KW.Get("STR_MSG_ATTENDANCENEW00"), User.data.byNewAttendanceCnt) + "\n"+ KW.Get("STR_MSG_ATTENDANCENEW01"), true, true); // (8일)동안 출쳌하면 특별 보상을 드립니다. 매일 출쳌해서 보상을 받으세요.
                
                CpLabel.ResizeLabel_X(m_Title, 270f);

                for (int i = 0; i < m_aNewSlot.Length; ++i)
                {
                    // New-board rows start after the 28 normal days, at 29..36.
                    CAttendanceData tbl = AttendanceTbl.GetData(i + 1 + 28);
                    if (tbl == null)
                        continue;

                    int nValue = tbl.nRewardValue;
                    if (nValue <= 0)
                        continue;

                    Utility.SetTextWithFont(m_aNewSlot[i].m_Title, tbl.Desc[(int)Main.m_eLanguage] + " X " + nValue.ToString() , true, true);
                    CpLabel.ResizeLabel_X(m_aNewSlot[i].m_Title, 220f);

                    Utility.SetTextWithFont(m_aNewSlot[i].m_ulDay, tbl.Name[(int)Main.m_eLanguage], true, true);

                    if (tbl.rewardType == eRewardType.Unit)
                    {
                        CpTweenCmd.Texture(m_aNewSlot[i].m_Icon.gameObject, "UITexture_Icon_Unit", tbl.Icon, 0.0f, false, eShader.Alpha);
                    }
                    else
                    {
                        CpTweenCmd.Texture(m_aNewSlot[i].m_Icon.gameObject, "UITexture_Icon_Item", tbl.Icon, 0.0f, false, eShader.Alpha);
                    }

                    // Same mask rule as the normal board, but with byNewAttendanceCnt and the big
                    // effect. This case does not set m_bCheck, so boards chained after it still
                    // treat the day as a first check.
                    if (i < User.data.byNewAttendanceCnt - 1)
                    {
                        m_aNewSlot[i].m_Mask.gameObject.SetActive(true);
                    }
                    else if (i == User.data.byNewAttendanceCnt - 1)
                    {
                        m_aNewSlot[i].m_Mask.gameObject.SetActive(true);
                        m_EffectToday.SetActive(false);
                        m_EffectTodayBig.SetActive(false);
                        if (User.data.byAttendanceState == 1 && m_bCheck == false)
                        {
                            m_aNewSlot[i].m_Mask.gameObject.SetActive(false);
                            m_EffectTodayBig.transform.localPosition = m_goNewGrid.transform.localPosition + m_aNewSlot[i].gameObject.transform.localPosition;
                            m_EffectTodayBig.SetActive(true);
                        }
                    }
                    else
                    {
                        m_aNewSlot[i].m_Mask.gameObject.SetActive(false);
                    }

                    m_aNewSlot[i].tbl = tbl;
                }
                
                break;

            // The comeback and event boards share m_goComeBack, its labels and m_aComeBackSlot.
            // They differ in help object, hero texture, label positions, final reward visibility
            // and table rows, so each case sets all of these itself.
            case eAttendanceType.eAT_COMEBACK:
                m_This.m_goNormal.SetActive(false);
                m_This.m_goComeBack.SetActive(true);
                m_This.m_HelpComeback.SetActive(true);
                m_This.m_HelpEvent.SetActive(false);
                
                Texture ultex = ResourceMgr.Load("UITexture_Etc", "Icon_Atendancecheck_returnhero", eLoadType.AssetBundle) as Texture;
                m_utRewardhero.mainTexture = ultex;
                
                
                m_goFinalreward.SetActive(false);
                // Comeback label positions are (0,-150) and (0,-200), against (0,-170) and
                // (0,-215) for the event board. Both set them because the labels are shared.
                m_ulComeBackRewardTitle.transform.localPosition = new Vector3(0, -150, 0);
                m_ulComeBackRewardSubTitle.transform.localPosition = new Vector3(0, -200, 0);

                Utility.SetTextWithFont(m_This.m_ComeBackTitle, KW.Get("STR_ATTENDANCENEW01"), true, true);
                Utility.SetTextWithFont(m_This.m_ulComeBackRewardTitle, KW.Get("STR_MSG_ATTENDANCENEW08"), true, true);
                Utility.SetTextWithFont(m_This.m_ulComeBackRewardSubTitle, KW.Get("STR_MSG_ATTENDANCENEW10"), true, true);  //강력보너스
                Utility.SetTextWithFont(m_This.m_ulComeBackRewardDesc, KW.Get("STR_MSG_ATTENDANCE00"), true, true);  // 첫번째 출첵시 바로 보상을 지급해드립니다
                Utility.SetTextWithFont(m_This.m_ulComeBackInfo, string.Format(KW.Get("STR_MSG_ATTENDANCENEW00"), User.data.byComeBackAttendanceCnt) + "\n" + KW.Get("STR_MSG_ATTENDANCENEW01"), true, true); // (8일)동안 출쳌하면 특별 보상을 드립니다. 매일 출쳌해서 보상을 받으세요.

                CpLabel.ResizeLabel_X(m_Title, 270f);

                for (int i = 0; i < m_aComeBackSlot.Length; ++i)
                {
                    // Comeback rows are 37..44.
                    CAttendanceData tbl = AttendanceTbl.GetData(i + 1 + 36);
                    if (tbl == null)
                        continue;

                    int nValue = tbl.nRewardValue;
                    if (nValue <= 0)
                        continue;

                    Utility.SetTextWithFont(m_aComeBackSlot[i].m_Title, tbl.Desc[(int)Main.m_eLanguage] + " X " + nValue.ToString(), true, true);
                    CpLabel.ResizeLabel_X(m_aComeBackSlot[i].m_Title, 220f);

                    Utility.SetTextWithFont(m_aComeBackSlot[i].m_ulDay, tbl.Name[(int)Main.m_eLanguage], true, true);

                    if (tbl.rewardType == eRewardType.Unit)
                    {
                        CpTweenCmd.Texture(m_aComeBackSlot[i].m_Icon.gameObject, "UITexture_Icon_Unit", tbl.Icon, 0.0f, false, eShader.Alpha);
                    }
                    else
                    {
                        CpTweenCmd.Texture(m_aComeBackSlot[i].m_Icon.gameObject, "UITexture_Icon_Item", tbl.Icon, 0.0f, false, eShader.Alpha);
                    }

                    // Same mask rule, using byComeBackAttendanceCnt. Again m_bCheck stays unset.
                    if (i < User.data.byComeBackAttendanceCnt - 1)
                    {
                        m_aComeBackSlot[i].m_Mask.gameObject.SetActive(true);
                    }
                    else if (i == User.data.byComeBackAttendanceCnt - 1)
                    {
                        m_aComeBackSlot[i].m_Mask.gameObject.SetActive(true);
                        m_EffectToday.SetActive(false);
                        m_EffectTodayBig.SetActive(false);
                        if (User.data.byAttendanceState == 1 && m_bCheck == false)
                        {
                            m_aComeBackSlot[i].m_Mask.gameObject.SetActive(false);
                            m_EffectTodayBig.transform.localPosition = m_goComeBackGrid.transform.localPosition + m_aComeBackSlot[i].gameObject.transform.localPosition;
                            m_EffectTodayBig.SetActive(true);
                        }
                    }
                    else
                    {
                        m_aComeBackSlot[i].m_Mask.gameObject.SetActive(false);
                    }
                    

                    m_aComeBackSlot[i].tbl = tbl;
                }
                break;
            // Event board: the comeback layout with the event help, the event hero texture, the
            // final reward shown and rows 45..52.
            case eAttendanceType.eAT_EVENT:
                m_This.m_goNormal.SetActive(false);
                m_This.m_goComeBack.SetActive(true);
                m_This.m_HelpComeback.SetActive(false);
                m_This.m_HelpEvent.SetActive(true);
                
                Texture ulEtex = ResourceMgr.Load("UITexture_Etc", "Icon_Atendancecheck_eventhero", eLoadType.AssetBundle) as Texture;
                m_utRewardhero.mainTexture = ulEtex;


                m_goFinalreward.SetActive(true);
                m_ulComeBackRewardTitle.transform.localPosition = new Vector3(0, -170, 0);
                m_ulComeBackRewardSubTitle.transform.localPosition = new Vector3(0, -215, 0);
                
                Utility.SetTextWithFont(m_This.m_ComeBackTitle, KW.Get("STR_EVENT_ATTENDANCE03"), true, true);
                Utility.SetTextWithFont(m_This.m_ulComeBackRewardTitle, KW.Get("STR_EVENT_ATTENDANCE04"), true, true);
                Utility.SetTextWithFont(m_This.m_ulComeBackRewardSubTitle, KW.Get("STR_EVENT_ATTENDANCE05"), true, true);
                Utility.SetTextWithFont(m_This.m_ulComeBackRewardDesc, KW.Get("STR_MSG_ATTENDANCE00"), true, true);  // 첫번째 출첵시 바로 보상을 지급해드립니다
                // Formats byEventAttendanceCnt into the same info string the other boards use,
                // followed by an event-specific line.
                Utility.SetTextWithFont(m_This.m_ulComeBackInfo, string.Format(KW.Get("STR_MSG_ATTENDANCENEW00"), User.data.byEventAttendanceCnt) + "\n" + KW.Get("STR_EVENT_ATTENDANCE02"), true, true);

                CpLabel.ResizeLabel_X(m_Title, 270f);

                for (int i = 0; i < m_aComeBackSlot.Length; ++i)
                {
                    CAttendanceData tbl = AttendanceTbl.GetData(i + 1 + 44);
                    if (tbl == null)
                        continue;

                    int nValue = tbl.nRewardValue;
                    if (nValue <= 0)
                        continue;

                    Utility.SetTextWithFont(m_aComeBackSlot[i].m_Title, tbl.Desc[(int)Main.m_eLanguage] + " X " + nValue.ToString(), true, true);
                    CpLabel.ResizeLabel_X(m_aComeBackSlot[i].m_Title, 220f);

                    Utility.SetTextWithFont(m_aComeBackSlot[i].m_ulDay, tbl.Name[(int)Main.m_eLanguage], true, true);

                    if (tbl.rewardType == eRewardType.Unit)
                    {
                        CpTweenCmd.Texture(m_aComeBackSlot[i].m_Icon.gameObject, "UITexture_Icon_Unit", tbl.Icon, 0.0f, false, eShader.Alpha);
                        // The last slot (i 7, row 52) is also copied into the final reward icon
                        // and row. If that row is missing or has no positive reward, the final
                        // reward keeps its previous content.
                        if(i == m_aComeBackSlot.Length -1 )
                        {
                            CpTweenCmd.Texture(m_finalreward.m_Icon.gameObject, "UITexture_Icon_Unit", tbl.Icon, 0.0f, false, eShader.Alpha);
                            m_finalreward.tbl = tbl;
                        }
                    }
                    else
                    {
                        CpTweenCmd.Texture(m_aComeBackSlot[i].m_Icon.gameObject, "UITexture_Icon_Item", tbl.Icon, 0.0f, false, eShader.Alpha);
                        if (i == m_aComeBackSlot.Length - 1)
                        {
                            CpTweenCmd.Texture(m_finalreward.m_Icon.gameObject, "UITexture_Icon_Item", tbl.Icon, 0.0f, false, eShader.Alpha);
                            m_finalreward.tbl = tbl;
                        }
                    }

                    // Same mask rule, using byEventAttendanceCnt and the big effect.
                    if (i < User.data.byEventAttendanceCnt - 1)
                    {
                        m_aComeBackSlot[i].m_Mask.gameObject.SetActive(true);
                    }
                    else if (i == User.data.byEventAttendanceCnt - 1)
                    {
                        m_aComeBackSlot[i].m_Mask.gameObject.SetActive(true);
                        m_EffectToday.SetActive(false);
                        m_EffectTodayBig.SetActive(false);
                        if (User.data.byAttendanceState == 1 && m_bCheck == false)
                        {
                            m_aComeBackSlot[i].m_Mask.gameObject.SetActive(false);
                            m_EffectTodayBig.transform.localPosition = m_goComeBackGrid.transform.localPosition + m_aComeBackSlot[i].gameObject.transform.localPosition;
                            m_EffectTodayBig.SetActive(true);
                        }
                    }
                    else
                    {
                        m_aComeBackSlot[i].m_Mask.gameObject.SetActive(false);
                    }

                    m_aComeBackSlot[i].tbl = tbl;
                }
                break;

        }

	}
}
