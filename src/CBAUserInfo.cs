using LitJson;

/// 대전에 필요한 유저 정보.
public class CBAUserInfo
{
  /// 레벨.
  public int nLv;
  /// 계급.
  public int nRank;
  /// 이름.
  public string strName;
  /// 자기소개 코멘트.
  public string strComment;
  /// 경험치 (서버에서 쓰는 임시 필드)
  public int nExp;
  /// 파티 정보
  public CPartyInfo m_Party;
  /// 대표유닛 정보
  public CUnitInfo m_BAUserLeaderUnit;
  /// 초혼의 족자
  public CSoulScroll m_SoulScroll;
  /// 길드 이름
  public string strGuildName;

  /// 유저정보 상태 초기화 (JSON 데이터 쓰기 전에 호출되는 기능)
  public void Init()
  {
    nLv          = 0;
    nRank        = 0;
    strName      = string.Empty;
    strComment   = string.Empty;
    nExp         = 0;

    // m_SoulScroll is left as it is by this reset.
    m_Party.Init( false );    // 파티 리셋

    m_BAUserLeaderUnit.Init();   // 리더 정보 리셋

    strGuildName = string.Empty;
  }

  public CBAUserInfo()
  {
    m_Party = new CPartyInfo();
    for(int c = 0; c < 5; ++c)
    {
        for(int i = 0; i < 6; ++i)
        {
            // Every one of the 5 line-ups gets a fresh unit in each of its 6 slots, so later reads
            // never meet a null unit.
            m_Party[c][i].unit = new CUnitInfo();
        }
    }
    
    m_BAUserLeaderUnit = new CUnitInfo();

    m_SoulScroll = new CSoulScroll();
  }

  // 현재 파티
  public CPartyInfo.CParty CurParty
  {
    get
    {
        return m_Party.CurParty;        
    }
  }

  //현재 파티 내의 리더 유닛의 인덱스
  public int LeaderIdx
  {
    get
    {        
        for (int i = 0; i < 6; i++)
        {
            if (CurParty[i].bLeader)
                return i;
        }

        // Returns -1 when no slot in the current party has bLeader set, so callers must check for
        // it before indexing.
        return -1;
    }
  }  
};
