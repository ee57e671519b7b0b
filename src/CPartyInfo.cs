/// <summary>
/// Keeps five parties of six member slots each, with one party marked current by index, and turns
/// each slot's stored serial into a unit object. The constructors build every party and member up
/// front, so the loops can reach any in-range slot directly, while out-of-range indexers return
/// null. Copy and Init overwrite these existing objects in place rather than replacing them.
/// UpdateParty clears every slot's unit, looks up each nonzero serial through User, and clears the
/// serial and leader flag of any slot whose lookup fails.
/// </summary>
public class CPartyInfo
{
    public eParty                   m_eParty;

    /// <summary>
    /// Selects which of the five parties CurParty returns; values of 5 and above make it return
    /// null.
    /// </summary>
    public byte                     m_byCurPartyIdx;
    private CParty[]                m_aParty;


    public CParty this[int nIdx]
    {
        get
        {
            // Valid party indexes are 0 through 4, matching the five parties built in the
            // constructor.
            if (nIdx < 0 || nIdx >= 5)
                return null;

            return m_aParty[nIdx];
        }
    }

    public CParty CurParty
    {
        get
        {
            // index 체크
            if (m_byCurPartyIdx < 0 || m_byCurPartyIdx >= 5)
                return null;

            // 현재 활성화된 파티 리턴
            return m_aParty[m_byCurPartyIdx]; 
        }
    }


    public class CParty
    {
        private CMember[]           m_aMember;

        public CParty()
        {
            m_aMember = new CMember[6];
            for (int i = 0; i < 6; ++i)
                m_aMember[i] = new CMember();
        }

        public CUnitInfo Leader
        {
            get
            {
                // Returns the unit of the first member flagged as leader, and that unit may itself
                // be null if the slot was never resolved.
                for (int i = 0; i < m_aMember.Length; i++)
                    if (m_aMember[i].bLeader)
                        return m_aMember[i].unit;

                return null;
            }
        }
        
        public CMember this[int nIdx]
        {
            get
            {
                if (nIdx < 0 || nIdx >= 6)
                    return null;

                return m_aMember[nIdx];
            }
            set
            {
                // Out-of-range writes are ignored, with no log.
                if (nIdx < 0 || nIdx >= 6)
                    return;

                m_aMember[nIdx] = value;
            }
        }

        public void Copy(CParty temp)
        {
            if (temp == null)
            {
                CpDebug.Log("Copy Fail");
                return;
            }

            // Copies into this party's own member objects, so the member array and its entries
            // keep their identity.
            for (int i = 0; i < 6; i++)
                m_aMember[i].Copy(temp[i]);
        }


        public class CMember
        {
            public long                 serial;
            public bool                 bLeader;
            public bool                 bFriend;
            public CUnitInfo            unit;

            /// <summary>
            /// With bSetUnitNull false, the unit object is kept and reset through its own Init
            /// instead of being dropped.
            /// </summary>
            public void Init(bool bSetUnitNull = true)
            {
                serial = 0;
                bLeader = false;
                bFriend = false;
                if (bSetUnitNull)
                    unit = null;
                else if (unit != null)
                    unit.Init();
            }

            public bool IsValid()
            {
                // A slot counts as filled by its serial alone; unit and flags are not checked.
                if (serial == (long)0)
                    return false;

                return true;
            }

            public void Copy(CMember temp)
            {
                if (temp == null)
                {
                    CpDebug.Log("Copy Fail");
                    return;
                }

                serial = temp.serial;
                bLeader = temp.bLeader;
                bFriend = temp.bFriend;
                // The unit is taken from temp as is, with no lookup or validity check; UpdateParty
                // is what checks it against User.
                unit = temp.unit;
            }
        }
    }


    public CPartyInfo()
    {
        m_byCurPartyIdx = 0;

        m_aParty = new CParty[5];
        for (int i = 0; i < 5; ++i)
            m_aParty[i] = new CParty();
    }

    public void Copy(CPartyInfo temp)
    {
        if (temp == null)
        {
            CpDebug.Log("Copy Fail");
            return;
        }

        m_eParty = temp.m_eParty;
        m_byCurPartyIdx = temp.m_byCurPartyIdx;
        // m_eParty and the current index come from temp, while the parties keep their own objects
        // and receive member data slot by slot.
        for (int i = 0; i < 5; i++)
            m_aParty[i].Copy(temp[i]);
    }

    /// <summary>
    /// m_eParty is left unchanged; only the current index and every member slot are reset.
    /// </summary>
    public void Init(bool bSetUnitNull = true)
    {
        m_byCurPartyIdx = 0;

        for (int i = 0; i < 5; i++)
            for (int j = 0; j < 6; j++)
                m_aParty[i][j].Init(bSetUnitNull);
    }

    /// <summary>
    /// Runs three passes: clear all units, look up each nonzero serial, then erase slots still
    /// without a unit. For example, serial 1234 in slot 2 with no matching owned unit ends with
    /// serial 0 and bLeader false.
    /// </summary>
    public void UpdateParty()
    {
        // CUnitInfo 포인터 초기화
        for (int i = 0; i < 5; i++)
            for (int j = 0; j < 6; j++)
                m_aParty[i][j].unit = null;


        // 시리얼(0 아닌 것들만) 소유하고 있는 유닛 검증(있는 유닛 있음 세팅, 없는 유닛 0 세팅)
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                // 시리얼 있나?
                if (m_aParty[i][j].serial == 0)
                    continue;


                // 유저가 소유하고 있는 유닛 인가?
                CUnitInfo unit = null;
                // Slots 0 to 4 are looked up through GetUnit and slot 5 through GetPet.
                if (j < 5)
                    unit = User.GetUnit(m_aParty[i][j].serial);
                else
                    unit = User.GetPet(m_aParty[i][j].serial);

                // A null or invalid result leaves unit null, which the third pass treats as
                // missing.
                if (unit == null || !unit.IsValid())
                    continue;


                // 있는거다 세팅
                m_aParty[i][j].unit = unit;
            }
        }


        // 없는 유닛 처리(시리얼 0 세팅)
        for (int i = 0; i < 5; i++)
            for (int j = 0; j < 6; j++)
                if (m_aParty[i][j].serial != 0 && m_aParty[i][j].unit == null)
                {
                    // Clearing bLeader as well means Leader no longer picks this emptied slot;
                    // bFriend is left as it was.
                    m_aParty[i][j].serial = 0;
                    m_aParty[i][j].bLeader = false;
                }
    }
}
