using NETWORK.Protocol;

/// <summary>
/// 친구 인스턴스.
/// </summary>
public class CFriend
{
    public FRIEND_DATA data;//!< 친구 데이터.

    /********* 누가 친구냐에 따라 달라지는 데이터    ****************/
    public string strComment;//!< 코멘트
    public CUnitInfo LeaderUnit = new CUnitInfo();//!< 대표 마데카.
    public eFriendType type;
    /// <summary>
    /// Resets to an empty comment and CNT type, which marks no friend type.
    /// </summary>
    public void Init()
    {
        this.data.Init();

        this.strComment = string.Empty;
        this.LeaderUnit.Init();
        this.type = eFriendType.CNT;
    }
}
