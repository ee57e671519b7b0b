using UnityEngine;

public class CpBound : IgnoreTimeScale
{
    //================================================
    // New Type
    //================================================
    public enum eState
    {
        Play,
        Ending,
        End,
        CNT
    }

    //================================================
    // Instance Variable
    //================================================
    public eState m_State = eState.CNT;

    //흔들림의 정도
    private float m_fDistance = 1.0f;
    //흔들리는 속도
    private float m_fSpeed = 100.0f;

    //누적 시간
    private float m_fAccumTime = 0.0f;

    //원래 위치 저장
    private Vector3 m_StartPos;
    //흔들림 방향
    Vector3 m_MoveDir;

    //흔들림 횟수 저장( -1이면 무한 )
    private int m_nTargetCnt = 2;
    private int m_nCurCnt = 0;

    //한번 흔들리는데 필요한 시간 저장
    private float m_fOnceVibrationTime = 0.0f;

    //================================================
    // Init & Clear
    //================================================
    public void Start()
    {
        if (m_State != eState.CNT)
        {
            return;
        }
        //Init의 원래 흔들림 방향은 Up방향으로 설정
        m_MoveDir.x = 0.0f;
        m_MoveDir.y = 1.0f;
        m_MoveDir.z = 0.0f;
        //원래 위치 저장
        m_StartPos = gameObject.transform.localPosition;

        m_fAccumTime = 0.0f;

        //사인 360도에서 속도 나누어 한번 흔들리는데 필요한 시간 구함
        m_fOnceVibrationTime = (Mathf.PI * 2) / m_fSpeed;
    }

    //================================================
    // Updater & Renderer
    //================================================
    public void Update()
    {
        //누적 시간 누계
        m_fAccumTime += this.UpdateRealTimeDelta();

        if (m_State == eState.End)
        {
            return;
        }

        // Ending snaps back to the start position and stops.
        if (m_State == eState.Ending)
        {
            gameObject.transform.localPosition = m_StartPos;
            m_State = eState.End;
            return;
        }

        //만약 m_nTargetCnt == -1이면 무한 흔들림
        if (m_nTargetCnt != -1)
        {
            ////흔들림 횟수 카운팅
            int nCurCnt = (int)(m_fAccumTime / m_fOnceVibrationTime);
            if (nCurCnt > m_nCurCnt)
            {
                m_nCurCnt++;
            }

            // Ends after nCnt whole periods. For example, speed 100 and 2 shakes end after about
            // 0.126 s.
            if (m_fOnceVibrationTime * m_nTargetCnt < m_fAccumTime)
            {
                gameObject.transform.localPosition = m_StartPos;
                m_State = eState.End;
                return;
            }

            if (m_fDistance == 0)
            {
                gameObject.transform.localPosition = m_StartPos;
                m_State = eState.End;
                return;
            }
        }
        else
        {
            // In endless mode the amplitude shrinks by 20% every frame, so the decay depends on
            // frame rate and the shake never stops by itself.
            m_fDistance = m_fDistance * 0.8f;
        }

        //흔들림 방식 C(시간*스피드)*거리만큼 흔들림. 거리(진폭)이 클수록 많이 흔들림. 기본값: 1
        float fAmpPos = Mathf.Sin(m_fAccumTime * m_fSpeed) * m_fDistance;

        //최종 흔들릴 위치값 저장 변수 (원래위치 + (흔들림 방향값 * 진폭))
        Vector3 vNowPos = m_StartPos;
        vNowPos += (m_MoveDir * fAmpPos);

        gameObject.transform.localPosition = vNowPos;
    }

    //================================================
    // Play Preference
    //================================================
    public void Play(Vector3 dir, float fSpeed = 100.0f, float fDist = 1.0f, int nCnt = -1)
    {
        // The rest position is only captured when no shake is running, so restarting mid-shake
        // does not save an offset position as home.
        if (m_State == eState.End ||
            m_State == eState.CNT)
        {
            m_StartPos = gameObject.transform.localPosition;
        }

        // A call during an active shake keeps its time and amplitude, and only direction, speed
        // and count change.
        if (m_State != eState.Play)
        {
            m_fAccumTime = 0.0f;
            m_fDistance = fDist;
        }
        m_State = eState.Play;

        m_MoveDir = dir;
        //방향은 Normalize
        m_MoveDir.Normalize();
        m_fSpeed = fSpeed;
        // Speed must be nonzero, or the period would be infinite.
        m_fOnceVibrationTime = (Mathf.PI * 2) / m_fSpeed;
        m_nTargetCnt = nCnt;
        m_nCurCnt = 0;
    }

    public static CpBound Play(GameObject gameObject, Vector3 dir,
        float fSpeed = 100.0f, float fDist = 1.0f, int nCnt = -1)
    {
        if (gameObject == null)
        {
            return null;
        }

        CpBound scrp = gameObject.GetComponent<CpBound>();
        if (scrp == null)
        {
            scrp = gameObject.AddComponent<CpBound>();
        }

        scrp.Play(dir, fSpeed, fDist, nCnt);

        return scrp;
    }
}
