/*
 * Spawns a floating number popup for a damage, heal or gauge event. Show instantiates the
 * Damage_FontR prefab under the UI camera and places it over the given object with a small random
 * jitter. It then points the static m_This at the new popup and runs Set_DamageSprName, which
 * picks digit sprites, records target scales, lays the digits out through Set_DamageSprPos and
 * places an effect icon for gauge gains. Set_Animation follows and schedules the whole pop-in,
 * hold, fade-out and destroy as delayed tweens, so after Show returns each popup runs on its own
 * and m_This is no longer needed.
 */
using UnityEngine;

public class CpUI_DamageFont : MonoBehaviour
{
	public GameObject m_goNumber;
	public UISprite m_usBG;
	public UISprite m_usEffect;
	public UIPanel m_upDamage;

    /// <summary>
    /// Six digit slots come from the prefab. Loops that check the index skip any digit past the
    /// sixth, and Set_DamageSprPos only lays out lengths 1 to 6.
    /// </summary>
    public UISprite[] m_usNumber = new UISprite[6];

    /// <summary>
    /// Pop-in timing: each slot scales and fades in over 0.08 s, and the slots start 0.005 s apart.
    /// </summary>
    private float m_fDownScaleTime  = 0.08f;
    private float m_fDownAlphaTime  = 0.08f;
    private float m_fDownNextNumber = 0.005f;

    /// <summary>
    /// Hold and fade timing: m_fLostTime is the pause after the pop-in, while m_fPosTime and
    /// m_fAlphaTime drive the effect's 40-unit rise and every fade-out.
    /// </summary>
    private float m_fLostTime       = 0.4f;
    private float m_fPosTime        = 0.4f;
    private float m_fAlphaTime      = 0.4f;

    private Vector3 m_vUpPos        = new Vector3(0, 40, 0);
    public float    m_fNextNumberTime = 0.03f;

    /// <summary>
    /// Adjacent digit centres sit (left width + right width) × this factor apart, so 0.55 leaves a
    /// slight gap beyond touching; critical hits switch to 0.6.
    /// </summary>
    private float m_fLabelTermSize      = 0.55f;
    private float m_flabelTermCriSize   = 0.6f;

    /// <summary>
    /// Per-slot target scale for the pop-in tween, filled in Set_DamageSprName.
    /// </summary>
    private Vector3[] m_vSprScale = new Vector3[6];
    /// <summary>
    /// Points at the popup being built. It is valid only while Show runs, because any popup's
    /// OnDestroy clears it.
    /// </summary>
    public static CpUI_DamageFont m_This;

    static float m_fRevision = 50f;

    // -------------------------------------------------
	public static void	Show( eDmgType dt, CUnit target, int nDmg, byte byCri, CSkillData skillTbl, GameObject obj )
	{
        if (obj == null)        return;
       
        GameObject		goNew = ResourceMgr.Instantiate("Effect", "Damage_FontR");
		goNew.transform.parent = UIMgr.UICamera.transform;
		goNew.transform.localScale = Vector3.one;

		Vector3	vPos = obj.transform.position;
		// Going from world position to an actor-camera screen point and then to a UI-camera world
		// point puts the popup over the object as seen on screen.
		vPos = Stage.m_ActorCamera.cam.WorldToScreenPoint( vPos );
		vPos = UIMgr.UICamera.GetComponent<Camera>().ScreenToWorldPoint( vPos );
		vPos.z = -10;

		goNew.transform.position = vPos;

        vPos = goNew.transform.localPosition;
        vPos.y += 5;

        vPos.z  = -5;
        vPos.z  = 23;
        // The random ±10 offset on x and y keeps rapid hits from drawing exactly on top of each
        // other.
        vPos.x += Random.Range(-10f, 10f);
        vPos.y += Random.Range(-10f, 10f);
        // A critical hit on an ally is raised 85 units; every other case is raised 115.
        if ( byCri == 1 && target.UnitType == eUnitType.Ally)
        {
            vPos.y += 85;
        }
        else 
        {
            vPos.y += 115;
        }

        goNew.transform.localPosition = vPos;

        // The component is fetched only after positioning; if the prefab lacks it, the new object
        // is destroyed and nothing is shown.
        m_This = goNew.GetComponent<CpUI_DamageFont>();
		if ( m_This == null )
		{
			CpDebug.Log("CpUI_Store 없음 Prefabs/Effect/Damage_FontR");	
			Destroy(goNew);
			return;
		}

        // Names must come first, because Set_Animation reads the scales MakePixelPerfect leaves
        // and the m_vSprScale targets recorded there.
        Set_DamageSprName(dt, nDmg, byCri);

        Set_Animation(nDmg, byCri);
	}

    static void     Set_DamageSprName(eDmgType dt, int nDmg, byte byCri)
    {
        if (m_This == null)     return;

        char[] charArr = new char[4];
        // Digits come from the decimal text, so 250 gives '2', '5', '0'.
        charArr = nDmg.ToString().ToCharArray();

        string str = string.Empty;
        float fSumPos = 0f;

        // The sprite suffix depends on type: _H for heal and resurrect, _W for special gauge, _G
        // for critical damage and _M otherwise. A non-critical 250 uses 2_M, 5_M and 0_M.
        switch(dt)
        {
            // 데미지
            case eDmgType.Heal:
            case eDmgType.Resurrect:
                for(int i = 0; i < charArr.Length; ++i)
                {
                    if (i >= m_This.m_usNumber.Length)    continue;

                    m_This.m_usNumber[i].spriteName = charArr[i].ToString() + "_H";
                    m_This.m_usNumber[i].MakePixelPerfect();

                    m_This.m_vSprScale[i] = m_This.m_usNumber[i].transform.localScale * 1.3f;
                    fSumPos += m_This.m_usNumber[i].transform.localScale.x;
                }
                break;
            case eDmgType.SpecialGage:
                for(int i = 0; i < charArr.Length; ++i)
                {
                    if (i >= m_This.m_usNumber.Length)    continue;

                    m_This.m_usNumber[i].spriteName = charArr[i].ToString() + "_W";
                    m_This.m_usNumber[i].MakePixelPerfect();

                    m_This.m_vSprScale[i] = m_This.m_usNumber[i].transform.localScale * 1.3f;
                    fSumPos += m_This.m_usNumber[i].transform.localScale.x;
                }
                break;
            case eDmgType.Dmg:
            case eDmgType.AbsorbDmg:
            default:
                if (byCri == 1)
                {
                    for (int i = 0; i < charArr.Length; ++i)
                    {
                        if (i >= m_This.m_usNumber.Length)    continue;

                        m_This.m_usNumber[i].spriteName = charArr[i].ToString() + "_G";
                        m_This.m_usNumber[i].MakePixelPerfect();

                        // Critical digits pop to 1.5x their pixel-perfect scale instead of 1.3x,
                        // and they also take the wider 0.6 spacing.
                        m_This.m_vSprScale[i] = m_This.m_usNumber[i].transform.localScale * 1.5f ;
                        fSumPos += m_This.m_usNumber[i].transform.localScale.x;
                        m_This.m_fLabelTermSize = m_This.m_flabelTermCriSize;
                    }
                }
                else
                {
                    for (int i = 0; i < charArr.Length; ++i)
                    {
                        if (i >= m_This.m_usNumber.Length)    continue;

                        m_This.m_usNumber[i].spriteName = charArr[i].ToString() + "_M";
                        m_This.m_usNumber[i].MakePixelPerfect();

                        m_This.m_vSprScale[i] = m_This.m_usNumber[i].transform.localScale * 1.3f;
                        fSumPos += m_This.m_usNumber[i].transform.localScale.x;
                    }
                }
                break;
        }

        // 평균 계산
        m_fRevision = fSumPos / charArr.Length;

        // 위치 재계산
        Set_DamageSprPos(nDmg.ToString().Length);

        // 이팩트 있을 시.
        switch(dt)
        {
            // Gauge popups add an effect icon to the left of the number. The digits shift right by
            // half the icon width, then the icon is centred half a digit plus half an icon left of
            // digit 0. With digit 0 at -20 after the shift, a digit width of 30 and an icon width
            // of 40, the icon lands at -20 - 15 - 20 = -55.
            case eDmgType.SpecialGage:
                m_This.m_usEffect.spriteName = "EnergyRecovery" + Def.GetNationCode();
                m_This.m_usEffect.gameObject.SetActive(true);
        
                m_This.m_usEffect.MakePixelPerfect();
                m_This.m_usEffect.transform.localScale = m_This.m_usEffect.transform.localScale * 1.5f;

                // 위치 셋팅 - 기존 이미지 뒤로 밀기
                Vector2 vTempNumberSize = m_This.m_usNumber[0].relativeSize;
                // Widths are relativeSize.x times localScale.x. The shift amount uses digit 0's
                // relativeSize with the effect's scale.
                float fTempNumberScaleX = vTempNumberSize.x * m_This.m_usNumber[0].transform.localScale.x;
                float fTempEffectSize   = vTempNumberSize.x  * m_This.m_usEffect.transform.localScale.x;

                // All six slots move, including empty ones. The shift has to follow
                // Set_DamageSprPos, which sets absolute positions and would otherwise overwrite
                // it.
                for(int i = 0; i < m_This.m_usNumber.Length; ++i)
                {
                    m_This.m_usNumber[i].transform.localPosition = new Vector3(m_This.m_usNumber[i].transform.localPosition.x + fTempEffectSize * 0.5f,
                                                                                m_This.m_usNumber[i].transform.localPosition.y,
                                                                                m_This.m_usNumber[i].transform.localPosition.z);
                }

                // 0번 인덱스의 크기 뺀다.
                Vector2 vTempEffectSize = m_This.m_usEffect.relativeSize;
                float fTempNumberPosX = m_This.m_usNumber[0].transform.localPosition.x - fTempNumberScaleX * 0.5f - vTempEffectSize.x * m_This.m_usEffect.transform.localScale.x * 0.5f;

                m_This.m_usEffect.transform.localPosition = new Vector3( fTempNumberPosX, 
                                                                            m_This.m_usNumber[0].transform.localPosition.y,
                                                                            m_This.m_usNumber[0].transform.localPosition.z);


                break;
        }

    }

    /// <summary>
    /// Centres the digits on x = 0, using each slot's localScale.x as its width. Odd counts put the
    /// middle digit at 0, and even counts put the two middle digits at ±width × m_fLabelTermSize.
    /// For three digits of width 30 with a term of 0.55, the outer digits sit at ±(16.5 + 16.5) =
    /// ±33.
    /// </summary>
    static void     Set_DamageSprPos(int nLength)
    {
        if (m_This == null)     return;

        float fTerm = 0f;

        // Lengths outside 1 to 6 change no position.
        switch(nLength)
        {
            case 1:
                m_This.m_usNumber[0].transform.localPosition = new Vector3(0f, 0, 0);
                break;
            case 2:

                // Two digits of width 30 land at -16.5 and +16.5.
                m_This.m_usNumber[0].transform.localPosition = new Vector3(0 - m_This.m_usNumber[0].transform.localScale.x * m_This.m_fLabelTermSize, 0, 0);
                m_This.m_usNumber[1].transform.localPosition = new Vector3(0 + m_This.m_usNumber[1].transform.localScale.x * m_This.m_fLabelTermSize, 0, 0);

                break;
            case 3:
                // 0번 인덱스
                fTerm = (m_This.m_usNumber[1].transform.localScale.x * m_This.m_fLabelTermSize) + (m_This.m_usNumber[0].transform.localScale.x * m_This.m_fLabelTermSize);
                m_This.m_usNumber[0].transform.localPosition = new Vector3(0 - fTerm, 0, 0);

                // 1번 인덱스
                m_This.m_usNumber[1].transform.localPosition = new Vector3(0, 0, 0);

                // 2번 인덱스
                fTerm = (m_This.m_usNumber[1].transform.localScale.x * m_This.m_fLabelTermSize) + (m_This.m_usNumber[2].transform.localScale.x * m_This.m_fLabelTermSize);
                m_This.m_usNumber[2].transform.localPosition = new Vector3(0 + fTerm, 0, 0);
                break;
            case 4:
                // 0번 인덱스
                fTerm = (m_This.m_usNumber[1].transform.localScale.x * m_This.m_fLabelTermSize * 2) + (m_This.m_usNumber[0].transform.localScale.x * m_This.m_fLabelTermSize);
                m_This.m_usNumber[0].transform.localPosition = new Vector3(0 - fTerm, 0, 0);
                // 1번 인덱스
                m_This.m_usNumber[1].transform.localPosition = new Vector3(0 - m_This.m_usNumber[1].transform.localScale.x * m_This.m_fLabelTermSize, 0, 0);

                // 2번 인덱스
                m_This.m_usNumber[2].transform.localPosition = new Vector3(0 + m_This.m_usNumber[2].transform.localScale.x * m_This.m_fLabelTermSize, 0, 0);

                // 3번 인덱스
                fTerm = (m_This.m_usNumber[2].transform.localScale.x * m_This.m_fLabelTermSize * 2) + (m_This.m_usNumber[3].transform.localScale.x * m_This.m_fLabelTermSize);
                m_This.m_usNumber[3].transform.localPosition = new Vector3(0 + fTerm, 0, 0);

                break;
            case 5:
                // 0번 인덱스
                fTerm = (m_This.m_usNumber[2].transform.localScale.x * m_This.m_fLabelTermSize) + (m_This.m_usNumber[1].transform.localScale.x * m_This.m_fLabelTermSize * 2) 
                        + (m_This.m_usNumber[0].transform.localScale.x * m_This.m_fLabelTermSize);
                m_This.m_usNumber[0].transform.localPosition = new Vector3(0 - fTerm, 0, 0);

                // 1번 인덱스
                fTerm = (m_This.m_usNumber[2].transform.localScale.x * m_This.m_fLabelTermSize) + (m_This.m_usNumber[1].transform.localScale.x * m_This.m_fLabelTermSize);
                m_This.m_usNumber[1].transform.localPosition = new Vector3(0 - fTerm, 0, 0);

                // 2번 인덱스
                m_This.m_usNumber[2].transform.localPosition = new Vector3(0, 0, 0);

                // 3번 인덱스
                fTerm = (m_This.m_usNumber[2].transform.localScale.x * m_This.m_fLabelTermSize) + (m_This.m_usNumber[3].transform.localScale.x * m_This.m_fLabelTermSize);
                m_This.m_usNumber[3].transform.localPosition = new Vector3(0 + fTerm, 0, 0);

                // 4번 인덱스
                fTerm = (m_This.m_usNumber[2].transform.localScale.x * m_This.m_fLabelTermSize) + (m_This.m_usNumber[3].transform.localScale.x * m_This.m_fLabelTermSize * 2) 
                        + (m_This.m_usNumber[4].transform.localScale.x * m_This.m_fLabelTermSize);
                m_This.m_usNumber[4].transform.localPosition = new Vector3(0 + fTerm, 0, 0);
                break;

            case 6:

                // 0번 인덱스
                fTerm = (m_This.m_usNumber[2].transform.localScale.x * m_This.m_fLabelTermSize * 2) + (m_This.m_usNumber[1].transform.localScale.x * m_This.m_fLabelTermSize * 2) 
                        + (m_This.m_usNumber[0].transform.localScale.x * m_This.m_fLabelTermSize);
                m_This.m_usNumber[0].transform.localPosition = new Vector3(0 - fTerm, 0, 0);

                // 1번 인덱스
                fTerm = (m_This.m_usNumber[2].transform.localScale.x * m_This.m_fLabelTermSize * 2) + (m_This.m_usNumber[1].transform.localScale.x * m_This.m_fLabelTermSize);
                m_This.m_usNumber[1].transform.localPosition = new Vector3(0 - fTerm, 0, 0);

                // 2번 인덱스
                m_This.m_usNumber[2].transform.localPosition = new Vector3(0 - m_This.m_usNumber[2].transform.localScale.x * m_This.m_fLabelTermSize, 0, 0);

                // 3번 인덱스
                m_This.m_usNumber[3].transform.localPosition = new Vector3(0 + m_This.m_usNumber[3].transform.localScale.x * m_This.m_fLabelTermSize, 0, 0);

                // 4번 인덱스
                fTerm = (m_This.m_usNumber[3].transform.localScale.x * m_This.m_fLabelTermSize * 2) + (m_This.m_usNumber[4].transform.localScale.x * m_This.m_fLabelTermSize);
                m_This.m_usNumber[4].transform.localPosition = new Vector3(0 + fTerm, 0, 0);

                // 5번 인덱스
                fTerm = (m_This.m_usNumber[3].transform.localScale.x * m_This.m_fLabelTermSize * 2) + (m_This.m_usNumber[4].transform.localScale.x * m_This.m_fLabelTermSize * 2) 
                        + (m_This.m_usNumber[5].transform.localScale.x * m_This.m_fLabelTermSize);
                m_This.m_usNumber[5].transform.localPosition = new Vector3(0 + fTerm, 0, 0);

                break;
        }
    }

    /// <summary>
    /// Schedules the popup's whole life from one running delay, fOffset, so each later step starts
    /// after the sum of the earlier ones.
    /// </summary>
    static void     Set_Animation(int nDmg, byte byCri)
    {
        if (m_This == null)     return;

        // 시작 위치
        float fOffset = 0.01f;

        Vector3[] vSprOriginalScale = new Vector3[m_This.m_usNumber.Length];

        // 알파, 크기 설정
        for (int i = 0; i < m_This.m_usNumber.Length; ++i)
        {
            vSprOriginalScale[i] = m_This.m_usNumber[i].transform.localScale;
            // Every slot starts at twice its current scale, and its alpha is tweened toward 0.4
            // over 0.01 s, so the digits pop in from large and faint.
            m_This.m_usNumber[i].transform.localScale = new Vector3(vSprOriginalScale[i].x * 2, vSprOriginalScale[i].y * 2, 1);
            CpTweenCmd.Alpha(m_This.m_usNumber[i].gameObject, 0.01f, 0.4f, 0, UITweener.Method.Linear, UITweener.Style.Once, /*ignoretimescale*/false);			
        }

        // 오브젝트 보이기
        string str = nDmg.ToString();
        char[] charArr = new char[str.Length];
        charArr = str.ToCharArray();

        for(int i = 0; i < charArr.Length; ++i)
        {
            if (i >= m_This.m_usNumber.Length)    continue;

            // Only slots holding a digit are switched on, while the tweens below run on all six.
            m_This.m_usNumber[i].gameObject.SetActive(true);
        }

        // 시차를 두고 숫자 나타냄
        for(int i = 0; i < m_This.m_usNumber.Length; ++i)
        {
            if (i >= m_This.m_usNumber.Length)    continue;

            // Slot i starts at 0.01 + 0.005 × i s, so the six slots begin between 0.01 and 0.035
            // s, each bouncing down to its m_vSprScale target over 0.08 s.
            CpTweenCmd.Scale(m_This.m_usNumber[i].gameObject, m_This.m_fDownScaleTime, m_This.m_vSprScale[i], fOffset, UITweener.Method.BounceIn, UITweener.Style.Once, false);			
            CpTweenCmd.Alpha(m_This.m_usNumber[i].gameObject, m_This.m_fDownAlphaTime, 1, fOffset, UITweener.Method.EaseOut, UITweener.Style.Once, /*ignoretimescale*/false);			

            fOffset += m_This.m_fDownNextNumber;
        }

        // After the loop fOffset is 0.04, so the hold ends at 0.44 s, when the effect icon starts
        // its rise and fade. The background fade below uses its own delay instead, 0.15 × 6 × 0.75
        // = 0.675 s.
        fOffset += m_This.m_fLostTime;

        // 사무라이 뒷배경 없애기
        CpTweenCmd.Alpha(m_This.m_usBG.gameObject, 0.2f, 0, 0.15f * m_This.m_usNumber.Length * 0.75f, UITweener.Method.EaseOut, UITweener.Style.Once, /*ignoretimescale*/false);			

        // FD : 이펙트 움직이기
        Vector3 vTempPos = m_This.m_usEffect.transform.localPosition;
        CpTweenCmd.Position(m_This.m_usEffect.gameObject, m_This.m_fPosTime, new Vector3(vTempPos.x + m_This.m_vUpPos.x , vTempPos.y + m_This.m_vUpPos.y, vTempPos.z + m_This.m_vUpPos.z), 
                            fOffset, UITweener.Method.EaseOut, UITweener.Style.Once, /*ignoretimescale*/false);			

        // FD : 이펙트 알파 사라짐
        CpTweenCmd.Alpha(m_This.m_usEffect.gameObject, m_This.m_fAlphaTime, 0f, fOffset, UITweener.Method.EaseOut, UITweener.Style.Once, /*ignoretimescale*/false);			

        // Digit fades start 0.03 s after the effect, at 0.47 s, and step 0.03 s per slot, so slot
        // 5 starts fading at 0.62 s.
        fOffset += m_This.m_fNextNumberTime;

        for (int i = 0; i < m_This.m_usNumber.Length; ++i)
        {
            if (i >= m_This.m_usNumber.Length)    continue;

            vTempPos = m_This.m_usNumber[i].transform.localPosition;

            CpTweenCmd.Alpha(m_This.m_usNumber[i].gameObject, m_This.m_fAlphaTime, 0f, fOffset, UITweener.Method.EaseOut, UITweener.Style.Once, /*ignoretimescale*/false);			

            fOffset += m_This.m_fNextNumberTime;
        }

        // fOffset is 0.65 after the fade loop, so the extra 0.1 s puts the destroy at 0.75 s.
        fOffset += 0.1f;

        // 죽이기
        CpTweenCmd.Destroy(m_This.gameObject, fOffset);

        // The root's z moves by 1 over the popup's life, and the move ends 0.01 s before the
        // destroy.
        Vector3 vTempMyPos = m_This.transform.localPosition;
        vTempMyPos.z += 1;
        CpTweenCmd.Position(m_This.gameObject, fOffset - 0.01f, vTempMyPos, 0, UITweener.Method.Linear, UITweener.Style.Once, false);			
    }

    void OnDestroy()
    {
        // Clears m_This whichever popup is destroyed, even if a newer one has been created since.
        m_This = null;
    }
}
