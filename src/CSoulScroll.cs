/// <summary>
/// Holds one soul scroll's record, its socketed equipment and a table of constant effects summed
/// per effect type. UpdateAbility rebuilds that table: it clears every entry, adds each valid
/// item's options, counts items per set table in the static scratch array, and then adds set
/// bonuses, all through ApplyContEffect. Initialize creates the scratch array, so it must run
/// before any UpdateAbility call. Every instance shares that array, and each call overwrites what
/// the previous call left in it.
/// </summary>
public class CSoulScroll
{
    public NETWORK.Protocol.SOUL_SCROLL_DATA    m_Data;     // 가지고 있는 '정보', ( 등록 시 필요 )

    public CONT_EFFECT[] m_aContEffect;         // 6개의 소울스크롤로 올려진 '상수' = 보여지는 수치 데이터
    public CItem[]       m_aEquip;              // 소울스크롤을 장착하여 '등록' 되는 장비 ( 수치 가공 필요 )

    /// <summary>
    /// One slot per socket, filled from slot 0 upward with no gaps; each slot holds a distinct set
    /// table and the number of equipped items that belong to it.
    /// </summary>
    public static SET_ITEM_TBL_INFO[] m_aTempSetItemCheck;

    public CSoulScroll()
    {
        m_Data = new NETWORK.Protocol.SOUL_SCROLL_DATA(true);
        m_aContEffect = new CONT_EFFECT[(int)eContEff.CNT];
        
        // 장착
        m_aEquip = new CItem[(int)eSS_SOCKET.MAX];
        // Every socket gets an initialized item, so UpdateAbility and Copy can index each slot
        // without null checks.
        for (int i = 0; i < (int)eSS_SOCKET.MAX; i++)
        {
            m_aEquip[i] = new CItem();
            m_aEquip[i].Init();
        }
    }

    public static void Initialize()
    {
        m_aTempSetItemCheck = new SET_ITEM_TBL_INFO[(int)eSS_SOCKET.MAX];
        for (int i = 0; i < (int)eSS_SOCKET.MAX; i++)
        {
            m_aTempSetItemCheck[i] = new SET_ITEM_TBL_INFO();
        }
    }

    public void Copy(CSoulScroll scroll)
    {
        if (scroll == null)
            return;

        // 데이터 복사 기능
        m_Data.Copy(scroll.m_Data);

        // Only the record and the equipment are copied; m_aContEffect keeps this instance's own
        // values until UpdateAbility runs on it.
        for (int i = 0; i < scroll.m_aEquip.Length; i++)
        {
            m_aEquip[i].Copy(scroll.m_aEquip[i]);
        }
    }

    // 상수 먼저 갱신
    public void UpdateAbility()
    {
        // 상수 초기화
        for (int i = 0; i < m_aContEffect.Length; i++)
        {
            m_aContEffect[i].Init();
        }

        // 상수 계산 ( 장비 () 별 )
        #region 상수_계산

        for (int i = 0; i < (int)eSS_SOCKET.MAX; i++)
        {
            // The scratch table is cleared first, or counts left from the previous call, possibly
            // by another instance, would carry over.
            m_aTempSetItemCheck[i].tbl = null;
            m_aTempSetItemCheck[i].nSetCnt = 0;
        }

        for (int i = 0; i < (int)eSS_SOCKET.MAX; i++)
        {
            CItem pItem = m_aEquip[i];

            if (pItem.IsValid() == false)
                continue;

            if (pItem.m_SetTbl != null)
            {
                // The loop finds the slot that already holds this set or the first empty slot.
                // Because slots fill in order, an empty slot means the set has not been seen yet.
                // Example: items of sets A, B, A give slot 0 = A with 2 and slot 1 = B with 1.
                for (int j = 0; j < (int)eSS_SOCKET.MAX; j++)
                {
                    if (m_aTempSetItemCheck[j].tbl == pItem.m_SetTbl)
                    {
                        m_aTempSetItemCheck[j].nSetCnt++;
                        break;
                    }
                    else if (m_aTempSetItemCheck[j].tbl == null)
                    {
                        m_aTempSetItemCheck[j].tbl = pItem.m_SetTbl;
                        m_aTempSetItemCheck[j].nSetCnt++;
                        break;
                    }
                }
            }

            // Every option of a valid item is added except ImmuneSkill, which is skipped here and
            // in set bonuses.
            for (int j = 0; j < (int)eOPT.MAX; ++j)
            {
                // 신성한 기운
                if (pItem.m_aOption[j].eEffect == eContEff.ImmuneSkill)
                    continue;
                
                ApplyContEffect(pItem.m_aOption[j]);
            }
        }

        // 세트 옵션 적용
        for (int i = 0; i < (int)eSS_SOCKET.MAX; i++)
        {
            // The first empty slot ends the list, because slots are filled contiguously.
            if (m_aTempSetItemCheck[i].tbl == null)
                break;

            // A set with only one equipped item grants nothing, and counts above the socket count
            // are ignored.
            if (m_aTempSetItemCheck[i].nSetCnt <= 1 ||
                m_aTempSetItemCheck[i].nSetCnt > (int)eSS_SOCKET.MAX)
                continue;

            // With n items of a set, the first n-1 EffData entries apply, so entry j is the bonus
            // reached at j+2 items. Example: 3 items apply EffData[0] and EffData[1].
            int nSetMax = m_aTempSetItemCheck[i].nSetCnt - 1;
            for (int j = 0; j < nSetMax; j++)
            {
                // 신성한 기운
                if (m_aTempSetItemCheck[i].tbl.EffData[j].eEffect == eContEff.ImmuneSkill)
                    continue;

                ApplyContEffect(m_aTempSetItemCheck[i].tbl.EffData[j]);
            }
        }
        #endregion
    }

    /// <summary>
    /// Effect ids outside 0..CNT-1 are ignored. fAddValue and fMultiValue accumulate across calls,
    /// while fFunc and strFunction take the last applied value.
    /// </summary>
    public void ApplyContEffect(CONT_EFFECT contEffect)
    {
        // 범위 체크
        if ((int)contEffect.eEffect < 0 || (int)contEffect.eEffect >= (int)eContEff.CNT)
            return;

        m_aContEffect[(int)contEffect.eEffect].bActive = true;
        m_aContEffect[(int)contEffect.eEffect].eEffect = contEffect.eEffect;
        m_aContEffect[(int)contEffect.eEffect].fAddValue += contEffect.fAddValue;
        m_aContEffect[(int)contEffect.eEffect].fMultiValue += contEffect.fMultiValue;
        m_aContEffect[(int)contEffect.eEffect].fFunc = contEffect.fFunc;
        m_aContEffect[(int)contEffect.eEffect].strFunction = contEffect.strFunction;
    }
}
